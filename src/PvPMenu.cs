/*
 * Builds the PvP menu: one PvPItem row for each PvP mode, with rank text, help and an opponent
 * search. PvPUI calls PvPMenu.BattleUpdate, which refreshes the player's PvP info from the server
 * about every 30 seconds and lets each row refresh its label every 60th frame. A search spends one
 * PvP ticket only after the server finds an opponent. While a request is pending, every row's
 * search button is disabled through PvPUI's menu.
 */
using UnityEngine;

public class PvPItem : MonoBehaviour, iWWWResult, iMessageBox
{
	public UISprite icon;
	public UILabel title;
	public UILabel myRankLabel;
	public UILabel buttonLabel;
	public GameObject button;
	public UIButton searchButton;
	
	private Server1.ePvPType pvpType;
	string myCurrentRanking;
	
	/// <summary>
	/// BattleUpdate does nothing until Init has set this.
	/// </summary>
	private bool inited = false;
	
	public void Init(Server1.ePvPType pvpType)
	{
		this.pvpType = pvpType;
		buttonLabel.text = Locale.Text("PvP 검색");
		title.text = Util.GetPvPName(pvpType);

		// The DailyStageClear row has no search button.
		if (pvpType == Server1.ePvPType.DailyStageClear)
		{
			button.SetActive(false);
		}
		else
		{
			button.SetActive(true);
		}

		inited = true;
		UpdateInfo();
	}

	/// <summary>
	/// Refreshes the rank label only on every 60th frame, once both this row and GameManager are
	/// initialized.
	/// </summary>
	public void BattleUpdate()
	{
		if (!inited)
		{
			return;
		}
		if (!GameManager.inited)
		{
			return;
		}
		if ((Time.frameCount % 60) != 0)
		{
			return;
		}

		UpdateInfo();
	}

	void UpdateInfo()
	{	
		int rank = Singleton<DataManager>.Instance.userData.userSaveData.GetRanking(pvpType);
		// A rank of 9999 shows a fixed localized label instead of a number.
		if (rank == 9999)
		{
			myCurrentRanking = string.Format("{0}: {1}", Locale.Text("현재 내 순위"), Locale.Text("미참여"));
		}
		else
		{
			myCurrentRanking = string.Format("{0}: {1}{2}", Locale.Text("현재 내 순위"), rank, Util.GetRankInfoName(rank));
		}

		// Type 0 shows only the rank. Every other type adds the remaining time from
		// commonData.pvpInfo.
		if ((int)pvpType == 0)
		{
			myRankLabel.text = myCurrentRanking;
		}
		else
		{
			myRankLabel.text = string.Format("{0}, {1}: {2}", myCurrentRanking, 
			                                 Locale.Text("남은 시간"), Singleton<DataManager>.Instance.commonData.pvpInfo.GetRemainTime(pvpType));
		}
	}

	public void OnClick_Help()
	{
		SoundManager.PlayButtonClick();
		
		string content = string.Empty;
		// A type without a case shows an empty message.
		switch (pvpType)
		{
		case Server1.ePvPType.Normal:
			content = string.Format(Locale.Text("일반 PvP 모드로 참여 제한이 없으며, 승리 시 {0}{1}를 획득 할 수 있습니다."),
			                        50, Util.GetAssetString(Server1.eAssetType.Gold));
			break;
		case Server1.ePvPType.Season:
			content = Locale.Text("시즌 PvP 모드로 참여 제한이 없으며, 7일간의 시즌 종료 후 순위에 따른 보상이 메일로 자동 지급됩니다.");
			break;
		case Server1.ePvPType.BeginnerDaily:
			content = Locale.Text("초보자 PvP 모드로 최대 클리어 스테이지 기록이 500 스테이지 미만자만 참여가능하며, 24시간 동안 진행됩니다. 순위에 따른 보상은 메일로 자동 지급됩니다.");
			break;
		case Server1.ePvPType.ExpertDaily:
			content = Locale.Text("숙련자 PvP 모드로 최대 클리어 스테이지 기록이 500 스테이지 이상자만 참여가능하며, 24시간 동안 진행됩니다. 순위에 따른 보상은 메일로 자동 지급됩니다.");
			break;
		case Server1.ePvPType.DailyStageClear:
			content = Locale.Text("스테이지 클리어 랭킹 모드로 24시간 동안 진행되고 새로 클리어한 스테이지 횟수에 따라 순위가 정해지며 보상은 메일로 자동 지급됩니다.");
			break;
		}
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleOK, content);
	}
	
	public void OnClick_SearchPvP()
	{
		SoundManager.PlayButtonClick();
		
		// A nickname must be set first; otherwise the user-info box opens, and its confirm is
		// handled in the message-box OnResult.
		if (Singleton<DataManager>.Instance.userData.IsSettingNickname())
		{
			if (Singleton<DataManager>.Instance.IsEnoughAsset(Server1.eAssetType.PvPTicket, 1))
			{
				// Every search button in the menu is disabled while the request is pending. The
				// ticket is only checked here; it is deducted in OnResult.
				SingletonMono_Destroyable<PvPUI>.Instance.pvp.SetButtonEnable(false);
				Server1.RequestSearchPvPClass searchClass = new Server1.RequestSearchPvPClass();
				searchClass.userID = Singleton<DataManager>.Instance.GetUserID();
				searchClass.pvpType = pvpType;
				SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.SearchPvP, searchClass.ToJson());
			}
			else
			{
				SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm,
					Server1.eAssetType.PvPTicket, 1, true);
			}
		}
		else
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SettingUserInfo);
		}
	}

	/// <summary>
	/// On success the opponent is stored, one ticket is taken, PvP starts and the data is
	/// force-saved. Any other result shows the no-opponent message and enables the buttons again.
	/// </summary>
	public void OnResult(eServerAPIType apiType, eServerResult result, object data)
	{
		if (apiType == eServerAPIType.SearchPvP)
		{
			if (result == eServerResult.Success)
			{
				Server1.SearchPvPResultClass searchResult = (Server1.SearchPvPResultClass)data;
				Singleton<DataManager>.Instance.SetOtherUserData(searchResult.opponent);
				Singleton<DataManager>.Instance.UpdateAsset(Server1.eAssetType.PvPTicket, -1);
				SingletonMono_Destroyable<GameManager>.Instance.StartPvP(pvpType, searchResult);
				Singleton<DataManager>.Instance.ForceSaveData();
			}
			else
			{
				SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleOK,
					Locale.Text("내 점수가 너무 높거나 낮아 적당한 PvP 상대를 찾지 못했습니다."));
				SingletonMono_Destroyable<PvPUI>.Instance.pvp.SetButtonEnable(true);
			}
		}
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		if ((messageBoxType == eMessageBoxType.SettingUserInfo) && (result == eMessageBoxResult.Confirm))
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("PvP 참여가 가능합니다."),string.Empty);
		}
	}

	public void SetButtonEnable(bool enable)
	{
		searchButton.isEnabled = enable;
	}
}


