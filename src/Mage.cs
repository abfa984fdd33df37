/*
 * Mage attacks by launching projectiles instead of dealing damage directly. ProcessAttack picks a
 * firing method by unit ID for two bosses, and otherwise by the job that Util.GetUnitJob returns.
 * Each firing method fills a BulletInfo with a start position, the attacker, a target and an
 * attack value, hands it to BulletManager, and plays a sound. Most firing methods start from an
 * effect's bullet template. FireMagicBall instead uses GetBulletInfo, which builds a bullet once
 * per unit, keeps it in the inherited bullet field and sets attackSound as a side effect.
 */
using System;
using Server1;
public class Mage : Unit {
	////////////////////////////////////////////////////////////////////////////////
	//	Constructor / Destructor
	////////////////////////////////////////////////////////////////////////////////
	public Mage()
	{
	}
	protected override void OnFinishAttack() {
		base.OnFinishAttack();
        return;
	}
	protected override void ProcessSkill1() {
		base.ProcessSkill1();
		return;
	}
	protected override void ProcessSkill2() {
		base.ProcessSkill2();
        return;
	}
	protected override void ProcessSkill3() {
		base.ProcessSkill3();
        return;
	}
	protected override void ProcessAttack() {
		// The null-target check returns before base.ProcessAttack, so when there is no target,
		// neither a shot nor the base step happens.
		if(IsTargetIsNull(true)) {
			return;
		}

        // The two boss IDs are matched before the job lookup, so their attacks take precedence
        // over whatever job they map to. Any job not listed below fires the generic magic ball.
        switch (unitID) {
            case eUnitID.SeaserpentBoss:
                FirePoisonMissile();
                break;
            case eUnitID.DragonBoss:
                FireBigFireBall();
                break;
            default:
                eUnitJob unitJob = Util.GetUnitJob(unitID);
                switch (unitJob) {
                    case eUnitJob.Healer:
                        FireHealBall();
                        break;
                    case eUnitJob.DarkMage:
                        FireDarkBall();
                        break;
                    case eUnitJob.Buffer:
                        FireWaterBall();
                        break;
                    default:
                        FireMagicBall();
                        break;
                }
                break;
        }

		base.ProcessAttack();

        return;
	}
    
    void FireBigFireBall() {
		Effect effect = EffectManager.GetEffect(eEffectType.BigFireBall);
		BulletInfo b = effect.GetBulletInfo();
		b.velocity = 10.0f;
		b.initPos = GetFirePos(eUnitState.ATTACK);
		b.attacker = this;
		// Unlike the other firing methods, this one aims at GetRandomTarget rather than the
		// current target.
		b.target = GetRandomTarget();
		b.damage = GetAttack();
		// Only this attack sets an area radius and its damage factor. The other methods leave both
		// fields as their template or cached bullet has them.
		b.affectRange = 1.0f;
		b.affectRangeDamageFactor = 0.4f;
		b.damageType = eDamageType.MagicDamage;
		b.finishEffect = EffectManager.GetEffect(eEffectType.BigFireBallExplosion);
		BulletManager.Instance.CreateBullet(b);

        SoundManager.Instance.PlaySound("fire");
    }

    void FirePoisonMissile() {
		Effect effect = EffectManager.GetEffect(eEffectType.PoisonMissile);
		BulletInfo b = effect.GetBulletInfo();
		b.velocity = 10.0f;
		b.initPos = GetFirePos(eUnitState.ATTACK);
		b.attacker = this;
		b.target = GetTarget();
		b.damage = GetAttack();
		b.damageType = eDamageType.MagicDamage;
		b.finishEffect = EffectManager.GetEffect(eEffectType.PoisonExplosion);
		BulletManager.Instance.CreateBullet(b);

        SoundManager.Instance.PlayAttackSound(this, 0);
    }

    void FireMagicBall() {
		// This call must come before the sound choice below, because its first call is what
		// assigns attackSound for most unit IDs.
		BulletInfo b = GetBulletInfo();
		b.initPos = GetFirePos(eUnitState.ATTACK);
		b.attacker = this;
		b.target = GetTarget();
		b.damage = GetAttack();
		BulletManager.Instance.CreateBullet(b);

        // GetBulletInfo never touches attackSound for Mage, Initiate, Silvermage, Silvermagef or
        // random picks 3, 6 and 7. In those cases an empty value falls back to the unit's default
        // attack sound; any other value is played by name.
        if (attackSound == string.Empty) {
            SoundManager.Instance.PlayAttackSound(this, 0);
        }
        else {
            SoundManager.Instance.PlaySound(attackSound);
        }
    }

