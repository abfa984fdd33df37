/*
 * Shows the level picker for one dungeon. Show makes the panel visible, hides the guide arrow,
 * fills the header and clears old rows. It cancels any pending build and schedules AddItem for 0.1
 * seconds later. AddItem creates one row for each cleared level, highest first, and keeps the rows
 * in list. During the dungeon-clear mission it points the arrow at the first row's enter button,
 * then it resets the scroll view. SetButtonEnable reaches every row, which lets one row lock all
 * enter buttons.
 */
using System.Collections.Generic;
using Server1;
using UnityEngine;

public class SelectDungeonLevel : MonoBehaviour
{
    public UIPanel panel;
    public UIGrid grid;

    public UISprite icon;
    public UILabel title;

    private DungeonInfo dungeon;
    private List<SelectDungeonLevelItem> list = new List<SelectDungeonLevelItem>();

    private SpringPanel springPanel = null;

    public void Show(DungeonInfo dungeon)
    {
        this.gameObject.SetActive(true);

        SelectArrow.Instance.DoHide();

        this.dungeon = dungeon;
        this.icon.atlas = dungeon.GetAtlas();
        this.icon.spriteName = dungeon.GetIcon();
        this.title.text = dungeon.GetName();

        Util.DestroyChild(this.grid.gameObject);

        // CancelInvoke drops a build queued by an earlier Show, so quick repeated calls build the
        // list only once, for the last dungeon.
        CancelInvoke();
        Invoke("AddItem", 0.1f);
    }

    void AddItem()
    {
        this.list.Clear();

        // Rows go from the highest level down, so list[0] is the top row. With maxClearLevel 3 the
        // rows are Lv.3, Lv.2 and Lv.1. With 0 or less, no row is created.
        for (int i = this.dungeon.maxClearLevel; i >= 1; i--)
        {
            int level = i;

            GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "SelectDungeonLevelItem");
            go.transform.SetParent(this.grid.transform);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.transform.localPosition = Vector3.zero;

            SelectDungeonLevelItem item = go.GetComponent<SelectDungeonLevelItem>();
            item.Init(this.dungeon, level);

            this.list.Add(item);
        }

        ShowQuestArrow();
        ResetView();
    }

    void ResetView()
    {
        this.grid.Reposition();

        // ResetPosition
        this.panel.transform.localPosition = new Vector3(0, 0, 0);
        // The fixed position and clip offset belong to this prefab's layout and are applied before
        // Util.SetPanelSize.
        this.panel.clipOffset = new Vector2(0.0f, -200.7f);

        Util.SetPanelSize(this.panel);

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

    void ShowQuestArrow()
    {
        // This assumes at least one row exists, meaning maxClearLevel is 1 or more, whenever the
        // dungeon-clear mission is current, since it reads list[0].
        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.DungeonClear)
        {
            SelectArrow.Instance.DoShow(this.list[0].enterButton.gameObject);
        }
    }

    #region NGUI Event

    public void OnClick_Close()
    {
        SoundManager.PlayButtonClick();

        SetHide();

        // Closing the picker returns the main menu to its PvP entry.
        MainMenu.Instance.ShowMenu(eMainManu.PvP, false);
    }

    public void SetHide()
    {
        this.gameObject.SetActive(false);
    }

    #endregion


    /// <summary>
    /// Rows call this through PvPUI to change the enter button on every row at once.
    /// </summary>
    public void SetButtonEnable(bool enable)
    {
        for (int index = 0; index < this.list.Count; index++)
        {
            this.list[index].SetButtonEnable(enable);
        }
    }
}
