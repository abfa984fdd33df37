/*
 * Battle tests that drive the running game through a Play harness. Each test makes a Play in a
 * using block, starts the game, then acts on it through text commands ("tap Type#index.Method",
 * "show Type"), direct calls on the managers' singletons and reflection on private members. It
 * advances game time with Host.Run or RunUntil, a condition plus a limit. It then checks the
 * stored data, the shown UI text and the units' state. BattleTests follows whole play flows, and
 * BattleRuleTests checks single damage, skill and stat rules on the starting allies.
 */
using System.Reflection;
using Server1;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// The value kept in the save data's asset array, indexed by the enum value, so a test can
	/// check that an amount was stored and not only shown.
	/// </summary>
	static long Stored(eAssetType type) => DataManager.Instance.userData.userSaveData.asset[(int)type];

	[Fact]
	public void WonStagesGiveGoldSilverAndDropsAndMoveTheStageOn()
	{
		using Play p = new Play();
		p.StartGame();
		// Seeds Unity's random generator so the random draws of this run are the same every time.
		Random.InitState(5);
		int emptySlots = InventoryManager.Instance.GetEmptySlotCount();
		p.RunUntil(() => p.Do("show GameManager").Contains("stage: STAGE 5"), 45);
		// Stage 1 replays the starting level (log3 1 + 2), stages 2 to 4 are first clears (3s + 2).
		Assert.Equal(2 + 8 + 11 + 14, DataManager.Instance.userData.GetAssetAmount(eAssetType.Gold));
		long silver = DataManager.Instance.userData.GetAssetAmount(eAssetType.Silver);
		Assert.True(silver > 0);
		Assert.Equal(Stored(eAssetType.Silver), silver);
		// Pauses the battle, so amounts stop changing while the test waits for AssetUI to show the
		// stored silver.
		p.Do("tap BuffItem#0.OnClick_Item");
		p.RunUntil(() => p.Do("show AssetUI").Contains("amount: " + Stored(eAssetType.Silver) + "\n"), 5);
		Assert.Contains("defaultAsset1/amount: 35", p.Do("show AssetUI"));
		// Fewer empty inventory slots than at the start means the stage drops went into the
		// inventory.
		Assert.True(InventoryManager.Instance.GetEmptySlotCount() < emptySlots);
	}

	[Fact]
	public void LostStageGoesBackFourStages()
	{
		using Play p = new Play();
		p.StartGame();
		GameManager.Instance.SetCurrentStage(60);
		GameManager.Instance.StartStage(true);
		// The test only waits for the stage number to fall from 60 to 56, four stages back.
		p.RunUntil(() => GameManager.Instance.GetCurrentStage() == 56, 40);
		Assert.Contains("stage: STAGE 56", p.Do("show GameManager"));
	}

	[Fact]
	public void TappingAHeroOnTheFieldSelectsIt()
	{
		using Play p = new Play();
		p.StartGame();
		HeroUI heroUI = p.Get<HeroUI>();
		Unit other = null;
		// Needs at least two allies; with only the selected hero, other stays null and the click
		// line throws.
		foreach (Unit unit in UnitManager.Instance.GetAllyList())
			if (unit.characterInfo != heroUI.GetSelectedHero()) other = unit;
		Engine.Click(Camera.main.WorldToScreenPoint(other.GetHitPos()));
		// One host step lets the click be handled before the selection is read.
		p.Host.Run(GameHost.Step);
		Assert.Equal(other.characterInfo, heroUI.GetSelectedHero());
	}

	[Fact]
	public void SkillTapCastsAndLongPressSwitchesAutoCast()
	{
		using Play p = new Play();
		p.StartGame();
		// skill is a private field of HeroSkillItem, so it is read by reflection.
		FieldInfo field = typeof(HeroSkillItem).GetField("skill", BindingFlags.NonPublic | BindingFlags.Instance);
		int n = 0;
		// Picks, among items 0 to 2, the skill with the least remaining time, so it becomes ready
		// soonest within the limit of 30.
		for (int i = 1; i < 3; i++)
			if (((SkillData)field.GetValue(p.Get<HeroSkillItem>(i))).GetRemainTime() < ((SkillData)field.GetValue(p.Get<HeroSkillItem>(n))).GetRemainTime()) n = i;
		SkillData skill = (SkillData)field.GetValue(p.Get<HeroSkillItem>(n));
		string item = "tap HeroSkillItem#" + n;
		Assert.True(skill.IsAuto());

		p.Do(item + ".OnPress");
		// Holding the press for 0.6 counts as a long press, which switches auto-cast off before
		// the release.
		p.Host.Run(0.6f);
		Assert.Contains("스킬 자동 시전이 비활성화 되었습니다.", p.Do("show Toast"));
		Assert.False(skill.IsAuto());
		p.Do(item + ".OnRelease");

		p.RunUntil(() => skill.IsReady(), 30);
		// With auto-cast off, the ready skill must still be ready a second later, because nothing
		// casts it.
		p.Host.Run(1);
		Assert.True(skill.IsReady());
		p.Do(item + ".OnPress");
		p.Do(item + ".OnRelease");
		// A short tap either queues the skill or has already cast it.
		Assert.True(skill.GetQueueingSkillToUse() || !skill.IsReady());

		p.Do(item + ".OnPress");
		p.Host.Run(0.6f);
		Assert.Contains("스킬 자동 시전이 활성화 되었습니다.", p.Do("show Toast"));
		Assert.True(skill.IsAuto());
	}

	[Fact]
	public void PauseItemPausesAndSpeedItemShowsOnlyWithBoughtTime()
	{
		using Play p = new Play();
		p.StartGame();
		BuffManager buffs = p.Get<BuffManager>();
		BuffItem pause = buffs.buffItem[0], speed = buffs.buffItem[1];
		Assert.False(speed.gameObject.activeSelf);

		p.Do("tap BuffItem#0.OnClick_Item");
		Assert.True(UIManager.Instance.IsPause());
		Assert.Contains("게임이 일시 정지 되었습니다.", p.Do("show Toast"));
		p.Do("tap BuffItem#0.OnClick_Item");
		Assert.False(UIManager.Instance.IsPause());
		Assert.Contains("게임 일시 정지가 해제 되었습니다.", p.Do("show Toast"));

		// Giving speed time makes the speed item show, with double speed already on: the first tap
		// turns it off (1.5) and the second turns it back on (2.5).
		buffs.AddBuff(eBuffMenuType.Speed, 1200);
		Assert.True(speed.gameObject.activeSelf);
		p.Do("tap BuffItem#1.OnClick_Item");
		Assert.Equal(1.5f, GameManager.Instance.GetGameSpeed());
		Assert.Contains("게임 속도 2배속이 비활성화 되었습니다.", p.Do("show Toast"));
		p.Do("tap BuffItem#1.OnClick_Item");
		Assert.Equal(2.5f, GameManager.Instance.GetGameSpeed());
		Assert.Contains("게임 속도 2배속이 활성화 되었습니다.", p.Do("show Toast"));
	}
}

