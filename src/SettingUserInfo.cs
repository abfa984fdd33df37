/*
 * Asks the player to set a nickname and a portrait icon in one popup. Show clears the nickname and
 * schedules AddItem, which builds 52 icon items and resets the scroll view. OnClick_Ok runs the
 * same nickname checks as SettingNickname. It then marks the nickname as set, stores the name and
 * selected icon index, forces a save, hides any toast and closes the popup.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class SettingUserInfo : MonoBehaviour
{
    public UILabel title;
    public UILabel info;
    public UILabel nicknameLabel;
    public UILabel nickname;
    public UIInput nicknameInput;
    public UIButton button;
    public UILabel buttonLabel;
    public UILabel userIcon;
    public UIPanel panel;
    public UIGrid grid;

    private SpringPanel springPanel;
    private List<UserIconItem> iconList = new List<UserIconItem>();

    public void Show()
    {
        // Puts the icon scroll panel one depth above this object's panel so the list draws on top.
        this.panel.depth = this.GetComponent<UIPanel>().depth + 1;
        this.title.text = Locale.Text("유저 정보 설정");
        this.info.text = Locale.Text("먼저 닉네임과 대표 아이콘을 설정해주세요.");
        this.nicknameLabel.text = Locale.Text("닉네임");
        this.buttonLabel.text = Locale.Text("유저 정보 설정");
        this.userIcon.text = Locale.Text("유저 아이콘");
        this.nickname.text = string.Empty;

        Util.DestroyChild(this.grid.gameObject, true);
        // AddItem is called by name through Invoke after 0.1 seconds, so renaming it breaks the
        // call silently.
        Invoke("AddItem", 0.1f);
    }

    private void AddItem()
    {
        this.iconList.Clear();
        for (int i = 1; i <= 52; i++)
        {
            GameObject item = Util.CreateGameObject(eGamePrefabType.UI, "UserIconItem");
            item.transform.SetParent(this.grid.transform);
            // Scale and position are reset after reparenting, so every item starts at unit scale
            // before the grid repositions it.
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.transform.localPosition = Vector3.zero;

            UserIconItem component = item.GetComponent<UserIconItem>();
            component.Init(this, i);
            this.iconList.Add(component);
        }

        ResetView();
    }

    private void ResetView()
    {
        this.grid.Reposition();
        this.panel.transform.localPosition = new Vector3(69.06f, -97.46f, 0f);
        this.panel.clipOffset = new Vector2(0f, 0f);
        // The SpringPanel is fetched once and cached. Pointing its target at the reset position
        // and stopping its coroutines keeps a running spring from moving the list.
        if (this.springPanel == null)
        {
            this.springPanel = this.panel.transform.GetComponent<SpringPanel>();
        }
        if (this.springPanel != null)
        {
            this.springPanel.StopAllCoroutines();
            this.springPanel.target = this.panel.transform.localPosition;
        }
    }

    public void SetSelectIcon(UserIconItem item)
    {
        // Every item is unmarked before the given one is marked, so at most one icon stays
        // selected.
        for (int i = 0; i < this.iconList.Count; i++)
        {
            this.iconList[i].SetSelect(false);
        }

        item.SetSelect(true);
    }

    /// <summary>
    /// Returns the first selected item's index, or 1 when nothing is selected, so confirming
    /// without a choice stores icon 1.
    /// </summary>
    private int GetSelectedIndex()
    {
        for (int i = 0; i < this.iconList.Count; i++)
        {
            UserIconItem item = iconList[i];
            if (item.IsSelected() == true)
            {
                return item.GetIndex();
            }
        }

        return 1;
    }

    public void OnClick_Ok()
    {
        SoundManager.PlayButtonClick();

        // The text is cut at the first platform newline and then at the first '\n', so
        // "Abc\r\nxyz" becomes "Abc" on any platform.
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

        // The first failing check returns without saving. With spaces, "a b" is rewritten to "ab"
        // in both label and input, and the player must press again to submit it.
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
            // Length is measured by the label's rendered width: under 29 is refused here, and over
            // 114 in the next branch.
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, "닉네임이 너무 짧습니다.", string.Empty, 0);
            return;
        }
        else if (this.nickname.printedSize.x > 114)
        {
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, "닉네임이 너무 깁니다.", string.Empty, 0);
            return;
        }

        // All three fields are written only after every check passes, and ForceSaveData runs after
        // them so they are saved together.
        Singleton<DataManager>.Instance.userData.userSaveData.settingNickname = true;
        Singleton<DataManager>.Instance.userData.userSaveData.nickName = this.nickname.text;
        Singleton<DataManager>.Instance.userData.userSaveData.portraitIndex = this.GetSelectedIndex();
        Singleton<DataManager>.Instance.ForceSaveData();

        SingletonMono_Destroyable<Toast>.Instance.Hide();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
    }
}
