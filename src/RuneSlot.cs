/*
 * Holds one Item view inside a container and passes item data to it. Init creates the Item child.
 * SetItem, IsEmpty and GetItem all use that child, so Init must run first.
 */
using UnityEngine;

public class RuneSlot : MonoBehaviour
{
    public GameObject itemContainer;

    private Item item;

    public void Init()
    {
        GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "Item");
        go.transform.SetParent(this.itemContainer.transform);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.transform.localPosition = Vector3.zero;

        this.item = go.GetComponent<Item>();
    }

    public void SetItem(ItemInfo itemInfo)
    {
        this.item.SetItem(itemInfo, true, false, true, false, false);
        this.item.SetItemSlot();
        // Hooking the item to the inventory scroll view lets a drag that starts on the item scroll
        // the list.
        this.item.SetDragScrollView(InventoryManager.Instance.scrollView);
    }

    public bool IsEmpty()
    {
        return this.item.IsEmpty();
    }

    public Item GetItem()
    {
        return this.item;
    }
}
