/*
 * Maps an effect type to a ready Effect: every effect starts attached to the Body container, and
 * the switch picks its bullet movement, with three status effects moved to the Head.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class EffectManager : SingletonMono_Destroyable<EffectManager>
{
    public static Effect GetEffect(eEffectType effectType)
    {
        // Each call builds a new object, so a caller can change it without affecting other
        // callers.
        Effect effect = new global::Effect();
        effect.effectType = effectType;
        effect.containerType = eEffectContainerType.Body;

        // Types that are not listed fall to the default and act as Direct effects on the body, so
        // a new projectile type must join one of the groups to fly.
        switch (effectType)
        {
            case eEffectType.CFX4_PlasmaBall:
            case eEffectType.Bomb:
            case eEffectType.Bolt:
            case eEffectType.ElvenArrow:
            case eEffectType.MagicMissile:
            case eEffectType.RainbowBall:
            case eEffectType.BigFireBall:
            case eEffectType.Meteo:
            case eEffectType.FireRock:
            case eEffectType.CFX3_IceBall_A:
            case eEffectType.CFX3_LightBall_A:
            case eEffectType.ArcaneFlash:
            case eEffectType.ArrowFX_Fire:
            case eEffectType.Arrow1:
            case eEffectType.BlueLaserObj:
            case eEffectType.WaterMissle:
            case eEffectType.PoisonMissile:
            case eEffectType.DarkSoulMissile:
            case eEffectType.ArcaneFlash2:
            case eEffectType.FireballFlash:
            case eEffectType.GreenfireFlash:
            case eEffectType.SkullMissile:
            case eEffectType.DarknessArrow:     // 유닛64 각성스킬 이펙트
                // These travel to their goal, while the next group flies along a direction
                // instead.
                effect.bulletType = eBulletType.FlyToGoal;
                break;

            case eEffectType.MagicArrow:
            case eEffectType.Spear:
            case eEffectType.FireHorseMassive:
            case eEffectType.WaterHorseMassive:
            case eEffectType.IceHammer:
            case eEffectType.LightningBall:
                effect.bulletType = eBulletType.FlyToDirection;
                break;

            case eEffectType.StunEffect:
            case eEffectType.VisionBuff:
            case eEffectType.Blind:
                effect.bulletType = eBulletType.Direct;
                // Only these three override the Body container.
                effect.containerType = eEffectContainerType.Head;
                break;

            case eEffectType.FireRain:
                // FireRain alone uses delayed damage.
                effect.bulletType = eBulletType.DelayDamage;
                break;

            default:
                effect.bulletType = eBulletType.Direct;
                break;
        }

        return effect;
    }

}
