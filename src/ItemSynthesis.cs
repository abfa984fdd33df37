/*
 * Window for synthesizing an item into its next version. Show pauses the game and fills four
 * slots: the current item, the result, the same-quality item to be consumed (material1, empty at
 * first) and the synthesis material stack (material2). UpdateCount turns on the synthesis button
 * only when material1 is filled and enough material2 is held. Choosing a material item and buying
 * material both open message boxes with this window as the receiver, and OnResult re-runs
 * UpdateCount when they report back. OnClick_Process consumes both materials, closes the confirm
 * box and opens the progress box 0.5 seconds later.
 */
using UnityEngine;
using Server1;

public class ItemSynthesis : SingletonMono_Destroyable<ItemSynthesis>, iMessageBox
{
    public UILabel          title;
    public Item             currentItem;
    public Item             nextItem;
    public Item             material1;
    public Item             material2;
    public GameObject       materialPlusButton1;
    public UIButton         materialPlusButton2;
    public UILabel          materialAmount;
    public UILabel          cancelButtonLabel;
    public UILabel          okButtonLabel;
    public UIButton         synthesisButton;
    public UILabel          info;
    public UILabel          selectItemInfo;
    
    private ItemInfo        item;

    public void Show(ItemInfo item)
    {
        GameManager.Instance.SetPause(true);
        
        this.item = item;
        
        // UI 초기화
        Util.SetTitleFont(title);
        title.text              = Locale.Text("아이템 합성");
        cancelButtonLabel.text  = Locale.Text("취소");
        okButtonLabel.text      = Locale.Text("합성");
        info.text               = Locale.Text("* 아이템 합성 후 강화 레벨은 초기화됩니다.");
        // The text starts with the item's quality color code, and the closing "[-]" ends that
        // color in NGUI markup.
        selectItemInfo.text     = string.Format("{0}{1}[-]"
                                    , item.GetItemQualityColorCode()
                                    , string.Format(Locale.Text("{0}(+{1}) 선택")
                                                    , item.GetBasicEquipmentTypeString()
                                                    , item.GetReinforceMaxLevelForUpgrade()));
        
        ItemInfo next = null;
        // For a rune, the result is the item at upperItemID. For anything else, it is a copy with
        // reinforce level 0 and quality one step higher, for example quality value 1 becoming 2,
        // and SetData is called after these fields change.
        if(item.IsRune())
        {
            next = Singleton<ItemData>.Instance.GetItem(item.upperItemID);
        }else
        {
            next                = item.ShallowCopy();
            next.reinforceLevel = 0;
            next.itemQuality    = (eItemQuality)(int)(next.itemQuality + 1);
            next.SetData();
        }
        
        currentItem.SetItem(item);
        nextItem.SetItem(next);
        
        ItemInfo mtr2       = Singleton<ItemData>.Instance.GetItem(eItemID.SynthesisMaterial);
        // The material takes the item's quality, so the inventory count in UpdateCount is looked
        // up for that quality.
        mtr2.itemQuality    = item.itemQuality;
        material2.SetItem(mtr2);
        
        material1.SetEmpty(true);

        UpdateCount();
    }
    
    private void UpdateCount()
    {
        // The button starts enabled, and each check below can only disable it. Both conditions
        // must pass for it to stay on.
        synthesisButton.isEnabled = true;
        
        // 합성 재료 (강화석)
        material2.SetItemCount(InventoryManager.Instance.GetItemCount(material2.GetItem()));
        materialAmount.text = string.Format("x{0}", item.GetNeedMaterialCountForSynthesis());

        // For example, needing 5 while holding 3 greys out the material slot and disables
        // synthesis.
        if(item.GetNeedMaterialCountForSynthesis() > InventoryManager.Instance.GetItemCount(material2.GetItem()))
        {
            material2.SetEnable(false);
            synthesisButton.isEnabled = false;
        }else
        {
            material2.SetEnable(true);
        }

        // 합성 재료 (같은 품질의 아이템)
        if(material1.GetItem() == null)
        {
            synthesisButton.isEnabled = false;
        }
    }
    
    public void OnClick_SelectMaterialItem()
    {
        SoundManager.PlayButtonClick();
        MessageBoxManager.Instance.Show(this, eMessageBoxType.SynthesisItemSelect, item);
    }
    
    /// <summary>
    /// This does not call UpdateCount itself. The button state is refreshed when the selection
    /// message box reports back through OnResult.
    /// </summary>
    public void SetMaterialItem(ItemInfo item)
    {
        this.material1.SetItem(item);
    }
    
    public void OnClick_MaterialPlus()
    {
        SoundManager.PlayButtonClick();
        // Opens the shop focused on the material at the synthesis quality, which in ItemShop
        // selects the matching tab and highlight.
        MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemShop, material2.GetItem());
    }
    
    public void OnClick_Process()
    {
        SoundManager.PlayButtonClick();

        // 합성 재료 소모
        InventoryManager.Instance.ConsumeItem(material1.GetItem(), 1);
        InventoryManager.Instance.ConsumeItem(material2.GetItem(), item.GetNeedMaterialCountForSynthesis());
        
        // 합성 확인창 닫기
        MessageBoxManager.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
        
        // 강화 처리
        Invoke("ShowProgress", 0.5f);
    }
    
    private void ShowProgress()
    {
        MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemPromotionProgress, item);
    }
    
    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
        // 아이템 선택창의 경우 이벤트를 처리해준는 부분이 없으므로 재료 개수 업데이트 수행
        UpdateCount();
    }
}
