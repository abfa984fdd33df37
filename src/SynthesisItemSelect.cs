/*
 * Lists inventory items that can serve as synthesis material for a base item and passes the chosen
 * one to ItemSynthesis. Show stores the base item, hides the list panel and the info label, and
 * schedules AddItem. AddItem shows the list when InventoryManager returns candidates, or otherwise
 * a message naming the item that is needed.
 */
using System.Collections.Generic;
using UnityEngine;

public class SynthesisItemSelect : SingletonMono_Destroyable<SynthesisItemSelect>
{
	public UIPanel mainPanel;
	public UIPanel panel;
	public UIGrid grid;
	public UIScrollView scrollView;
	public UILabel title;
	public UILabel info;

	private SpringPanel springPanel;

	private ItemInfo baseItem;
	private List<Item> itemList = new List<Item>();

	public void Show(ItemInfo baseItem)
	{
		this.baseItem = baseItem;

		Util.SetTitleFont(title);

		panel.gameObject.SetActive(false);
		info.gameObject.SetActive(false);

		title.text = Locale.Text("합성 재료 아이템 선택");

		// One above the main panel's depth so the list draws over it.
		panel.depth = mainPanel.depth + 1;

		Util.DestroyChild(grid.gameObject);
		Invoke("AddItem", 0.1f);
	}

	private void AddItem()
	{
		itemList.Clear();

		List<Item> item = SingletonMono_Destroyable<InventoryManager>.Instance.GetSynthesisItemList(baseItem);

		if (item.Count > 0)
		{
			panel.gameObject.SetActive(true);

			for (int i = 0; i < item.Count; i++)
			{
				GameObject prefab = Util.CreateGameObject(eGamePrefabType.UI, "Item");

				prefab.transform.SetParent(grid.transform);
				prefab.transform.localScale = new Vector3(1, 1, 1);
				prefab.transform.localPosition = Vector3.zero;

				Item itemTypeItem = prefab.GetComponent<Item>();

				itemTypeItem.SetItem(item[i].GetItem(), false, false, false, false, false);
				// Rows share the scroll view, so dragging on a row scrolls the list.
				itemTypeItem.SetDragScrollView(scrollView);
				itemTypeItem.SetOnClickSelect(true);

				itemList.Add(itemTypeItem);
			}
		}
		else
		{
			info.gameObject.SetActive(true);
			// The quality color code opens an NGUI color that [-] closes; a base item whose max
			// upgrade level is 5 shows its type name followed by (+5).
			info.text = string.Format("{0}{1}(+{2})[-] {3}", baseItem.GetItemQualityColorCode(), baseItem.GetBasicEquipmentTypeString(), baseItem.GetReinforceMaxLevelForUpgrade(), Locale.Text("아이템이 인벤토리에 없습니다."));
		}

		grid.Reposition();
		ResetView();
	}

	private void ResetView()
	{
		grid.Reposition();

		panel.transform.localPosition = new Vector3(0, -106.3f, 0);
		panel.clipOffset = new Vector2(0, 0);

		if (springPanel == null)
			springPanel = panel.transform.GetComponent<SpringPanel>();

		if (springPanel != null)
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}

	public void SetSelect(Item selectedItem)
	{
		// The material is handed over before the enclosing message box closes with Confirm.
		SingletonMono_Destroyable<ItemSynthesis>.Instance.SetMaterialItem(selectedItem.GetItem());
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
	}
}
