/*
 * Builds the scrollable hero list for team management and keeps a single selection among its rows.
 * Init empties the grid, and 0.1 seconds later AddHeroList creates one TeamManagementItem per
 * purchased hero in grade order. It also remembers the first hero with allPosition 0 as the target
 * of the formation guide arrow. Selecting a row clears every row, marks the chosen one, starts
 * Position's active effect and refreshes the frames that mark heroes already placed in Position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamManagementHeroList : SingletonMono_Destroyable<TeamManagementHeroList>
{
	public UIPanel panel;
	public UIGrid grid;

	private SpringPanel springPanel;

	/// <summary>
	/// Target row for the HeroFormation arrow; Init clears it so a rebuilt list picks it again.
	/// </summary>
	private TeamManagementItem newHero;

	private List<TeamManagementItem> teamManagementItemList = new List<TeamManagementItem>();

	public void Init()
	{
		newHero = null;

		Util.DestroyChild(grid.gameObject);
		Invoke("AddHeroList", 0.1f);
	}

	private void AddHeroList()
	{
		teamManagementItemList.Clear();

		List<UserCharacterInfo> userHeroList = Singleton<DataManager>.Instance.userData.userCharacterData.GetPurchasedCharacterListOrderByGrade();

		for (int i = 0; i < userHeroList.Count; i++)
		{
			GameObject item = Util.CreateGameObject(eGamePrefabType.UI, "TeamManagementItem");

			item.transform.SetParent(grid.transform);
			item.transform.localScale = new Vector3(1, 1, 1);
			item.transform.localPosition = Vector3.zero;

			TeamManagementItem teamManagementItem = item.GetComponent<TeamManagementItem>();
			
			teamManagementItem.Init(userHeroList[i]);
			teamManagementItemList.Add(teamManagementItem);
            // Only the first match is kept, so the earliest hero in list order with allPosition 0
            // gets the arrow.
            if (newHero == null && userHeroList[i].allPosition == 0)
                newHero = teamManagementItem;
		}

		ShowQuestArrow();
		ResetView();
	}

    public void ShowQuestArrow()
    {
		// For any listed hero mission other than HeroFormation, the list arrow is hidden and the
		// main menu's Hero entry is pointed at instead.
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroLevelUp
			|| SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ReHeroLevelUp
			|| SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroPurchase
			|| SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.Rebirth
			|| SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroReinforce
			|| SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroPromote
			|| SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroSkillLevelUp
			|| SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroFormation)
        {
			if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() != eMissionID.HeroFormation)
			{
				SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
				SingletonMono_Destroyable<MainMenu>.Instance.ShowArrow(eMainManu.Hero);
			}
        }
        // newHero.ShowQuestArrow checks for HeroFormation itself, so this call shows an arrow only
        // during that mission.
        if (newHero != null)
            newHero.ShowQuestArrow();
    }

	private void ResetView()
	{
		grid.Reposition();

		// Fixed position and clip offset return the scroll view to the same starting place after
		// each rebuild.
		panel.transform.localPosition = new Vector3(0, -89.3f, 0);
		panel.clipOffset = new Vector2(0, -213.8f);

		Util.SetPanelSize(panel);

		if (springPanel == null)
			springPanel = panel.transform.GetComponent<SpringPanel>();

		// Retargeting the spring to the reset position keeps a running spring from dragging the
		// panel back.
		if (springPanel != null)
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}

	public void UpdateActiveFrame()
	{
		for (int i = 0; i < teamManagementItemList.Count; i++)
			teamManagementItemList[i].SetActiveFrame();
	}

	public void SetUnSelect()
	{
        // Every selection runs this first, so the guide arrows are refreshed before the rows
        // change.
        ShowQuestArrow();
        for (int i = 0; i < teamManagementItemList.Count; i++)
		{
			teamManagementItemList[i].SetSelect(false);
		}

		UpdateActiveFrame();
	}

	public void SetSelect(TeamManagementItem item)
	{
		// Keeps at most one row selected by clearing all rows before marking this one.
		SetUnSelect();

		item.SetSelect(true);

		SingletonMono_Destroyable<Position>.Instance.StartActiveEffect();
		UpdateActiveFrame();
	}

	/// <summary>
	/// Returns the hero of the first selected row, or null when none is selected, such as right
	/// after Init or SetUnSelect.
	/// </summary>
	public UserCharacterInfo GetSelectedHero()
	{
		for (int i = 0; i < teamManagementItemList.Count; i++)
		{
			TeamManagementItem item = teamManagementItemList[i];

			if (item.IsSelected())
				return item.GetHero();
		}

		return null;
	}
}
