/*
 * Shows and drives one quest row: it mirrors a QuestInfo's level, reward, timer and costs on NGUI
 * widgets, and turns button presses into silver spending, quest opening, level increases and
 * reward collection. Init must run first, because Update does nothing while no quest is assigned.
 * Update refreshes the timer every frame and the rest of the row every 60 frames, while each
 * level-up asks the singleton QuestUI to refresh every row. A tap counter and a short timer decide
 * when the extra buttons in otherButton appear, and QuestUI hides them on the other rows at that
 * moment.
 */
using UnityEngine;

public class QuestItem : MonoBehaviour, iMessageBox
{
	private void Update()
	{
		if (this.quest == null)
		{
			return;
		}
		// The extra buttons stay up for five seconds of summed frame time; DoLevelUp resets
		// sumTime, so each level-up restarts the five-second count.
		if (this.otherButton.activeSelf)
		{
			if (this.sumTime < 5f)
			{
				this.sumTime += Time.deltaTime;
			}
			else
			{
				this.sumTime = 0f;
				this.otherButton.SetActive(false);
			}
		}
		this.UpdateTime();
		// This is the rapid-tap window that DoLevelUp opens; once it runs out, the tap count is
		// cleared, so taps more than half a second apart never add up.
		if (this.checkTouchSustainTime > 0f)
		{
			this.checkTouchSustainTime -= Time.deltaTime;
		}
		else
		{
			this.touchCount = 0;
			this.checkTouchSustainTime = 0f;
		}
		// A full row refresh runs on every 60th frame, so affordability and colors follow silver
		// changes without rebuilding the labels each frame.
		if (Time.frameCount % 60 == 0)
		{
			this.UpdateInfo();
		}
	}

	public void UpdateTime()
	{
		// Closed quests keep their old bar and time text, which UpdateInfo hides anyway. A ready
		// reward pins the bar full and the timer at zero until it is collected.
		if (!this.quest.isOpen)
		{
			return;
		}
		if (this.quest.canGetReward)
		{
			this.touchHere.gameObject.SetActive(true);
			this.progressBar.fillAmount = 1f;
			this.leftTIme.text = "00:00";
		}
		else
		{
			this.progressBar.fillAmount = this.quest.GetProgress();
			this.leftTIme.text = this.quest.GetRemainTimeString();
		}
	}