    void FireHealBall() {
		Effect effect = EffectManager.GetEffect(eEffectType.CFX3_LightBall_A);
		BulletInfo info = effect.GetBulletInfo();
		// Heal and dark balls fly at 6 and the water ball at 8; the boss shots and cached bullets
		// use 10.
		info.velocity = 6.0f;
		info.initPos = GetFirePos(eUnitState.ATTACK);
		info.attacker = this;
		info.target = GetTarget();
		info.damage = GetAttack();
		info.damageType = eDamageType.MagicDamage;
		info.finishEffect = EffectManager.GetEffect(eEffectType.HolyFlash);
		BulletManager.Instance.CreateBullet(info);

        SoundManager.Instance.PlayAttackSound(this, 0);
    }

    void FireDarkBall() {
		Effect effect = EffectManager.GetEffect(eEffectType.ArcaneFlash2);
		BulletInfo info = effect.GetBulletInfo();
		info.velocity = 6.0f;
		info.initPos = GetFirePos(eUnitState.ATTACK);
		info.attacker = this;
		info.target = GetTarget();
		info.damage = GetAttack();
		info.damageType = eDamageType.MagicDamage;
		info.finishEffect = EffectManager.GetEffect(eEffectType.ArcaneFlashExplosion);
		BulletManager.Instance.CreateBullet(info);

        SoundManager.Instance.PlayAttackSound(this, 0);
    }

    void FireWaterBall() {
		Effect effect = EffectManager.GetEffect(eEffectType.WaterMissle);
		BulletInfo info = effect.GetBulletInfo();
		info.velocity = 8.0f;
		info.initPos = GetFirePos(eUnitState.ATTACK);
		info.attacker = this;
		info.target = GetTarget();
		info.damage = GetAttack();
		info.damageType = eDamageType.MagicDamage;
		info.finishEffect = EffectManager.GetEffect(eEffectType.WaterMissleExplosion);
		BulletManager.Instance.CreateBullet(info);

        SoundManager.Instance.PlayAttackSound(this, 0);
    }

    /// <summary>
    /// The first call builds the bullet for this unit ID, stores it in bullet and returns that
    /// stored object itself. Later calls return bullet.Copy() and skip the switch, so attackSound
    /// and any random pick stay fixed after the first attack.
    /// </summary>
    BulletInfo GetBulletInfo() {
		if(bullet != null) {
			return bullet.Copy();
		}
        // Only the Mage case keeps this fresh object; every other case replaces it with a template
        // or a random pick.
        bullet = new BulletInfo();

		switch(unitID) {
			case eUnitID.Archmage:
			{
				bullet = EffectManager.GetEffect(eEffectType.GreenfireFlash).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.GreenFireExplosion);
                attackSound = "flame-big-miss";
			}
			break;

			// Eldermage and Greatmage share the rainbow setup, just as Redmagef, Greatmagef and
			// Enchantress share the fireball setup.
			case eUnitID.Eldermage:
			{
				bullet = EffectManager.GetEffect(eEffectType.RainbowBall).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.RainbowExplosion);
                attackSound = "flame-big-miss";
			}
			break;

