/*
 * Shows a tabbed list of conversion entries for a fixed set of material items, with one tab per
 * quality step. Show stores the optional selected item and opens the tab matching its quality.
 * ShowTab recolors the tabs, clears the grid and schedules AddItem 0.1 s later. AddItem builds one
 * ConvertItem per material at the tab's quality, flags the entry that matches the stored item, and
 * hands its index to ResetView, which scrolls the panel to it. UpdateCount forwards a count
 * refresh to every entry built by the last AddItem.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemConvert : MonoBehaviour
{
	public UIPanel		panel;
	public UIGrid		grid;
	public UIScrollView	scrollView;
	public UILabel		title;
	public UILabel[]	tabLabel;
	public UISprite[]	tabBorder;

	private SpringPanel			springPanel		= null;
	/// <summary>
	/// AddItem casts this straight to eItemQuality and ShowTab uses it to index tabLabel and
	/// tabBorder, so the enum values of C, B and A must equal the tab positions.
	/// </summary>
	private int					currentTabIndex	= 0; // 0: C->B, 1: B->A, 2:A->S
	private ItemInfo			item			= null;

	/// <summary>
	/// Holds only the entries from the most recent AddItem; it is cleared at the start of each
	/// rebuild.
	/// </summary>
	List<ConvertItem>			convertItemList	= new List<ConvertItem>();

	public void Show( ItemInfo item )
	{
		GameManager.Instance.SetPause(true);
		// Places the scrolling panel one depth above this object's own panel so the list draws
		// over it.
		panel.depth = this.gameObject.GetComponent<UIPanel>().depth + 1;

		Util.SetTitleFont(title);

		title.text			= Locale.Text("아이템 변환");
		tabLabel[0].text	= string.Format("C  ▶ {0}", Locale.Text("B 등급"));
		tabLabel[1].text	= string.Format("B  ▶ {0}", Locale.Text("A 등급"));
		tabLabel[2].text	= string.Format("A  ▶ {0}", Locale.Text("S 등급"));

		this.item			= item;

		if ( item != null )
		{
			// The quality value is used directly as the tab index, so an item of quality B opens
			// the B to A tab.
			ShowTab((int)item.itemQuality);
		}
		else
		{
			ShowTab(0);
		}
	}

	void ShowTab( int tabIndex )
	{
		currentTabIndex = tabIndex;

		for ( int i = 0; i < tabLabel.Length; i++ )
		{
			if ( tabIndex == i )
			{
				tabLabel[i].color	= Util.ToColor(255, 235, 171);
				tabBorder[i].color	= Util.ToColor(181, 137, 105);
			}
			else
			{
				tabLabel[i].color	= Util.ToColor(86, 86, 86);
				tabBorder[i].color	= Util.ToColor(86, 86, 86);
			}
		}

		// Old entries are destroyed first. CancelInvoke drops any AddItem still pending from an
		// earlier tab click, so quick switching leads to a single rebuild.
		Util.DestroyChild(grid.gameObject, true);
		CancelInvoke();
		Invoke("AddItem", 0.1f);
	}

	void AddItem()
	{
		convertItemList.Clear();

		Server1.eItemID[] itemIDList = null;

		// The A tab lists five materials and leaves out SynthesisMaterial and PromotionStone; the
		// other tabs list all seven.
		if ( currentTabIndex == (int)Server1.eItemQuality.A )
		{
			itemIDList = new Server1.eItemID[]
			{
				Server1.eItemID.Essence,
				Server1.eItemID.Metal,
				Server1.eItemID.Fabric,
				Server1.eItemID.Panel,
				Server1.eItemID.Powder,
			};
		}
		else
		{
			itemIDList = new Server1.eItemID[]
			{
				Server1.eItemID.Essence,
				Server1.eItemID.Metal,
				Server1.eItemID.Fabric,
				Server1.eItemID.Panel,
				Server1.eItemID.Powder,
				Server1.eItemID.SynthesisMaterial,
				Server1.eItemID.PromotionStone,
			};
		}

		// -1 means no entry matches the stored item, and ResetView then shows the top of the list.
		int focusIndex = -1;

		for ( int i = 0; i < itemIDList.Length; i++ )
		{
			ItemInfo newItem = ItemData.Instance.GetItem(itemIDList[i]);
			// The ItemInfo returned by GetItem gets its quality overwritten with the tab's quality
			// before it is shown.
			newItem.itemQuality = (Server1.eItemQuality)currentTabIndex;

			GameObject itemObject = Util.CreateGameObject(eGamePrefabType.UI, "ConvertItem");
			itemObject.transform.SetParent(grid.transform);
			itemObject.transform.localScale		= new Vector3(1, 1, 1);
			itemObject.transform.localPosition	= Vector3.zero;

			ConvertItem convertItem	= itemObject.GetComponent<ConvertItem>();

			if ( item != null )
			{
				// Both ID and quality must match, so a selected B-grade Metal is flagged only on
				// the tab whose index equals B.
				if ( item.itemID == newItem.itemID && item.itemQuality == newItem.itemQuality )
				{
					focusIndex			= i;
					// Only the matching entry is initialised with true as the last argument.
					convertItem.Init(newItem, scrollView, this, true);
				}
				else
				{
					convertItem.Init(newItem, scrollView, this, false);
				}
			}
			else
			{
				convertItem.Init(newItem, scrollView, this, false);
			}

			convertItemList.Add(convertItem);
		}

		ResetView(focusIndex);
	}

	void ResetView( int focusIndex )
	{
		grid.Reposition();

		// Default panel position and clip offset, used when nothing is flagged.
		Vector3 panelPos	= new Vector3(0, -71.2f, 0);
		Vector2 panelClip	= new Vector2(0, -299.29f);

		if ( focusIndex != -1 )
		{
			// Position and clip offset move by the same amount in opposite directions so the
			// content stays aligned with the clip. For example, focusIndex 2 with cellHeight 100
			// gives an offset of 200, a position y of -71.2 + 200 = 128.8 (capped at 533) and a
			// clip y of -299.29 - 200 = -499.29 (floored at -903).
			float offsetHeight	= focusIndex * grid.cellHeight;

			panel.transform.localPosition	= new Vector3(0, Mathf.Clamp(panelPos.y + offsetHeight, -9999, 533), 0);
			panel.clipOffset				= new Vector2(0, Mathf.Clamp(panelClip.y - offsetHeight, -903, 0));
		}
		else
		{
			panel.transform.localPosition	= panelPos;
			panel.clipOffset				= panelClip;
		}

		// The SpringPanel is looked up once and cached. Stopping it and retargeting it to the new
		// position keeps a running spring from pulling the panel back to its old place.
		if ( springPanel == null )			springPanel = panel.transform.GetComponent<SpringPanel>();
		if ( springPanel != null )
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}

	public void OnClick_Tab1()
	{
		SoundManager.PlayButtonClick();
		ShowTab((int)Server1.eItemQuality.C);
	}

	public void OnClick_Tab2()
	{
		SoundManager.PlayButtonClick();
		ShowTab((int)Server1.eItemQuality.B);
	}

	public void OnClick_Tab3()
	{
		SoundManager.PlayButtonClick();
		ShowTab((int)Server1.eItemQuality.A);
	}

	public void UpdateCount()
	{
		for ( int i = 0; i < convertItemList.Count; i++ )
		{
			convertItemList[i].UpdateCount();
		}
	}
}
