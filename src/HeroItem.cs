/*
 * Shows one hero in a list with portrait, name and job, level, reinforce level, four stats, grade
 * stars, and three buttons that spend Silver for 1, 10 or 100 levels. It has no Unity Update, so
 * its owner has to call BattleUpdate each frame. BattleUpdate runs the timers and, every 30th
 * frame, redraws labels and stars only when level, reinforce level or grade differ from the values
 * saved at the last redraw. Selection, the detail screen and hiding other rows' extra buttons all
 * go through HeroUI.
 */
using UnityEngine;
using Server1;

public class HeroItem : MonoBehaviour
{
	public UISprite portrait;
	public UILabel reinforce;
	public UILabel level;
	public UILabel title;
	public UISprite attackIcon;
	public UILabel[] statLabel;
	public UIButton[] button;
	public UILabel[] amount;
	public UILabel[] buttonLabel;
	public GameObject otherButton;
	public GameObject selectBorder;
	public UIGrid starGrid;
	public BoxCollider dragCollider;

	public GameObject selectFrame;

    public GameObject[] abilityIcon;

	public UserCharacterInfo hero;
	private Unit unit;

	/// <summary>
	/// Seconds otherButton has been visible; ShowOtherButton resets it, and BattleUpdate hides the
	/// button once it reaches 5.
	/// </summary>
	private float sumTime = 0;
	private bool isSelected;

	/// <summary>
	/// Values saved at the last redraw; BattleUpdate compares against them to skip redraws when
	/// nothing has changed.
	/// </summary>
	private int prevLevel;
	private int prevReinforce;
	private int prevGrade;

	/// <summary>
	/// Rapid-tap window and count for level-up clicks, handled as in DoLevelUp.
	/// </summary>
	private float checkTouchSustainTime = 0;
	private int touchCount = 0;

	public void Init(UserCharacterInfo hero)
	{
		this.hero = hero;

		// Reset so that a reused row does not carry rapid taps over from its previous hero.
		touchCount = 0;
		checkTouchSustainTime = 0;

		
		portrait.spriteName = hero.GetPortrait();
		title.text = string.Format("{0} - {1}", hero.GetHeroName(), hero.GetJobName());
		
		buttonLabel[0].text = string.Format("+1 {0}", Locale.Text("레벨업"));
		buttonLabel[1].text = string.Format("+10 {0}", Locale.Text("레벨업"));
		buttonLabel[2].text = string.Format("+100 {0}", Locale.Text("레벨업"));

		attackIcon.spriteName = Util.GetAbilityWeaponIcon(hero.GetJob());
		attackIcon.GetComponent<UIButton>().normalSprite = attackIcon.spriteName;

		selectBorder.SetActive(false);
		UpdateStar();
		UpdateInfo();
	}

	public void BattleUpdate()
	{
		if (hero == null)
			return;

		if (otherButton == null)
			return;

		if (otherButton.activeSelf)
		{
			if (sumTime < 5f) {
				sumTime += Time.deltaTime;
			}
			else {
				ShowOtherButton(false);
			}

		}

		if (checkTouchSustainTime > 0f) {
			checkTouchSustainTime -= Time.deltaTime;
		} else {
			touchCount = 0;
			checkTouchSustainTime = 0f;
		}

		// The change checks run only every 30th frame; UpdateButton then runs regardless, since
		// Silver can change without the hero changing.
		if (Time.frameCount % 30 != 0)
			return;

		if (prevLevel != hero.level || prevReinforce != hero.reinforceLevel)
		{
			UpdateInfo();
		}

		if (prevGrade != hero.GetGrade())
		{
			UpdateStar();
		}

		UpdateButton();
	}

	void CreateStar()
	{
		for (int i=0; i<hero.GetGrade(); i++)
		{
			GameObject obj = Util.CreateGameObject(eGamePrefabType.UI, "StarItem");
			obj.transform.SetParent(starGrid.transform);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = Vector3.zero;
		}


		starGrid.Reposition();
	}

	public void UpdateInfo()
	{
		prevLevel = hero.level;
		prevReinforce = hero.reinforceLevel;

		if (hero.reinforceLevel == 0)
		{
			reinforce.text = string.Empty;
		}
		else
		{
			reinforce.text = string.Format("+{0}", hero.reinforceLevel.ToAbbFormat());
		}

		level.text = string.Format("Lv.{0}", hero.level.ToAbbFormat());

		// Casting 0 to 3 to eStatType relies on the first four enum values matching the order of
		// statLabel.
		for (int i=0; i<4; i++)
		{
			statLabel[i].text = hero.GetTotalStatLongValue((eStatType) i).ToAbbFormat();
		}
	}

	void UpdateButton()
	{
		long requireNum1 = hero.GetAmountForLevelUp(1);
		long requireNum2 = hero.GetAmountForLevelUp(10);
		long requireNum3 = hero.GetAmountForLevelUp(100);

		amount[0].text = requireNum1.ToAbbFormat();
		amount[1].text = requireNum2.ToAbbFormat();
		amount[2].text = requireNum3.ToAbbFormat();

		// A button is enabled only when Silver covers its cost and the cost is not long.MaxValue,
		// which is always treated as unavailable.
		if (DataManager.Instance.GetAssetAmount(eAssetType.Silver) < requireNum1)
		{
			button[0].isEnabled = false;
		}
		else
		{
			if (requireNum1 == long.MaxValue)
				button[0].isEnabled = false;
			else
				button[0].isEnabled = true;
		}
		// The drag collider is on exactly when the +1 button is disabled.
		dragCollider.enabled = !button[0].isEnabled;

		if (DataManager.Instance.GetAssetAmount(eAssetType.Silver) < requireNum2)
		{
			button[1].isEnabled = false;
		}
		else
		{
			if (requireNum2 == long.MaxValue)
				button[1].isEnabled = false;
			else
				button[1].isEnabled = true;
		}

		if (DataManager.Instance.GetAssetAmount(eAssetType.Silver) < requireNum3)
		{
			button[2].isEnabled = false;
		}
		else
		{
			if (requireNum3 == long.MaxValue)
				button[2].isEnabled = false;
			else
				button[2].isEnabled = true;
		}
	}

