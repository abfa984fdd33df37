using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One fired projectile or effect, moved by BulletManager.BattleUpdate in game time. Flying bullets
/// go from initPos to their goal and hit there; the others hit where they stand after
/// delayDamageTime (with destroyAfterEffect, when their finishTime is over). A hit deals damage to
/// the target and affectRangeDamageFactor of it to the other enemies within affectRange; a
/// justEffect bullet deals none and only starts its effect on the target. The bullet stays until
/// finishTime, so buffs held in the target's bullet list last that long.
/// </summary>
public class Bullet : MonoBehaviour
{
    // Never null, so BulletManager can read bi on a Bullet that was never fired.
    public BulletInfo bi = new BulletInfo();
    public PoolingObjectInfo poi;

    // A straight-flying bullet with no finishTime is gone after this long.
    const float MAX_FLY_TIME = 3.0f;
    // How long a finish animation or finish effect is shown.
    const float FINISH_TIME = 0.5f;
    // Poison and Blessing areas work once a second unless tickTimeToDamage says otherwise.
    const float DEFAULT_TICK_TIME = 1.0f;

    float sumTime;
    float hitTime;
    float nextTickTime;
    bool hit;
    Vector2 goal;
    Vector2 direction;
    List<Unit> hitList = new List<Unit>();
    tk2dSpriteAnimator animator;

    public void Init(BulletInfo bi)
    {
        this.bi = bi;
        sumTime = 0f;
        nextTickTime = 0f;
        hit = false;
        hitList.Clear();

        animator = GetComponent<tk2dSpriteAnimator>();
        if (animator != null && bi.ani != string.Empty)
        {
            animator.Play(bi.ani);
        }

        // A bullet on a unit's effect container stays where BulletManager put it.
        if (IsFlying())
        {
            SetCurPos(bi.initPos);
        }
        else if (bi.parentTranform == null)
        {
            SetCurPos(bi.target != null ? bi.target.GetHitPos() : bi.initPos);
        }

        goal = bi.goalPos;
        UpdateGoal();
        direction = (bi.targetPos - bi.initPos).normalized;

        transform.localRotation = Quaternion.Euler(bi.initRotate);
        Face(bi.bulletType == eBulletType.FlyToDirection ? direction : goal - bi.initPos);
    }

    public void BattleUpdate()
    {
        float deltaTime = GameManager.Instance.GetDeltaTime();
        sumTime += deltaTime;
        // Bullets of a volley wait their turn.
        float time = sumTime - bi.startDelayTime;
        if (time < 0f)
        {
            return;
        }

        if (!hit)
        {
            switch (bi.bulletType)
            {
                case eBulletType.FlyToGoal:
                case eBulletType.Bullet:
                    FlyToGoal(deltaTime);
                    break;
                case eBulletType.CurveToGoal:
                    CurveToGoal(time);
                    break;
                case eBulletType.FlyToDirection:
                    FlyToDirection(deltaTime, time);
                    break;
                default:
                    if (time >= (bi.destroyAfterEffect ? bi.finishTime : bi.delayDamageTime))
                    {
                        Hit();
                    }
                    break;
            }
            return;
        }

        if (bi.skillEffectType == eSkillEffectType.PoisonCloud || bi.skillEffectType == eSkillEffectType.Blessing)
        {
            UpdateArea(time);
        }

        float finishAniTime = bi.finishAni != string.Empty ? FINISH_TIME : 0f;
        if (time >= bi.finishTime && time >= hitTime + finishAniTime)
        {
            DoDestroy();
        }
    }

    public Vector2 GetCurPos()
    {
        return transform.position;
    }

    /// <summary>
    /// Ends the bullet: BulletManager forgets it and its object goes back to the pool. Only a fired
    /// bullet has a pool entry, so a second call does nothing.
    /// </summary>
    public void DoDestroy()
    {
        if (poi == null)
        {
            return;
        }
        BulletManager.Instance.RemoveBullet(this);
        PoolingManager.Instance.ReturnInPooling(poi);
        poi = null;
    }

    bool IsFlying()
    {
        switch (bi.bulletType)
        {
            case eBulletType.FlyToGoal:
            case eBulletType.FlyToDirection:
            case eBulletType.CurveToGoal:
            case eBulletType.Bullet:
                return true;
        }
        return false;
    }

    bool IsTargetAlive()
    {
        return bi.target != null && bi.target.IsAlive();
    }

    // A homing bullet follows its target while it lives, then flies on to where it last was.
    void UpdateGoal()
    {
        if (IsTargetAlive())
        {
            goal = bi.target.GetHitPos();
        }
    }

