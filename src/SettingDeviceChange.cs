/*
 * Shows the device-change popup text and, when its button is pressed, opens the account list
 * message box with this object as the receiver.
 */
using UnityEngine;

public class SettingDeviceChange : MonoBehaviour, iMessageBox
{
    public UILabel title = null;
    public UILabel info = null;
    public UIButton button = null;
    public UILabel buttonLabel = null;

    public void Show()
    {
        Util.SetTitleFont(title);
        title.text = Locale.Text("디바이스 변경");
        buttonLabel.text = Locale.Text("디바이스 변경");
        info.text = Locale.Text("디바이스 변경은 구글 플레이에 로그인된 사용자만 가능하며, 변경하고자하는 디바이스에서 동일한 구글 플레이 아이디로 접속 후 '디바이스 변경' 버튼을 터치하고, 변경할 아이디를 선택하시면 재시작 후 변경이 완료됩니다.\r\n\r\n* 현재 안드로이드와 iOS 간의 디바이스 변경은 지원하고 있지않습니다.");

        // The button is usable only when GPGSManager returns a non-empty ID. With an empty ID it
        // stays disabled, so the account list cannot be opened from here.
        if (Singleton<GPGSManager>.Instance.GetID() == string.Empty)
        {
            this.button.isEnabled = false;
        }
        else
        {
            this.button.isEnabled = true;
        }
    }

    public void OnClick_Button()
    {
        SoundManager.PlayButtonClick();

       SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.AccountList);
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
       
    }
}
