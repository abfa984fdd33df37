/*
 * Melee attacks land instantly. ProcessAttack applies physical damage equal to GetAttack directly
 * to the current target, plays the attack sound, and then runs the base step. The other overrides
 * only defer to Unit.
 */
using Server1;
public class Melee : Unit {
	////////////////////////////////////////////////////////////////////////////////
	//	Constructor / Destructor
	////////////////////////////////////////////////////////////////////////////////
	public Melee()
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
		// This passes false to the null-target check, whereas Mage and Range pass true.
		if(IsTargetIsNull(false)) {
			return;
		}

        GetTarget().SetDamage(this, eDamageType.PhysicsDamage, GetAttack(), eSkillEffectType.None, 0f);

        SoundManager.Instance.PlayAttackSound(this, 0);

		base.ProcessAttack();

        return;
	}
}