    void Face(Vector2 dir)
    {
        if (bi.canRotate && dir != Vector2.zero)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
        }
    }

    void SetCurPos(Vector2 pos)
    {
        transform.position = new Vector3(pos.x, pos.y, transform.position.z);
    }

    void FlyToGoal(float deltaTime)
    {
        UpdateGoal();
        Vector2 pos = GetCurPos();
        float step = bi.velocity * deltaTime;
        if (Vector2.Distance(pos, goal) <= step)
        {
            SetCurPos(goal);
            Hit();
            return;
        }
        if (bi.realTimeRotate)
        {
            Face(goal - pos);
        }
        SetCurPos(pos + (goal - pos).normalized * step);
    }

    // Arrives after timeToGoal, lifted on the way by UnitManager's move curve.
    void CurveToGoal(float time)
    {
        UpdateGoal();
        float rate = bi.timeToGoal > 0f ? Mathf.Clamp01(time / bi.timeToGoal) : 1f;
        Vector2 pos = Vector2.Lerp(bi.initPos, goal, rate);
        pos.y += UnitManager.Instance.curveForMove.Evaluate(rate);
        Face(pos - GetCurPos());
        SetCurPos(pos);
        if (rate >= 1f)
        {
            Hit();
        }
    }

    /// <summary>
    /// Flies on past the aimed point; each enemy it passes is hit once, the target for the full
    /// damage and the others for affectRangeDamageFactor of it. A bullet that does not pierce
    /// stops at the first one.
    /// </summary>
    void FlyToDirection(float deltaTime, float time)
    {
        SetCurPos(GetCurPos() + direction * bi.velocity * deltaTime);
        if (bi.attacker != null)
        {
            List<Unit> unitList = UnitManager.Instance.GetInRangeEnemyTeamUnit(bi.attacker, GetCurPos(), bi.affectRange);
            for (int i = 0; i < unitList.Count; i++)
            {
                Unit unit = unitList[i];
                if (hitList.Contains(unit))
                {
                    continue;
                }
                hitList.Add(unit);
                long damage = unit == bi.target ? bi.damage : Util.ToLong(bi.damage * bi.affectRangeDamageFactor);
                unit.SetDamage(bi.attacker, bi.damageType, damage, bi.skillEffectType, bi.skillEffectValue);
                if (!bi.isPiercing)
                {
                    DoDestroy();
                    return;
                }
            }
        }
        if (time >= (bi.finishTime > 0f ? bi.finishTime : MAX_FLY_TIME))
        {
            DoDestroy();
        }
    }

    void Hit()
    {
        hit = true;
        hitTime = sumTime - bi.startDelayTime;
        Vector2 pos = GetCurPos();

        if (bi.justEffect)
        {
            if (bi.target != null)
            {
                StartEffect(bi.target);
            }
        }
        else if (bi.damage > 0 && bi.attacker != null)
        {
            // With no living target, an area hit falls on the enemy nearest to where it lands.
            Unit victim = IsTargetAlive() ? bi.target : null;
            if (victim == null && bi.affectRange > 0f)
            {
                victim = UnitManager.Instance.GetInDistanceEnemy(bi.attacker, pos, bi.affectRange);
            }
            if (victim != null)
            {
                victim.SetDamage(bi.attacker, bi.damageType, bi.damage, bi.skillEffectType, bi.skillEffectValue);
            }
            if (bi.affectRange > 0f && bi.affectRangeDamageFactor > 0f)
            {
                List<Unit> unitList = UnitManager.Instance.GetInRangeEnemyTeamUnit(bi.attacker, pos, bi.affectRange);
                for (int i = 0; i < unitList.Count; i++)
                {
                    if (unitList[i] != victim)
                    {
                        unitList[i].SetDamage(bi.attacker, bi.damageType, Util.ToLong(bi.damage * bi.affectRangeDamageFactor));
                    }
                }
            }
        }

        if (bi.finishEffect != null)
        {
            BulletInfo effect = bi.finishEffect.GetBulletInfo();
            effect.attacker = bi.attacker;
            effect.initPos = pos;
            effect.justEffect = true;
            effect.finishTime = FINISH_TIME;
            BulletManager.Instance.CreateBullet(effect);
        }
        if (bi.hitSound != string.Empty)
        {
            SoundManager.Instance.PlaySound(bi.hitSound);
        }
        if (animator != null && bi.finishAni != string.Empty)
        {
            animator.Play(bi.finishAni);
        }
    }

    /// <summary>
    /// Effects the target's bullet list cannot give by itself: healing over time, removing a
    /// debuff and growing.
    /// </summary>
    void StartEffect(Unit unit)
    {
        switch (bi.skillEffectType)
        {
            case eSkillEffectType.DotHeal:
                unit.StartDotHeal(bi.attacker, bi.skillEffectValue, Mathf.RoundToInt(bi.finishTime));
                break;
            case eSkillEffectType.Clean:
                unit.RemoveDebuff();
                break;
            case eSkillEffectType.Gigantic:
                unit.StartUpScale(bi.finishTime, bi.skillEffectValue);
                break;
        }
    }

    /// <summary>
    /// Each tick, a poison cloud takes skillEffectValue of their max HP from the enemies in
    /// affectRange, and Blessing heals the caster's team there by as much.
    /// </summary>
    void UpdateArea(float time)
    {
        float tickTime = bi.tickTimeToDamage > 0f ? bi.tickTimeToDamage : DEFAULT_TICK_TIME;
        while (bi.attacker != null && nextTickTime <= time && nextTickTime < bi.finishTime)
        {
            nextTickTime += tickTime;
            bool heal = bi.damageType == eDamageType.Heal;
            List<Unit> unitList = heal
                ? UnitManager.Instance.GetInRangeSameTeamUnit(bi.attacker.GetTeam(), GetCurPos(), bi.affectRange)
                : UnitManager.Instance.GetInRangeEnemyTeamUnit(bi.attacker, GetCurPos(), bi.affectRange);
            for (int i = 0; i < unitList.Count; i++)
            {
                Unit unit = unitList[i];
                unit.SetDamage(bi.attacker, heal ? eDamageType.Heal : eDamageType.MagicDamage, Util.ToLong(unit.GetMaxHP() * bi.skillEffectValue));
            }
        }
    }
}
