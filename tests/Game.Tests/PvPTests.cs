/*
 * Drives the PvP screens end to end through Play. A second player is created on a shared server,
 * given a nickname, saved and disposed, so that player A's search finds that saved team as its
 * opponent. SetNickname, WithOpponent and SearchAsA build on each other in that order. Each test
 * that uses WithOpponent stops the shared server in a finally block, because Play stops only
 * servers it created itself. The other tests use a private server with no other player to check
 * refusals, empty lists, the reward table and the ticket refill.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Server1;
using Xunit;

public class PvPTests
{
	/// <summary>The first search without a nickname opens the nickname box; the nickname is typed, confirmed and saved.</summary>
	static void SetNickname(Play p, string name)
	{
		// Opening the PvP menu and its second tab reaches the search button; with no nickname yet,
		// the search opens the nickname box instead of a match.
		p.Do("tap MainMenu.OnClick_PvP");
		p.Do("tap PvPUI.OnClick_Tab2");
		p.Do("tap PvPItem#0.OnClick_SearchPvP");
		// The name is written straight into the box's input field before confirming, so no typing
		// is simulated.
		p.Get<SettingUserInfo>().nickname.text = name;
		p.Do("tap SettingUserInfo.OnClick_Ok");
		// Waits for the save so the nickname reaches the server before the Play is disposed or
		// starts a search.
		p.RunUntil(() => DataManager.Instance.userData.IsFinishedSave(), 20);
	}

	/// <summary>Player B on the server: nickname set and saved, then gone.</summary>
	static GameServer WithOpponent()
	{
		GameServer server = Play.NewServer();
		using Play b = new Play("B", server);
		b.StartGame();
		SetNickname(b, "Bobby");
		return server;
	}

	/// <summary>Player A with a nickname and one ticket searches normal PvP against B.</summary>
	static Play SearchAsA(GameServer server, int heroLevel = 1)
	{
		Play a = new Play("A", server);
		a.StartGame();
		SetNickname(a, "Alice");
		// Each allocated hero gets heroLevel - 1 level-ups, so with heroLevel 60 each one reaches
		// 60, and the default of 1 adds none.
		foreach (UserCharacterInfo hero in DataManager.Instance.userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All))
			hero.DoLevelUp(heroLevel - 1);
		// Adds the difference so that exactly one ticket is left: with 3 held, 1 - 3 = -2 is
		// added, leaving 1.
		DataManager.Instance.UpdateAsset(eAssetType.PvPTicket, 1 - (int)DataManager.Instance.GetAssetAmount(eAssetType.PvPTicket));
		a.Do("tap PvPItem#0.OnClick_SearchPvP");
		// The match has begun once the game type is PvP and at least one enemy unit is alive.
		a.RunUntil(() => GameManager.Instance.GetCurrentGameType() == eGameType.PvP && UnitManager.Instance.GetAliveUnitCount(eUnitTeam.Enemy) > 0, 20);
		return a;
	}

	[Fact]
	public void SearchFightsTheOpponentsHeroesAndReportsTheWin()
	{
		GameServer server = WithOpponent();
		try
		{
			using Play a = SearchAsA(server, 60);
			// The search spent the one ticket that SearchAsA left.
			Assert.Equal(0, DataManager.Instance.GetAssetAmount(eAssetType.PvPTicket));
			Assert.Contains("nickname: Bobby", a.Do("show PvPInfoUI"));
			PvPInfoUI info = a.Get<PvPInfoUI>();
			// With heroes at level 60 this test expects a win, and it allows up to 40 s of game
			// time for the result panel.
			a.RunUntil(() => info.result.activeSelf, 40);
			Assert.True(info.normalWin.activeSelf);
			Assert.False(info.lose.activeSelf);
			// Rating and ranking are checked only after the win count arrives, so the server's
			// reply has already been applied.
			a.RunUntil(() => DataManager.Instance.userData.userSaveData.myPvPInfo.totalBattleWin == 1, 20);
			Assert.Equal(1005, DataManager.Instance.userData.userSaveData.myPvPInfo.rating[(int)ePvPType.Normal]);
			Assert.Equal(1, DataManager.Instance.userData.userSaveData.myPvPInfo.ranking[(int)ePvPType.Normal]);
			a.Do("tap PvPInfoUI.OnClick_Confirm");
			// Confirming the result leaves PvP and returns the game to the stage.
			a.RunUntil(() => GameManager.Instance.GetCurrentGameType() == eGameType.Stage, 20);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void GivingUpIsALossThatTheBattleLogShows()
	{
		GameServer server = WithOpponent();
		try
		{
			using Play a = SearchAsA(server);
			// Closing the battle view asks whether to give up, and confirming counts as a loss at
			// once, since the lose panel is checked without running any game time.
			a.Do("tap DPSUI.OnClick_Close");
			Assert.Contains("전투를 포기하고 나갈까요?", a.Do("show SimpleConfirm"));
			a.Do("tap MessageBoxManager.OnClick_Confirm");
			PvPInfoUI info = a.Get<PvPInfoUI>();
			Assert.True(info.lose.activeSelf);
			a.RunUntil(() => DataManager.Instance.userData.userSaveData.myPvPInfo.totalBattleLose == 1, 20);
			// A rating of 997 fits the -3 that the battle log shows below, counted from 1000.
			Assert.Equal(997, DataManager.Instance.userData.userSaveData.myPvPInfo.rating[(int)ePvPType.Normal]);
			a.Do("tap PvPInfoUI.OnClick_Confirm");
			// Lets the return to the menu finish before the battle log is opened.
			a.Host.Run(2);

			a.Do("tap PvPUI.OnClick_BattleLog");
			a.RunUntil(() => a.Get<BattleLog>().GetComponentsInChildren<BattleLogItem>().Length == 1, 20);
			string log = a.Do("show BattleLog");
			Assert.Contains("nickname: Bobby", log);
			Assert.Contains("result: 패배", log);
			Assert.Contains("rating: -3", log);
			// The log entry is dated with today's local date.
			Assert.Contains("일반 PvP(" + DateTime.Now.ToString("yyyy-MM-dd"), log);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void RankingListsThePlayersByRatingWithTheOwnRowFirst()
	{
		GameServer server = WithOpponent();
		try
		{
			using Play a = SearchAsA(server);
			a.Do("tap DPSUI.OnClick_Close");
			a.Do("tap MessageBoxManager.OnClick_Confirm");
			a.Do("tap PvPInfoUI.OnClick_Confirm");
			a.Host.Run(2);

			a.Do("tap PvPUI.OnClick_PvPRanking");
			a.RunUntil(() => a.Get<Ranking>().GetComponentsInChildren<RankingItem>().Length == 2, 20);
			RankingItem[] rows = a.Get<Ranking>().GetComponentsInChildren<RankingItem>();
			// A's own row comes first even though its rank is 2. Bobby at 1005 shows that the
			// opponent's rating rose when A gave up.
			Assert.Equal(new[] { "2 Alice 997", "1 Bobby 1005" }, rows.Select(r => $"{r.rank.text} {r.nickname.text} {r.rating.text}"));
			Assert.Contains("pvpTypeLabel: 일반 PvP", a.Do("show Ranking"));
			a.Do("tap RankingItem#1.OnClick_Item");
			a.RunUntil(() => a.Get<ShowUserInfo>().userNickname.text == "Bobby", 20);
			a.Do("tap MessageBoxManager.OnClick_Close");

			// Switches to the second PvP type, where neither player has fought. Both stay at 1000,
			// and A, listed first, holds rank 1.
			a.Do("tap Ranking.OnClick_SelecePvPType");
			a.Do("tap SelectUIItem#1.OnClick_Item");
			a.RunUntil(() => a.Get<Ranking>().GetComponentsInChildren<RankingItem>().Length == 2, 20);
			rows = a.Get<Ranking>().GetComponentsInChildren<RankingItem>();
			Assert.Equal(new[] { "1 Alice 1000", "2 Bobby 1000" }, rows.Select(r => $"{r.rank.text} {r.nickname.text} {r.rating.text}"));
			Assert.Contains("pvpTypeLabel: 시즌 PvP", a.Do("show Ranking"));
			// The season chooser's second entry is the previous season, one below the current
			// season count, and it has no rankings.
			a.Do("tap Ranking.OnClick_SelecePvPSeason");
			a.Do("tap SelectUIItem#1.OnClick_Item");
			a.Host.Run(5);
			int last = DataManager.Instance.commonData.pvpInfo.GetCurrentSeasonCount(ePvPType.Season) - 1;
			Assert.Contains("pvpSeasonLabel: 시즌 " + last, a.Do("show Ranking"));
			Assert.Contains("info: 랭킹 데이터가 없습니다.", a.Do("show Ranking"));
			Assert.Empty(a.Get<Ranking>().GetComponentsInChildren<RankingItem>());
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void RewardTableShowsTheTiersOfTheChosenType()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_PvP");
		p.Do("tap PvPUI.OnClick_PvPReward");
		p.Host.Run(0.5f);
		PvPRewardItem[] rows = p.Get<PvPReward>().GetComponentsInChildren<PvPRewardItem>();
		// The reward table opens on the season type with six tiers.
		Assert.Equal(6, rows.Length);
		Assert.Equal("보석 500개", rows[0].title[0].text);
		Assert.Contains("currentPvPReward: 시즌 PvP", p.Do("show PvPReward"));

		p.Do("tap PvPReward.OnClick_SelectPvP");
		// Choosing the second type replaces the rows with that type's six tiers.
		p.Do("tap SelectUIItem#1.OnClick_Item");
		p.Host.Run(0.5f);
		rows = p.Get<PvPReward>().GetComponentsInChildren<PvPRewardItem>();
		Assert.Equal(6, rows.Length);
		Assert.Equal("보석 125개", rows[0].title[0].text);
		Assert.Contains("currentPvPReward: 일일 초보자 PvP", p.Do("show PvPReward"));
	}

	[Fact]
	public void NoNicknameTicketOrOpponentAndEmptyListsAreAnswered()
	{
		using Play p = new Play("A");
		p.StartGame();
		p.Do("tap MainMenu.OnClick_PvP");
		p.Do("tap PvPUI.OnClick_PvPRanking");
		p.Host.Run(5);
		// On a private server with no fights yet, the ranking and the battle log each show their
		// no-data message rather than a system popup.
		Assert.Contains("info: 랭킹 데이터가 없습니다.", p.Do("show Ranking"));
		p.Do("tap MessageBoxManager.OnClick_Close");
		p.Do("tap PvPUI.OnClick_BattleLog");
		p.Host.Run(5);
		Assert.Contains("info: PvP 전투 로그가 없습니다.", p.Do("show BattleLog"));
		Assert.False(SystemPopupManager.isShow);
		p.Do("tap MessageBoxManager.OnClick_Close");

		SetNickname(p, "Alice");
		Assert.Contains("PvP 참여가 가능합니다.", p.Do("show Toast"));
		// Subtracts the whole balance, leaving zero tickets, so the search is refused for a
		// missing asset.
		DataManager.Instance.UpdateAsset(eAssetType.PvPTicket, -(int)DataManager.Instance.GetAssetAmount(eAssetType.PvPTicket));
		p.Do("tap PvPItem#0.OnClick_SearchPvP");
		Assert.Equal(eMessageBoxType.NotEnoughAssetConfirm, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		p.Do("tap MessageBoxManager.OnClick_Close");

		DataManager.Instance.UpdateAsset(eAssetType.PvPTicket, 1);
		p.Do("tap PvPItem#0.OnClick_SearchPvP");
		// With no other player on this server no opponent is found. The ticket is kept, the search
		// button is enabled again and the game stays on the stage.
		p.RunUntil(() => MessageBoxManager.Instance.IsActiveMessageBox(), 20);
		Assert.Contains("내 점수가 너무 높거나 낮아 적당한 PvP 상대를 찾지 못했습니다.", p.Do("show SimpleOK"));
		Assert.Equal(1, DataManager.Instance.GetAssetAmount(eAssetType.PvPTicket));
		Assert.True(p.Get<PvPItem>().searchButton.isEnabled);
		Assert.Equal(eGameType.Stage, GameManager.Instance.GetCurrentGameType());
	}

	[Fact]
	public void TicketsMadeWhileAwayStopAtTheMaximum()
	{
		using Play p = new Play();
		p.StartGame();
		// Moves the ticket creation time eight hours back; one short frame lets the refill run,
		// and the tooltip shows the count capped at 2 of 2.
		DataManager.Instance.userData.userSaveData.pvpTicketCrateTime = Util.GetAddTime(-8 * 3600);
		p.Host.Run(0.1f);
		p.Do("tap MainMenu.OnClick_PvP");
		p.Do("tap PvPUI.OnClick_Tab2");
		p.Do("tap PvPUI.OnClick_Ticket");
		Assert.Contains("보유량: 2/2", p.Do("show ToolTip"));
	}
}
