/*
 * Shows one row of the owned asset list with its icon, name, an abbreviated amount and a full
 * amount; tickets show current over maximum in both labels. The plus button opens a SimpleOK box
 * with the asset's tooltip text, and because OnResult is empty, closing that box does nothing
 * further.
 */
using UnityEngine;
using Server1;

public class AssetListItem : MonoBehaviour, iMessageBox
{
    public UISprite icon;
    public UILabel title;
    public UILabel abbAmount;
    public UILabel realAmount;

    Server1.eAssetType asset;

    public void Init(Server1.eAssetType asset)
    {
        this.asset = asset;
        this.icon.atlas = Util.GetAssetAtlas(asset);
        this.icon.spriteName = Util.GetAssetSprite(asset);
        this.title.text = Util.GetAssetString(asset);
        if (asset == Server1.eAssetType.PvPTicket || asset == Server1.eAssetType.DungeonTicket)
        {
            this.abbAmount.text = string.Format("{0}/{1}", DataManager.Instance.GetAssetAmount(asset), DataManager.Instance.userData.userSaveData.GetMaxTicketCount(asset));
            this.realAmount.text = string.Format("{0}/{1}", DataManager.Instance.GetAssetAmount(asset), DataManager.Instance.userData.userSaveData.GetMaxTicketCount(asset));
        }
        else
        {
            this.abbAmount.text = DataManager.Instance.userData.GetAssetAmount(asset).ToAbbFormat();
            // The full amount uses ToNumberFormat, while the short label above uses ToAbbFormat.
            this.realAmount.text = DataManager.Instance.GetAssetAmount(asset).ToNumberFormat();
        }
    }

    public void OnClick_Plus()
    {
        SoundManager.PlayButtonClick();
        MessageBoxManager.Instance.Show(this, eMessageBoxType.SimpleOK, Util.GetAssetToolTipString(asset));
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
    }
}
