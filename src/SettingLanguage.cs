/*
 * Lets the player pick a game language. The choice is stored only after a confirmation box, and
 * the game then quits.
 */
using UnityEngine;

public class SettingLanguage : MonoBehaviour, iMessageBox
{
    public UILabel title;
    public OptionItem option;
    public UILabel cancel;
    public UILabel ok;

    public void Show()
    {
        Util.SetTitleFont(this.title);
        this.title.text = Locale.Text("언어 설정");
        this.option.InitButton(eOptionType.GameLanguage, Locale.Text("언어"), new string[] { Locale.Text("자동"), Locale.Text("한국어"), Locale.Text("영어"), Locale.Text("일본어"), Locale.Text("중국어(간체)") });
        this.cancel.text = Locale.Text("취소");
        this.ok.text = Locale.Text("적용");
    }

    public void OnClick_Apply()
    {
        SoundManager.PlayButtonClick();
        // Nothing is stored at this point; the choice stays in the option item until the player
        // confirms.
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleConfirm, Locale.Text("선택한 언어를 적용하기 위해 게임을 다시 실행해야합니다.\r\n적용 후 게임을 종료할까요?"));
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
        if (messageBoxType == eMessageBoxType.SimpleConfirm)
        {
            if (result == eMessageBoxResult.Confirm)
            {
                // The option is applied before Quit, so the new language is stored before the game
                // exits. Cancelling the box leaves the setting unchanged.
                this.option.Apply();
                SingletonMono_Destroyable<GameManager>.Instance.Quit();
            }
        }
    }
}
