/*
 * Shows the auto equip proposal in a box of ten slots, one per equip slot type, filled from the
 * given list. Show resets the labels and starts a coroutine that rebuilds the grid. Each filled
 * slot reports changes through itemUpdateEvent, which keeps the OK button enabled only while some
 * slot still holds an item. OnClick_Equip gathers the remaining items, passes them to the
 * character info view, closes the box, and completes the auto equip mission or shows a toast.
 */
using UnityEngine;
using Server1;
using System.Collections;
using System.Collections.Generic;

public class AutoEquipItem : MonoBehaviour, iMessageBox
{
    public UILabel title;
    public UISprite weaponIcon;
    public UILabel info;
    public UIButton okButton;
    public UILabel cancelLabel;
    public UILabel okLabel;
    public UIGrid grid;

    /// <summary>
    /// Indexed by the int value of an item's toEquipSlotType, so those values must lie from 0 to 9.
    /// </summary>
    Item[] itemSlot = new Item[10];

    public void Show(List<SelectItemInfo> itemList)
    {
        Util.SetTitleFont(this.title);
        this.title.text = Locale.Text("자동 장착");
        this.info.text = Locale.Text("* 아이템의 전투력이 더 높은 아이템으로 교체됩니다.");
        this.cancelLabel.text = Locale.Text("취소");
        this.okLabel.text = Locale.Text("장착");
        okButton.isEnabled = true;
        StartCoroutine(coCrateItemSlot(itemList));
    }

    IEnumerator coCrateItemSlot(List<SelectItemInfo> itemList)
    {
        Util.DestroyChild(this.grid.gameObject);
        // Waits one frame after clearing the grid before building the new slots.
        yield return null;

        for (int i = 0; i < 10; i++)
        {
            GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "Item");
            go.transform.SetParent(this.grid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            Item script = go.GetComponent<Item>();
            this.itemSlot[i] = script;
            script.SetEmpty(false);            
        }
        this.grid.Reposition();

        for (int i = 0; i < itemList.Count; i++)
        {
            SelectItemInfo item = itemList[i];
            this.itemSlot[(int)item.item.toEquipSlotType].SetItem(item.item);
            // Only slots given an item subscribe, so only they can turn the OK button on or off.
            this.itemSlot[(int)item.item.toEquipSlotType].itemUpdateEvent += AutoEquipItem_itemUpdateEvent;
        }
        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.AutoEquipItem)
        {
            SelectArrow.Instance.DoShow(okButton.gameObject, 3000);
        }
    }

    void AutoEquipItem_itemUpdateEvent(Item item)
    {
        bool active = false;
        // Stops at the first non-empty slot; with every slot empty the button is disabled.
        for (int j = 0; j < itemSlot.Length; j++)
        {
            Item slot = itemSlot[j];
            if (slot.IsEmpty() == false)
            {
                active = true;
                break;
            }
        }
        okButton.isEnabled = active;
    }

    public void OnClick_Equip()
    {
        SoundManager.PlayButtonClick();

        // Empty slots are skipped, so the list holds only the items still in the box.
        List<ItemInfo> newItemList = new List<ItemInfo>();
        for (int i = 0; i < itemSlot.Length; i++)
        {
            Item slot = itemSlot[i];
            if (slot.IsEmpty() == true)
                continue;
            newItemList.Add(slot.GetItem());
        }
        CharacterInventoryUI.Instance.characterInfoItem.SetAutoEquipItem(newItemList);
        MessageBoxManager.Instance.CloseMessageBox(eMessageBoxResult.Confirm);

        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.AutoEquipItem)
        {
            SelectArrow.Instance.DoHide();
            MissionManager.Instance.SetCompleteCurrentMission(true);
        }
        else
        {
            Toast.Instance.Show(eToastType.NormalMessage, Locale.Text("아이템을 장착 했습니다."));
        }
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {        
    }
}