	void UpdateStar()
	{
		prevGrade = hero.GetGrade();
		Util.DestroyChild(starGrid.gameObject);
		// Stars come back 0.1 s later through Invoke.
		Invoke("CreateStar", 0.1f);
	}

	public void OnClick_Button1()
	{
		SoundManager.PlayButtonClick();
		DoLevelUp(1);
	}

	public void OnClick_Button2()
	{
		SoundManager.PlayButtonClick();
		DoLevelUp(10);
	}

	public void OnClick_Button3()
	{
		SoundManager.PlayButtonClick();
		DoLevelUp(100);
	}

	private void DoLevelUp(int increaseLevel)
	{

		// With taps under 0.5 s apart, the first tap leaves touchCount at 0 and the next three
		// raise it to 1, 2 and 3, so the fourth rapid level-up shows otherButton. The count moves
		// even when a level-up fails for lack of Silver.
		if (checkTouchSustainTime > 0)
        {
            touchCount++;
        }
        else
        {
            touchCount = 0;
        }

		checkTouchSustainTime = 0.5f;

		// Read before hero.DoLevelUp, so the price comes from the hero's state before the levels
		// are added.
		long levelUpGold = hero.GetAmountForLevelUp(increaseLevel);

		if (DataManager.Instance.IsEnoughAsset(eAssetType.Silver, levelUpGold) == false)
		{
			// Not affording N also disables the larger buttons.
			if (increaseLevel == 1)
			{
				button[0].isEnabled = false;
				button[1].isEnabled = false;
				button[2].isEnabled = false;
			}
			else if (increaseLevel == 10)
			{
				button[1].isEnabled = false;
				button[2].isEnabled = false;
			}
			else
				button[2].isEnabled = false;

			return;
		}

		if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroLevelUp ||
		    MissionManager.Instance.GetCurrentMissionID() == eMissionID.ReHeroLevelUp)
			{
				SelectArrow.Instance.DoHide();
				MissionManager.Instance.SetCompleteCurrentMission(true);
			}

		NGUIEffectManager.Instance.ShowEffect(eEffectType.LevelUpEffect, portrait, 0.5f);
		HeroUI.Instance.UpdateAll();
		DataManager.Instance.UpdateAsset(eAssetType.Silver, -levelUpGold);
		
		hero.DoLevelUp(increaseLevel);
		UpdateInfo();

		HeroUI.Instance.HideOtherButton(this);

		if (touchCount >= 3)
        {
        	ShowOtherButton(true);
        }
	}

	public void OnClick_Item()
	{
		SoundManager.PlayButtonClick();

		// A click on an already selected row opens the detail screen; either way, the row is
		// passed to HeroUI.SetSelect.
		if (isSelected)
		{
			HeroUI.Instance.ShowHeroInfo(hero);
		}

		HeroUI.Instance.SetSelect(this, false);
	}

	public void OnClick_HideOtherButton()
	{
		SoundManager.PlayButtonClick();
		ShowOtherButton(false);
	}


	public bool IsSelected()
	{
		return isSelected;
	}

	public void SetSelect(bool select)
	{
		// Any change of selection also hides otherButton.
		ShowOtherButton(false);
		isSelected = select;

		// The hero's unit on the field, if there is one, mirrors the selection.
		Unit myHero = UnitManager.Instance.GetHero(hero);

		if (myHero != null)
		{
			myHero.ShowSelected(select);
		}

		selectBorder.SetActive(select);
	}

	public void ShowOtherButton(bool show)
	{
		// Showing or hiding restarts the 5 s auto-hide timer.
		sumTime = 0f;
		otherButton.SetActive(show);
	}

	public void OnClick_MoreInfo()
	{
		SoundManager.PlayButtonClick();
		HeroUI.Instance.ShowHeroInfo(hero);
	}

    public void OnClick_HelpAttack()
    {
		SoundManager.PlayButtonClick();
        ToolTip.Instance.Show(abilityIcon[0], Util.GetStatName(eStatType.Attack, true), ePosDirection.Auto);
    }

    public void OnClick_HelpStamina()
    {
		SoundManager.PlayButtonClick();
        ToolTip.Instance.Show(abilityIcon[1], Util.GetStatName(eStatType.Stamina, true), ePosDirection.Auto);
    }

    public void OnClick_HelpDefence()
    {
		SoundManager.PlayButtonClick();
        ToolTip.Instance.Show(abilityIcon[2], Util.GetStatName(eStatType.Defence, true), ePosDirection.Auto);
    }

    public void OnClick_HelpMDefence()
    {
		SoundManager.PlayButtonClick();
        ToolTip.Instance.Show(abilityIcon[3], Util.GetStatName(eStatType.MagicDefence, true), ePosDirection.Auto);
    }
}
