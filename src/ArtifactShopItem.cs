/*
 * Fills one artifact shop entry from a UserArtifactInfo and lets the player buy it with a material
 * item. Init must run first, because it stores the shop, the artifact and the material that the
 * click handlers read. A purchase spends the material, calls DoPurchase on the artifact, and asks
 * the owning ArtifactShop to refresh its grid with this entry. It then either completes the
 * artifact purchase mission or shows a toast.
 */
using UnityEngine;
using Server1;
public class ArtifactShopItem : MonoBehaviour, iMessageBox
{
    public UISprite icon;
    public UILabel title;
    public UILabel content;
    public UILabel button;
    public UISprite needMaterial;
    public UILabel assetAmount;
    public GameObject buttonFrame;
    ArtifactShop artifactShop;
    UserArtifactInfo artifact;
    ItemInfo materialItem;

    public void Init(ArtifactShop artifactShop, UserArtifactInfo artifact)
    {
        this.artifactShop = artifactShop;
        this.artifact = artifact;
        this.icon.atlas = artifact.GetAtlas();
        this.icon.spriteName = artifact.GetIcon();
        this.title.text = artifact.GetName();
        this.content.text = artifact.GetDescript();
        button.text = Locale.Text("구매하기");
        // The price is a material count from GetAmountForPurchase, shown with an x prefix;
        // OnClick_Purchase checks and consumes the same count.
        this.assetAmount.text = string.Format("x{0}", artifact.GetAmountForPurchase().ToNumberFormat());
        this.needMaterial.atlas = artifact.GetItemAtlasForUpgrade();
        this.needMaterial.spriteName = artifact.GetItemIconForUpgrade();
        this.materialItem = artifact.GetItemForUpgrade();
    }

    public void ShowQuestArrow()
    {
        if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.ArtifactPurchase)
        {
            SelectArrow.Instance.DoShow(buttonFrame, 3000);
        }
    }

    public void OnClick_Purchase()
    {
        SoundManager.PlayButtonClick();
        // Consumption happens only after the count check passes; on a shortfall the message box
        // gets the material and the required count instead, and nothing is spent.
        if (InventoryManager.Instance.IsEnoughItem(materialItem, this.artifact.GetAmountForPurchase()) == true)
        {
            InventoryManager.Instance.ConsumeItem(materialItem, this.artifact.GetAmountForPurchase());
            artifact.DoPurchase();            
            this.artifactShop.UpdateGrid(this);
            DataManager.Instance.IncreaseArchivementCount(eArchivementID.ArtifactList, 1);
            
            // While the purchase mission is active, the guide arrow is hidden and the mission is
            // completed in place of the toast.
            if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.ArtifactPurchase)
            {
                SelectArrow.Instance.DoHide();
                MissionManager.Instance.SetCompleteCurrentMission(true);
            }
            else
            {
                Toast.Instance.Show(eToastType.CenterMessage, Locale.Text("유물 아이템을 구매했습니다."));
            }
        }
        else
        {
            MessageBoxManager.Instance.Show(this, eMessageBoxType.NotEnoughItemConfirm, materialItem, this.artifact.GetAmountForPurchase());
        }
    }

    public void OnClick_MaterialInfo()
    {
        SoundManager.PlayButtonClick();
        ToolTip.Instance.Show(materialItem, this.needMaterial.gameObject);
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
    }        
}
