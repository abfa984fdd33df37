using UnityEngine;

/// <summary>
/// Description of one projectile or effect for BulletManager. A bare BulletInfo is a single
/// bullet from the Bullet prefabs that flies to its target.
/// </summary>
public class BulletInfo
{
    public BulletInfo multiBulletInfo;

    public eGamePrefabType gpt = eGamePrefabType.Bullet;
    public eEffectType effectType;
    public eBulletType bulletType = eBulletType.Bullet;
    public eEffectContainerType containerType;
    public Transform parentTranform;

    public Unit attacker;
    public Unit target;

    public long damage;
    public eDamageType damageType;
    public eSkillType skillType;
    public eSkillEffectType skillEffectType;
    public float skillEffectValue;
    public eBuffType buffType;

    public Vector2 initPos;
    public Vector2 goalPos;
    public Vector2 targetPos;
    public Vector3 initRotate;

    public float velocity;
    public float affectRange;
    public float affectRangeDamageFactor;
    public float finishTime;
    public float delayDamageTime;
    public float timeToGoal;
    public float tickTimeToDamage;
    public float delayPerBullet;
    public float startDelayTime;
    public int bulletCount = 1;

    public Effect finishEffect;
    public string ani = string.Empty;
    public string finishAni = string.Empty;
    public string hitSound = string.Empty;

    public bool canRotate;
    public bool realTimeRotate;
    public bool showTrail;
    public bool justEffect;
    public bool addLayerOrder;
    public bool destroyAfterEffect;
    public bool isPiercing;

    /// <summary>
    /// Member-wise copy; linked infos (multiBulletInfo, finishEffect) are shared, not copied.
    /// </summary>
    public BulletInfo Copy()
    {
        return (BulletInfo)MemberwiseClone();
    }
}
