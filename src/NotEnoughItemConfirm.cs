/*
 * Tells the player an item is short, showing needed and held counts with the item's icon twice.
 * The purchase button closes this box, then opens the item shop box 0.5 seconds later with this as
 * listener. When the shop reports back, the held count is read again from InventoryManager.
 */
using UnityEngine;
using Server1;

public class NotEnoughItemConfirm : MonoBehaviour, iMessageBox{
	
	public UISprite[] assetIcon;
	public UILabel needTitle;
	public UILabel haveTitle;
	public UILabel needAmountLabel;
	public UILabel haveAmountLabel;
	public UILabel message;
	public UILabel okLabel;
	
	ItemInfo item;
	long amount;
	
	public void Show (ItemInfo item, long amount){
		this.item = item;
		this.amount = amount;

		assetIcon[0].atlas = item.GetAtlas();
		assetIcon[0].spriteName = item.GetSprite();
		assetIcon[0].gameObject.GetComponent<UIButton>().normalSprite = assetIcon[0].spriteName;
		assetIcon[1].atlas = item.GetAtlas();
		assetIcon[1].spriteName = item.GetSprite();
		assetIcon[1].gameObject.GetComponent<UIButton>().normalSprite = assetIcon[1].spriteName;
		message.text = Locale.Text("필요한 아이템이 부족합니다.");
		needTitle.text = Locale.Text("필요량:");
		needAmountLabel.text = amount.ToNumberFormat();
		haveTitle.text = Locale.Text("보유량:");
		okLabel.text = Locale.Text("확인");

		UpdateInfo();
	}

	/// <summary>
	/// Kept apart from Show so OnResult can refresh only the held count after shopping.
	/// </summary>
	void UpdateInfo(){
		haveAmountLabel.text = SingletonMono_Destroyable<InventoryManager>.Instance.GetItemCount(item).ToNumberFormat();
	}
	public void OnClick_Asset1(){
		SoundManager.PlayButtonClick();
		SingletonMono_Destroyable<ToolTip>.Instance.Show(assetIcon[0].gameObject, item.GetItemShortTooltip(), ePosDirection.Auto);
	}
	public void OnClick_Asset2(){
		SoundManager.PlayButtonClick();
		SingletonMono_Destroyable<ToolTip>.Instance.Show(assetIcon[1].gameObject, item.GetItemShortTooltip(), ePosDirection.Auto);
	}
	public void OnClick_PurchaseItem (){
		SoundManager.PlayButtonClick();

		//창을 닫는다.
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
		
		//확인하고 바로 상점 창을 띄워줘야 한다.
		Invoke("OpenShop", 0.5f);
	}
	/// <summary>
	/// Runs half a second after the close, passing the shown item to the item shop box.
	/// </summary>
	void OpenShop(){
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemShop, item);
	}
	public void OnResult (eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go){
		// Only an ItemShop result refreshes the count; results from other boxes are ignored.
		if (messageBoxType == eMessageBoxType.ItemShop){
			UpdateInfo();
		}
	}
}
