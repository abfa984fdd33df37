/*
 * Lets the player choose a low, normal or high performance level, then applies it and closes the
 * popup.
 */
using UnityEngine;

public class SettingPerformance : MonoBehaviour
{
    public UILabel title;
    public OptionItem option;
    public UILabel cancel;
    public UILabel ok;

    public void Show()
    {
        Util.SetTitleFont(this.title);
        this.title.text = Locale.Text("게임 성능");
        this.option.InitButton(eOptionType.GamePerformance, Locale.Text("게임 성능"), new string[] { Locale.Text("낮음"), Locale.Text("보통"), Locale.Text("높음") });
        this.cancel.text = Locale.Text("취소");
        this.ok.text = Locale.Text("적용");
    }

    public void OnClick_Apply()
    {
        SoundManager.PlayButtonClick();

        // The choice is stored before SetFrameRate is called, so the frame rate update runs with
        // the new level in place.
        this.option.Apply();
        SingletonMono_Destroyable<DeviceManager>.Instance.SetFrameRate();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
    }
}
