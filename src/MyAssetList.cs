/*
 * Fills a popup with one AssetListItem per asset type and resets its scroll view; Show clears old
 * rows and builds new ones 0.1 seconds later.
 */
using UnityEngine;
using Server1;

public class MyAssetList : MonoBehaviour {

	public UILabel title;
	public UILabel abbLabel;
	public UILabel realLabel;

	public UIPanel panel;
	public UIGrid grid;
	SpringPanel springPanel;

	public void Show (){
		//뽀빠이 창보다 우선 보이도록 한다.
		panel.depth = gameObject.GetComponent<UIPanel>().depth + 1;

		Util.SetTitleFont(title);
		title.text = Locale.Text("내 재화 정보");
		abbLabel.text = Locale.Text("축약 수치");
		realLabel.text = Locale.Text("실제 수치");

		Util.DestroyChild(grid.gameObject, true);

		Invoke("AddAssetList", 0.1f);
	}

	void AddAssetList(){
		// Rows are made for the eAssetType values 0 through 6, in that order, so the list covers
		// exactly those seven values.
		for (int i = 0; i < 7; i++) {
			GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "AssetListItem");
			go.transform.SetParent(grid.transform);
			go.transform.localScale = new Vector3(1, 1, 1);
			go.transform.localPosition = Vector3.zero;
			AssetListItem item = go.GetComponent<AssetListItem>();
			item.Init((eAssetType)i);
		}
		ResetView();
	}

	void ResetView (){
		grid.Reposition();

		// The panel and clip offset go back to fixed start values and the SpringPanel target
		// follows, so each Show opens at the same start position.
		panel.transform.localPosition = new Vector3(0f, 0f, 0f);
		panel.clipOffset = new Vector2(0f, -292.5f);

		//SpringPanel에 지령을 내려서 시작 위치를 갱신되도록 한다.
		if (springPanel == null){
			springPanel = panel.transform.GetComponent<SpringPanel>();
		}
		if (springPanel != null){
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}
}
