/*
 * Creates pooled bullet and effect objects, updates them each battle frame and tracks them in
 * bulletList. Those with AllDamageHitRateReduce are also kept in areaBulletList for area lookups.
 * CreateBullet fires the main shot and an optional extra one, each possibly as several staggered
 * bullets under a given transform or the shared container. The removal methods pick bullets by
 * owner, type or container.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletManager : SingletonMono_Destroyable<BulletManager> {
	
	public GameObject bulletContainer;
	
	private List<Bullet> bulletList = new List<Bullet>();
	/// <summary>
	/// Subset of bulletList read only by GetEffectAreaValue.
	/// </summary>
	private List<Bullet> areaBulletList = new List<Bullet>();
	
	
	
	public void Init() {
		Util.DestroyChild(bulletContainer, true);
	}
	
	public void BattleUpdate() {
		for(int index = 0; index < bulletList.Count; index ++) {
			bulletList[index].BattleUpdate();
		}
	}
	
	public void CreateBullet(BulletInfo bi) {
		// FireBullet writes startDelayTime into the info it receives, so it gets a copy and the
		// caller's BulletInfo stays unchanged.
		FireBullet(bi.Copy());
		
		if(bi.multiBulletInfo != null) {
			FireBullet(bi.multiBulletInfo.Copy());
		}
	}

	private void FireBullet (BulletInfo bi) {
		for(int count = 0; count < bi.bulletCount; count ++) {
			PoolingObjectInfo poi = PoolingManager.Instance.GetPoolingObject(bi.gpt, bi.effectType.ToString());
			
			if(bi.parentTranform != null) {
				// For buffs, bullets already under the same parent with the same effectType are
				// destroyed first, so a new buff replaces an earlier one instead of stacking.
				if(bi.buffType != eBuffType.None) {
					int childCount = bi.parentTranform.childCount;
					for(int index = childCount - 1; index >= 0; index--) {
						Bullet child = bi.parentTranform.GetChild(index).GetComponent<Bullet>();
						if(child == null) {
							continue;
						}
						if(child.bi.effectType == bi.effectType) {
							child.DoDestroy ();
						}
					}
				}
				poi.go.transform.SetParent(bi.parentTranform);
			} else {
				poi.go.transform.SetParent (bulletContainer.transform);
			}
			
			poi.go.transform.localPosition = Vector3.zero;
			poi.go.transform.localScale = Vector3.one;
			poi.go.transform.localRotation = Quaternion.identity;
			
			// Staggers start times: with delayPerBullet 0.1 and bulletCount 3, the bullets start
			// at 0, 0.1 and 0.2.
			bi.startDelayTime = bi.delayPerBullet * count;
			
			Bullet bullet = poi.go.GetComponent<Bullet>();
			if(bullet == null) {
				bullet = poi.go.AddComponent<Bullet>();
			}
			bullet.poi = poi;
			// Each bullet gets its own copy, so later writes to the start delay on bi do not reach
			// bullets already fired.
			bullet.Init(bi.Copy());
			bulletList.Add(bullet);
			
			if(bi.skillEffectType == eSkillEffectType.AllDamageHitRateReduce) {
				areaBulletList.Add(bullet);
			}
			
			
			if(bi.target != null) {
				bi.target.AddBullet(bullet.bi);
			}
		}
	}
	
	public void RemoveBullet(Bullet bullet) {
		if(bullet.bi.target != null) {
			bullet.bi.target.RemoveBullet(bullet.bi);
		}
		bulletList.Remove (bullet);
		areaBulletList.Remove (bullet);
	}
	
	public void DestroyAll() {
		for(int index = bulletList.Count - 1; index >= 0; index--) {
			bulletList[index].DoDestroy();
		}
	}
	
	public void DestroyGroundEffect() {
		// Destroys poison clouds, bullets without an attacker and bullets fired by enemies, and
		// keeps the rest. It walks from the end, so if DoDestroy removes a bullet from bulletList,
		// the loop still reaches every entry.
		for(int index = bulletList.Count - 1; index >= 0; index--) {
			Bullet bullet = bulletList[index];
			if(bullet.bi.skillEffectType == eSkillEffectType.PoisonCloud) {
				bullet.DoDestroy();
				continue;
			}
			
			if(bullet.bi.attacker == null) {
				bullet.DoDestroy();
				continue;
			}
			
			if(bullet.bi.attacker != null) {
				if(bullet.bi.attacker.IsEnemy()) {
					bullet.DoDestroy();
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the value of the first area bullet of this effect type whose attacker is on the
	/// unit's team and whose 2D distance to the unit is within affectRange. Overlapping areas are
	/// not added together, and no match gives 0.
	/// </summary>
	public float GetEffectAreaValue(Unit unit, eSkillEffectType effectType) {
		for(int index = 0; index < areaBulletList.Count; index++) {
			Bullet bullet = areaBulletList[index];
			
			if(bullet.bi.skillEffectType != effectType) {
				continue;
			}
			
			if(bullet.bi.attacker.GetTeam() != unit.GetTeam()) {
				continue;
			}
			
			if(Vector2.Distance (bullet.GetCurPos(), unit.GetCurPos ()) > bullet.bi.affectRange) {
				continue;
			}
			
			return bullet.bi.skillEffectValue;
		}
		return 0;
	}
	
	public void RemoveBullet(Unit owner) {
		// Destroys Bullet components under the owner's Head and Body effect containers only,
		// skipping children that have no Bullet.
		int childCount = owner.GetEffectContainer(eEffectContainerType.Head).childCount;
		for(int index = childCount - 1; index >= 0; index--) {
			Bullet bullet = owner.GetEffectContainer(eEffectContainerType.Head).GetChild(index).GetComponent<Bullet>();
			if(bullet == null) {
				continue;
			}
			bullet.DoDestroy();
		}

		childCount = owner.GetEffectContainer(eEffectContainerType.Body).childCount;
		for(int index = childCount - 1; index >= 0; index--) {
			Bullet bullet = owner.GetEffectContainer(eEffectContainerType.Body).GetChild(index).GetComponent<Bullet>();
			if(bullet == null) {
				continue;
			}
			bullet.DoDestroy();
		}
	}
	
	public void RemoveBullet(Unit owner, eEffectType effectType) {
		// Destroys only the first bullet from this owner with this effect type.
		for(int index = 0; index < bulletList.Count; index++) {
			if(bulletList[index].bi.effectType == effectType && bulletList[index].bi.attacker == owner) {
				bulletList[index].DoDestroy();
				break;
			}
		}
	}
	
	public void RemoveBullet(Unit owner, eSkillType skillType) {
		for(int index = 0; index < bulletList.Count; index++) {
			if(bulletList[index].bi.skillType == skillType && bulletList[index].bi.attacker == owner) {
				bulletList[index].DoDestroy();
				break;
			}
		}
	}
}