public class BattleRuleTests
{
	/// <summary>
	/// A BulletInfo carrying only an effect type and value, added straight to a unit as an effect.
	/// </summary>
	static BulletInfo Effect(eSkillEffectType type, float value) => new BulletInfo { skillEffectType = type, skillEffectValue = value };

	[Fact]
	public void CritsDoubleJobBonusFollowsTheAttackerReflectLowersTheHPLossAndHPStealIsLoggedAsTaken()
	{
		using Play p = new Play();
		p.StartGame();
		Unit defender = UnitManager.Instance.GetAllyList()[0], attacker = UnitManager.Instance.GetAllyList()[1];
		// Levelling the defender keeps it alive through the hits below.
		defender.characterInfo.DoLevelUp(30);
		Assert.True(defender.GetCurHP() > 200);
		attacker.AddBullet(Effect(eSkillEffectType.RageOfBlood, 10f));
		// hit is the defender's Defence plus 50, so the asserts below expect 50 per plain hit;
		// with zero DamageReduce and CriticalDamage, the RageOfBlood hit is expected to lose
		// exactly 2 * 50 = 100.
		long hit = defender.GetStatLongValue(eStatType.Defence) + 50, plain = 50;
		Assert.Equal(0f, defender.GetStatFloatValue(eStatType.DamageReduce));
		Assert.Equal(0f, attacker.GetStatFloatValue(eStatType.CriticalDamage));

		long hp = defender.GetCurHP();
		defender.SetDamage(attacker, eDamageType.PhysicsDamage, hit);
		Assert.Equal(2 * plain, hp - defender.GetCurHP());

		long logged = DPSManager.Instance.GetTotalDamage(eGameType.Stage);
		hp = defender.GetCurHP();
		// With HPSteel at 0.01, the HP lost is 1% of max HP (300 max HP gives 3), and the same
		// amount is logged in DPSManager.
		defender.SetDamage(attacker, eDamageType.PhysicsDamage, hit, eSkillEffectType.HPSteel, 0.01f);
		Assert.Equal(hp - defender.GetCurHP(), DPSManager.Instance.GetTotalDamage(eGameType.Stage) - logged);
		Assert.InRange(hp - defender.GetCurHP(), 1, hit - 1);
		Assert.Equal(Util.ToLong((float)defender.GetMaxHP() * 0.01f), hp - defender.GetCurHP());

		UserArtifactInfo staff = DataManager.Instance.userData.userArtifactData.artifactList.Find(a => a.GetAbility() == eArtifactAbilityType.MageAttackIncrease);
		staff.purchased = staff.allocated = true;
		staff.UpdateInfo();
		float bonus = DataManager.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.MageAttackIncrease);
		Assert.True(bonus > 0);
		Assert.Equal(eUnitJob.DarkMage, Util.GetUnitJob(attacker.unitID));
		// Restoring full HP keeps the defender alive for the boosted hit.
		defender.SetHP(defender.GetMaxHP());
		hp = defender.GetCurHP();
		defender.SetDamage(attacker, eDamageType.PhysicsDamage, hit);
		// Worked example with Defence 20 (hit 70) and bonus 0.1: ToLong(77) = 77, 77 - 70 + 50 =
		// 57, doubled to 114.
		Assert.Equal(2 * (Util.ToLong(hit + hit * bonus) - hit + plain), hp - defender.GetCurHP());
		// Unallocating the artifact stops its bonus from changing the reflect check that follows.
		staff.allocated = false;

