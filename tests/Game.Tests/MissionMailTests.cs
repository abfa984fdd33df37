/*
 * Tests the mission guide, reward claims, achievements and the mailbox through tap commands on a
 * started game, usually with the guide closed first. Rows are found by scanning active components
 * with Nth and matching on their data. The returned "Class#n" name feeds both the tap and show
 * commands and GameHost.Find. Reward and mail claims are checked to be all or nothing when the
 * inventory is full, with FillInventory adding random B weapons until it reports full. The mail
 * tests use locally built dungeon-style mails and one mail queued on the test server.
 */
using System;
using System.Collections.Generic;
using Server1;
using UnityEngine;
using Xunit;

public class MissionMailTests
{
	static UserData User => DataManager.Instance.userData;

	/// <summary>"Class#n" of the first active T that matches.</summary>
	static string Nth<T>(Play p, Func<T, bool> match) where T : Component
	{
		// n counts upward with no end condition, so the method returns only once a match is found.
		for (int n = 0; ; n++)
			if (match(p.Get<T>(n))) return typeof(T).Name + "#" + n;
	}

	static string Row(Play p, eMissionID id) => Nth<MissionItem>(p, m => m.GetMissionInfo().GetMissionID() == id);

	static void FillInventory()
	{
		// Adds random B weapons until IsFullInventory is true, leaving no free slot.
		while (!InventoryManager.Instance.IsFullInventory())
			InventoryManager.Instance.AddItem(Singleton<ItemData>.Instance.GetRandomWeapon(eItemQuality.B));
	}

	/// <summary>
	/// Builds a local mail whose title matches the dungeon reward mail the mailbox test looks for.
	/// </summary>
	static MailInfo Mail(params AssetInfoClass[] assets) => new MailInfo { title = "던전 클리어 보상", assetList = new List<AssetInfoClass>(assets) };

	static AssetInfoClass Egg(int amount) => new AssetInfoClass { assetType = eAssetType.Item, itemID = eItemID.StrangeEgg, itemQuility = eItemQuality.B, amount = amount };

	static ItemInfo EggInfo()
	{
		// A template egg with quality B, used to count the eggs that Egg assets add.
		ItemInfo egg = Singleton<ItemData>.Instance.GetItem(eItemID.StrangeEgg);
		egg.itemQuality = eItemQuality.B;
		return egg;
	}

	[Fact]
	public void FirstMissionIsGuidedDoneAndRewardedThenTheNextFollows()
	{
		using Play p = new Play();
		// The guide stays open so its first text can be checked before it is closed.
		p.StartGame(closeGuide: false);
		Assert.Equal(eMissionID.QuestOpen, MissionManager.Instance.GetCurrentMissionID());
		Assert.Contains("게임에 접속한걸 환영해", GuideManager.Instance.text.text);
		Assert.Contains("[진행중]", p.Do("show " + Row(p, eMissionID.QuestOpen)));
		p.CloseGuide();

		// Enough silver for the quest level-up that completes the first mission.
		DataManager.Instance.UpdateAsset(eAssetType.Silver, 100000);
		p.Do("tap MainMenu.OnClick_Quest");
		Assert.True(SelectArrow.Instance.arrow.activeSelf);
		p.Do("tap QuestItem#0.OnClick_LevelUp1");
		Assert.False(SelectArrow.Instance.arrow.activeSelf);
		Assert.Contains("첫 [E17643FF]초보자 미션[-]을 완료했네", GuideManager.Instance.text.text);
		p.CloseGuide();
		string row = Row(p, eMissionID.QuestOpen);
		Assert.True(((MissionItem)GameHost.Find(row)).buttonGet.isEnabled);

		long silver = User.GetAssetAmount(eAssetType.Silver);
		p.Do("tap " + row + ".OnClick_GetReward");
		// The first mission pays 3000 silver and then hands over to SetQuestAuto.
		Assert.Equal(silver + 3000, User.GetAssetAmount(eAssetType.Silver));
		Assert.Equal("보상을 받았습니다.", Toast.Instance.centerLabel.text);
		Assert.Equal(eMissionID.SetQuestAuto, MissionManager.Instance.GetCurrentMissionID());
		Assert.Contains("[진행중]", p.Do("show " + Row(p, eMissionID.SetQuestAuto)));
	}

	[Fact]
	public void ItemRewardWaitsWhileTheInventoryIsFull()
	{
		using Play p = new Play();
		p.StartGame();
		p.CloseGuide();
		// Completes and claims the first mission, then completes the second, so the second's item
		// reward is the one tested.
		MissionManager.Instance.SetCompleteCurrentMission();
		p.Do("tap " + Row(p, eMissionID.QuestOpen) + ".OnClick_GetReward");
		MissionManager.Instance.SetCompleteCurrentMission();
		p.CloseGuide();
		FillInventory();
		p.Do("tap " + Row(p, eMissionID.SetQuestAuto) + ".OnClick_GetReward");
		// The claim is refused while the inventory is full, and the mission stays current and
		// unrewarded.
		Assert.StartsWith("인벤토리가 가득 찼습니다.", Toast.Instance.centerLabel.text);
		Assert.False(User.missionData.GetCurrentMission().getReward);
		Assert.Equal(eMissionID.SetQuestAuto, MissionManager.Instance.GetCurrentMissionID());

		// One free slot for three weapons: nothing is given, so nothing can be given twice.
		InventoryManager.Instance.RemoveItem(User.userInventoryData.GetItemList()[^1]);
		p.Do("tap " + Row(p, eMissionID.SetQuestAuto) + ".OnClick_GetReward");
		Assert.False(User.missionData.GetCurrentMission().getReward);
		// One slot is still free, so no weapon was added.
		Assert.Equal(1, InventoryManager.Instance.GetEmptySlotCount());
	}

