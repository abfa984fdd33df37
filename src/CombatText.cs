/*
 * Shows one floating combat number or word above a unit and animates it until it returns itself to
 * the pool. Show resets the pooled object's state, snaps it to the target's head in UI space and
 * starts one of two coroutines. Normal damage, evade and heal get a pop, a pause, then a rise and
 * fade; critical damage gets a larger red pop and a pause. BattleUpdate re-applies the stacking
 * offset and follows the target while it lives. The coroutines end in DoDestroy, which unregisters
 * from CombatTextManager and hands the object back to PoolingManager.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Server1;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CombatText : MonoBehaviour
{
	public PoolingObjectInfo poi;

	public UILabel text;

	private Unit target;

	private long amount;

	private eCombatTextType combatTextType = eCombatTextType.CriticalDamage;

	/// <summary>
	/// Taken once in Show, so GetTargetHashCode still answers after the target is gone.
	/// </summary>
	private int targetHashCode;

	/// <summary>
	/// UI-space position from the last SetCurPos; the rise phase uses it as a fixed base once the
	/// target is null or dead.
	/// </summary>
	private Vector2 lastPos = Vector2.zero;

	/// <summary>
	/// Vertical stacking offset of the label; Show resets it to zero and GetOffSetY only ever
	/// raises it.
	/// </summary>
	private float offsetY;

	private eDamageType damageType;

	public void Show(eCombatTextType combatTextType, eDamageType damageType, Unit target, long amount)
	{
		this.gameObject.SetActive(true);
		this.text.trueTypeFont = SingletonMono_Destroyable<UIManager>.Instance.combatTextFont;
		// combatTextType and offsetY must be set before GetOffSetY runs below, and the text is
		// cleared and tinted white so nothing from the object's previous use shows before a
		// coroutine writes it.
		this.combatTextType = combatTextType;
		this.damageType = damageType;
		this.target = target;
		this.amount = amount;
		this.targetHashCode = target.GetUnitHashCode();
		this.offsetY = 0f;
		this.text.transform.localPosition = new Vector3(0f, this.GetOffSetY(), 0f);
		this.SetCurPos();
		this.text.text = string.Empty;
		this.text.color = Color.white;
		// A type not listed here starts no coroutine, so nothing in this class calls DoDestroy for
		// it.
		switch (combatTextType)
		{
		case eCombatTextType.NormalDamage:
		case eCombatTextType.Evade:
		case eCombatTextType.Heal:
			this.NormalEffect();
			break;
		case eCombatTextType.CriticalDamage:
			this.CriticalEffect();
			break;
		}
	}

	/// <summary>
	/// Refreshes the stacking offset on every call; with the target gone it skips SetCurPos, so the
	/// text stays at lastPos instead of reading a dead unit's head.
	/// </summary>
	public void BattleUpdate()
	{
		this.text.transform.localPosition = new Vector3(0f, this.GetOffSetY(), 0f);
		if (this.IsTargetIsNullOrDead())
		{
			return;
		}
		this.SetCurPos();
	}

	private void NormalEffect()
	{
		base.StartCoroutine(this.coNormalEffect());
	}

	private IEnumerator coNormalEffect()
	{
		int defaultFontSize = 28;
		// Normal texts are layered by CombatTextManager's count for this instance, starting at 2;
		// criticals start from 1000 plus GetDepth instead.
		this.text.depth = 2 + SingletonMono_Destroyable<CombatTextManager>.Instance.GetCount(this);
		this.text.fontSize = defaultFontSize;
		switch (this.combatTextType)
		{
		case eCombatTextType.NormalDamage:
			if (this.damageType == eDamageType.PhysicsDamage)
			{
				this.text.gradientTop = Color.white;
				this.text.gradientBottom = Util.ToColor(216, 216, 216);
			}
			else
			{
				this.text.gradientTop = Color.white;
				this.text.gradientBottom = Color.white;
				this.text.color = Util.ToColor(135, 146, 255);
			}
			this.text.text = this.GetDamageText(this.amount);
			break;
		case eCombatTextType.Evade:
			if (Singleton<DataManager>.Instance.IsMultiLanguage())
			{
				this.text.trueTypeFont = SingletonMono_Destroyable<UIManager>.Instance.defaultBoldFont;
			}
			this.text.gradientTop = Color.white;
			this.text.gradientBottom = Util.ToColor(255, 227, 0);
			this.text.text = Locale.Text("회피");
			// Evade text is 5 points smaller: 28 - 5 = 23.
			this.text.fontSize = defaultFontSize - 5;
			break;
		case eCombatTextType.Heal:
			this.text.gradientTop = Color.white;
			this.text.gradientBottom = Color.white;
			this.text.color = Util.ToColor(0, 255, 23);
			this.text.text = string.Format("+{0}", this.GetDamageText(this.amount));
			break;
		}
		// Pop phase: over 0.3 s of GameManager delta time the scale is the starting scale times
		// normalCurve at sumTime/0.3; the check comes after the scale is set, so the last frame
		// uses a ratio of at least 1.
		float sumTime = 0f;
		float duration = 0.3f;
		Vector3 scale = this.transform.localScale;
		while (true)
		{
			sumTime += SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true);
			this.transform.localScale = new Vector3(scale.x * SingletonMono_Destroyable<CombatTextManager>.Instance.normalCurve.Evaluate(sumTime / duration), scale.y * SingletonMono_Destroyable<CombatTextManager>.Instance.normalCurve.Evaluate(sumTime / duration), 1f);
			if (sumTime >= duration)
			{
				break;
			}
			yield return null;
		}
		// WaitForSeconds counts Unity's scaled time, not GameManager's delta.
		yield return new WaitForSeconds(0.2f);
		sumTime = 0f;
		duration = 0.6f;
		float destPosY = 0.09f;
		Color color = this.text.color;
		Vector3 pos = this.transform.position;
		while (true)
		{
			// While the target lives the current position is the base, which SetCurPos in
			// BattleUpdate resets to the head; once it is gone lastPos is used, so the raise never
			// stacks on an already raised position.
			if (this.IsTargetIsNullOrDead())
			{
				pos = this.lastPos;
			}
			else
			{
				pos = this.transform.position;
			}
			sumTime += SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true);
			float ratio = sumTime / duration;
			float v = SingletonMono_Destroyable<CombatTextManager>.Instance.positionCurve.Evaluate(ratio);
			float yPos = pos.y + destPosY * v;
			this.transform.position = new Vector2(pos.x, yPos);
			// Alpha is 2 minus the curve value and the scale shrinks by 30% of it; e.g. a value of
			// 1.5 gives alpha 0.5 and scale 1 - 0.45 = 0.55. This scale is absolute, not relative
			// to the starting scale.
			color.a = 2f - 1f * SingletonMono_Destroyable<CombatTextManager>.Instance.positionCurve.Evaluate(ratio);
			this.text.color = color;
			v *= 0.3f;
			this.transform.localScale = new Vector3(1f - v, 1f - v, 1f - v);
			if (sumTime >= duration)
			{
				break;
			}
			yield return null;
		}
		// One extra frame shows the final state before the object is pooled.
		yield return null;
		this.DoDestroy();
		yield break;
	}

	private void CriticalEffect()
	{
		base.StartCoroutine(this.coCriticalEffect());
	}

	private IEnumerator coCriticalEffect()
	{
		// Criticals get no rise or fade: a 1.3x criticalCurve pop over 0.6 s, a 0.2 s hold, then
		// DoDestroy.
		this.text.depth = 1000 + SingletonMono_Destroyable<CombatTextManager>.Instance.GetDepth();
		this.text.gradientTop = Color.white;
		this.text.gradientBottom = Color.white;
		this.text.color = Util.ToColor(255, 47, 47);
		this.text.fontSize = 32;
		this.text.text = this.GetDamageText(this.amount);
		float sumTime = 0f;
		float duration = 0.6f;
		Vector3 scale = this.transform.localScale;
		float factor = 1.3f;
		while (true)
		{
			sumTime += SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(true);
			this.transform.localScale = new Vector3(scale.x * SingletonMono_Destroyable<CombatTextManager>.Instance.criticalCurve.Evaluate(sumTime / duration) * factor, scale.y * SingletonMono_Destroyable<CombatTextManager>.Instance.criticalCurve.Evaluate(sumTime / duration) * factor, 1f);
			if (sumTime >= duration)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		this.DoDestroy();
		yield break;
	}

	private void SetCurPos()
	{
		// The head position is converted from world to UI space and kept as lastPos as well as
		// placing the object.
		Vector2 posFromWorldPos = this.GetTargetPos().ToUIPosFromWorldPos();
		this.lastPos = posFromWorldPos;
		base.transform.position = posFromWorldPos;
	}

	private float GetOffSetY()
	{
		if (this.combatTextType != eCombatTextType.CriticalDamage)
		{
			// Non-critical texts stack in 14.025 steps by the 1-based slot from GetOffset; e.g.
			// slot 3 gives 2 * 14.025 = 28.05. The offset only grows, so if the slot later drops
			// to 1 the label stays at 28.05. Criticals always get 0.
			int index = SingletonMono_Destroyable<CombatTextManager>.Instance.GetOffset(this) - 1;
			float targetOffset = index * 14.025f;
			if (this.offsetY < targetOffset)
			{
				this.offsetY = targetOffset;
			}
			return this.offsetY;
		}
		return 0f;
	}

	private Vector2 GetTargetPos()
	{
		return this.target.GetHeadPos();
	}

	public void DoDestroy()
	{
		// Clears the text, leaves CombatTextManager's list, then returns poi to the pool; both
		// coroutines call this as their last step.
		this.text.text = string.Empty;
		SingletonMono_Destroyable<CombatTextManager>.Instance.Remove(this);
		SingletonMono<PoolingManager>.Instance.ReturnInPooling(this.poi);
	}

	private string GetDamageText(long value)
	{
		return value.ToAbbFormat(true);
	}

	public Unit GetTarget()
	{
		return this.target;
	}

	public int GetTargetHashCode()
	{
		return this.targetHashCode;
	}

	public eCombatTextType GetCombatTextType()
	{
		return this.combatTextType;
	}

	public bool IsTargetIsNullOrDead()
	{
		return this.target == null || this.target.IsDead();
	}
}
