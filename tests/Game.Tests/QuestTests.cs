/*
 * Checks the quest list that is bought with silver: opening, levelling, collecting,
 * auto-collecting and the refusals. Each test opens the quest menu in a fresh game. The silver
 * sums assume the player starts with none, as the zero balance at the end of the last test shows.
 */
using Server1;
using Xunit;

public class QuestTests
{
	static long Silver => DataManager.Instance.GetAssetAmount(eAssetType.Silver);

	static void OpenQuests(Play p)
	{
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Quest");
		p.Host.Run(0.5f);
	}

	[Fact]
	public void OpenLevelUpAndCollect()
	{
		using Play p = new Play();
		OpenQuests(p);
		// Nine quest rows are listed.
		Assert.Equal(9, p.Get<QuestUI>().grid.transform.childCount);
		QuestInfo quest = p.Get<QuestItem>(0).GetQuestInfo();
		DataManager.Instance.UpdateAsset(eAssetType.Silver, 1000);
		long price = quest.GetQuestOpenAmount();
		// LevelUp1 on a closed quest opens it for its open price, and CloseGuide dismisses any
		// guide that is shown afterwards.
		p.Do("tap QuestItem#0.OnClick_LevelUp1");
		p.CloseGuide();
		Assert.True(quest.isOpen);
		Assert.Equal(1000 - price, Silver);

		price += quest.GetLevlUpNeedAmount(10);
		// LevelUp2 buys ten levels at once, priced by GetLevlUpNeedAmount(10): level 1 after
		// opening plus 10 gives 11.
		p.Do("tap QuestItem#0.OnClick_LevelUp2");
		Assert.Equal(11, quest.level);
		Assert.Equal(1000 - price, Silver);

		p.RunUntil(() => quest.canGetReward, 3);
		long reward = quest.GetRewardAmount();
		p.Do("tap QuestItem#0.OnClick_GetReward");
		Assert.Equal(1000 - price + reward, Silver);
		Assert.False(quest.canGetReward);
	}

	[Fact]
	public void AutoQuestCollectsItself()
	{
		using Play p = new Play();
		OpenQuests(p);
		QuestInfo quest = p.Get<QuestItem>(0).GetQuestInfo();
		DataManager.Instance.UpdateAsset(eAssetType.Silver, 1000);
		p.Do("tap QuestItem#0.OnClick_LevelUp1");
		p.CloseGuide();
		long silver = Silver - quest.GetAutoQuestSilverAmount();
		p.Do("tap QuestUI.OnClick_AutoQuestGold");
		p.CloseGuide();
		Assert.True(quest.isAuto);
		Assert.Equal(silver, Silver);
		p.Host.Run(2.5f);
		// In 2.5 s the auto quest collected its reward twice without any tap.
		Assert.Equal(silver + 2 * quest.GetRewardAmount(), Silver);

		// Auto bought for the last quest without it turns the buy buttons off.
		DataManager.Instance.UpdateAsset(eAssetType.Silver, 1000000);
		p.Do("tap QuestItem#1.OnClick_LevelUp1");
		p.CloseGuide();
		// Marks quests 2 to 8 as auto by hand, so quest 1 is the only open quest left without
		// auto.
		for (int i = 2; i < 9; i++) p.Get<QuestItem>(i).GetQuestInfo().isAuto = true;
		p.Do("tap QuestUI.OnClick_AutoQuestGold");
		Assert.False(p.Get<QuestUI>().assetButton[1].isEnabled);
	}

	[Fact]
	public void MistakesChangeNothing()
	{
		using Play p = new Play();
		OpenQuests(p);
		QuestInfo quest = p.Get<QuestItem>(0).GetQuestInfo();
		p.Do("tap QuestUI.OnClick_AutoQuestGold");
		Assert.Equal("퀘스트를 먼저 오픈해주세요.", Toast.Instance.normalLabel.text);
		Assert.False(quest.isAuto);
		p.Do("tap QuestItem#0.OnClick_LevelUp1");
		Assert.Equal(eMessageBoxType.NotEnoughAssetConfirm, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		p.Do("tap MessageBoxManager.OnClick_Close");
		Assert.False(quest.isOpen);

		DataManager.Instance.UpdateAsset(eAssetType.Silver, quest.GetQuestOpenAmount());
		p.Do("tap QuestItem#0.OnClick_LevelUp1");
		p.CloseGuide();
		// Collecting before the reward is ready pays nothing, so the balance stays at 0.
		p.Do("tap QuestItem#0.OnClick_GetReward");
		Assert.Equal(0, Silver);
	}
}
