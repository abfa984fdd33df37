/*
 * Shows a purchase confirmation for one StoreInfo and carries out the purchase. Cash items go
 * through IAPManager, which reports back through the store OnResult. Other assets are checked and
 * deducted at once in DataManager. Every successful path closes the message box with Confirm.
 */
using UnityEngine;
using JsonFx.Json;

public class PurchaseConfirm : MonoBehaviour, iStoreResult, iMessageBox
{
	public UILabel title;
	public UILabel content;
	public UILabel buttonCancel;
	public UILabel buttonPurchase;
	public UIButton[] button;
	
	private StoreInfo item;
	
	/// <summary>
	/// Re-enables the buttons, because an earlier cash purchase may have left them disabled.
	/// </summary>
	public void Show(StoreInfo item)
	{
		this.item = item;
		
		Util.SetTitleFont(title);
		title.text = Locale.Text("아이템 구입");
		content.text = string.Format("{0}{1}", item.GetDetail(), string.Format(Locale.Text("{0}을 구입할까요?"), item.GetItemTitle(true)));
		buttonCancel.text = Locale.Text("취소");
		buttonPurchase.text = Locale.Text("구매");
		
		for (int i = 0; i < button.Length; ++i)
		{
			button[i].isEnabled = true;
		}
	}
	
	public void OnClick_Purchase()
	{
		SoundManager.PlayButtonClick();
		
		// The buttons stay disabled until the store reports back, so a second purchase can't be
		// started while one is pending.
		if (item.GetNeedAsset() == Server1.eAssetType.Cash)
		{
			// 인앱 구매 과정을 실행한다.
			for (int i = 0; i < button.Length; ++i)
			{
				button[i].isEnabled = false;
			}
			SingletonMono<IAPManager>.Instance.BuyConsumable(this, item.GetRealStoreItemID());
		}
		// 게임 재화 구매
		else if (Singleton<DataManager>.Instance.IsEnoughAsset(item.GetNeedAsset(), ExtensionMethods.ToInt(item.GetNeedAmount())))
		{
			// The needed amount is converted with ExtensionMethods.ToInt and subtracted as a
			// negative change.
			Singleton<DataManager>.Instance.UpdateAsset(item.GetNeedAsset(), -ExtensionMethods.ToInt(item.GetNeedAmount()));
			
			// 구매 성공
			SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
		}
		// 재화 부족
		else
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm,
				item.GetNeedAsset(), ExtensionMethods.ToInt(item.GetNeedAmount()), true);
		}
	}
	
	/// <summary>
	/// Only Cancelled keeps the dialog open and gives the buttons back. Any result without a case
	/// leaves them disabled.
	/// </summary>
	public void OnResult(Server1.eRealStoreItemID itemID, Server1.eStorePurchaseResult result)
	{
		switch (result)
		{
			case Server1.eStorePurchaseResult.Purchased:
				
				// 구매 성공
				SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
				break;
				
			case Server1.eStorePurchaseResult.Failed:
				
				// 구매 실패
				SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Cancel);
				break;
				
			case Server1.eStorePurchaseResult.Cancelled:
				
				// 구매 취소
				for (int i = 0; i < button.Length; ++i)
				{
					button[i].isEnabled = true;
				}
				break;
		}
	}

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
        
    }
}
