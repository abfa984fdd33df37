using System.Collections.Generic;
using UnityEngine;
using Server1;

/// <summary>
/// Rune slots beside the inventory: one column, plus one per expansion bought with jewels. The
/// runes placed here are the user's rune list, whose stats every hero gets.
/// </summary>
public class RuneInventoryManager : SingletonMono_Destroyable<RuneInventoryManager>, iMessageBox
{
    public UIGrid grid;

    private const int DEFAULT_COL_COUNT = 1;

    private List<RuneSlot> slotList = new List<RuneSlot>();

    /// <summary>
    /// All columns must exist before the saved runes are placed.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < GetTotalColCount(); i++)
        {
            AddCol();
        }

        List<ItemInfo> list = Singleton<DataManager>.Instance.userData.userRuneInventoryData.initItemList;
        for (int i = 0; i < list.Count; i++)
        {
            AddItem(list[i]);
        }
    }

    public void Show()
    {
        grid.Reposition();
    }

    void AddCol()
    {
        GameObject instance = Util.CreateGameObject(eGamePrefabType.UI, "RuneSlot");
        instance.transform.SetParent(grid.transform);
        instance.transform.localScale = Vector3.one;
        instance.transform.localPosition = Vector3.zero;

        RuneSlot slot = instance.GetComponent<RuneSlot>();
        slot.Init();
        slotList.Add(slot);

        // As in InventoryManager.AddRow, the expand button is moved back to the last child.
        Transform trButton = SingletonMono_Destroyable<InventoryUI>.Instance.expandRuneButton.transform;
        trButton.SetParent(grid.transform.parent);
        trButton.SetParent(grid.transform);
        trButton.localScale = Vector3.one;

        grid.Reposition();
    }

    /// <summary>
    /// The rune goes into the first empty slot and into the user's rune list; callers check
    /// GetEmptySlotCount first.
    /// </summary>
    public void AddItem(ItemInfo item)
    {
        for (int i = 0; i < slotList.Count; i++)
        {
            if (!slotList[i].IsEmpty())
                continue;

            slotList[i].SetItem(item);
            item.equipped = true;
            GetItemDataList().Add(item);
            return;
        }
    }

    public void RemoveItem(ItemInfo item)
    {
        item.SetEmpty();
        GetItemDataList().Remove(item);
    }

    public int GetEmptySlotCount()
    {
        return slotList.Count - GetItemDataList().Count;
    }

    public int GetTotalColCount()
    {
        return DEFAULT_COL_COUNT + Singleton<DataManager>.Instance.userData.GetExpandedRuneInventoryColCount();
    }

    List<ItemInfo> GetItemDataList()
    {
        return Singleton<DataManager>.Instance.userData.userRuneInventoryData.GetItemList();
    }

    public void DoExpand()
    {
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NeedAssetQuestion, eAssetType.Jewel, Singleton<DataManager>.Instance.userData.GetAmountForExpandRuneSlot(),
                                                                   Locale.Text("룬 슬롯 확장"), Locale.Text("룬 슬롯을 확장할까요?"), Locale.Text("취소"), Locale.Text("슬롯 확장"));
    }

    /// <summary>
    /// NeedAssetQuestion has taken the jewels when it confirms.
    /// </summary>
    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
        if (messageBoxType == eMessageBoxType.NeedAssetQuestion && result == eMessageBoxResult.Confirm)
        {
            AddCol();
            Singleton<DataManager>.Instance.userData.IncreaseRuneInventoryCol();
            SingletonMono_Destroyable<InventoryUI>.Instance.CheckExpandButton();
        }
    }
}
