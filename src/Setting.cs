/*
 * The settings menu. Show writes localized labels on ten buttons, disables the notice button in
 * any language other than Korean, and always disables the push button. Each handler plays the
 * click sound. It then opens a settings message box for its option, opens Global.APP_STORE_URL, or
 * calls GPGSManager to show achievements or the leaderboard. Message box results are ignored.
 */
using UnityEngine;

public class Setting : MonoBehaviour, iMessageBox
{
    public UILabel title;
    public UIButton notice;
    public UIButton push;
    public UILabel[] buttonLabel;

    public void Show()
    {
        Util.SetTitleFont(this.title);

        this.title.text = Locale.Text("설정");

        // buttonLabel needs at least ten entries, in the same order as the buttons in the prefab.
        this.buttonLabel[0].text = Locale.Text("공지사항");
        this.buttonLabel[1].text = Locale.Text("성능");
        this.buttonLabel[2].text = Locale.Text("사운드");
        this.buttonLabel[3].text = Locale.Text("푸시 알림");
        this.buttonLabel[4].text = Locale.Text("문의");
        this.buttonLabel[5].text = Locale.Text("리뷰");
        this.buttonLabel[6].text = Locale.Text("계정 설정");
        this.buttonLabel[7].text = Locale.Text("언어 설정");
        this.buttonLabel[8].text = Locale.Text("업적");
        this.buttonLabel[9].text = Locale.Text("랭킹");

        // This only ever disables the notice button; in Korean the button keeps whatever state it
        // already had.
        if (Locale.Instance.GetCurrentSupportLanguage() != eSupportLanguage.Korean)
        {
            this.notice.isEnabled = false;
        }

        // Push is disabled on every Show, so OnClick_Push can't be reached from this button while
        // the menu is open.
        this.push.isEnabled = false;
    }

    //이벤트

    public void OnClick_Notice()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.Notice);
    }

    public void OnClick_Performance()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.SettingPerformance);
    }

    public void OnClick_Sound()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.SettingSound);
    }

    public void OnClick_Push()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.SettingPush);
    }

    public void OnClick_Contact()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.SettingContact);
    }

    public void OnClick_Review()
    {
        SoundManager.PlayButtonClick();

        // The review button leaves the game and opens the store address through the platform.
        Application.OpenURL(Global.APP_STORE_URL);
    }

    public void OnClick_Account()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.SettingAccount);
    }

    public void OnClick_Language()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.SettingLanguage);
    }


    public void OnClick_Archivement()
    {
        SoundManager.PlayButtonClick();

        GPGSManager.Instance.ShowArchivement();
    }

    public void OnClick_Ranking()
    {
        SoundManager.PlayButtonClick();

        GPGSManager.Instance.ShowLeaderBoard();
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
    }
}
