/*
 * Shop window that lists every artifact not yet purchased, one ArtifactShopItem each, or shows an
 * info label when none remain. Show checks which of those two states applies, clears the grid, and
 * schedules AddItem at 0.1 seconds and ShowQuestArrow at 0.5 seconds, so the arrow runs after the
 * items exist. Each item receives this shop in Init and can call UpdateGrid to hide itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArtifactShop : MonoBehaviour 
{
	public UIPanel panel;
	public UIGrid grid;
	public UILabel title;
	public GameObject content;
	public UILabel info;
	SpringPanel springPanel;
	List<ArtifactShopItem> itemList = new List<ArtifactShopItem>();

	public void Show()
	{
		Util.SetTitleFont (title);
		title.text = Locale.Text ("유물 상점");
		info.text = Locale.Text ("현재 더 이상 구매 가능한 유물 아이템이 없습니다.");
		panel.depth = gameObject.GetComponent<UIPanel> ().depth + 1;
		UpdateInfo ();
		Util.DestroyChild (grid.gameObject);
		Invoke ("AddItem", 0.1f);
		Invoke ("ShowQuestArrow", 0.5f);
	}

	void ShowQuestArrow()
	{
		// The arrow goes to the first item only; nothing happens if the list is empty.
		if (this.itemList.Count > 0) 
		{
			this.itemList [0].ShowQuestArrow ();
		}
	}

	void UpdateInfo()
	{
		// With no unpurchased artifacts left, the grid content is hidden and the info label is
		// shown instead.
		if (Singleton<DataManager>.Instance.userData.userArtifactData.GetUnPurchasedArtifactList ().Count == 0) 
		{
			this.content.SetActive (false);
			this.info.gameObject.SetActive (true);
		} 
		else 
		{
			this.content.SetActive (true);
			this.info.gameObject.SetActive (false);
		}
	}

	public void UpdateGrid(ArtifactShopItem item)
	{
		// The item is hidden rather than destroyed, and the grid repositions to close the gap.
		// UpdateInfo then switches to the info label once no unpurchased artifacts remain.
		item.gameObject.SetActive (false);
		this.grid.Reposition ();
		UpdateInfo ();
	}

	void AddItem()
	{
		this.itemList.Clear ();
		List<UserArtifactInfo> list = Singleton<DataManager>.Instance.userData.userArtifactData.GetUnPurchasedArtifactList ();

		for (int i = 0; i < list.Count; i++) 
		{
			GameObject prefab = Util.CreateGameObject (eGamePrefabType.UI, "ArtifactShopItem");
			prefab.transform.SetParent (grid.transform);
			prefab.transform.localScale = new Vector3 (1f, 1f, 1f);
			prefab.transform.localPosition = Vector3.zero;

			ArtifactShopItem item = prefab.GetComponent<ArtifactShopItem> ();
			item.Init (this, list [i]);
			this.itemList.Add (item);
		}

		ResetView ();
	}

	void ResetView()
	{
		grid.Reposition ();

		panel.transform.localPosition = new Vector3 (0f, 51.04f, 0f);
		panel.clipOffset = new Vector2 (0f, -171.3f);

		if (springPanel == null) 
		{
			springPanel = panel.transform.GetComponent<SpringPanel> ();
		}

		if (springPanel != null) 
		{
			springPanel.StopAllCoroutines ();
			springPanel.target = panel.transform.localPosition;
		}
	}
}
