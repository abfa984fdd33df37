/*
 * Shows the reward table for a chosen PvP type, with a selector and a list of PvPRewardItem rows.
 * Show sets up the selector once and opens on the Season rewards. Each call to ShowPvPRewardData
 * clears the grid and fills it again 0.1 s later.
 */
using UnityEngine;

public class PvPReward : MonoBehaviour
{
	public UIPanel topPanel;
	public UILabel title;
	public UILabel currentPvPReward;
	public UIGrid grid;
	public SelectUI selectPvPType;
	public UILabel info;
	private Server1.ePvPType pvpType;
	
	public void Show()
	{
		// Keeps the top panel drawn just above this panel.
		topPanel.depth = GetComponent<UIPanel>().depth + 1;
		
		Util.SetTitleFont(title);
		title.text = Locale.Text("PvP 보상");
		info.text = Locale.Text("시즌 종료 후 보상은 우편함으로 자동 발송됩니다.");
		
		if (selectPvPType.IsInited() == false)
		{
			selectPvPType.Init(this, 263);

			// Adds PvP types 1 to 3 as the choices.
			for (int i = 1; i < 4; ++i)
			{
				selectPvPType.AddItem(i, Util.GetPvPName((Server1.ePvPType)i));
			}
		}

		ShowPvPRewardData(Server1.ePvPType.Season);
	}
	
	public void ShowPvPRewardData(Server1.ePvPType pvpType)
	{
		this.pvpType = pvpType;
		currentPvPReward.text = Util.GetPvPName(pvpType);
		Util.DestroyChild(grid.gameObject, true);
		// AddItem reads pvpType when it runs, so if this is called twice within 0.1 s, both
		// rebuilds use the later type.
		Invoke("AddItem", 0.1f);
	}

	void AddItem()
	{
		Server1.PvPRewardRanking reward = Singleton<DataManager>.Instance.commonData.pvpRewardInfo.GetRankingList(pvpType);
		for (int i = 0; i < reward.rewardItem.Length; ++i)
		{
			Server1.PvPRewardAsset a = reward.rewardItem[i];
			GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "PvPRewardItem");
			go.transform.SetParent(grid.transform);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			PvPRewardItem item = go.GetComponent<PvPRewardItem>();
			item.Init(a);
		}
		grid.Reposition();
	}
	//pvp 순위별 보상 타입 선택
	public void OnClick_SelectPvP()
	{
		SoundManager.PlayButtonClick();
		
		selectPvPType.Show();
	}
}
