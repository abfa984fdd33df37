using UnityEngine;

/// <summary>
/// Beginner missions. The current mission is the first in eMissionID order not completed or not
/// rewarded; the mission list shows it, the arrow points at the menu where it is done, and the
/// guide dialog explains the first ones.
/// </summary>
public class MissionManager : SingletonMono_Destroyable<MissionManager>
{
    public Mission mission;

    // Mission whose guide was last shown; -1 until the list is first shown.
    private int guideMissionID = -1;

    MissionInfo GetCurrentMission()
    {
        return Singleton<DataManager>.Instance.userData.missionData.GetCurrentMission();
    }

    /// <summary>
    /// Once every mission is done and rewarded, MissionAllClear stays current.
    /// </summary>
    public eMissionID GetCurrentMissionID()
    {
        MissionInfo info = GetCurrentMission();
        return info != null ? info.GetMissionID() : eMissionID.MissionAllClear;
    }

    public void Init()
    {
        mission.gameObject.SetActive(true);
        mission.Show();
        UpdateInfo();
    }

    public void Hide()
    {
        mission.gameObject.SetActive(false);
        SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
    }

    /// <summary>
    /// With update false the caller refreshes the mission list itself (MissionItem after a reward).
    /// </summary>
    public void SetCompleteCurrentMission(bool update = true)
    {
        MissionInfo info = GetCurrentMission();
        if (info == null)
            return;

        info.completed = true;

        if (update)
        {
            UpdateInfo();
            ShowGuide(info.GetMissionID(), true);
        }
    }

    /// <summary>
    /// Refreshes the rows; a mission that is not yet done gets its guide once and the arrow on its
    /// menu button (the menu's own ShowQuestArrow then points further).
    /// </summary>
    public void UpdateInfo()
    {
        mission.UpdateMissionList();

        MissionInfo info = GetCurrentMission();
        if (!mission.gameObject.activeSelf || info == null || info.completed)
            return;

        eMissionID missionID = info.GetMissionID();
        if ((int)missionID != guideMissionID && GameManager.inited)
        {
            guideMissionID = (int)missionID;
            ShowGuide(missionID, false);
        }

        eMainManu menu = GetMenu(missionID);
        if (menu != eMainManu.Max)
            SingletonMono_Destroyable<MainMenu>.Instance.ShowArrow(menu);
    }

    void ShowGuide(eMissionID missionID, bool completed)
    {
        switch (missionID)
        {
            case eMissionID.QuestOpen:
                SingletonMono_Destroyable<GuideManager>.Instance.Show(completed ? eGuideStep.QuestOpenComplete1 : eGuideStep.Welcome1);
                break;
            case eMissionID.SetQuestAuto:
                SingletonMono_Destroyable<GuideManager>.Instance.Show(completed ? eGuideStep.AutoQuestComplete1 : eGuideStep.AutoQuest1);
                break;
            case eMissionID.HeroLevelUp:
                SingletonMono_Destroyable<GuideManager>.Instance.Show(completed ? eGuideStep.HeroLevelUpComplete1 : eGuideStep.HeroLevelUp1);
                break;
            case eMissionID.StageClear:
                if (!completed)
                    SingletonMono_Destroyable<GuideManager>.Instance.Show(eGuideStep.StageClear1);
                break;
        }
    }

    static eMainManu GetMenu(eMissionID missionID)
    {
        switch (missionID)
        {
            case eMissionID.QuestOpen: case eMissionID.SetQuestAuto: case eMissionID.ReQuestOpen: case eMissionID.ReSetQuestAuto:
                return eMainManu.Quest;
            case eMissionID.AutoEquipItem: case eMissionID.RuneEquip: case eMissionID.ItemExtract: case eMissionID.ItemReinforce:
                return eMainManu.Inventory;
            case eMissionID.ArtifactPurchase: case eMissionID.ArtifactAllocate:
                return eMainManu.Artifact;
            case eMissionID.DungeonClear: case eMissionID.BeginnerPvP:
                return eMainManu.PvP;
            case eMissionID.FreeGameSpeedUse:
                return eMainManu.Store;
            case eMissionID.StageClear: case eMissionID.MissionAllClear:
                return eMainManu.Max;
            default:
                return eMainManu.Hero;
        }
    }
}
