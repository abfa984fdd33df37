/*
 * Drives whole play sessions against a game server to check the system layer: version checks at
 * start, losing and regaining the server, mail delivery, the server clock, blocking when game time
 * outruns the server, periodic saving and the quit dialog. Each test waits on game state with
 * RunUntil under a bound rather than a fixed delay. Tests whose data must outlive one session
 * create one server with Play.NewServer, open two Play sessions under the same name against it,
 * and stop it at the end.
 */
using System;
using Server1;
using UnityEngine;
using Xunit;

public class SystemTests
{
	/// <summary>
	/// Reads the system popup only while it is shown, so a missing popup gives an empty string and
	/// the Contains checks fail instead of reading a hidden popup.
	/// </summary>
	static string Popup(Play p) => SystemPopupManager.isShow ? p.Do("show SystemPopup") : "";

	[Fact]
	public void NewerMajorVersionHoldsTheGameSceneOnMustUpdate()
	{
		using Play p = new Play();
		p.Server.ServerVersion = "1.3.0";
		p.RunUntil(() => SystemPopupManager.isShow, 10);
		Assert.Contains("필수 업데이트 안내", Popup(p));
		// Neither Escape nor the start button may get past the must-update popup, so after 20 more
		// steps it is still up and the game never initialised.
		p.Do("key Escape");
		p.Do("tap StartManager.OnClick_Start");
		p.Host.Run(20);
		Assert.Contains("필수 업데이트 안내", Popup(p));
		Assert.False(GameManager.inited);
	}

	[Fact]
	public void NewerMinorVersionShowsShallUpdateWhoseOKGoesOn()
	{
		using Play p = new Play();
		p.Server.ServerVersion = "1.1.5"; // older than this client's 1.2.0: nothing to update
		p.Host.Run(5);
		// Waiting for the first version check to finish keeps the assertion below from passing
		// just because no check has run yet.
		p.RunUntil(() => SystemPopupManager.Instance.IsFinishCheck(), 10);
		Assert.False(SystemPopupManager.isShow);
		// The newer patch version is set only after that check, so the check made on start is the
		// one that finds it.
		p.Server.ServerVersion = "1.2.1";
		p.Do("tap StartManager.OnClick_Start");
		p.RunUntil(() => SystemPopupManager.isShow, 10);
		Assert.Contains("새 업데이트 버전이 있습니다.", Popup(p));
		// Button2 is the choice that continues past the optional update, after which the game goes
		// on to initialise.
		p.Do("tap SystemPopup.OnClick_Button2");
		Assert.False(SystemPopupManager.isShow);
		p.RunUntil(() => GameManager.inited, 40);
	}

	[Fact]
	public void ServerAwayShowsRetryAndServerBackClosesIt()
	{
		using Play p = new Play();
		p.StartGame();
		p.Server.Stop();
		p.RunUntil(() => SystemPopupManager.isShow, 30);
		Assert.Contains("서버 접속 에러", Popup(p));
		// The shown text must not carry the literal "/r/n" sequence.
		Assert.DoesNotContain("/r/n", Popup(p));
		p.Server.Start();
		p.RunUntil(() => !SystemPopupManager.isShow, 25);
	}

	[Fact]
	public void MailQueuedByTheServerArrivesInTheMailbox()
	{
		using Play p = new Play();
		p.StartGame();
		MailInfoClass mail = new MailInfoClass { title = "gift" };
		mail.assetList.Add(new AssetInfoClass { assetType = eAssetType.Jewel, amount = 50 });
		p.Server.QueueMail(DataManager.Instance.GetUserID(), mail);
		p.RunUntil(() => DataManager.Instance.userData.GetMailList().Exists(m => m.title == "gift"), 21);
	}

	[Fact]
	public void UtilNowFollowsTheServerClock()
	{
		using Play p = new Play();
		// A speed of 1 keeps game time in step with the wall clock, so the server time and the
		// local clock can be compared within three seconds.
		p.Host.Speed = 1; // Util.Now runs on with game time from the last ping
		p.StartGame(closeGuide: false);
		Assert.InRange((DateTime.Parse(Util.Now()) - DateTime.Now).TotalSeconds, -3, 3);
	}

	[Fact]
	public void GameTimeOutpacingTheServerClockBlocksAndQuits()
	{
		GameServer server = Play.NewServer();
		using (Play p = new Play("fast", server))
		{
			p.StartGame();
			// The first session must end with the game asking to quit; the server keeps what it
			// learned about the account for the second session.
			p.RunUntil(() => Engine.QuitRequested, 90);
		}
		using (Play p = new Play("fast", server))
		{
			// On the next start under the same name, the block popup comes up before play.
			p.RunUntil(() => SystemPopupManager.isShow, 10);
			Assert.Contains("계정 블럭", Popup(p));
		}
		server.Stop();
	}

	[Fact]
	public void ProgressIsSavedEvery30Seconds()
	{
		GameServer server = Play.NewServer();
		long gold;
		using (Play p = new Play("saver", server))
		{
			p.StartGame();
			DataManager.Instance.UpdateAsset(eAssetType.Gold, 1234);
			gold = DataManager.Instance.GetAssetAmount(eAssetType.Gold);
			// Running 31 seconds passes one 30-second save; no explicit save is called, so only
			// the periodic save can store the gold.
			p.Host.Run(31);
		}
		using (Play p = new Play("saver", server))
		{
			p.StartGame();
			// Greater-or-equal allows for gold earned after the update and before the save.
			Assert.True(DataManager.Instance.GetAssetAmount(eAssetType.Gold) >= gold);
		}
		server.Stop();
	}

	[Fact]
	public void EscapeAsksToQuitAndConfirmingSavesAndQuits()
	{
		GameServer server = Play.NewServer();
		long gold;
		using (Play p = new Play("quitter", server))
		{
			p.StartGame();
			DataManager.Instance.UpdateAsset(eAssetType.Gold, 1234);
			gold = DataManager.Instance.GetAssetAmount(eAssetType.Gold);
			p.Do("key Escape");
			Assert.Contains("게임을 종료할까요?", p.Do("show SimpleConfirm"));
			// A second of game time passes between Escape presses: the second press closes the
			// confirm box and the third opens it again.
			p.Host.Run(1);
			p.Do("key Escape");
			Assert.False(MessageBoxManager.Instance.IsActiveMessageBox());
			p.Host.Run(1);
			p.Do("key Escape");
			p.Do("tap MessageBoxManager.OnClick_Confirm");
			p.RunUntil(() => Engine.QuitRequested, 5);
		}
		using (Play p = new Play("quitter", server))
		{
			p.StartGame();
			// Confirming quit saved, so the gold matches exactly and the stage is still the first.
			Assert.Equal(gold, DataManager.Instance.GetAssetAmount(eAssetType.Gold));
			Assert.Contains("stage: STAGE 1", p.Do("show GameManager"));
		}
		server.Stop();
	}
}
