/*
 * Shows a damage-ranking panel with three tabs, one per game mode. It builds one DPSItem row per
 * allocated hero and registers each hero with DPSManager. Rows are rebuilt from scratch on a short
 * delay whenever the tab changes, while BattleUpdate re-initialises the existing rows in place
 * from the ranked list DPSManager returns. A player preference turns these updates off and on. In
 * PvP and dungeon, the close button asks to forfeit and reports a loss through the message-box
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Server1;

public class DPSUI : MonoBehaviour, iMessageBox
{
	public UIPanel panel;
	public UIGrid grid;
	public TabItem[] tabItem;
    public UIButton closeButton;

	private SpringPanel springPanel;
    private eGameType currentDPSTab;
    private List<DPSItem> dpsItemList = new List<DPSItem>();

	public void Init()
	{
        // Tab i is taken to match eGameType value i; OnClick_Tab and ShowTab convert between the
        // two by that index.
        tabItem[0].Init(Locale.Text("스테이지"));
        tabItem[1].Init(Locale.Text("PvP"));
        tabItem[2].Init(Locale.Text("던젼"));

        tabItem[0].SetSelect(true);

		UpdateHeroList();
	}

	public void UpdateHeroList()
	{
		Util.DestroyChild(grid.gameObject, true);

		// The rebuild runs 0.1 s later through a name-based Invoke, so renaming AddDPSList breaks
		// it without a compile error. Until then, dpsItemList keeps its old entries.
		Invoke("AddDPSList", 0.1f);
	}

	public void BattleUpdate()
    {
        // "DPS_On" defaults to 1, so updates run unless OnClick_Pause has turned them off; the
        // rows then keep their last values.
        if( PlayerPrefs.GetInt("DPS_On", 1).ToBool() == false )
        {
            return;
        }

        if (DPSManager.Instance.IsNeedUpdate(currentDPSTab) == false)
        {
            return;
        }

        if( dpsItemList.Count == 0 )
        {
            return;
        }

        // Entry i of the ranked list is written into row i with rank i + 1, so rows are reused
        // rather than recreated. The list is expected to have no more entries than there are rows.
        List<KeyValuePair<UserCharacterInfo, DPSInfo>> updateList = DPSManager.Instance.SetUpdate(currentDPSTab);

        for (int i = 0; i < updateList.Count; ++i)
        {
            KeyValuePair<UserCharacterInfo, DPSInfo> element = updateList[i];
            dpsItemList[i].Init(element.Key, currentDPSTab, i + 1, element.Value);
        }
	}

	private void AddDPSList()
    {
        dpsItemList.Clear();

		// Rows start in the order of the allocated hero list with empty bars; the forced update
		// that follows rewrites them in DPSManager's ranked order when updates are on.
		List<UserCharacterInfo> heroList = Singleton<DataManager>.Instance.userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All);

		for (int i = 0; i < heroList.Count; ++i)
        {
			GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "DPSItem");
			go.transform.SetParent(grid.transform);
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.transform.localPosition = Vector3.zero;

            DPSItem item = go.GetComponent<DPSItem>();

            item.Init(heroList[i], currentDPSTab, i + 1);

            dpsItemList.Add(item);

            DPSManager.Instance.AddHero(heroList[i]);
		}

        DPSManager.Instance.SetNeedUpdate();

        BattleUpdate();

		ResetView();
	}

	private void ResetView()
	{
		grid.Reposition();
		
		// Puts the scroll view back at its fixed start and stops any running spring so it cannot
		// pull the panel toward an old target.
		panel.transform.localPosition = new Vector3(0.0f, -185.3f, 0.0f);
		panel.clipOffset = new Vector2(0.0f, -161.3f);
		Util.SetPanelSize(panel);
		
		if( springPanel == null )
		{
			springPanel = panel.transform.GetComponent<SpringPanel>();
		}
		
		if( springPanel != null )
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}

	public void SetSelect(UserCharacterInfo hero)
	{
		for (int i = 0; i < dpsItemList.Count; ++i)
		{
			// 선택 테두리 표시를 바꾼다.
			UserCharacterInfo currentHero = dpsItemList[i].GetHero();
			if (hero == currentHero)
			{
				dpsItemList[i].SetSelect(true);
			}
			else
			{
				dpsItemList[i].SetSelect(false);
			}
		}
	}

	public void OnClick_Close()
	{
        SoundManager.PlayButtonClick();

		// Only Stage, PvP and Dungeon are handled; for any other game type, the close button does
		// nothing beyond the click sound.
		switch (GameManager.Instance.GetCurrentGameType())
		{
		case eGameType.Stage:
			HeroUI.Instance.ShowMenu(eHeroMenu.Main, 0);
			break;
        case eGameType.PvP:
        case eGameType.Dungeon:
			MessageBoxManager.Instance.Show(this, eMessageBoxType.SimpleConfirm, Locale.Text("전투를 포기하고 나갈까요?"));
			break;
		}
	}

	public void OnClick_Clear()
	{
        SoundManager.PlayButtonClick();
        DPSManager.Instance.DoClear();
	}

	public void OnClick_Pause()
    {
        SoundManager.PlayButtonClick();
        // Flips the stored setting; the toast reports the new state before it is saved.
        bool on = !PlayerPrefs.GetInt("DPS_On", 1).ToBool();

        if( on )
        {
            Toast.Instance.Show(eToastType.NormalMessage, Locale.Text("DPS 보기가 활성화 되었습니다."), string.Empty, 0);
        }
        else
        {
            Toast.Instance.Show(eToastType.NormalMessage, Locale.Text("DPS 보기가 비활성화 되었습니다."), string.Empty, 0);
        }

        PlayerPrefs.SetInt("DPS_On", on.ToInt());
	}

	public void OnClick_Tab(GameObject tab)
	{
		TabItem tabItem = tab.GetComponent<TabItem>();

        for (int i = 0; i < this.tabItem.Length; ++i )
		{
            if (this.tabItem[i] == tabItem)
            {
                ShowTab((eGameType)i);
            }
        }
	}

    public void ShowTab(eGameType tabType)
    {
        for (int i = 0; i < tabItem.Length; ++i)
        {
            tabItem[i].SetSelect(false);
        }

        tabItem[(int)tabType].SetSelect(true);
        currentDPSTab = tabType;
        UpdateHeroList();

        // During these hero-related missions, changing tab also moves the guide arrow to the main
        // menu's hero entry.
        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroLevelUp ||
            MissionManager.Instance.GetCurrentMissionID() == eMissionID.ReHeroLevelUp ||
            MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroPurchase ||
            MissionManager.Instance.GetCurrentMissionID() == eMissionID.Rebirth ||
            MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroReinforce ||
            MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroPromote ||
            MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroSkillLevelUp ||
            MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroFormation)
        {
            SelectArrow.Instance.DoHide();
            MainMenu.Instance.ShowArrow(eMainManu.Hero);
        }
    }

    public void SetEnable(bool enable)
    {
        closeButton.isEnabled = enable;
    }


    #region MessageBox

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		// Only a confirmed SimpleConfirm box, which this panel opens from OnClick_Close, ends the
		// battle, and it is recorded as a loss for the current mode.
		if( messageBoxType == eMessageBoxType.SimpleConfirm &&
		    result == eMessageBoxResult.Confirm )
		{
            switch (GameManager.Instance.GetCurrentGameType())
            {
                case eGameType.PvP:
                    GameManager.Instance.FinishPvP(eBattleResult.Lose);
			        break;
                case eGameType.Dungeon:
                    GameManager.Instance.FinishDungeon(eBattleResult.Lose);
                    break;
			}
		}
	}

    #endregion
}
