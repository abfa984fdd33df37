using UnityEngine;
using Server1;
using System.Collections.Generic;

/// <summary>
/// Three hero slots for battle positions; slot i stands for eUnitPosition i+1.
/// </summary>
public class Position : SingletonMono_Destroyable<Position> {

	public PositionItem[] positionItem;

	public TeamManagementUI teamUI;
	PositionItem searchedEmptyPosition;
	public void Init (TeamManagementUI teamUI){
		this.teamUI = teamUI;
		searchedEmptyPosition = null;

		List<UserCharacterInfo> heroList = Singleton<DataManager>.Instance.userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All);

		//상.중.하 각 위치 UI를 초기화
		for (int i = 0; i < positionItem.Length; i++) {
			eUnitPosition position = (eUnitPosition)(i + 1); //eUnitPosition은 None이 첫번째 이므로 Top 부터다.
			positionItem[i].Init(position);
		}

		for (int i = 0; i < positionItem.Length; i++) {
			eUnitPosition position = (eUnitPosition)(i + 1); //eUnitPosition은 None이 첫번째 이므로 Top 부터다.
			
			positionItem[i].Init(position);

			//유저 데이터를 돌면서 현재 설정된 위치에 맞는 영웅을 출력한다.
			for (int j = 0; j < heroList.Count; j++) {
				UserCharacterInfo hero = heroList[j];
				// Only the first hero found at a position is shown; any others there are ignored.
				if (hero.allPosition == position){
					//현재 위치에 영웅이 있으니 표시한다.
					positionItem[i].SetHero(hero);
					break;
				}
			}
		}	
	}
	public void StartActiveEffect (){
		//우선 모든 영웅 슬롯의 이펙트를 보이게 하고
		for (int i = 0; i < positionItem.Length; i++) {
			positionItem[i].StartActiveEffect();
		}
		//비어있는 첫 위치에 화살표를 보이게 한다.
		for (int i = 0; i < positionItem.Length; i++) {
			if (positionItem[i].IsEmpty()){
				searchedEmptyPosition = positionItem[i];
				searchedEmptyPosition.ShowQuestArrow();
				return;
			}
		}
	}
	public void StopActiveEffect(){
		for (int i = 0; i < positionItem.Length; i++) {
			positionItem[i].StopActiveEffect();
		}
	}
	public void Apply(){
		List<UserCharacterInfo> heroList = Singleton<DataManager>.Instance.userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All);

		//배치되어 있는 영웅들의 위치를 우선 리셋 한다.
		//이 사이에 우선 포지션을 리셋 하지 않으면 같은 위치에 여러 캐릭터가 설정될 수 있다.
		for (int i = 0; i < heroList.Count; i++) {
			UserCharacterInfo hero = heroList[i];
			hero.allPosition = eUnitPosition.None;
		}
		
		//현재 배치된 목록으로 포지션을 확정 한다.
		for (int i = 0; i < positionItem.Length; i++) {
			positionItem[i].Apply();
		}
	}
	public bool CanApply(){
		for (int i = 0; i < positionItem.Length; i++) {
			if (positionItem[i].IsEmpty())
				continue;
			
			// True once any filled slot has a real position; with every slot empty it returns
			// false.
			if (positionItem[i].GetPosition() != eUnitPosition.None) {
				return true;
			}
		}
		return false;
	}
	public void SetEmptyPosition(UserCharacterInfo hero){
		//같은 영웅을 배치하려면 우선 기존 위치를 비워 줘야 한다.
		for (int i = 0; i < positionItem.Length; i++) {
			if (positionItem[i].GetHero() == hero){
				positionItem[i].SetHero(null);
			}
		}
	}

	public long GetBattlePower(){
		long battlePowerSum = 0;
		for (int i = 0; i < positionItem.Length; i++) {
			UserCharacterInfo hero = positionItem[i].GetHero();
			if (hero == null)
				continue;
			
			battlePowerSum += hero.GetTotalBattlePower();
		}
		return battlePowerSum;
	}
	public bool IsHeroInPosition(UserCharacterInfo hero){
		for (int i = 0; i < positionItem.Length; i++) {
			if (positionItem[i].GetHero() == hero){
				return true;
			}
		}
		return false;
	}
}
