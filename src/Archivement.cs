/*
 * Achievement window that lists one pooled ArchivementItem for each entry in the user's
 * achievement data. The first Show clears the grid and builds the items after 0.1 seconds; later
 * Shows only call UpdateInfo on the existing items. Both paths end in ResetView, which returns the
 * list to its start position.
 */
using System.Collections.Generic;
using UnityEngine;

public class Archivement : MonoBehaviour 
{
	public UIPanel panel;
	public UIGrid grid;
	public UILabel title;
	SpringPanel springPanel;
	bool inited;
	List<PoolingObjectInfo> poolingList = new List<PoolingObjectInfo> ();
	List<ArchivementItem> archivementList = new List<ArchivementItem> ();

	public void Show()
	{
		panel.depth = GetComponent<UIPanel> ().depth + 1;
		Util.SetTitleFont (title);
		title.text = Locale.Text ("업적");

		// The achievement list is read only once. Later Shows display the same set of items with
		// refreshed counts.
		if (this.inited == false) 
		{
			this.inited = true;
			Util.DestroyChild (grid.gameObject);

			Invoke ("AddItem", 0.1f);
		} 
		else 
		{
			UpdateItem ();
		}
	}

	void AddItem()
	{
		List<ArchivementInfo> list = Singleton<DataManager>.Instance.userData.archivementData.list;

		for (int i = 0; i < list.Count; i++) 
		{
			ArchivementInfo archivement = list [i];

			PoolingObjectInfo item = SingletonMono<PoolingManager>.Instance.GetPoolingObject (eGamePrefabType.UI, "ArchivementItem");
			item.SetParent (grid.transform);

			ArchivementItem archivementItem = item.go.GetComponent<ArchivementItem> ();
			archivementItem.Init (archivement);
			this.archivementList.Add (archivementItem);
			this.poolingList.Add (item);
		}

		ResetView ();
	}

	void UpdateItem()
	{
		for(int i = 0; i < this.archivementList.Count; i++)
		{
			ArchivementItem item = this.archivementList [i];
			item.UpdateInfo ();
		}

		ResetView ();
	}

	void ResetView()
	{
		grid.Reposition ();

		panel.transform.localPosition = new Vector3 (0f, -261.4f, 0f);
		panel.clipOffset = new Vector2 (0f, -126.9f);

		if (springPanel == null) 
		{
			springPanel = panel.transform.GetComponent<SpringPanel> ();
		}

		if (springPanel != null) 
		{
			springPanel.StopAllCoroutines ();
			// The spring's target is set to the reset position, so the spring does not pull the
			// panel back toward an older scroll position.
			springPanel.target = panel.transform.localPosition;
		}
	}
}
