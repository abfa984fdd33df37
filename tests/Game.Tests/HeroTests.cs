/*
 * Checks the hero screens' spending actions against the costs the hero model reports: level-up in
 * silver, reinforce in rebirth points, promotion in gold and materials, skill level-up in gold,
 * and purchase in jewels. It also covers team formation and rebirth. Each test starts a game in
 * its own Play session, adds only the asset amount it needs through UpdateAsset, and reads the
 * cost before tapping. It then asserts both the new level and the remaining balance. OpenHeroInfo
 * is the shared path into a hero's info panel and returns the hero shown in the first row. The
 * last two tests check that shortfalls and refused requests leave levels, balances and formation
 * unchanged.
 */
using System.Collections;
using System.Reflection;
using Server1;
using Xunit;

public class HeroTests
{
	/// <summary>
	/// Reads the balance from DataManager, the same store UpdateAsset changes.
	/// </summary>
	static long Amount(eAssetType type) => DataManager.Instance.GetAssetAmount(type);

	static UserCharacterInfo OpenHeroInfo(Play p)
	{
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Hero");
		// The hero is read from the row before the tap, so the test holds the one whose info panel
		// opens.
		UserCharacterInfo hero = p.Get<HeroItem>(0).hero;
		// The first row is selected already, so one tap opens its info.
		p.Do("tap HeroItem#0.OnClick_Item");
		Assert.True(p.Get<HeroUI>().heroInfoUI.gameObject.activeInHierarchy);
		p.Host.Run(0.5f);
		return hero;
	}

