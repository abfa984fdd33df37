/*
 * The account settings panel. Show writes localized titles and labels, and the first label shows
 * the user ID. Only the device-change handler opens a message box; the copy and login handlers
 * just play the click sound.
 */
using UnityEngine;

public class SettingAccount : MonoBehaviour, iMessageBox
{
    public UILabel title;
    public UILabel[] optionTitle;
    public UILabel[] optionLabel;
    public UIButton login;

    public void Show()
    {
        Util.SetTitleFont(this.title);

        this.title.text = Locale.Text("계정 설정");

        this.optionTitle[0].text = Locale.Text("계정 아이디");
        this.optionTitle[1].text = Locale.Text("디바이스");
        this.optionTitle[2].text = Locale.Text("구글 플레이");
        
        // optionLabel needs three entries: index 0 is the user ID, 1 is device change and 2 is the
        // login label.
        this.optionLabel[2].text = Locale.Text("구글 플레이 로그인");

        this.optionLabel[0].text = DataManager.Instance.GetUserID();
        this.optionLabel[1].text = Locale.Text("디바이스 변경");
    }

    public void OnClick_CopyUserID()
    {
        SoundManager.PlayButtonClick();
    }

    public void OnClick_DeviceChange()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.SettingDeviceChange);
    }

    public void OnClick_Login()
    {
        SoundManager.PlayButtonClick();
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
    }
}
