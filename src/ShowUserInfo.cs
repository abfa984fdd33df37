/*
 * Fills a player profile popup for either the local player or another player fetched from the
 * server. Show(string) resets the widgets and, for a foreign ID, requests GetUserInfo. OnResult
 * stores the reply in DataManager and calls Show(UserData), which keeps the data in a field and
 * schedules SetUserInfo 0.1 s later. SetUserInfo writes the labels, builds rune and character rows
 * under grid[0] and grid[1], fills the five PvP rows, and ends with ResetView snapping the three
 * scroll panels back. Button handlers and the message-box callback read the stored userData, so
 * they depend on Show(UserData) having run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;


public class ShowUserInfo : MonoBehaviour, iWWWResult, iMessageBox
{
	/// <summary>
	/// Three scroll panels, indexed in step with grid; ResetUI and ResetView both use indices 0 to
	/// 2.
	/// </summary>
	public UIPanel[] panel;
	/// <summary>
	/// grid[0] receives rune rows and grid[1] character rows, while ResetView also repositions
	/// grid[2], so three entries are expected.
	/// </summary>
	public UIGrid[] grid;
	public UISprite userPortrait;
	public UILabel userNickname;
	public UILabel userBattleRecord;
	public UILabel userTeamBattlePower;
	public UISprite userBadge;
	public UILabel maxClearStage;
	public UILabel dropRate;
	public UILabel emptyRuneInfo;
	/// <summary>
	/// Five rows in a fixed order (season, normal, beginner daily, expert daily, daily stage
	/// clear); ResetUI and SetUserInfo both index 0 to 4 with the same labels.
	/// </summary>
	public CurrentPvPInfo[] currentPvPInfo;

	public GameObject characterInfo;
	public CharacterInfoItem characterInfoItem;
	public GameObject dropHelp;
	public GameObject portraitChange;
	public GameObject nicknameChange;
	public UILabel title;
	public UILabel emptyRuneSlotInfo;
	
	
	/// <summary>
	/// Assigned only in Show(UserData); SetUserInfo, the badge tooltip and the message-box result
	/// all dereference it.
	/// </summary>
	private UserData userData;
    /// <summary>
    /// Lazily filled in ResetView with each panel's SpringPanel; an entry stays null if the panel
    /// has none and is looked up again on the next ResetView.
    /// </summary>
    SpringPanel[] springPanel = new SpringPanel[3];

	
	/// <summary>
	/// The local player's own ID skips the network and shows DataManager.userData directly; any
	/// other ID starts a GetUserInfo request whose reply arrives in OnResult, and the cleared UI
	/// stays on screen until then.
	/// </summary>
	public void Show(string userID)
	{
		SingletonMono_Destroyable<GameManager>.Instance.SetPause(true);
		
		Util.SetTitleFont(title);
		title.text = Locale.Text("유저 정보");
		
		Util.SetTitleFont(emptyRuneSlotInfo);
		emptyRuneSlotInfo.text = Locale.Text("장착된 룬이 없습니다.");
		
		// Clearing before the request means a slow or failed reply never leaves the previously
		// viewed user's details on screen.
		ResetUI();
		
		if (Singleton<DataManager>.Instance.GetUserID() == userID)
		{
			Show(Singleton<DataManager>.Instance.userData);
		}
		else 
		{
			RequestUserIDClass request = new RequestUserIDClass();
			request.userID = userID;
			
			SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.GetUserInfo, request.ToJson());
		}
	}
	
	public void Show(UserData userData)
	{
		this.userData = userData;
	
		Util.SetTitleFont(title);
		title.text = Locale.Text("유저 정보");
		
		Util.SetTitleFont(emptyRuneSlotInfo);
		emptyRuneSlotInfo.text = Locale.Text("장착된 룬이 없습니다.");
				
		// Reference comparison: only the exact object held by DataManager counts as the local
		// player. For that player only portraitChange is activated and nicknameChange keeps
		// whatever state it had.
		if (Singleton<DataManager>.Instance.userData == userData)
		{
			portraitChange.SetActive(true);
		}
		else
		{
			portraitChange.SetActive(false);
			nicknameChange.SetActive(false);
		}
		
		ResetUI();
		// Invoke looks the method up by name, so renaming SetUserInfo would silently stop the
		// fill.
		Invoke("SetUserInfo", 0.1f);
	}
	
	void ResetUI()
	{
		userPortrait.spriteName = string.Empty;
		userNickname.text = string.Empty;
		userBattleRecord.text = string.Empty;
		userTeamBattlePower.text = string.Empty;
		maxClearStage.text = string.Empty;
		dropRate.text = string.Empty;
		emptyRuneInfo.gameObject.SetActive(true);
				
		characterInfo.SetActive(false);

		// Placeholder values until SetUserInfo overwrites them: grade Bronze2, rating 1000 (0 for
		// daily stage clear) and ranking 9999, matching the argument order used there.
		currentPvPInfo[0].Init(eRankGrade.Bronze2, Locale.Text("시즌 PvP"), 1000, 9999);
		currentPvPInfo[1].Init(eRankGrade.Bronze2, Locale.Text("일반 PvP"), 1000, 9999);
		currentPvPInfo[2].Init(eRankGrade.Bronze2, Locale.Text("초보자 일일 PvP"), 1000, 9999);
		currentPvPInfo[3].Init(eRankGrade.Bronze2, Locale.Text("숙련자 일일 PvP"), 1000, 9999);
		currentPvPInfo[4].Init(eRankGrade.Bronze2, Locale.Text("일일 스테이지 클리어"), 0, 9999);

		
		// Only the rune and character rows are destroyed; grid[2] keeps its children.
		for (int i = 0; i < 2; i++)
		{
			Util.DestroyChild(grid[i].gameObject);
		}
		
		for (int i = 0; i < 3; i++)
		{
			// Puts the three scroll panels one depth above this panel and the character detail two
			// above, so the detail overlay draws over the lists.
			panel[i].depth = base.GetComponent<UIPanel>().depth + 1;
		}
		
		characterInfo.GetComponent<UIPanel>().depth = base.GetComponent<UIPanel>().depth + 2;
	}

	/// <summary>
	/// Reads userData throughout, so Show(UserData) must have assigned it before this runs.
	/// </summary>
	void SetUserInfo()
	{
		// User Info
		userPortrait.spriteName = userData.GetPortrait();
		userNickname.text = userData.GetNickName();
		userBattleRecord.text = userData.GetTotalBattleRecord();
		
		userTeamBattlePower.text = string.Format("{0}: {1}", Locale.Text("팀 전투력"), userData.GetTotalBattlePower().ToNumberFormat());
		maxClearStage.text = string.Format("{0}: {1}", Locale.Text("최고 클리어 스테이지"), userData.GetClearedRealMaxStageLevel().ToNumberFormat());
		// Each of the B, A and S drop percentages is rounded to one decimal, wrapped in
		// parentheses such as "(12.5%)" and coloured by its quality through BBCode.
		dropRate.text = string.Format("{0}: {1}  {2}  {3}", Locale.Text("아이템 드랍율"), Util.GetItemQualityBBCode(eItemQuality.B, string.Format("({0}%)", userData.GetItemDropQualityPercentage(eItemQuality.B).ToDecimalPointFormat(1))), Util.GetItemQualityBBCode(eItemQuality.A, string.Format("({0}%)", userData.GetItemDropQualityPercentage(eItemQuality.A).ToDecimalPointFormat(1))), Util.GetItemQualityBBCode(eItemQuality.S, string.Format("({0}%)", userData.GetItemDropQualityPercentage(eItemQuality.S).ToDecimalPointFormat(1))));		
		
		userBadge.spriteName = userData.GetBadgeIcon();
		// The button's normal sprite is set too, so it shows the new badge rather than its
		// previous sprite when the button state changes.
		userBadge.GetComponent<UIButton>().normalSprite = userBadge.spriteName;
		userBadge.MakePixelPerfect();
	
		
	
		List<ItemInfo> list = null;
		
		// Again a reference check; the local player's runes come from GetItemList(false) and any
		// other player's from GetItemList(true).
		if (Singleton<DataManager>.Instance.userData == userData)
		{
			list = userData.userRuneInventoryData.GetItemList(false);
		}
		else
		{
			list = userData.userRuneInventoryData.GetItemList(true);
		}
		
		// The empty-rune hint that ResetUI switched on is hidden only when at least one rune is
		// listed.
		if (list.Count > 0) emptyRuneInfo.gameObject.SetActive(false);
		
		for (int i = 0; i < list.Count; i++)
		{
			GameObject item = Util.CreateGameObject(eGamePrefabType.UI, "UserInfoRuneItem");
			// Each row is parented under its grid at unit scale and zero local position; the grid
			// lays the rows out later in ResetView.
			item.transform.SetParent(grid[0].transform);
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;

			UserInfoRuneItem cs = item.GetComponent<UserInfoRuneItem>();
			cs.Init(list[i]);
		}
		
		List<UserCharacterInfo> characterList = userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All);
		
		for (int i = 0; i < characterList.Count; i++)
		{
			GameObject item = Util.CreateGameObject(eGamePrefabType.UI, "UserInfoCharacterItem");
			item.transform.SetParent(grid[1].transform);
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			
			UserInfoCharacterItem cs = item.GetComponent<UserInfoCharacterItem>();
			// The row receives a reference back to this popup along with its character.
			cs.Init(characterList[i], this);
		}
		
		// Same five rows and order as the placeholders in ResetUI, now with real grade, rating and
		// ranking per PvP type and this popup passed as an extra argument.
		currentPvPInfo[0].Init(userData.userSaveData.GetRankGrade(ePvPType.Season), Locale.Text("시즌 PvP"), userData.userSaveData.GetRating(ePvPType.Season), userData.userSaveData.GetRanking(ePvPType.Season), this);
		currentPvPInfo[1].Init(userData.userSaveData.GetRankGrade(ePvPType.Normal), Locale.Text("일반 PvP"), userData.userSaveData.GetRating(ePvPType.Normal), userData.userSaveData.GetRanking(ePvPType.Normal), this);
		currentPvPInfo[2].Init(userData.userSaveData.GetRankGrade(ePvPType.BeginnerDaily), Locale.Text("초보자 일일 PvP"), userData.userSaveData.GetRating(ePvPType.BeginnerDaily), userData.userSaveData.GetRanking(ePvPType.BeginnerDaily), this);
		currentPvPInfo[3].Init(userData.userSaveData.GetRankGrade(ePvPType.ExpertDaily), Locale.Text("숙련자 일일 PvP"), userData.userSaveData.GetRating(ePvPType.ExpertDaily), userData.userSaveData.GetRanking(ePvPType.ExpertDaily), this);
		currentPvPInfo[4].Init(userData.userSaveData.GetRankGrade(ePvPType.DailyStageClear), Locale.Text("일일 스테이지 클리어"), userData.userSaveData.GetRating(ePvPType.DailyStageClear), userData.userSaveData.GetRanking(ePvPType.DailyStageClear), this);
		
		// Runs after all rows exist so Reposition lays out the new children.
		ResetView();
	}
	
	void ResetView()
	{		
		// Each grid is repositioned and its panel moved to the local origin. Panel 2 gets a clip
		// offset of (0, -206.9) and the others (0, 0). A SpringPanel, if present, has its
		// coroutines stopped and its target set to the origin, so a running spring can't pull the
		// panel away again.
		for (int i = 0; i < 3; i++)
		{
			grid[i].Reposition();
			
			if (i == 2)
			{
				panel[i].transform.localPosition = new Vector3(0, 0, 0);
				panel[i].clipOffset = new Vector2(0, -206.9f);
			}
			else
			{
				panel[i].transform.localPosition = new Vector3(0, 0, 0);
				panel[i].clipOffset = new Vector2(0, 0);
			}
			
			if (springPanel[i] == null)
			{
				springPanel[i] = panel[i].transform.GetComponent<SpringPanel>();
			}
			
			if (springPanel[i] != null)
			{
				springPanel[i].StopAllCoroutines();
				springPanel[i].target = panel[i].transform.localPosition;
			}

		}		
	}

	#region Interface

	/// <summary>
	/// Only GetUserInfo replies are handled. On success the data is cast to SaveDataClass,
	/// DataManager turns it into otherUserData, and that object is shown. On failure a connection
	/// error popup appears and the popup keeps its reset placeholders.
	/// </summary>
	public void OnResult(eServerAPIType apiType, eServerResult result, object data)
	{
		if (apiType == eServerAPIType.GetUserInfo)
		{
			if (result == eServerResult.Success)
			{
				SaveDataClass user = (SaveDataClass)data;
				
				Singleton<DataManager>.Instance.SetOtherUserData(user);
				
				Show(Singleton<DataManager>.Instance.otherUserData);
			}
			else
			{
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(eSystemPopupType.ErrorConnectToServer);
			}
		}
	}

	#endregion

	#region UI Button Event
	public void OnClick_ItemDropInfo()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleOK, Locale.Text("아이템 드랍율은 스테이지 전투에서 몬스터 처치 후 드랍되는 아이템에 적용됩니다.\r\n드랍율은 진행중인 스테이지 레벨에 따라결정되며, 룬과 유물을 통해서도 향상시킬 수 있습니다."));
	}
	
	public void OnClick_UserBadgeInfo()
	{
		SoundManager.PlayButtonClick();
		
		// Tooltip text is the badge name on the first line and a sub-tagged localized caption on
		// the second.
		string rankingInfo = string.Format("{0}\r\n[sub]{1}[/sub]", userData.GetBadgeName(), Locale.Text("시즌 PvP 최고 성적"));
	
		SingletonMono_Destroyable<ToolTip>.Instance.Show(userBadge.gameObject, rankingInfo, ePosDirection.Auto);
	}
	
	public void OnClick_UserPortraitChange()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SettingUserIcon);
	}
	
	public void OnClick_UserNicknameChange()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SettingNickname);
	}
	
	public void OnClick_CloseCharacterInfo()
	{
		SoundManager.PlayButtonClick();

		characterInfo.SetActive(false);
	}
	
	/// <summary>
	/// Activates the overlay before handing it the hero to display.
	/// </summary>
	public void ShowCharacterInfo(UserCharacterInfo hero)
	{
		characterInfo.SetActive(true);
		characterInfoItem.SetHero(hero);
	}
	
	/// <summary>
	/// Reports whether the character detail overlay is currently open.
	/// </summary>
	public bool IsShowCharacterInfo()
	{
		return characterInfo.activeSelf;
	}
	
	#endregion
	
	/// <summary>
	/// After a confirmed portrait or nickname dialog, only that one widget is refreshed from
	/// userData; cancelled dialogs and other box types change nothing.
	/// </summary>
	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		if (messageBoxType == eMessageBoxType.SettingUserIcon)
		{
			if (result == eMessageBoxResult.Confirm)
			{
				userPortrait.spriteName = userData.GetPortrait();
			}
		}
		else if (messageBoxType == eMessageBoxType.SettingNickname)
		{
			if (result == eMessageBoxResult.Confirm)
			{
				userNickname.text = userData.GetNickName();
			}
		}
	}
}
