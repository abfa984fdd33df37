/*
 * Describes which effect to spawn, how its bullet moves and where it attaches, and packs these
 * into a BulletInfo tagged as an Effect prefab.
 */
using UnityEngine;

public class Effect
{
	public eEffectType effectType;
	public eBulletType bulletType;
	public eEffectContainerType containerType;

	public BulletInfo GetBulletInfo()
	{
		BulletInfo info = new BulletInfo();
		
		info.gpt = eGamePrefabType.Effect;
		info.effectType = this.effectType;
		info.bulletType = this.bulletType;
		info.containerType = this.containerType;
		
		return info;
	}
}
