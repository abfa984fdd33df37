/*
 * Shows one item for breakdown and, when extracted, replaces it in the inventory with the item and
 * amount its sell data names.
 */
using UnityEngine;
using Server1;

public class SingleItemSell : MonoBehaviour
{
	

	public UILabel button;
	public ItemSellItem sellItem;
	public void Show(ItemInfo item)
	{		
		this.item = item;
		button.text = Locale.Text("아이템 분해");

		// A fresh Item prefab renders the item with every flag false and is handed to the sell
		// row.
		GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "Item");
		Item cs = go.GetComponent<Item>();
		cs.SetItem(item, false, false, false, false, false);
		
		sellItem.Init(cs);
	}
	
	
	/// <summary>
	/// Set by Show and read by OnClick_Extract, so Show must run first.
	/// </summary>
	ItemInfo item;
	
	public void OnClick_Extract()
	{
		SoundManager.PlayButtonClick();
		
		// Both the amount and the replacement item are read before the original is removed from
		// the inventory.
		int amount = item.GetAssetAmountForSell();
		ItemInfo newItem = Singleton<ItemData>.Instance.GetItem(item.GetItemForSell());
		
		SingletonMono_Destroyable<InventoryManager>.Instance.RemoveItem(item);
				
		SingletonMono_Destroyable<InventoryManager>.Instance.AddItem(newItem, amount);
		
		// Closes the detail panel and the message box with a Confirm result, then shows a toast.
		SingletonMono_Destroyable<InventoryUI>.Instance.detailItemInfo.Close();
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
		
		SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("아이템을 분해 했습니다."));	
		
	}
}
