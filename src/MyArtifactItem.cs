/*
 * One row of the unallocated-artifact list: Init shows the artifact's icon, name with level and
 * description, and OnClick_Allocate marks the row selected and closes the message box with
 * Confirm.
 */
using UnityEngine;
using Server1;

public class MyArtifactItem : MonoBehaviour {

	public UISprite icon;
	public UILabel title;
	public UILabel content;
	public UILabel button;
	public GameObject buttonFrame;
	UserArtifactInfo artifact;
	bool selected;

	public void Init (UserArtifactInfo artifact){
		this.artifact = artifact;
		icon.atlas = artifact.GetAtlas();
		icon.spriteName = artifact.GetIcon();
		title.text = string.Format("{0} Lv.{1}", artifact.GetName(), artifact.level);
		content.text = artifact.GetDescript();
		button.text = Locale.Text("배치하기");
	}
	public void ShowQuestArrow(){
		//튜토리얼에서 상위 레벨의 유물 소환에 성공한 경우
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ArtifactAllocate) {
			SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(buttonFrame, 3000);
		}
	}
	public void OnClick_Allocate(){
		SoundManager.PlayButtonClick();

		// Slot room is checked only when ArtifactUI reports the my-artifact list as shown; with no
		// free slot the row stays unselected and the box stays open.
		if (SingletonMono_Destroyable<ArtifactUI>.Instance.IsShowMyArtifactList()) {
			//배치가능 여부를 체크 한다.
			if (!SingletonMono_Destroyable<ArtifactUI>.Instance.CanAllocateArtifact()){
				//자리가 없다.
				SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, Locale.Text("선택한 유물을 배치할 " +
						"빈 슬롯이 없습니다."), string.Empty, 0);
				return;
			}
		}

		// The caller reads this flag through MyArtifactList.GetSelectedArtifactItem after the
		// Confirm close; during the ArtifactAllocate tutorial the arrow is hidden and the mission
		// completed in place of the usual toast.
		selected = true;
		//튜토리얼 체크
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ArtifactAllocate) {
			SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
			SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
		}else {
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, Locale.Text("유물 아이템을 배치했습니다."), string.Empty, 0);
		}

		//창 닫기
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
	}
	public bool IsSelected(){
		return selected;
	}
	public UserArtifactInfo GetArtifact(){
		return artifact;
	}
}
