/*
 * Drives the hero detail screen: portrait, name, four total stats, level, reinforce level, grade
 * stars, three reinforce buttons that spend RebirthPoint, a promotion button, and two tabs that
 * switch between the skill list and the ability panel. Show has to be called with a hero first,
 * because Update does nothing while hero is null. Reinforce clicks go through DoReinforceLevelUp,
 * which updates the hero, the labels and the button states, and counts rapid taps to reveal the
 * reinforceOther panel. Promotion and shortage prompts go to MessageBoxManager, which reports back
 * through OnResult.
 */
using UnityEngine;
using Server1;

public class HeroInfoUI : MonoBehaviour, iMessageBox
{
	public HeroInfoSkillList skillList;
    public HeroInfoAbility ability;
	public UISprite icon;
	public UILabel reinforce;
	public UILabel level;
	public UILabel heroName;
	public UISprite attackIcon;
	public UILabel[] statValue;
	public UIGrid starGrid;

	public UISprite[] tabSprite;
	public UIButton[] tabButton;
	public UILabel[] tabLabel;

	public UIButton[] reinforceButton;
	public UILabel[] reinforceButtonLabel;
	public UILabel[] reinforceAmount;

	public UILabel promotionButtonLabel;

	public GameObject heroReinforceFrame;
	public GameObject heroPromoteFrame;

    public GameObject[] abilityIcon;

	public UISprite frame;

	public GameObject reinforceOther;

	private UserCharacterInfo hero;
	/// <summary>
	/// 0 means the skill tab and 1 the ability tab; UpdateInfo re-shows the ability tab when this
	/// is 1.
	/// </summary>
	private int currentTabIndex;

	/// <summary>
	/// Seconds reinforceOther has been visible; Update hides it once this reaches 5.
	/// </summary>
	private float sumTime = 0;

	/// <summary>
	/// Counts down from 0.5 after each reinforce; while it is above zero, the next reinforce counts
	/// as a rapid tap.
	/// </summary>
	private float checkTouchSustainTime = 0;
	/// <summary>
	/// Rapid reinforce taps in a row; reaching 3 shows reinforceOther.
	/// </summary>
	private int touchCount = 0;

	public void Show(UserCharacterInfo hero)
	{
		this.hero = hero;

        icon.spriteName = hero.GetPortrait();
		heroName.text = string.Format("{0}   {1}:{2}   {3}:", hero.GetHeroName(), Locale.Text("직업"), hero.GetJobName(), Locale.Text("등급"));

		tabLabel[0].text = Locale.Text("스킬");
		tabLabel[1].text = Locale.Text("능력치");

		reinforceButtonLabel[0].text = string.Format("{0} +1", Locale.Text("강화"));
		reinforceButtonLabel[1].text = string.Format("{0} +10", Locale.Text("강화"));
		reinforceButtonLabel[2].text = string.Format("{0} +100", Locale.Text("강화"));

		promotionButtonLabel.text = Locale.Text("승급");

		attackIcon.spriteName = Util.GetAbilityWeaponIcon(hero.GetJob());
		attackIcon.GetComponent<UIButton>().normalSprite = attackIcon.spriteName;

		Util.SetFrameHeight(frame);
		ShowQuestArrow();
		reinforceOther.SetActive(false);

		UpdateInfo();

		UpdateReinforceButton();
		// ShowTab(0) comes last, handing the hero to the skill list after the labels and buttons
		// are set.
		ShowTab(0);
	}

	void Update()
	{
		if (hero == null)
			return;

		// reinforceOther hides itself after 5 seconds of accumulated frame time; sumTime is reset
		// only at that moment.
		if (reinforceOther.activeSelf)
		{
			if (sumTime < 5f) {
				sumTime += Time.deltaTime;
			} else {
				sumTime = 0;
				reinforceOther.SetActive (false);
			}
		}
		// When the rapid-tap window runs out, the tap count starts over, so taps more than 0.5 s
		// apart never reach 3.
		if (checkTouchSustainTime > 0f) {
			checkTouchSustainTime -= Time.deltaTime;
		} else {
			touchCount = 0;
			checkTouchSustainTime = 0f; 
		}
	}

