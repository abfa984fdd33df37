/*
 * Checks screens and widgets inside a running session: other players' clears shown as toasts, the
 * scrolling tip ticker and its detail box, the asset overview, dungeon ticket regeneration, alarm
 * badges, the main menu's screens, and a debug script that follows clicks. Sessions are driven
 * through Play with "tap" and "key" commands, and "show X" returns a text dump of a widget's
 * labels as "path: text" lines that the assertions match. Most checks wait with RunUntil; a few
 * set save data directly and run a single step so the effect can be read at once.
 */
using System;
using System.Linq;
using Server1;
using UnityEngine;
using Xunit;

public class UiTests
{
	[Fact]
	public void OtherPlayersStageClearShowsAsAToastAndATapShowsThatPlayer()
	{
		GameServer server = Play.NewServer();
		using (Play p = new Play("other", server))
		{
			p.StartGame();
			// Two clears, at stages 10 and 20, are recorded and force-saved so the server has two
			// events to hand to the next session.
			DataManager.Instance.userData.SetClearedStageLevel(10);
			DataManager.Instance.userData.SetClearedStageLevel(20);
			DataManager.Instance.ForceSaveData();
			p.Host.Speed = 1; // a second of real time for the events to reach the server
			p.Host.Run(1);
		}
		using (Play p = new Play("first", server))
		{
			p.Host.Speed = 10; // the ticker polls every 10 s and shows 5 s later; replies take real time, so room for a second poll
			p.StartGame();
			p.RunUntil(() => Toast.Instance.eventLabel.text.Contains("10 스테이지를 클리어 했습니다."), 40);
			Assert.True(Toast.Instance.eventMessage.activeInHierarchy);
			// The second event follows within ten more seconds, and tapping it opens the user info
			// for the player who cleared.
			p.RunUntil(() => Toast.Instance.eventLabel.text.Contains("20 스테이지를 클리어 했습니다."), 10);
			p.Do("tap Toast.OnClick_Message");
			Assert.Equal(eMessageBoxType.ShowUserInfo, MessageBoxManager.Instance.GetCurrentMessageBoxType());
			// The user info fills in after a reply, so its best stage is waited on rather than
			// read straight away.
			p.RunUntil(() => p.Do("show ShowUserInfo").Contains("최고 클리어 스테이지: 20"), 5);
		}
		server.Stop();
	}

	[Fact]
	public void TipsScrollAndATapOpensTheDetailWithPreviousAndNext()
	{
		using Play p = new Play();
		p.StartGame();
		TipMassageManager tips = p.Get<TipMassageManager>();
		float x = tips.message.transform.localPosition.x;
		p.Host.Run(5);
		// After five seconds the ticker text has moved left by more than 100 units.
		Assert.True(tips.message.transform.localPosition.x < x - 100);
		// The ticker shows the start of one detail entry; its index is found by prefix, and First
		// throws, failing the test, if no entry matches.
		int shown = Enumerable.Range(0, tips.messageDetailList.Count).First(i => tips.messageDetailList[i].StartsWith(tips.message.text));
		p.Do("tap TipMassageManager.OnClick_Item");
		TipDetailInfo detail = p.Get<TipDetailInfo>();
		Assert.Equal(tips.messageDetailList[shown], detail.message.text);
		// Previous is enabled only when the tip is not the first.
		Assert.Equal(shown > 0, detail.prev.isEnabled);
		// At the first tip the test goes forward to entry 1, otherwise back; shown = 3 goes back
		// to entry 2.
		p.Do(shown > 0 ? "tap TipDetailInfo.OnClick_Prev" : "tap TipDetailInfo.OnClick_Next");
		Assert.Equal(tips.messageDetailList[shown > 0 ? shown - 1 : 1], detail.message.text);
		p.Do("tap MessageBoxManager.OnClick_Close");
		string first = tips.message.text;
		// After the detail closes, the ticker moves on to a different tip within 30 seconds.
		p.RunUntil(() => tips.message.text != first, 30);
	}

