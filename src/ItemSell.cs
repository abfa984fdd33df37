/*
 * Lists the items returned by InventoryManager.GetSellItemList and turns them into the assets each
 * one yields. Show clears the grid, disables the sell button and schedules AddItem after 0.1 s and
 * the quest arrow after 0.5 s. AddItem wraps each item in an ItemSellItem row holding a new Item
 * view subscribed to itemUpdateEvent, so UpdateSellButton runs again whenever a view changes.
 * OnClick_Sell unsubscribes every view, removes each item that is still held and adds its yield,
 * then closes. Confirming the filter box calls Show again, which rebuilds the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemSell : MonoBehaviour, iMessageBox
{
	public UIPanel		panel;
	public UIGrid		grid;
	public UIScrollView	scrollView;
	public UILabel		title;

	public UILabel		sellLabel;
	public UILabel		settingLabel;
	public UIButton		sellButton;
	public GameObject	itemExtractFrame;

	SpringPanel			springPanel		= null;
	List<ItemSellItem>	sellItemList	= new List<ItemSellItem>();

	public void Show()
	{
		GameManager.Instance.SetPause(true);

		Util.SetTitleFont(title);

		title.text				= Locale.Text("아이템 분해");
		sellLabel.text			= Locale.Text("아이템 분해");
		settingLabel.text		= Locale.Text("필터 설정");

		// Places the scrolling panel one depth above this object's panel.
		panel.depth = this.transform.GetComponent<UIPanel>().depth + 1;

		Util.DestroyChild(grid.gameObject, true);
		// The button stays disabled until UpdateSellButton finds a row that still holds an item.
		sellButton.isEnabled	= false;
		Invoke("AddItem", 0.1f);

		Invoke("ShowItemExtractQuestArrow", 0.5f);
	}

	void AddItem()
	{
		sellItemList.Clear();

		List<Item> itemList = InventoryManager.Instance.GetSellItemList();

		for ( int i = 0; i < itemList.Count; i++ )
		{
			GameObject itemObject = Util.CreateGameObject(eGamePrefabType.UI, "ItemSellItem");
			itemObject.transform.SetParent(grid.transform);
			itemObject.transform.localScale		= new Vector3(1, 1, 1);
			itemObject.transform.localPosition	= Vector3.zero;

			ItemSellItem sellItem	= itemObject.GetComponent<ItemSellItem>();

			// A separate Item view is created for each row, and Init then moves it into the row's
			// container.
			itemObject = Util.CreateGameObject(eGamePrefabType.UI, "Item");
			Item item = itemObject.GetComponent<Item>();
			// The view is built from the ItemInfo of the inventory entry, not from the inventory
			// Item itself.
			item.SetItem(itemList[i].GetItem(), false, false, false, true, false);
			item.SetDragScrollView(scrollView);
			// Any change to this view reruns UpdateSellButton.
			item.itemUpdateEvent += new ItemUpdateEventHandler(Item_itemUpdateEvent);

			sellItemList.Add(sellItem);

			sellItem.Init(item);
		}

		UpdateSellButton();
		grid.Reposition();

		ResetView();
	}

	void ShowItemExtractQuestArrow()
	{
		if ( MissionManager.Instance.GetCurrentMissionID() == eMissionID.ItemExtract )
		{
			SelectArrow.Instance.DoShow(itemExtractFrame, 3000);
		}
	}

	void Item_itemUpdateEvent (Item item)
	{
		UpdateSellButton();
	}

	void ResetView()
	{
		grid.Reposition();

		panel.transform.localPosition	= new Vector3(0, -106.3f, 0);
		panel.clipOffset				= new Vector2(0, 0);

		if ( springPanel == null )			springPanel = panel.transform.GetComponent<SpringPanel>();
		if ( springPanel != null )
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}

	public void UpdateSellButton()
	{
		sellButton.isEnabled = false;

		for ( int i = 0; i < sellItemList.Count; i++ )
		{
			ItemSellItem sellItem = sellItemList[i];

			// Rows whose view no longer holds an ItemInfo are hidden, and the button is enabled if
			// at least one row still holds one. With an empty list it stays disabled. The grid is
			// then repositioned so the remaining rows are laid out again.
			if ( sellItem.GetItem().GetItem() != null )
			{
				sellButton.isEnabled = true;
			}
			else
			{
				sellItem.SetActive(false);
			}
		}

		grid.Reposition();
	}

	public void OnClick_SetupFilter()
	{
		SoundManager.PlayButtonClick();
		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemSellFilter);
	}

	public void OnClick_Sell()
	{
		SoundManager.PlayButtonClick();

		for ( int i = 0; i < sellItemList.Count; i++ )
		{
			ItemSellItem sellItem = sellItemList[i];

			// Each handler is removed before the item goes, so later changes to these views no
			// longer call UpdateSellButton.
			sellItem.GetItem().itemUpdateEvent -= new ItemUpdateEventHandler(Item_itemUpdateEvent);

			if ( sellItem.GetItem().GetItem() != null )
			{
				// The yield amount and yield item are read before RemoveItem drops the item from
				// the inventory.
				int essenceCount		= sellItem.GetItem().GetItem().GetAssetAmountForSell();
				ItemInfo essenceInfo	= ItemData.Instance.GetItem(sellItem.GetItem().GetItem().GetItemForSell());

				InventoryManager.Instance.RemoveItem(sellItem.GetItem().GetItem());
				InventoryManager.Instance.AddItem(essenceInfo, essenceCount);
			}
		}

		// Selling while the ItemExtract mission is current hides the quest arrow and completes
		// that mission.
		if ( MissionManager.Instance.GetCurrentMissionID() == eMissionID.ItemExtract )
		{
			SelectArrow.Instance.DoHide();
			MissionManager.Instance.SetCompleteCurrentMission(true);
		}

		MessageBoxManager.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
		Toast.Instance.Show(eToastType.NormalMessage, Locale.Text("아이템을 분해 했습니다."));
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		// Only a confirmed filter box triggers a rebuild; other results are ignored.
		if ( messageBoxType == eMessageBoxType.ItemSellFilter && result == eMessageBoxResult.Confirm )
		{
			Show();
		}
	}
}
