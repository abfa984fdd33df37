/*
 * Builds the dungeon list from the user's dungeon data, one DungeonItem per entry, then resets the
 * scroll view. Rows are created 0.1 s after Init through a name-based Invoke. It can also point
 * the mission guide arrow at the first dungeon.
 */
using System.Collections.Generic;
using UnityEngine;
using Server1;

public class DungeonMenu : MonoBehaviour
{
    public UIPanel panel;
    public UIGrid grid;

    private SpringPanel springPanel;
    List<DungeonItem> dungeonList = new List<DungeonItem>();

    public void Init()
    {
        Util.DestroyChild(grid.gameObject, true);

        Invoke("AddDungeonList", 0.1f);
    }

    private void AddDungeonList()
    {
        // The old rows are dropped from the list here, after the delay, not in Init.
        dungeonList.Clear();

        List<DungeonInfo> dungeonInfoList = Singleton<DataManager>.Instance.userData.dungeonData.GetDungeonList();

        for (int i = 0; i < dungeonInfoList.Count; ++i)
        {
            GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "DungeonItem");
            go.transform.SetParent(grid.transform);
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            go.transform.localPosition = Vector3.zero;

            DungeonItem item = go.GetComponent<DungeonItem>();
            item.Init(dungeonInfoList[i]);

            dungeonList.Add(item);
        }

        grid.Reposition();

        ResetView();
    }

    private void ResetView()
    {
        grid.Reposition();

        // Returns the scroll view to its fixed start and stops any running spring.
        panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        panel.clipOffset = new Vector2(0.0f, -200.7f);
        Util.SetPanelSize(panel);

        if (springPanel == null)
        {
            springPanel = panel.transform.GetComponent<SpringPanel>();
        }

        if (springPanel != null)
        {
            springPanel.StopAllCoroutines();
            springPanel.target = panel.transform.localPosition;
        }
    }

    public void ShowQuestArrow()
    {
        // Needs the delayed build to have produced at least one row, since it reads the first
        // entry's enter frame.
        if (gameObject.activeInHierarchy == true &&
            MissionManager.Instance.GetCurrentMissionID() == eMissionID.DungeonClear)
        {
            SelectArrow.Instance.DoShow(dungeonList[0].enterFrame, 300);
        }
    }
}
