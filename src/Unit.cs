/*
 * Drives one combatant in an auto-battle, as a pooled MonoBehaviour with a tk2d sprite and a
 * pooled HP bar. Init looks up child transforms, wires the animator callbacks, sets stats and
 * skills and starts coSpawnEffect; only after that coroutine sets readyToBattle does BattleUpdate,
 * which is called from outside, do anything. Each BattleUpdate checks for death, ticks skills and
 * the hit flash, then runs a small state machine (IDLE, MOVE, RETURN, ATTACK, SKILL). That machine
 * hands off to ATTACKING or a CASTING state, whose hits land on animation event frames and whose
 * end returns the unit to IDLE. Incoming hits and heals go through SetDamage; active effects are
 * BulletInfo entries in bulletList, read through IsExistEffect and GetEffectValue. Death runs
 * ProcessDie, then coProcessDie, then Remove, which unhooks the unit and returns its object to the
 * pool.
 */
using Server1;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IsAlly tests for Ally alone, so both neutral values count as enemies in IsEnemy, and
/// GetEnemyTeam maps every non-Ally value to Ally.
/// </summary>
public enum eUnitTeam
{
    Ally,
    Enemy,
    NeutralForEnemy,
    NeutralForAlly
}

public enum eUnitSlot
{
    E1,
    E2,
    E3,
    E4,
    E5,
    None,
    A1,
    A2,
    A3,
    A4,
    A5
}

/// <summary>
/// Numbering starts at 1, so a field left at its default of 0 matches no named level; SetStat then
/// keeps the normal multipliers and SetSkillList adds no skills.
/// </summary>
public enum eUnitLevelType
{
    Normal = 1,
    Elite,
    Hero,
    Boss,
    WorldBoss
}

/// <summary>
/// SetDamagedEffect turns each value into the solid colour that the hit flash starts from.
/// </summary>
public enum eColor
{
    White,
    Red,
    Green
}

/// <summary>
/// BattleUpdate dispatches only IDLE, MOVE, RETURN, ATTACK and SKILL; the ATTACKING and CASTING
/// states are left through AnimationCompleteDelegate, and DIE and DEAD through the death coroutine.
/// </summary>
public enum eUnitState
{
    NONE,
    IDLE,
    MOVE,
    ATTACK,
    WAIT,
    ATTACKING,
    SKILL,
    SKILL1,
    SKILL2,
    SKILL3,
    CASTING_SKILL1,
    CASTING_SKILL2,
    CASTING_SKILL3,
    RETURN,
    PAUSE,
    DIE,
    DEAD
}

/// <summary>
/// GetEffectContainer returns the head container for Head and the body container for any other
/// value.
/// </summary>
public enum eEffectContainerType
{
    Head,
    Body
}

public class Unit : MonoBehaviour
{
    public eUnitState unitState = eUnitState.IDLE;
    public eUnitID unitID;
    public eUnitTeam unitTeam;
    public eUnitPosition unitPosition;
    public eUnitLevelType unitLevelType;
    public PoolingObjectInfo poi;
    public Vector2 initPos;
    /// <summary>
    /// Indexed directly by the integer value of eStatType, so the long-valued stats must be enum
    /// values 0 to 3; SetStat's final loop treats index 1 apart from the others.
    /// </summary>
    public long[] statLongValue = new long[4];
    /// <summary>
    /// Indexed by the stat type minus 4, so float stats are expected at enum values 4 to 16; values
    /// are stored as percents and GetStatFloatValue scales them by 0.01.
    /// </summary>
    public float[] statFloatValue = new float[13];
    /// <summary>
    /// Indexed directly by stat type; GetStatBuffFactor reads an entry of 0 as "no buff".
    /// </summary>
    private double[] buffFactorValue = new double[14];
    private float orgScale = 1f;
    private float recoveryDelay = 0.3f;
    /// <summary>
    /// Vector3.zero serves as the "not yet set" marker; SetEffectScale fills in (0, 0.5, 0) the
    /// first time it runs and scales from that.
    /// </summary>
    private Vector3 orgHpBarPos = Vector3.zero;
    /// <summary>
    /// Holds the delay in seconds between normal attacks, not a rate; GetAttackSpeed recomputes it
    /// from GetBaseAttackSpeed on every call.
    /// </summary>
    private float currentAttackSpeed;
    private Transform model;
    private Transform character;
    protected tk2dSpriteAnimator animator;
    protected tk2dSprite sprite;
    private tk2dSprite selectRing;
    /// <summary>
    /// Cached by SetCurPos so that GetCurPos and GetHeadPos can still answer once Unity reports the
    /// component as destroyed.
    /// </summary>
    private Vector2 lastPos = Vector2.zero;
    public UserCharacterInfo characterInfo;
    public bool debugThis;
    /// <summary>
    /// The last state PlayAni started a clip for; a repeat request for the same state returns
    /// early, so calling PlayAni every frame does not restart the clip.
    /// </summary>
    private eUnitState currentPlayState;
    /// <summary>
    /// Grows by the game's scaled delta time on each BattleUpdate that gets past the stun check; a
    /// normal attack is allowed once it reaches GetAttackSpeed, and it is reset when an attack
    /// starts and when one finishes.
    /// </summary>
    private float sumTimeForAttack;
    /// <summary>
    /// Movement speed in world units per second, multiplied by the game's delta time in DoMove and
    /// DoReturn.
    /// </summary>
    private float velocity;
    private long maxHP;
    private long curHP;
    private Unit target;
    private Transform hpBarPos;
    private HPBar hpBar;
    private Transform headEffectContainer;
    private Transform bodyEffectContainer;
    private int hashCode;
    private Color color;
    /// <summary>
    /// Countdown for the hit flash; SetDamagedEffect sets it to 0.08 seconds and DamagedEffect
    /// spends it frame by frame.
    /// </summary>
    private float damageEffectTime;
    private Color orgColor = Color.white;
    /// <summary>
    /// Used as the resting sprite colour in place of orgColor while a Chilling effect is active.
    /// </summary>
    private Color chillingColor = new Color(0.6039216f, 0.72156864f, 1f);
    private Color damageColor = new Color(1f, 0f, 0f, 1f);
    /// <summary>
    /// The flash shows solid damageColor while more than damageEffectTime2 remains, which lasts
    /// this long; it then fades over the final damageEffectTime2.
    /// </summary>
    private float damageEffectTime1 = 0.05f;
    private float damageEffectTime2 = 0.03f;
    /// <summary>
    /// The skill this unit is about to cast or is casting; it is taken from skillQueue and cleared
    /// by SetUseSkill.
    /// </summary>
    private SkillData currentSkill;
    /// <summary>
    /// Every skill whose cooldown UpdateSkill ticks; each one has Skill_skillReadyEvent subscribed,
    /// and Remove unsubscribes them.
    /// </summary>
    private List<SkillData> skillList = new List<SkillData>();
    /// <summary>
    /// Skills that reported ready and wait to be cast; CastSkill refuses a skill that is already in
    /// it.
    /// </summary>
    private Queue<SkillData> skillQueue = new Queue<SkillData>();
    /// <summary>
    /// 0 means not captured yet; PlayAni records the animator's fps the first time an attack clip
    /// plays and scales attack speed effects from that base.
    /// </summary>
    private float defaultAttackClipFPS;
    private bool readyToBattle;
    /// <summary>
    /// For heroes this mirrors the queued skills, and every change is pushed to the hero skill UI.
    /// </summary>
    public List<SkillData> readySkillList = new List<SkillData>();
    /// <summary>
    /// Active effects on this unit; lookups return the first entry of a matching type, so two
    /// effects of the same type do not add up.
    /// </summary>
    private List<BulletInfo> bulletList = new List<BulletInfo>();
    /// <summary>
    /// Besides the default model scale, it is also the base of the boss skill level power in
    /// SetSkillList and the extra fire offset of the DragonBoss.
    /// </summary>
    private const float ORG_SCALE = 1.2f;
    private Color selectRingColor = Color.white;
    private long lfvalue;
    private long[] lfvalues = new long[100];
    private int ifvalue;
    private int[] ifvalues = new int[100];
    protected BulletInfo bullet;
    protected string attackSound;

    public virtual void Init()
    {
        bullet = null;
        selectRingColor = Color.white;
        readyToBattle = false;
        skillList.Clear();
        skillQueue.Clear();
        readySkillList.Clear();
        currentSkill = null;
        defaultAttackClipFPS = 0f;
        bulletList.Clear();
        attackSound = string.Empty;
        // Hashes the text of Util.Now() joined with the object name; GetUnitHashCode returns this
        // value.
        hashCode = (Util.Now() + base.name).GetHashCode();

        // Requires a child named "Model" with a child "Character"; Transform.Find returns null
        // when a name is missing, and the following lines would then throw.
        model = transform.Find("Model");
        character = model.Find("Character");

        animator = character.gameObject.GetComponent<tk2dSpriteAnimator>();

        // These two callbacks are what actually deal attacks and skills (on frames tagged
        // "attack") and what end the ATTACKING or CASTING state when a clip completes.
        animator.AnimationEventTriggered = AnimationEventDelegate;
        animator.AnimationCompleted = AnimationCompleteDelegate;
        sprite = character.gameObject.GetComponent<tk2dSprite>();

        hpBarPos = transform.Find("HPBarPos");
        headEffectContainer = transform.Find("HeadEffectContainer");
        bodyEffectContainer = transform.Find("BodyEffectContainer");
        selectRing = transform.Find("SelectRing").GetComponent<tk2dSprite>();
        animator.ClipFps = 10f;
        velocity = 9f;
        orgScale = ORG_SCALE;

        // The HP bar must exist before SetOrgScale below, because SetEffectScale calls
        // hpBar.SetScale.
        PoolingObjectInfo poolingObject = SingletonMono<PoolingManager>.Instance.GetPoolingObject(eGamePrefabType.UI, "HPBar");
        poolingObject.go.transform.SetParent(SingletonMono_Destroyable<UIManager>.Instance.battleUI_UnitContainer.transform);
        poolingObject.go.transform.position = Vector3.zero;
        poolingObject.go.transform.localScale = Vector3.one;
        hpBar = poolingObject.go.GetComponent<HPBar>();
        hpBar.Init(poolingObject, this);

        ShowSelected(false);

        // Allies get no SetStat call, so their values come from elsewhere (heroes read
        // characterInfo totals), while enemies generate stats from the stage and dungeon level.
        if (IsAlly())
        {
            SetOrgScale(orgScale);
            currentAttackSpeed = GetBaseAttackSpeed();

            // Shows the ring under an ally whose characterInfo is the hero selected in HeroUI.
            if (SingletonMono_Destroyable<HeroUI>.Instance.GetSelectedHero() == characterInfo)
            {
                ShowSelected(true);
            }
        }
        else
        {
            SetOrgScale(orgScale);
            SetStat();
            // Enemies get a random delay between 2.5 and 3.5 seconds here; GetAttackSpeed
            // recomputes the field each time it is called.
            currentAttackSpeed = UnityEngine.Random.Range(2.5f, 3.5f);
            // Elites and bosses always show a ring, tinted gold-orange or red; SetShow applies the
            // tint only in the Normal game type.
            switch (unitLevelType)
            {
                case eUnitLevelType.Elite:
                    ShowSelected(true);
                    selectRingColor = Util.ToColor(255, 193, 0);
                    break;
                case eUnitLevelType.Boss:
                    ShowSelected(true);
                    selectRingColor = Color.red;
                    break;
            }
        }
        // Must follow the stat setup: curHP on the next line starts at full Stamina, and AddSkill
        // reads the current stage and dungeon level.
        SetSkillList();
        curHP = GetStatLongValue(eStatType.Stamina);
        SetTarget(null);
        damageEffectTime = 0f;
        SetCurState(eUnitState.IDLE);
        PlayAni(eUnitState.IDLE);
        animator.Resume();
        // Keeps the sprite, ring and HP bar invisible until coSpawnEffect shows them.
        SetShow(false);
        SetCurPos((Vector2)initPos);
        SetInitFlip();
        StartCoroutine(coSpawnEffect());
    }