	public void ShowQuestArrow()
	{
		if (!gameObject.activeSelf)
			return;

		// For these four missions, any arrow is hidden and the main menu's Hero entry is
		// highlighted instead.
		if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroLevelUp ||
		    MissionManager.Instance.GetCurrentMissionID() == eMissionID.Rebirth ||
		    MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroPurchase ||
		    MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroFormation)
			{
				SelectArrow.Instance.DoHide();
				MainMenu.Instance.ShowArrow(eMainManu.Hero);
        	}

		if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroReinforce)
        	SelectArrow.Instance.DoShow(heroReinforceFrame);

        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroPromote)
        	SelectArrow.Instance.DoShow(heroPromoteFrame);
	}

	/// <summary>
	/// Passing updateStar as false skips the star rebuild; DoReinforceLevelUp passes false.
	/// </summary>
	public void UpdateInfo(bool updateStar = true)
	{
		statValue[0].text = hero.GetTotalStatLongValue(eStatType.Attack).ToAbbFormat();
		statValue[1].text = hero.GetTotalStatLongValue(eStatType.Stamina).ToAbbFormat();
		statValue[2].text = hero.GetTotalStatLongValue(eStatType.Defence).ToAbbFormat();
		statValue[3].text = hero.GetTotalStatLongValue(eStatType.MagicDefence).ToAbbFormat();
        level.text = string.Format ("Lv.{0}", hero.level.ToAbbFormat ());
		
		reinforceAmount[0].text = hero.GetAmountHonorForReinforce(1).ToAbbFormat();
		reinforceAmount[1].text = hero.GetAmountHonorForReinforce(10).ToAbbFormat();
		reinforceAmount[2].text = hero.GetAmountHonorForReinforce(100).ToAbbFormat();
		
		// A reinforce level of 0 shows nothing rather than "+0".
		if (hero.reinforceLevel == 0)
		{
			reinforce.text = string.Empty;
		}
		else
		{
			reinforce.text = string.Format("+{0}", hero.reinforceLevel.ToAbbFormat());
		}
		
		if (updateStar)
		{
			// Stars are destroyed now and recreated 0.1 s later by CreateStar; CancelInvoke first
			// drops any pending CreateStar, so two quick calls leave one set of stars.
			Util.DestroyChild(starGrid.gameObject);
			CancelInvoke();
			Invoke("CreateStar", 0.1f);
		}
		
		// Re-showing the ability tab lets it pick up the new stat values.
		if (currentTabIndex == 1)
			ShowTab(1);
	}
	
	void UpdateReinforceButton()
	{
		// Each button is usable only if the player holds enough RebirthPoint for its step of 1, 10
		// or 100 reinforce levels.
		reinforceButton[0].isEnabled = DataManager.Instance.IsEnoughAsset(eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(1));
		reinforceButton[1].isEnabled = DataManager.Instance.IsEnoughAsset(eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(10));
		reinforceButton[2].isEnabled = DataManager.Instance.IsEnoughAsset(eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(100));
	}

	void CreateStar()
	{
		// Creates one star per grade point; a grade of 0 or less creates none.
		for (int i=0; i<hero.GetGrade(); i++)
		{
			GameObject obj = Util.CreateGameObject(eGamePrefabType.UI, "StarItem");
			obj.transform.SetParent(starGrid.transform);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = Vector3.zero;
		}

		starGrid.Reposition();
	}

	void ShowTab(int index)
	{
		currentTabIndex = index;
		reinforceOther.SetActive(false);
		skillList.gameObject.SetActive(false);
        ability.gameObject.SetActive(false);

		// Only the tab at index gets "tab_on". tabButton is indexed in parallel with tabSprite, so
		// it must be at least as long.
		for (int i=0; i<tabSprite.Length; i++)
		{
			if (i == index)
			{
				tabSprite[i].spriteName = "tab_on";
			}
			else
			{
				tabSprite[i].spriteName = "tab_off";
			}

			tabButton[i].normalSprite = tabSprite[i].spriteName;
		}

		// Any index other than 0 shows the ability panel.
		if (index == 0)
		{
			skillList.gameObject.SetActive(true);
			skillList.Show(hero);
		}
		else
		{
            ability.gameObject.SetActive(true);
            ability.Show(hero);
		}
	}

	public void OnClick_Tab1()
	{
		SoundManager.PlayButtonClick();
		ShowTab(0);
	}
	
	public void OnClick_Tab2()
	{
		SoundManager.PlayButtonClick();
		ShowTab(1);
	}

	/// <summary>
	/// Callers check affordability first; this method only pays and applies the change.
	/// </summary>
	void DoReinforceLevelUp(int increaseReinforceLevel)
	{
		// Example: the first tap sets the window to 0.5 s with touchCount 0, and taps two, three
		// and four inside successive windows raise it to 1, 2 and 3, so the fourth rapid tap shows
		// reinforceOther.
		if (checkTouchSustainTime > 0)
        {
            touchCount++;
        }
        else
        {
            touchCount = 0;
        }

		if (touchCount >= 3)
        {
            reinforceOther.SetActive (true);
        }

		checkTouchSustainTime = 0.5f;

		NGUIEffectManager.Instance.ShowEffect(eEffectType.LevelUpEffect, icon, 0.5f); //effect
		// The cost is computed before reinforceLevel is raised.
		DataManager.Instance.UpdateAsset(eAssetType.RebirthPoint, -hero.GetAmountHonorForReinforce(increaseReinforceLevel));
		hero.reinforceLevel += increaseReinforceLevel;
		// Passing false keeps the existing stars, since this step does not redraw them.
		UpdateInfo(false);
		UpdateReinforceButton();
	}

	public void OnClick_Reinforce1()
	{
		SoundManager.PlayButtonClick();

		if (DataManager.Instance.IsEnoughAsset(eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(1)))
		{
			DoReinforceLevelUp(1);
			
			// Only the single-step button completes the reinforce mission.
			if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroReinforce)
			{
				SelectArrow.Instance.DoHide();
				MissionManager.Instance.SetCompleteCurrentMission(true);
			}
			
		}
		else
		{
			MessageBoxManager.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(1));
		}
	}

	public void OnClick_Reinforce10()
	{
		SoundManager.PlayButtonClick();

		if (DataManager.Instance.IsEnoughAsset(eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(10)))
		{
			DoReinforceLevelUp(10);
		}
		else
		{
			MessageBoxManager.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(10));
		}
	}

	public void OnClick_Reinforce100()
	{
		SoundManager.PlayButtonClick();

		if (DataManager.Instance.IsEnoughAsset(eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(100)))
		{
			DoReinforceLevelUp(100);
		}
		else
		{
			MessageBoxManager.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.RebirthPoint, hero.GetAmountHonorForReinforce(100), true);
		}
	}

	public void OnClick_Promotion()
	{
		// At grade 5 or above the click is ignored, without the click sound.
		if (hero.GetGrade() >= 5)
			return;

		SoundManager.PlayButtonClick();

		reinforceOther.SetActive (false);
		MessageBoxManager.Instance.Show(this, eMessageBoxType.HeroPromotion, hero);
	}

	public void OnClick_Close()
	{
		SoundManager.PlayButtonClick();
		MainMenu.Instance.ShowMenu(eMainManu.Hero, false);
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		if (messageBoxType == eMessageBoxType.HeroPromotion)
		{
			// The screen is refreshed only on Yes; the quest arrow is re-evaluated for any answer.
			if (result == eMessageBoxResult.Yes)
			{
				UpdateInfo();

				NGUIEffectManager.Instance.ShowEffect(eEffectType.LevelUpEffect, icon, 0.5f);
			}

			ShowQuestArrow();
		}
	}

    public void OnClick_HelpAttack()
    {
		SoundManager.PlayButtonClick();
        reinforceOther.SetActive (false);
        ToolTip.Instance.Show(abilityIcon[0], Util.GetStatName(eStatType.Attack, true), ePosDirection.Auto);
    }

    public void OnClick_HelpStamina()
    {
		SoundManager.PlayButtonClick();
        reinforceOther.SetActive (false);
        ToolTip.Instance.Show(abilityIcon[1], Util.GetStatName(eStatType.Stamina, true), ePosDirection.Auto);
    }

    public void OnClick_HelpDefence()
    {
		SoundManager.PlayButtonClick();
        reinforceOther.SetActive (false);
        ToolTip.Instance.Show(abilityIcon[2], Util.GetStatName(eStatType.Defence, true), ePosDirection.Auto);
    }

    public void OnClick_HelpMDefence()
    {
		SoundManager.PlayButtonClick();
        reinforceOther.SetActive (false);
        ToolTip.Instance.Show(abilityIcon[3], Util.GetStatName(eStatType.MagicDefence, true), ePosDirection.Auto);
    }

	public void OnClick_HideOtherButton()
	{
		reinforceOther.SetActive (false);
	}

    public bool IsShow()
    {
        return gameObject.activeSelf;
    }
}