	[Fact]
	public void LevelUpTakesSilver()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Hero");
		DataManager.Instance.UpdateAsset(eAssetType.Silver, 1000);
		HeroItem row = p.Get<HeroItem>(0);
		// The cost is read before each tap because GetAmountForLevelUp(1) prices one step from the
		// current level; two taps from Lv.1 give Lv.3, and cost holds the sum of both steps.
		long cost = row.hero.GetAmountForLevelUp(1);
		p.Do("tap HeroItem#0.OnClick_Button1");
		cost += row.hero.GetAmountForLevelUp(1);
		p.Do("tap HeroItem#0.OnClick_Button1");
		Assert.Contains("level: Lv.3", p.Do("show HeroItem#0"));
		Assert.Equal(1000 - cost, Amount(eAssetType.Silver));
		// The host runs a second before the AssetUI label is compared with the new balance.
		p.Host.Run(1);
		Assert.Contains("amount: " + (1000 - cost), p.Do("show AssetUI"));
	}

	[Fact]
	public void ReinforceTakesRebirthPoints()
	{
		using Play p = new Play();
		UserCharacterInfo hero = OpenHeroInfo(p);
		DataManager.Instance.UpdateAsset(eAssetType.RebirthPoint, 1000);
		// Priced for ten steps before the tap; a reinforceLevel of 10 afterwards shows the hero
		// started at 0.
		long cost = hero.GetAmountHonorForReinforce(10);
		p.Do("tap HeroInfoUI.OnClick_Reinforce10");
		Assert.Equal(10, hero.reinforceLevel);
		Assert.Equal(1000 - cost, Amount(eAssetType.RebirthPoint));
		Assert.Contains("reinforce: +10", p.Do("show HeroInfoUI"));

		// Two quick taps on the ability tab build its 15 stat rows once.
		p.Do("tap HeroInfoUI.OnClick_Tab2");
		p.Do("tap HeroInfoUI.OnClick_Reinforce1");
		p.Do("tap HeroInfoUI.OnClick_Reinforce1");
		p.Host.Run(0.5f);
		Assert.Equal(15, p.Get<HeroInfoAbility>().grid.transform.childCount);
	}

	[Fact]
	public void PromotionTakesGoldAndMaterials()
	{
		using Play p = new Play();
		UserCharacterInfo hero = OpenHeroInfo(p);
		InventoryManager inventory = InventoryManager.Instance;
		// Gold and both material stacks are raised by exactly what GetPromotionAmount and the two
		// count getters report, so the three zero checks after processing show promotion takes all
		// of it; this holds only because the new game starts with none of them.
		DataManager.Instance.UpdateAsset(eAssetType.Gold, hero.GetPromotionAmount());
		inventory.AddItem(hero.GetUpgradeEssence(), hero.GetUpgradeEssenceCount());
		inventory.AddItem(hero.GetUpgradeMaterial(), hero.GetUpgradeMaterialCount());
		// skillList is private on Unit, so reflection fetches it from the hero's unit; the list
		// object is kept so its Count can be compared after promotion.
		IList skills = (IList)typeof(Unit).GetField("skillList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UnitManager.Instance.GetHero(hero));
		int skillCount = skills.Count;

		p.Do("tap HeroInfoUI.OnClick_Promotion");
		p.Do("tap HeroPromotion.OnClick_Process");
		Assert.Equal(0, Amount(eAssetType.Gold));
		Assert.Equal(0, inventory.GetItemCount(hero.GetUpgradeEssence()));
		Assert.Equal(0, inventory.GetItemCount(hero.GetUpgradeMaterial()));
		p.Host.Run(1);
		// Promotion completes over host time, and the grade must reach 2 within a limit of 5.
		p.RunUntil(() => hero.GetGrade() == 2, 5);
		p.Do("tap MessageBoxManager.OnClick_Confirm");
		Assert.Equal(skillCount, skills.Count);
		// Once the result box is confirmed, the game must no longer be paused.
		Assert.False(GameManager.Instance.IsPause());
	}

	[Fact]
	public void SkillLevelUpTakesGold()
	{
		using Play p = new Play();
		SkillData skill = (SkillData)OpenHeroInfo(p).GetSkillList()[0];
		DataManager.Instance.UpdateAsset(eAssetType.Gold, 1000);
		// Priced for one level from level 1; the skill then reads level 2 and the balance drops by
		// exactly that price.
		long cost = skill.GetLevelUpCost(1);
		p.Do("tap HeroInfoSkillItem#0.OnClick_LevelUp");
		Assert.Equal(2, skill.level);
		Assert.Equal(1000 - cost, Amount(eAssetType.Gold));
		Assert.Contains("Lv.2", p.Do("show HeroInfoSkillItem#0"));
	}

	[Fact]
	public void PurchaseTakesJewels()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Hero");
		DataManager.Instance.UpdateAsset(eAssetType.Jewel, 1000);
		p.Do("tap HeroUI.OnClick_OpenAllHeroList");
		p.Host.Run(1);
		// Row 4 of the full hero list is one the new game has not bought, as the next assert
		// checks.
		p.Do("tap AllHeroItem#4.OnClick_Item");
		UserCharacterInfo hero = p.Get<AllHeroItem>(4).GetHero();
		Assert.False(hero.purchased);
		p.Do("tap AllHeroList.OnClick_Purchase");
		p.Do("tap NeedAssetQuestion.OnClick_Purchase");
		Assert.True(hero.purchased);
		Assert.Equal(1000 - hero.GetAmountForPurchase(), Amount(eAssetType.Jewel));
		Assert.Equal("영웅을 구매했습니다.", Toast.Instance.normalLabel.text);
	}

	[Fact]
	public void TeamFormationPlacesHeroes()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Hero");
		p.Do("tap HeroUI.OnClick_OpenTeamManagement");
		p.Host.Run(1);
		UserCharacterInfo hero = p.Get<TeamManagementItem>(0).GetHero();
		p.Do("tap TeamManagementItem#0.OnClick_Item");
		// PositionItem#8, the ninth slot, is expected to map to eUnitPosition.I after Apply.
		p.Do("tap PositionItem#8.OnClick_Item");
		p.Do("tap TeamManagementUI.OnClick_Apply");
		Assert.Equal(eUnitPosition.I, hero.allPosition);
		Assert.Equal("팀 편성이 적용되었습니다.", Toast.Instance.normalLabel.text);
		// Applying a formation keeps the game at STAGE 1.
		Assert.Contains("stage: STAGE 1", p.Do("show GameManager"));
	}

	[Fact]
	public void RebirthPaysForTheHighestStage()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Hero");
		// With this stage setup, the rebirth reward is expected to be 40 × 3 = 120 rebirth points.
		GameManager.Instance.SetCurrentStage(41);
		GameManager.Instance.StartPrevMaxStage(8);
		DataManager.Instance.UpdateAsset(eAssetType.Silver, 5000);
		HeroItem row = p.Get<HeroItem>(0);
		// Button2 takes the hero from level 1 to 11 with the added silver.
		p.Do("tap HeroItem#0.OnClick_Button2");
		Assert.Equal(11, row.hero.level);
		p.Do("tap HeroUI.OnClick_Rebirth");
		Assert.True(p.Get<RebirthConfirm>().ok.isEnabled);
		p.Do("tap RebirthConfirm.OnClick_Rebirth");
		// Rebirth leaves silver at 0, the hero at level 1 and the stage at 1.
		Assert.Equal(0, Amount(eAssetType.Silver));
		Assert.Equal(40 * 3, Amount(eAssetType.RebirthPoint));
		Assert.Equal(1, row.hero.level);
		Assert.Equal(1, GameManager.Instance.GetCurrentStage());
	}

	[Fact]
	public void ShortfallsSpendNothing()
	{
		using Play p = new Play();
		UserCharacterInfo hero = OpenHeroInfo(p);
		// A new game has no rebirth points or gold, so this reinforce and the skill level-up below
		// both open NotEnoughAssetConfirm and change nothing.
		p.Do("tap HeroInfoUI.OnClick_Reinforce1");
		Assert.Equal(eMessageBoxType.NotEnoughAssetConfirm, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		p.Do("tap MessageBoxManager.OnClick_Close");
		p.Do("tap HeroInfoSkillItem#0.OnClick_LevelUp");
		Assert.Equal(eMessageBoxType.NotEnoughAssetConfirm, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		p.Do("tap MessageBoxManager.OnClick_Close");
		Assert.Equal(0, hero.reinforceLevel);
		Assert.Equal(1, ((SkillData)hero.GetSkillList()[0]).level);

		// Gold now covers promotion but no materials were added, so the item shortfall box opens
		// and the gold stays untouched.
		DataManager.Instance.UpdateAsset(eAssetType.Gold, hero.GetPromotionAmount());
		p.Do("tap HeroInfoUI.OnClick_Promotion");
		p.Do("tap HeroPromotion.OnClick_Process");
		Assert.Equal(eMessageBoxType.NotEnoughItemConfirm, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		Assert.Equal(hero.GetPromotionAmount(), Amount(eAssetType.Gold));
		p.Do("tap MessageBoxManager.OnClick_Close");
		p.Do("tap MessageBoxManager.OnClick_Close");

		p.Do("tap HeroInfoUI.OnClick_Close");
		HeroItem row = p.Get<HeroItem>(0);
		// Silver covers exactly one level step: of the two Button1 taps only the first succeeds,
		// which leaves level 2, silver 0 and button 0 disabled.
		DataManager.Instance.UpdateAsset(eAssetType.Silver, hero.GetAmountForLevelUp(1));
		p.Host.Run(1);
		// After Button3, with only one level's silver on hand, button 0 is enabled and button 2 is
		// not.
		p.Do("tap HeroItem#0.OnClick_Button3");
		Assert.True(row.button[0].isEnabled);
		Assert.False(row.button[2].isEnabled);
		p.Do("tap HeroItem#0.OnClick_Button1");
		p.Do("tap HeroItem#0.OnClick_Button1");
		Assert.Equal(2, hero.level);
		Assert.Equal(0, Amount(eAssetType.Silver));
		Assert.False(row.button[0].isEnabled);
	}

	[Fact]
	public void PurchaseFormationAndRebirthRefusals()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Hero");
		p.Do("tap HeroUI.OnClick_Rebirth");
		// A new game cannot rebirth yet, so the dialog's ok button is disabled.
		Assert.False(p.Get<RebirthConfirm>().ok.isEnabled);
		p.Do("tap MessageBoxManager.OnClick_Close");

		p.Do("tap HeroUI.OnClick_OpenAllHeroList");
		p.Host.Run(1);
		p.Do("tap AllHeroItem#4.OnClick_Item");
		p.Do("tap AllHeroList.OnClick_Purchase");
		// With no jewels the purchase question's OK button is disabled, and the hero stays
		// unbought.
		Assert.False(p.Get<NeedAssetQuestion>().buttonOK.isEnabled);
		p.Do("tap MessageBoxManager.OnClick_Close");
		Assert.False(p.Get<AllHeroItem>(4).GetHero().purchased);
		p.Do("tap MessageBoxManager.OnClick_Close");

		p.Do("tap HeroUI.OnClick_OpenTeamManagement");
		p.Host.Run(1);
		// Taps each of the nine position slots before applying.
		for (int i = 0; i < 9; i++) p.Do("tap PositionItem#" + i + ".OnClick_Item");
		p.Do("tap TeamManagementUI.OnClick_Apply");
		Assert.Equal("한 명이상 배치를 해야합니다.", Toast.Instance.normalLabel.text);
		// The refused apply leaves the four allocated heroes in place.
		Assert.Equal(4, DataManager.Instance.userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All).Count);
	}
}