    private void Update()
    {
        lfvalue = UnityEngine.Random.Range(0, int.MaxValue);
        ifvalue = UnityEngine.Random.Range(0, 10000);
        for (int i = 0; i < lfvalues.Length; i++)
        {
            lfvalues[i] = UnityEngine.Random.Range(0, int.MaxValue);
            ifvalues[i] = UnityEngine.Random.Range(0, 100000);
        }
    }

    /// <summary>
    /// The start delay is GetTime(0.07f) times the integer value of unitPosition, so units in later
    /// positions appear one after another; then a smoke puff plays for 0.35 seconds in the body
    /// container before the unit is shown and allowed to fight.
    /// </summary>
    private IEnumerator coSpawnEffect()
    {
        yield return new WaitForSeconds(SingletonMono_Destroyable<GameManager>.Instance.GetTime(0.07f) * (int)unitPosition);
        var poi = SingletonMono<PoolingManager>.Instance.GetPoolingObject(eGamePrefabType.Effect, "CFX3_Hit_SmokePuff");
        poi.go.transform.SetParent(GetEffectContainer(eEffectContainerType.Body));
        poi.go.transform.localPosition = Vector3.zero;
        poi.go.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.35f);
        SingletonMono<PoolingManager>.Instance.ReturnInPooling(poi);

