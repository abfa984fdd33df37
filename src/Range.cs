/*
 * Ranged units fire an arrow. ProcessAttack builds a new BulletInfo on every attack, aimed from
 * the attack fire position at the current target, with physical damage equal to GetAttack. It
 * hands the bullet to BulletManager, plays the attack sound, and then runs the base step.
 */
using System;
using Server1;
public class Range : Unit {
	////////////////////////////////////////////////////////////////////////////////
	//	Constructor / Destructor
	////////////////////////////////////////////////////////////////////////////////
	public Range()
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
		if(IsTargetIsNull(true)) {
			return;
		}

		// A new bullet is built on each shot, with no cache as in Mage, so nothing carries over
		// between attacks.
		BulletInfo b = new BulletInfo();
		b.velocity = 13.0f;
        b.ani = "ArrowN";
		b.canRotate = true;
		b.initPos = GetFirePos(eUnitState.ATTACK);
		b.attacker = this;
		b.target = GetTarget();
		b.damage = GetAttack();
        b.showTrail = true;
		b.damageType = eDamageType.PhysicsDamage;
		BulletManager.Instance.CreateBullet(b);

        SoundManager.Instance.PlayAttackSound(this, 0);

		base.ProcessAttack();

        return;
	}

}
