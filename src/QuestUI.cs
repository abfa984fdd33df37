/*
 * Runs the quest list screen and its auto-quest panel. On the first Init it clears the grid and, a
 * tenth of a second later, creates one QuestItem per saved QuestInfo, then picks
 * nextAutoQuestItem, the row the auto-quest buttons act on. Buying automation with jewels or
 * silver flags that row and moves the panel to the next row that is not automatic. Rows call back
 * through the singleton instance to refresh one another and hide one another's extra buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestUI : SingletonMono_Destroyable<QuestUI>, iMenu, iMessageBox
{
	public void Init()
	{
		this.questInfo.text = Locale.Text("퀘스트 자동 실행");
		this.assetLabel[0].text = Locale.Text("자동 퀘스트");
		this.assetLabel[1].text = Locale.Text("자동 퀘스트");
		if (!this.inited)
		{
			this.inited = true;
			Util.DestroyChild(this.grid.gameObject, true);
			// Invoke looks the method up by name, so AddQuest must keep that name, and inited
			// stops a second Init from building the rows twice. On the first run the UpdateButton
			// call below does nothing, because nextAutoQuestItem is only set once AddQuest has
			// run.
			base.Invoke("AddQuest", 0.1f);
		}
		this.UpdateButton();
	}

	public void BattleUpdate()
	{
		if (Time.frameCount % 60 != 0)
		{
			return;
		}
		this.UpdateButton();
	}

	/// <summary>
	/// Does nothing until a next auto row exists. Otherwise it enables each auto button only when
	/// its asset covers that row's price, then flags each row that directly follows an open row as
	/// a next quest.
	/// </summary>
	private void UpdateButton()
	{
		if (this.nextAutoQuestItem == null)
		{
			return;
		}
		this.assetButton[0].isEnabled = Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Jewel, this.nextAutoQuestItem.GetQuestInfo().GetAutoQuestJewelAmount());
		this.assetButton[1].isEnabled = Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.Silver, this.nextAutoQuestItem.GetQuestInfo().GetAutoQuestSilverAmount());
		bool afterOpenQuest = false;
		// Example: with rows open, open, closed, closed, rows 2 and 3 get SetIsNextQuest(true),
		// while row 4 follows a closed row and is left as it was. No row is set back to false
		// here.
		for (int i = 0; i < this.questItemList.Count; i++)
		{
			QuestItem questItem = this.questItemList[i];
			if (afterOpenQuest)
			{
				questItem.SetIsNextQuest(true);
				afterOpenQuest = false;
			}
			if (questItem.GetQuestInfo().isOpen)
			{
				afterOpenQuest = true;
			}
			else
			{
				afterOpenQuest = false;
			}
		}
	}

	/// <summary>
	/// Opens the screen with only silver in the asset bar, clears every row's extra buttons (null
	/// excludes no row), points the tutorial arrow if needed and refreshes all rows.
	/// </summary>
	public void Show(bool reload = false)
	{
		this.main.SetActive(true);
		SingletonMono_Destroyable<AssetUI>.Instance.ClearAddedAsset();
		SingletonMono_Destroyable<AssetUI>.Instance.AddAsset(new Server1.eAssetType[]
		{
			Server1.eAssetType.Silver
		});
		this.HideOtherButton(null);
		this.ShowQuestArrow();
		this.UpdateButton();
		for (int i = 0; i < this.questItemList.Count; i++)
		{
			QuestItem questItem = this.questItemList[i];
			questItem.UpdateInfo();
		}
	}

	/// <summary>
	/// Acts only while the screen is open. During the auto-quest missions the arrow points at this
	/// panel's frame, and during the open-quest missions at the first closed row. The else branch
	/// belongs only to the open-quest check, so the auto-quest case also reaches SetDeactiveFrame.
	/// </summary>
	public void ShowQuestArrow()
	{
		if (!this.main.activeSelf)
		{
			return;
		}
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.SetQuestAuto || SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ReSetQuestAuto)
		{
			SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.activeFrame.gameObject, 300);
		}
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.QuestOpen || SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ReQuestOpen)
		{
			for (int i = 0; i < this.questItemList.Count; i++)
			{
				QuestItem questItem = this.questItemList[i];
				if (!questItem.GetQuestInfo().isOpen)
				{
					SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(questItem.activeFrame.gameObject, 300);
					questItem.SetActiveFrame(true);
					break;
				}
			}
		}
		else
		{
			this.SetDeactiveFrame();
		}
	}

	public void SetDeactiveFrame()
	{
	}

	public void Hide()
	{
		this.main.SetActive(false);
	}

	/// <summary>
	/// Builds the rows in saved quest order, so questItemList follows questList index for index.
	/// </summary>
	private void AddQuest()
	{
		List<QuestInfo> questList = Singleton<DataManager>.Instance.userData.questData.questList;
		for (int i = 0; i < questList.Count; i++)
		{
			QuestInfo quest = questList[i];
			GameObject gameObject = Util.CreateGameObject(eGamePrefabType.UI, "QuestItem");
			gameObject.transform.SetParent(this.grid.transform);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.localPosition = Vector3.zero;
			QuestItem component = gameObject.GetComponent<QuestItem>();
			component.Init(quest);
			this.questItemList.Add(component);
		}
		// The auto target is the first open row that is not yet automatic. If every open row is
		// automatic, it is the first closed row instead. Example: open+auto, open, closed picks
		// the second row, and open+auto, closed picks the closed one. With no rows, or with every
		// row open and automatic, it stays null and the panel is left unfilled.
		for (int j = 0; j < this.questItemList.Count; j++)
		{
			QuestItem questItem = this.questItemList[j];
			if (this.nextAutoQuestItem == null && questItem.GetQuestInfo().isOpen && !questItem.GetQuestInfo().isAuto)
			{
				this.nextAutoQuestItem = questItem;
				break;
			}
		}
		if (this.nextAutoQuestItem == null)
		{
			for (int k = 0; k < this.questItemList.Count; k++)
			{
				QuestItem closedQuestItem = this.questItemList[k];
				if (this.nextAutoQuestItem == null && !closedQuestItem.GetQuestInfo().isOpen)
				{
					this.nextAutoQuestItem = closedQuestItem;
					break;
				}
			}
		}
		if (this.nextAutoQuestItem != null)
		{
			this.UpdateAutoQuestInfo(this.nextAutoQuestItem);
		}
		this.ResetView();
	}

	/// <summary>
	/// Returns the scroll view to its top and stops any running SpringPanel, retargeting it at the
	/// reset position so it does not pull the panel toward an older target.
	/// </summary>
	private void ResetView()
	{
		this.grid.Reposition();
		this.panel.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.panel.clipOffset = new Vector2(0f, -255.18f);
		Util.SetPanelSize(this.panel);
		if (this.springPanel == null)
		{
			this.springPanel = this.panel.transform.GetComponent<SpringPanel>();
		}
		if (this.springPanel != null)
		{
			this.springPanel.StopAllCoroutines();
			this.springPanel.target = this.panel.transform.localPosition;
		}
	}

	/// <summary>
	/// Makes the given row the only one flagged as next quest, fills the panel header and prices
	/// from its quest, then rechecks affordability.
	/// </summary>
	public void UpdateAutoQuestInfo(QuestItem autoQuestItem)
	{
		this.nextAutoQuestItem = autoQuestItem;
		for (int i = 0; i < this.questItemList.Count; i++)
		{
			QuestItem questItem = this.questItemList[i];
			if (questItem == autoQuestItem)
			{
				questItem.SetIsNextQuest(true);
			}
			else
			{
				questItem.SetIsNextQuest(false);
			}
		}
		QuestInfo questInfo = autoQuestItem.GetQuestInfo();
		this.questIcon.spriteName = questInfo.icon;
		this.questTitle.text = questInfo.title;
		this.assetAmount[0].text = questInfo.GetAutoQuestJewelAmount().ToAbbFormat(true);
		this.assetAmount[1].text = questInfo.GetAutoQuestSilverAmount().ToAbbFormat(true);
		this.UpdateButton();
	}

	/// <summary>
	/// Both handlers read nextAutoQuestItem without a null check; they rely on the asset buttons
	/// being disabled once no row is left.
	/// </summary>
	public void OnClick_AutoQuestJewel()
	{
		SoundManager.PlayButtonClick();
		this.DoSetAutoQuest(Server1.eAssetType.Jewel, this.nextAutoQuestItem.GetQuestInfo().GetAutoQuestJewelAmount());
	}

	public void OnClick_AutoQuestGold()
	{
		SoundManager.PlayButtonClick();
		this.DoSetAutoQuest(Server1.eAssetType.Silver, this.nextAutoQuestItem.GetQuestInfo().GetAutoQuestSilverAmount());
	}

	/// <summary>
	/// Only an open quest can be automated; a closed one gets a toast and nothing is spent. The
	/// asset is checked and spent before SetAuto, and a shortfall raises the not-enough-asset box
	/// instead.
	/// </summary>
	private void DoSetAutoQuest(Server1.eAssetType asset, long amount)
	{
		this.HideAllButton();
		if (this.nextAutoQuestItem.GetQuestInfo().isOpen)
		{
			if (Singleton<DataManager>.Instance.IsEnoughAsset(asset, amount))
			{
				Singleton<DataManager>.Instance.UpdateAsset(asset, -amount);
				this.nextAutoQuestItem.SetAuto();
				// GetNextAutoQuest may return a closed row; the panel then shows it, and a later
				// purchase gets the open-first toast.
				this.nextAutoQuestItem = this.GetNextAutoQuest();
				if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.SetQuestAuto || SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ReSetQuestAuto)
				{
					SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
					SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
				}
				if (this.nextAutoQuestItem == null)
				{
					this.button[0].isEnabled = false;
					this.button[1].isEnabled = false;
					this.assetButton[0].isEnabled = false;
					this.assetButton[1].isEnabled = false;
				}
				else
				{
					this.UpdateAutoQuestInfo(this.nextAutoQuestItem);
				}
			}
			else
			{
				SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, asset, amount, true);
			}
		}
		else
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("퀘스트를 먼저 오픈해주세요."), string.Empty, 0);
		}
	}

	/// <summary>
	/// Returns the first row, open or closed, whose quest is not automatic, or null when every row
	/// is automatic.
	/// </summary>
	private QuestItem GetNextAutoQuest()
	{
		for (int i = 0; i < this.questItemList.Count; i++)
		{
			QuestItem questItem = this.questItemList[i];
			if (!questItem.GetQuestInfo().isAuto)
			{
				return questItem;
			}
		}
		return null;
	}

	/// <summary>
	/// Hides the extra buttons on every row except excludeItem; passing null hides them on all
	/// rows.
	/// </summary>
	public void HideOtherButton(QuestItem excludeItem)
	{
		for (int i = 0; i < this.questItemList.Count; i++)
		{
			QuestItem questItem = this.questItemList[i];
			if (!(questItem == excludeItem))
			{
				questItem.HideOtherButton();
			}
		}
	}

	public void HideAllButton()
	{
		for (int i = 0; i < this.questItemList.Count; i++)
		{
			QuestItem questItem = this.questItemList[i];
			questItem.HideOtherButton();
		}
	}

	/// <summary>
	/// Refreshes every row and points the auto panel back at the first row, so the list must not be
	/// empty here.
	/// </summary>
	public void ResetQuest()
	{
		this.UpdateAll();
		this.UpdateAutoQuestInfo(this.questItemList[0]);
	}

	public void UpdateAll()
	{
		for (int i = 0; i < this.questItemList.Count; i++)
		{
			QuestItem questItem = this.questItemList[i];
			questItem.UpdateInfo();
		}
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
	}

	public GameObject main;

	public UIPanel panel;

	public UIGrid grid;

	public UISprite questIcon;

	public UILabel questInfo;

	public UILabel questTitle;

	public UILabel[] assetAmount;

	public UILabel[] assetLabel;

	public UIButton[] assetButton;

	public UIButton[] button;

	public UISprite activeFrame;

	private SpringPanel springPanel;

	private bool inited;

	/// <summary>
	/// The row the auto-quest buttons act on; it is null before AddQuest and once every quest is
	/// automatic.
	/// </summary>
	private QuestItem nextAutoQuestItem;

	private List<QuestItem> questItemList = new List<QuestItem>();
}
