/*
 * Loads PvP ranking pages from the server and lists them as RankingItem rows. Show resets the view
 * and requests the remembered PvP type's current season. GetData starts coGetData, which sets up
 * the season picker and calls the RankingList API, and OnResult hands a successful reply to
 * AddItem, which builds the rows and sets the paging buttons. The requested flag lets only one
 * request run at a time and is cleared when the reply arrives.
 */
using System.Collections;
using UnityEngine;

public class Ranking : MonoBehaviour, iWWWResult
{
	public void Show()
	{
		// The in-flight flag is cleared first, so reopening the screen can always start a new
		// request.
		this.requested = false;
		this.grid.gameObject.SetActive(false);
		this.info.gameObject.SetActive(true);
		// Puts the list panel one depth step and the top menu two steps above this object's own
		// panel.
		this.panel.depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
		this.topMeu.depth = base.gameObject.GetComponent<UIPanel>().depth + 2;
		this.currentPvPType = (Server1.ePvPType)PlayerPrefs.GetInt("RankingPvPType", 0);
		Util.SetTitleFont(this.title);
		this.title.text = Locale.Text("랭킹");
		this.pvpTypeLabel.text = Util.GetPvPName(this.currentPvPType);
		this.pvpSeasonLabel.text = Locale.Text("현재 시즌");
		this.prevLabel.text = Locale.Text("이전");
		this.nextLabel.text = Locale.Text("다음");
		this.info.text = Locale.Text("랭킹 데이터가 없습니다.");
		// The PvP picker is filled once, with PvP types 0 to 3; later calls to Show reuse it.
		if (!this.selectPvP.IsInited())
		{
			this.selectPvP.Init(this, 196, true);
			for (int i = 0; i < 4; i++)
			{
				this.selectPvP.AddItem(i, Util.GetPvPName((Server1.ePvPType)i), 0);
			}
		}
		this.GetData(this.currentPvPType, Singleton<DataManager>.Instance.commonData.pvpInfo.GetCurrentSeasonCount(this.currentPvPType), 0);
	}

	private void GetData(Server1.ePvPType pvpType, int season, int page)
	{
		// Calls made while a request is pending are dropped, including type and season changes
		// through ShowRanking.
		if (this.requested)
		{
			return;
		}
		this.requested = true;
		Util.DestroyChild(this.grid.gameObject, true);
		if (this.ieGetData != null)
		{
			// Stops a setup coroutine that is still running, for instance when Show reset
			// requested mid-setup, so only the newest one calls the server.
			base.StopCoroutine(this.ieGetData);
		}
		this.ieGetData = this.coGetData(pvpType, season, page);
		base.StartCoroutine(this.ieGetData);
	}

