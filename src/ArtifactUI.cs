/*
 * Builds and drives the artifact slot screen: a grid holding the scene's default slots plus one
 * created slot per expanded row, filled from the user's allocated artifacts. Init must run before
 * the other members, since it fills artifactList, which UpdateItem, GetEmptySlot and
 * CanAllocateArtifact walk. Message boxes for the owned list, the shop and slot expansion report
 * back through OnResult. It places a chosen artifact in the first empty slot, or after a confirmed
 * expansion raises the row count, adds a slot and refreshes price and button. Show also swaps the
 * asset bar to three material items.
 */
using UnityEngine;
using System;
using Server1;
using System.Collections.Generic;

public class ArtifactUI : SingletonMono_Destroyable<ArtifactUI>, iMenu, iMessageBox
{
    public GameObject main;
    public UIPanel panel;
    public UIGrid grid;
    public ArtifactItem[] defaultSlot;
    public GameObject myArtifactFrame;
    public GameObject artifactShopFrame;

    public UILabel expandLabel;
    public UILabel expandAmount;
    public GameObject expandButton;

    /// <summary>
    /// Default slots first, then created slots in order of creation; index i lines up with the i-th
    /// allocated artifact in UpdateItem.
    /// </summary>
    List<ArtifactItem> artifactList = new List<ArtifactItem>();
    
    SpringPanel springPanel;

    /// <summary>
    /// True from opening the owned artifact list until the next OnResult of any type; read through
    /// IsShowMyArtifactList.
    /// </summary>
    bool showMyArtifactList = false;
    public void Init()
    {
        artifactList.AddRange(defaultSlot);
        
        expandLabel.text = string.Format("{0}:", Locale.Text("유물 슬롯 확장"));
        UpdateExpandSlotPrice();
        // One extra slot per expanded row stored in user data, so 4 default slots and 2 expanded
        // rows end with 6 slots.
        for(int i = 0;i < DataManager.Instance.userData.GetExpandedArtifactRowCount();i++)
        {
            AddSlot();
        }
        for (int i = 0; i < artifactList.Count; i++)
        {
            ArtifactItem item = artifactList[i];
            item.Init();
        }
        UpdateItem();
        CheckExpandButton();
    }

    void UpdateItem()
    {
        List<UserArtifactInfo> allocatedArtifact = DataManager.Instance.userData.userArtifactData.GetAllocatedArtifactList();        
        // The count is clamped to the slot total so extra allocated artifacts are not indexed past
        // artifactList: with 7 allocated and 6 slots, only the first 6 are shown.
        for (int i = 0, cnt = Mathf.Clamp(allocatedArtifact.Count, 0, GetTotalSlot()); i < cnt; i++)
        {
            ArtifactItem artifactItem = artifactList[i];
            artifactItem.SetItem(allocatedArtifact[i]);
        }
        this.ResetView();
    }

    void AddSlot()
    {
        GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "ArtifactItem");
        go.transform.SetParent(this.grid.transform);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.transform.localPosition = Vector3.zero;

        go.name = string.Format("ArtifactItem{0}", GetTotalSlot());
        ArtifactItem script = go.GetComponent<ArtifactItem>();
        script.Init();