        SetShow(true);
        readyToBattle = true;
        yield return null;
    }

    /// <summary>
    /// The order matters: death is checked before anything else, skill cooldowns and the hit flash
    /// still tick during stun, and a stun returns before the attack timer at the end, so a stunned
    /// unit's attack timer does not grow.
    /// </summary>
    public void BattleUpdate()
    {
        if (!readyToBattle)
        {
            return;
        }
        if (CheckDie())
        {
            return;
        }
        hpBar.BattleUpdate();
        UpdateSkill();
        DamagedEffect();
        if (IsStunNow())
        {
            return;
        }
        // States not listed here (ATTACKING, the CASTING states, PAUSE, DIE and DEAD) do nothing
        // in this switch and wait for an animation callback or a coroutine to change them.
        switch (unitState)
        {
            case eUnitState.IDLE:
                DoIdle();
                break;
            case eUnitState.MOVE:
                DoMove();
                break;
            case eUnitState.RETURN:
                DoReturn();
                break;
            case eUnitState.ATTACK:
                DoAttack();
                break;
            case eUnitState.SKILL:
                DoUseSkill();
                break;
        }
        sumTimeForAttack += SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true);
    }

    /// <summary>
    /// Decides the next state from IDLE: a free skill goes to SKILL, a melee unit with a target
    /// goes to MOVE, a ranged unit goes to SKILL or ATTACK, and a melee unit with nothing to do
    /// walks back to initPos.
    /// </summary>
    private void DoIdle()
    {
        PlayAni(eUnitState.IDLE);
        // While the normal attack is still recharging, a melee unit is held in place or sent home,
        // but a queued skill is picked up as currentSkill first.
        if (!CanNormalAttack())
        {
            if (skillQueue.Count > 0 && currentSkill == null)
            {
                currentSkill = skillQueue.Dequeue();
            }
            if (IsMelee())
            {
                if (currentSkill == null)
                {
                    if (!IsInitPos())
                    {
                        SetCurState(eUnitState.RETURN);
                        return;
                    }
                }
                else if (currentSkill.GetSkillType() == eSkillType.ActiveStand && !IsInitPos())
                {
                    SetCurState(eUnitState.RETURN);
                    return;
                }
            }
        }
        // Passing true makes the check look up the nearest enemy when the target is missing or
        // dead, so this line also retargets.
        if (IsTargetIsNull(true))
        {
            if (IsMelee())
            {
                if (!IsInitPos())
                {
                    SetCurState(eUnitState.RETURN);
                }
                return;
            }
        }
        else if (CanAttack())
        {
            if (IsMelee())
            {
                // Self and debuff skills do not need the unit to walk up, so a melee unit casts one
                // at once; with a targeted skill queued it moves toward the enemy instead.
                if (currentSkill != null && currentSkill.GetSkillType() != eSkillType.Active)
                {
                    SetCurState(eUnitState.SKILL);
                    return;
                }
                SetCurState(eUnitState.MOVE);
                return;
            }
            else if (CanUseSkill())
            {
                SetCurState(eUnitState.SKILL);
                return;
            }
            else
            {
                SetCurState(eUnitState.ATTACK);
            }
        }
    }

    /// <summary>
    /// A melee unit approaches its target; once within 1 world unit it goes to SKILL if a skill is
    /// queued or held, and otherwise to ATTACK.
    /// </summary>
    private void DoMove()
    {
        if (IsTargetIsNull(true))
        {
            SetCurState(eUnitState.RETURN);
            return;
        }
        if (IsTargetInAttackRange())
        {
            if (CanUseSkill())
            {
                SetCurState(eUnitState.SKILL);
                return;
            }
            SetCurState(eUnitState.ATTACK);
            return;
        }
        else
        {
            // Steps velocity × delta toward the target; at velocity 9 and a delta of 0.016 that is
            // 0.144 units per frame.
            Vector2 a = (GetTarget().GetCurPos() - GetCurPos()).normalized;
            Vector2 v = GetCurPos() + a * velocity * SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true);
            SetCurPos(v);
        }
    }

    /// <summary>
    /// Walks back to initPos at the same speed and snaps onto it when the next step would pass it.
    /// </summary>
    private void DoReturn()
    {
        PlayAni(eUnitState.IDLE);
        Vector2 vector = (initPos - GetCurPos()).normalized;
        Vector2 v = GetCurPos() + vector * velocity * SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true);
        Vector2 normalized = (initPos - v).normalized;
        // A dot product near -1 means the direction from the stepped position back home points
        // against the direction of travel, so the step went past home. Example: home at x 0, unit
        // at x 0.1 moving -x by 0.144 lands at -0.044, home now lies in +x, the dot is -1, and the
        // unit snaps home.
        float directionDot = Vector2.Dot(vector, normalized);
        if (directionDot < -0.9f)
        {
            SetCurPos(initPos);
            SetCurState(eUnitState.IDLE);
            return;
        }
        SetCurPos(v);
        // Covers a step that lands exactly on home; the zero vector normalizes to zero, so the dot
        // above is 0 and does not trigger the snap.
        if (IsInitPos())
        {
            SetCurState(eUnitState.IDLE);
        }
    }

    /// <summary>
    /// Starts a normal attack: the timer resets, the state becomes ATTACKING, and the hit and the
    /// return to IDLE come from the attack clip's event frame and its end.
    /// </summary>
    private void DoAttack()
    {
        if (!CanAttack())
        {
            SetCurState(eUnitState.IDLE);
            return;
        }
        if (IsTargetIsNull(true))
        {
            SetCurState(eUnitState.IDLE);
            return;
        }
        sumTimeForAttack = 0f;
        SetCurState(eUnitState.ATTACKING);
        PlayAni(eUnitState.ATTACK);
    }

    /// <summary>
    /// Takes the next queued skill when none is held, enters that skill's casting state and plays
    /// its clip; the effect itself fires from the clip's "attack" event through ProcessSkill1 to
    /// ProcessSkill3.
    /// </summary>
    private void DoUseSkill()
    {
        if (!CanAttack())
        {
            SetCurState(eUnitState.IDLE);
            return;
        }
        if (CanUseSkill())
        {
            if (currentSkill == null)
            {
                currentSkill = skillQueue.Dequeue();
            }
            SetCurState(currentSkill.GetCastingSkillState());
            PlayAni(currentSkill.GetSkillState());
            return;
        }
    }

    /// <summary>
    /// Returns true when there is no living target. With searchTargetIsNull, a missing or dead
    /// target is replaced by the nearest enemy and the result reports whether that search found
    /// one; without it, a dead target is cleared and true is returned.
    /// </summary>
    public bool IsTargetIsNull(bool searchTargetIsNull = false)
    {
        if (GetTarget() == null)
        {
            if (searchTargetIsNull)
            {
                SetTarget(GetEnemy());
                if (GetTarget() == null)
                {
                    return true;
                }
                return false;
            }
            return true;
        }
        else
        {
            if (GetTarget().IsDead())
            {
                if (searchTargetIsNull)
                {
                    SetTarget(GetEnemy());
                    if (GetTarget() == null)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    SetTarget(null);
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// True when a skill is available or the normal attack timer is charged.
    /// </summary>
    private bool CanAttack()
    {
        return CanUseSkill() || CanNormalAttack();
    }

    private bool CanNormalAttack()
    {
        // Both sides are in seconds: the time gathered since the last attack against the current
        // delay between attacks.
        return sumTimeForAttack >= GetAttackSpeed();
    }

    private SkillData GetCurrentSkill()
    {
        return skillQueue.ToArray()[0];
    }

    /// <summary>
    /// Uses Unity's approximate Vector2 equality, so positions that differ by a tiny rounding error
    /// still count as home.
    /// </summary>
    private bool IsInitPos()
    {
        return initPos == GetCurPos();
    }

    /// <summary>
    /// Any existing target is in range for non-melee units; melee units need it within 1 world
    /// unit.
    /// </summary>
    private bool IsTargetInAttackRange()
    {
        return !(GetTarget() == null) && (!IsMelee() || Vector2.Distance(GetCurPos(), GetTarget().GetCurPos()) <= 1f);
    }

    /// <summary>
    /// Pauses the animator while any Stun effect is in bulletList and resumes it otherwise; because
    /// this runs every BattleUpdate, the animation restarts on the first frame after a stun ends.
    /// </summary>
    private bool IsStunNow()
    {
        if (IsExistEffect(eSkillEffectType.Stun))
        {
            animator.Pause();
            return true;
        }
        animator.Resume();
        return false;
    }

    /// <summary>
    /// Ticking cooldowns may raise skillReadyEvent, which reaches Skill_skillReadyEvent and can
    /// enqueue the skill during this same frame.
    /// </summary>
    private void UpdateSkill()
    {
        for (int i = 0; i < skillList.Count; i++)
        {
            SkillData skillData = skillList[i];
            skillData.BattleUpdate();
        }
    }

    /// <summary>
    /// HP at or below zero starts the death sequence; ProcessDie ignores repeat calls, so later
    /// frames only keep returning true.
    /// </summary>
    private bool CheckDie()
    {
        if (curHP <= 0L)
        {
            ProcessDie(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Skips the death animation and any reward, and goes straight to DEAD and Remove.
    /// </summary>
    public void ProcessDieImmediately()
    {
        StopAllCoroutines();
        SetCurState(eUnitState.DEAD);
        SetShow(false);
        Remove();
    }

    /// <summary>
    /// The DIE/DEAD check makes death a one-time event, although BattleUpdate keeps calling this
    /// through CheckDie.
    /// </summary>
    public void ProcessDie(bool doReward = true)
    {
        if (GetCurState() == eUnitState.DIE || GetCurState() == eUnitState.DEAD)
        {
            return;
        }
        SetCurState(eUnitState.DIE);
        StartCoroutine(coProcessDie(doReward));
    }

    /// <summary>
    /// The first loop gives a 0.3 second sideways jolt scaled by curveForScale and 0.07 units; the
    /// second fades the sprite's alpha over 0.5 seconds divided by the game speed (0.25 seconds at
    /// speed 2); after a short wait the unit becomes DEAD, is hidden, pays any reward and is
    /// removed.
    /// </summary>
    private IEnumerator coProcessDie(bool doReward)
    {
        Vector2 tempPos = GetCurPos();
        float forcePower = 0.07f;
        float playTime = 0.3f;
        float sumTime = 0f;
        bool inverse = false;
        while (true)
        {
            // A zero delta means the game is paused, so the jolt stays where it is until time runs
            // again.
            if (SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true) > 0f)
            {
                sumTime = Mathf.Clamp(sumTime + SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true), 0f, playTime);
                float value = 1f - SingletonMono_Destroyable<UnitManager>.Instance.curveForScale.Evaluate(sumTime / playTime);
                if (inverse)
                {
                    SetCurPos(tempPos + new Vector2(value * -forcePower, 0f));
                }
                else
                {
                    SetCurPos(tempPos + new Vector2(value * forcePower, 0f));
                }
            }
            yield return null;
            // The exact comparison works because the Clamp above pins sumTime to playTime exactly
            // at the end.
            if (sumTime == playTime)
            {
                break;
            }
        }
        // The HP bar and ring go away and this unit's bullets are removed before the fade;
        // DamagedEffect returns early for dead units, so the flash does not overwrite the fade
        // colour.
        hpBar.SetSow(false);
        ShowSelected(false);
        SingletonMono_Destroyable<BulletManager>.Instance.RemoveBullet(this);
        playTime = 0.5f / SingletonMono_Destroyable<GameManager>.Instance.GetGameSpeed();
        sumTime = 0f;
        while (true)
        {
            sumTime = Mathf.Clamp(sumTime + SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true), 0f, playTime);
            float a = 1f - SingletonMono_Destroyable<UnitManager>.Instance.curveForScale.Evaluate(sumTime / playTime);
            sprite.color = new Color(orgColor.r, orgColor.g, orgColor.b, a);
            // The jolt loop has already finished, so flipping the sign here has no effect on that
            // motion.
            inverse = !inverse;
            yield return null;
            if (sumTime == playTime)
            {
                break;
            }
        }
        yield return new WaitForSeconds(0.2f / SingletonMono_Destroyable<GameManager>.Instance.GetGameSpeed());
        SetCurState(eUnitState.DEAD);
        SetShow(false);
        if (doReward)
        {
            DoReward();
        }
        Remove();
    }

    /// <summary>
    /// Heroes and any game type other than Normal give no drop and no silver.
    /// </summary>
    private void DoReward()
    {
        if (IsHero())
        {
            return;
        }
        if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentGameType() != eGameType.Normal)
        {
            return;
        }
        DoDropItem();
        DoRewardSilver();
    }

    private void DoDropItem()
    {
        // The item drops when the random roll is at most the drop rate; a rate of 0.1 drops
        // roughly one time in ten.
        if (Singleton<DataManager>.Instance.userData.GetItemDropRate() < UnityEngine.Random.Range(0f, 1f))
        {
            return;
        }
        SingletonMono_Destroyable<InventoryManager>.Instance.AddItem(Singleton<ItemData>.Instance.GetRandomItem(), 1);
    }

    private void DoRewardSilver()
    {
        float abilityValue = Singleton<DataManager>.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.SilverDropRateIncrease);
        // Silver is ceil(2 × log base 1.3 of the stage). Stage 10: log is about 8.78, so 17.55
        // rounds up to 18; with an artifact bonus of 0.5 the next line gives ceil(18 + 9) = 27.
        // Stage 1 gives log 0, so 0 silver.
        int silverAmount = Mathf.CeilToInt(2f * Mathf.Log(SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage(), 1.3f));
        silverAmount = Mathf.CeilToInt(silverAmount + silverAmount * abilityValue);
        // With performance option 0 the silver is added at once; otherwise a flying effect starts
        // from the unit's on-screen position and is handed the amount.
        if (GameOption.GetOptionValue(eOptionType.GamePerformance) == 0)
        {
            Singleton<DataManager>.Instance.UpdateAsset(eAssetType.Silver, silverAmount);
            return;
        }
        AssetItem assetItem = SingletonMono_Destroyable<AssetUI>.Instance.GetAssetItem(eAssetType.Silver);
        if (assetItem == null)
        {
            Singleton<DataManager>.Instance.UpdateAsset(eAssetType.Silver, silverAmount);
            return;
        }
        PoolingObjectInfo poolingObject = SingletonMono<PoolingManager>.Instance.GetPoolingObject(eGamePrefabType.UI, "GettingAssetEffect");
        GettingAssetEffect component = poolingObject.go.GetComponent<GettingAssetEffect>();
        component.StartAni(poolingObject, eAssetType.Silver, silverAmount);
        poolingObject.go.transform.transform.SetParent(SingletonMono_Destroyable<UIManager>.Instance.uiEffectContainer.transform);
        // Converts the unit's world position to a screen point with the main camera, then back to
        // a world point with the UI camera, so the UI effect appears over the unit.
        Vector3 position = SingletonMono_Destroyable<UIManager>.Instance.uiCamera.ScreenToWorldPoint(SingletonMono_Destroyable<UIManager>.Instance.mainCamera.WorldToScreenPoint(GetCurPos()));
        poolingObject.go.transform.position = position;
        poolingObject.go.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Unhooks the unit before it goes back to the pool: HP bar, bullets, UnitManager entry,
    /// ready-skill UI and skill events; hero SkillData objects come from characterInfo, so without
    /// the unsubscribe they would keep calling this unit.
    /// </summary>
    public void Remove()
    {
        hpBar.SetSow(false);
        hpBar.Remove();
        SingletonMono_Destroyable<BulletManager>.Instance.RemoveBullet(this);
        SingletonMono_Destroyable<UnitManager>.Instance.RemoveUnit(this);
        ClearReadySkill();
        for (int i = 0; i < skillList.Count; i++)
        {
            SkillData skillData = skillList[i];
            skillData.skillReadyEvent -= Skill_skillReadyEvent;
        }
        StopAllCoroutines();
        CancelInvoke();
        // Destroys only this Unit component and not the GameObject, which the next line returns to
        // the pool for reuse.
        Destroy(this);
        SingletonMono<PoolingManager>.Instance.ReturnInPooling(poi);
    }

    /// <summary>
    /// Hides by setting colours to clear rather than deactivating the object, so coroutines and the
    /// animator keep running; the ring gets its colour only in the Normal game type.
    /// </summary>
    private void SetShow(bool show)
    {
        if (show)
        {
            sprite.color = Color.white;
            if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentGameType() == eGameType.Normal)
            {
                selectRing.color = selectRingColor;
            }
        }
        else
        {
            sprite.color = Color.clear;
            selectRing.color = Color.clear;
        }
        hpBar.SetSow(show);
    }

    /// <summary>
    /// Pauses the animation and enters PAUSE, a state that BattleUpdate's switch leaves alone until
    /// something else changes it.
    /// </summary>
    private void SetPause(float duration)
    {
        PauseAni();
        SetCurState(eUnitState.PAUSE);
    }

    private Unit GetEnemy()
    {
        return SingletonMono_Destroyable<UnitManager>.Instance.GetNearestEnemy(this);
    }

    /// <summary>
    /// Builds clip names from the unitID text plus "Idle" or "AttackSE", so every skill state plays
    /// the attack clip. DIE and DEAD return before currentPlayState is recorded, and states with no
    /// case request an empty name.
    /// </summary>
    private void PlayAni(eUnitState state)
    {
        if (currentPlayState == state)
        {
            return;
        }
        string clipName = string.Empty;
        switch (state)
        {
            case eUnitState.IDLE:
                clipName = string.Format("{0}{1}", unitID, "Idle");
                break;
            case eUnitState.WAIT:
                clipName = string.Format("{0}{1}", unitID, "Idle");
                break;
            case eUnitState.ATTACK:
            case eUnitState.SKILL1:
            case eUnitState.SKILL2:
            case eUnitState.SKILL3:
                clipName = string.Format("{0}{1}", unitID, "AttackSE");
                break;
            case eUnitState.DIE:
                return;
            case eUnitState.DEAD:
                return;
        }
        currentPlayState = state;
        // While the unit's own state is SKILL3, the request is recorded but no clip is started.
        if (unitState == eUnitState.SKILL3)
        {
            return;
        }
        animator.Play(clipName);
        if (currentPlayState != eUnitState.ATTACK)
        {
            return;
        }
        if (defaultAttackClipFPS == 0f)
        {
            defaultAttackClipFPS = animator.ClipFps;
        }
        // Scales the attack clip's fps by AttackSpeedUp from the captured base; base 10 with an
        // effect of 0.3 plays at 13 fps.
        animator.ClipFps = defaultAttackClipFPS + defaultAttackClipFPS * GetEffectValue(eSkillEffectType.AttackSpeedUp);
    }

    private void ResumeAni()
    {
        animator.Resume();
    }

    private void PauseAni()
    {
        animator.Pause();
    }

    /// <summary>
    /// Empty here; it runs on the "attack" event frame while ATTACKING, and subclasses put the
    /// normal hit in it.
    /// </summary>
    protected virtual void ProcessAttack()
    {
    }

    /// <summary>
    /// Runs on the event frame of CASTING_SKILL1; currentSkill must still be set at that point, and
    /// it is cleared by SetUseSkill.
    /// </summary>
    protected virtual void ProcessSkill1()
    {
        currentSkill.SetAndUseSkill(this);
    }

    protected virtual void ProcessSkill2()
    {
        currentSkill.SetAndUseSkill(this);
    }

    protected virtual void ProcessSkill3()
    {
        currentSkill.SetAndUseSkill(this);
    }

    public long GetAttack()
    {
        return Util.ToLong((float)GetStatLongValue(eStatType.Attack));
    }

    /// <summary>
    /// Resolves one incoming hit or heal against this unit. Physical and magic damage pass through
    /// miss checks, defence, effect modifiers, a crit roll and floors before being applied; Heal
    /// adds HP; combat text is shown at the end for every case that does not return early.
    /// </summary>
    public void SetDamage(Unit attacker, eDamageType damageType, long damage, eSkillEffectType skillEffectType = eSkillEffectType.None, float skillEffectValue = 0f)
    {
        // Heals go through this check as well, so a dead caster's heal-over-time ticks do nothing.
        if (attacker == null)
        {
            return;
        }
        if (attacker.IsDead())
        {
            return;
        }
        eCombatTextType combatTextType = eCombatTextType.NormalDamage;
        if (damageType == eDamageType.PhysicsDamage || damageType == eDamageType.MagicDamage)
        {
            if (IsExistEffect(eSkillEffectType.InvincibleAll))
            {
                return;
            }
            if (damageType == eDamageType.PhysicsDamage && IsExistEffect(eSkillEffectType.InvinciblePhysics))
            {
                return;
            }
            if (damageType == eDamageType.MagicDamage && IsExistEffect(eSkillEffectType.InvincibleMagic))
            {
                return;
            }
            // HPSteel skips evasion, defence and crits: it takes a share of this unit's max HP, at
            // least 1, and heals the attacker by the same amount. Max HP 1000 with value 0.05
            // steals 50; if that would leave less than 1 HP, all remaining HP is taken. No combat
            // text is shown.
            if (skillEffectType == eSkillEffectType.HPSteel)
            {
                long stolenHP = Util.ToLong((float)GetMaxHP() * skillEffectValue);
                if (stolenHP < 1L)
                {
                    stolenHP = 1L;
                }
                if (curHP - stolenHP < 1L)
                {
                    stolenHP = curHP;
                }
                if (stolenHP == 0L)
                {
                    return;
                }
                curHP = Util.ToLong(Mathf.Clamp((float)(curHP - stolenHP), 0f, (float)GetMaxHP()));
                attacker.SetDamage(attacker, eDamageType.Heal, stolenHP, eSkillEffectType.None, 0f);
                if (attacker.IsHero() && attacker.IsAlly())
                {
                    SingletonMono_Destroyable<DPSManager>.Instance.AddDamage(SingletonMono_Destroyable<GameManager>.Instance.GetCurrentGameType(), attacker.characterInfo, damageType, stolenHP);
                }
                SetDamagedEffect(eColor.Red);
                hpBar.UpdateHPBar();
                return;
            }
            bool missed = false;
            // The area hit-rate reduction can make any physical or magic hit miss; evasion from
            // stats is rolled after that, for physical hits alone.
            float effectAreaValue = SingletonMono_Destroyable<BulletManager>.Instance.GetEffectAreaValue(this, eSkillEffectType.AllDamageHitRateReduce);
            if (effectAreaValue > UnityEngine.Random.Range(0f, 1f))
            {
                missed = true;
            }
            if (!missed && damageType == eDamageType.PhysicsDamage)
            {
                missed = CanEvade(attacker);
            }
            if (!missed)
            {
                if (damage < 1L && damage < 1L)
                {
                    damage = 1L;
                }
                // The damage before bonuses and defence, kept so the result can be floored at 5%
                // of it further down.
                long rawDamage = damage;
                // Artifact attack bonuses apply only to ally attackers in the Normal game type,
                // grouped by the attacker's job.
                if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentGameType() == eGameType.Normal && attacker.GetTeam() == eUnitTeam.Ally)
                {
                    float value = 0f;
                    switch (Util.GetUnitJob(attacker.unitID))
                    {
                        case eUnitJob.Assassin:
                        case eUnitJob.WarriorDelaer:
                        case eUnitJob.WarriorTanker:
                        case eUnitJob.Knight:
                            value = Singleton<DataManager>.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.MeleeAttackIncrease);
                            break;
                        case eUnitJob.Range:
                            value = Singleton<DataManager>.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.RangeAttackIncrease);
                            break;
                        case eUnitJob.Mage:
                        case eUnitJob.DarkMage:
                        case eUnitJob.Healer:
                        case eUnitJob.Buffer:
                            value = Singleton<DataManager>.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.MageAttackIncrease);
                            break;
                    }
                    damage = Util.ToLong((float)damage + (float)damage * value);
                }
                // Defence is subtracted as a flat amount; percentage reductions follow.
                if (damageType == eDamageType.PhysicsDamage)
                {
                    damage -= GetStatLongValue(eStatType.Defence);
                }
                else
                {
                    damage -= GetStatLongValue(eStatType.MagicDefence);
                }
                // The attacker's own ReduceDamage and AttackDamageReduce effects cut its outgoing
                // damage; after a floor of 1, the target's ReduceDamage effect and its
                // DamageReduce stat cut it again.
                float effectValue = attacker.GetEffectValue(eSkillEffectType.ReduceDamage);
                damage = Util.ToLong((float)damage - (float)damage * effectValue);
                effectValue = attacker.GetEffectValue(eSkillEffectType.AttackDamageReduce);
                damage = Util.ToLong((float)damage - (float)damage * effectValue);
                if (damage < 1L && damage < 1L)
                {
                    damage = 1L;
                }
                float effectValue2 = GetEffectValue(eSkillEffectType.ReduceDamage);
                damage = Util.ToLong((float)damage - (float)damage * effectValue2);
                damage = Util.ToLong((float)damage - (float)damage * GetStatFloatValue(eStatType.DamageReduce));
                // Keeps heavy defence from zeroing a hit: raw 1000 reduced to 20 is raised back to
                // 50.
                if (damage < Util.ToLong((float)rawDamage * 0.05f))
                {
                    damage = Util.ToLong((float)rawDamage * 0.05f);
                }
                float effectValue3 = attacker.GetEffectValue(eSkillEffectType.RageOfBlood);
                float critChance = attacker.GetStatFloatValue(eStatType.Critical) + effectValue3;
                // Crit chance is the attacker's Critical plus RageOfBlood minus this unit's Tough,
                // never below 0: 0.3 against 0.1 Tough gives 0.2. A crit with CriticalDamage 0.5
                // turns 100 into 250.
                critChance = Mathf.Clamp(critChance - GetStatFloatValue(eStatType.Tough), 0f, critChance);
                if (critChance > UnityEngine.Random.Range(0f, 1f))
                {
                    combatTextType = eCombatTextType.CriticalDamage;
                    float statFloatValue = attacker.GetStatFloatValue(eStatType.CriticalDamage);
                    // CriticalDamage is a bonus on a 200% base.
                    damage = Util.ToLong((float)damage * (2f + statFloatValue));
                }
                if (damage < 1L)
                {
                    damage = 1L;
                }
                // LastHit doubles the damage when this unit's HP ratio is below the effect value,
                // for example 2× while under 30% HP for a value of 0.3.
                if (skillEffectType == eSkillEffectType.LastHit && GetHPRatio() < skillEffectValue)
                {
                    damage *= 2L;
                }
                // The attacker's Gigantic effect also reduces its outgoing damage.
                float effectValue4 = attacker.GetEffectValue(eSkillEffectType.Gigantic);
                damage = Util.ToLong((float)damage - (float)damage * effectValue4);
                if (damage < 1L)
                {
                    damage = 1L;
                }
                // Caps damage at the remaining HP, so the lethal hit deals exactly curHP and the
                // DPS total is not inflated.
                if (curHP - damage < 1L)
                {
                    damage = curHP;
                }
                if (damage == 0L)
                {
                    return;
                }
                // Physical hits are partly reflected: with 100 damage and a reflect value of 0.3,
                // 30 goes back to the attacker as magic damage from this unit and 70 is taken. The
                // reflected hit is magic, so it cannot be reflected again.
                if (damageType == eDamageType.PhysicsDamage)
                {
                    float effectValue5 = GetEffectValue(eSkillEffectType.DamageReflect);
                    if (effectValue5 > 0f)
                    {
                        attacker.SetDamage(this, eDamageType.MagicDamage, Util.ToLong((float)damage * effectValue5), eSkillEffectType.None, 0f);
                        damage = Util.ToLong((float)damage - (float)damage * effectValue5);
                        if (damage == 0L)
                        {
                            return;
                        }
                    }
                }
                curHP = Util.ToLong(Mathf.Clamp((float)(curHP - damage), 0f, (float)GetMaxHP()));
                // RageOfBlood also lets physical hits heal the attacker for 10% of the final
                // damage.
                if (damageType == eDamageType.PhysicsDamage && effectValue3 > 0f)
                {
                    long healAmount = Util.ToLong((float)damage * 0.1f);
                    if (healAmount < 0L)
                    {
                        healAmount = 1L;
                    }
                    attacker.SetDamage(attacker, eDamageType.Heal, healAmount, eSkillEffectType.None, 0f);
                }
                // Only ally heroes feed the DPS tracker, which records the final damage after all
                // reductions.
                if (attacker.IsHero() && attacker.IsAlly())
                {
                    SingletonMono_Destroyable<DPSManager>.Instance.AddDamage(SingletonMono_Destroyable<GameManager>.Instance.GetCurrentGameType(), attacker.characterInfo, damageType, damage);
                }
                SetDamagedEffect(eColor.Red);
                hpBar.UpdateHPBar();
            }
            else
            {
                combatTextType = eCombatTextType.Evade;
            }
        }
        else if (damageType == eDamageType.Heal)
        {
            combatTextType = eCombatTextType.Heal;
            if (damage < 1L)
            {
                damage = 1L;
            }
            curHP = Util.ToLong(Mathf.Clamp((float)(curHP + damage), 0f, (float)GetMaxHP()));
            hpBar.UpdateHPBar();
        }
        // Damage types other than physical, magic or heal skip every branch and only show text
        // with the damage as passed in.
        SingletonMono_Destroyable<CombatTextManager>.Instance.Show(combatTextType, damageType, this, damage);
    }

    /// <summary>
    /// Evade minus the attacker's Hit, never below 0: 0.3 Evade against 0.1 Hit evades 20% of
    /// physical hits.
    /// </summary>
    public bool CanEvade(Unit attacker)
    {
        float a = GetStatFloatValue(eStatType.Evade);
        float statFloatValue = attacker.GetStatFloatValue(eStatType.Hit);
        a = Mathf.Clamp(a - statFloatValue, 0f, a);
        return a > UnityEngine.Random.Range(0f, 1f);
    }

    /// <summary>
    /// Caps at max HP but has no lower clamp; a negative value below the current HP leaves curHP
    /// negative, which CheckDie treats as dead.
    /// </summary>
    public void UpdateHp(long increaseHp)
    {
        if (curHP + increaseHp > GetMaxHP())
        {
            curHP = GetMaxHP();
        }
        else
        {
            curHP += increaseHp;
        }
        hpBar.UpdateHPBar();
    }

    /// <summary>
    /// Only frames whose event text is "attack" matter; the current state decides whether the hit
    /// is a normal attack or one of the three skill casts.
    /// </summary>
    private void AnimationEventDelegate(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip, int frameNum)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNum);
        if (frame.eventInfo == "attack")
        {
            switch (GetCurState())
            {
                case eUnitState.ATTACKING:
                    ProcessAttack();
                    break;
                case eUnitState.CASTING_SKILL1:
                    ProcessSkill1();
                    break;
                case eUnitState.CASTING_SKILL2:
                    ProcessSkill2();
                    break;
                case eUnitState.CASTING_SKILL3:
                    ProcessSkill3();
                    break;
            }
        }
    }

    /// <summary>
    /// Clip completion ends attack and casting states; completion in any other state is ignored.
    /// </summary>
    private void AnimationCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        if (GetCurState() == eUnitState.ATTACKING || GetCurState() == eUnitState.CASTING_SKILL1 || GetCurState() == eUnitState.CASTING_SKILL2 || GetCurState() == eUnitState.CASTING_SKILL3)
        {
            OnFinishAttack();
        }
    }

    /// <summary>
    /// Resetting the timer makes the next normal attack wait a full delay counted from the end of
    /// this one.
    /// </summary>
    protected virtual void OnFinishAttack()
    {
        sumTimeForAttack = 0f;
        SetCurState(eUnitState.IDLE);
    }

    private void SetDamagedEffect(eColor damageColor)
    {
        switch (damageColor)
        {
            case eColor.White:
                this.damageColor = new Color(1f, 1f, 1f, 1f);
                break;
            case eColor.Red:
                this.damageColor = new Color(1f, 0f, 0f, 1f);
                break;
            case eColor.Green:
                this.damageColor = new Color(0f, 1f, 0f, 1f);
                break;
        }
        // The flash lasts 0.08 seconds in all: 0.05 seconds solid, then 0.03 seconds of fading.
        damageEffectTime = damageEffectTime1 + damageEffectTime2;
    }

    /// <summary>
    /// Runs every BattleUpdate and overwrites the sprite colour each frame; with 0.015 seconds left
    /// the colour lies halfway between black and the flash colour, and after that the resting
    /// colour (chilled or original) returns.
    /// </summary>
    private void DamagedEffect()
    {
        if (IsDead())
        {
            return;
        }
        if (damageEffectTime > damageEffectTime2)
        {
            color = damageColor;
        }
        else if (damageEffectTime > 0f)
        {
            color = Color.Lerp(Color.black, damageColor, damageEffectTime / damageEffectTime2);
        }
        else
        {
            color = GetOrgColor();
        }
        damageEffectTime -= SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true);
        SetColor(color);
    }

    private void SetColor(Color color)
    {
        sprite.color = color;
    }

    private Color GetOrgColor()
    {
        if (!IsExistEffect(eSkillEffectType.Chilling))
        {
            return orgColor;
        }
        return chillingColor;
    }

    /// <summary>
    /// In the Normal game type the stage caps the skill count: under stage 100 one skill, under 200
    /// two, under 300 three, under 400 four, under 500 five, and from 500 on no cap. Since skills
    /// are added in list order, a stage 150 enemy keeps the first two. Other game types keep every
    /// skill.
    /// </summary>
    private void AddSkill(eSkillID skillID, int level = 0)
    {
        if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentGameType() == eGameType.Normal)
        {
            if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() < 100)
            {
                if (skillList.Count == 1)
                {
                    return;
                }
            }
            else if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() < 200)
            {
                if (skillList.Count == 2)
                {
                    return;
                }
            }
            else if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() < 300)
            {
                if (skillList.Count == 3)
                {
                    return;
                }
            }
            else if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() < 400)
            {
                if (skillList.Count == 4)
                {
                    return;
                }
            }
            else if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() < 500 && skillList.Count == 5)
            {
                return;
            }
        }
        // The current list length is passed as the new skill's index.
        SkillData skillData = new SkillData(skillID, this, skillList.Count);
        skillData.SetLevel(level);
        skillData.skillReadyEvent += Skill_skillReadyEvent;
        skillList.Add(skillData);
    }

    private void SetInitFlip()
    {
        // Ally sprites stay unflipped and all other teams are mirrored, so the two sides face each
        // other.
        SetFlip(!IsAlly());
    }

    private void SetFlip(bool flip)
    {
        sprite.FlipX = flip;
    }

    public bool IsAlly()
    {
        return unitTeam == eUnitTeam.Ally;
    }

    public bool IsEnemy()
    {
        return !IsAlly();
    }

    public eUnitState GetCurState()
    {
        return unitState;
    }

    public void SetCurState(eUnitState unitState)
    {
        this.unitState = unitState;
    }

    public void SetCurPos(Vector3 pos)
    {
        // z is fixed at -8 for every unit, whatever z the caller passes; the 2D position is also
        // cached in lastPos.
        pos.z = -8f;
        lastPos = pos;
        base.transform.position = pos;
    }

    public Vector2 GetCurPos()
    {
        // Unity's overloaded == reports a destroyed component as null, so callers holding a
        // removed unit still get its last position.
        if (this == null)
        {
            return lastPos;
        }
        return transform.position;
    }

    public Vector2 GetHeadPos()
    {
        if (this == null)
        {
            return lastPos;
        }
        return headEffectContainer.position;
    }

    public Vector2 GetHpBarPosWorldPos()
    {
        return hpBarPos.transform.position;
    }

    public void SetOrgScale(float scale)
    {
        orgScale = scale;
        SetEffectScale(scale);
        SetScale(orgScale);
    }

    public void SetEffectScale(float scale)
    {
        // Moves the HP bar anchor with the body scale: factor = 1 + (scale − 1.2), so scale 1.2
        // keeps y at 0.5 and scale 1.5 gives factor 1.3 and y 0.65; the same factor scales the bar
        // itself.
        Vector3 localScale = bodyEffectContainer.transform.localScale;
        bodyEffectContainer.transform.localScale = new Vector3(scale, scale, scale);
        if (orgHpBarPos == Vector3.zero)
        {
            orgHpBarPos = new Vector3(0f, 0.5f, 0f);
        }
        Vector3 localPosition = orgHpBarPos;
        float hpBarScale = 1f + (bodyEffectContainer.localScale.y - ORG_SCALE);
        localPosition.y *= hpBarScale;
        hpBarPos.transform.localPosition = localPosition;
        hpBar.SetScale(hpBarScale);
    }

    private void SetScale(float scale)
    {
        model.localScale = new Vector3(scale, scale, scale);
    }

    public eUnitTeam GetTeam()
    {
        return unitTeam;
    }

    public eUnitTeam GetEnemyTeam()
    {
        if (unitTeam != eUnitTeam.Ally)
        {
            return eUnitTeam.Ally;
        }
        return eUnitTeam.Enemy;
    }

    public Unit GetTarget()
    {
        return target;
    }

    public Unit GetRandomTarget()
    {
        return SingletonMono_Destroyable<UnitManager>.Instance.GetRandomEnemy(this);
    }

    public void SetTarget(Unit target)
    {
        this.target = target;
    }

    public bool IsAlive()
    {
        return curHP > 0L;
    }

    public bool IsDead()
    {
        return !IsAlive();
    }

    public bool IsCompletedDead()
    {
        return unitState == eUnitState.DEAD;
    }

    public long GetCurHP()
    {
        return curHP;
    }

    /// <summary>
    /// Exact comparison with full Stamina; any missing point counts as not full.
    /// </summary>
    public bool IsMaxHp()
    {
        return curHP == GetStatLongValue(eStatType.Stamina);
    }

    public long GetMaxHP()
    {
        return GetStatLongValue(eStatType.Stamina);
    }

    /// <summary>
    /// Computed in double before narrowing to float, so very large long HP values keep their
    /// precision in the division.
    /// </summary>
    public float GetHPRatio()
    {
        return (float)((double)GetCurHP() / (double)GetMaxHP());
    }

    public void SetHP(long hp)
    {
        curHP = Util.Clamp(hp, 0L, GetMaxHP());
        hpBar.UpdateHPBar();
    }

    public void SetDepth(int depth)
    {
        sprite.SortingOrder = depth;
    }

    public float GetPosX()
    {
        return GetCurPos().x;
    }

    public Vector3 GetScale()
    {
        return model.localScale;
    }

    /// <summary>
    /// Combat role comes from the runtime subclass, not from data.
    /// </summary>
    public bool IsMelee()
    {
        return this is Melee;
    }

    public bool IsMage()
    {
        return this is Mage;
    }

    public bool IsRange()
    {
        return this is Range;
    }

    public void ResetAttackSumTime()
    {
        sumTimeForAttack = 0f;
    }

    private void SetStatLongValue(eStatType statType, long value)
    {
        statLongValue[(int)statType] = value;
    }

    private void SetStatFloatValue(eStatType statType, float value)
    {
        // Float stats start at enum value 4, so the stat type minus 4 gives the array slot.
        int index = (int)(statType - 4);
        statFloatValue[index] = value;
    }

    /// <summary>
    /// Heroes read totals from characterInfo; other units scale their stored value by the buff
    /// factor, which is 1 when no buff is set.
    /// </summary>
    public long GetStatLongValue(eStatType statType)
    {
        if (IsHero())
        {
            return characterInfo.GetTotalStatLongValue(statType, 0, 1f);
        }
        return Util.ToLong((float)statLongValue[(int)statType] * GetStatBuffFactor(statType));
    }

    /// <summary>
    /// Returns the stored percent as is; GetStatFloatValue below gives the same stat as a fraction.
    /// </summary>
    public float GetStatFloatValuePercent(eStatType statType)
    {
        if (IsHero())
        {
            return characterInfo.GetTotalStatFloatValuePercent(statType, 0, 1f);
        }
        int index = (int)(statType - 4);
        return statFloatValue[index];
    }

    public float GetStatFloatValue(eStatType statType)
    {
        if (IsHero())
        {
            return characterInfo.GetTotalStatFloatValue(statType, 0, 1f);
        }
        // Stored as percents, so an Evade of 20 is returned as 0.2.
        int index = (int)(statType - 4);
        return statFloatValue[index] * 0.01f;
    }

    /// <summary>
    /// For long stats the factor is 1 + buff (1 when unset); float stats return the buff value
    /// itself and 0 when unset.
    /// </summary>
    public float GetStatBuffFactor(eStatType statType)
    {
        if (buffFactorValue[(int)statType] == 0.0)
        {
            if (Util.IsLongValueType(statType))
            {
                return 1f;
            }
            return 0f;
        }
        else
        {
            if (Util.IsLongValueType(statType))
            {
                return (float)buffFactorValue[(int)statType] + 1f;
            }
            return (float)buffFactorValue[(int)statType];
        }
    }

    public bool IsHero()
    {
        return unitLevelType == eUnitLevelType.Hero;
    }

    /// <summary>
    /// Returns the delay between normal attacks in seconds, where smaller means faster. Chilling
    /// lengthens it (base 2 with a value of 0.5 gives 3) and replaces any speed-up; otherwise
    /// AttackSpeedUp plus BloodLust, capped by the skill limit, shortens it (0.25 turns 2 into
    /// 1.5). The result is clamped between the Haste limit and 10.
    /// </summary>
    public float GetAttackSpeed()
    {
        currentAttackSpeed = GetBaseAttackSpeed();
        if (IsExistEffect(eSkillEffectType.Chilling))
        {
            float effectValue = GetEffectValue(eSkillEffectType.Chilling);
            return Mathf.Clamp(currentAttackSpeed + effectValue * currentAttackSpeed, Singleton<DataManager>.Instance.GetLimitValue(eStatType.Haste), 10f);
        }
        float speedUp = Mathf.Clamp(GetEffectValue(eSkillEffectType.AttackSpeedUp) + GetEffectValue(eSkillEffectType.BloodLust), 0f, Singleton<DataManager>.Instance.GetLimitSkillValue(eStatType.Haste));
        currentAttackSpeed = Mathf.Clamp(currentAttackSpeed - speedUp * currentAttackSpeed, Singleton<DataManager>.Instance.GetLimitValue(eStatType.Haste), 10f);
        return currentAttackSpeed;
    }

    public float GetBaseAttackSpeed()
    {
        float num = 1f;
        float defaultDelay = Singleton<DataManager>.Instance.GetDefaultValue(eStatType.Haste) * num;
        // The default delay is cut by the Haste fraction and clamped between the limit and the
        // default: a default of 2 with Haste 0.3 gives 1.4, and a negative Haste cannot push the
        // delay above the default.
        return Mathf.Clamp(defaultDelay - defaultDelay * GetStatFloatValue(eStatType.Haste), Singleton<DataManager>.Instance.GetLimitValue(eStatType.Haste), defaultDelay);
    }

    public Vector2 GetHitPos()
    {
        return GetCurPos();
    }

    /// <summary>
    /// Projectiles start 0.3 units ahead along the facing direction; the two named bosses add their
    /// own offsets, also mirrored when the sprite is flipped.
    /// </summary>
    public Vector2 GetFirePos(eUnitState state)
    {
        Vector2 a = Vector2.zero;
        Vector2 b = Vector2.zero;
        int flipSign = 1;
        if (IsFlip())
        {
            flipSign = -1;
        }
        a = new Vector2(0.3f * flipSign, 0f);
        switch (unitID)
        {
            case eUnitID.SeaserpentBoss:
                b = new Vector2(0.8f * flipSign, -0.2f);
                return GetCurPos() + a + b;
            case eUnitID.DragonBoss:
                b = new Vector2(ORG_SCALE * flipSign, 0.2f);
                return GetCurPos() + a + b;
            default:
                return GetCurPos() + a;
        }
    }

    private bool IsFlip()
    {
        return sprite.FlipX;
    }

    /// <summary>
    /// Adopts the last skill in the hero's characterInfo list, so that list must not be empty; the
    /// skill is wired the same way SetSkillList wires hero skills.
    /// </summary>
    public void AddNewSkill()
    {
        List<SkillDataClass> skillList = characterInfo.GetSkillList();
        SkillData skillData = (SkillData)skillList[skillList.Count - 1];
        skillData.SetCaster(this);
        skillData.ResetSkill();
        skillData.skillReadyEvent += Skill_skillReadyEvent;
        this.skillList.Add(skillData);
    }

    /// <summary>
    /// Heroes share the SkillData objects from characterInfo and bind them to this unit. Normal and
    /// elite enemies get five skills by job, bosses get a fixed set by unit ID, and world bosses
    /// get none; AddSkill's stage cap can trim any of these sets in the Normal game type.
    /// </summary>
    private void SetSkillList()
    {
        if (IsHero())
        {
            List<SkillDataClass> skillList = characterInfo.GetSkillList();
            for (int i = 0; i < skillList.Count; i++)
            {
                SkillData skillData = (SkillData)skillList[i];
                skillData.SetCaster(this);
                skillData.ResetSkill();
                skillData.skillReadyEvent += Skill_skillReadyEvent;
                this.skillList.Add(skillData);
            }
        }
        else
        {
            switch (unitLevelType)
            {
                case eUnitLevelType.Normal:
                case eUnitLevelType.Elite:
                    switch (Util.GetUnitJob(unitID))
                    {
                        case eUnitJob.Assassin:
                            AddSkill(eSkillID.LastHit, GetEnemySkillLevel());
                            AddSkill(eSkillID.HPSteel, GetEnemySkillLevel());
                            AddSkill(eSkillID.Slaughter, GetEnemySkillLevel());
                            AddSkill(eSkillID.Smoke, GetEnemySkillLevel());
                            AddSkill(eSkillID.PoisonCloud, GetEnemySkillLevel());
                            return;
                        case eUnitJob.WarriorDelaer:
                            AddSkill(eSkillID.Blow, GetEnemySkillLevel());
                            AddSkill(eSkillID.HeroSmash, GetEnemySkillLevel());
                            AddSkill(eSkillID.RageOfBlood, GetEnemySkillLevel());
                            AddSkill(eSkillID.GroundRockHit, GetEnemySkillLevel());
                            AddSkill(eSkillID.EarthQuake, GetEnemySkillLevel());
                            return;
                        case eUnitJob.WarriorTanker:
                            AddSkill(eSkillID.Blow, GetEnemySkillLevel());
                            AddSkill(eSkillID.ShieldHit, GetEnemySkillLevel());
                            AddSkill(eSkillID.Gigantic, GetEnemySkillLevel());
                            AddSkill(eSkillID.GroundRockHit, GetEnemySkillLevel());
                            AddSkill(eSkillID.SpikyAura, GetEnemySkillLevel());
                            return;
                        case eUnitJob.Knight:
                            AddSkill(eSkillID.Blow, GetEnemySkillLevel());
                            AddSkill(eSkillID.HeroSmash, GetEnemySkillLevel());
                            AddSkill(eSkillID.GroundRockHit, GetEnemySkillLevel());
                            AddSkill(eSkillID.EarthQuake, GetEnemySkillLevel());
                            AddSkill(eSkillID.FireHorse, GetEnemySkillLevel());
                            return;
                        case eUnitJob.Range:
                            AddSkill(eSkillID.MagicArrow, GetEnemySkillLevel());
                            AddSkill(eSkillID.MultiShot, GetEnemySkillLevel());
                            AddSkill(eSkillID.AttackSpeedBuff, GetEnemySkillLevel());
                            AddSkill(eSkillID.RapidShot, GetEnemySkillLevel());
                            AddSkill(eSkillID.ArrowRain, GetEnemySkillLevel());
                            return;
                        case eUnitJob.Mage:
                            AddSkill(eSkillID.IceExplosion, GetEnemySkillLevel());
                            AddSkill(eSkillID.ElectricExplosion, GetEnemySkillLevel());
                            AddSkill(eSkillID.BigFireBall, GetEnemySkillLevel());
                            AddSkill(eSkillID.LightningBolt, GetEnemySkillLevel());
                            AddSkill(eSkillID.Meteo, GetEnemySkillLevel());
                            return;
                        case eUnitJob.DarkMage:
                            AddSkill(eSkillID.DarknessArrow, GetEnemySkillLevel());
                            AddSkill(eSkillID.BlackHole, GetEnemySkillLevel());
                            AddSkill(eSkillID.Blind, GetEnemySkillLevel());
                            AddSkill(eSkillID.DeathExplosion, GetEnemySkillLevel());
                            AddSkill(eSkillID.SkullMissile, GetEnemySkillLevel());
                            return;
                        case eUnitJob.Healer:
                            AddSkill(eSkillID.GodShield, GetEnemySkillLevel());
                            AddSkill(eSkillID.MinorHeal, GetEnemySkillLevel());
                            AddSkill(eSkillID.HolyDefense, GetEnemySkillLevel());
                            AddSkill(eSkillID.LightExplosion, GetEnemySkillLevel());
                            AddSkill(eSkillID.Blessing, GetEnemySkillLevel());
                            return;
                        case eUnitJob.Buffer:
                            AddSkill(eSkillID.Clean, GetEnemySkillLevel());
                            AddSkill(eSkillID.Sleep, GetEnemySkillLevel());
                            AddSkill(eSkillID.BloodLust, GetEnemySkillLevel());
                            AddSkill(eSkillID.DotHeal, GetEnemySkillLevel());
                            AddSkill(eSkillID.WaterHorse, GetEnemySkillLevel());
                            return;
                        default:
                            return;
                    }
                case eUnitLevelType.Boss:
                    {
                        // Boss skill level is ceil(1.2 ^ dungeon level), kept between 1 and 2000;
                        // at dungeon level 5, 1.2^5 ≈ 2.49, which gives level 3.
                        int bossSkillLevel = Mathf.Clamp(Mathf.CeilToInt(Mathf.Pow(ORG_SCALE, SingletonMono_Destroyable<GameManager>.Instance.GetDungeonLevel())), 1, 2000);
                        switch (unitID)
                        {
                            case eUnitID.SeaserpentBoss:
                                AddSkill(eSkillID.MultiPoisonMissile, bossSkillLevel);
                                AddSkill(eSkillID.PoisonCloud, bossSkillLevel);
                                AddSkill(eSkillID.MagicShield, bossSkillLevel);
                                AddSkill(eSkillID.Blessing, bossSkillLevel);
                                return;
                            case eUnitID.DragonBoss:
                                AddSkill(eSkillID.BigFireBall, bossSkillLevel);
                                AddSkill(eSkillID.Meteo, bossSkillLevel);
                                AddSkill(eSkillID.MagicShield, bossSkillLevel);
                                AddSkill(eSkillID.Blessing, bossSkillLevel);
                                return;
                            case eUnitID.Flameheart:
                                AddSkill(eSkillID.Blow, bossSkillLevel);
                                AddSkill(eSkillID.PhysicsShield, bossSkillLevel);
                                AddSkill(eSkillID.EarthQuake, bossSkillLevel);
                                AddSkill(eSkillID.SpikyAura, bossSkillLevel);
                                AddSkill(eSkillID.Blessing, bossSkillLevel);
                                return;
                            default:
                                return;
                        }
                    }

                case eUnitLevelType.WorldBoss:
                    break;
                default:
                    return;
            }
        }
    }

    private int GetEnemySkillLevel()
    {
        // Stage divided by 5 and floored, kept between 1 and 700: stage 47 gives 9, and stage 3
        // gives 0, raised to 1.
        return Mathf.Clamp(Mathf.FloorToInt((float)SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() / 5f), 1, 700);
    }

    /// <summary>
    /// Heroes queue a skill automatically only when it is set to auto; other hero skills reach the
    /// queue only through a direct call to CastSkill.
    /// </summary>
    private void Skill_skillReadyEvent(SkillData skill)
    {
        if (IsHero() && !skill.IsAuto())
        {
            return;
        }
        CastSkill(skill);
    }

    private bool CanUseSkill()
    {
        // True while a skill is queued or already held as currentSkill.
        return skillQueue.Count != 0 || !(currentSkill == null);
    }

    /// <summary>
    /// Drops the held skill from the ready list and frees the slot, so DoIdle or DoUseSkill can
    /// take the next one from the queue.
    /// </summary>
    public void SetUseSkill()
    {
        RemoveReadySkill(currentSkill);
        currentSkill = null;
    }

    private void AddReadySkill(SkillData skill)
    {
        readySkillList.Add(skill);
        UpdateReadySkillList();
    }

    private void RemoveReadySkill(SkillData skill)
    {
        readySkillList.Remove(skill);
        UpdateReadySkillList();
    }

    public void ClearReadySkill()
    {
        // Only ally heroes have a ready list shown in the UI, so other units skip the UI update.
        if (IsAlly() && IsHero())
        {
            readySkillList.Clear();
            UpdateReadySkillList();
        }
    }

    private void UpdateReadySkillList()
    {
        SingletonMono_Destroyable<HeroUI>.Instance.skillUI.UpdateReadySkillList(this);
    }

    /// <summary>
    /// Dead units, skills that are not ready and skills already queued are ignored; otherwise the
    /// skill is marked as queued, enqueued, and for heroes also listed in the UI.
    /// </summary>
    public void CastSkill(SkillData skill)
    {
        if (IsDead())
        {
            return;
        }
        if (!skill.IsReady())
        {
            return;
        }
        if (skillQueue.Contains(skill))
        {
            return;
        }
        skill.SetQueueingSkillToUse(true);
        skillQueue.Enqueue(skill);
        if (IsHero())
        {
            AddReadySkill(skill);
        }
    }

    public Transform GetEffectContainer(eEffectContainerType effect)
    {
        if (effect == eEffectContainerType.Head)
        {
            return headEffectContainer;
        }
        return bodyEffectContainer;
    }

    public int GetUnitHashCode()
    {
        return hashCode;
    }

    /// <summary>
    /// The debuff time is cut by the Resist fraction and kept between 1 and 99 seconds: 10 seconds
    /// at 0.3 Resist gives 7, and 2 seconds at 0.8 gives 0.4, raised to 1.
    /// </summary>
    public float GetDebuffDuration(float time)
    {
        return Mathf.Clamp(time - GetStatFloatValue(eStatType.Resist) * time, 1f, 99f);
    }

    private bool IsExistEffect(eSkillEffectType skillEffectType)
    {
        for (int i = 0; i < bulletList.Count; i++)
        {
            BulletInfo bulletInfo = bulletList[i];
            if (bulletInfo.skillEffectType == skillEffectType)
            {
                return true;
            }
        }
        return false;
    }

    public float GetEffectValue(eSkillEffectType skillEffectType)
    {
        for (int i = 0; i < bulletList.Count; i++)
        {
            BulletInfo bulletInfo = bulletList[i];
            if (bulletInfo.skillEffectType == skillEffectType)
            {
                return bulletInfo.skillEffectValue;
            }
        }
        return 0f;
    }

    public void ShowSelected(bool selected)
    {
        selectRing.gameObject.SetActive(selected);
    }

    /// <summary>
    /// Clicks only count in the Normal game type with neither the team management UI nor the
    /// character inventory open; clicking an ally selects its hero.
    /// </summary>
    public void Picking()
    {
        if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentGameType() != eGameType.Normal)
        {
            return;
        }
        if (SingletonMono_Destroyable<HeroUI>.Instance.IsShowTeamManagementUI())
        {
            return;
        }
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        if (IsAlly())
        {
            SoundManager.PlayButtonClick();
            SingletonMono_Destroyable<HeroUI>.Instance.SetSelect(characterInfo, false);
        }
    }

    public void AddBullet(BulletInfo bullet)
    {
        bulletList.Add(bullet);
    }

    public void RemoveBullet(BulletInfo bullet)
    {
        bulletList.Remove(bullet);
    }

    /// <summary>
    /// Generates enemy stats from the stage (or the dungeon level for bosses), a level and role
    /// multiplier, and power curves; elites and bosses then get their long stats multiplied once
    /// more at the end.
    /// </summary>
    public void SetStat(bool applyStorng = false)
    {
        // Normal and elite enemies scale from twice the current stage, elites with larger
        // multipliers; bosses replace this base with their own number from the dungeon level.
        int baseNumber = SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() * 2;
        float multiplier = 0.7f;
        float staminaMultiplier = 1f;
        switch (unitLevelType)
        {
            case eUnitLevelType.Elite:
                multiplier = 1.5f;
                staminaMultiplier = 10f;
                break;
            case eUnitLevelType.Boss:
                if (SingletonMono_Destroyable<GameManager>.Instance.GetDungeonLevel() == 1)
                {
                    baseNumber = SingletonMono_Destroyable<GameManager>.Instance.GetDungeonLevel();
                    multiplier = 2f;
                    staminaMultiplier = 30f;
                }
                else
                {
                    baseNumber = SingletonMono_Destroyable<GameManager>.Instance.GetDungeonLevel() * 5; //보스 체력, 전투력에 영향, 
                    multiplier = 4f + SingletonMono_Destroyable<GameManager>.Instance.GetDungeonLevel(); //보스 체력, 전투력에 영향, 
                    staminaMultiplier = 30f;
                }
                break;
            case eUnitLevelType.WorldBoss:
                break;
        }
        // Strengthens enemies by their ratio to the living allies: 6 enemies against 3 allies adds
        // 6 / 3 × 0.2 = 0.4 to the multiplier.
        if (applyStorng)
        {
            int aliveUnitCount = SingletonMono_Destroyable<UnitManager>.Instance.GetAliveUnitCount(eUnitTeam.Ally);
            int aliveUnitCount2 = SingletonMono_Destroyable<UnitManager>.Instance.GetAliveUnitCount(eUnitTeam.Enemy);
            multiplier += (float)aliveUnitCount2 / (float)aliveUnitCount * 0.2f;
        }
        // Role bonus: melee +0.2, ranged +0.1, any other role nothing.
        if (IsMelee())
        {
            multiplier += 0.2f;
        }
        else if (IsRange())
        {
            multiplier += 0.1f;
        }
        float num4 = 1.12f;
        // Both statBonus and staminaBonus grow with the base number, so at baseNumber 100 the attack
        // factor is 1.22 and the stamina factor is 3.6.
        float statBonus = (float)baseNumber / 500f;
        float staminaBonus = (float)baseNumber / 500f * 3f;
        // For example, a stage 50 normal melee enemy has baseNumber 100 and a multiplier of 0.9, which
        // gives an attack of about 1.22 × 104.7 × 0.9 ≈ 115.
        SetStatLongValue(eStatType.Attack, Util.ToLong((1.02f + statBonus) * Mathf.Pow((float)baseNumber, 1.01f) * multiplier));
        // At baseNumber 100 a normal melee enemy gets Stamina 3.6 × 100^1.12 (about 173.8) × 0.9 ×
        // 1, about 563.
        SetStatLongValue(eStatType.Stamina, Util.ToLong((3f + staminaBonus) * Mathf.Pow((float)baseNumber, num4) * multiplier * staminaMultiplier));
        // Melee units get physical defence from a third of the base number and magic defence from
        // a sixth; the other roles have these swapped.
        if (IsMelee())
        {
            SetStatLongValue(eStatType.Defence, Util.ToLong((1.02f + statBonus) * Mathf.Pow((float)baseNumber / 3f, num4) * multiplier));
            SetStatLongValue(eStatType.MagicDefence, Util.ToLong((1.02f + statBonus) * Mathf.Pow((float)baseNumber / 6f, num4) * multiplier));
        }
        else
        {
            SetStatLongValue(eStatType.Defence, Util.ToLong((1.02f + statBonus) * Mathf.Pow((float)baseNumber / 6f, num4) * multiplier));
            SetStatLongValue(eStatType.MagicDefence, Util.ToLong((1.02f + statBonus) * Mathf.Pow((float)baseNumber / 3f, num4) * multiplier));
        }
        // num4 is reused here as the divisor 100 for Haste and Cooltime below.
        num4 = 100f;
        // Float stats are percents with caps given in percent; at baseNumber 100, Resist is
        // 100^1.1 / 200, about 0.79 percent, which GetStatFloatValue reads as 0.0079.
        float value = Mathf.Pow((float)baseNumber, 1.1f) / 200f;
        SetStatFloatValue(eStatType.Resist, Mathf.Clamp(value, 0f, 80f));
        value = Mathf.Pow((float)baseNumber, 1.13f) / 200f;
        SetStatFloatValue(eStatType.CriticalDamage, Mathf.Clamp(value, 0f, 350f));
        value = Mathf.Pow((float)baseNumber, 1.115f) / 200f;
        SetStatFloatValue(eStatType.Critical, Mathf.Clamp(value, 0f, 150f));
        value = Mathf.Pow((float)baseNumber, 1.122f) / 200f;
        SetStatFloatValue(eStatType.Hit, Mathf.Clamp(value, 0f, 150f));
        value = Mathf.Pow((float)baseNumber, 1.115f) / 200f;
        SetStatFloatValue(eStatType.Evade, Mathf.Clamp(value, 0f, 150f));
        value = Mathf.Pow((float)baseNumber, 1.112f) / 200f;
        SetStatFloatValue(eStatType.Tough, Mathf.Clamp(value, 0f, 150f));
        if (unitLevelType == eUnitLevelType.Boss)
        {
            // Bosses get 1.3 ^ dungeon level, capped at 80, for Cooltime, Haste and Resist; at
            // level 3 that is about 2.2 percent, and it replaces the Resist set above.
            float bossStatValue = Mathf.Clamp(Mathf.Pow(1.3f, (float)SingletonMono_Destroyable<GameManager>.Instance.GetDungeonLevel()), 0f, 80f);
            SetStatFloatValue(eStatType.Cooltime, bossStatValue);
            SetStatFloatValue(eStatType.Haste, bossStatValue);
            SetStatFloatValue(eStatType.Resist, bossStatValue);
        }
        else
        {
            // At baseNumber 100, Haste is 100^1.11 / 100, about 1.66 percent; only Cooltime is
            // capped, at 70.
            value = Mathf.Pow((float)baseNumber, 1.11f) / num4;
            SetStatFloatValue(eStatType.Haste, value);
            value = Mathf.Pow((float)baseNumber, 1.14f) / num4;
            SetStatFloatValue(eStatType.Cooltime, Mathf.Clamp(value, 0f, 70f));
        }
        // Final level boost over the four long stats: index 1 is multiplied by 4 for elites and by
        // 8 for bosses, the other three by 3 and 6; normal units stay as they are.
        for (int i = 0; i < 4; i++)
        {
            if (i == 1)
            {
                switch (unitLevelType)
                {
                    case eUnitLevelType.Elite:
                        SetStatLongValue((eStatType)i, Util.ToLong((float)GetStatLongValue((eStatType)i) * 4f));
                        break;
                    case eUnitLevelType.Boss:
                        SetStatLongValue((eStatType)i, Util.ToLong((float)GetStatLongValue((eStatType)i) * 8f));
                        break;
                }
            }
            else
            {
                switch (unitLevelType)
                {
                    case eUnitLevelType.Elite:
                        SetStatLongValue((eStatType)i, Util.ToLong((float)GetStatLongValue((eStatType)i) * 3f));
                        break;
                    case eUnitLevelType.Boss:
                        SetStatLongValue((eStatType)i, Util.ToLong((float)GetStatLongValue((eStatType)i) * 6f));
                        break;
                }
            }
        }
    }

    public bool IsReadyToBattle()
    {
        return readyToBattle;
    }

    public void StartUpScale(float duration, float toScale)
    {
        StartCoroutine(coUpdateScale(duration, toScale));
    }

    /// <summary>
    /// First pass: scale rises from orgScale by toScale times curveForScale over 0.8 seconds and
    /// holds until `duration` seconds of unpaused time have passed, which cuts the growth short
    /// when duration is below 0.8. Second pass: from the current scale it runs the curve again with
    /// toScale negated over 0.8 seconds. At the end the model snaps back to orgScale.
    /// </summary>
    private IEnumerator coUpdateScale(float duration, float toScale)
    {
        bool scaleUp = true;
        float curScale = orgScale;
        while (true)
        {
            if (!scaleUp)
            {
                curScale = GetScale().x;
                toScale = -toScale;
            }
            float aniTime = 0.8f;
            float sumTimeForFinish = 0f;
            float sumTime = 0f;
            while (true)
            {
                // Pauses add no time to either counter, so the effect lasts as long in game time
                // however long the pause is.
                if (SingletonMono_Destroyable<GameManager>.Instance.IsPause())
                {
                    yield return null;
                }
                else
                {
                    sumTime = Mathf.Clamp(sumTime + SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true), 0f, aniTime);
                    if (scaleUp)
                    {
                        sumTimeForFinish = Mathf.Clamp(sumTimeForFinish + SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true), 0f, duration);
                    }
                    SetScale(curScale + toScale * SingletonMono_Destroyable<UnitManager>.Instance.curveForScale.Evaluate(sumTime / aniTime));
                    if (scaleUp)
                    {
                        if (sumTimeForFinish == duration)
                        {
                            break;
                        }
                    }
                    else if (sumTime == aniTime)
                    {
                        break;
                    }
                    yield return null;
                }
            }
            if (!scaleUp)
            {
                break;
            }
            scaleUp = false;
            yield return null;
        }
        SetScale(orgScale);
    }

    public void StartDotHeal(Unit caster, float healPercent, int duration)
    {
        StartCoroutine(coStartDotHeal(caster, healPercent, duration));
    }

    /// <summary>
    /// Heals maxHP × healPercent / duration once per second of game time, for `duration` ticks;
    /// sumTime starts at 1, so the first tick lands on the first frame. Max HP 1000, 0.3 and 3
    /// ticks gives 100 per tick; a duration of 0 skips the loop entirely.
    /// </summary>
    private IEnumerator coStartDotHeal(Unit caster, float healPercent, int duration)
    {
        float sumTime = 1f;
        int cnt = 0;
        while (cnt != duration)
        {
            sumTime = Mathf.Clamp(sumTime + SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true), 0f, 1f);
            if (sumTime == 1f)
            {
                sumTime = 0f;
                cnt++;
                SetDamage(caster, eDamageType.Heal, Util.ToLong((float)GetMaxHP() * healPercent / (float)duration), eSkillEffectType.None, 0f);
            }
            if (cnt == duration)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Removes every effect of Debuff skill type that BulletManager holds for this unit.
    /// </summary>
    public void RemoveDebuff()
    {
        SingletonMono_Destroyable<BulletManager>.Instance.RemoveBullet(this, eSkillType.Debuff);
    }

    /// <summary>
    /// The job comes from the unit ID, the same mapping SetSkillList and the artifact bonus in
    /// SetDamage use.
    /// </summary>
    public eUnitJob GetJob()
    {
        return Util.GetUnitJob(unitID);
    }
}
