/*
 * Builds the popup list of unallocated artifacts. Show switches between the list and an
 * empty-state message, then clears old rows. It schedules AddItem after 0.1 seconds and
 * ShowQuestArrow after 0.5 seconds, so the arrow runs once rows exist. AddItem creates one
 * MyArtifactItem per unallocated artifact and resets the scroll view. GetSelectedArtifactItem
 * later returns the artifact of the first row the player selected, or null.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;

public class MyArtifactList : MonoBehaviour {

	public UIPanel panel;
	public UIGrid grid;
	public UILabel title;
	public GameObject content;
	public UILabel info;

	SpringPanel springPanel;
	List<MyArtifactItem> artifactList = new List<MyArtifactItem>();

	public void Show (){
		Util.SetTitleFont(title);
		title.text = Locale.Text("내 유물 목록");
		info.text = Locale.Text("배치 가능한 유물 아이템이 없습니다.\r\n유물 상점에서 새로운 유물 아이템을 구입해보세요.");

		if (Singleton<DataManager>.Instance.userData.userArtifactData.GetUnAllocatedArtifactList().Count == 0){
			content.SetActive(false);
			info.gameObject.SetActive(true);
		}else {
			content.SetActive(true);
			info.gameObject.SetActive(false);
		}

		//내 유물 목록 보다 우선 보이도록 한다.
		panel.depth = gameObject.GetComponent<UIPanel>().depth + 1;
		Util.DestroyChild(grid.gameObject, true);
		Invoke("AddItem", 0.1f);

		Invoke("ShowQuestArrow", 0.5f);
	}
	void ShowQuestArrow(){
		// With no rows nothing is pointed at; otherwise only the first row is asked to show the
		// arrow.
		if (artifactList.Count > 0){
			artifactList[0].ShowQuestArrow();
		}
	}
	void AddItem (){
		// Cleared first so the list holds only the rows built in this pass, not those from an
		// earlier Show.
		artifactList.Clear();
		List<UserArtifactInfo> unAllcatedArtifactList = Singleton<DataManager>.Instance.userData.userArtifactData.GetUnAllocatedArtifactList();
		for (int i = 0; i < unAllcatedArtifactList.Count; i++) {
			GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "MyArtifactItem");
			go.transform.SetParent(grid.transform);
			go.transform.localScale = new Vector3(1, 1, 1);
			go.transform.localPosition = Vector3.zero;
			MyArtifactItem item = go.GetComponent<MyArtifactItem>();
			item.Init(unAllcatedArtifactList[i]);
			artifactList.Add(item);
		}
		ResetView();
	}
	void ResetView (){
		grid.Reposition();
		panel.transform.localPosition = new Vector3(0f, 51.04f, 0f);
		panel.clipOffset = new Vector2(0f, -171.3f);
		
		//SpringPanel에 지령을 내려서 시작 위치를 갱신되도록 한다.
		if (springPanel == null){
			springPanel = panel.transform.GetComponent<SpringPanel>();
		}
		if (springPanel != null){
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}
	public UserArtifactInfo GetSelectedArtifactItem(){
		for (int i = 0; i < artifactList.Count; i++) {
			MyArtifactItem item = artifactList[i];
			if (item.IsSelected()){
				return item.GetArtifact();
			}
		}
		return null;
	}
}
