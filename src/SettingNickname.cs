/*
 * Lets the player change their nickname. OnClick_Ok trims the label text to one line and rejects
 * spaces, special characters and rendered widths outside a fixed range. Only then does it write
 * the name into the user save data, force a save and close the popup.
 */
using System;
using UnityEngine;

public class SettingNickname : MonoBehaviour
{
    public UILabel title;
    public UILabel info;
    public UILabel nicknameLabel;
    public UIInput nicknameInput;
    public UILabel nickname;
    public UIButton button;
    public UILabel buttonLabel;

    public void Show()
    {
        this.title.text = Locale.Text("닉네임 설정");
        this.info.text = Locale.Text("변경할 닉네임을 입력하세요.");
        this.nicknameLabel.text = Locale.Text("닉네임");
        this.buttonLabel.text = Locale.Text("닉네임 설정");
        this.nickname.text = string.Empty;
    }

    public void OnClick_Ok()
    {
        SoundManager.PlayButtonClick();

        // The text is cut at the first platform newline and then at the first '\n', so
        // "Abc\r\nxyz" becomes "Abc" whichever newline the platform uses.
        int index = this.nickname.text.IndexOf(Environment.NewLine);
        if (index != -1)
        {
            this.nickname.text = this.nickname.text.Substring(0, index);
        }

        index = this.nickname.text.IndexOf('\n');
        if (index != -1)
        {
            this.nickname.text = this.nickname.text.Substring(0, index);
        }

        nicknameInput.value = this.nickname.text;

        // Checks run in order: spaces, special characters, too narrow, too wide, and the first
        // failure returns. A name with spaces is not saved: "a b" shows a toast, becomes "ab" in
        // the label and input, and needs a second press.
        if (this.nickname.text.IndexOf(' ') != -1)
        {
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, "공백은 포함될 수 없습니다.", string.Empty, 0);
            this.nickname.text = this.nickname.text.Replace(" ", string.Empty);
            nicknameInput.value = this.nickname.text;
            return;
        }
        else if (Util.CheckingSpecialText(this.nickname.text))
        {
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, "특수 문자는 입력할 수 없습니다.", string.Empty, 0);
            return;
        }
        else if (this.nickname.printedSize.x < 29)
        {
            // Length is judged by the label's rendered width, not its character count. A width
            // under 29 stops here, and one over 114 stops in the next branch.
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, "닉네임이 너무 짧습니다.", string.Empty, 0);
            return;
        }
        else if (this.nickname.printedSize.x > 114)
        {
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, "닉네임이 너무 깁니다.", string.Empty, 0);
            return;
        }

        // The name is written only after every check passes, and ForceSaveData follows before the
        // popup closes.
        Singleton<DataManager>.Instance.userData.userSaveData.nickName = this.nickname.text;
        Singleton<DataManager>.Instance.ForceSaveData();

        SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
    }
}
