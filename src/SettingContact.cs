/*
 * Builds the contact popup, which has two tabs: one sends an inquiry through the game server, and
 * one opens the device mail client. Show fills every label, restores the last address saved under
 * the "EMail" PlayerPrefs key, clears the content and opens the first tab. OnClick_Send validates
 * the labels, disables the send button and posts the request with this object as the result
 * receiver. OnResult then reports the outcome, enables the button again and closes the popup on
 * success.
 */
using System;
using UnityEngine;

public class SettingContact : MonoBehaviour, iWWWResult
{
    public UILabel title = null;
    public UILabel[] tabLabel = null;
    public UIButton[] tabButton = null;
    public UISprite[] tabSprite = null;
    public GameObject[] tabContent;

    public UILabel email;
    public UILabel content;
    public UILabel emailText;
    public UILabel contentText;
    public UILabel sendButtonLabel;
    public UIButton sendButton;

    public UILabel sendEmailContent;
    public UILabel sendEmailLabel;

    public UIInput inputEmail;
    public UIInput inputContent;

    public void Show()
    {
        Util.SetTitleFont(this.title);
        this.title.text = Locale.Text("문의하기");
        tabLabel[0].text = Locale.Text("문의 작성");
        tabLabel[1].text = Locale.Text("이메일 발송");
        this.email.text = string.Format("{0}:", Locale.Text("이메일 주소"));
        this.content.text = string.Format("{0}:", Locale.Text("내용"));
        this.sendButtonLabel.text = Locale.Text("문의 전송하기");
        this.sendEmailLabel.text = Locale.Text("이메일 작성");
        this.sendEmailContent.text = Locale.Text("이메일 전송은 모바일 환경에서 문의 작성이 어려우실 경우 이용하시길 바라며, 아래의 메일 주소로 보내주시거나, 이메일 작성 버튼을 클릭하셔서 문의 내용을 작성해주시기 바랍니다.\r\n\r\n메일 주소: support@studio.example ");
        this.emailText.text = PlayerPrefs.GetString("EMail");
        this.inputEmail.value = PlayerPrefs.GetString("EMail");
        this.contentText.text = string.Empty;
        this.inputContent.value = string.Empty;

        ShowTab(0);
    }

    /// <summary>
    /// Loops over tabButton.Length, so tabContent and tabSprite need at least as many entries. Only
    /// the tab at index is activated and gets "tab_on"; every other tab is hidden and gets
    /// "tab_off".
    /// </summary>
    private void ShowTab(int index)
    {
        for (int i = 0; i < this.tabButton.Length; i++)
        {
            if (i == index)
            {
                this.tabContent[i].SetActive(true);
                this.tabSprite[i].spriteName = "tab_on";
            }
            else
            {
                this.tabContent[i].SetActive(false);
                this.tabSprite[i].spriteName = "tab_off";
            }
            // Copying the chosen sprite name into normalSprite makes the button's resting sprite
            // follow the tab state set just above.
            this.tabButton[i].normalSprite = this.tabSprite[i].spriteName;
        }
    }

    public void OnClick_Tab1()
    {
        SoundManager.PlayButtonClick();
        ShowTab(0);
    }

    public void OnClick_Tab2()
    {
        SoundManager.PlayButtonClick();
        ShowTab(1);
    }

    public void OnClick_Send()
    {
        SoundManager.PlayButtonClick();

        // The check reads the emailText label, not inputEmail.value. An empty string or one
        // without '@' is refused, so "abc" fails while "a@" passes.
        if (this.emailText.text == string.Empty == true || this.emailText.text.Contains("@") == false)
        {
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, Locale.Text("이메일 주소를 입력해주세요."), string.Empty, 0);
            return;
        }
        else if (this.contentText.text == string.Empty == true)
        {
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, Locale.Text("문의 내용을 작성해주세요."), string.Empty, 0);
            return;
        }

        // The button stays disabled until OnResult handles SendContact, which blocks a second
        // request while one is pending.
        this.sendButton.isEnabled = false;

        Server1.RequestContactClass request = new Server1.RequestContactClass();
        request.userID = Singleton<DataManager>.Instance.GetUserID();
        request.email = this.emailText.text;
        request.contact = this.contentText.text;

        // The address is stored before the server answers, so it is kept even if the send fails.
        PlayerPrefs.SetString("EMail", this.emailText.text);

        SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.SendContact, request.ToJson());
    }

    public void OnClick_SendEmail()
    {
        SoundManager.PlayButtonClick();

        // Application.OpenURL with a mailto URL hands the address and subject to the device mail
        // client. The subject is two localized strings joined by a space.
        string subject = string.Format("mailto:support@studio.example?subject={0} {1}", Locale.Text("모두의알피지"), Locale.Text("문의"));
        Application.OpenURL(subject);
    }

    public void OnResult(eServerAPIType apiType, eServerResult result, System.Object data)
    {
        if (apiType == eServerAPIType.SendContact)
        {
            if (result == eServerResult.Success)
            {
                SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, Locale.Text("문의가 발송되었습니다."), string.Empty, 0);
                SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
            }
            else
            {
                SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(Server1.eSystemPopupType.RetryConnectToServer, string.Empty, string.Empty, string.Empty);
            }

            // This runs after both success and failure, so the player can send again after the
            // retry popup.
            this.sendButton.isEnabled = true;
        }
    }
}
