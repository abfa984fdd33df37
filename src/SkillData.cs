/*
 * Defines one hero skill. A large per-skill switch loads the skill's stats: cooldown, damage
 * factors, targets, icon and level-up rules. When it is given a caster, the same switch also fills
 * BulletInfo objects and hands them to BulletManager to fire the skill. SetAndUseSkill is the
 * single entry point for both jobs: the constructors call it without a caster only to load stats,
 * and a battle cast calls it with the caster. BattleUpdate runs the cooldown, while SetReadySkill
 * and SetUseSkill switch the ready state between casts. The level drives damage, effect strength,
 * duration, target count and upgrade cost, and a family of string builders turns these numbers
 * into localized description and tooltip text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Server1;
using JsonFx.Json;

/// <summary>
/// skillID and level are not declared here, so they come from SkillDataClass. Every stat field
/// below is written by the setup case for the current skillID. A field that a case does not assign
/// keeps its initial value or whatever an earlier call left in it.
/// </summary>
public class SkillData : SkillDataClass
{ 
	/// <summary>
	/// JsonIgnoreAttribute keeps the UI atlas and the icon name out of JsonFx serialization. Both
	/// are assigned again on every SetAndUseSkill call, so they never need to be stored.
	/// </summary>
	[JsonIgnoreAttribute]
	public UIAtlas atlas;
	[JsonIgnoreAttribute]
	public string icon = string.Empty;
	
	/// <summary>
	/// Decides whether CanUseSkill refuses the skill (Passive), which level Reset restores, and
	/// which damage, type and duration lines the description builders emit.
	/// </summary>
	eSkillType 		skillType;
	
	/// <summary>
	/// Base cooldown in seconds as set by the skill's case. GetCoolTime and GetJustCoolTime derive
	/// the effective value from it and cache the result in lastCoolTime.
	/// </summary>
	float 			coolTime;		// 쿨타임
	/// <summary>
	/// Multiplies every level cost in GetCost. A factor of 3 (EarthQuake, PoisonCloud, MinorHeal)
	/// makes each upgrade three times as expensive as a factor-1 skill.
	/// </summary>
	float 			costFactor = 1.0f;		// 코스트 팩터
	/// <summary>
	/// Damage multiplier at level 1. GetDamageFactor adds increaseValueFactor for each level above
	/// 1, but only for skills that carry a DamageIncrease or HealAmountIncrease entry.
	/// </summary>
	float 			baseDamageFactor = 1.5f;	// 기본 데미지 팩터
	/// <summary>
	/// Base target count. GetTargetCount grows it with level only when the skill has a
	/// TargetCountIncrease entry. Otherwise this number is used as it stands.
	/// </summary>
	int				targetCount = 1;	// 타겟 수
	/// <summary>
	/// Share of one full hit that each bullet or target receives. RapidShot sets 1/5 for its five
	/// arrows and MultiShot 1/3. Every other skill deals the whole hit per target.
	/// </summary>
	float 			damagePerTarget = 1.0f; // 타겟당 데미지
	/// <summary>
	/// Per-level addition to the damage factor. At 0.02, level 11 adds 10 × 0.02 = 0.2 to the base
	/// factor.
	/// </summary>
	float 			increaseValueFactor = 0.005f;
	/// <summary>
	/// Cached effective cooldown. It is valid only while needToUpdateCoolTime is false; both
	/// GetCoolTime and GetJustCoolTime overwrite it.
	/// </summary>
	float			lastCoolTime;
	
	eDamageType 	damageType = eDamageType.PhysicsDamage;	//  데미지 속성	
	eTargetType 	targetType = eTargetType.Enemy;	//  타겟 속성
	
	/// <summary>
	/// Splash radius copied onto bullets. A value of 0 means no splash, and it also hides the
	/// radius line in the descriptions.
	/// </summary>
	float 			affectRange;	// 영향 범위
	float 			affectRangeDamageFactor;	// 영향 범위 데미지 팩터
	
	float  			durationTime; // 지속 시간 - 0 이상이면 설정된 시간만큼 스킬 이펙트가 남아 있게됨.
	/// <summary>
	/// Only the three FlyToDirection skills set this, to 0.6. Any nonzero value adds the
	/// penetration-damage line to the text.
	/// </summary>
	float 			penetrationDamageFactor; // 관통 데미지의 팩터
	eSkillEffectType skillEffectType; // 특수 효과의 타입
	float 			skillEffectValue;
	eBuffType 		buffType; // 버프 타입
	/// <summary>
	/// Set only by RapidShot, where it also divides damagePerTarget so the five arrows add up to
	/// one hit.
	/// </summary>
	int 			bulletCount; // 실제 불렛의 수
	/// <summary>
	/// Level cap. A value of 0 means CanLevelUp allows any level, while SetLevel then clamps to
	/// 600.
	/// </summary>
	int				limitLevel;
	
	/// <summary>
	/// Level-up rules of the current skill. The list is rebuilt on every SetAndUseSkill call. Its
	/// entries decide which stats scale with level, and their maxValue sets each cap. It never
	/// holds more than two entries.
	/// </summary>
	List<LevelUpIncreaseInfo> levelUpIncreaseInfoList = new List<LevelUpIncreaseInfo>();
	eConditionToUse	conditionToUse;
	
	/// <summary>
	/// BulletInfo being filled for the current cast. It is reassigned on each call, either from an
	/// EffectManager effect or as a new instance.
	/// </summary>
	BulletInfo  	bi;
	/// <summary>
	/// Owner unit set by SetCaster. It is null on the hero screen, which makes GetCoolTime return
	/// the base cooldown. GetDamage reads this field, not the caster parameters of the setup
	/// methods.
	/// </summary>
	Unit  			caster;
	/// <summary>
	/// Copied from the caster in SetCaster. It is part of the PlayerPrefs key and is used to pick
	/// the class label in GetDamageString.
	/// </summary>
	eUnitID 		unitID;
	/// <summary>
	/// Seconds of cooldown elapsed since the last cast or reset. SetReadySkill pins it at the full
	/// cooldown.
	/// </summary>
	float 			sumTime;	
	/// <summary>
	/// True from the moment the cooldown runs out until SetUseSkill or ResetSkill clears it.
	/// BattleUpdate stops counting while it is set.
	/// </summary>
	bool  			readySkill;
	/// <summary>
	/// Slot number. It selects the SKILL or CASTING_SKILL unit state and is part of the PlayerPrefs
	/// key.
	/// </summary>
	int				skillIndex;
	/// <summary>
	/// Set from outside through SetQueueingSkillToUse. SetUseSkill and ResetSkill clear it.
	/// </summary>
	bool			queueingSkillToUse;	
	/// <summary>
	/// Starts true so the first GetCoolTime call with a caster computes the cache. BattleUpdate
	/// raises it every half second, and DoIncreaseLevel raises it after a level-up.
	/// </summary>
	bool 			needToUpdateCoolTime = true;
	/// <summary>
	/// Time accumulated toward the next cooldown recomputation. It resets to 0 once 0.5 s have
	/// passed.
	/// </summary>
	float 			sumTimeForUpdateCoolTime;
	UserCharacterInfo hero;

	/// <summary>
	/// Loads no stats. The fields keep their initial values until SetAndUseSkill runs.
	/// </summary>
	public SkillData()
	{
	}
	
	/// <summary>
	/// For the hero screen. No caster is set, so SetAndUseSkill only fills in the stats and icon
	/// and fires nothing. `hero` is set only here; GetDamageString reads hero.unitID, or the
	/// caster's unitID for a battle skill.
	/// </summary>
	public SkillData(UserCharacterInfo hero, eSkillID skillID, int skillIndex)
	{
		this.hero = hero;
		this.skillID = skillID;
		this.skillIndex = skillIndex;
		SetAndUseSkill();
	}
	
	public SkillData(eSkillID skillID, Unit caster, int skillIndex)
	{
		this.skillID = skillID;
		this.skillIndex = skillIndex;
		// SetCaster runs first so that unitID is known when SetCaster builds and caches the
		// PlayerPrefs key.
		SetCaster(caster);
		// Called without an argument, so this only loads the stats for skillID and fires nothing.
		SetAndUseSkill();
		// Seeds the cache with the base cooldown. needToUpdateCoolTime is still true, so the first
		// GetCoolTime call replaces this with the stat-adjusted value.
		this.lastCoolTime = this.coolTime;
	}
	/// <summary>
	/// Raised by SetReadySkill each time the cooldown completes, with this skill as its argument.
	/// </summary>
	public event SkillReadyEventHandler skillReadyEvent;
	
	/// <summary>
	/// Per-frame cooldown tick. It does nothing while the skill is ready. Otherwise it adds the
	/// frame's delta to sumTime until sumTime reaches GetCoolTime, then marks the skill ready.
	/// Example: with a 17 s cooldown and 0.1 s frames, the call after sumTime first reaches 17 runs
	/// SetReadySkill.
	/// </summary>
	public void BattleUpdate()
	{
		if (this.readySkill)
			return;

		// Every 0.5 s of accumulated time the cached cooldown is marked stale. Changes to the
		// caster's Cooltime stat or BloodLust effect therefore reach GetCoolTime without a full
		// recomputation every frame.
		if (false == needToUpdateCoolTime)
		{
			if (sumTimeForUpdateCoolTime < 0.5f)
				sumTimeForUpdateCoolTime += GameManager.Instance.GetDeltaTime();
			else 
			{
				needToUpdateCoolTime = true;
				sumTimeForUpdateCoolTime = 0.0f;
			}
		}
		
		// Readiness is detected on the call after sumTime reaches the cooldown, not on the call
		// that crosses it. This delays the ready state by at most one frame.
		if (sumTime < GetCoolTime())
			sumTime += GameManager.Instance.GetDeltaTime();
		else
			SetReadySkill();
	}
	
	/// <summary>
	/// Loads the stats for skillID and, when a caster is passed, also fires the skill. Without a
	/// caster the per-skill setup only assigns fields. With one, the setup also creates bullets,
	/// then the cooldown restarts, the unit is told it used a skill, and the sound plays.
	/// </summary>
	public void SetAndUseSkill(Unit caster = null)
	{
		// Cleared first because every setup case appends its entries. Without the clear, each call
		// would add another copy and the list would keep growing.
		levelUpIncreaseInfoList.Clear();
		// The bullets below dereference caster.GetTarget(). A caster without a target is therefore
		// returned to IDLE and nothing is fired, and the cooldown is not restarted.
		if (caster != null && caster.IsTargetIsNull())
		{
			caster.SetCurState(eUnitState.IDLE);
			return;
		}

		// GetSkillBulletType routes the skill to the setup method that holds its case. Any ID not
		// listed there goes to SetAndUseSkillDirect.
		switch (GetSkillBulletType())
		{
		case eBulletType.Direct:
			SetAndUseSkillDirect(caster);
			break;
		case eBulletType.FlyToGoal:
			SetAndUseSkillFlyToGoal(caster);
			break;
		case eBulletType.FlyToDirection:
			SetAndUseSkillFlyToDirection(caster);
			break;
		case eBulletType.DelayDamage:
			SetAndUseSkillDelayDirect(caster);
			break;
		// CurveToGoal (RapidShot) and Bullet (MultiShot) share one setup method.
		case eBulletType.CurveToGoal:
		case eBulletType.Bullet:
			SetAndUseSkillBullet(caster);
			break;
		}
		// Only a real cast restarts the cooldown, notifies the unit and plays the sound. The
		// stats-only path leaves the ready state untouched.
		if (caster != null)
		{
			SetUseSkill();
			caster.SetUseSkill();
			PlaySkillSound();
		}
	}
	
	/// <summary>
	/// Holds every skill whose bullet type maps to Direct. Each case first assigns stats and
	/// level-up entries, then aims and fires only if caster is non-null. The order within a case
	/// matters: GetDamage, GetSkillEffectValue, GetTargetCount and GetDurationTime all read
	/// levelUpIncreaseInfoList, so the entries must be added before these calls.
	/// </summary>
	void SetAndUseSkillDirect(Unit caster = null)
	{
		switch (skillID)
		{
		// Single-target hit on the caster's current target, with a 2 s effect lifetime.
		case eSkillID.Blow:		// 강타
			Effect effect = EffectManager.GetEffect(eEffectType.BloodEffect1Flash);
			bi = effect.GetBulletInfo();
			
			// The stat assignments run even without a caster, so the hero screen can show
			// cooldown, cost and damage for the skill.
			skillType = eSkillType.Active;
			atlas = UIManager.Instance.spellIcon1; icon = "0045_swordstrike_64";
			coolTime = 17.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.02f;
			durationTime = 0.0f;
			
			// This DamageIncrease entry is what makes GetDamageFactor grow with level. Its
			// maxValue of 0 is never used, because the level-up text shows no cap for this type.
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			// Everything inside this check needs the live battle: the target, the caster's attack
			// through GetDamage, and the splash data.
			if (caster != null)
			{
				bi.finishTime = 2.0f;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				// GetDamage reads the caster field set by SetCaster, not this method's parameter.
				bi.damage = GetDamage();
				bi.affectRange = this.affectRange;
				bi.affectRangeDamageFactor = this.affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = this.skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Direct hit that also steals life. A skillEffectValue of 0.3 is the steal rate at level
		// 1.
		case eSkillID.HPSteel:	// 생명력 스틸
			skillType = eSkillType.Active;
			atlas = UIManager.Instance.spellIcon2; icon = "s_020";
			coolTime = 32.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.02f;
			durationTime = 0.0f;
			skillEffectType = eSkillEffectType.HPSteel;
			skillEffectValue = 0.3f;

			// HPSteelRate caps the steal rate at maxValue × 0.01 = 0.8 in
			// GetLevelUpIncreaseTypeValue.
			this.levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.HPSteelRate,
					maxValue = 80.0f
				}
			);
			
			this.levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.BloodEffect1Flash);
			bi = effect.GetBulletInfo();
			bi.skillEffectType = this.skillEffectType;
			// Computed after the list is filled, because the cap comes from the HPSteelRate entry.
			// At level 101 the rate is 0.3 + 100 × 0.001 = 0.4.
			bi.skillEffectValue = GetSkillEffectValue();
			if (caster != null)
			{
				bi.finishTime = 2.0f;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = GetDamage();
				bi.affectRange = this.affectRange;
				bi.affectRangeDamageFactor = this.affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = this.skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;

		// LastHit's 0.5 is the HP threshold that the effect text shows as 50.0%. It does not grow
		// with level.
		case eSkillID.LastHit:	// 마지막 일격
			skillType = eSkillType.Active;
			atlas = UIManager.Instance.spellIcon2; icon = "sk_n09";
			coolTime = 21.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.02f;
			durationTime = 0.0f;
			
			skillEffectType = eSkillEffectType.LastHit;
			skillEffectValue = 0.5f;
			this.levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 80.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.BloodEffect1Flash);
			bi = effect.GetBulletInfo();
			bi.skillEffectType = this.skillEffectType;
			// Passed as is. GetSkillEffectValue has no LastHit case, so the text shows the same
			// 0.5.
			bi.skillEffectValue = this.skillEffectValue;
			if (caster != null)
			{
				bi.finishTime = 2.0f;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = GetDamage();
				bi.affectRange = this.affectRange;
				bi.affectRangeDamageFactor = this.affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = this.skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// costFactor 2 doubles the upgrade cost. An affectRange of 1.0 with factor 0.3 adds splash
		// around the target.
		case eSkillID.HeroSmash:	// 영웅의 일격
			skillType = eSkillType.Active;
			atlas = UIManager.Instance.spellIcon1; icon = "icon_64x64_45";
			coolTime = 32.0f;
			costFactor = 2.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRange = 1.0f;		
			affectRangeDamageFactor = 0.3f;
			increaseValueFactor = 0.02f;
			durationTime = 0.0f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.HitEffect1);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				bi.finishTime = 2.0f;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = GetDamage();
				bi.affectRange = this.affectRange;
				bi.affectRangeDamageFactor = this.affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = this.skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// The gore effect lasts durationTime (3 s) at the target's position and carries a splash
		// radius of 1.5.
		case eSkillID.Slaughter:	// 학살
			skillType = eSkillType.Active;
			atlas = UIManager.Instance.spellIcon2; icon = "s_018";
			coolTime = 43.0f;
			costFactor = 2.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRange = 1.5f;
			affectRangeDamageFactor = 0.5f;	
			increaseValueFactor = 0.02f;
			durationTime = 3.0f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.FX_Gore);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				// finishTime comes from durationTime instead of the fixed 2 s used by the other
				// single hits.
				bi.finishTime = durationTime;
				bi.addLayerOrder = true;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.initPos = caster.GetTarget().GetCurPos();
				bi.damage = GetDamage();
				bi.damageType = this.damageType;
				bi.affectRange = this.affectRange;
				bi.affectRangeDamageFactor = this.affectRangeDamageFactor;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Hit that carries a stun. The stun effect travels as multiBulletInfo, and its lifetime is
		// skillEffectValue (3 s).
		case eSkillID.ShieldHit:	// 방패 가격
			skillType = eSkillType.Active;
			atlas = UIManager.Instance.spellIcon1; icon = "0056_shieldbash_64";
			coolTime = 29.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.5f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.02f;
			skillEffectType = eSkillEffectType.Stun;
			buffType = eBuffType.Debuff;
			skillEffectValue = 3.0f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.HitEffect1);
			bi = effect.GetBulletInfo();
			// multiBulletInfo is built even without a caster. Only its parent transform needs a
			// target, and that is set below.
			bi.multiBulletInfo = EffectManager.GetEffect(eEffectType.StunEffect).GetBulletInfo();
			bi.multiBulletInfo.finishTime = skillEffectValue;
			bi.multiBulletInfo.buffType = buffType;
			bi.multiBulletInfo.skillEffectType = skillEffectType;
			bi.multiBulletInfo.justEffect = true;
			if (caster != null)
			{
				bi.finishTime = 2.0f;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.initPos = caster.GetTarget().GetCurPos();
				bi.damage = GetDamage();
				// The stun visual is parented to the target's effect container, of the container
				// type the stun effect asks for.
				bi.multiBulletInfo.parentTranform = caster.GetTarget().GetEffectContainer(bi.multiBulletInfo.containerType);
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
				
		// Hits up to targetCount (9) nearest enemies. EarthQuake has no TargetCountIncrease entry,
		// so the count does not grow with level.
		case eSkillID.EarthQuake:	// 지진
			skillType = eSkillType.Active;
			atlas = UIManager.Instance.spellIcon1; icon = "Seismic Slam 01";
			coolTime = 55.0f;
			costFactor = 3.0f;
			targetCount = 9;
			baseDamageFactor = 1.0f;
			increaseValueFactor = 0.02f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			damageType = eDamageType.MagicDamage;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.GroundImpact);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				// Each target gets the full GetDamage. The same bi instance is refilled and passed
				// to CreateBullet once per target.
				List<Unit> targetList = UnitManager.Instance.GetNearestEnemy(caster,targetCount);
				for (int i = 0; i < targetList.Count; ++i)
				{
					Unit target = targetList[i];
					bi.attacker = caster;
					bi.target = targetList[i];
					bi.damage = GetDamage();
					bi.parentTranform = target.GetEffectContainer(bi.containerType);
					bi.finishTime = 0.5f;
					bi.damageType = this.damageType;
					bi.skillType = skillType;

					BulletManager.Instance.CreateBullet(bi);
				}
			}
			break;

		// Single hit with 1.5 splash at 50%, shown at the target's position.
		case eSkillID.GroundRockHit:	// 지면 강타
			skillType = eSkillType.Active;
			atlas = UIManager.Instance.spellIcon1; icon = "icon_64x64_120";
			coolTime = 45.0f;
			costFactor = 2.0f;
			targetCount = 1;
			baseDamageFactor = 1.0f;
			increaseValueFactor = 0.02f;
			damageType = eDamageType.MagicDamage;
			
			affectRange = 1.5f;
			affectRangeDamageFactor = 0.5f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.GroundRockHit);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				bi.finishTime = 2.0f;
				bi.addLayerOrder = false;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.initPos = caster.GetTarget().GetCurPos();
				// Same formula as GetDamage, written out with this method's caster parameter.
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				bi.affectRange = this.affectRange;
				bi.affectRangeDamageFactor = this.affectRangeDamageFactor;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Stationary effect at the caster's own position. It deals no damage (damageType None) and
		// applies AllDamageHitRateReduce for durationTime (5 s).
		case eSkillID.Smoke:	// 연막
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "ff_02";
			coolTime = 45.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damageType = eDamageType.None;
			
			durationTime = 5.0f;
			skillEffectType = eSkillEffectType.AllDamageHitRateReduce;
			skillEffectValue = 0.3f;
			buffType = eBuffType.Buff;
			// targetType None makes GetTargetString return empty, so the descriptions show no
			// target line.
			targetType = eTargetType.None;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.EnemyHitRateReduce,
					maxValue = 80.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.Smoke);
			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.skillType = this.skillType;
			bi.skillEffectType = this.skillEffectType;
			// With EnemyHitRateReduce capped at 80, level 201 gives 0.3 + 200 × 0.001 = 0.5.
			bi.skillEffectValue = GetSkillEffectValue();
			
			if (caster != null)
			{
				bi.finishTime = durationTime;
				bi.addLayerOrder = true;
				bi.attacker = caster;
				bi.initPos = caster.GetCurPos();
				bi.damageType = this.damageType;
				bi.justEffect = true;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Cloud at the target's position with radius 1.5 for 3 s. Its per-tick value grows with
		// level up to the 0.3 cap of HPReduceRate.
		case eSkillID.PoisonCloud:	// 독 구름
			skillType = eSkillType.ActiveDebuff;
			atlas = UIManager.Instance.spellIcon2; icon = "s_016";
			coolTime = 70.0f;
			costFactor = 3.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damageType = eDamageType.None;
			
			durationTime = 3.0f;
			affectRange = 1.5f;
			skillEffectType = eSkillEffectType.PoisonCloud;
			skillEffectValue = 0.1f;
			buffType = eBuffType.Debuff;
			targetType = eTargetType.None;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.HPReduceRate,
					maxValue = 30.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.PoisonCloud);
			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.skillType = skillType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = GetSkillEffectValue();
			// One-second interval between the cloud's damage ticks.
			bi.tickTimeToDamage = 1.0f;
			bi.affectRange = this.affectRange;
			
			if (caster != null)
			{
				bi.finishTime = durationTime;
				bi.addLayerOrder = true;
				bi.attacker = caster;
				// Centered on the caster's target, whereas Smoke sits on the caster.
				bi.initPos = caster.GetTarget().GetCurPos();
				bi.damageType = this.damageType;
				bi.justEffect = true;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Self buff whose duration grows with level, capped at GetMinCoolTime (10 s). At level 201
		// it lasts 5 + 200 × 0.01 = 7 s.
		case eSkillID.AttackSpeedBuff:	// 공속 버프
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon1; icon = "icon_64x64_87";
			coolTime = 35.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			durationTime = 5.0f;
			skillEffectType = eSkillEffectType.AttackSpeedUp;
			buffType = eBuffType.Buff;
			targetType = eTargetType.Self;
			skillEffectValue = 0.3f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.SkillDurationTimeIncrease,
					maxValue = GetMinCoolTime()
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.AttackSpeedIncrease,
					maxValue = 80.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.VisionBuff);
			bi = effect.GetBulletInfo(); 
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = GetSkillEffectValue();
			if (caster != null)
			{
				// Uses the level-scaled GetDurationTime rather than the raw durationTime.
				bi.finishTime = GetDurationTime();
				bi.attacker = caster;
				// The target is the caster itself, and the effect is parented to the caster's own
				// container.
				bi.target = caster;
				bi.justEffect = true;
				bi.parentTranform = caster.GetEffectContainer(bi.containerType);
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Debuff on up to 3 random enemies. limitLevel 500 caps its level.
		case eSkillID.Blind:		// 블라인드
			skillType = eSkillType.Debuff;
			atlas = UIManager.Instance.spellIcon1; icon = "0043_purpledebuff_64";
			targetCount = 3;
			coolTime = 36.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			durationTime = 5.0f;
			skillEffectType = eSkillEffectType.AttackDamageReduce;
			skillEffectValue = 0.2f;
			buffType = eBuffType.Debuff;
			limitLevel = 500;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.SkillDurationTimeIncrease,
					maxValue = GetMinCoolTime()
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageDecrease,
					maxValue = 80.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.Blind);
			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = GetSkillEffectValue();
			if (caster != null)
			{
				// Uses the raw targetCount, since Blind has no TargetCountIncrease entry.
				List<Unit> targetUnitList = UnitManager.Instance.GetRandomEnemy(caster, targetCount);
				for (int i = 0; i < targetUnitList.Count; ++i)
				{
					Unit target = targetUnitList[i];
					bi.parentTranform = target.GetEffectContainer(bi.containerType);
					bi.finishTime = GetDurationTime();
					bi.attacker = caster;
					bi.target = target;
					bi.addLayerOrder = true;
					bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
					bi.damageType = this.damageType;
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}	
			}
			break;
		
		// Self buff that reflects damage. Its strength comes from the DamageReflectRate entry:
		// level 101 gives 0.4, capped at 0.8.
		case eSkillID.SpikyAura:	// 스파이크 아우라
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon2; icon = "sk_f_09";
			coolTime = 39.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			skillEffectType = eSkillEffectType.DamageReflect;
			skillEffectValue = 0.3f;
			buffType = eBuffType.Buff;
			targetType = eTargetType.Self;
			durationTime = 8.0f;
			limitLevel = 700;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageReflectRate,
					maxValue = 80.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.CFX_SpikyAura_Character);
			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = GetSkillEffectValue();
			if (caster != null)
			{
				// A fixed 8 s, because SpikyAura has no SkillDurationTimeIncrease entry.
				bi.finishTime = durationTime;
				bi.attacker = caster;
				bi.target = caster;
				bi.justEffect = true;
				bi.parentTranform = caster.GetEffectContainer(bi.containerType);
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Self buff whose value is scaled through the DamageDecrease entry, since
		// GetSkillEffectValue maps Gigantic there.
		case eSkillID.Gigantic:	// 거대화
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon2; icon = "1";
			coolTime = 34.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			skillEffectType = eSkillEffectType.Gigantic;
			skillEffectValue = 0.3f;
			buffType = eBuffType.Buff;
			targetType = eTargetType.Self;
			durationTime = 8.0f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageDecrease,
					maxValue = 80.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.BloodLust);
			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			// 0.3 + 0.001 per level above 1, capped at 0.8.
			bi.skillEffectValue = GetSkillEffectValue();
			if (caster != null)
			{
				bi.finishTime = durationTime;
				bi.attacker = caster;
				bi.target = caster;
				bi.justEffect = true;
				bi.parentTranform = caster.GetEffectContainer(bi.containerType);
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				bi.addLayerOrder = false;
				BulletManager.Instance.CreateBullet(bi);
			}
			
			break;
		
		// Only the duration grows with level, up to 10 s. The effect value stays at 0.3.
		case eSkillID.RageOfBlood:	// 피의 분노
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon2; icon = "s_061";
			coolTime = 28.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			skillEffectType = eSkillEffectType.RageOfBlood;
			skillEffectValue = 0.3f;
			buffType = eBuffType.Buff;
			targetType = eTargetType.Self;
			durationTime = 5.0f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.SkillDurationTimeIncrease,
					maxValue = GetMinCoolTime()
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.RageOfBlood);

			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			// Passed as is. GetSkillEffectValue has no RageOfBlood case either.
			bi.skillEffectValue = skillEffectValue;
			if (caster != null)
			{
				bi.finishTime = GetDurationTime();
				bi.attacker = caster;
				bi.target = caster;
				bi.justEffect = true;
				bi.parentTranform = caster.GetEffectContainer(bi.containerType);
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				bi.addLayerOrder = false;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Shields allies from the caster's team as ordered by GetSortyMinHPSameTeamUnitList, three
		// at base.
		case eSkillID.MagicShield:	// 마법 방패
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon1; icon = "icon_64x64_73";
			coolTime = 29.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 3;
			skillEffectType = eSkillEffectType.InvincibleMagic;
			skillEffectValue = 8.0f;
			// The duration starts equal to the 8 s immunity value. GetDurationTime then clamps it
			// to the SkillDurationTimeIncrease maxValue of 7.
			durationTime = this.skillEffectValue;
			buffType = eBuffType.Buff;
			targetType = eTargetType.Ally;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 3.0f
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.SkillDurationTimeIncrease,
					maxValue = 7.0f
				}
			);
			if (caster != null)
			{
				// With base 3 and a TargetCountIncrease cap of 3, GetTargetCount returns 3 for any
				// non-negative level.
				List<Unit> goalUnitList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(),GetTargetCount ());
				for (int i = 0; i < goalUnitList.Count; ++i)
				{
					Unit targetUnit = goalUnitList[i];
					
					effect = EffectManager.GetEffect(eEffectType.BlueSparkleShield);
					bi = effect.GetBulletInfo();
					bi.buffType = buffType;
					bi.justEffect = true;
					bi.attacker = caster;
					bi.target = targetUnit;
					bi.parentTranform = targetUnit.GetEffectContainer(bi.containerType);
					// Each ally gets its own BulletInfo, because the effect is fetched inside the
					// loop.
					bi.finishTime = GetDurationTime();
					bi.damageType = this.damageType;
					bi.skillEffectType = this.skillEffectType;
					bi.skillEffectValue = skillEffectValue;
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			
			break;
		
		// Same shape as MagicShield, but the target cap is 9.
		case eSkillID.PhysicsShield:	// 물리 방패
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon1; icon = "Elemental Shield";
			coolTime = 28.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 3;
			skillEffectType = eSkillEffectType.InvinciblePhysics;
			skillEffectValue = 8.0f;
			durationTime = this.skillEffectValue;
			buffType = eBuffType.Buff;
			targetType = eTargetType.Ally;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 9.0f
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.SkillDurationTimeIncrease,
					maxValue = 7.0f
				}
			);
			
			if (caster != null)
			{
				// At level 301 this asks for 3 + 3 = 6 allies.
				List<Unit> targetUnitList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(), GetTargetCount());
				for (int i = 0; i < targetUnitList.Count; ++i)
				{
					Unit targetUnit = targetUnitList[i];
					
					effect = EffectManager.GetEffect(eEffectType.RedSparkleShield);
					bi = effect.GetBulletInfo();
					bi.buffType = buffType;
					bi.justEffect = true;
					bi.attacker = caster;
					bi.target = targetUnit;
					bi.parentTranform = targetUnit.GetEffectContainer(bi.containerType);
					bi.finishTime = GetDurationTime();
					bi.damageType = this.damageType;
					bi.skillEffectType = this.skillEffectType;
					bi.skillEffectValue = skillEffectValue;
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			
			break;
		
		// Grants InvincibleAll to allies for a fixed 6 s. Its count grows by one per 100 levels up
		// to 6.
		case eSkillID.GodShield:	// 신의 방패
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon1; icon = "Divine Aura 01";
			coolTime = 65.0f;
			costFactor = 4.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			durationTime = 6.0f;
			skillEffectType = eSkillEffectType.InvincibleAll;
			buffType = eBuffType.Buff;
			targetType = eTargetType.Ally;
			limitLevel = 500;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 6.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.GodShield);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				List<Unit> goalUnitList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(),GetTargetCount ());
				for (int i = 0; i < goalUnitList.Count; ++i)
				{
					Unit targetUnit = goalUnitList[i];
					bi.justEffect = true;
					bi.buffType = buffType;
					bi.attacker = caster;
					bi.target = targetUnit;
					bi.parentTranform = targetUnit.GetEffectContainer(bi.containerType);
					bi.finishTime = GetDurationTime();
					bi.damageType = this.damageType;
					bi.skillEffectType = this.skillEffectType;
					// For this skill the bullet's effect value carries the duration, not a
					// percentage.
					bi.skillEffectValue = GetDurationTime();
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			
			break;
		
		// Damage-reduction buff whose value is scaled through DamageDecrease up to 0.8. The shared
		// bi is prepared once and refilled for each ally.
		case eSkillID.HolyDefense:	// 신성한 방패
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon1; icon = "Holy Shield";
			coolTime = 55.0f;
			costFactor = 4.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			durationTime = 8.0f;
			skillEffectType = eSkillEffectType.ReduceDamage;
			skillEffectValue = 0.3f;
			buffType = eBuffType.Buff;
			targetType = eTargetType.Ally;
			limitLevel = 500;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 6.0f
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageDecrease,
					maxValue = 80.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.HolyDefense);
			bi = effect.GetBulletInfo();
			// Set before the caster check so the stats-only path computes the same value that the
			// loop reassigns.
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = GetSkillEffectValue();
			if (caster != null)
			{
				List<Unit> goalUnitList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(),GetTargetCount ());
				for (int i = 0; i < goalUnitList.Count; ++i)
				{
					Unit targetUnit = goalUnitList[i];
					bi.justEffect = true;
					bi.attacker = caster;
					bi.target = targetUnit;
					bi.parentTranform = targetUnit.GetEffectContainer(bi.containerType);
					bi.finishTime = GetDurationTime();
					bi.damageType = this.damageType;
					bi.skillEffectType = this.skillEffectType;
					bi.skillEffectValue = GetSkillEffectValue();
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			break;
		
		// The heal uses the damage formula with damageType Heal. The factor is 0.5 + 0.001 per
		// level, so level 101 heals 0.6 × attack.
		case eSkillID.MinorHeal:	// 치유
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon1; icon = "0044_holyhand_64";
			coolTime = 22.0f;
			costFactor = 3.0f;
			baseDamageFactor = 0.5f;
			increaseValueFactor = 0.001f;
			durationTime = 1.0f;
			targetCount = 1;
			damageType = eDamageType.Heal;
			targetType = eTargetType.Ally;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.HealAmountIncrease,
					maxValue = 0.0f
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 9.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.HealEffect1);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				// Target count grows by one per 100 levels up to 9. At level 350 it is 1 + 3 = 4.
				List<Unit> targetList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(),GetTargetCount());
				for (int i = 0; i < targetList.Count; ++i)
				{
					Unit target = targetList[i];
					bi.attacker = caster;
					bi.target = target;
					bi.addLayerOrder = false;
					bi.parentTranform = target.GetEffectContainer(bi.containerType);
					// finishTime is the 1 s effect length. The heal amount itself travels in
					// bi.damage.
					bi.finishTime = durationTime;
					bi.skillEffectType = this.skillEffectType;
					bi.skillEffectValue = this.skillEffectValue;
					bi.damageType = this.damageType;
					bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			
			break;
		
		// Strikes at the target's position with 1.0 splash at 30%.
		case eSkillID.LightningBolt:	// 라이트닝
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "sk_n05";
			coolTime = 39.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRange = 1.0f;		
			affectRangeDamageFactor = 0.3f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.LightningBolt);
			
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.initPos = caster.GetTarget().GetCurPos();
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				bi.finishTime = 2.0f;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
			
		// Single-target magic hit, with the effect parented to the target's container.
		case eSkillID.DarkExplosion:	// 암흑 폭발
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon1; icon = "icon_64x64_81";
			coolTime = 28.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.DarkExplosion);
			bi = effect.GetBulletInfo();
			
			if (caster != null)
			{
				// Parenting to the target's container keeps the effect on the target.
				bi.parentTranform = caster.GetTarget().GetEffectContainer(bi.containerType);
				bi.finishTime = durationTime;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// After the black hole finishes, the BlackHoleExplosion effect plays and the hit sound is
		// played.
		case eSkillID.BlackHole:	// 블랙홀
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon1; icon = "Force Push 02";
			coolTime = 32.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRange = 1.5f;		
			affectRangeDamageFactor = 0.3f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.BlackHole);
			bi = effect.GetBulletInfo();
			// Without a caster finishTime stays at 1.2. With a caster it is reassigned to
			// durationTime below.
			bi.destroyAfterEffect = true;
			bi.finishTime = 1.2f;
			bi.hitSound = "boom_explosion";
			bi.finishEffect = EffectManager.GetEffect(eEffectType.BlackHoleExplosion);
			
			if (caster != null)
			{
				bi.parentTranform = caster.GetTarget().GetEffectContainer(bi.containerType);
				bi.finishTime = durationTime;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
			
		// Magic hit that also applies Chilling with value 0.5.
		case eSkillID.IceExplosion:	// 냉기 폭발
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon1; icon = "icon_64x64_2";
			coolTime = 21.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.05f;
			durationTime = 3.0f;
			damageType = eDamageType.MagicDamage;
			skillEffectType = eSkillEffectType.Chilling;
			skillEffectValue = 0.5f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.IceExplosion);
			bi = effect.GetBulletInfo();
			bi.skillEffectType = this.skillEffectType;
			// The raw 0.5 goes to the bullet. The effect text shows it as 50.0 via
			// GetSkillEffectValue's default case.
			bi.skillEffectValue = this.skillEffectValue;
			bi.finishTime = durationTime;
			if (caster != null)
			{
				bi.parentTranform = caster.GetTarget().GetEffectContainer(bi.containerType);
				bi.finishTime = durationTime;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Magic hit with 1.0 splash at 30%. Its cast sound is set in PlaySkillSound.
		case eSkillID.DeathExplosion:	// 죽음의 폭발
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon1; icon = "Raise Undead";
			coolTime = 39.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.3f;
			affectRange = 1.0f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.DeathExplosion);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				bi.parentTranform = caster.GetTarget().GetEffectContainer(bi.containerType);
				bi.finishTime = durationTime;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Single-target magic hit with an 8 s base cooldown.
		case eSkillID.ElectricExplosion:	// 전격 폭발
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "s_025";
			coolTime = 8.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.ElectricExplosion);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				bi.parentTranform = caster.GetTarget().GetEffectContainer(bi.containerType);
				bi.finishTime = durationTime;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Fire effect at the target's position with 1.5 splash at 30%.
		case eSkillID.LightExplosion:	// 섬광
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "10";
			coolTime = 18.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damagePerTarget = 1.0f;
			affectRange = 1.5f;		
			affectRangeDamageFactor = 0.3f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.MegaFire);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				bi.finishTime = durationTime;
				bi.addLayerOrder = true;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.initPos = caster.GetTarget().GetCurPos();
				bi.damageType = this.damageType;
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				// Damage lands 0.6 s after the effect starts.
				bi.delayDamageTime = 0.6f;
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
				bi.skillType = skillType;
				bi.finishTime = 2.0f;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
			
		// Puts up to GetTargetCount random enemies to sleep using the stun effect. The count grows
		// by one per 200 levels up to 6, and the duration by 0.01 s per level up to 10 s.
		case eSkillID.Sleep:	// 수면
			skillType = eSkillType.Debuff;
			atlas = UIManager.Instance.spellIcon2; icon = "p_sk_06";
			coolTime = 45.0f;
			costFactor = 3.0f;
			baseDamageFactor = 1.0f;
			targetCount = 3;
			damagePerTarget = 1.0f;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			limitLevel = 500;
			increaseValueFactor = 0.05f;
			durationTime = 4.0f;
			skillEffectType = eSkillEffectType.Stun;
			skillEffectValue = 4.0f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.SkillDurationTimeIncrease,
					maxValue = GetMinCoolTime()
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 6.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.SleepyEffect);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				// At level 101 this asks for 3 + 0 = 3 enemies.
				List<Unit> targetList = UnitManager.Instance.GetRandomEnemy(caster,GetTargetCount ());
				for (int i = 0; i < targetList.Count; ++i)
				{
					Unit target = targetList[i];
					// Targets whose job is Buffer are skipped and not replaced, so fewer enemies
					// than requested may sleep.
					if (target.GetJob() == eUnitJob.Buffer)
						continue;
						
					bi.attacker = caster;
					bi.target = target;
					// Sleep itself deals no damage. Only the child stun bullet matters.
					bi.damage = 0;
					bi.parentTranform = target.GetEffectContainer(bi.containerType);
					bi.finishTime = 2.0f;
					bi.damageType = this.damageType;
					// A fresh stun BulletInfo is created for each target, so each target gets its
					// own container and length.
					bi.multiBulletInfo = EffectManager.GetEffect(eEffectType.StunEffect).GetBulletInfo();
					bi.multiBulletInfo.justEffect = true;
					bi.multiBulletInfo.skillType = this.skillType;
					
					bi.multiBulletInfo.target = target;
					bi.multiBulletInfo.parentTranform = target.GetEffectContainer(bi.multiBulletInfo.containerType);
					// target.GetDebuffDuration receives the level-scaled duration: 4 s at level 1
					// and 5 s at level 101.
					bi.multiBulletInfo.finishTime = target.GetDebuffDuration(GetDurationTime());
					bi.multiBulletInfo.skillEffectType = eSkillEffectType.Stun;
					BulletManager.Instance.CreateBullet(bi);
				}
			}		
			break;
			
		// Removes harmful effects from allies. Its target count grows fastest, one per 5 levels:
		// level 30 gives 2 + 6 = 8, capped at 9.
		case eSkillID.Clean:	// 정화
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon2; icon = "s_037";
			coolTime = 32.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 2;
			skillEffectType = eSkillEffectType.Clean;
			buffType = eBuffType.Buff;
			skillEffectValue = 1.0f;
			targetType = eTargetType.Ally;
			limitLevel = 450;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 9.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.Clean);
			bi = effect.GetBulletInfo();
			
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			bi.finishTime = skillEffectValue;
			if (caster != null)
			{
				// Allies are taken in the order GetSortyMinHPSameTeamUnitList returns them.
				List<Unit> targetUnitList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(),GetTargetCount ());
				for (int i = 0; i < targetUnitList.Count; ++i)
				{
					Unit target = targetUnitList[i];
					bi.justEffect = true;
					bi.attacker = caster;
					bi.target = target;
					bi.parentTranform = target.GetEffectContainer(bi.containerType);
					bi.finishTime = durationTime;
					bi.damageType = this.damageType;
					bi.skillEffectType = this.skillEffectType;
					bi.skillEffectValue = this.skillEffectValue;
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			break;
		
		// Ally buff lasting 5 s plus 0.01 s per level above 1, capped at 8 s. The target count
		// grows by one per 100 levels up to 9.
		case eSkillID.BloodLust:		// 블러드 러스트
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon2; icon = "s_135";
			coolTime = 22.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 3;
			skillEffectType = eSkillEffectType.BloodLust;
			buffType = eBuffType.Buff;
			skillEffectValue = 0.2f;
			durationTime = 5.0f;
			limitLevel = 500;
			targetType = eTargetType.Ally;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.SkillDurationTimeIncrease,
					maxValue = 8.0f
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 9.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.BloodLust);
			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			bi.finishTime = skillEffectValue;
			if (caster != null)
			{
				List<Unit> targetUnitList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(),GetTargetCount());
				for (int i = 0; i < targetUnitList.Count; ++i)
				{
					Unit target = targetUnitList[i];
					bi.justEffect = true;
					bi.attacker = caster;
					bi.target = target;
					bi.parentTranform = target.GetEffectContainer(bi.containerType);
					// At level 201 the buff lasts 5 + 200 × 0.01 = 7 s.
					bi.finishTime = GetDurationTime();
					bi.damageType = this.damageType;
					bi.skillEffectType = this.skillEffectType;
					bi.skillEffectValue = skillEffectValue;
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}
			}	
			break;
		
		// Heal over time. It starts at 0.1 of HP and rises by 0.001 per level to a cap of 0.2. At
		// level 51 it is 0.15.
		case eSkillID.DotHeal:	// 재생
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon2; icon = "s_100";
			coolTime = 52.0f;
			costFactor = 3.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			limitLevel = 500;
			skillEffectType = eSkillEffectType.DotHeal;
			buffType = eBuffType.Buff;
			skillEffectValue = 0.1f;
			durationTime = 3.0f;
			damageType = eDamageType.Heal;
			targetType = eTargetType.Ally;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.HealAmountPercentIncrease,
					maxValue = 20.0f
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 9.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.DotHeal);
			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = this.skillEffectType;
			if (caster != null)
			{
				List<Unit> targetList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(),GetTargetCount());
				for (int i = 0; i < targetList.Count; ++i)
				{
					Unit target = targetList[i];
					bi.justEffect = true;
					bi.attacker = caster;
					bi.target = target;
					bi.parentTranform = target.GetEffectContainer(bi.containerType);
					bi.finishTime = durationTime;
					bi.skillEffectType = this.skillEffectType;
					// Read through HealAmountPercentIncrease, whose maxValue of 20 gives the 0.2
					// cap.
					bi.skillEffectValue = GetSkillEffectValue();
					bi.damageType = this.damageType;
					bi.skillType = skillType;

					BulletManager.Instance.CreateBullet(bi);
				}
			}
			break;
		
		// Places a healing area with radius 1.5 at each chosen ally's position.
		case eSkillID.Blessing:	// 축복
			skillType = eSkillType.Buff;
			atlas = UIManager.Instance.spellIcon2; icon = "s_071";
			coolTime = 62.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			affectRange = 1.5f;
			affectRangeDamageFactor = 0.03f;
			limitLevel = 500;
			skillEffectType = eSkillEffectType.Blessing;
			buffType = eBuffType.Buff;
			// The heal rate reuses affectRangeDamageFactor (0.03). This is why
			// GetDamageInRangeString leaves Blessing out.
			skillEffectValue = affectRangeDamageFactor;
			damageType = eDamageType.Heal;
			targetType = eTargetType.Ally;
			durationTime = 5.0f;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.HealAmountPercentIncrease,
					maxValue = 20.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.Blessing);
			bi = effect.GetBulletInfo();
			bi.justEffect = true;
			bi.buffType = buffType;
			bi.skillEffectType = skillEffectType;
			if (caster != null)
			{
				// Uses targetCount (1) directly. Blessing has no TargetCountIncrease entry.
				List<Unit> targetList = UnitManager.Instance.GetSortyMinHPSameTeamUnitList(caster.GetTeam(),targetCount);
				for (int i = 0; i < targetList.Count; ++i)
				{
					Unit target = targetList[i];
					bi.justEffect = true;
					bi.attacker = caster;
					bi.initPos = target.GetCurPos();
					bi.finishTime = durationTime;
					bi.affectRange = this.affectRange;
					bi.skillEffectType = this.skillEffectType;
					// Blessing has no case in GetSkillEffectValue, so this is the raw 0.03.
					bi.skillEffectValue = GetSkillEffectValue();
					bi.damageType = this.damageType;
					bi.skillType = skillType;
					bi.addLayerOrder = false;
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Projectile skills that travel to a goal. The bullet starts at the caster's attack fire
	/// position (Meteo starts above the target) and moves at bi.velocity. As in the Direct setup,
	/// stats and level-up entries are filled before the caster check.
	/// </summary>
	void SetAndUseSkillFlyToGoal(Unit caster)
	{
		switch (skillID)
		{
		case eSkillID.Meteo:	// 메테오
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "s_039";
			coolTime = 55.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damageType =  eDamageType.MagicDamage;
			durationTime = 5.0f;
			affectRange = 1.5f;		
			affectRangeDamageFactor = 0.5f;
			skillEffectType = eSkillEffectType.None;
			buffType = eBuffType.None;
			targetType = eTargetType.Enemy;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);

			// Declared in the first case and reused by later ones, because all cases share the
			// switch block's scope.
			Effect effect = EffectManager.GetEffect(eEffectType.Meteo);
			bi = effect.GetBulletInfo();
			bi.skillType = skillType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = skillEffectValue;
			
			if (caster != null)
			{
				bi.attacker = caster;
				// Meteo starts 5 units above the target's hit point and 1 unit to one side: +x for
				// an ally caster and -x otherwise. It then travels to the hit point at velocity 9.
				if (caster.IsAlly())
					bi.initPos = new Vector2(caster.GetTarget().GetHitPos().x + 1.0f , caster.GetTarget().GetHitPos().y + 5.0f);
				else
					bi.initPos = new Vector2(caster.GetTarget().GetHitPos().x - 1.0f , caster.GetTarget().GetHitPos().y + 5.0f);
				bi.velocity = 9.0f;
				bi.goalPos = caster.GetTarget().GetHitPos();
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				bi.hitSound = "boom_explosion";
				bi.finishEffect = EffectManager.GetEffect(eEffectType.MeteoExplosion);
				
				BulletManager.Instance.CreateBullet(bi);
				
				// A second, damage-free bullet shows a ring at the impact point for 1 s. From here
				// on, bi refers to the ring, not the meteor.
				effect = EffectManager.GetEffect(eEffectType.MagicRing);
				bi = effect.GetBulletInfo();
				bi.attacker = caster;
				bi.initPos = caster.GetTarget().GetHitPos();
				bi.justEffect = true;
				bi.finishTime = 1.0f;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Projectile aimed at the caster's target with 1.0 splash at 30%. It ends in the
		// BigFireBallExplosion effect.
		case eSkillID.BigFireBall:	// 화염구
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "s_034";
			coolTime = 34.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damageType =  eDamageType.MagicDamage;
			durationTime = 5.0f;
			affectRange = 1.0f;		
			affectRangeDamageFactor = 0.3f;
			skillEffectType = eSkillEffectType.None;
			buffType = eBuffType.None;
			targetType = eTargetType.Enemy;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.BigFireBall);
			bi = effect.GetBulletInfo();
			bi.skillType = skillType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = skillEffectValue;

			if (caster != null)
			{
				// Launched from the caster's attack-state fire position.
				bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
				bi.attacker = caster;
				bi.velocity = 7.5f;
				bi.target = caster.GetTarget();
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				bi.hitSound = "boom_explosion";
				bi.finishEffect = EffectManager.GetEffect(eEffectType.BigFireBallExplosion);
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Single-target projectile with no splash and a 21 s cooldown.
		case eSkillID.DarknessArrow:	// 어둠의 화살
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "s_024";
			coolTime = 21.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damageType =  eDamageType.MagicDamage;
			durationTime = 5.0f;
			affectRange = 0.0f;		
			affectRangeDamageFactor = 0.0f;
			skillEffectType = eSkillEffectType.None;
			buffType = eBuffType.None;
			targetType = eTargetType.Enemy;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.DarknessArrow);
			bi = effect.GetBulletInfo();
			bi.skillType = skillType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = skillEffectValue;

			if (caster != null)
			{
				bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
				bi.attacker = caster;
				bi.velocity = 7.5f;
				bi.target = caster.GetTarget();
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				bi.finishEffect = EffectManager.GetEffect(eEffectType.DarknessArrowExplosion);
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		// Projectile with 1.5 splash at 50%.
		case eSkillID.SkullMissile:	// 해골 미사일
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "ff_07";
			coolTime = 40.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			damageType =  eDamageType.MagicDamage;
			durationTime = 5.0f;
			affectRange = 1.5f;		
			affectRangeDamageFactor = 0.5f;
			skillEffectType = eSkillEffectType.None;
			buffType = eBuffType.None;
			targetType = eTargetType.Enemy;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);

			effect = EffectManager.GetEffect(eEffectType.SkullMissile);
			bi = effect.GetBulletInfo();
			bi.skillType = skillType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = skillEffectValue;
			
			if (caster != null)
			{
				bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
				bi.attacker = caster;
				bi.velocity = 7.5f;
				bi.target = caster.GetTarget();
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				bi.finishEffect = EffectManager.GetEffect(eEffectType.SkullMissileExplosion);
				// The missile model is turned +90 or -90 degrees around y, depending on which side
				// the caster is on.
				if (caster.IsAlly())
					bi.initRotate = new Vector3(0.0f, 90.0f, 0.0f);
				else
					bi.initRotate = new Vector3(0.0f, -90.0f, 0.0f);
					
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		// One missile per nearest enemy, up to 6. Each missile carries the full damage, and the
		// base cooldown is 7 s.
		case eSkillID.MultiPoisonMissile:	// 독 발사
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "s_116";
			coolTime = 7.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 6;
			damageType =  eDamageType.MagicDamage;
			durationTime = 0.0f;
			affectRange = 0.0f;		
			affectRangeDamageFactor = 0.0f;
			skillEffectType = eSkillEffectType.None;
			buffType = eBuffType.None;
			targetType = eTargetType.Enemy;

			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.PoisonMissile);
			bi = effect.GetBulletInfo();
			bi.skillType = skillType;
			bi.skillEffectType = this.skillEffectType;
			bi.skillEffectValue = skillEffectValue;
			
			if (caster != null)
			{
				// Uses the raw targetCount. There is no TargetCountIncrease entry.
				List<Unit> targetList = UnitManager.Instance.GetNearestEnemy(caster,targetCount);
				for (int i = 0; i < targetList.Count; ++i)
				{
					bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
					bi.attacker = caster;
					bi.velocity = 10.0f;
					bi.target = targetList[i];
					bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
					bi.affectRange = affectRange;
					bi.affectRangeDamageFactor = affectRangeDamageFactor;
					bi.damageType = this.damageType;
					bi.skillType = skillType;
					bi.finishEffect = EffectManager.GetEffect(eEffectType.PoisonExplosion);
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Piercing projectiles. Each one flies toward the target's hit position with isPiercing set.
	/// penetrationDamageFactor 0.6 is shown as 60% penetration damage. These three are exactly the
	/// skills IsPenetrationSkill reports.
	/// </summary>
	void SetAndUseSkillFlyToDirection(Unit caster)
	{
		switch (skillID)
		{ 	
		case eSkillID.MagicArrow:		// 매직 애로우
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon1; icon = "icon_64x64_63";
			coolTime = 19.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			affectRange = 0.5f;		
			affectRangeDamageFactor = 0.3f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			penetrationDamageFactor = 0.6f; 
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			Effect effect = EffectManager.GetEffect(eEffectType.MagicArrow);
			bi = effect.GetBulletInfo();
			bi.canRotate = true;
			bi.velocity = 9.0f;
			bi.showTrail = true;
			bi.isPiercing = true;
			if (caster != null)
			{
				bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				// targetPos fixes the direction from the target's hit position at the moment of
				// the cast.
				bi.targetPos = caster.GetTarget().GetHitPos();
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		case eSkillID.WaterHorse:
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "sk_n10";
			coolTime = 32.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			affectRange = 0.5f;		
			affectRangeDamageFactor = 0.3f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			penetrationDamageFactor = 0.6f; 
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.WaterHorseMassive);
			bi = effect.GetBulletInfo();
			bi.canRotate = false;
			bi.velocity = 5.0f;
			bi.showTrail = false;
			bi.isPiercing = true;
			if (caster != null)
			{
				bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.targetPos = caster.GetTarget().GetHitPos();
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				
				// For an enemy caster the horse model gets a fixed rotation. Ally casters use zero
				// rotation.
				if (caster.IsAlly())
					bi.initRotate = new Vector3(0.0f, 0.0f, 0.0f);
				else
					bi.initRotate = new Vector3(61.30044f, 31.30000f, -144.6901f);
					
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		case eSkillID.FireHorse:
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "s_083";
			coolTime = 42.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			affectRange = 0.5f;		
			affectRangeDamageFactor = 0.3f;
			increaseValueFactor = 0.05f;
			durationTime = 2.0f;
			damageType = eDamageType.MagicDamage;
			penetrationDamageFactor = 0.6f; 
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			effect = EffectManager.GetEffect(eEffectType.FireHorseMassive);
			bi = effect.GetBulletInfo();
			bi.canRotate = false;
			bi.velocity = 5.0f;
			bi.showTrail = false;
			bi.isPiercing = true;
			if (caster != null)
			{
				bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.targetPos = caster.GetTarget().GetHitPos();
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				
				if (caster.IsAlly())
					bi.initRotate = new Vector3(0.0f, 0.0f, 0.0f);
				else
					bi.initRotate = new Vector3(61.30044f, 31.30000f, -144.6901f);
					
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		}
	}
		
	/// <summary>
	/// Arrow skills built on a new BulletInfo with a sprite animation name instead of an
	/// EffectManager effect.
	/// </summary>
	void SetAndUseSkillBullet(Unit caster)
	{
		switch (skillID)
		{
		case eSkillID.RapidShot:
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon2; icon = "s_002";
			coolTime = 36.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			bulletCount = 5;
			// Five arrows share one hit. At level 1 with attack 1000 and factor 1.0, each arrow
			// deals 200.
			damagePerTarget = 1.0f/bulletCount;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.05f;
			durationTime = 4.0f;
			
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
				
			// One BulletInfo describes all five arrows: bulletCount 5, spaced 0.07 s apart, each
			// reaching the goal in 0.5 s.
			bi = new BulletInfo();
			bi.bulletType = eBulletType.CurveToGoal;
			bi.bulletCount = bulletCount;
			bi.delayPerBullet = 0.07f;
			bi.timeToGoal = 0.5f;
			bi.ani = "MissileN";
			bi.canRotate = true;
			bi.showTrail = true;

			if (caster != null)
			{
				bi.parentTranform = caster.GetTarget().GetEffectContainer(bi.containerType);
				bi.finishTime = durationTime;
				bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.addLayerOrder = true;
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.affectRange = this.affectRange;
				bi.affectRangeDamageFactor = this.affectRangeDamageFactor;
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		
		case eSkillID.MultiShot:
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon1; icon = "Multishot";
			coolTime = 22.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 3;
			// Each arrow deals 1/3 of the skill damage.
			damagePerTarget = 1.0f/targetCount;
			affectRangeDamageFactor = 0.0f;
			affectRange = 0.0f;
			increaseValueFactor = 0.05f;
			durationTime = 4.0f;
			
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.TargetCountIncrease,
					maxValue = 6.0f
				}
			);

			bi = new BulletInfo();
			// bi.bulletType is FlyToGoal here, while GetSkillBulletType's Bullet only selects this
			// setup method.
			bi.bulletType = eBulletType.FlyToGoal;
			bi.ani = "MissileFireN";
			bi.canRotate = true;
			bi.velocity = 10.0f;
			// Overwritten inside the loop by this.damageType, which MultiShot leaves at its
			// initial PhysicsDamage.
			bi.damageType = eDamageType.PhysicsDamage;
			bi.showTrail = true;
			if (caster != null)
			{
				// The count grows by one per 100 levels up to 6, but damagePerTarget stays 1/3 of
				// the base count. At level 201, five arrows each deal one third of a hit.
				List<Unit> targetList = UnitManager.Instance.GetNearestEnemy(caster,GetTargetCount());
				for (int i = 0; i < targetList.Count; ++i)
				{
					bi.initPos = caster.GetFirePos(eUnitState.ATTACK);
					bi.attacker = caster;
					bi.target = targetList[i];
					bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
					bi.damageType = this.damageType;
					bi.skillType = skillType;
					BulletManager.Instance.CreateBullet(bi);
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// ArrowRain: a 5 s rain at the target's position with 1.5 splash at 30%.
	/// </summary>
	void SetAndUseSkillDelayDirect(Unit caster)
	{	
		switch (skillID)
		{
		case eSkillID.ArrowRain:
			skillType = eSkillType.ActiveStand;
			atlas = UIManager.Instance.spellIcon1; icon = "icon_64x64_62";
			coolTime = 55.0f;
			costFactor = 1.0f;
			baseDamageFactor = 1.0f;
			targetCount = 1;
			affectRange = 1.5f;		
			affectRangeDamageFactor = 0.3f;
			increaseValueFactor = 0.05f;
			damageType = eDamageType.PhysicsDamage;
			
			levelUpIncreaseInfoList.Add(
				new LevelUpIncreaseInfo { 
					increaseType = eLevelUpIncreaseType.DamageIncrease,
					maxValue = 0.0f
				}
			);

			Effect effect = EffectManager.GetEffect(eEffectType.FireRain);
			bi = effect.GetBulletInfo();
			if (caster != null)
			{
				// A fixed 5 s, since ArrowRain does not set durationTime.
				bi.finishTime = 5.0f;
				bi.addLayerOrder = false;
				bi.attacker = caster;
				bi.target = caster.GetTarget();
				bi.initPos = caster.GetTarget().GetCurPos();
				bi.affectRange = affectRange;
				bi.affectRangeDamageFactor = affectRangeDamageFactor;
				// The damage applies 0.6 s after the rain starts.
				bi.delayDamageTime = 0.6f;
				bi.damage = Util.ToLong(caster.GetAttack() * GetDamageFactor() * damagePerTarget);
				bi.damageType = this.damageType;
				bi.skillType = skillType;
				BulletManager.Instance.CreateBullet(bi);
			}
			break;
		}
	}
	
	/// <summary>
	/// Stores the caster and copies its unitID, which the PlayerPrefs key uses.
	/// </summary>
	public void SetCaster(Unit caster)
	{
		this.caster = caster;
		this.unitID = caster.unitID;
		// On the first call for this key no marker is stored, and PlayerPrefs.GetInt returns 0 for
		// a missing key. Auto-cast is therefore switched on and the marker written. Later calls
		// keep the player's saved choice.
		if (PlayerPrefs.GetInt(GetKey() + "Set") == 0)
		{
			PlayerPrefs.SetInt(GetKey() + "Set",1);
			PlayerPrefs.SetInt(GetKey(),1);
		}
	}
	
	public Unit GetCaster()
	{
		return caster; 
	}
	
	/// <summary>
	/// Attack × GetDamageFactor × damagePerTarget, converted by Util.ToLong. It needs the caster
	/// field, so it is called only inside caster checks. Attack 500 at factor 1.4 gives 700.
	/// </summary>
	long GetDamage()
	{
		return Util.ToLong(caster.GetAttack() * GetDamageFactor() * this.damagePerTarget);
	}

	/// <summary>
	/// Only the listed skills play a cast sound here. Others play nothing, though some set a
	/// hitSound on their bullet instead.
	/// </summary>
	void PlaySkillSound()
	{
		switch (skillID)
		{
		case eSkillID.Blow:
			SoundManager.Instance.PlaySound("explosion");
			break;
		case eSkillID.HeroSmash:
			SoundManager.Instance.PlaySound("sword-ring");
			break;
		case eSkillID.Sleep:
			SoundManager.Instance.PlaySound("poison");
			break;
		case eSkillID.IceExplosion:
			SoundManager.Instance.PlaySound("frozen");
			break;
		case eSkillID.DeathExplosion:
			SoundManager.Instance.PlaySound("boom_explosion");
			break;
		case eSkillID.ShieldHit:
			SoundManager.Instance.PlaySound("ShieldHit");
			break;
		case eSkillID.LightningBolt:
			SoundManager.Instance.PlaySound("lightning");
			break;
		case eSkillID.ElectricExplosion:
			SoundManager.Instance.PlaySound("electric shock");
			break;
		case eSkillID.MinorHeal:
			SoundManager.Instance.PlaySound("magic-holy-2");
			break;
		case eSkillID.RapidShot:
			SoundManager.Instance.PlaySound("bow-puny-miss");
			break;
		case eSkillID.ArrowRain:
			SoundManager.Instance.PlaySound("crossbow-fire");
			break;
		case eSkillID.MultiShot:
			SoundManager.Instance.PlaySound("bow-puny-miss");
			break;
		case eSkillID.HolyDefense:
			SoundManager.Instance.PlaySound("magic-holy-1");
			break;
		case eSkillID.PhysicsShield:
		case eSkillID.MagicShield:
		case eSkillID.GodShield:
			SoundManager.Instance.PlaySound("magic-holy-3");
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Fill ratio for the cooldown display: elapsed time over effective cooldown. 8.5 s of 17 s
	/// gives 0.5. Once the skill is ready it returns 1.
	/// </summary>
	public float GetCoolTimeRatio()
	{
		if (!readySkill)
			return Mathf.Clamp(sumTime / GetCoolTime(),0.0f,coolTime);
		else
			return 1.0f;
	}
	
	/// <summary>
	/// A cast needs a non-passive skill, a living target and a finished cooldown.
	/// </summary>
	public bool CanUseSkill(Unit caster)
	{
		if (this.skillType == eSkillType.Passive)
			return false;
		
		if (caster.GetTarget() == null)
			return false;
		
		if (caster.GetTarget().IsDead())
			return false;
		
		
		// Both handled conditions reduce to readySkill. Any other condition value refuses the
		// cast.
		switch (conditionToUse)
		{
		case eConditionToUse.None:
			return this.readySkill;
		case eConditionToUse.BelowValue:
			return this.readySkill;
		}
		return false;
	}
	
	/// <summary>
	/// Restarts the cooldown after a cast and clears the ready and queued flags.
	/// </summary>
	public void SetUseSkill()
	{
		sumTime = 0.0f;
		readySkill = false;
		queueingSkillToUse = false;
	}
	
	/// <summary>
	/// Pins sumTime at the cooldown, so GetRemainTime shows 0 and BattleUpdate stops counting.
	/// Listeners are then notified.
	/// </summary>
	public void SetReadySkill ()
	{
		this.sumTime = this.GetCoolTime();
		readySkill = true;
		if (skillReadyEvent != null)
		{
			skillReadyEvent(this);
		}
	}
	
	public bool IsReady()
	{
		return readySkill;	
	}
	
	/// <summary>
	/// Whole seconds left, rounded up and clamped to 0..999. 17 − 12.3 = 4.7 gives 5.
	/// </summary>
	public int GetRemainTime()
	{
		return (int)Mathf.Clamp(Mathf.CeilToInt(this.GetCoolTime() - this.sumTime),0,999);
	}
	
	/// <summary>
	/// Damage factor as a whole percent for the text, so 1.2 becomes 120.
	/// </summary>
	int GetDamagePercent(int increaseLevel = 0)
	{
		return (GetDamageFactor() * 100.0f).ToInt();
	}
	
	/// <summary>
	/// Level 0 (not learned) gives 0. Skills that scale get base + increase × (level − 1): Blow at
	/// level 51 gives 1.0 + 0.02 × 50 = 2.0. Skills without DamageIncrease or HealAmountIncrease
	/// stay at base at every level.
	/// </summary>
	public float GetDamageFactor()
	{
		if (this.level == 0)
			return 0.0f;
		
		// MinorHeal takes this branch through its HealAmountIncrease entry.
		if (IsExistLevelUpIncreaseType(eLevelUpIncreaseType.DamageIncrease) || IsExistLevelUpIncreaseType(eLevelUpIncreaseType.HealAmountIncrease))
			return this.baseDamageFactor + (this.increaseValueFactor * (this.level - 1));
		else
			return this.baseDamageFactor;
	} 
	
	/// <summary>
	/// With limitLevel 0 any increase passes. Otherwise the new level may equal the cap but not
	/// exceed it: at 499 of 500, +1 passes and +2 fails.
	/// </summary>
	public bool CanLevelUp(int increaseLevel = 1)
	{
		if (limitLevel == 0)
			return true;
		
		if (this.level + increaseLevel > limitLevel)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// A level of 0 is ignored and the current level is kept. Other values are clamped to the cap.
	/// A negative value therefore becomes 0.
	/// </summary>
	public void SetLevel(int level)
	{
		if (level == 0)
			return;
		// Uncapped skills are held to 600 here, while CanLevelUp imposes no cap for them.
		if (limitLevel == 0)
			this.level = Mathf.Clamp(level,0,600);
		else
			this.level = Mathf.Clamp(level,0,limitLevel);
	}

	/// <summary>
	/// Returns silently when the cap would be passed. On success the cooldown cache is marked stale
	/// so level-based reductions take effect.
	/// </summary>
	public void DoIncreaseLevel(int increaseLevel = 1)
	{
		if (!CanLevelUp(increaseLevel))
			return;
		
		level = level + increaseLevel;
		this.needToUpdateCoolTime = true;
	}
	
	/// <summary>
	/// Effective cooldown. Without a caster it is the base value. Otherwise it is base × (1 −
	/// Cooltime stat − BloodLust effect), recomputed only when the cache flag is up. A 17 s base
	/// with stat 0.1 and BloodLust 0.2 gives 17 − 5.1 = 11.9 s.
	/// </summary>
	public float GetCoolTime()
	{
		if (caster == null)
			return this.coolTime;
		
		if (needToUpdateCoolTime)
		{
			// Clearing the flag makes this result stick until BattleUpdate or DoIncreaseLevel
			// raises the flag again.
			needToUpdateCoolTime = false;
			this.lastCoolTime = this.coolTime - (this.coolTime * (caster.GetStatFloatValue(eStatType.Cooltime) + caster.GetEffectValue(eSkillEffectType.BloodLust)));
			// CoolTimeDecrease removes 0.1% of the reduced value per level, clamped to at least
			// GetMinCoolTime. 20 s at level 100 gives 20 − 2 = 18 s.
			if (IsExistLevelUpIncreaseType(eLevelUpIncreaseType.CoolTimeDecrease))
				this.lastCoolTime = Mathf.Clamp(this.lastCoolTime - (lastCoolTime * level  * 0.001f),GetMinCoolTime(),999.0f);
			
			return lastCoolTime;
		}

		return lastCoolTime;
			
	}
	
	/// <summary>
	/// Same computation as GetCoolTime without the BloodLust term, used for the description text.
	/// It writes the shared lastCoolTime cache and clears the flag, so GetCoolTime returns this
	/// value until the flag is raised again.
	/// </summary>
	float GetJustCoolTime()
	{
		if (caster == null)
			return this.coolTime;

		needToUpdateCoolTime = false;
		this.lastCoolTime = this.coolTime - (this.coolTime * caster.GetStatFloatValue(eStatType.Cooltime));
		if (IsExistLevelUpIncreaseType(eLevelUpIncreaseType.CoolTimeDecrease))
			this.lastCoolTime = Mathf.Clamp(this.lastCoolTime - (lastCoolTime * level  * 0.001f),GetMinCoolTime(),999.0f);

		return lastCoolTime;
			
	}
	
	/// <summary>
	/// Linear scan of the level-up entries, of which there are at most two.
	/// </summary>
	bool IsExistLevelUpIncreaseType(eLevelUpIncreaseType increaseType)
	{
		for (int i = 0; i < this.levelUpIncreaseInfoList.Count; ++i)
		{
			LevelUpIncreaseInfo info = this.levelUpIncreaseInfoList[i];
			if (info.increaseType == increaseType)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the maxValue of the first matching entry, or 0 when the skill has no entry of that
	/// type. A 0 makes GetLevelUpIncreaseTypeValue clamp the value to 0.
	/// </summary>
	float GetLevelUpIncreaseTypeMaxValue(eLevelUpIncreaseType increaseType)
	{
		for (int i = 0; i < this.levelUpIncreaseInfoList.Count; ++i)
		{
			LevelUpIncreaseInfo info = this.levelUpIncreaseInfoList[i];
			if (info.increaseType == increaseType)
				return info.maxValue;
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// Effect strength grows by 0.001 per level above 1 from skillEffectValue and is clamped to
	/// 0..maxValue%. HPSteel at level 101 is 0.3 + 0.1 = 0.4, within its 0.8 cap.
	/// </summary>
	float GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType increaseType)
	{
		return Mathf.Clamp(this.skillEffectValue + ((this.level - 1) * 0.001f),0.0f,this.GetLevelUpIncreaseTypeMaxValue(increaseType) * 0.01f);
	}
	
	/// <summary>
	/// Maps each scaling effect type to the entry that holds its cap. Unlisted types return
	/// skillEffectValue unchanged.
	/// </summary>
	float GetSkillEffectValue()
	{
		switch (this.skillEffectType)
		{
		case eSkillEffectType.HPSteel:
			return this.GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType.HPSteelRate);

		case eSkillEffectType.AllDamageHitRateReduce:
			return this.GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType.EnemyHitRateReduce);
			
		case eSkillEffectType.PoisonCloud:
			return this.GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType.HPReduceRate);
		
		case eSkillEffectType.AttackSpeedUp:
			return this.GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType.AttackSpeedIncrease);
		
		case eSkillEffectType.AttackDamageReduce:
			return this.GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType.DamageDecrease);
		
		case eSkillEffectType.DamageReflect:
			return this.GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType.DamageReflectRate);
		
		case eSkillEffectType.DotHeal:
			return this.GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType.HealAmountPercentIncrease);
		
		// ReduceDamage and Gigantic both read the DamageDecrease cap.
		case eSkillEffectType.ReduceDamage:
		case eSkillEffectType.Gigantic:
			return this.GetLevelUpIncreaseTypeValue(eLevelUpIncreaseType.DamageDecrease);
		
			
		default:
			return this.skillEffectValue;
		}
	}
	
	/// <summary>
	/// Sum of GetCost for each level to be gained. From level 5 by 2 it is GetCost(6) + GetCost(7).
	/// </summary>
	public long GetLevelUpCost(int increaseLevel = 1)
	{
		long cost = 0;
		for (int i = 1; i <= increaseLevel; ++i)
		{
			cost += GetCost(level + i);			
		}
		return cost;
	}
	
	/// <summary>
	/// Same resets as SetUseSkill: the cooldown restarts from zero and nothing is ready or queued.
	/// </summary>
	public void ResetSkill()
	{
		sumTime = 0.0f;
		readySkill = false;
		queueingSkillToUse = false;
	}
	
	/// <summary>
	/// Back to the starting level: passive skills start unlearned at 0, others at 1.
	/// </summary>
	public void Reset()
	{
		if (this.skillType == eSkillType.Passive)
			level = 0;
		else
			level = 1;
	}
	
	/// <summary>
	/// Cost already spent to reach the current level: GetCost(1) through GetCost(level − 1). Level
	/// 1 or below gives 0.
	/// </summary>
	public long GetTotalCost()
	{
		long totalCost = 0;
		for (int i = level; i > 1; --i)
		{
			totalCost += GetCost(i - 1);
		}
		
		return totalCost;
	}
	
	/// <summary>
	/// Sum of GetCost(level) through GetCost(level + increaseLevel − 1). From level 5 by 2 it is
	/// GetCost(5) + GetCost(6), one level lower than GetLevelUpCost.
	/// </summary>
	public long GetTotalCost(int increaseLevel)
	{
		long totalCost = 0;
		for (int i = level + increaseLevel; i > level; --i)
		{
			totalCost += GetCost(i - 1);
		}
		
		return totalCost;
	}
	
	/// <summary>
	/// (level × 10)^1.2 × costFactor. Level 1 gives about 15.85 × costFactor before Util.ToLong,
	/// and level 10 about 251.2 × costFactor.
	/// </summary>
	long GetCost(int level)
	{
		return Util.ToLong(Mathf.Pow(level * 10,1.2f) * costFactor);
	}
	
	public UIAtlas GetAtlas()
	{
		return atlas;
	}
	
	public string GetIcon()
	{
		return icon;
	}

	/// <summary>
	/// Index 0 and 1 pick SKILL1 and SKILL2. Every other index picks SKILL3.
	/// </summary>
	public eUnitState GetSkillState()
	{
		if (skillIndex == 0)
			return eUnitState.SKILL1;
		else if (skillIndex == 1)
			return eUnitState.SKILL2;
		else 
			return eUnitState.SKILL3;
	}
	
	/// <summary>
	/// Same slot mapping as GetSkillState, for the casting states.
	/// </summary>
	public eUnitState GetCastingSkillState()
	{
		if (skillIndex == 0)
			return eUnitState.CASTING_SKILL1;
		else if (skillIndex == 1)
			return eUnitState.CASTING_SKILL2;
		else 
			return eUnitState.CASTING_SKILL3;
	}
	
	/// <summary>
	/// Cached PlayerPrefs key. It is built once, so a later change to unitID does not reach it.
	/// </summary>
	string key = string.Empty;
	string GetKey()
	{
		// Concatenates unitID, skillID and skillIndex with no separator.
		if (key == string.Empty)
			key = string.Format("{0}{1}{2}",unitID,skillID,skillIndex);
			
		return key;
	}
	
	/// <summary>
	/// Reads the stored auto-cast flag. SetCaster stores 1 on first use.
	/// </summary>
	public bool IsAuto()
	{
		return PlayerPrefs.GetInt(GetKey()).ToBool();
	}
	
	/// <summary>
	/// Turning auto on while the skill is ready and the caster is alive casts at once. The flag is
	/// saved in every case.
	/// </summary>
	public void SetAuto(bool auto)
	{
		if (caster != null && auto == true && IsReady() && !caster.IsDead())
			caster.CastSkill(this);
		
		PlayerPrefs.SetInt(GetKey(),auto.ToInt());
	}
	
	/// <summary>
	/// Lets callers mark a pending cast. Using or resetting the skill clears the mark.
	/// </summary>
	public void SetQueueingSkillToUse(bool queueing)
	{
		this.queueingSkillToUse = queueing;
	}
	
	public bool GetQueueingSkillToUse()
	{
		return queueingSkillToUse;
	}
	
	public eSkillType GetSkillType()
	{
		return skillType;
	}
	
	/// <summary>
	/// Scratch strings shared by the text builders, which overwrite them as they go.
	/// </summary>
	string str = string.Empty;
	string str2 = string.Empty;
	/// <summary>
	/// Cooldown and target line, separated by four spaces.
	/// </summary>
	public string GetShortSkillDescription()
	{
		str = GetTargetString();
		return string.Format("{0}    {1}",GetCoolTimeString(),str);
	}

	/// <summary>
	/// Full description. Type, level and cooldown always appear. Each later section appears only
	/// when its builder returns non-empty text, one per line.
	/// </summary>
	public string GetSkillDescription(int increaseLevel  = 0)
	{
		StringBuilder builder = new StringBuilder();

		builder.Append(GetSkillTypeString());
		builder.Append("\r\n");
		builder.Append(GetLevelString());
		builder.Append("\r\n");
		builder.Append(GetCoolTimeString());
		builder.Append("\r\n");
		
		str = GetTargetString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		str = GetDamageString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		str = GetDurationTimeString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		str = GetPenetrationDamageString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
				
		str = GetDamageTypeString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		str = GetMaxLevelString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		str = GetAffectRangeString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		str = GetDamageInRangeString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		str = GetSkillEffectString();
		if (str != string.Empty)
		{
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		// The last two sections get an extra blank line before them.
		str = GetAdditionEffectString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		str = GetWhenLevelUpString();
		
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
			builder.Append("\r\n");
		}
		
		return builder.ToString();
	}

	/// <summary>
	/// Tooltip variant. Lines are joined with a leading break instead of a trailing one, so there
	/// is no final newline. It shows the skill-duration line instead of the effect-duration line
	/// and leaves out the level-up section.
	/// </summary>
	public string GetToolTipSkillDescription(int increaseLevel  = 0)
	{
		StringBuilder builder = new StringBuilder();

		builder.Append(GetSkillTypeString());
		builder.Append("\r\n");
		builder.Append(GetLevelString());
		builder.Append("\r\n");
		builder.Append(GetCoolTimeString());
		
		str = GetTargetString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
		}
		
		str = GetDamageString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
		}
		
		str = GetPenetrationDamageString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
		}
				
		str = GetDamageTypeString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
		}
		
		str = GetMaxLevelString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
		}
		
		str = GetSkillDurationTimeString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
		}
		
		// Penetration skills omit the radius and splash lines in the tooltip.
		if (!IsPenetrationSkill())
		{
			str = GetAffectRangeString();
			if (str != string.Empty)
			{
				builder.Append("\r\n");
				builder.Append(str);
			}
			
			str = GetDamageInRangeString();
			if (str != string.Empty)
			{
				builder.Append("\r\n");
				builder.Append(str);
			}
		}
		
		str = GetSkillEffectString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
		}
		
		str = GetAdditionEffectString();
		if (str != string.Empty)
		{
			builder.Append("\r\n");
			builder.Append(str);
		}

		return builder.ToString();
	}

	/// <summary>
	/// str2 is assigned only for the listed types. Any other type would keep whatever str2 held
	/// before.
	/// </summary>
	string GetSkillTypeString()
	{
		str = Locale.Text("스킬 종류");
		switch (skillType)
		{
		case eSkillType.Active:
		case eSkillType.ActiveStand:
			str2 = Locale.Text("액티브");
			break;
		case eSkillType.Passive:
			str2 = Locale.Text("패시브");
			break;
		case eSkillType.Buff:
			str2 = Locale.Text("버프");
			break;
		case eSkillType.ActiveDebuff:
		case eSkillType.Debuff:
			str2 = Locale.Text("디버프");
			break;
			
		}
		return string.Format("{0}: {1}",str,str2);
	}
	
	string GetLevelString()
	{
		return string.Format("{0}: {1}{2}",Locale.Text("레벨"),level,Locale.Text("레벨"));
	}
	
	string GetTargetTypeString()
	{
		switch (targetType)
		{
		case eTargetType.Enemy:
			return Locale.Text("적");
		case eTargetType.Ally:
			return Locale.Text("아군");
		case eTargetType.Self:
			return Locale.Text("자신");
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Level-scaled target count for skills with a TargetCountIncrease entry: one more per 200
	/// levels for Sleep, per 5 for Clean, per 100 for the rest, clamped to 0..maxValue.
	/// </summary>
	int GetTargetCount()
	{
		if (IsExistLevelUpIncreaseType(eLevelUpIncreaseType.TargetCountIncrease))
		{
			if (skillID == eSkillID.Sleep)
				return Mathf.Clamp(targetCount + Mathf.FloorToInt(level / 200f),0,(int)GetLevelUpIncreaseTypeMaxValue(eLevelUpIncreaseType.TargetCountIncrease));
			else if (skillID == eSkillID.Clean)
				return Mathf.Clamp(targetCount + Mathf.FloorToInt(level / 5f),0,(int)GetLevelUpIncreaseTypeMaxValue(eLevelUpIncreaseType.TargetCountIncrease));
			else
				return Mathf.Clamp(targetCount + Mathf.FloorToInt(level / 100f),0,(int)GetLevelUpIncreaseTypeMaxValue(eLevelUpIncreaseType.TargetCountIncrease));
		}
		else
		{
			return targetCount;
		}
	}
	
	/// <summary>
	/// Empty for area skills (targetType None). Penetration skills show a pierce label, Self shows
	/// only the target type, and others add the count from GetTargetCount.
	/// </summary>
	string GetTargetString()
	{
		if (targetType == eTargetType.None)
			return string.Empty;
			
		if (IsPenetrationSkill())
			return string.Format("{0}: {0} {1}",Locale.Text("타켓"),Locale.Text("관통"));	
			
		if (targetType == eTargetType.Self)
			str = GetTargetTypeString();
		else
			str = string.Format("{0} {1}",GetTargetTypeString(),string.Format(Locale.Text("{0}인"),GetTargetCount()));
		
		return string.Format("{0}: {1}",Locale.Text("타켓"),str);
	}
	
	/// <summary>
	/// Shows GetJustCoolTime to one decimal, so the text leaves out temporary BloodLust reductions.
	/// </summary>
	string GetCoolTimeString()
	{
		return string.Format("{0}: {1}{2}",Locale.Text("쿨타임"),GetJustCoolTime().ToDecimalPointFormat(1),Locale.Text("초"));
	
	}
	/// <summary>
	/// Damage line for active skills and heal line for MinorHeal, both from GetDamagePercent.
	/// Debuffs and other skill types get no line.
	/// </summary>
	string GetDamageString()
	{
		if ((skillType == eSkillType.Active) || (skillType == eSkillType.ActiveStand))
		{
			// A skill with any buffType shows no damage line. ShieldHit is Active but has buffType
			// Debuff, so it shows none.
			if (this.buffType != eBuffType.None)
				return string.Empty;
			
			// hero is set only by the hero-screen constructor, unitID only by SetCaster.
			if (Util.GetUnitClass(hero != null ? hero.unitID : unitID) == eUnitClass.Mage)
				return string.Format("{0}: {1}",Locale.Text("데미지"),string.Format(Locale.Text("주문력의 {0}%"),GetDamagePercent()));
			else
				return string.Format("{0}: {1}",Locale.Text("데미지"),string.Format(Locale.Text("공격력의 {0}%"),GetDamagePercent()));
		}
		else if (skillType == eSkillType.Buff)
		{
			if (skillID == eSkillID.MinorHeal)
				return  string.Format("{0}: {1}",Locale.Text("힐량"),string.Format(Locale.Text("주문력의 {0}%"),GetDamagePercent()));
			else
				return string.Empty;
		}
		else
			return string.Empty;
	}

	/// <summary>
	/// Shown as a whole percent, so 0.6 becomes 60.
	/// </summary>
	string GetPenetrationDamageString()
	{
		if (penetrationDamageFactor == 0.0f)
			return string.Empty;
		
		return string.Format("{0}: {1}",Locale.Text("관통 데미지"),string.Format(Locale.Text("데미지의 {0}%"),(penetrationDamageFactor * 100.0f).ToDecimalPointFormat(0)));
	}
	
	/// <summary>
	/// Hidden for non-heal buffs and for debuffs. Otherwise the damage kind is named.
	/// </summary>
	string GetDamageTypeString()
	{
		if (buffType == eBuffType.Buff && damageType != eDamageType.Heal)
			return string.Empty;
		
		if (buffType == eBuffType.Debuff)
			return string.Empty;
		
		str = Locale.Text("데미지 종류");
		switch (damageType)
		{
		case eDamageType.PhysicsDamage:
			str2 = Locale.Text("물리 데미지");
			break;
		case eDamageType.MagicDamage:
			str2 = Locale.Text("마법 데미지");
			break;
		case eDamageType.Heal:
			str2 = Locale.Text("힐");
			break;
		}
		return string.Format("{0}: {1}",str,str2);
	}
	
	/// <summary>
	/// A limitLevel of 0 is shown as unlimited.
	/// </summary>
	string GetMaxLevelString()
	{
		if (limitLevel == 0)
			return string.Format("{0}: {1}",Locale.Text("최대 레벨"),Locale.Text("무제한"));
		else
			return string.Format("{0}: {1} {2}",Locale.Text("최대 레벨"),limitLevel,Locale.Text("레벨"));
	}
	
	/// <summary>
	/// Radius in metres. Hidden for non-heal buffs, for debuffs and when there is no splash.
	/// </summary>
	string GetAffectRangeString()
	{
		if (buffType == eBuffType.Buff && damageType != eDamageType.Heal)
			return string.Empty;
		
		if (buffType == eBuffType.Debuff)
			return string.Empty;
		
		if (affectRange == 0.0f)
			return string.Empty;
		
		return string.Format("{0}: {1} {2}m",Locale.Text("데미지 반경"), Locale.Text("타겟 반경"), affectRange);
	}
	
	/// <summary>
	/// Splash damage percent, so 0.3 is shown as 30.0. Blessing is excluded because its
	/// affectRangeDamageFactor is its heal rate.
	/// </summary>
	string GetDamageInRangeString()
	{
		if (buffType == eBuffType.Buff && damageType != eDamageType.Heal)
			return string.Empty;
		
		if (buffType == eBuffType.Debuff)
			return string.Empty;
		
		if (affectRangeDamageFactor == 0.0f)
			return string.Empty;
		
		if (this.skillID == eSkillID.Blessing)
			return string.Empty;
		
		return string.Format("{0}: {1}",Locale.Text("반경 내 데미지"),string.Format(Locale.Text("데미지의 {0}%"),(affectRangeDamageFactor * 100.0f).ToDecimalPointFormat(1)));
	}
		
	/// <summary>
	/// IceExplosion is excluded because its effect appears in GetAdditionEffectString. Four skills
	/// use the buff label instead of the skill label.
	/// </summary>
	string GetSkillEffectString()
	{
		if (skillEffectType == eSkillEffectType.None)
			return string.Empty;
		
		if (skillID == eSkillID.IceExplosion)
			return string.Empty;
		
		if (skillID == eSkillID.DotHeal || skillID == eSkillID.BloodLust || skillID == eSkillID.HolyDefense || skillID == eSkillID.GodShield)
			return string.Format("{0} {1}",Locale.Text("버프 효과"),GetSkillEffectTypeString());
		else
			return string.Format("{0} {1}",Locale.Text("스킬 효과"),GetSkillEffectTypeString());
		
		
	}
	
	/// <summary>
	/// Percent effects show GetSkillEffectValue × 100 to one decimal. Blessing, Smoke, PoisonCloud
	/// and the self buffs also show their duration from GetDurationTime.
	/// </summary>
	string GetSkillEffectTypeString()
	{
		if (skillEffectType == eSkillEffectType.None)
			return string.Empty;
		
		switch (skillEffectType)
		{
		case eSkillEffectType.Stun:
			return Locale.Text("\r\n - 스턴");
			
		case eSkillEffectType.InvincibleAll:
			return Locale.Text("\r\n - 모든 데미지 무시");
			
		case eSkillEffectType.InvinciblePhysics:
			return Locale.Text("\r\n - 물리 데미지 무시");
			
		case eSkillEffectType.InvincibleMagic:
			return Locale.Text("\r\n - 마법 데미지 무시");
			
		case eSkillEffectType.ReduceDamage:
			return string.Format(Locale.Text("\r\n - 데미지 {0}% 감소"),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
			
		case eSkillEffectType.AttackSpeedUp:
			return string.Format(Locale.Text("\r\n - 공격 속도 {0}% 증가"),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.AttackDamageReduce:
			return string.Format(Locale.Text("\r\n - 공격력 {0}% 감소"),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.Chilling:
			return string.Format(Locale.Text("적 공격 속도 {0}% 감소"),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.Clean:
			return Locale.Text("\r\n - 해로운 주문 제거");
		
		case eSkillEffectType.BloodLust:
			return string.Format(Locale.Text("\r\n - 공격 속도 {0}% 증가, 쿨타임 {0}% 감소"),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.LastHit:
			return string.Format(Locale.Text("\r\n - 생명력 {0}% 이하인 적 공격 시 2배 데미지"),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
			
		case eSkillEffectType.HPSteel:
			return string.Format(Locale.Text("\r\n - 생명력 {0}% 착취"),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.DotHeal:
			return string.Format(Locale.Text("\r\n - 3초에 걸쳐 체력의 {0}%를 회복"),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		// For Blessing this fills in the name, radius 1.5, the duration and the heal rate (3.0 at
		// 0.03).
		case eSkillEffectType.Blessing:
			return string.Format(Locale.Text("\r\n - {0} 반경 {1}m내 아군들을 {2}초에 걸쳐 \r\n    초당 체력의 {3}%를 회복"),GetSkillName(),affectRange,GetDurationTime().ToDecimalPointFormat(1),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.AllDamageHitRateReduce:
			return string.Format(Locale.Text("\r\n - {0}초 동안 연막 활성화\r\n - 연막 안 아군 공격 시 적 적중도 {1}% 감소"),GetDurationTime().ToDecimalPointFormat(1),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.PoisonCloud:
			return string.Format(Locale.Text("\r\n - {0}초 동안 독구름 활성화\r\n - 독구름 효과 반경 {1}m내 \r\n    적 초당 최대 HP {2}% 감소"),GetDurationTime().ToDecimalPointFormat(1),affectRange,(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.DamageReflect:
			return string.Format(Locale.Text("\r\n - {0}초 동안 {1} 활성화\r\n - 물리 피해 {2}% 감소 및 \r\n    물리 데미지 {2}% 반사"),GetDurationTime().ToDecimalPointFormat(1),GetSkillName(),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.Gigantic:
			return string.Format(Locale.Text("\r\n - {0}초 동안 체력 {1}% 증가"),GetDurationTime().ToDecimalPointFormat(1),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		case eSkillEffectType.RageOfBlood:
			return string.Format(Locale.Text("\r\n - {0}초 동안 체력 {1} 활성화\r\n - 크리티컬 확률 {2}% 증가\r\n - 단일 타켓 공격 시 데미지의 10%\r\n    생명력으로 회복"),GetDurationTime().ToDecimalPointFormat(1),GetSkillName(),(GetSkillEffectValue() * 100.0f).ToDecimalPointFormat(1));
		
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Only for Buff and Debuff skill types with a nonzero duration. MinorHeal is excluded.
	/// </summary>
	string GetSkillDurationTimeString()
	{
		if (GetDurationTime() == 0.0f)
			return string.Empty;
		
		if (GetSkillType() != eSkillType.Buff && GetSkillType() != eSkillType.Debuff)
			return string.Empty;

		if (this.skillID == eSkillID.MinorHeal)
			return string.Empty;
		
		return string.Format("{0}: {1}{2}",Locale.Text("지속 시간"),GetDurationTime().ToDecimalPointFormat(1),Locale.Text("초"));
	}
	
	/// <summary>
	/// Three effect types show GetDurationTime. Every other type shows GetSkillEffectValue as
	/// seconds, which for ShieldHit's stun is 3.0.
	/// </summary>
	string GetSkillEffectDurationTimeString()
	{
		if (skillEffectType == eSkillEffectType.None)
			return string.Empty;
		
		switch (this.skillEffectType)
		{
		case eSkillEffectType.AttackSpeedUp:
		case eSkillEffectType.Chilling:
		case eSkillEffectType.InvincibleAll:
			return string.Format("{0}: {1}{2}",Locale.Text("지속 시간"),GetDurationTime().ToDecimalPointFormat(1),Locale.Text("초"));

		default:
			return string.Format("{0}: {1}{2}",Locale.Text("지속 시간"),GetSkillEffectValue().ToDecimalPointFormat(1),Locale.Text("초"));
		}
	}
	
	/// <summary>
	/// Adds 0.01 s per level above 1, clamped to 0..maxValue, for skills with
	/// SkillDurationTimeIncrease. Others return durationTime. BloodLust at level 201 lasts 5 + 2 =
	/// 7 s, under its 8 s cap.
	/// </summary>
	public float GetDurationTime()
	{
		if (IsExistLevelUpIncreaseType(eLevelUpIncreaseType.SkillDurationTimeIncrease))
		{
			return Mathf.Clamp(durationTime + ((this.level - 1) * 0.01f),0.0f,GetLevelUpIncreaseTypeMaxValue(eLevelUpIncreaseType.SkillDurationTimeIncrease));
		}
		else
		{
			return durationTime;
		}
	}
	
	/// <summary>
	/// Effect duration for the full description, to two decimals, only for the listed effect types.
	/// </summary>
	string GetDurationTimeString()
	{
		switch (skillEffectType)
		{
		case eSkillEffectType.Stun:
		case eSkillEffectType.InvincibleAll:
		case eSkillEffectType.ReduceDamage:
		case eSkillEffectType.AttackSpeedUp:
		case eSkillEffectType.AttackDamageReduce:
		case eSkillEffectType.RageOfBlood:
			return string.Format("{0}: {1}{2}",Locale.Text("지속 시간"),GetDurationTime().ToDecimalPointFormat(2),Locale.Text("초"));

		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Extra block only for IceExplosion and ShieldHit: a heading, the effect text and the effect
	/// duration, each on its own line.
	/// </summary>
	string GetAdditionEffectString()
	{
		switch (skillID)
		{
		case eSkillID.IceExplosion:
		case eSkillID.ShieldHit:
			string str1 = Locale.Text("추가 효과");
			str = string.Format("    - {0}",GetSkillEffectTypeString());
			str2 = string.Format("    - {0}",GetSkillEffectDurationTimeString());
			return string.Format("{0}\r\n{1}\r\n{2}",str1,str,str2);

		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// One "- "-prefixed line per level-up entry, with no break after the last one.
	/// </summary>
	string GetWhenLevelUpString()
	{
		string str1 = Locale.Text("레벨업 시");
		str2 = string.Empty;
		for (int i = 0; i < this.levelUpIncreaseInfoList.Count; ++i)
		{
			LevelUpIncreaseInfo info = this.levelUpIncreaseInfoList[i];
			if (i < this.levelUpIncreaseInfoList.Count - 1)
				str2 += string.Format("- {0}\r\n", GetWhenLevelUpTypeString(info));
			else 
				str2 += string.Format("- {0}", GetWhenLevelUpTypeString(info));
		}
		
		return string.Format("{0}\r\n{1}",str1,str2);
	}
	
	/// <summary>
	/// Capped types show maxValue with their unit (seconds, percent or targets). DamageIncrease,
	/// HealAmountIncrease and MaxHPIncrease show no cap. Unlisted types give an empty string.
	/// </summary>
	string GetWhenLevelUpTypeString (LevelUpIncreaseInfo info)
	{
		switch (info.increaseType)
		{
		case eLevelUpIncreaseType.StunDurationTimeIncrease:
			return string.Format("{0}({1} {2}{3})",Locale.Text("스턴 지속 시간 증가"),Locale.Text("최대"),info.maxValue,Locale.Text("초"));
		case eLevelUpIncreaseType.DamageIncrease:
			return string.Format("{0}",Locale.Text("데미지 증가"));
		case eLevelUpIncreaseType.CoolTimeDecrease:
			return string.Format("{0}({1} {2}{3})",Locale.Text("쿨타임 감소"),Locale.Text("최대"),info.maxValue,Locale.Text("초"));
		case eLevelUpIncreaseType.TargetCountIncrease:
			return string.Format("{0}({1})",Locale.Text("타겟수 증가"),string.Format(Locale.Text("최대 {0}인"),info.maxValue));
		case eLevelUpIncreaseType.SkillDurationTimeIncrease:
			return string.Format("{0}({1} {2}{3})",Locale.Text("지속 시간 증가"),Locale.Text("최대"),info.maxValue,Locale.Text("초"));
		case eLevelUpIncreaseType.AttackSpeedIncrease:
			return string.Format("{0}({1} {2}%)",Locale.Text("공격 속도 증가"),Locale.Text("최대"),info.maxValue);
		case eLevelUpIncreaseType.EnemyHitRateReduce:
			return string.Format("{0}({1} {2}%)",Locale.Text("적 적중도 감소"),Locale.Text("최대"),info.maxValue);
		case eLevelUpIncreaseType.DamageDecrease:
			return string.Format("{0}({1} {2}%)",Locale.Text("데미지 감소"),Locale.Text("최대"),info.maxValue);
		case eLevelUpIncreaseType.HealAmountIncrease:
			return string.Format("{0}",Locale.Text("힐량 증가"));
		
		case eLevelUpIncreaseType.MaxHPIncrease:
			return string.Format("{0}",Locale.Text("최대 HP 증가"));		
		case eLevelUpIncreaseType.HealAmountPercentIncrease:
			return string.Format("{0}({1} {2}%)",Locale.Text("힐량 증가"),Locale.Text("최대"),info.maxValue);
		case eLevelUpIncreaseType.HPReduceRate:
			return string.Format("{0}({1} {2}%)",Locale.Text("최대 HP 감소율"),Locale.Text("최대"),info.maxValue);
		case eLevelUpIncreaseType.HPSteelRate:
			return string.Format("{0}({1} {2}%)",Locale.Text("생명력 착취율"),Locale.Text("최대"),info.maxValue);
		case eLevelUpIncreaseType.DamageReflectRate:
			return string.Format("{0}({1} {2}%)",Locale.Text("데미지 감소 및 데미지 반사율"),Locale.Text("최대"),info.maxValue);
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Localized display name per skill. Unknown IDs give an empty string.
	/// </summary>
	public string GetSkillName()
	{
		switch (skillID)
		{
		case eSkillID.Blow:
			return Locale.Text("강타");

		case eSkillID.HeroSmash:
			return Locale.Text("영웅의 일격");

		case eSkillID.ShieldHit:
			return Locale.Text("방패 가격");

		case eSkillID.EarthQuake:
			return Locale.Text("지진");

		case eSkillID.GroundRockHit:
			return Locale.Text("지면 강타");

		case eSkillID.FireHorse:
			return Locale.Text("화마 돌진");

		case eSkillID.WaterHorse:
			return Locale.Text("수마 돌진");

		case eSkillID.RapidShot:
			return Locale.Text("화살 다발");

		case eSkillID.MultiShot:
			return Locale.Text("멀티샷");

		case eSkillID.ArrowRain:
			return Locale.Text("화살 비");

		case eSkillID.AttackSpeedBuff:
			return Locale.Text("공속 버프");

		case eSkillID.MagicArrow:
			return Locale.Text("마법 화살");
			
		case eSkillID.PhysicsShield:
			return Locale.Text("물리 방패");

		case eSkillID.MagicShield:
			return Locale.Text("마법 방패");

		case eSkillID.GodShield:
			return Locale.Text("신의 방패");

		case eSkillID.MinorHeal:
			return Locale.Text("치유");

		case eSkillID.IceExplosion:
			return Locale.Text("냉기 폭발");

		case eSkillID.ElectricExplosion:
			return Locale.Text("전격 폭발");

		case eSkillID.LightningBolt:
			return Locale.Text("라이트닝");

		case eSkillID.DarkExplosion:
			return Locale.Text("암흑 폭발");
		
		case eSkillID.BlackHole:
			return Locale.Text("블랙홀");

		case eSkillID.DeathExplosion:
			return Locale.Text("죽음의 폭발");

		case eSkillID.Blind:
			return Locale.Text("블라인드");

		case eSkillID.Sleep:
			return Locale.Text("수면");

		case eSkillID.HolyDefense:
			return Locale.Text("신성한 방패");

		case eSkillID.Clean:
			return Locale.Text("정화");

		case eSkillID.BloodLust:
			return Locale.Text("블러드 러스트");

		case eSkillID.DotHeal:
			return Locale.Text("재생");
		
		case eSkillID.Smoke:
			return Locale.Text("연막");

		case eSkillID.PoisonCloud:
			return Locale.Text("독구름");

		case eSkillID.SpikyAura:
			return Locale.Text("스파이크 아우라");

		case eSkillID.LightExplosion:
			return Locale.Text("섬광");

		case eSkillID.Meteo:
			return Locale.Text("메테오");

		case eSkillID.BigFireBall:
			return Locale.Text("화염구");

		case eSkillID.SkullMissile:
			return Locale.Text("해골 미사일");

		case eSkillID.DarknessArrow:
			return Locale.Text("어둠의 화살");

		case eSkillID.Blessing:
			return Locale.Text("축복");

		case eSkillID.Slaughter:
			return Locale.Text("학살");

		case eSkillID.RageOfBlood:
			return Locale.Text("피의 분노");

		case eSkillID.Gigantic:
			return Locale.Text("거대화");

		case eSkillID.HPSteel:
			return Locale.Text("생명력 스틸");
		
		case eSkillID.LastHit:
			return Locale.Text("마지막 일격");
			
		case eSkillID.MultiPoisonMissile:
			return Locale.Text("독 발사");
			
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Chooses the setup method in SetAndUseSkill. Every ID not listed is treated as Direct.
	/// </summary>
	eBulletType GetSkillBulletType()
	{
		switch (skillID)
		{
		case eSkillID.MultiShot:
			return eBulletType.Bullet;
		case eSkillID.RapidShot:
			return eBulletType.CurveToGoal;
		case eSkillID.ArrowRain:
			return eBulletType.DelayDamage;
		case eSkillID.MagicArrow:
		case eSkillID.FireHorse:
		case eSkillID.WaterHorse:
			return eBulletType.FlyToDirection;
		case eSkillID.Meteo:
		case eSkillID.BigFireBall:
		case eSkillID.SkullMissile:
		case eSkillID.DarknessArrow:
		case eSkillID.MultiPoisonMissile:
			return eBulletType.FlyToGoal;
		default:
			return eBulletType.Direct;
		}
	}
	
	/// <summary>
	/// True only for the FlyToDirection skills: MagicArrow, FireHorse and WaterHorse.
	/// </summary>
	bool IsPenetrationSkill()
	{
		if (GetSkillBulletType() == eBulletType.FlyToDirection)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// A fixed 10 s. It is the lower bound for CoolTimeDecrease and the duration cap for the
	/// entries that use it as maxValue.
	/// </summary>
	public float GetMinCoolTime()
	{
		return 10;
	}
}
