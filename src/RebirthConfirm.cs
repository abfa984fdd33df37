/*
 * Shows the rebirth confirmation dialog and, on confirm, carries out the reset. Show fills in the
 * localized texts and the rebirth points that would be gained. It enables OK only when the user
 * data allows rebirth. Half a second later, if rebirth is the current mission, the guide arrow
 * points at OK. OnClick_Rebirth then clears silver, grants the points and runs the stage, quest
 * and hero resets in a fixed order. Finally it closes the message box and forces a save.
 */
using UnityEngine;

using Server1;

public class RebirthConfirm : MonoBehaviour
{
    public UILabel title;
    public UILabel content;
    public UILabel assetLabel;
    public UILabel assetAmount;
    public UILabel[] buttonLabel;

    public UIButton ok;

    public void Show()
    {
        Util.SetTitleFont(this.title);

        this.title.text = Locale.Text("환생");
        // The number 30 fills the {0} placeholder of the localized text.
        this.content.text = string.Format(Locale.Text("환생은 {0} 스테이지 이상에서만 가능하며\r\n영웅들이 빠르게 성장할 수 있는 지름길입니다.\r\n\r\n환생을하면 1스테이지에서 다시 시작하고,\r\n클리어한 최대 스테이지 기준으로 환생 포인트를\r\n얻지만 실버를 통해 올린 영웅들의 레벨업 능력치와\r\n퀘스트 데이터는 초기화 됩니다.\r\n\r\n지금 환생을 할까요?"), 30);
        this.assetLabel.text = Locale.Text("획득 가능한\r\n환생 포인트:");
        this.assetAmount.text = DataManager.Instance.userData.GetAmountRebirthPoint().ToNumberFormat();

        this.buttonLabel[0].text = Locale.Text("취소");
        this.buttonLabel[1].text = Locale.Text("환생");

        // This is the only rebirth check in the class; OnClick_Rebirth does not test CanRebirth
        // again.
        this.ok.isEnabled = DataManager.Instance.userData.CanRebirth();

        // Invoke finds the method by its name string, so renaming ShowRebirthQuestArrow breaks
        // this call without a compile error.
        Invoke("ShowRebirthQuestArrow", 0.5f);
    }

    void ShowRebirthQuestArrow()
    {
        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.Rebirth)
        {
            // Depth 3000 is used here instead of DoShow's default of 300.
            SelectArrow.Instance.DoShow(this.ok.gameObject, 3000);
        }
    }

    public void OnClick_Rebirth()
    {
        SoundManager.PlayButtonClick();

        // 실버 초기화
        DataManager.Instance.UpdateAsset(eAssetType.Silver, -DataManager.Instance.GetAssetAmount(eAssetType.Silver));

        //환생포인트 증가
        DataManager.Instance.UpdateAsset(eAssetType.RebirthPoint, DataManager.Instance.userData.GetAmountRebirthPoint());
        // Both rebirth-point reads come before ResetMaxStageLevel below, so they use the user data
        // from before the reset.
        DataManager.Instance.IncreaseArchivementCount(eArchivementID.RebirthPoint, DataManager.Instance.userData.GetAmountRebirthPoint());

        // 스테이지 초기화
        DataManager.Instance.userData.ResetMaxStageLevel();

        // 퀘스트 초기화
        DataManager.Instance.userData.questData.ResetQuest();

        // 영웅 레벨 초기화
        HeroUI.Instance.ResetHeroLevel();

        // 퀘스트 UI 초기화
        QuestUI.Instance.ResetQuest();

        // 스테이지 초기화
        GameManager.Instance.RestartStage();

        DataManager.Instance.IncreaseArchivementCount(eArchivementID.RebirthCount, 1);

        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.Rebirth)
        {
            SelectArrow.Instance.DoHide();
            HeroUI.Instance.SetSelectFirstHero();

            MissionManager.Instance.SetCompleteCurrentMission(true);
        }

        // ForceSaveData runs last, so the save includes every reset above.
        MessageBoxManager.Instance.CloseMessageBox(eMessageBoxResult.Confirm);

        DataManager.Instance.ForceSaveData();
    }
}
