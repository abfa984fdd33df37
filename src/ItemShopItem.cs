/*
 * One entry in the material shop. Init shows the item's icon, the amount per purchase, the
 * currency icon and the price, and picks the frame sprite according to whether the entry is
 * selected. Clicking the icon opens a tooltip for the item. A purchase first checks for inventory
 * space, then for enough currency. If both pass, it deducts the price and adds a copy of the item.
 * If there is too little currency, it opens a message box with this entry as the receiver.
 */
using UnityEngine;

public class ItemShopItem : MonoBehaviour, iMessageBox
{
    public UISprite icon;
    public UILabel amountLabel;
    public UISprite assetIcon;
    public UILabel assetAmountLabel;
    public UISprite selectFrame;
    
    private ItemInfo        item;
    
    public void Init(ItemInfo item, bool selected)
    {
        this.item = item;
        
        icon.atlas  = item.GetAtlas();
        icon.spriteName = item.GetSprite();
        // The button's normal sprite is set to the same sprite, so the icon does not switch back
        // to the prefab's default when the button state changes.
        icon.GetComponent<UIButton>().normalSprite = icon.spriteName;
        amountLabel.text = string.Format("x{0}", item.GetAmountForPurchase());
        
        assetIcon.atlas = Util.GetAssetAtlas(item.GetNeedAssetForPurchase());
        assetIcon.spriteName = Util.GetAssetSprite(item.GetNeedAssetForPurchase());
        assetAmountLabel.text = item.GetPriceForPurchase().ToNumberFormat();
        
        if(selected)
        {
            selectFrame.spriteName = "quality_a";
        }else
        {
            selectFrame.spriteName = "icon_frame_b2";
        }
    }
    
    public void OnClick_Item()
    {
        SoundManager.PlayButtonClick();
        ToolTip.Instance.Show(item, icon.gameObject, ePosDirection.Center);
    }
    
    public void OnClick_Purchase()
    {
        SoundManager.PlayButtonClick();
        
        // Space is checked before currency, so nothing is deducted when the bought item could not
        // be stored.
        if(InventoryManager.Instance.IsFullInventory())
        {
            Toast.Instance.Show(eToastType.CenterMessage, eToastMessage.FullInventory);
            return;
        }
        
        if(Singleton<DataManager>.Instance.IsEnoughAsset(item.GetNeedAssetForPurchase(), item.GetPriceForPurchase()))
        {
            // Subtracts the price by passing its negative. Then it adds the result of ShallowCopy,
            // not the entry's own ItemInfo, in the amount from GetAmountForPurchase.
            Singleton<DataManager>.Instance.UpdateAsset(item.GetNeedAssetForPurchase(), -item.GetPriceForPurchase());
            InventoryManager.Instance.AddItem(item.ShallowCopy(), item.GetAmountForPurchase());
            Toast.Instance.Show(eToastType.CenterMessage, Locale.Text("아이템을 구매했습니다."));
        }else
        {
            MessageBoxManager.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, item.GetNeedAssetForPurchase(), item.GetPriceForPurchase());
        }
    }
    
    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
    }
}