		defender.AddBullet(Effect(eSkillEffectType.DamageReflect, 0.5f));
		hp = defender.GetCurHP();
		defender.SetDamage(attacker, eDamageType.PhysicsDamage, hit);
		// With the 0.5 reflect, the doubled 100 drops to 50.
		Assert.Equal(plain, hp - defender.GetCurHP());

	}

	[Fact]
	public void LevelledSkillsWidenTargetsAndKeepTheirDurationAndValue()
	{
		using Play p = new Play();
		p.StartGame();
		Unit hero = UnitManager.Instance.GetAllyList()[0];
		foreach (eSkillID id in new[] { eSkillID.BloodLust, eSkillID.MagicShield, eSkillID.HolyDefense })
		{
			SkillData skill = new SkillData(id, hero, 0);
			// MagicShield is set to level 1, and the other two skills to level 300.
			skill.SetLevel(id == eSkillID.MagicShield ? 1 : 300);
			skill.SetAndUseSkill(hero);
		}
		p.Host.Run(1);
		Assert.All(UnitManager.Instance.GetAllyList(), ally =>
		{
			Assert.Equal(0.2f, ally.GetEffectValue(eSkillEffectType.BloodLust));
			Assert.Equal(0.599f, ally.GetEffectValue(eSkillEffectType.ReduceDamage), 3);
		});
		// Exactly three allies must carry InvincibleMagic.
		Assert.Equal(3, UnitManager.Instance.GetAllyList().FindAll(ally => ally.GetEffectValue(eSkillEffectType.InvincibleMagic) > 0).Count);

		// The extra enemies make at least 6 targets, so the level-300 MultiShot can fire its 6
		// arrows.
		UnitManager.Instance.CreateUnit(eUnitTeam.Enemy, false);
		Assert.True(UnitManager.Instance.GetAliveUnitCount(eUnitTeam.Enemy) >= 6);
		// Only arrows made after this count, so any arrows already flying are not included.
		int arrows = Arrows();
		SkillData multiShot = new SkillData(eSkillID.MultiShot, hero, 0);
		multiShot.SetLevel(300);
		multiShot.SetAndUseSkill(hero);
		Assert.Equal(6, Arrows() - arrows);

		// A melee unit walks up for a targeted skill and casts a debuff where it stands.
		Unit melee = UnitManager.Instance.GetAllyList().Find(u => u.IsMelee());
		// currentSkill and DoIdle are private, so the test sets the skill and runs one idle step
		// through reflection.
		FieldInfo current = typeof(Unit).GetField("currentSkill", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (eSkillID id in new[] { eSkillID.Blow, eSkillID.PoisonCloud })
		{
			current.SetValue(melee, new SkillData(id, melee, 0));
			melee.SetCurState(eUnitState.IDLE);
			typeof(Unit).GetMethod("DoIdle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(melee, null);
			// Blow makes the melee unit walk (MOVE), while PoisonCloud is cast where it stands
			// (SKILL).
			Assert.Equal(id == eSkillID.Blow ? eUnitState.MOVE : eUnitState.SKILL, melee.GetCurState());
		}
		// Clearing the skill stops the test's skill from lingering on the unit.
		current.SetValue(melee, null);
	}

	[Fact]
	public void ElitesOutmatchTheNormalEnemiesOfTheirStage()
	{
		using Play p = new Play();
		p.StartGame();
		GameManager.Instance.SetCurrentStage(100);
		Unit enemy = (Unit)System.Array.Find(Object.FindObjectsOfType(typeof(Unit)), u => !((Unit)u).IsAlly() && !((Unit)u).IsDead());
		// SetStat recomputes the stats, first for a normal enemy and then as an Elite.
		enemy.SetStat();
		long normal = enemy.GetStatLongValue(eStatType.Attack);
		enemy.unitLevelType = eUnitLevelType.Elite;
		enemy.SetStat();
		Assert.True(enemy.GetStatLongValue(eStatType.Attack) > normal);
	}

	static int Arrows() => System.Array.FindAll(Object.FindObjectsOfType(typeof(Bullet)), b => ((Bullet)b).bi.ani == "MissileFireN").Length;

	[Fact]
	public void KillSilverArrivesWhenTheScreenChangesDuringTheCoinFlight()
	{
		using Play p = new Play();
		p.StartGame();
		// Pausing first keeps kills from adding silver during the check.
		p.Do("tap BuffItem#0.OnClick_Item");
		p.Host.Run(2);
		long silver = DataManager.Instance.userData.GetAssetAmount(eAssetType.Silver);
		PoolingObjectInfo coins = PoolingManager.Instance.GetPoolingObject(eGamePrefabType.UI, "GettingAssetEffect");
		coins.go.GetComponent<GettingAssetEffect>().StartAni(coins, eAssetType.Silver, 40);
		// Switching to the inventory screen while the coins fly removes the silver item from
		// AssetUI, yet the 40 silver must still arrive.
		p.Do("tap MainMenu.OnClick_Inventory");
		p.Host.Run(2);
		Assert.Null(AssetUI.Instance.GetAssetItem(eAssetType.Silver));
		Assert.Equal(silver + 40, DataManager.Instance.userData.GetAssetAmount(eAssetType.Silver));
	}
}
