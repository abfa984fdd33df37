/*
 * Promotion dialog showing the item, its promoted form and the promotion stones it costs. Show
 * builds both previews and the stone entry, then calls UpdateCount, which disables the process
 * button when stones run short. OnClick_Process consumes the stones, closes the dialog and, 0.5 s
 * later, opens the promotion progress box through ShowProgress. OnResult redraws the counts
 * whenever a box opened from here returns, such as the shop or the progress box.
 */
using UnityEngine;

public class ItemPromotion : MonoBehaviour, iMessageBox
{
	public UILabel		title;
	public Item			currentItem;
	public Item			nextItem;
	public Item			material1;
	public Item			material2;
	public UIButton		materialPlusButton;
	public UILabel		materialAmount;
	public UILabel		cancelButtonLabel;
	public UILabel		okButtonLabel;
	public UIButton		processButton;
	public UILabel		info;

	private ItemInfo item = null;

	public void Show( ItemInfo item )
	{
		GameManager.Instance.SetPause(true);

		this.item = item;

		Util.SetTitleFont(title);

		title.text				= Locale.Text("아이템 승급");
		cancelButtonLabel.text	= Locale.Text("취소");
		okButtonLabel.text		= Locale.Text("승급");
		info.text				= Locale.Text("* 아이템 승급 후 강화 레벨은 초기화됩니다.");

		ItemInfo nextItemInfo = null;
		// Runes promote into a different item given by upperItemID. Other items keep their ID and
		// get a shallow copy with reinforce level 0 and quality raised by one enum step, for
		// example B to A, after which SetData recomputes its data.
		if ( item.IsRune() )
		{
			nextItemInfo = ItemData.Instance.GetItem(item.upperItemID);
		}
		else
		{
			nextItemInfo = item.ShallowCopy();
			nextItemInfo.reinforceLevel = 0;
			nextItemInfo.itemQuality = (Server1.eItemQuality)(nextItemInfo.itemQuality + 1);
			nextItemInfo.SetData();
		}

		currentItem.SetItem(item, false, false, true, false, false);
		material1.SetItem(item, false, false, true, false, false);
		nextItem.SetItem(nextItemInfo, false, false, true, false, false);

		// 특수재료
		ItemInfo stoneItem = ItemData.Instance.GetItem(Server1.eItemID.PromotionStone);
		// The stone takes the current item's quality, so both the count and the cost refer to
		// stones of that grade.
		stoneItem.itemQuality = item.itemQuality;
		material2.SetItem(stoneItem, false, false, true, false, false);

		UpdateCount();
	}

	void UpdateCount()
	{
		// The button starts enabled and is disabled only when the owned stones are fewer than the
		// stones needed.
		processButton.isEnabled = true;

		material2.SetItemCount(InventoryManager.Instance.GetItemCount(material2.GetItem()));
		materialAmount.text = string.Format("x{0}", item.GetNeedMaterialCountForPromotion());

		if ( item.GetNeedMaterialCountForPromotion() > InventoryManager.Instance.GetItemCount(material2.GetItem()) )
		{
			material2.SetEnable(false);
			processButton.isEnabled = false;
		}
		else
		{
			material2.SetEnable(true);
		}
	}
	
	public void OnClick_MaterialPlus()
	{
		SoundManager.PlayButtonClick();
		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemShop, material2.GetItem());
	}

	public void OnClick_Process()
	{
		SoundManager.PlayButtonClick();
		// Stones are taken before the dialog closes; the progress box then opens after the 0.5 s
		// delay.
		InventoryManager.Instance.ConsumeItem(material2.GetItem(), item.GetNeedMaterialCountForPromotion());
		MessageBoxManager.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
		Invoke("ShowProgress", 0.5f);
	}

	void ShowProgress()
	{
		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemPromotionProgress, item);
	}

	public void OnResult( eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go )
	{
		UpdateCount();
	}
}