	/// <summary>
	/// Button 0 buys one level on an open quest and opens a closed one, with its label and cost
	/// following suit; buttons 1 and 2 always quote the price of ten and a hundred levels.
	/// </summary>
	public void UpdateInfo()
	{
		this.level.text = string.Format("Lv {0}", ((long)this.quest.level).ToAbbFormat(true));
		this.toGetAmount.text = this.quest.GetRewardAmount(0).ToAbbFormat(true);
		if (this.quest.isOpen)
		{
			this.icon.color = Color.white;
			this.leftTIme.color = Color.white;
			this.title.color = Util.ToColor(225, 210, 162);
			this.toGetAmount.color = Util.ToColor(225, 210, 162);
			this.progressAssetIcon.color = Color.white;
			this.progressBar.gameObject.SetActive(true);
			this.progressFrame.gameObject.SetActive(true);
			this.level.gameObject.SetActive(true);
			this.buttonLabel[0].text = string.Format("+1 {0}", Locale.Text("레벨업"));
			this.buttonAmount[0].text = this.quest.GetLevlUpNeedAmount(1L).ToAbbFormat(true);
			this.button[0].isEnabled = Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(1L));
		}
		else
		{
			this.icon.color = Util.ToColor(83, 83, 83);
			this.leftTIme.color = Util.ToColor(126, 126, 126);
			this.title.color = Util.ToColor(126, 126, 126);
			this.toGetAmount.color = Util.ToColor(225, 210, 162);
			this.progressAssetIcon.color = Util.ToColor(255, 255, 255, 85);
			this.progressBar.gameObject.SetActive(false);
			this.progressFrame.gameObject.SetActive(false);
			this.level.gameObject.SetActive(false);
			this.buttonLabel[0].text = Locale.Text("퀘스트 오픈");
			this.buttonAmount[0].text = this.quest.GetQuestOpenAmount().ToAbbFormat(true);
			this.touchHere.gameObject.SetActive(false);
			// A closed quest can be opened only when QuestUI has marked this row as next and
			// silver covers the open price.
			this.button[0].isEnabled = (this.isNextQuest && Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.quest.GetQuestOpenAmount()));
		}
		this.buttonAmount[1].text = this.quest.GetLevlUpNeedAmount(10L).ToAbbFormat(true);
		this.buttonAmount[2].text = this.quest.GetLevlUpNeedAmount(100L).ToAbbFormat(true);
		// This line must stay after button[0] has been set above, because it reads that state.
		this.dragCollider.enabled = !this.button[0].isEnabled;
		this.button[1].isEnabled = Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(10L));
		this.button[2].isEnabled = Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(100L));
	}

	/// <summary>
	/// Each call within half a second of the previous one adds a tap, and a slower one resets the
	/// count to zero. With four quick taps the count goes 0, 1, 2, 3, and the fourth tap shows
	/// otherButton.
	/// </summary>
	private void DoLevelUp(int increaseLevel)
	{
		SingletonMono<NGUIEffectManager>.Instance.ShowEffect(eEffectType.LevelUpEffect, this.icon, 0.5f);
		if (this.checkTouchSustainTime > 0f)
		{
			this.touchCount++;
		}
		else
		{
			this.touchCount = 0;
		}
		if (this.touchCount >= 3)
		{
			this.otherButton.SetActive(true);
		}
		this.checkTouchSustainTime = 0.5f;
		SingletonMono_Destroyable<QuestUI>.Instance.HideOtherButton(this);
		this.sumTime = 0f;
		// Silver for increaseLevel levels is charged before IncreaseLevel runs, so the price is
		// taken at the level the buttons showed.
		Singleton<DataManager>.Instance.UpdateAsset(Server1.eAssetType.Silver, -this.quest.GetLevlUpNeedAmount((long)increaseLevel));
		this.quest.IncreaseLevel(increaseLevel);
		SingletonMono_Destroyable<QuestUI>.Instance.UpdateAll();
	}

	/// <summary>
	/// On a closed quest this pays the open price and opens it; on an open quest it buys one level.
	/// If silver falls short, it raises the not-enough-asset box with the required amount instead.
	/// </summary>
	public void OnClick_LevelUp1()
	{
		SoundManager.PlayButtonClick();
		if (!this.quest.isOpen)
		{
			if (Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.quest.GetQuestOpenAmount()))
			{
				Singleton<DataManager>.Instance.UpdateAsset(Server1.eAssetType.Silver, -this.quest.GetQuestOpenAmount());
				this.DoOpen();
			}
			else
			{
				SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, Server1.eAssetType.Silver, this.quest.GetQuestOpenAmount(), true);
			}
		}
		else if (Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(1L)))
		{
			this.DoLevelUp(1);
		}
		else
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(1L), true);
		}
	}

	private void DoOpen()
	{
		this.quest.DoOpen();
		this.UpdateInfo();
		// Opening a quest completes the tutorial mission if it is QuestOpen or ReQuestOpen.
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.QuestOpen || SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ReQuestOpen)
		{
			SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
			SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
		}
	}

	public void OnClick_LevelUp2()
	{
		SoundManager.PlayButtonClick();
		if (Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(10L)))
		{
			this.DoLevelUp(10);
		}
		else
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(10L), true);
		}
	}

	public void OnClick_LevelUp3()
	{
		SoundManager.PlayButtonClick();
		if (Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(100L)))
		{
			this.DoLevelUp(100);
		}
		else
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, Server1.eAssetType.Silver, this.quest.GetLevlUpNeedAmount(100L), true);
		}
	}

	public QuestInfo GetQuestInfo()
	{
		return this.quest;
	}

	public void OnClick_GetReward()
	{
		// No click sound plays while no reward is ready.
		if (!this.quest.canGetReward)
		{
			return;
		}
		SoundManager.PlayButtonClick();
		this.DoGet();
	}

	private void DoGet()
	{
		this.quest.DoGet();
		this.touchHere.gameObject.SetActive(false);
		this.UpdateInfo();
		this.UpdateTime();
	}

	public void OnClick_HideOtherButton()
	{
		SingletonMono_Destroyable<QuestUI>.Instance.HideOtherButton(this);
		this.HideOtherButton();
	}

	public void OnClick_HideOtherButton2()
	{
		SoundManager.PlayButtonClick();
		this.HideOtherButton();
	}

	public void HideOtherButton()
	{
		this.otherButton.SetActive(false);
	}

	/// <summary>
	/// Marks the quest automatic and at once collects any reward already waiting.
	/// </summary>
	public void SetAuto()
	{
		this.quest.isAuto = true;
		if (this.quest.canGetReward)
		{
			this.DoGet();
		}
	}

	/// <summary>
	/// Sets the main button directly, outside the silver check in UpdateInfo, until UpdateInfo runs
	/// again; disabling leaves goldIcon's color as it is.
	/// </summary>
	public void OnEnableButton(bool enable)
	{
		this.button[0].isEnabled = enable;
		if (enable)
		{
			this.goldIcon.color = Color.white;
		}
	}

	public void SetIsNextQuest(bool isNext)
	{
		this.isNextQuest = isNext;
	}

	public void SetActiveFrame(bool show)
	{
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
	}

	/// <summary>
	/// Binds the row to a quest and resets tap tracking. The icon, title and +10/+100 labels are
	/// set only here, while UpdateInfo fills the rest. The bar starts empty until UpdateTime runs
	/// on the next frame.
	/// </summary>
	public void Init(QuestInfo quest)
	{
		this.quest = quest;
		this.touchCount = 0;
		this.checkTouchSustainTime = 0f;
		this.icon.spriteName = quest.icon;
		this.touchHere.text = Locale.Text("터치 하세요");
		this.title.text = quest.title;
		this.buttonLabel[1].text = string.Format("+10 {0}", Locale.Text("레벨업"));
		this.buttonLabel[2].text = string.Format("+100 {0}", Locale.Text("레벨업"));
		this.leftTIme.text = quest.GetRemainTimeString();
		this.progressBar.fillAmount = 0f;
		this.touchHere.gameObject.SetActive(quest.canGetReward);
		this.UpdateInfo();
	}

	public UISprite icon;

	public UILabel touchHere;

	public UILabel level;

	public UILabel title;

	public UILabel toGetAmount;

	public UISprite progressBar;

	public UILabel leftTIme;

	public UILabel[] buttonLabel;

	public UILabel[] buttonAmount;

	public UIButton[] button;

	public GameObject otherButton;

	public UISprite progressAssetIcon;

	public UISprite progressFrame;

	public UISprite goldIcon;

	public BoxCollider dragCollider;

	public UISprite activeFrame;

	private QuestInfo quest;

	private float sumTime;

	private float checkTouchSustainTime;

	private int touchCount;

	/// <summary>
	/// QuestUI sets this flag; UpdateInfo uses it to allow opening a closed quest.
	/// </summary>
	private bool isNextQuest;
}
