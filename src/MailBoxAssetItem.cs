/*
 * One reward slot in a mail row. Init hides the optional parts, then fills in either an item
 * reward or a currency-type reward. An item reward shows the item's icon, a +level badge when
 * reinforce is above zero, and a count when the item is not equipment. Any other asset type shows
 * its currency icon and a formatted amount. Clicking the slot opens a tooltip for the reward.
 */
using UnityEngine;
using Server1;
using CodeStage.AntiCheat.ObscuredTypes;

public class MailBoxAssetItem : MonoBehaviour
{
    public UISprite                 icon;
    public UILabel                  reinforce;
    public GameObject               itemCount;
    public UILabel                  itemCountLabel;
    public GameObject               assetAmount;
    public UILabel                  assetAmountLabel;
    
    private AssetInfoClass          asset;
    private ItemInfo                item;
    
    public void Init(AssetInfoClass asset)
    {
        this.asset = asset;
        
        // All three optional parts are hidden first, so a reused slot does not keep a badge or
        // count from its previous reward.
        assetAmount.gameObject.SetActive(false);
        reinforce.gameObject.SetActive(false);
        itemCount.SetActive(false);
        
        // 아이템 구분
        if(asset.assetType == eAssetType.Item)
        {
            item = Singleton<ItemData>.Instance.GetItem(asset.itemID);
            // The quality comes from the mail's reward data, and SetData is called after it is
            // set.
            item.itemQuality = asset.itemQuility;
            item.SetData();
            
            icon.atlas = item.GetAtlas();
            icon.spriteName = item.GetSprite();
            
            if(asset.reinforce > 0)
            {
                reinforce.gameObject.SetActive(true);
                reinforce.text = string.Format("+{0}", asset.reinforce);
            }
            
            if(!item.IsEquipmentItem())
            {
                itemCount.SetActive(true);
                itemCountLabel.text = asset.amount.ToString();
            }
        }else
        {
            icon.atlas = Util.GetAssetAtlas(asset.assetType);
            icon.spriteName = Util.GetAssetSprite(asset.assetType);
            assetAmount.gameObject.SetActive(true);
            // The amount is cast to long before number formatting.
            assetAmountLabel.text = ((long)asset.amount).ToNumberFormat();
        }
    }
    
    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
    
    public void OnClick_Info()
    {
        SoundManager.PlayButtonClick();
        
        ToolTip.Instance.Show(asset, icon, ePosDirection.Auto);
    }
}
