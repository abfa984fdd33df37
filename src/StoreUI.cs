/*
 * Runs a five-tab store screen. Show opens the main object, sets the asset bar to honor points and
 * reopens the tab saved in PlayerPrefs. ShowTab updates the tab visuals, empties the grid and
 * schedules AddItem, which builds one StoreItem per purchasable entry for that tab, then resets
 * the scroll view. The tab index is shared state: it indexes the tab arrays and is cast to
 * eStoreType, so both must keep the same order. While FreeGameSpeedUse is the current mission, a
 * guide arrow points at the first tab or, on that tab, at the first item.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreUI : SingletonMono_Destroyable<StoreUI>, iMenu
{
	#region Variables

	public GameObject main;
	public UIPanel panel;
	public UIGrid grid;
	public UILabel[] tabLabel;
	public UIButton[] tabButton;
	public UISprite[] tabSprite;
	public UISprite[] assetIcon;

	private SpringPanel springPanel;
	private int tabIndex;

	/// <summary>
	/// Rows built by the last AddItem run; UpdateItem and ShowQuestArrow work on this list rather
	/// than on the grid's children.
	/// </summary>
	private List<StoreItem> storeItem = new List<StoreItem>();

	#endregion Variables

	#region Public Member Methods

	public void Init()
	{
		// Label slots 0 to 4 follow the order of the OnClick_Tab handlers; each joins two
		// localized words with a space.
		tabLabel[0].text = string.Format("{0} {1}", Locale.Text("무료"), Locale.Text("상점"));
		tabLabel[1].text = string.Format("{0} {1}", Locale.Text("골드"), Locale.Text("상점"));
		tabLabel[2].text = string.Format("{0} {1}", Locale.Text("명예"), Locale.Text("상점"));
		tabLabel[3].text = string.Format("{0} {1}", Locale.Text("보석"), Locale.Text("상점"));
		tabLabel[4].text = string.Format("{0} {1}", Locale.Text("캐쉬"), Locale.Text("상점"));

		// Icons 0 to 2 take the atlas and sprite for gold, honor points and jewels, in that order.
		assetIcon[0].atlas = Util.GetAssetAtlas(Server1.eAssetType.Gold);
		assetIcon[0].spriteName = Util.GetAssetSprite(Server1.eAssetType.Gold);

		assetIcon[1].atlas = Util.GetAssetAtlas(Server1.eAssetType.HonorPoint);
		assetIcon[1].spriteName = Util.GetAssetSprite(Server1.eAssetType.HonorPoint);

		assetIcon[2].atlas = Util.GetAssetAtlas(Server1.eAssetType.Jewel);
		assetIcon[2].spriteName = Util.GetAssetSprite(Server1.eAssetType.Jewel);
	}

	public void Show(bool reload = false)
	{
		main.SetActive(true);

		// Clearing first keeps assets added on earlier opens from piling up before honor points
		// are added.
		SingletonMono_Destroyable<AssetUI>.Instance.ClearAddedAsset();
		SingletonMono_Destroyable<AssetUI>.Instance.AddAsset(Server1.eAssetType.HonorPoint);

		// GetInt returns 0 when the key was never saved, so the first visit opens tab 0.
		ShowTab(PlayerPrefs.GetInt("StoreTabIndex"));
	}

	public void Hide()
	{
		main.SetActive(false);
	}

	public void ShowTab(int index)
	{
		tabIndex = index;
		PlayerPrefs.SetInt("StoreTabIndex", index);

		// During FreeGameSpeedUse, any other tab points the arrow back at tab 0; tab 0 hides it
		// until AddItem points it at the first item.
		if (tabIndex != 0)
		{
			if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.FreeGameSpeedUse)
				SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(tabButton[0].gameObject, 300);
		}
		else
		{
			if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.FreeGameSpeedUse)
				SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
		}

		for (int i = 0; i < tabSprite.Length; i++)
		{
			if (tabIndex == i)
				tabSprite[i].spriteName = "tab_on";
			else
				tabSprite[i].spriteName = "tab_off";

			// Copying the sprite into normalSprite makes the button return to the same on or off
			// look after hover or press.
			tabButton[i].normalSprite = tabSprite[i].spriteName;
		}

		Util.DestroyChild(grid.gameObject);

		// Cancelling pending invokes means several clicks within 0.1 seconds schedule only one
		// AddItem, for the last tab chosen.
		CancelInvoke();
		Invoke("AddItem", 0.1f);
	}

	private void AddItem()
	{
		storeItem.Clear();

		// The tab index doubles as the store type, since each OnClick_Tab handler passes an
		// eStoreType value as the index.
		List<StoreInfo> itemList = Singleton<DataManager>.Instance.userData.storeData.GetItemList((eStoreType)tabIndex);

		for (int i = 0; i < itemList.Count; i++)
		{
			// Entries failing CanPurchase get no row at all; UpdateItem later hides existing rows
			// through CanBuy instead.
			if (!itemList[i].CanPurchase())
				continue;

			GameObject item = Util.CreateGameObject(eGamePrefabType.UI, "StoreItem");

			item.transform.SetParent(grid.transform);
			item.transform.localScale = new Vector3(1, 1, 1);
			item.transform.localPosition = Vector3.zero;

			StoreItem StoreItem = item.GetComponent<StoreItem>();
			StoreItem.Init(itemList[i]);

			storeItem.Add(StoreItem);
		}

		ShowQuestArrow();
		ResetView();
	}

	public void ShowQuestArrow()
	{
		if (tabIndex == 0)
			if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.FreeGameSpeedUse)
				SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(storeItem[0].button.gameObject, 300);
	}

	private void ResetView()
	{
		grid.Reposition();

		// Fixed position and clip offset return the scroll view to the same starting place after
		// every rebuild.
		panel.transform.localPosition = new Vector3(0, -104.15f, 0);
		panel.clipOffset = new Vector2(0, -200.7f);

		Util.SetPanelSize(panel);

		if (springPanel == null)
			springPanel = panel.transform.GetComponent<SpringPanel>();

		// Stopping the spring and targeting the reset position keeps a running spring from pulling
		// the panel away again.
		if (springPanel != null)
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}

	public void UpdateItem()
	{
		for (int i = 0; i < storeItem.Count; i++)
		{
			StoreItem item = storeItem[i];

			item.UpdateTitle();
			item.SetActive(item.CanBuy());
		}

		grid.Reposition();
	}

	#endregion Public Member Methods

	#region OnClick Delegate

	public void OnClick_Tab1()
	{
		SoundManager.PlayButtonClick();
		ShowTab((int)eStoreType.Free);
	}

	public void OnClick_Tab2()
	{
		SoundManager.PlayButtonClick();
		ShowTab((int)eStoreType.Gold);
	}

	public void OnClick_Tab3()
	{
		SoundManager.PlayButtonClick();
		ShowTab((int)eStoreType.HonorPoint);
	}

	public void OnClick_Tab4()
	{
		SoundManager.PlayButtonClick();
		ShowTab((int)eStoreType.Jewel);
	}

	public void OnClick_Tab5()
	{
		SoundManager.PlayButtonClick();
		ShowTab((int)eStoreType.Cash);
	}

	#endregion OnClick Delegate
}
