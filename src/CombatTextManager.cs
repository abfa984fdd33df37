/*
 * Spawns pooled floating combat numbers and keeps the live ones in list, which drives their
 * per-frame update, their draw depth and their stacking per target. GetOffset and GetCount group
 * texts by the target hash code each CombatText reports, and the Remove methods destroy texts by
 * target or by type.
 */
using UnityEngine;
using System.Collections.Generic;

public enum eCombatTextType {
	Damage,
	CriticalDamage,
	Heal,
	Evade,
	/// <summary>
	/// Alias that has the same value as Damage.
	/// </summary>
	NormalDamage = Damage,
}

public class CombatTextManager : SingletonMono_Destroyable<CombatTextManager> {
	
	public AnimationCurve normalCurve;
	public AnimationCurve criticalCurve;
	public AnimationCurve positionCurve;
	public AnimationCurve disappearCurve;
	
	private int currentDepth;
	
	private List<CombatText> list = new List<CombatText>();
	
	public void BattleUpdate() {
		for(int index = 0; index < list.Count; index++) {
			list[index].BattleUpdate();
		}
	}
	
	public void Show(eCombatTextType combatTextType, eDamageType damageType, Unit target, long amount) {
		currentDepth ++;
		// The depth counter climbs with each Show and wraps: after 999, the next call yields 0.
		if(currentDepth > 999) {
			currentDepth = 0;
		}
		
		// 크리티컬 표시 리미트를 설정하지않으면 같은 데미지에 대해 크리티컬,일반데미지 표시가 중첩되므로  
		if(combatTextType == eCombatTextType.CriticalDamage) {
			Remove (target, combatTextType);
		}
		
		PoolingObjectInfo poi = PoolingManager.Instance.GetPoolingObject(eGamePrefabType.UI, "CombatText");
		poi.go.transform.SetParent(UIManager.Instance.uiEffectContainer.transform);
		poi.go.transform.localPosition = Vector3.zero;
		poi.go.transform.localScale = Vector3.one;
		poi.go.SetActive(false);
		CombatText ct = poi.go.GetComponent<CombatText>();
		
		list.Add (ct);
		ct.poi = poi;
		ct.Show(combatTextType, damageType, target, amount);
	}
	
	public void Remove(CombatText text) {
		list.Remove (text);
	}
	
	public void Remove(Unit unit) {
		// Walks from the end, so texts that drop out of the list while being destroyed don't shift
		// the ones still to check. Texts with no target are skipped.
		for(int index = list.Count - 1; index >= 0; index--) {
			CombatText text = list[index];
			if(text.GetTarget() == null) {
				continue;
			}
			if(text.GetTarget() != unit) {
				continue;
			}
			
			text.DoDestroy();
		}
	}
	
	public void Remove(Unit unit, eCombatTextType combatTextType) {
		for(int index = list.Count - 1; index >= 0; index--) {
			CombatText text = list[index];
			if(text.GetTarget() == null) {
				continue;
			}
			if(text.GetTarget() != unit) {
				continue;
			}
			
			if(text.GetCombatTextType() != combatTextType) {
				continue;
			}
			
			text.DoDestroy();
		}
	}
	
	public void DestroyAll() {
		for(int index = list.Count - 1; index >= 0; index--) {
			list[index].DoDestroy();
		}
	}
	
	public int GetDepth() {
		return currentDepth;
	}
	
	public int GetOffset(CombatText combatText) {
		// Counts texts on the same target from newest back to combatText, including it, capped at
		// 10. With three texts on a target, the second newest gets 2. If combatText is not in
		// list, every text on that target is counted.
		int offset = 0;
		for(int index = list.Count - 1; index >= 0; index--) {
			CombatText text = list[index];
			
			if(text.GetTargetHashCode() != combatText.GetTargetHashCode()) {
				continue;
			}
			
			offset ++;
			
			if(text != combatText) {
				continue;
			}
			
			break;
			
		}
		
		return Mathf.Clamp (offset, 0, 10);
	}
	
	public int GetCount(CombatText combatText) {
		int offset = 0;
		for(int index = list.Count - 1; index >= 0; index--) {
			CombatText text = list[index];
			
			if(text.GetTargetHashCode() != combatText.GetTargetHashCode()) {
				continue;
			}
			
			offset ++;
		}
		
		return offset;
	}
	
}
