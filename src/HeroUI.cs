/*
 * Drives the hero menu. It builds one HeroItem per allocated character under a grid, tracks which
 * item is selected, and switches between the main list, hero shop, DPS, team management and hero
 * detail panels. ShowMenu and ShowHeroInfo both start from Hide, so only the chosen panel stays
 * visible, and mission arrows are refreshed after each switch. Selection lives in the HeroItems
 * themselves: GetSelectedHero scans heroList for the item reporting IsSelected. BattleUpdate
 * forwards per-frame updates to every item, the skill panel and the DPS panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;


public class HeroUI : SingletonMono_Destroyable<HeroUI>, iMenu, iMessageBox
{
	public GameObject main;

	public UIPanel panel;
	public UIGrid grid;

	public HeroSkillUI skillUI;
	public HeroShopUI heroShopUI;
	public DPSUI dpsUI;
	public TeamManagementUI teamManagementUI;

	public HeroInfoUI heroInfoUI;

	public GameObject rebirthFrame;
	public GameObject allHeroFrame;
	public GameObject formationFrame;

	private eHeroMenu currentMenu;
	/// <summary>
	/// Cleared and refilled only by AddHeroList, so until then it still holds the items from the
	/// previous build.
	/// </summary>
	private List<HeroItem> heroList = new List<HeroItem>();
	
	
	private float sumTime = 0f;
	
	private SpringPanel springPanel;

	private UserCharacterInfo selectedHero;

	public void Init()
	{
        ShowMenu(eHeroMenu.Main);
		UpdateHeroList();
	}

	public void BattleUpdate()
	{
		for(int i = 0 ; i < heroList.Count ; i ++)
		{
			heroList[i].BattleUpdate();
		}

		skillUI.BattleUpdate();
		dpsUI.BattleUpdate();
	}

	public void UpdateHeroList()
	{
		{
			DPSManager.Instance.DoReset();

			heroShopUI.Init();
			dpsUI.Init();

			Util.DestroyChild(grid.gameObject);
			// The rebuild runs 0.1 seconds later through Invoke, so heroList and the selection
			// reflect the old items until AddHeroList runs.
			Invoke("AddHeroList", 0.1f);
		}
	}

	private void AddHeroList()
	{
		heroList.Clear();

		List<UserCharacterInfo> allocatedHeroList = Singleton<DataManager>.Instance.userData.userCharacterData.GetAllocatedCharacterList();

		for (int i = 0 ; i < allocatedHeroList.Count ; i ++)
		{
			GameObject heroItemObj = Util.CreateGameObject(eGamePrefabType.UI, "HeroItem");
			heroItemObj.transform.SetParent(grid.transform);
			heroItemObj.transform.localScale = new Vector3(1f, 1f, 1f);
			heroItemObj.transform.localPosition = Vector3.zero;

			HeroItem heroItem = heroItemObj.GetComponent<HeroItem>();

			heroItem.Init(allocatedHeroList[i]);

			// GetSelectedHero scans only items already added to heroList. On the first pass that
			// list is empty, so the first hero is selected, and later heroes are matched against
			// that item's hero.
			if(GetSelectedHero() == null)
			{
				if(i == 0)
					SetSelect(heroItem);
			}
			else
			{
				if(GetSelectedHero() == allocatedHeroList[i])
				{
					SetSelect(heroItem);
				}
			}

			heroList.Add(heroItem);
		}

		// Arrow placement and the scroll reset wait until every item exists, since ResetView
		// repositions the whole grid.
		ShowQuestArrow();
		ResetView();
	}

	public void Show(bool reload = false)
	{
        ShowMenu(eHeroMenu.Main);
		if(reload == true)
		{
			UpdateHeroList();
		}
	}

	public void Hide()
	{
		main.SetActive(false);

		heroShopUI.gameObject.SetActive(false);
		dpsUI.gameObject.SetActive(false);
		teamManagementUI.gameObject.SetActive(false);

        heroInfoUI.gameObject.SetActive(false);
	}

	public void ShowMenu(eHeroMenu menu, int tabIndex = 0)
	{
		Hide();

		// Hides the tutorial arrow for hero missions before the panels change; ShowQuestArrow at
		// the end shows it again when Main is chosen.
		if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroLevelUp
		|| MissionManager.Instance.GetCurrentMissionID() == eMissionID.ReHeroLevelUp
		|| MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroReinforce
		|| MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroPromote
		|| MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroSkillLevelUp)
		{
			SelectArrow.Instance.DoHide();
		}

		currentMenu = menu;

		AssetUI.Instance.ClearAddedAsset();

		skillUI.gameObject.SetActive(false);

		switch(menu)
		{
		case eHeroMenu.Main:
			{
				main.SetActive(true);
				skillUI.gameObject.SetActive(true);

				AssetUI.Instance.AddAsset(eAssetType.RebirthPoint, eAssetType.Silver);
				UpdateHeroInfo();
				// Main always ends with the first item selected when the list is not empty,
				// because SetSelect deselects all other items.
				SetSelectFirstHero();
			}
			break;
		case eHeroMenu.HeroShop:
			{
				heroShopUI.gameObject.SetActive(true);
			}
			break;
		case eHeroMenu.DPS:
			{
				skillUI.gameObject.SetActive(true);
				dpsUI.gameObject.SetActive(true);
                // tabIndex is used only here, cast to eGameType to pick the DPS tab.
                dpsUI.ShowTab((eGameType)tabIndex);
			}
			break;
		case eHeroMenu.TeamManagement:
			{
				teamManagementUI.gameObject.SetActive(true);
				teamManagementUI.Init();
			}
			break;
		}

		ShowQuestArrow();
	}

    public void ShowQuestArrow()
    {
		// Arrows appear only while the main list is active and current. Each mission check is
		// independent, and ResetView scrolls the grid back so the target item sits at its reset
		// position.
		if(main.activeSelf == false)
			return;

        if(currentMenu == eHeroMenu.Main)
        {
			if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroLevelUp
			|| MissionManager.Instance.GetCurrentMissionID() == eMissionID.ReHeroLevelUp)
			{
				if(GetSelectHeroItem() == null)
					return;

				ResetView();
				SelectArrow.Instance.DoShow(GetSelectHeroItem().selectFrame, 300);
			}

			if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroReinforce
			|| MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroPromote
			|| MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroSkillLevelUp)
			{
				if(GetSelectHeroItem() == null)
					return;

				ResetView();
				SelectArrow.Instance.DoShow(GetSelectHeroItem().portrait.gameObject, 300);
			}

			if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.Rebirth)
			{
				SelectArrow.Instance.DoShow(rebirthFrame, 300);
			}

			if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroPurchase)
			{
				SelectArrow.Instance.DoShow(allHeroFrame, 300);
			}

			if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroFormation)
			{
				SelectArrow.Instance.DoShow(formationFrame, 300);
			}
		}
    }

	public bool IsShowTeamManagementUI()
	{
		return teamManagementUI.gameObject.activeSelf;
	}

	private void UpdateHeroInfo()
	{
		for(int i = 0 ; i < heroList.Count ; i ++)
		{
			heroList[i].UpdateInfo();
		}
	}

    private HeroItem GetSelectHeroItem()
    {
		for(int i = 0 ; i < heroList.Count ; i ++)
		{
            HeroItem heroItem = heroList[i];

			if(heroItem.IsSelected())
			{
				return heroItem;
			}
		}

        return null;
    }

	public void ResetHeroLevel()
	{
		for(int i = 0 ; i < heroList.Count ; i ++)
		{
			// Writes level 1 directly into each item's hero data before refreshing its display.
			heroList[i].hero.level = 1;
			heroList[i].UpdateInfo();
		}
	}

	public void ShowHeroInfo(UserCharacterInfo hero)
	{
		Hide();

        currentMenu = eHeroMenu.HeroInfo;
        
		heroInfoUI.gameObject.SetActive(true);
		heroInfoUI.Show(hero);

		AssetUI.Instance.AddAsset(eAssetType.HonorPoint, eAssetType.RebirthPoint);
    }

    private void ResetView()
    {
        grid.Reposition();

        // Puts the scroll panel back at a fixed start position and clip offset before resizing it.
        panel.transform.localPosition = new Vector3(0, -128.05f, 0);
        panel.clipOffset = new Vector2(0, -213.4f);

        Util.SetPanelSize(panel);

        if(springPanel == null)
            springPanel = panel.transform.GetComponent<SpringPanel>();
        
        if(springPanel != null)
        {
            // Stopping the spring and aiming it at the current position keeps a running spring
            // from dragging the panel away from the reset spot.
            springPanel.StopAllCoroutines();
            springPanel.target = panel.transform.localPosition;
        }    
    }

	public void SetSelect(UserCharacterInfo hero, bool justSelect = false)
	{
		// The field is stored even when no item holds this hero, in which case nothing else
		// changes.
		selectedHero = hero;

	    for(int i = 0 ; i < heroList.Count ; i ++)
	    {
			if(heroList[i].hero == hero)
			{
				SetSelect(heroList[i], justSelect);
				dpsUI.SetSelect(hero);
				return;
			}
		}
	}

	public void SetSelectFirstHero()
	{
		if(heroList.Count > 0)
		{
			SetSelect(heroList[0]);
			dpsUI.SetSelect(heroList[0].hero);
		}
	}

	public void SetSelect(HeroItem item, bool justSelect = false)
	{
		// Picking the hero that is already selected opens the hero menu and its detail view, but
		// only when justSelect is false and the main list is hidden. Picking another hero moves
		// the selection and updates the skill panel.
		if(item.hero == GetSelectedHero())
		{
			if(justSelect == false)
			{
				if(main.activeSelf == false)
				{
					MainMenu.Instance.ShowMenu(eMainManu.Hero, false);
					ShowHeroInfo(item.hero);
				}				
			}
		}
		else
		{
	        for(int i = 0 ; i < heroList.Count ; i ++)
	            heroList[i].SetSelect(false);

	        item.SetSelect(true);
			skillUI.SetHero(item.hero);
		}
	}

	public void HideOtherButton(HeroItem excludeItem)
	{
		for(int i = 0 ; i < heroList.Count ; i ++)
		{
            HeroItem heroItem = heroList[i];

            if(heroItem == excludeItem)
				continue;

			heroItem.ShowOtherButton(false);
		}
	}

    public void ResetSelectHero()
    {
		for(int i = 0 ; i < heroList.Count ; i ++)
		{
            HeroItem heroItem = heroList[i];
            
            heroItem.SetSelect(false);
        }
    }

    public UserCharacterInfo GetSelectedHero()
    {
        for(int i = 0 ; i < heroList.Count ; i ++)
        {
            HeroItem heroItem = heroList[i];

            if(heroItem.IsSelected())
            {
                return heroItem.hero;
            }
        }

        return null;
    }

	public void UpdateAll()
	{
		for(int i = 0 ; i < heroList.Count ; i ++)
		{
			HeroItem heroItem = heroList[i];

			heroItem.UpdateInfo();
		}
	}

	// ▼ button event

	public void OnClick_OpenAllHeroList()
	{
		SoundManager.PlayButtonClick();

		MessageBoxManager.Instance.Show(this, eMessageBoxType.AllHeroList);
	}

	public void OnClick_OpenTeamManagement()
	{
		SoundManager.PlayButtonClick();

        ShowMenu(eHeroMenu.TeamManagement);
	}

	public void OnClick_OpenDPS()
	{
		SoundManager.PlayButtonClick();

		ShowMenu(eHeroMenu.DPS);
	}
	
	
	public void OnClick_Rebirth()
	{
		SoundManager.PlayButtonClick();

		MessageBoxManager.Instance.Show(this, eMessageBoxType.RebirthConfirm);
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		// Only the rebirth confirm box is handled, whatever its result, and only by refreshing the
		// arrows.
		if(messageBoxType == eMessageBoxType.RebirthConfirm)
		{
			ShowQuestArrow();
		}
	}

	public bool IsShow()
	{
		return main.activeSelf;
	}
}