	[Fact]
	public void AssetOverviewListsTheSevenCurrenciesWithTicketsAsNOfMax()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap AssetUI.OnClick_Item");
		p.Host.Run(0.5f);
		string list = p.Do("show MyAssetList");
		Assert.Equal(7, p.Get<MyAssetList>().grid.transform.childCount);
		// Carriage returns are stripped so the dump's line break matches; the ticket row's title
		// line is followed by its amount as held over max, 0 of 2.
		Assert.Contains("title: 던전 티켓\nMyAssetList(Clone)/grid/AssetListItem(Clone)/abbAmount: 0/2", list.Replace("\r", ""));
		Assert.Contains("title: 명예 점수", list);
		p.Do("tap AssetListItem.OnClick_Plus");
		Assert.Contains("상점에서 구입하거나", p.Do("show SimpleOK"));
	}

	[Fact]
	public void ATicketComesBackEvery600SecondsUpToTheMax()
	{
		using Play p = new Play();
		p.StartGame();
		UserSaveData save = DataManager.Instance.userData.userSaveData;
		// Reads the raw count from the save array rather than through DataManager.
		long Tickets() => (long)save.asset[(int)eAssetType.DungeonTicket];
		// Taking away 100 leaves no tickets, so the regeneration below is counted from zero.
		DataManager.Instance.UpdateAsset(eAssetType.DungeonTicket, -100);
		p.Do("tap MainMenu.OnClick_PvP");
		p.Do("tap PvPUI.ShowTab 0");
		// With none held, the timer shows nine or ten minutes until the next 600-second ticket.
		Assert.Matches("ticketCreateTime: (9|10)m", p.Do("show PvPUI"));
		// Backdating the timer by 601 seconds makes exactly one ticket due on the next step.
		save.dungeonTicketCrateTime = Util.GetAddTime(-601);
		p.Host.Run(GameHost.Step);
		Assert.Equal(1, Tickets());
		// Eight hours, 28800 seconds, is 48 intervals, far above the cap, so the count stops at
		// the maximum.
		save.dungeonTicketCrateTime = Util.GetAddTime(-8 * 3600);
		p.Host.Run(GameHost.Step);
		Assert.Equal(save.GetMaxTicketCount(eAssetType.DungeonTicket), Tickets());
	}

	[Fact]
	public void MailAndAchievementBadgesShowWhileSomethingWaits()
	{
		using Play p = new Play();
		p.StartGame();
		AlramIcon achievement = AlramManager.Instance.alramList[(int)eAlramType.Archivement], mail = AlramManager.Instance.alramList[(int)eAlramType.Mail];
		Assert.False(mail.newObject.activeSelf);
		MailInfoClass gift = new MailInfoClass { title = "gift" };
		gift.assetList.Add(new AssetInfoClass { assetType = eAssetType.Jewel, amount = 50 });
		p.Server.QueueMail(DataManager.Instance.GetUserID(), gift);
		p.RunUntil(() => mail.newObject.activeSelf, 21);
		// The icon handler is called directly; clearing the badge and opening the mailbox both
		// happen within the call.
		mail.OnClick_Icon();
		Assert.False(mail.newObject.activeSelf);
		Assert.Equal(eMessageBoxType.MailBox, MessageBoxManager.Instance.GetCurrentMessageBoxType());

		Assert.False(achievement.newObject.activeSelf);
		// A count of 1000 stage clears makes an achievement claimable, and the badge turns on in
		// the same call without running a step.
		DataManager.Instance.userData.archivementData.IncreaseCount(eArchivementID.ClearStage, 1000);
		Assert.True(achievement.newObject.activeSelf);
	}

	[Fact]
	public void EachMenuButtonShowsItsScreenOnlyAndTheMenuIsOffInADungeon()
	{
		using Play p = new Play();
		p.StartGame();
		HeroUI hero = HeroUI.Instance;
		p.Do("tap HeroUI.OnClick_OpenDPS");
		Assert.True(hero.dpsUI.gameObject.activeSelf);
		Assert.False(hero.main.activeSelf);
		p.Do("tap MainMenu.OnClick_Hero");
		Assert.True(hero.main.activeSelf);
		Assert.False(hero.dpsUI.gameObject.activeSelf);
		p.Do("tap MainMenu.OnClick_Inventory");
		Assert.Contains("인벤토리 확장", p.Do("show MainMenu"));
		p.Do("tap MainMenu.OnClick_Store");
		string shown = p.Do("show MainMenu");
		Assert.Contains("tabLabel0: 무료 상점", shown);
		// Each dumped line is a menu button label or lies under menuContent5, so only the store
		// screen is visible.
		Assert.All(shown.Split('\n', StringSplitOptions.RemoveEmptyEntries), line => Assert.Matches("^MainMenu/(menuButtonLabel|menuContent5/)", line));

		GameManager.Instance.StartDungeon(DataManager.Instance.userData.dungeonData.GetDungeonList()[0], 1);
		// Both conditions are awaited together because the switch to the dungeon and the disabling
		// of the buttons need not land in the same step.
		p.RunUntil(() => GameManager.Instance.GetCurrentGameType() == eGameType.Dungeon && !MainMenu.Instance.menuButton[0].isEnabled, 5);
		Assert.All(MainMenu.Instance.menuButton, b => Assert.False(b.isEnabled));
	}

	[Fact]
	public void DebugScriptTestStandsHalfwayBetweenTheLastTwoClicksFacingTheNewer()
	{
		// The engine is reset so that only the camera and the script made here are in the scene,
		// and it is reset again at the end for later tests.
		Engine.Reset();
		// The MainCamera tag lets Camera.main find this camera.
		Engine.CreateBlank("Main Camera").AddComponent<Camera>().tag = "MainCamera";
		Test test = new GameObject("Test").AddComponent<Test>();
		Engine.Click(new Vector3(640, 360, 0));
		Engine.Frame(0.1f);
		// The second click is 72 pixels right and up from the first; the expected midpoint of
		// (0.5, 0.5) puts the first click at the origin and the second at (1, 1).
		Engine.Click(new Vector3(640 + 72, 360 + 72, 0));
		Engine.Frame(0.1f);
		Assert.Equal(0.5f, test.transform.position.x, 3);
		Assert.Equal(0.5f, test.transform.position.y, 3);
		// Facing the newer click along the diagonal comes back as 315 degrees, since Euler angles
		// are reported in the 0 to 360 range.
		Assert.Equal(315f, test.transform.eulerAngles.z, 1);
		Engine.Reset();
	}
}