			case eUnitID.Greatmage:
			{
				bullet = EffectManager.GetEffect(eEffectType.RainbowBall).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.RainbowExplosion);
                attackSound = "flame-big-miss";
			}
			break;

			case eUnitID.Mage:
			{
				bullet.gpt = eGamePrefabType.Bullet;
				bullet.ani = "Magicball2";
				bullet.finishAni = "MagicballEnd";
			}
			break;

			case eUnitID.Redmagef:
			{
				bullet = EffectManager.GetEffect(eEffectType.FireballFlash).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.FireballExplosion);
                attackSound = "flame-big-miss";
			}
			break;

			case eUnitID.Initiate:
			{
				bullet = EffectManager.GetEffect(eEffectType.CFX3_IceBall_A).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.IceExplosion);
			}
			break;

			case eUnitID.Silvermage:
			{
				bullet = EffectManager.GetEffect(eEffectType.CFX3_IceBall_A).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.IceExplosion);
			}
			break;

			// Silvermagef pairs the arcane flash with the ice explosion, not the arcane one that
			// random pick 4 uses.
			case eUnitID.Silvermagef:
			{
				bullet = EffectManager.GetEffect(eEffectType.ArcaneFlash2).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.IceExplosion);
			}
			break;

			case eUnitID.Greatmagef:
			{
				bullet = EffectManager.GetEffect(eEffectType.FireballFlash).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.FireballExplosion);
                attackSound = "flame-big-miss";
			}
			break;

			case eUnitID.Enchantress:
			{
				bullet = EffectManager.GetEffect(eEffectType.FireballFlash).GetBulletInfo();
				bullet.finishEffect = EffectManager.GetEffect(eEffectType.FireballExplosion);
                attackSound = "flame-big-miss";
			}
			break;

			default:
			// An unlisted unit ID gets a random bullet. Because that bullet is cached, the unit
			// keeps the same look on every later attack.
			bullet = GetRandomBullet();
			break;
		}
		// These settings overwrite whatever the template set, so every cached bullet is magic
		// damage, rotates in real time and moves at 10. FireMagicBall then replaces this initPos
		// with the fire position.
		bullet.damageType = eDamageType.MagicDamage;
		bullet.canRotate = true;
		bullet.realTimeRotate = true;
		bullet.velocity = 10.0f;
		bullet.initPos = GetCurPos();
        return bullet;
    }

	BulletInfo GetRandomBullet() {
		Effect effect;
		BulletInfo b = null;
        // The integer overload excludes its upper bound, giving 0 to 7. Every value has a case, so
        // b is never returned null.
        int r = UnityEngine.Random.Range(0, 8);
	    switch(r) {
            case 0:
            {
                effect = EffectManager.GetEffect(eEffectType.GreenfireFlash);
                b = effect.GetBulletInfo();
                b.finishEffect = EffectManager.GetEffect(eEffectType.GreenFireExplosion);
                attackSound = "flame-big-miss";
            }
            break;

            case 1:
            {
                effect = EffectManager.GetEffect(eEffectType.RainbowBall);
                b = effect.GetBulletInfo();
                b.finishEffect = EffectManager.GetEffect(eEffectType.RainbowExplosion);
                attackSound = "flame-big-miss";
            }
            break;

            // Cases 2 and 5 are identical, so the fireball look comes up with a 2 in 8 chance,
            // twice that of any other look.
            case 2:
            {
                effect = EffectManager.GetEffect(eEffectType.FireballFlash);
                b = effect.GetBulletInfo();
                b.finishEffect = EffectManager.GetEffect(eEffectType.FireballExplosion);
                attackSound = "flame-big-miss";
            }
            break;

            case 3:
            {
                effect = EffectManager.GetEffect(eEffectType.CFX3_IceBall_A);
                b = effect.GetBulletInfo();
                b.finishEffect = EffectManager.GetEffect(eEffectType.IceExplosion);
            }
            break;

            case 4:
            {
                effect = EffectManager.GetEffect(eEffectType.ArcaneFlash2);
                b = effect.GetBulletInfo();
                b.finishEffect = EffectManager.GetEffect(eEffectType.ArcaneFlashExplosion);
                // Only this pick uses a different sound name.
                attackSound = "magic-missile-2-miss";
            }
            break;

            case 5:
            {
                effect = EffectManager.GetEffect(eEffectType.FireballFlash);
                b = effect.GetBulletInfo();
                b.finishEffect = EffectManager.GetEffect(eEffectType.FireballExplosion);
                attackSound = "flame-big-miss";
            }
            break;

            case 6:
            {
                b = new BulletInfo();
                b.gpt = eGamePrefabType.Bullet;
                b.ani = "Magicball2";
                b.finishAni = "MagicballEnd";
            }
            break;

            case 7:
            {
                b = new BulletInfo();
                b.gpt = eGamePrefabType.Bullet;
                b.ani = "Fireball";

				// This reuses r after the outer switch has already branched. Each end animation
				// gets a one in three chance, so Fireburst, for example, comes up 1 in 24 overall.
				r = UnityEngine.Random.Range(0, 3);
				if(r == 0) {
					b.finishAni = "FireballEnd";
				}
				else if(r == 1) {
					b.finishAni = "Firebreath";
				}
				else {
					b.finishAni = "Fireburst";
				}
			}
			break;
		}
		return b;
	}
}
