/*
 * Shows a purchase confirmation with the asset's needed and held amounts; OK is enabled only while
 * DataManager reports enough of the asset. Confirming deducts the amount and confirms through
 * MessageBoxManager. The asset tooltip box reports back to OnResult, which re-checks the button.
 */
using UnityEngine;
using Server1;

public class NeedAssetQuestion : MonoBehaviour, iMessageBox {

	public UILabel title;
	public UISprite[] assetIcon;
	public UILabel needTitle;
	public UILabel haveTitle;
	public UILabel needAmountLabel;
	public UILabel haveAmountLabel;
	public UILabel message;
	public UILabel cancelLabel;
	public UILabel okLabel;
	public UIButton buttonOK;

	eAssetType asset;
	long amount;

	public void Show (eAssetType asset, long amount, 
						string title, string message, string cancel, string ok){

		this.asset = asset;
		this.amount = amount;
		Util.SetTitleFont(this.title);
		this.title.text = title;
		assetIcon[0].atlas = Util.GetAssetAtlas(asset);
		assetIcon[0].spriteName = Util.GetAssetSprite(asset);
		assetIcon[1].atlas = Util.GetAssetAtlas(asset);
		assetIcon[1].spriteName = Util.GetAssetSprite(asset);
		this.message.text = message;
		needTitle.text = Locale.Text("필요량:");
		needAmountLabel.text = amount.ToNumberFormat();
		haveTitle.text = Locale.Text("보유량:");
		haveAmountLabel.text = Singleton<DataManager>.Instance.GetAssetAmount(asset).ToNumberFormat();
		cancelLabel.text = cancel;
		okLabel.text = ok;

		//튜토리얼인 경우 빨간 화살표를 주목하게 한다.
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroPurchase) {
			SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(buttonOK.gameObject, 3000);
		}

		UpdateButton();
	}
	public void OnClick_Purchase(){
		SoundManager.PlayButtonClick();

		// Deducts by passing the negated cost, e.g. a cost of 500 calls UpdateAsset(asset, -500),
		// and only then confirms the box.
		Singleton<DataManager>.Instance.UpdateAsset(asset, -amount);
		SingletonMono_Destroyable<MessageBoxManager>.Instance.OnClick_Confirm();
	}
	void UpdateButton(){
		buttonOK.isEnabled = Singleton<DataManager>.Instance.IsEnoughAsset(asset, amount);
	}
	public void OnClick_PurchaseAsset(){
		SoundManager.PlayButtonClick();
		// Passing this as listener brings the tooltip box's result back to OnResult.
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleOK, Util.GetAssetToolTipString(asset));
	}
	public void OnResult (eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go){
		// The held amount may have changed while the other box was open, so the button is
		// re-evaluated.
		UpdateButton();
	}
}
