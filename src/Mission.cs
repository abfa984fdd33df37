/*
 * Beginner mission list. The first Show clears the grid and schedules AddItem, and later Shows
 * only refresh the existing rows through UpdateItem. AddItem takes a pooled MissionItem for each
 * mission that is not both completed and rewarded. It keeps the rows in missionList and their pool
 * entries in poolingList, and records the last mission whose reward can be claimed. ResetView lays
 * out the grid and puts the scroll back at its start. SetCurrentMissionCanReward enables the
 * reward button on the row for MissionManager's current mission.
 */
using System.Collections.Generic;
using UnityEngine;
using Server1;

public class Mission : MonoBehaviour
{
    public UIPanel panel;
    public UIGrid grid;
    public UILabel title;
    private SpringPanel springPanel;

    private List<PoolingObjectInfo> poolingList = new List<PoolingObjectInfo>();
    private List<MissionItem>       missionList = new List<MissionItem>();

    /// <summary>
    /// Set in Show at the moment AddItem is scheduled, so a second Show within that 0.1 seconds
    /// takes the UpdateItem path while missionList is still empty.
    /// </summary>
    private bool inited;

    public void Show()
    {
        panel.depth = GetComponent<UIPanel>().depth + 1;
        
        Util.SetTitleFont(title);
        title.text = Locale.Text("초보자 미션");

        // 제일 처음 한번만 초기화해준다.
        if(!inited)
        {
            // 강제로 비워줌
            Util.DestroyChild(grid.gameObject);
            Invoke("AddItem", 0.1f);
            inited = true;
        }else
        {
            UpdateItem();
        }
    }
    
    // 미션 목록 만들기
    private void AddItem()
    {
        missionList.Clear();

        List<MissionInfo> missions = Singleton<DataManager>.Instance.userData.missionData.missionList;
        
        int focusIndex = -1;
        
        for(int i=0; i<missions.Count; i++)
        {
            MissionInfo mission = missions[i];
            // 완료되었고 보상을 받았다면 보여줄 필요 없음
            if(mission.completed && mission.getReward)
            {
                continue;
            }
            
            PoolingObjectInfo poInfo    = SingletonMono<PoolingManager>.Instance.GetPoolingObject(eGamePrefabType.UI, "MissionItem");
            poInfo.SetParent(grid.transform);
            MissionItem missionItem     = poInfo.go.GetComponent<MissionItem>();
            
            missionItem.Init(this, mission);
            
            this.missionList.Add(missionItem);
            poolingList.Add(poInfo);
            
            if(missionItem.CanGetReward())
            {
                // i indexes the mission data, skipped missions included, so it can differ from the
                // row's position in missionList.
                focusIndex = i;
            }
        }
        
        ResetView(focusIndex);
    }
    
    // 상태만 업데이트
    private void UpdateItem()
    {
        int focusIndex = -1;
        for(int i=0; i<missionList.Count; i++)
        {
            MissionItem missionItem = missionList[i];
            missionItem.UpdateInfo();        
        }
        
        ResetView(focusIndex);
    }
    
    // 보상 버튼으로 강제 지정
    public void SetCurrentMissionCanReward()
    {
        eMissionID currentMissionID = MissionManager.Instance.GetCurrentMissionID();
        
        for(int i=0; i<missionList.Count; i++)
        {
            MissionItem missionItem = missionList[i];
            if(missionItem.GetMissionInfo().GetMissionID() == currentMissionID)
            {
                // Enables only the first matching row's button, then stops searching.
                missionItem.buttonGet.isEnabled = true;
                break;
            }
        }
    }
    
    private void ResetView(int focusIndex = -1)
    {
        grid.Reposition();
        
        // 패널 스크롤 초기화
        Vector3 vPos = new Vector3(0, -261.4f, 0);
        Vector2 clip = new Vector2(0f, -126.9f);
        panel.transform.localPosition = vPos;
        panel.clipOffset = clip;
    
        if (springPanel == null)
        {
            springPanel = this.panel.transform.GetComponent<SpringPanel>();
        }
        
        if (springPanel != null)
        {
            springPanel.StopAllCoroutines();
            springPanel.target = panel.transform.localPosition;
        }
    }
    
    /// <summary>
    /// Refreshes every row like UpdateItem does, but leaves the scroll position alone.
    /// </summary>
    public void UpdateMissionList()
    {
        for(int i=0; i<missionList.Count; i++)
        {
            MissionItem missionItem = missionList[i];
            
            missionItem.UpdateInfo();
        }
    }
}
