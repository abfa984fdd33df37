/*
 * A drop-down list of SelectUIItem rows that serves either a ranking screen or a PvP reward
 * screen. One of the two Init overloads must run first; any later Init is ignored. AddItem appends
 * rows and selects the first one added. Show sizes the frame to fit the rows and lays out the
 * grid. A row tap calls SetSelect, which highlights only that row, passes its index or value to
 * the owning screen and hides the list.
 */
using System.Collections.Generic;
using UnityEngine;
using Server1;

public class SelectUI : MonoBehaviour, iSelectUIItem
{
    public UIGrid grid;
    public UISprite frame;

    private bool inited;
    private Ranking rankingUI = null;
    private PvPReward pvpRewardUI = null;
    private bool isPvPType;
    private int frameWidth = 0;
    private List<SelectUIItem> list = new List<SelectUIItem>();

    public void Init(Ranking rankingUI, int frameWidth, bool isPvPType = true)
    {
        // After the first Init, both overloads return here, so the owner screen and frame width
        // can't change later.
        if (this.inited == true)
        {
            return;
        }

        this.inited = true;

        this.isPvPType = isPvPType;
        this.frameWidth = frameWidth;
        this.rankingUI = rankingUI;

        Clear();
    }

    /// <summary>
    /// This overload leaves isPvPType at false, but SetSelect never reads it while pvpRewardUI is
    /// set.
    /// </summary>
    public void Init(PvPReward pvpRewardUI, int frameWidth)
    {
        if (this.inited == true)
        {
            return;
        }

        this.inited = true;

        this.pvpRewardUI = pvpRewardUI;
        this.frameWidth = frameWidth;

        Clear();
    }

    public void Clear()
    {
        this.list.Clear();

        Util.DestroyChild(this.grid.gameObject);
    }

    public void AddItem(int index, string title, int value = 0)
    {
        GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "SelectUIItem");
        go.transform.SetParent(this.grid.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        SelectUIItem item = go.GetComponent<SelectUIItem>();
        item.Init(this, index, title, value, this.frameWidth);

        // The first row added after Clear starts out selected.
        if (list.Count == 0)
            item.SetSelect(true);

        this.list.Add(item);
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Each row takes 52 units, plus 20 in total; for example, 4 rows give a frame height of
        // 228.
        this.frame.height = Mathf.RoundToInt(52 * this.list.Count + 20);

        this.grid.Reposition();
    }

    public bool IsInited()
    {
        return this.inited;
    }

    public void SetSelect(SelectUIItem item)
    {
        for (int index = 0; index < this.list.Count; index++)
        {
            if (this.list[index] == item)
            {
                this.list[index].SetSelect(true);
            }
            else
            {
                this.list[index].SetSelect(false);
            }
        }

        // The reward screen takes precedence. Otherwise the ranking screen receives the row's
        // index as an ePvPType in PvP mode, or the row's value in other modes.
        if (this.pvpRewardUI != null)
        {
            this.pvpRewardUI.ShowPvPRewardData((ePvPType)item.GetIndex());
        }
        else
        {
            if (this.isPvPType == true)
            {
                this.rankingUI.ShowRanking((ePvPType)item.GetIndex());
            }
            else
            {
                this.rankingUI.ShowRanking(item.GetValue());
            }
        }
        
        Hide();
    }

    /// <summary>
    /// Only the highlight changes here: the owner is not notified and the list stays open. If no
    /// row has the value, no row is selected. If several rows share it, all of them are selected.
    /// </summary>
    public void SetSelectValue(int value)
    {
        for (int index = 0; index < this.list.Count; index++)
        {
            if (this.list[index].GetValue() == value)
            {
                this.list[index].SetSelect(true);
            }
            else
            {
                this.list[index].SetSelect(false);
            }
        }
    }

    /// <summary>
    /// Returns the first selected row's title, or an empty string when no row is selected.
    /// </summary>
    public string GetSelectedText()
    {
        for (int index = 0; index < this.list.Count; index++)
        {
            if (this.list[index].IsSelected() == true)
            {
                return this.list[index].title.text;
            }
        }

        return string.Empty;
    }

    public void OnClick_Hide()
    {
        SoundManager.PlayButtonClick();

        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