	private IEnumerator coGetData(Server1.ePvPType pvpType, int season, int page)
	{
		this.currentPvPType = pvpType;
		this.currentPage = page;
		// The type is stored when it is requested, before any reply, so the next Show reopens on
		// it even if this request fails.
		PlayerPrefs.SetInt("RankingPvPType", (int)this.currentPvPType);
		int currentSeason = Singleton<DataManager>.Instance.commonData.pvpInfo.GetCurrentSeasonCount(pvpType);
		this.selectSeasonButton.isEnabled = false;
		this.pvpSeasonLabel.text = Locale.Text("현재 시즌");
		// Normal PvP has no season picker. Other modes list the current season plus up to five earlier
		// ones. Example: current 8 gives seasons 7, 6, 5, 4, 3; current 3 gives 2, 1.
		if (this.currentPvPType != Server1.ePvPType.Normal && currentSeason > 1)
		{
			this.selectSeasonButton.isEnabled = true;
			this.selectSeason.Init(this, 185, false);
			this.selectSeason.Clear();
			// Waits one frame after clearing the season picker before refilling it.
			yield return null;
			this.selectSeason.AddItem(0, Locale.Text("현재 시즌"), currentSeason);
			int index = 1;
			for (int i = currentSeason - 1; i >= Mathf.Clamp(currentSeason - 5, 1, 2147483647); i--)
			{
				this.selectSeason.AddItem(index, string.Format("{0} {1}", Locale.Text("시즌"), i), i);
				index++;
			}
			// Selects the requested season, so the label shows it rather than always the current
			// one.
			this.selectSeason.SetSelectValue(season);
			this.pvpSeasonLabel.text = this.selectSeason.GetSelectedText();
		}
		this.pvpTypeLabel.text = Util.GetPvPName(this.currentPvPType);
		this.prevButton.isEnabled = false;
		this.nextButton.isEnabled = false;
		Server1.RequestRankingClass requestRankingClass = new Server1.RequestRankingClass();
		requestRankingClass.userID = Singleton<DataManager>.Instance.GetUserID();
		requestRankingClass.pvpType = this.currentPvPType;
		requestRankingClass.seasonCount = season;
		requestRankingClass.page = page;
		// One more frame passes before the server call; ieGetData is cleared afterwards, so
		// GetData only stops a coroutine that has not yet reached the call.
		yield return null;
		SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.RankingList, requestRankingClass.ToJson());
		this.ieGetData = null;
		yield break;
	}

	private int GetSelectedSeason()
	{
		return 0;
	}

	private void AddItem()
	{
		// A full page of 50 rows enables Next, and a shorter page means there is no further page;
		// Prev is enabled on any page after the first.
		if (this.rankingData.rankingList.Length < 50)
		{
			this.nextButton.isEnabled = false;
		}
		else
		{
			this.nextButton.isEnabled = true;
		}
		if (this.currentPage > 0)
		{
			this.prevButton.isEnabled = true;
		}
		else
		{
			this.prevButton.isEnabled = false;
		}
		if (this.rankingData.rankingList.Length == 0)
		{
			this.grid.gameObject.SetActive(false);
			this.info.gameObject.SetActive(true);
		}
		else
		{
			this.grid.gameObject.SetActive(true);
			this.info.gameObject.SetActive(false);
			// The player's own row comes first, built from the local nickname and portrait plus
			// the server's rank numbers, which are also copied into the saved PvP info at this PvP
			// type's index.
			if (this.rankingData.myRanking != null)
			{
				Server1.RankingInfoClass rankingInfoClass = new Server1.RankingInfoClass();
				GameObject gameObject = Util.CreateGameObject(eGamePrefabType.UI, "RankingItem");
				gameObject.transform.SetParent(this.grid.transform);
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = Vector3.zero;
				rankingInfoClass.userID = Singleton<DataManager>.Instance.GetUserID();
				rankingInfoClass.nickName = Singleton<DataManager>.Instance.userData.userSaveData.nickName;
				rankingInfoClass.portraitIndex = Singleton<DataManager>.Instance.userData.userSaveData.portraitIndex;
				rankingInfoClass.pvpType = this.currentPvPType;
				rankingInfoClass.rankGrade = this.rankingData.myRanking.rankGrade;
				rankingInfoClass.ranking = this.rankingData.myRanking.ranking;
				rankingInfoClass.rating = this.rankingData.myRanking.rating;
				Singleton<DataManager>.Instance.userData.userSaveData.myPvPInfo.grade[(int)this.currentPvPType] = this.rankingData.myRanking.rankGrade;
				Singleton<DataManager>.Instance.userData.userSaveData.myPvPInfo.rating[(int)this.currentPvPType] = this.rankingData.myRanking.rating;
				Singleton<DataManager>.Instance.userData.userSaveData.myPvPInfo.ranking[(int)this.currentPvPType] = this.rankingData.myRanking.ranking;
				RankingItem component = gameObject.GetComponent<RankingItem>();
				component.Init(rankingInfoClass, true);
			}
			for (int i = 0; i < this.rankingData.rankingList.Length; i++)
			{
				Server1.RankingInfoClass rankingInfoClass2 = this.rankingData.rankingList[i];
				// Rows with the player's own ID are skipped so the player is not listed twice;
				// this happens even when the reply has no myRanking.
				if (rankingInfoClass2.userID != Singleton<DataManager>.Instance.GetUserID())
				{
					GameObject gameObject2 = Util.CreateGameObject(eGamePrefabType.UI, "RankingItem");
					gameObject2.transform.SetParent(this.grid.transform);
					gameObject2.transform.localScale = Vector3.one;
					gameObject2.transform.localPosition = Vector3.zero;
					RankingItem component2 = gameObject2.GetComponent<RankingItem>();
					component2.Init(rankingInfoClass2, false);
				}
			}
		}
		this.ResetView();
		this.requested = false;
	}

	private void ResetView()
	{
		this.grid.Reposition();
		// Moves the list back to its start position and retargets any SpringPanel there, so a
		// running spring does not drag it elsewhere.
		this.panel.transform.localPosition = new Vector3(0f, -261.4f, 0f);
		this.panel.clipOffset = new Vector2(0f, -140.4f);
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

	public void OnResult(eServerAPIType apiType, eServerResult result, object data)
	{
		if (apiType == eServerAPIType.RankingList)
		{
			// Cleared on both outcomes, so a failed request does not block the next one; on
			// failure the grid stays empty and a connection error popup is shown.
			this.requested = false;
			if (result == eServerResult.Success)
			{
				this.rankingData = (Server1.RankingDataClass)data;
				this.AddItem();
			}
			else
			{
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(Server1.eSystemPopupType.ErrorConnectToServer, string.Empty, string.Empty, string.Empty);
			}
		}
	}

	/// <summary>
	/// Loads page 0 of the given PvP type's current season.
	/// </summary>
	public void ShowRanking(Server1.ePvPType pvpType)
	{
		this.GetData(pvpType, Singleton<DataManager>.Instance.commonData.pvpInfo.GetCurrentSeasonCount(pvpType), 0);
	}

	/// <summary>
	/// Keeps the current PvP type and loads page 0 of the given season.
	/// </summary>
	public void ShowRanking(int season)
	{
		this.GetData(this.currentPvPType, season, 0);
	}

	public void OnClick_SelecePvPType()
	{
		SoundManager.PlayButtonClick();
		this.selectSeason.Hide();
		this.selectPvP.Show();
	}

	public void OnClick_SelecePvPSeason()
	{
		SoundManager.PlayButtonClick();
		this.selectPvP.Hide();
		this.selectSeason.Show();
	}

	public void OnClick_Prev()
	{
		SoundManager.PlayButtonClick();
	}

	public void OnClick_Next()
	{
		SoundManager.PlayButtonClick();
	}

	public UIPanel panel;

	public UIGrid grid;

	public UILabel title;

	public UILabel pvpTypeLabel;

	public UILabel pvpSeasonLabel;

	public UILabel prevLabel;

	public UILabel nextLabel;

	public UIButton prevButton;

	public UIButton nextButton;

	public SelectUI selectPvP;

	public SelectUI selectSeason;

	public UIPanel topMeu;

	public UIButton selectSeasonButton;

	public UILabel info;

	private SpringPanel springPanel;

	private const int MAX_PAGE = 10;

	private const int PAGING = 50;

	private int currentPage;

	private Server1.RankingDataClass rankingData;

	private bool requested;

	private Server1.ePvPType currentPvPType;

	private IEnumerator ieGetData;
}
