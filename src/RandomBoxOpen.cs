/*
 * Shows the item won from a random box and forces a save one second after opening. The get button
 * mails that item to the player as a single item asset, then closes the message box with a confirm
 * result.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomBoxOpen : MonoBehaviour
{
	public void Show(ItemInfo item)
	{
		this.itemName.text = item.GetItemNameBBCode();
		this.item.SetItem(item, false, false, true, false, false);
		this.ok.text = Locale.Text("메일로 받기");
		// Invoke finds Save by its name, so renaming it breaks the delayed save.
		base.Invoke("Save", 1f);
	}

	private void Save()
	{
		Singleton<DataManager>.Instance.ForceSaveData();
	}

	public void OnClick_Get()
	{
		SoundManager.PlayButtonClick();
		MailInfo mailInfo = new MailInfo();
		mailInfo.title = this.item.GetItem().GetItemName();
		mailInfo.assetList = new List<Server1.AssetInfoClass>();
		mailInfo.assetList.Add(new Server1.AssetInfoClass
		{
			assetType = Server1.eAssetType.Item,
			itemID = this.item.GetItem().itemID,
			itemQuility = this.item.GetItem().itemQuality
		});
		Singleton<DataManager>.Instance.userData.AddMail(mailInfo, 7);
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
	}

	public Item item;

	public UILabel itemName;

	public UILabel ok;
}
