/*
 * Shows buff icons in a grid and handles only the speed buff. Its icon is visible while saved
 * speed time remains, and AddBuff adds seconds to that time.
 */
using UnityEngine;

public class BuffManager : SingletonMono_Destroyable<BuffManager> {
	
	public UIGrid grid;
	
	public BuffItem[] buffItem;
	
	public void Init() {
		BuffItem speedItem = GetBuffItem(eBuffMenuType.Speed);
		speedItem.SetActive(DataManager.Instance.userData.userSaveData.IsRemainSpeedTime());
		grid.Reposition ();
	}
	
	public void AddBuff(eBuffMenuType buff, int durationSec) {
		if(buff == eBuffMenuType.Speed) {
			DataManager.Instance.userData.userSaveData.AddSpeedTime(durationSec);
			BuffItem speedItem = GetBuffItem(buff);
			speedItem.SetActive(true);
			grid.Reposition ();
		}
	}
	
	private BuffItem GetBuffItem(eBuffMenuType buff) {
		for (int index = 0; index < buffItem.Length; index++) {
			if(buffItem[index].buffMenuType == buff) {
				return buffItem[index];
			}
		}
		// Returns null when no entry in buffItem has the requested type.
		return null;
	}
}
