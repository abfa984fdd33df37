/*
 * Sets up on/off buttons and volume sliders for effects and background music. On apply it stores
 * every option, updates both volumes, restarts background music when it is on and closes the
 * popup.
 */
using UnityEngine;

public class SettingSound : MonoBehaviour
{
    public UILabel title;
    public OptionItem[] option;
    public UILabel cancel;
    public UILabel ok;

    public void Show()
    {
        Util.SetTitleFont(this.title);
        this.title.text = Locale.Text("사운드 설정");
        // Labels are listed off first, then on. OnClick_Apply treats a stored background sound
        // value of 1 as on.
        this.option[0].InitButton(eOptionType.EffectSoundOnOff, Locale.Text("효과음"), new string[2] { Locale.Text("끄기"), Locale.Text("켜기") });
        this.option[1].InitSlider(eOptionType.EffectSoundVolume, Locale.Text("효과음 볼륨"));
        this.option[2].InitButton(eOptionType.BackgroundSoundOnOff, Locale.Text("배경음"), new string[2] { Locale.Text("끄기"), Locale.Text("켜기") });
        this.option[3].InitSlider(eOptionType.BackgroundSoundVolume, Locale.Text("배경음 볼륨"));
        this.cancel.text = Locale.Text("취소");
        this.ok.text = Locale.Text("적용");
    }

    public void OnClick_Apply()
    {
        SoundManager.PlayButtonClick();

        for (int i = 0; i < this.option.Length; i++)
        {
            this.option[i].Apply();
        }

        // The volume setters run after every option has been applied, so they work with the newly
        // stored values.
        SingletonMono_Destroyable<SoundManager>.Instance.SetBGMVolume(-1);
        SingletonMono_Destroyable<SoundManager>.Instance.SetEffectVolume(-1);

        if (GameOption.GetOptionValue(eOptionType.BackgroundSoundOnOff) == 1)
        {
            SingletonMono_Destroyable<GameManager>.Instance.PlayBGM();
        }

        SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
    }
}
