/*
 * Drives dungeon runs through tap commands: a won level-1 run, a give-up from the DPS panel, an
 * entry without a ticket, and the DPS panel's tabs, clear and on/off switch. Each test builds its
 * own Play session and starts a game. The static helpers then enter the first dungeon from the
 * main menu. For a win, they first strengthen the allocated heroes and add one ticket. Assertions
 * read the shared user data through the User shortcut, so counts such as the number of mails are
 * taken before an action and compared after it.
 */
using Server1;
using UnityEngine;
using Xunit;

public class DungeonTests
{
	static UserData User => DataManager.Instance.userData;

	static void EnterSwamp(Play p)
	{
		p.Do("tap MainMenu.OnClick_PvP");
		p.Do("tap PvPUI.OnClick_Tab1");
		p.Do("tap DungeonItem#0.OnClick_Enter");
		// The short run lets the level list appear before its enter button is tapped.
		p.Host.Run(0.2f);
		p.Do("tap SelectDungeonLevelItem.OnClick_Enter");
	}

	static void WinSwampLevel1(Play p)
	{
		// Every allocated hero gets DoLevelUp(60) before the run, and the battle must then finish
		// within RunUntil's limit of 30.
		foreach (UserCharacterInfo hero in User.userCharacterData.GetAllocatedCharacterList(eFormationType.All)) hero.DoLevelUp(60);
		User.UpdateAsset(eAssetType.DungeonTicket, 1);
		EnterSwamp(p);
		// One ticket was added and none remain, so entering spends exactly one.
		Assert.Equal(0, User.GetAssetAmount(eAssetType.DungeonTicket));
		p.RunUntil(() => GameManager.Instance.IsFinishedBattle(), 30);
	}

	[Fact]
	public void WonSwampRunRaisesTheLevelAndMailsTheRewards()
	{
		using Play p = new Play();
		p.StartGame();
		// Fixing Unity's random seed keeps the reward roll the same on every run: 3 items of
		// quality B.
		Random.InitState(3);
		DungeonInfo swamp = User.dungeonData.dungeonList[0];
		int mails = User.mailData.mailList.Count;
		WinSwampLevel1(p);

		DungeonInfoUI result = p.Get<DungeonInfoUI>();
		p.Host.Run(1);
		Assert.True(result.win.activeSelf);
		Assert.Equal(2, swamp.maxClearLevel);
		// GetRange keeps only the mails added since the count was taken, and Assert.Single
		// requires exactly one of them; for example, 2 mails before and 3 after gives the range
		// (2, 1).
		MailInfo mail = Assert.Single(User.mailData.mailList.GetRange(mails, User.mailData.mailList.Count - mails));
		Assert.Equal(3, mail.assetList[0].amount);
		Assert.Equal(eItemQuality.B, mail.assetList[0].itemQuility);
		Assert.Contains("rewardItem0/itemCountLabel: 3", p.Do("show DungeonInfoUI"));

		p.Do("tap DungeonInfoUI.OnClick_Confirm");
		// Waits until the game is back on the stage with a fresh battle running, so the menu taps
		// that follow reach the stage screen.
		p.RunUntil(() => GameManager.Instance.GetCurrentGameType() == eGameType.Stage && !GameManager.Instance.IsFinishedBattle(), 10);
		p.Do("tap MainMenu.OnClick_PvP");
		p.Do("tap PvPUI.OnClick_Tab1");
		p.Do("tap DungeonItem#0.OnClick_Enter");
		p.Host.Run(0.2f);
		// Two level entries show that clearing level 1 opened level 2.
		Assert.Equal(2, Object.FindObjectsOfType(typeof(SelectDungeonLevelItem)).Length);
	}

