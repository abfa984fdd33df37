/*
 * Keeps the inventory grid on screen in step with the item list in DataManager's user inventory
 * data; the list holds the items and the InventorySlot components only display them. Init binds
 * the default grid children as slots, adds one row per saved expansion, places the starting items
 * through the stacking add and then sorts, which rebinds entries to slots in list order. Capacity
 * counts list entries, so a stack of many units takes one slot. Adds, consumes and sorts change
 * that shared list directly, and expansion goes through a question box whose answer arrives in
 * OnResult.
 */
using System.Collections.Generic;
using UnityEngine;
using Server1;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Implements iMessageBox so MessageBoxManager can hand the answer to the expansion question from
/// DoExpand back through OnResult.
/// </summary>
public class InventoryManager : SingletonMono_Destroyable<InventoryManager>, iMessageBox
{
    public UIPanel panel;
    public UIGrid grid;
    public UIScrollView scrollView;

    private const int MAX_ROW_COUNT = 20;
    /// <summary>
    /// The starting grid is 4 rows of 7, which is 28 slots that must already exist as the first
    /// children of grid.
    /// </summary>
    private const int DEFAULT_ROW_COUNT = 4;
    private const int DEFAULT_COL_COUNT = 7;
    /// <summary>
    /// Rows appended by AddRow on this object; GetAllSlotCount adds it to the default rows, and
    /// Init and OnResult keep it equal to the saved row count.
    /// </summary>
    private int expendedRowCount = 0;

    /// <summary>
    /// Slots in display order: the default grid children first, then each added row; ShowItemSlot
    /// fills list entries into slots in this order.
    /// </summary>
    private List<InventorySlot> slotList = new List<InventorySlot>();

    /// <summary>
    /// Looked up lazily in ResetView and reused afterwards.
    /// </summary>
    private SpringPanel springPanel;

    /// <summary>
    /// Order matters: slots must exist and all saved rows must be added before any item is placed,
    /// or items past the default 28 entries find no empty slot. Starting items go through the
    /// private add, so AssetUI is not told about them.
    /// </summary>
    public void Init()
    {
        AddInventorySlot();

        for (int i = 0; i < Singleton<DataManager>.Instance.userData.GetExpandedInventoryRowCount(); i++)
        {
            AddRow();
        }
        
        List<ItemInfo> list = Singleton<DataManager>.Instance.userData.userInventoryData.initItemList;
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            AddItem(item);
        }

