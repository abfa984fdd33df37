/*
 * Shows a four-tab material shop in which each tab index is also the item quality given to the
 * items listed under it. Show picks the starting tab from the passed item's quality, or tab 0 when
 * the item is null, then sets the panel depth and the localized labels. ShowTab records the tab in
 * currentTabIndex, recolors the tabs, clears the grid and schedules AddItem. AddItem builds the
 * tab's fixed list of item IDs and creates one ItemShopItem per ID, highlighting the one that
 * matches selectedItem. ResetView then lays out the grid and scrolls the panel back to its
 * starting position.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour
{
    public UIPanel panel;
    public UIGrid grid;
    public UILabel title;
    public UILabel[] tabLabel;
    public UISprite[] tabBorder;
    SpringPanel springPanel;
    
    /// <summary>
    /// Besides choosing the ID list in AddItem, this value is cast to eItemQuality and stamped on
    /// every entry, so the tab order has to follow the quality numbering.
    /// </summary>
    private int          currentTabIndex;
    /// <summary>
    /// Assigned only when Show receives a non-null item. AddItem compares every built entry against
    /// it to decide which entry gets the selected frame.
    /// </summary>
    private ItemInfo     selectedItem;
    
    public void Show(ItemInfo item)
    {
        if(item != null)
        {
            selectedItem = item;
            // The quality's integer value is used directly as the tab index, so a quality of value
            // 2 opens the third tab.
            ShowTab((int)item.itemQuality);
        }else
        {
            ShowTab(0);
        }

        // One depth above this object's own panel, so the scrolling list draws over the window it
        // sits in.
        panel.depth = gameObject.GetComponent<UIPanel>().depth + 1;

        Util.SetTitleFont(title);
        title.text = Locale.Text("재료 상점");
        
        tabLabel[0].text = Locale.Text("C 등급");
        tabLabel[1].text = Locale.Text("B 등급");
        tabLabel[2].text = Locale.Text("A 등급");
        tabLabel[3].text = Locale.Text("S 등급");
    }
    
    private void ShowTab(int tabIndex)
    {
        currentTabIndex = tabIndex;
        
        // 텝 초기화
        for(int i=0; i<tabLabel.Length; i++)
        {
            // The active tab gets the highlight colors and every other tab gets the same grey, so
            // only one tab looks selected at a time.
            if(tabIndex == i)
            {
                tabLabel[i].color  = Util.ToColor(255, 235, 171);
                tabBorder[i].color = Util.ToColor(181, 137, 105);
            }else
            {
                tabLabel[i].color  = Util.ToColor(86, 86, 86);
                tabBorder[i].color = Util.ToColor(86, 86, 86);
            }
        }
        
        Util.DestroyChild(grid.gameObject);
        // Drops an AddItem that is still pending from an earlier tab click, so switching tabs
        // quickly leads to one rebuild, for the last tab chosen.
        CancelInvoke();
        // The rebuild runs 0.1 seconds later instead of inside this call. AddItem reads
        // currentTabIndex when it runs, which is the value set above.
        Invoke("AddItem", 0.1f);
    }
    
    private void AddItem()
    {
        Server1.eItemID[] items = null;
        
        switch(currentTabIndex)
        {
        case 0: // C 등급
            items = new Server1.eItemID[]{
                Server1.eItemID.BlessingJewel, Server1.eItemID.Essence, Server1.eItemID.Metal,
                Server1.eItemID.Fabric, Server1.eItemID.Panel, Server1.eItemID.Powder, 
                Server1.eItemID.SynthesisMaterial, Server1.eItemID.PromotionStone};
            break;
        case 1: // B 등급
            items = new Server1.eItemID[]{
                Server1.eItemID.Essence, Server1.eItemID.Metal, Server1.eItemID.Fabric,
                Server1.eItemID.Panel, Server1.eItemID.Powder, Server1.eItemID.SynthesisMaterial,
                Server1.eItemID.PromotionStone, Server1.eItemID.StrangeEgg, 
                Server1.eItemID.DragonTeeth, Server1.eItemID.EvilEssence}; 
            break;
        case 2: // A 등급
            items = new Server1.eItemID[]{
                Server1.eItemID.Essence, Server1.eItemID.Metal, Server1.eItemID.Fabric,
                Server1.eItemID.Panel, Server1.eItemID.Powder,Server1.eItemID.SynthesisMaterial,
                Server1.eItemID.PromotionStone, Server1.eItemID.MagicFlower, Server1.eItemID.DragonWing,
                Server1.eItemID.BlackBlood}; 
            break;
        case 3: // S 등급
            items = new Server1.eItemID[]{
                Server1.eItemID.Essence, Server1.eItemID.Metal, Server1.eItemID.Fabric,
                Server1.eItemID.Panel, Server1.eItemID.Powder, Server1.eItemID.DragonHeart,
                Server1.eItemID.AncientStone, Server1.eItemID.SpritDead}; 
            break;
        }
        
        for(int i=0; i<items.Length; i++)
        {
            ItemInfo item          = Singleton<ItemData>.Instance.GetItem(items[i]);
            // Gives the fetched item the current tab's quality, so tab 1 lists every material at
            // the quality whose value is 1.
            item.itemQuality       = (Server1.eItemQuality)currentTabIndex;
            GameObject itemBox     = Util.CreateGameObject(eGamePrefabType.UI, "ItemShopItem");
            itemBox.transform.SetParent(grid.transform);
            itemBox.transform.localScale = new Vector3(1, 1, 1);
            itemBox.transform.localPosition = Vector3.zero;
            ItemShopItem itemShopItem = itemBox.GetComponent<ItemShopItem>();
            
            if(selectedItem != null)
            {
                // Both ID and quality must match. For example, Essence opened from a quality-1
                // item is highlighted only in tab 1, not in the other tabs that also list Essence.
                if(item.itemID == selectedItem.itemID && item.itemQuality == selectedItem.itemQuality)
                {
                    itemShopItem.Init(item, true);
                }else
                {
                    itemShopItem.Init(item, false);
                }
            }else
            {
                itemShopItem.Init(item, false);
            }
        }
        
        ResetView();
    }
    
    private void ResetView()
    {
        grid.Reposition();

        // 패널 스크롤 초기화
        panel.transform.localPosition = new Vector3(0, -71.2f, 0);
        panel.clipOffset = new Vector2(0, -299.29f);
    
        // The SpringPanel is looked up once and then cached. It can stay null if the panel has
        // none, and the check below allows for that.
        if (springPanel == null)
        {
            springPanel = this.panel.transform.GetComponent<SpringPanel>();
        }
        
        if (springPanel != null)
        {
            // Stops any spring motion still running and retargets it to the reset position, so it
            // does not pull the list back to where it was scrolled before.
            springPanel.StopAllCoroutines();
            springPanel.target = panel.transform.localPosition;
        }
    }
    
    /// <summary>
    /// The four tab buttons map to indices 0 to 3 in order.
    /// </summary>
    public void OnClick_Tab1()
    {
        SoundManager.PlayButtonClick();
        ShowTab(0);
    }
    
    public void OnClick_Tab2()
    {
        SoundManager.PlayButtonClick();
        ShowTab(1);
    }
    
    public void OnClick_Tab3()
    {
        SoundManager.PlayButtonClick();
        ShowTab(2);
    }
    
    public void OnClick_Tab4()
    {
        SoundManager.PlayButtonClick();
        ShowTab(3);
    }
}
