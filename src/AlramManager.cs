/*
 * Sets the new-marker on the first icon in alramList whose type matches; with no match, no icon
 * changes.
 */
using UnityEngine;

public class AlramManager : SingletonMono_Destroyable<AlramManager> {
	public AlramIcon[] alramList;
	
	public void SetShowNew(eAlramType alramType) {
		for(int index =0; index < alramList.Length; index++) {
			AlramIcon alram = alramList[index];
			
			if(alram.GetAlramType() == alramType) {
				alram.SetNewShow(true);
				break;
			}
		}
	}
}