        // Sorting also rebinds every entry to a slot, so the grid matches the list order.
        Sort();
    }

    public void Show()
    {
        ResetView();
    }

    /// <summary>
    /// Scrolls the clipped panel back to its starting position and lays the grid out again.
    /// </summary>
    void ResetView()
    {
        grid.Reposition();

        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.clipOffset = new Vector2(0, 47);

        Util.SetPanelSize(panel);

        if (springPanel == null)
            springPanel = panel.transform.GetComponent<SpringPanel>();

        // A running spring animation would otherwise keep pulling the panel toward its old target
        // after the reset; retargeting it at the current position stops that.
        if (springPanel != null)
        {
            springPanel.StopAllCoroutines();
            springPanel.target = panel.transform.localPosition;
        }
    }

    /// <summary>
    /// Binds grid children by index row * 7 + col, e.g. row 1, col 2 is child 9, covering children
    /// 0 to 27 in order.
    /// </summary>
    void AddInventorySlot()
    {
        for (int row = 0; row < DEFAULT_ROW_COUNT; row++)
        {
            for (int col = 0; col < DEFAULT_COL_COUNT; col++)
            {
                int index = row * DEFAULT_COL_COUNT + col;
                InventorySlot slot = grid.GetChild(index).GetComponent<InventorySlot>();
                slot.Init();
                slotList.Add(slot);
            }
        }
    }

    /// <summary>
    /// Appends seven new slot instances under grid, then moves the expand button behind them.
    /// </summary>
    void AddRow()
    {
        for (int col = 0; col < DEFAULT_COL_COUNT; col++)
        {
            int index = (DEFAULT_ROW_COUNT + expendedRowCount) * DEFAULT_COL_COUNT + col;

            GameObject instance = Util.CreateGameObject(eGamePrefabType.UI, "InventorySlot");
            instance.transform.SetParent(grid.transform);
            instance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            instance.transform.localPosition = Vector3.zero;
            instance.name = "InventorySlot";

            InventorySlot slot = instance.GetComponent<InventorySlot>();
            slot.Init();

            slotList.Add(slot);
        }

        Transform trButton = SingletonMono_Destroyable<InventoryUI>.Instance.expandInventoryButton.transform;
        // Setting a different parent and then grid again makes the button the last child of grid,
        // so Reposition places it after the new row.
        trButton.transform.SetParent(grid.transform.parent);
        trButton.transform.SetParent(grid.transform);
        trButton.localScale = Vector3.one;

        // Counted after the slots are added; with one row added, GetAllSlotCount goes from 28 to
        // 35.
        expendedRowCount++;

        grid.Reposition();
    }

    /// <summary>
    /// Public add: splits the request into count single-unit copies and sends each through the
    /// private stacking add, so each unit either tops up a stack or takes an empty slot. The passed
    /// item itself is not stored, only its copies. AssetUI gets the id-and-quality total before and
    /// after, e.g. 4 then 7 when count is 3 and all fit. With count 0 or less nothing is added and
    /// both totals are equal.
    /// </summary>
    public void AddItem(ItemInfo item, int count = 1)
    {
        long beforeCount = GetItemCount(item);

        for (int i = 0; i < count; i++)
        {
            ItemInfo it = item.ShallowCopy(false);
            it.count = 1;
            AddItem(it);
        }

        SingletonMono_Destroyable<AssetUI>.Instance.UpdateAsset(item, beforeCount, GetItemCount(item));
    }

    /// <summary>
    /// Places newItem, filling the first open stack of the same id and quality before taking a new
    /// slot. Returns false when a new entry found no empty slot; results of the recursive calls are
    /// not passed back, and those paths return true.
    /// </summary>
    private bool AddItem(ItemInfo newItem)
    {
        if (true == newItem.canStack)
        {
            ItemInfo stackableItem = GetStackableItem(newItem);
            if (stackableItem == null)
            {
                // No open stack: a count within one stack size becomes a single new entry.
                if (newItem.count <= newItem.GetMaxStackCount())
                {
                    return AddNewItem(newItem);
                }
                else
                {
                    // Too many for one stack: a full-stack copy is stored and the rest continues
                    // in newItem. E.g. max 10 and count 25 stores 10 and recurses with 15, which
                    // stores another 10 and then the last 5 if no open stack turns up on the way.
                    int overCount = newItem.count - newItem.GetMaxStackCount();
                    if (overCount > 0)
                    {
                        if (overCount <= newItem.GetMaxStackCount())
                        {
                            newItem.count = newItem.GetMaxStackCount();
                            AddNewItem(newItem.ShallowCopy(false));

                            newItem.count = overCount;
                            return AddNewItem(newItem);
                        }
                        else
                        {
                            newItem.count = newItem.GetMaxStackCount();
                            AddNewItem(newItem.ShallowCopy(false));

                            newItem.count = overCount;

                            AddItem(newItem);
                        }
                    }
                    else
                    {
                        return AddNewItem(newItem);
                    }
                }
            }
            else
            {
                // Strict less-than: a sum equal to the maximum falls to the else branch, e.g.
                // stack 9 plus 1 with max 10 sets the stack to 10 and leaves a remainder of 0.
                if ((stackableItem.count + newItem.count) < newItem.GetMaxStackCount())
                {
                    stackableItem.count = stackableItem.count + newItem.count;
                    stackableItem.itemSlot.UpdateInfo();
                    return true;
                }
                else
                {
                    // E.g. stack 8 plus 5 with max 10 fills the stack to 10 and leaves 3 in
                    // newItem, which is placed by recursion only when an empty slot exists.
                    int overCount = (stackableItem.count + newItem.count) - newItem.GetMaxStackCount();

                    stackableItem.count = newItem.GetMaxStackCount();
                    stackableItem.itemSlot.UpdateInfo();

                    newItem.count = overCount;
                    if (newItem.count > 0 && GetEmptySlot() != null)
                    {
                        AddItem(newItem);
                    }
                }
            }
        }
        else
        {
            // Items that cannot stack each take their own slot.
            return AddNewItem(newItem);
        }

        return true;
    }

    /// <summary>
    /// Takes the first empty slot in slotList order, shows the item there and appends it to the
    /// data list; returns false and stores nothing when the inventory is full.
    /// </summary>
    private bool AddNewItem(ItemInfo item)
    {
        InventorySlot emptySlot = GetEmptySlot();
        if (emptySlot != null)
        {
            emptySlot.SetItem(item);
            GetItemDataList().Add(item);

            if (item.IsEquipmentItem())
            {
                SingletonMono_Destroyable<InventoryUI>.Instance.CheckExistNewEquip();
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first entry in list order that can stack, has the same itemID and itemQuality
    /// and reports room through CanAddToStack, or null; reinforce level is not compared.
    /// </summary>
    private ItemInfo GetStackableItem(ItemInfo newItem)
    {
        for (int i = 0; i < GetItemDataList().Count; i++)
        {
            ItemInfo item = GetItemDataList()[i];

            if (item.canStack == false)
                continue;

            if (item.itemID != newItem.itemID)
                continue;

            if (item.itemQuality != newItem.itemQuality)
                continue;

            if (item.CanAddToStack() == false)
                continue;

            return item;
        }

        return null;
    }

    /// <summary>
    /// Fullness is judged from list entries against the slot count before any slot is inspected;
    /// otherwise the first slot whose IsEmpty is true, in slotList order, is returned.
    /// </summary>
    public InventorySlot GetEmptySlot()
    {
        if (IsFullInventory() == true)
        {
            return null;
        }

        for (int i = 0; i < slotList.Count; i++)
        {
            InventorySlot slot = slotList[i];
            if (slot == null)
                continue;

            if (!slot.IsEmpty())
                continue;

            return slot;
        }

        return null;
    }

    /// <summary>
    /// Full when entries reach the slot count, e.g. 28 entries with no added rows; a stack counts
    /// as one entry whatever its unit count.
    /// </summary>
    public bool IsFullInventory()
    {
        if (GetItemCount() >= GetAllSlotCount())
            return true;

        return false;
    }

    public int GetEmptySlotCount()
    {
        return GetAllSlotCount() - GetItemCount();
    }

    /// <summary>
    /// The user data's item list, shared with DataManager; adds, removals and sorts here change it
    /// directly.
    /// </summary>
    List<ItemInfo> GetItemDataList()
    {
        return Singleton<DataManager>.Instance.userData.userInventoryData.GetItemList();
    }

    int GetItemCount()
    {
        return GetItemDataList().Count;
    }

    /// <summary>
    /// E.g. two added rows give (4 + 2) * 7 = 42 slots.
    /// </summary>
    int GetAllSlotCount()
    {
        return (DEFAULT_ROW_COUNT + expendedRowCount) * DEFAULT_COL_COUNT;
    }

    /// <summary>
    /// Only asks the question: the jewel cost comes from user data, and the row is added later in
    /// OnResult when the answer is Left.
    /// </summary>
    public void DoExpand()
    {
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NeedAssetQuestion, eAssetType.Jewel, Singleton<DataManager>.Instance.userData.GetAmountForExpandInventorySlot(),
                                                                   Locale.Text("인벤토리 슬롯 확장"), Locale.Text("인벤토리 슬롯을 확장할까요?"), Locale.Text("취소"), Locale.Text("슬롯 확장"));
        return;
    }

    /// <summary>
    /// True as soon as some inventory item could be worn by the character on a slot that is empty
    /// or holds an item with lower GetItemBattlePower; slots whose equipped item is locked are
    /// skipped. E.g. an equipped weapon at 100 and an inventory weapon at 120 give true.
    /// </summary>
    public bool ExistAutoEquipItem(UserCharacterInfo character)
    {
        eEquipSlotType slot;

        List<ItemInfo> itemList = GetItemDataList();
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item.equipmentable == false)
                continue;

            if (!character.CanEquipmentItem(item))
                continue;

            // Tries every slot value from Weapon up to, but not including, Max.
            for (int j = (int)eEquipSlotType.Weapon; j < (int)eEquipSlotType.Max; j++)
            {
                slot = (eEquipSlotType)j;
                if (!item.CanEquipItemOnSlot(slot))
                    continue;

                ItemInfo equipItem = character.GetItem(slot);
                if (equipItem != null && equipItem.itemLock == true)
                    continue;

                if (equipItem != null)
                {
                    if (equipItem.GetItemBattlePower() < item.GetItemBattlePower())
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        // A second pass checks Ring2 alone, for every item, without the equipmentable filter.
        slot = (eEquipSlotType)eEquipSlotType.Ring2;

        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            ItemInfo equipItem = character.GetItem(slot);
            if (equipItem != null && equipItem.itemLock == true)
                continue;
            if (!item.CanEquipItemOnSlot(slot))
                continue;

            if (!character.CanEquipmentItem(item))
                continue;

            if (equipItem != null)
            {
                if (equipItem.GetItemBattlePower() < item.GetItemBattlePower())
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds one suggestion per slot: for each slot it keeps the strongest fitting inventory item
    /// that beats the equipped one, or any fitting item when the slot is empty, skipping slots with
    /// a locked equipped item. Results come out in slot enum order.
    /// </summary>
    public List<SelectItemInfo> GetEquipAbleItemInfoList(UserCharacterInfo character)
    {
        List<SelectItemInfo> list = new List<SelectItemInfo>();
        // Indexed by slot enum value; holds the best candidate found so far for each slot.
        ItemInfo[] equipSlot = new ItemInfo[(int)eEquipSlotType.Max + 1];//장착가능장비리스트

        eEquipSlotType slot;

        List<ItemInfo> itemList = GetItemDataList();
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item.equipmentable == false)
                continue;

            if (!character.CanEquipmentItem(item))
                continue;

            for (int j = (int)eEquipSlotType.Weapon; j < (int)eEquipSlotType.Max; j++)
            {
                slot = (eEquipSlotType)j;
                if (!item.CanEquipItemOnSlot(slot))
                    continue;

                ItemInfo equipItem = character.GetItem(slot);
                if (equipItem != null && equipItem.itemLock == true)
                    continue;

                // A candidate must first beat the one already held for this slot, e.g. 50 is held
                // and then replaced by 80, but not by 40.
                bool addToList = false;
                if (equipSlot[j] == null)
                {
                    addToList = true;
                }
                else if (equipSlot[j].GetItemBattlePower() < item.GetItemBattlePower())
                {
                    addToList = true;
                }

                if (addToList == true)
                {
                    // toEquipSlotType is written whenever the item beats the held candidate, even
                    // if it then loses to the equipped item.
                    item.toEquipSlotType = slot;
                    if (equipItem != null)
                    {
                        if (equipItem.GetItemBattlePower() < item.GetItemBattlePower())
                        {
                            item.toEquipSlotType = slot;
                            equipSlot[j] = item;
                        }
                    }
                    else
                    {
                        item.toEquipSlotType = slot;
                        equipSlot[j] = item;
                    }
                }
            }
        }

        // Ring2 pass with the same rules as above, for every item, without the equipmentable
        // filter.
        slot = (eEquipSlotType)eEquipSlotType.Ring2;
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            ItemInfo equipItem = character.GetItem(slot);
            if (equipItem != null && equipItem.itemLock == true)
                continue;

            if (!item.CanEquipItemOnSlot(slot))
                continue;

            if (!character.CanEquipmentItem(item))
                continue;

            // Skips the item already chosen for Ring1, so one ring is not suggested for both ring
            // slots.
            if (equipSlot[(int)eEquipSlotType.Ring1] != null && equipSlot[(int)eEquipSlotType.Ring1] == item)
                continue;


            bool addToList = false;
            if (equipSlot[(int)slot] == null)
            {
                addToList = true;
            }
            else if (equipSlot[(int)slot].GetItemBattlePower() < item.GetItemBattlePower())
            {
                addToList = true;
            }

            if (addToList == true)
            {
                item.toEquipSlotType = slot;
                if (equipItem != null)
                {
                    if (equipItem.GetItemBattlePower() < item.GetItemBattlePower())
                    {
                        item.toEquipSlotType = slot;
                        equipSlot[(int)slot] = item;
                    }
                }
                else
                {
                    item.toEquipSlotType = slot;
                    equipSlot[(int)slot] = item;
                }
            }
        }

        // Slots with no candidate are left out; a character with nothing to improve gets an empty
        // list.
        for (int i = 0; i < equipSlot.Length; i++)
        {
            if (equipSlot[i] == null)
                continue;

            list.Add(new SelectItemInfo() { item = equipSlot[i] });
        }

        return list;
    }

    /// <summary>
    /// Calls SetEmpty on the entry, then removes it from the data list; other entries keep their
    /// slots until the next ShowItemSlot.
    /// </summary>
    public void RemoveItem(ItemInfo item)
    {
        item.SetEmpty();
        GetItemDataList().Remove(item);
    }

    /// <summary>
    /// Sorts the data list in place by the first enabled key among Category, ItemGrade,
    /// ReinforceLevel and Lock, ascending when LowToHigh is set and descending otherwise, then
    /// redraws every slot. With none of the four set the order is unchanged. List.Sort is not
    /// stable, so entries with equal keys can swap places between sorts.
    /// </summary>
    public void Sort()
    {
        List<ItemInfo> beforeList = new List<ItemInfo>();
        beforeList.AddRange(GetItemDataList());

        bool[] sortOption = Singleton<DataManager>.Instance.GetItemSortOption();

        if (sortOption[(int)eItemSortOption.Category] == true)
        {
            if (sortOption[(int)eItemSortOption.LowToHigh] == true)
            {
                GetItemDataList().Sort(delegate (ItemInfo a, ItemInfo b)
                {
                    return a.GetItemTypeLevel().CompareTo(b.GetItemTypeLevel());
                });
            }
            else
            {
                GetItemDataList().Sort(delegate (ItemInfo a, ItemInfo b)
                {
                    return b.GetItemTypeLevel().CompareTo(a.GetItemTypeLevel());
                });
            }
        }
        else if (sortOption[(int)eItemSortOption.ItemGrade] == true)
        {
            if (sortOption[(int)eItemSortOption.LowToHigh] == true)
            {
                GetItemDataList().Sort(delegate (ItemInfo a, ItemInfo b)
                {
                    return a.GetItemQuality().CompareTo(b.GetItemQuality());
                });
            }
            else
            {
                GetItemDataList().Sort(delegate (ItemInfo a, ItemInfo b)
                {
                    return b.GetItemQuality().CompareTo(a.GetItemQuality());
                });
            }
        }
        else if (sortOption[(int)eItemSortOption.ReinforceLevel] == true)
        {
            if (sortOption[(int)eItemSortOption.LowToHigh] == true)
            {
                GetItemDataList().Sort(delegate (ItemInfo a, ItemInfo b)
                {
                    return a.reinforceLevel.ToInt().CompareTo(b.reinforceLevel.ToInt());
                });
            }
            else
            {
                GetItemDataList().Sort(delegate (ItemInfo a, ItemInfo b)
                {
                    return b.reinforceLevel.ToInt().CompareTo(a.reinforceLevel.ToInt());
                });
            }
        }
        else if (sortOption[(int)eItemSortOption.Lock] == true)
        {
            if (sortOption[(int)eItemSortOption.LowToHigh] == true)
            {
                GetItemDataList().Sort(delegate (ItemInfo a, ItemInfo b)
                {
                    return a.itemLock.ToInt().CompareTo(b.itemLock.ToInt());
                });
            }
            else
            {
                GetItemDataList().Sort(delegate (ItemInfo a, ItemInfo b)
                {
                    return b.itemLock.ToInt().CompareTo(a.itemLock.ToInt());
                });
            }
        }

        List<ItemInfo> resultList = GetItemDataList();

        SortLockItemList(ref resultList);

        ShowItemSlot();
    }

    /// <summary>
    /// Collects entries whose itemLock equals searchLockOn, keeping list order.
    /// </summary>
    private List<ItemInfo> GetLockItemList(bool searchLockOn)
    {
        List<ItemInfo> list = new List<ItemInfo>();
        for (int i = 0; i < GetItemDataList().Count; i++)
        {
            if (GetItemDataList()[i].itemLock == searchLockOn)
            {
                list.Add(GetItemDataList()[i]);
            }
        }

        return list;
    }

    private void SortLockItemList(ref List<ItemInfo> itemList)
    {
        List<ItemInfo> resultDataList = new List<ItemInfo>();
        resultDataList.AddRange(GetLockItemList(true));
        resultDataList.AddRange(GetLockItemList(false));
    }

    /// <summary>
    /// Redraws the grid from the data list: every occupied slot is cleared first, then entries go
    /// into slots in slotList order, e.g. 5 entries on 28 slots fill slots 0 to 4 and leave the
    /// rest empty. Entries beyond the slot count are not shown.
    /// </summary>
    void ShowItemSlot()
    {
        List<ItemInfo> resultDataList = GetItemDataList();
        int count = resultDataList.Count;
        int index = 0;

        for (int i = 0; i < slotList.Count; i++)
        {
            InventorySlot slot = slotList[i];
            if (slot.IsEmpty())
                continue;

            Item item = slot.GetItem();
            if (item.IsEmpty())
                continue;

            item.SetEmpty(true);
        }

        for (int i = 0; i < slotList.Count; i++)
        {
            if (index >= count)
                break;

            InventorySlot slot = slotList[i];
            Item item = slot.GetItem();

            item.SetItem(resultDataList[index], true, false, true, false, false);
            item.SetItemSlot();
            index++;
        }

        return;
    }

    /// <summary>
    /// Reads the saved expansion count rather than expendedRowCount; e.g. 3 saved expansions give 7
    /// rows.
    /// </summary>
    public int GetTotalRowCount()
    {
        int rowCount = DEFAULT_ROW_COUNT + Singleton<DataManager>.Instance.userData.GetExpandedInventoryRowCount();
        return rowCount;
    }

    /// <summary>
    /// Candidates are unlocked entries other than baseItem with the same quality and reinforce
    /// level. The category checks look only at baseItem's categories: a rune base accepts only
    /// runes, a weapon base only weapons, and so on; itemID is not compared. Returns their slots.
    /// </summary>
    public List<Item> GetSynthesisItemList(ItemInfo baseItem)
    {
        //인벤토리에서 현재 선택 아이템을 기준으로 재료로 사용가능한 리스트 가져오기
        List<Item> list = new List<Item>();

        List<ItemInfo> itemList = GetItemDataList();
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item == baseItem)
                continue;

            if (item.itemLock == true)
                continue;

            if (item.itemQuality != baseItem.itemQuality)
                continue;

            if (item.reinforceLevel != baseItem.reinforceLevel)
                continue;

            if (baseItem.IsRune() && !item.IsRune())
                continue;

            if (baseItem.IsWeapon() && !item.IsWeapon())
                continue;


            if (baseItem.IsArmor() && !item.IsArmor())
                continue;

            if (baseItem.IsAccessory() && !item.IsAccessory())
                continue;

            list.Add(item.itemSlot);
        }

        return list;
    }

    public List<Item> GetSellItemList()
    {
        List<Item> list = new List<Item>();

        bool[] sellOption = Singleton<DataManager>.Instance.GetItemSellOption();

        List<ItemInfo> itemList = GetItemDataList();

        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            ItemInfo item = itemList[i];
            if (item.itemLock == true)
                continue;

            if (item.itemID == eItemID.Essence)
                continue;

            // The category options only exclude: a category whose option is off is dropped, the
            // rest go on to the grade check.
            if (!sellOption[(int)eItemSellOption.Stone])
            {
                if (item.IsRune()) //강화석 판매옵션이 off일 경우 강화석은 제외
                    continue;
            }
            if (!sellOption[(int)eItemSellOption.Equip])
            {
                if (item.IsEquipmentItem() && !item.IsRune()) //장비 판매옵션이 off일 경우 강화석을 제외한 장비는 제외
                    continue;
            }

            if (!sellOption[(int)eItemSellOption.ETC])
            {
                if (item.IsEtc()) //기타 판매옵션이 off일 경우 기타 아이템은 제외
                    continue;
            }

            //--판매등급 에서 선택이 하나라도 있을 경우에만 등급 판매 옵션 체크
            bool possibleSellItem = false;
            bool containSellOption = sellOption[(int)eItemSellOption.I] |
                                     sellOption[(int)eItemSellOption.II] |
                                     sellOption[(int)eItemSellOption.III] |
                                     sellOption[(int)eItemSellOption.IV];

            if (containSellOption)
            {
                if (sellOption[(int)eItemSellOption.I] && item.itemQuality == eItemQuality.C)
                    possibleSellItem = true;
                if (sellOption[(int)eItemSellOption.II] && item.itemQuality == eItemQuality.B)
                    possibleSellItem = true;
                if (sellOption[(int)eItemSellOption.III] && item.itemQuality == eItemQuality.A)
                    possibleSellItem = true;
                if (sellOption[(int)eItemSellOption.IV] && item.itemQuality == eItemQuality.S)
                    possibleSellItem = true;
            }
            //판매옵션이 등급체크에서 하나라도 걸린경우에만 리스트에 넣는다.
            if (possibleSellItem)
            {
                list.Add(item.itemSlot);
            }
        }

        return list;
    }

    /// <summary>
    /// On Left for the expansion question: adds the row on screen, raises the saved row count by
    /// one so the next Init adds it again, and refreshes the expand button. Other message types and
    /// results are ignored.
    /// </summary>
    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
        if (messageBoxType == eMessageBoxType.NeedAssetQuestion)
        {

            if (result == eMessageBoxResult.Left)
            {
                AddRow();

                Singleton<DataManager>.Instance.userData.IncreaseInventoryRowCount();

                SingletonMono_Destroyable<InventoryUI>.Instance.CheckExpandButton();
            }
        }
    }

    //강화석Instance 얻기
    public Item GetRune()
    {
        // Slot of the first entry of type SkillEnforceItem in list order, or null.
        List<ItemInfo> itemList = GetItemDataList();
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item.itemType != eItemType.SkillEnforceItem)
                continue;

            return item.itemSlot;
        }

        return null;
    }

    /// <summary>
    /// 해당아이템 품질, 강화레벨이 맞는 Item Instance 얻기
    /// </summary>
    public Item GetItem(ItemInfo searchItem)
    {
        // First match in the current list order, so which stack is returned depends on the last
        // Sort.
        List<ItemInfo> itemList = GetItemDataList();
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item.itemID != searchItem.itemID)
                continue;

            if (item.itemQuality != searchItem.itemQuality)
                continue;

            if (item.reinforceLevel != searchItem.reinforceLevel)
                continue;

            return item.itemSlot;
        }

        return null;
    }

    /// <summary>
    /// 장비타입 Instance 가져오기(강화석 체크안함)
    /// </summary>
    public Item GetEquipmentItem(Server1.eItemQuality itemQuality, eEquipmentType equipmentType, int reinforceLevel)
    {
        // First match in list order, or null.
        List<ItemInfo> itemList = GetItemDataList();
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item.IsEquipmentItem() == false)
                continue;

            if (item.IsRune())
                continue;

            if (item.itemQuality != itemQuality)
                continue;

            if (item.equipmentType != equipmentType)
                continue;

            if (item.reinforceLevel != reinforceLevel)
                continue;

            return item.itemSlot;
        }

        return null;
    }

    /// <summary>
    /// Sums unit counts across every entry with the same itemID and itemQuality, ignoring reinforce
    /// level, e.g. stacks of 10 and 3 give 13.
    /// </summary>
    public int GetItemCount(ItemInfo searchItem)
    {
        List<ItemInfo> itemList = GetItemDataList();

        int index = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item.itemID != searchItem.itemID)
                continue;

            if (item.itemQuality != searchItem.itemQuality)
                continue;

            index += item.count;
        }

        return index;
    }

    /// <summary>
    /// Sums unit counts for itemID across all qualities and reinforce levels.
    /// </summary>
    public int GetItemCount(eItemID itemID)
    {
        List<ItemInfo> itemList = GetItemDataList();
        int index = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item.itemID != itemID)
                continue;

            index += item.count;
        }

        return index;
    }

    /// <summary>
    /// Removes count units one at a time; if fewer exist, the extra calls find nothing. AssetUI
    /// gets the total before and the negative of the requested count, with the item template from
    /// ItemData.
    /// </summary>
    public void ConsumeItem(eItemID itemID, int count = 1)
    {
        long beforeCount = GetItemCount(itemID);

        int subCount = count;
        while (count > 0)
        {
            ConsumeItem(itemID);
            count--;
        }

        ItemInfo itemInfo = Singleton<ItemData>.Instance.GetItem(itemID);
        SingletonMono_Destroyable<AssetUI>.Instance.UpdateAsset(itemInfo, beforeCount, -subCount);
    }

    /// <summary>
    /// Takes one unit from the first entry with this itemID, in list order and of any quality: a
    /// stack of 1 is removed, a larger one drops by one, e.g. stacks [3, 5] become [2, 5].
    /// </summary>
    private void ConsumeItem(eItemID itemID)
    {
        List<ItemInfo> itemList = GetItemDataList();
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item.itemID != itemID)
                continue;

            if (item.count == 1)
            {
                RemoveItem(item);
                break;
            }
            else
            {
                item.count--;
                item.itemSlot.UpdateInfo();
                break;
            }
        }

        return;
    }

    /// <summary>
    /// Same pattern as the id version, matching by item; beforeCount ignores reinforce level while
    /// each removal also matches it.
    /// </summary>
    public void ConsumeItem(ItemInfo item, int count = 1)
    {
        long beforeCount = GetItemCount(item);

        int subCount = count;
        while (count > 0)
        {
            ConsumeItem(item);
            count--;
        }

        SingletonMono_Destroyable<AssetUI>.Instance.UpdateAsset(item, beforeCount, -subCount);
    }

    /// <summary>
    /// 아이템을 1개 사용하는 로직
    /// sourceItem과 동일한 Item을 사용한다.
    /// </summary>
    private void ConsumeItem(ItemInfo sourceItem)
    {
        List<ItemInfo> itemList = GetItemDataList();
        // Walks from the end, so the last matching stack in list order is drained first, e.g.
        // stacks [10, 4] become [10, 3].
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            ItemInfo item = itemList[i];

            if (item.itemID != sourceItem.itemID)
                continue;

            if (item.itemQuality != sourceItem.itemQuality)
                continue;

            if (item.reinforceLevel != sourceItem.reinforceLevel)
                continue;

            if (item.count == 1)
            {
                RemoveItem(item);
                break;
            }
            else
            {
                item.count--;
                item.itemSlot.UpdateInfo();     // 갯수 변경 시 UI 변경
                break;
            }
        }

        return;
    }

    /// <summary>
    /// Compares the id-and-quality total, which counts every reinforce level, with amount; e.g. 13
    /// units against 10 gives true.
    /// </summary>
    public bool IsEnoughItem(ItemInfo item, int amount)
    {
        int count = GetItemCount(item);
        if (count >= amount)
        {
            return true;
        }

        return false;
    }
}