/// <summary>
/// Slot 0 is hidden and never initialized, so its BattleUpdate stops at the inited check. Slots 1
/// to 4 each get a mode, so the array needs at least five entries.
/// </summary>
public class PvPMenu : MonoBehaviour
{
	public PvPItem[] pvpItem;
	public UIGrid grid;
	public UIPanel panel;
	private SpringPanel springPanel;
	//백그라운드 갱신 시간
	private float sumTime;
	
	public void Init()
	{
		pvpItem[0].gameObject.SetActive(false);
		pvpItem[1].Init(Server1.ePvPType.Normal);
		pvpItem[2].Init(Server1.ePvPType.Season);
		pvpItem[3].Init(Server1.ePvPType.BeginnerDaily);
		pvpItem[4].Init(Server1.ePvPType.ExpertDaily);
		grid.Reposition();
		
		
	}

	/// <summary>
	/// Runs only while the menu is active. sumTime grows by GameManager's delta until it reaches
	/// 30, and the next call resets it and requests the player's PvP info. With 1 s steps the
	/// request is sent on the 31st call.
	/// </summary>
	public void BattleUpdate()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		
		if (sumTime < 30f)
		{
			sumTime += SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime();
		}
		else
		{
			sumTime = 0f;
			//자신의 점수 검색요청
			Singleton<DataManager>.Instance.userData.userSaveData.UpdateMyPvPInfo();
		}		

		for (int i = 0; i < pvpItem.Length; ++i)
		{
			pvpItem[i].BattleUpdate();
		}
	}
	
	// PvP 검색 대기 중 버튼 클릭하지 못하도록 막음
	public void SetButtonEnable(bool enable)
	{
		for (int i = 0; i < pvpItem.Length; ++i)
		{
			pvpItem[i].SetButtonEnable(enable);
		}
	}

	/// <summary>
	/// Slot 3 is the BeginnerDaily row, so the arrow points at its search button during the
	/// BeginnerPvP mission.
	/// </summary>
	public void ShowQuestArrow()
	{
		if (gameObject.activeInHierarchy == true)
		{
			if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.BeginnerPvP)
			{
				SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.pvpItem[3].searchButton.gameObject, 300);
			}
		}
	}

	/// <summary>
	/// Puts the scroll panel back at a fixed position and clip offset. The SpringPanel is found
	/// once and cached. Its coroutines are stopped and its target is set to the new position, so it
	/// does not pull the panel back toward an old target.
	/// </summary>
	public void ResetView()
	{
		grid.Reposition();
		panel.transform.localPosition = new Vector3(0f, -192.5f, 0f);
		panel.clipOffset = new Vector2(0f, -150.6f);
		Util.SetPanelSize(panel);
		
		if (springPanel == null)
		{
			springPanel = panel.transform.GetComponent<SpringPanel>();
		}
		if (springPanel != null)
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}
}
