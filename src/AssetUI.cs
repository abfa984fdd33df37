/*
 * Keeps the asset bar: the default Jewel and Gold entries plus entries created in the grid for
 * extra currencies or items, all held in addedAssetList so updates can find them. Screens call
 * ClearAddedAsset and then AddAsset to swap the extra entries. UpdateAsset looks an entry up by
 * asset type, or by item ID and quality. It plays a floating effect when the performance option
 * allows, then animates the entry's counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Server1;

public class AssetUI : SingletonMono_Destroyable<AssetUI>, iMessageBox
{
    public UIGrid grid;
    public AssetItem[] defaultAsset;    

    /// <summary>
    /// Defaults first, then added entries in creation order; both lookups return the first match.
    /// </summary>
    List<AssetItem> addedAssetList = new List<AssetItem>();

    public void Init()
    {
        this.defaultAsset[0].Init(Server1.eAssetType.Jewel);
        this.defaultAsset[1].Init(Server1.eAssetType.Gold);
        this.addedAssetList.AddRange(this.defaultAsset);

        // Clears the grid's children so no created entries remain from an earlier screen.
        Util.DestroyChild(this.grid.gameObject);
    }

    public void ClearAddedAsset()
    {
        this.addedAssetList.Clear();
        this.addedAssetList.AddRange(this.defaultAsset);

        Util.DestroyChild(this.grid.gameObject);
    }

    /// <summary>
    /// Each AddAsset overload has its own handle, so a call stops only a pending run of the same
    /// overload.
    /// </summary>
    IEnumerator ieAddAsset1 = null;
    public void AddAsset(params Server1.eAssetType[] asset)
    {
        if (ieAddAsset1 != null)
        {
            StopCoroutine(ieAddAsset1);            
        }
        ieAddAsset1 = this.coAddAsset(asset);
        base.StartCoroutine(ieAddAsset1);
    }

    IEnumerator ieAddAsset2 = null;
    public void AddAsset(ItemInfo [] item)
    {
        if (ieAddAsset2 != null)
        {
            StopCoroutine(ieAddAsset2);
        }
        ieAddAsset2 = this.coAddAsset(item);
        base.StartCoroutine(ieAddAsset2);
    }

    IEnumerator coAddAsset(Server1.eAssetType[] asset)
    {
        // The first yield delays creation by a frame; the loop then runs without yielding, so a
        // later AddAsset can only cancel a run still waiting here.
        yield return null;
        for (int i = 0; i < asset.Length; i++)
        {
            GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "AssetItem");
            go.transform.SetParent(this.grid.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            AssetItem script = go.GetComponent<AssetItem>();
            script.Init(asset[i]);
            this.addedAssetList.Add(script);
        }
        this.grid.Reposition();
        // Cleared before the last yield, so a new call does not stop a run that has already done
        // its work.
        ieAddAsset1 = null;
        yield return null;
    }

    IEnumerator coAddAsset(ItemInfo[] item)
    {
        yield return null;
        for (int i = 0; i < item.Length; i++)
        {
            GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "AssetItem");
            go.transform.SetParent(this.grid.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            AssetItem script = go.GetComponent<AssetItem>();
            script.Init(item[i]);
            this.addedAssetList.Add(script);
        }
        this.grid.Reposition();
        ieAddAsset2 = null;
        yield return null;
    }

    public AssetItem GetAssetItem(Server1.eAssetType asset)
    {
        for (int i = 0; i < this.addedAssetList.Count; i++)
        {
            AssetItem item = this.addedAssetList[i];
            if (item.GetAssetType() == asset)
            {                
                return item;
            }
        }
        return null;
    }

    public AssetItem GetAssetItem(ItemInfo searchItem)
    {
        for (int i = 0; i < this.addedAssetList.Count; i++)
        {
            AssetItem item = this.addedAssetList[i];
            // Non-item entries are skipped, and an item entry matches only when itemID and
            // itemQuality both agree, so the same item at another quality counts as a separate
            // entry.
            if(item.GetAssetType() != eAssetType.Item)
                continue;
            if(item.GetItem().itemID != searchItem.itemID)
                continue;
            if(item.GetItem().itemQuality != searchItem.itemQuality)
                continue;
           
            return item;
        }
        return null;
    }

    public void UpdateAsset(Server1.eAssetType asset, long prevAmount, long updateAmount)
    {        
        AssetItem item = this.GetAssetItem(asset);
        // Nothing happens when the asset is not shown in the bar.
        if (item == null)
            return;
        
        // The floating effect needs the performance option above 0; the counter animation runs
        // either way from prevAmount, and only the effect uses updateAmount.
        if (GameOption.GetOptionValue(eOptionType.GamePerformance) > 0)
        {
            AssetUpdateEffectManager.Instance.Show(item.transform.position, asset, updateAmount, 0f);
        }
        item.UpdateAssetAmount(prevAmount);
    }

    public void UpdateAsset(ItemInfo updateItem, long prevAmount, long updateAmount)
    {
        AssetItem item = this.GetAssetItem(updateItem);
        if (item == null)
            return;

        if (GameOption.GetOptionValue(eOptionType.GamePerformance) > 0)
        {
            AssetUpdateEffectManager.Instance.Show(item.transform.position, updateItem, updateAmount, 0f);
        }
        item.UpdateAssetAmount(prevAmount);
    }

    public void OnClick_Item()
    {
        // The owned asset list does not open while the character inventory or team management view
        // is shown.
        if (CharacterInventoryUI.Instance.IsShow())
            return;
        if (HeroUI.Instance.IsShowTeamManagementUI() == true)
            return;

        SoundManager.PlayButtonClick();
        MessageBoxManager.Instance.Show(this, eMessageBoxType.MyAssetList);
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {        
    }
}
