/*
 * Keeps at most one speech balloon per unit. Show reuses the balloon already paired with the unit
 * and only takes a new one from the pool when none exists. balloonList pairs each balloon with its
 * unit. DoDestroy(Balloon) drops a pair, while DoDestroy(Unit) and Clear only hide balloons.
 */
using UnityEngine;
using System.Collections.Generic;

public class BalloonInfo {
	public Balloon balloon;
	public Unit unit;
}

public class BalloonManager : SingletonMono_Destroyable<BalloonManager> {
	
	private List<BalloonInfo> balloonList = new List<BalloonInfo>();
	
	private float sumTime = 0;
	private float tooltipAppearTime = 10;
	
	private float sumTimeForGag = 0;
	private float gagAppearTime = 13;
	
	private List<string> toolTipList = new List<string>();
	
	private List<string> gagList = new List<string>();
	
	public void Show(string text, Unit unit, eEmoticonType emoticonType = eEmoticonType.Smile1, float duration = 5) {
		// A null unit is ignored, so no balloon is created without an owner.
		if(unit == null) {
			return;
		}
		
		Balloon balloon = null;
		
		for(int index = 0; index < balloonList.Count; index++) {
			if(balloonList[index].unit == unit) {
				balloon = balloonList[index].balloon;
				break;
			}
		}
		
		if(balloon == null) {
			PoolingObjectInfo poi = PoolingManager.Instance.GetPoolingObject(eGamePrefabType.UI, "Balloon");
			// If the pool returns no object, the call is dropped and nothing is recorded.
			if(poi.go == null) {
				return;
			}
			
			poi.go.transform.SetParent(UIManager.Instance.uiEffectContainer.transform);
			poi.go.transform.localPosition = Vector3.zero;
			poi.go.transform.localScale = Vector3.one;
			
			Balloon originalBalloon = poi.go.GetComponent<Balloon>();
			originalBalloon.Init(poi, text, unit, duration);
			
			BalloonInfo bi = new BalloonInfo();
			bi.balloon = originalBalloon;
			bi.unit = unit;
			
			balloonList.Add(bi);
		} else {
			balloon.Show(text, duration);
		}
	}
	
	public void DoDestroy(Balloon ballon) {
		for(int index = 0; index < balloonList.Count; index++) {
			if(balloonList[index].balloon == ballon) {
				balloonList.Remove(balloonList[index]);
				break;
			}
		}
	}
	
	public void DoDestroy(Unit unit) {
		for(int index = 0; index < balloonList.Count; index++) {
			if(balloonList[index].unit == unit) {
				// Only hides the balloon; the pair stays in balloonList until DoDestroy(Balloon)
				// is called for it.
				balloonList[index].balloon.DoHide();
				break;
			}
		}
	}
	
	public void Clear() {
		// Hides every balloon, walking from the end, then drops all pairs in one step.
		for(int index = balloonList.Count - 1; index >= 0; index--) {
			BalloonInfo bi = balloonList[index];
			bi.balloon.DoHide();
		}
		balloonList.Clear();
	}
}