        artifactList.Add(script);
        this.grid.Reposition();
    }

    void CheckExpandButton()
    {
        // Eight slots is the cap; the button is only hidden here and nothing in this class shows
        // it again.
        if(GetTotalSlot() >= 8)
        {
            expandButton.SetActive(false);
        }
    }

    void UpdateExpandSlotPrice()
    {
        expandAmount.text = DataManager.Instance.userData.GetAmountForExpandArtifactSlot().ToString();
    }

    private int GetTotalSlot()
    {
        // Counts from user data rather than artifactList, so it already includes a row added by
        // IncreaseArtifactRowCount before AddSlot creates that row's slot.
        return defaultSlot.Length + DataManager.Instance.userData.GetExpandedArtifactRowCount();
    }

    void ResetView()
    {
        this.grid.Reposition();
        // Resets the scroll position and clip offset, then stops any running SpringPanel and
        // points its target at the reset position so it does not keep moving the panel away.
        this.panel.transform.localPosition = new Vector3(0, 0, 0);
        this.panel.clipOffset = new Vector2(0, -255.18f);
        Util.SetPanelSize(this.panel);
        if (springPanel == null)
        {
            springPanel = panel.transform.GetComponent<SpringPanel>();
        }
        if (springPanel != null)
        {
            springPanel.StopAllCoroutines();
            springPanel.target = this.panel.transform.localPosition;
        }
    }

    public void Show(bool reload = false)
    {
        main.SetActive(true);

        // ClearAddedAsset drops the entries another screen added, leaving only the default asset
        // entries before these three are added.
        SingletonMono_Destroyable<AssetUI>.Instance.ClearAddedAsset();
        // Each material is set to quality B before going to AssetUI, whose item lookup matches on
        // both ID and quality, so later updates must use quality B to reach these entries.
        ItemInfo strangeEgg = Singleton<ItemData>.Instance.GetItem(eItemID.StrangeEgg);
        strangeEgg.itemQuality = eItemQuality.B;
        ItemInfo dragonTooth = Singleton<ItemData>.Instance.GetItem(eItemID.DragonTeeth);
        dragonTooth.itemQuality = eItemQuality.B;
        ItemInfo evilEssence = Singleton<ItemData>.Instance.GetItem(eItemID.EvilEssence);
        evilEssence.itemQuality = eItemQuality.B;
        SingletonMono_Destroyable<AssetUI>.Instance.AddAsset(new ItemInfo[] { strangeEgg, dragonTooth, evilEssence});
        ShowQuestArrow();
    }

    public void ShowQuestArrow()
    {
        // Returns while the screen is hidden, so a message box result cannot raise an arrow over a
        // closed screen.
        if (main.activeSelf == false)
            return;
        
        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.ArtifactPurchase)
        {
            SelectArrow.Instance.DoShow(this.artifactShopFrame, 300);
        }
        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.ArtifactAllocate)
        {
            SelectArrow.Instance.DoShow(this.myArtifactFrame, 300);
        }
    }

    public void Hide()
    {
        main.SetActive(false);
    }

    public void OnClick_AddSlot()
    {
        SoundManager.PlayButtonClick();
        // The expansion cost in jewels comes from GetAmountForExpandArtifactSlot; the answer comes
        // back to OnResult as NeedAssetQuestion.
        MessageBoxManager.Instance.Show(this, eMessageBoxType.NeedAssetQuestion
            , Server1.eAssetType.Jewel, DataManager.Instance.userData.GetAmountForExpandArtifactSlot() , Locale.Text("유물 슬롯 확장"), Locale.Text("유물 슬롯을 확장할까요?")
            , Locale.Text("취소"), Locale.Text("슬롯 확장"));
    }

    public void OnClick_ShowMyArtifactList()
    {
        SoundManager.PlayButtonClick();
        this.showMyArtifactList = true;
        MessageBoxManager.Instance.Show(this, eMessageBoxType.MyArtifactList);
    }

    public void OnClick_ArtifactShop()
    {
        SoundManager.PlayButtonClick();
        MessageBoxManager.Instance.Show(this, eMessageBoxType.ArtifactShop);
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
        // Cleared for every result type, not only for the owned artifact list.
        showMyArtifactList = false;
        if (messageBoxType == eMessageBoxType.MyArtifactList)
        {
            if (result == eMessageBoxResult.Confirm)
            {
                MyArtifactList list = go.GetComponent<MyArtifactList>();
                UserArtifactInfo selectedItem = list.GetSelectedArtifactItem();
                // The selected artifact goes into the first empty slot in artifactList order.
                GetEmptySlot().SetItem(selectedItem);
            }
            ShowQuestArrow();
        }
        else if (messageBoxType == eMessageBoxType.ArtifactShop)
        {
            ShowQuestArrow();
        }
        else if (messageBoxType == eMessageBoxType.NeedAssetQuestion)
        {            
            if (result == eMessageBoxResult.Confirm)
            {
                // The row count is raised first because AddSlot and CheckExpandButton read it
                // through GetTotalSlot.
                DataManager.Instance.userData.IncreaseArtifactRowCount();

                AddSlot();
                UpdateExpandSlotPrice();
                CheckExpandButton();
            }
        }
    }

    /// <summary>
    /// True as soon as any slot reports empty; false when all slots are filled or the list is still
    /// empty before Init.
    /// </summary>
    public bool CanAllocateArtifact()
    {
        for (int i = 0; i < artifactList.Count; i++)
        {
            ArtifactItem item = artifactList[i];
            if (item.IsEmpty() == true)
                return true;
        }
        return false;
    }

    ArtifactItem GetEmptySlot()
    {
        for (int i = 0; i < artifactList.Count; i++)
        {
            ArtifactItem item = artifactList[i];
            if (item.IsEmpty() == true)
                return item;
        }
        return null;
    }

    public bool IsShowMyArtifactList()
    {
        return showMyArtifactList;
    }
}