	[Fact]
	public void StageClearsCountTowardsAnAchievementWhoseRewardIsCollected()
	{
		using Play p = new Play();
		p.StartGame();
		p.CloseGuide();
		ArchivementInfo clears = User.archivementData.list[(int)eArchivementID.ClearStage];
		// Waits up to a limit of 40 for the first stage clear to count.
		p.RunUntil(() => clears.GetCurrentCount() > 0, 40);
		Assert.NotNull(AlramManager.Instance);
		// Finds the achievement badge among the alarm icons; tapping it clears its new marker.
		string icon = Nth<AlramIcon>(p, a => a.GetAlramType() == eAlramType.Archivement);
		AlramIcon badge = (AlramIcon)GameHost.Find(icon);
		p.Do("tap " + icon + ".OnClick_Icon");
		p.Host.Run(0.5f);
		Assert.False(badge.newObject.activeSelf);
		string row = Nth<ArchivementItem>(p, a => a.title.text == clears.GetTitle());
		Assert.False(((ArchivementItem)GameHost.Find(row)).buttonGet.isEnabled);
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox();
		p.Host.Run(0.1f);

		// Raises the clear count to exactly 12, which makes the badge new again and the row
		// claimable.
		DataManager.Instance.IncreaseArchivementCount(eArchivementID.ClearStage, 12 - clears.GetCurrentCount());
		Assert.True(badge.newObject.activeSelf);
		p.Do("tap " + icon + ".OnClick_Icon");
		p.Host.Run(0.5f);
		row = Nth<ArchivementItem>(p, a => a.title.text == clears.GetTitle());
		Assert.True(((ArchivementItem)GameHost.Find(row)).buttonGet.isEnabled);
		long jewel = User.GetAssetAmount(eAssetType.Jewel);
		p.Do("tap " + row + ".OnClick_GetReward");
		Assert.Equal(jewel + 30, User.GetAssetAmount(eAssetType.Jewel));
		Assert.Equal("업적 보상을 받았습니다.", Toast.Instance.centerLabel.text);
		// The claim pays 30 jewels and the count drops from 12 to 2, after which the button is
		// disabled again.
		Assert.Equal(2, clears.GetCurrentCount());
		Assert.False(((ArchivementItem)GameHost.Find(row)).buttonGet.isEnabled);
	}

	[Fact]
	public void DungeonMailGivesItsItemsAndGetAllClaimsTheRestWithServerMail()
	{
		using Play p = new Play();
		p.StartGame();
		p.CloseGuide();
		// Egg count before any mail, the base for the +10 and +15 checks.
		int eggs = InventoryManager.Instance.GetItemCount(EggInfo());
		User.AddMail(Mail(Egg(10)));
		p.Do("tap UIManager.OnClick_Mail");
		p.Host.Run(0.5f);
		Assert.Contains("던전 클리어 보상", p.Do("show MailBox"));
		p.Do("tap MailBoxItem#0.OnClick_Get");
		Assert.Equal(eggs + 10, InventoryManager.Instance.GetItemCount(EggInfo()));
		Assert.Empty(User.GetMailList());
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox();
		p.Host.Run(0.1f);

		long jewel = User.GetAssetAmount(eAssetType.Jewel);
		User.AddMail(Mail(Egg(5)));
		// Queues a server mail of 200 jewels for this user; RunUntil then waits for it to join the
		// local mail.
		p.Server.QueueMail(DataManager.Instance.GetUserID(), new MailInfoClass { title = "선물", assetList = { new AssetInfoClass { assetType = eAssetType.Jewel, amount = 200 } } });
		p.RunUntil(() => User.GetMailList().Count == 2, 25);
		p.Do("tap UIManager.OnClick_Mail");
		p.Host.Run(0.5f);
		// Get all claims both mails: 5 more eggs, 15 in all, and 200 jewels.
		p.Do("tap MailBox.OnClick_GetAll");
		Assert.Empty(User.GetMailList());
		Assert.Equal(eggs + 15, InventoryManager.Instance.GetItemCount(EggInfo()));
		Assert.Equal(jewel + 200, User.GetAssetAmount(eAssetType.Jewel));
		Assert.False(p.Get<MailBox>().buttonGetAll.isEnabled);
	}

	[Fact]
	public void MailStaysWhileTheInventoryIsFullAndGoesWhenExpired()
	{
		using Play p = new Play();
		p.StartGame();
		p.CloseGuide();
		FillInventory();
		User.AddMail(Mail(Egg(10)));
		p.Do("tap UIManager.OnClick_Mail");
		p.Host.Run(0.5f);
		// With the inventory full, the claim is refused and the mail is kept.
		p.Do("tap MailBoxItem#0.OnClick_Get");
		Assert.StartsWith("인벤토리가 가득 찼습니다.", Toast.Instance.centerLabel.text);
		Assert.Single(User.GetMailList());

		// One free slot for the eggs and a sword: the mail stays and gives nothing yet.
		InventoryManager.Instance.RemoveItem(User.userInventoryData.GetItemList()[^1]);
		// Adds a sword to the mail so it needs more than the one free slot.
		User.GetMailList()[0].assetList.Add(new AssetInfoClass { assetType = eAssetType.Item, itemID = eItemID.Sword, itemQuility = eItemQuality.C });
		p.Do("tap MailBoxItem#0.OnClick_Get");
		Assert.Single(User.GetMailList());
		Assert.Equal(1, InventoryManager.Instance.GetEmptySlotCount());

		// remainTime is moved back with GetAddTime(-60); after 11 of host time, the expired mail
		// is gone.
		User.GetMailList()[0].remainTime = Util.GetAddTime(-60);
		p.Host.Run(11);
		Assert.Empty(User.GetMailList());
	}
}
