/*
 * Tells the player an asset is short, showing the needed and held amounts with two asset icons.
 * Show picks the message by asset type and decides whether a plus icon appears. Clicking an icon
 * opens a tooltip, and OnClick_PurchaseAsset opens the asset's tooltip box for every asset but
 * Item. GoToStore opens the store menu and picks a tab by asset.
 */
using UnityEngine;
using Server1;

public class NotEnoughAssetConfirm : MonoBehaviour, iMessageBox {

	public UISprite[] assetIcon;
	public UILabel needTitle;
	public UILabel haveTitle;
	public UILabel needAmountLabel;
	public UILabel haveAmountLabel;
	public UILabel message;
	public UILabel okLabel;
	public GameObject plus;
	eAssetType asset;
	long amount;
	public void Show (eAssetType asset, long amount, bool showPlusIcon = true){
		this.asset = asset;
		this.amount = amount;
		assetIcon[0].atlas = Util.GetAssetAtlas(asset);
		assetIcon[0].spriteName = Util.GetAssetSprite(asset);
		// normalSprite is set to the same sprite so the button shows this icon in its normal state
		// rather than its prefab sprite.
		assetIcon[0].gameObject.GetComponent<UIButton>().normalSprite = assetIcon[0].spriteName;
		assetIcon[1].atlas = Util.GetAssetAtlas(asset);
		assetIcon[1].spriteName = Util.GetAssetSprite(asset);
		assetIcon[1].gameObject.GetComponent<UIButton>().normalSprite = assetIcon[1].spriteName;

		//구입 불가는 PlusIcon을 띄우지 않는다.
		if (asset == eAssetType.PvPTicket || asset == eAssetType.DungeonTicket || asset == eAssetType.HonorPoint || asset == eAssetType.RebirthPoint) {
			plus.SetActive(false);
		}else {
			// Assets outside the four above follow showPlusIcon, which defaults to true.
			plus.SetActive(showPlusIcon);
		}

		// Any asset not listed falls to the generic shortage message.
		switch (asset) {
		case eAssetType.Jewel:
			message.text = Locale.Text("필요한 보석이 부족합니다.");
			break;
		case eAssetType.Silver:
			message.text = Locale.Text("필요한 골드가 부족합니다.");
			break;
		case eAssetType.DungeonTicket:
			message.text = Locale.Text ("필요한 던전 티켓이 부족합니다.");
			break;
		case eAssetType.HonorPoint:
			message.text = Locale.Text ("필요한 명예 점수가 부족합니다.");
			break;
		case eAssetType.Item:
			message.text = Locale.Text ("필요한 아이템이 부족합니다.");
			break;
		default:
			message.text = Locale.Text("필요한 재화가 부족합니다.");
			break;
		}
		needTitle.text = Locale.Text("필요량:");
		needAmountLabel.text = amount.ToNumberFormat();
		haveTitle.text = Locale.Text("보유량:");
		// The held amount is read once here and never refreshed, since OnResult does nothing.
		haveAmountLabel.text = Singleton<DataManager>.Instance.GetAssetAmount(asset).ToNumberFormat();
		okLabel.text = Locale.Text("확인");
	}
	public void OnClick_PurchaseAsset(){
		SoundManager.PlayButtonClick();
		
		// Item has no tooltip box here, so the click only plays the sound.
		if (asset == eAssetType.Item){
		}else {
			//에셋 정보를 띄워준다.
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleOK, Util.GetAssetToolTipString(asset));
		}
	}
	void GoToStore (){
		SingletonMono_Destroyable<MainMenu>.Instance.ShowMenu(eMainManu.Store, false);
		// Only Jewel, Gold and Silver pick a tab, 4, 3 and 1; other assets open the store on its
		// current tab.
		switch (asset) {
		case eAssetType.Jewel:
			SingletonMono_Destroyable<StoreUI>.Instance.ShowTab(4);
			break;
		case eAssetType.Gold:
			SingletonMono_Destroyable<StoreUI>.Instance.ShowTab(3);
			break;
		case eAssetType.Silver:
			SingletonMono_Destroyable<StoreUI>.Instance.ShowTab(1);
			break;
		}
	}
	public void OnResult (eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go){
		
	}
	public void OnClick_Asset1(){
		SoundManager.PlayButtonClick();

		// Each icon anchors its own tooltip, with the direction chosen automatically around that
		// icon.
		SingletonMono_Destroyable<ToolTip>.Instance.Show(assetIcon[0].gameObject, Util.GetAssetString(asset), ePosDirection.Auto);
	}
	public void OnClick_Asset2(){
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<ToolTip>.Instance.Show(assetIcon[1].gameObject, Util.GetAssetString(asset), ePosDirection.Auto);
	}
}
