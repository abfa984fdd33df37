/*
 * Spawns pooled asset-gain effects under the UI effect container and keeps the live ones in
 * effectList so that Clear can stop them all at once. The two Show overloads share the same setup
 * and differ only in passing an asset type or an item to the effect. DoDestroy drops one finished
 * effect from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetUpdateEffectManager : SingletonMono_Destroyable<AssetUpdateEffectManager> {
	
	/// <summary>
	/// Effects now on screen: each Show adds one, and DoDestroy or Clear takes them out.
	/// </summary>
	private List<AssetUpdateEffect> effectList = new List<AssetUpdateEffect>();
	
	public void Show(Vector3 pivotPos, Server1.eAssetType assetType, long amount, float delayToShow = 0) {
		PoolingObjectInfo poi = PoolingManager.Instance.GetPoolingObject(eGamePrefabType.UI, "AssetUpdateEffect");
		// Local position and scale are reset after reparenting because a reused pooled object
		// keeps its previous transform.
		poi.go.transform.SetParent(UIManager.Instance.uiEffectContainer.transform);
		poi.go.transform.localPosition = Vector3.zero;
		poi.go.transform.localScale = Vector3.one;
		
		AssetUpdateEffect effect = poi.go.GetComponent<AssetUpdateEffect>();
		
		effect.Show(poi, pivotPos, assetType, amount, delayToShow);
		
		effectList.Add(effect);
	}
	
	public void Show(Vector3 pivotPos, ItemInfo item, long amount, float delayToShow = 0) {
		PoolingObjectInfo poi = PoolingManager.Instance.GetPoolingObject(eGamePrefabType.UI, "AssetUpdateEffect");
		poi.go.transform.SetParent(UIManager.Instance.uiEffectContainer.transform);
		poi.go.transform.localPosition = Vector3.zero;
		poi.go.transform.localScale = Vector3.one;
		
		AssetUpdateEffect effect = poi.go.GetComponent<AssetUpdateEffect>();
		
		effect.Show(poi, pivotPos, item, amount, delayToShow);
		
		effectList.Add(effect);
	}
	
	public void DoDestroy(AssetUpdateEffect effect) {
		for(int index = 0; index < effectList.Count; index++) {
			if(effectList[index] == effect) {
				effectList.Remove(effect);
				break;
			}
		}
	}
	
	public void Clear() {
		for(int index = 0; index < effectList.Count; index++) {
			AssetUpdateEffect effect = effectList[index];
			effect.DoStop();
			effect.gameObject.SetActive(false);
		}
		
		effectList.Clear();
	}
}
