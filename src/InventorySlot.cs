/*
 * Holds one Item view built from the UI prefab under itemContainer. Init must run before SetItem,
 * IsEmpty or GetItem, since all of them use that item.
 */
using UnityEngine;

public class InventorySlot : MonoBehaviour
{
	public GameObject itemContainer;
    
	private Item item;
	
	public void Init()
	{
		GameObject obj = Util.CreateGameObject(eGamePrefabType.UI, "Item");
		obj.transform.SetParent(itemContainer.transform);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = Vector3.zero;
		item = obj.GetComponent<Item>();
	}
	
	public void SetItem(ItemInfo itemInfo)
	{
        // Binds the item with detail info enabled and lets it drag the shared inventory scroll
        // view.
        item.SetItem(itemInfo, true);
        item.SetItemSlot();
        item.SetDragScrollView(InventoryManager.Instance.scrollView);
    }

    public bool IsEmpty()
    {
        return item.IsEmpty();
    }

    public Item GetItem()
    {
        return item;
    }
}
