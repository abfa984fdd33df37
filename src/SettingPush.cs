/*
 * Sets up the push notification on/off option and stores the option items when apply is pressed.
 */
using UnityEngine;

public class SettingPush : MonoBehaviour
{
    public UILabel title;
    public OptionItem[] option;
    public UILabel cancel;
    public UILabel ok;

    public void Show()
    {
        Util.SetTitleFont(this.title);
        this.title.text = Locale.Text("푸시 알림 설정");
        this.cancel.text = Locale.Text("취소");
        this.ok.text = Locale.Text("적용");

        this.option[0].InitButton(eOptionType.PushArlamOnOff, Locale.Text("푸시 알림"), new string[2] { Locale.Text("켜기"), Locale.Text("끄기") });
    }

    public void OnClick_Apply()
    {
        SoundManager.PlayButtonClick();
        // Loops over the whole option array, so every item assigned to it is stored on apply.
        for (int i = 0; i < this.option.Length; i++)
        {
            this.option[i].Apply();
        }
    }
}