	[Fact]
	public void GivingUpThroughTheDPSPanelIsALossWithNoRewards()
	{
		using Play p = new Play();
		p.StartGame();
		// Winning first opens level 2, and the mail count is taken only after that win's mail, so
		// the loss can be shown to add none.
		WinSwampLevel1(p);
		p.Do("tap DungeonInfoUI.OnClick_Confirm");
		p.RunUntil(() => GameManager.Instance.GetCurrentGameType() == eGameType.Stage && !GameManager.Instance.IsFinishedBattle(), 10);
		int mails = User.mailData.mailList.Count;

		User.UpdateAsset(eAssetType.DungeonTicket, 1);
		EnterSwamp(p);
		p.Host.Run(2);
		p.Do("tap DPSUI.OnClick_Close");
		Assert.Contains("전투를 포기하고 나갈까요?", p.Do("show SimpleConfirm"));
		p.Do("tap MessageBoxManager.OnClick_Confirm");
		p.Host.Run(1);

		DungeonInfoUI result = p.Get<DungeonInfoUI>();
		Assert.True(result.lose.activeSelf);
		Assert.False(result.win.activeSelf);
		Assert.All(result.rewardItem, item => Assert.False(item.gameObject.activeSelf));
		// maxClearLevel stays at 2 from the earlier win, so a lost run does not raise it.
		Assert.Equal(2, User.dungeonData.dungeonList[0].maxClearLevel);
		Assert.Equal(mails, User.mailData.mailList.Count);
	}

	[Fact]
	public void EnteringWithoutATicketOpensTheNotEnoughBox()
	{
		using Play p = new Play();
		p.StartGame();
		// A new game holds no tickets, so no setup is needed for the refusal.
		Assert.Equal(0, User.GetAssetAmount(eAssetType.DungeonTicket));
		EnterSwamp(p);
		Assert.NotNull(p.Get<NotEnoughAssetConfirm>());
		Assert.Equal(eGameType.Stage, GameManager.Instance.GetCurrentGameType());
	}

	[Fact]
	public void DPSPanelShowsDamagePerTabClearsAndSwitchesOff()
	{
		using Play p = new Play();
		p.StartGame();
		p.Host.Run(5);
		p.Do("tap HeroUI.OnClick_OpenDPS");
		p.Host.Run(1.5f);
		DPSUI dps = p.Get<DPSUI>();
		// Five seconds of stage combat give a nonzero stage total before the panel is read.
		Assert.True(DPSManager.Instance.GetTotalDamage(eGameType.Stage) > 0);
		Assert.Matches("damage: 총 데미지: [1-9]", p.Do("show DPSUI"));

		// Tab 2 is expected to show a zero total with 0%, while tab 0 shows the stage damage.
		dps.OnClick_Tab(dps.tabItem[2].gameObject);
		p.Host.Run(0.2f);
		Assert.Contains("damage: 총 데미지: 0(0%)", p.Do("show DPSUI"));
		dps.OnClick_Tab(dps.tabItem[0].gameObject);

		p.Do("tap DPSUI.OnClick_Clear");
		Assert.Equal(0, DPSManager.Instance.GetTotalDamage(eGameType.Stage));

		p.Do("tap DPSUI.OnClick_Pause");
		Assert.Contains("DPS 보기가 비활성화 되었습니다.", p.Do("show Toast"));
		// GetInt with a default of 1 treats a missing key as on, so only an explicit 0 shows the
		// switch took effect.
		Assert.Equal(0, PlayerPrefs.GetInt("DPS_On", 1));
		p.Host.Run(3);
		// Three more seconds with the switch off leave the cleared total at 0, so no damage is
		// recorded while off.
		Assert.Equal(0, DPSManager.Instance.GetTotalDamage(eGameType.Stage));
		p.Do("tap DPSUI.OnClick_Pause");
		Assert.Contains("DPS 보기가 활성화 되었습니다.", p.Do("show Toast"));
		Assert.Equal(1, PlayerPrefs.GetInt("DPS_On", 1));

		p.Do("tap DPSUI.OnClick_Close");
		Assert.False(dps.gameObject.activeInHierarchy);
	}
}
