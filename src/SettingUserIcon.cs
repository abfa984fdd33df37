/*
 * Shows a scrollable grid of user icons and saves the chosen icon index. Show clears the grid, and
 * 0.1 seconds later AddItem fills it with 52 items and resets the scroll view. SetSelectIcon keeps
 * a single item marked, and OnClick_Ok saves that item's index as the portrait and closes the
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingUserIcon : MonoBehaviour
{
    public UILabel title;
    public UILabel info;
    public UIButton button;
    public UILabel buttonLabel;
    public UILabel userIcon;
    public UIPanel panel;
    public UIGrid grid;

    private SpringPanel springPanel;
    private List<UserIconItem> iconList = new List<UserIconItem>();

    public void Show()
    {
        // Gives the scroll panel a depth one above this object's own panel so it draws over it.
        this.panel.depth = this.GetComponent<UIPanel>().depth + 1;
        this.title.text = Locale.Text("유저 아이콘 변경");
        this.info.text = Locale.Text("변경할 유저 아이콘을 선택해주세요.");
        this.buttonLabel.text = Locale.Text("유저 아이콘 설정");
        this.userIcon.text = Locale.Text("유저 아이콘");

        Util.DestroyChild(this.grid.gameObject, true);
        // Invoke looks up AddItem by name, so renaming that method breaks this call without a
        // compile error.
        Invoke("AddItem", 0.1f);
    }

    private void AddItem()
    {
        this.iconList.Clear();
        for (int i = 1; i <= 52; i++)
        {
            GameObject item = Util.CreateGameObject(eGamePrefabType.UI, "UserIconItem");
            item.transform.SetParent(this.grid.transform);
            // Scale and position are reset after reparenting, so each item starts at unit scale
            // before ResetView lays out the grid.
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
        // The SpringPanel is looked up once and cached. Stopping its coroutines and setting its
        // target to the reset position keeps any running spring motion from pulling the panel
        // away.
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
        // Clears the mark on every listed item before marking the given one, so at most one item
        // ends up selected.
        for (int i = 0; i < this.iconList.Count; i++)
        {
            this.iconList[i].SetSelect(false);
        }

        item.SetSelect(true);
    }

    /// <summary>
    /// Returns the index of the first selected item. It returns 1 when none is selected, including
    /// before AddItem has filled the list.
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
        Singleton<DataManager>.Instance.userData.userSaveData.portraitIndex = this.GetSelectedIndex();
        SingletonMono_Destroyable<Toast>.Instance.Hide();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
    }
}
