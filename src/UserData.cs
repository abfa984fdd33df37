using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's whole progress and talks to the game server. It receives both the load and
/// the save replies through OnResult.
/// </summary>
public class UserData : iWWWResult
{
    public UserSaveData userSaveData;
    public UserCharacterData userCharacterData;
    public UserInventoryData userInventoryData;
    public UserRuneInventoryData userRuneInventoryData;
    public UserArtifactData userArtifactData;
    public QuestData questData;
    public DungeonData dungeonData;
    public StoreData storeData;
    public MailData mailData;
    public ArchivementData archivementData;
    public MissionData missionData;
    public eLoadingDataResult initLoadUserDataResult;

    SaveData saveData;

    bool saved;

    /// <summary>
    /// This constructor starts a server load. The data is filled in only when OnResult receives the
    /// LoadUserData reply.
    /// </summary>
    public UserData()
    {
        Init();
        LoadData();
    }

    /// <summary>
    /// Builds the data straight from a save object that is already in hand, without asking the
    /// server. The false flag is passed on to JsonToData, while the server load passes true.
    /// </summary>
    public UserData(Server1.SaveDataClass saveDataClass)
    {
        Init();
        saveData.JsonToData(this, saveDataClass, false);
    }

    /// <summary>
    /// Every part must exist before JsonToData or LoadData runs, since they fill these objects in
    /// place.
    /// </summary>
    void Init()
    {
        userSaveData = new UserSaveData();
        userCharacterData = new UserCharacterData();
        userInventoryData = new UserInventoryData();
        userRuneInventoryData = new UserRuneInventoryData();
        userArtifactData = new UserArtifactData();
        dungeonData = new DungeonData();
        questData = new QuestData();
        storeData = new StoreData();
        mailData = new MailData();
        archivementData = new ArchivementData();
        missionData = new MissionData();
        saveData = new SaveData();
    }
    /// <summary>
    /// Sends the user ids together with client and device details. The reply arrives later in
    /// OnResult, so the data is not ready when this method returns.
    /// </summary>
    public void LoadData()
    {
        Server1.RequestUserDataClass info = new Server1.RequestUserDataClass();
        info.userID = Singleton<DataManager>.Instance.GetUserID();
        info.userGID = Singleton<GPGSManager>.Instance.GetID();
        info.package = Global.PACKAGE;
        info.clientVersion = Global.CLIENT_VERSION;
        info.clientOS = Util.GetOS();
        info.clientOSDetail = SystemInfo.operatingSystem;
        info.deviceModel = SystemInfo.deviceModel.ToString();
        info.deviceType = SystemInfo.deviceType.ToString();
        info.graphicDeviceName = SystemInfo.graphicsDeviceName; // Graphic

        SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.LoadUserData, info.ToJson());
    }

    /// <summary>
    /// The ticket refills run after the other updates on every call. UpdateTicket returns early
    /// when a ticket is full, so calling it each frame adds nothing once the cap is reached.
    /// </summary>
    public void Update()
    {
        userSaveData.Update();

        questData.Update();
        dungeonData.Update();
        mailData.Update();

        userSaveData.UpdateTicket(Server1.eAssetType.DungeonTicket);
        userSaveData.UpdateTicket(Server1.eAssetType.PvPTicket);
    }

    public void SetClearedStageLevel(int stageLevel)
    {
        // Achievements are reported only when the level is exactly one of these values. Skipping
        // past a value, for example going from 9 straight to 11, never reports it.
        switch (stageLevel)
        {
            //GPGS Connect
            case 10:
                Singleton<GPGSManager>.Instance.ReportArchivement(eArchivementType.STAGE_CLEAR_10);
                break;
            case 50:
                Singleton<GPGSManager>.Instance.ReportArchivement(eArchivementType.STAGE_CLEAR_50);
                break;
            case 100:
                Singleton<GPGSManager>.Instance.ReportArchivement(eArchivementType.STAGE_CLEAR_100);
                break;
            case 300:
                Singleton<GPGSManager>.Instance.ReportArchivement(eArchivementType.STAGE_CLEAR_300);
                break;
            case 500:
                Singleton<GPGSManager>.Instance.ReportArchivement(eArchivementType.STAGE_CLEAR_500);
                break;
        }

        userSaveData.currentStageLevel = stageLevel;

        // The StageClear mission completes from stage 30 on, but only while it is the current
        // mission.
        if (stageLevel >= 30 && SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.StageClear)
        {
            SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
            SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
        }

        // maxStageLevel can be reset to 1 by ResetMaxStageLevel. realMaxStageLevel below only ever
        // grows, so leaderboard, achievement counts and events fire once per new highest stage.
        if (stageLevel > (int)userSaveData.maxStageLevel)
        {
            userSaveData.maxStageLevel = stageLevel;
        }

        if (stageLevel > userSaveData.realMaxStageLevel)
        {
            userSaveData.realMaxStageLevel = stageLevel;
            userSaveData.newStageClearCount++;

            archivementData.IncreaseCount(eArchivementID.ClearStage, 1);
            Singleton<GPGSManager>.Instance.ReportScore(eLeaderBoardType.STAGE_CLEAR_RANKING, stageLevel);

            // Sends an event at every tenth new record, such as 10, 20 or 30. The check above 9
            // leaves out 0.
            if (userSaveData.realMaxStageLevel > 9 && (int)userSaveData.realMaxStageLevel % 10 == 0)
            {
                Server1.EventInfoClass info = new Server1.EventInfoClass();
                info.userID = Singleton<DataManager>.Instance.GetUserID();
                info.eventType = Server1.eEventType.StageClear;
                info.eventValue = stageLevel;

                SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.SendEventInfo, info.ToJson());
            }
        }
    }

    /// <summary>
    /// Raises the real maximum if needed, but sets the current and cleared maximum to the given
    /// level even when that is lower.
    /// </summary>
    public void ResetRealMaxStageLevel(int stageLevel)
    {
        if (userSaveData.realMaxStageLevel < stageLevel)
        {
            userSaveData.realMaxStageLevel = stageLevel;
        }
        userSaveData.maxStageLevel = userSaveData.currentStageLevel = stageLevel;
    }

    public void ResetMaxStageLevel()
    {
        userSaveData.maxStageLevel = 1;
    }

    public int GetClearedMaxStageLevel()
    {
        return userSaveData.maxStageLevel;
    }

    public int GetClearedRealMaxStageLevel()
    {
        return userSaveData.realMaxStageLevel;
    }

    public int GetCurrentStageLevel()
    {
        return userSaveData.currentStageLevel;
    }

    /// <summary>
    /// Tickets and honor points are clamped at zero and an upper bound. Other assets are added
    /// without any bound, so a negative amount can take them below zero.
    /// </summary>
    public void UpdateAsset(Server1.eAssetType assetType, long amount)
    {
        switch (assetType)
        {
            case Server1.eAssetType.DungeonTicket:
            case Server1.eAssetType.PvPTicket:
                // Upper bound is seven times the max ticket count. For example, with a max of 5
                // the stored value is clamped to 0..35.
                userSaveData.asset[(int)assetType] = Util.ToLong(Mathf.Clamp(userSaveData.asset[(int)assetType] + amount, 0, userSaveData.GetMaxTicketCount(assetType) * 7));
                break;
            case Server1.eAssetType.HonorPoint:
                userSaveData.asset[(int)assetType] = Util.ToLong(Mathf.Clamp(userSaveData.asset[(int)assetType] + amount, 0, 7000));
                break;
            default:
                userSaveData.asset[(int)assetType] += amount;
                break;
        }
    }

    public long GetAssetAmount(Server1.eAssetType assetType)
    {
        return (long)userSaveData.asset[(int)assetType];
    }

    public int GetExpandedArtifactRowCount()
    {
        return (int)userSaveData.expandedArtifactRow;
    }
    public void IncreaseArtifactRowCount()
    {
        userSaveData.expandedArtifactRow++;
    }

    public int GetExpandedRuneInventoryColCount()
    {
        return (int)userSaveData.expandedRuneInventoryCol;
    }
    public void IncreaseRuneInventoryCol()
    {
        userSaveData.expandedRuneInventoryCol++;
    }

    public int GetExpandedInventoryRowCount()
    {
        return (int)userSaveData.expandedInventoryRow;
    }
    public void IncreaseInventoryRowCount()
    {
        userSaveData.expandedInventoryRow++;
    }

    public List<MailInfo> GetMailList()
    {
        return mailData.GetSortedMailList();
    }

    public void DeleteMail(MailInfo mail)
    {
        mailData.mailList.Remove(mail);
    }

    /// <summary>
    /// Mail expires after the given number of days. The default of 7 gives 7 × 86400 = 604800
    /// seconds.
    /// </summary>
    public void AddMail(MailInfo mail, int day = 7)
    {
        mail.remainTime = Util.GetAddTime(86400 * day);
        mailData.mailList.Add(mail);

        SingletonMono_Destroyable<AlramManager>.Instance.SetShowNew(eAlramType.Mail);
    }

    public string GetNickName()
    {
        return userSaveData.nickName;
    }

    public void SetLastSaveTime()
    {
        userSaveData.lastSaveTime = Util.Now();
    }

    public string GetLastSaveTime()
    {
        return userSaveData.lastSaveTime;
    }

    /// <summary>
    /// Rebirth depends on the cleared maximum, which ResetMaxStageLevel sets back to 1. It is read
    /// through the DataManager singleton, not this instance.
    /// </summary>
    public bool CanRebirth()
    {
        if (Singleton<DataManager>.Instance.userData.GetClearedMaxStageLevel() >= 30)
            return true;

        return false;
    }

    /// <summary>
    /// Uses the current stage, not the maximum. For example, stage 40 gives 120 points.
    /// </summary>
    public int GetAmountRebirthPoint()
    {
        return GetCurrentStageLevel() * 3;
    }

    /// <summary>
    /// On load success the state becomes Done, which SaveData requires before it will send. A
    /// failed load leaves SaveData doing nothing.
    /// </summary>
    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
        if (apiType == eServerAPIType.LoadUserData)
        {
            if (result == eServerResult.Success)
            {
                saveData.JsonToData(this, data, true);
                Debug.Log("Load Data");

                initLoadUserDataResult = eLoadingDataResult.Done;
            }
            else
            {
                initLoadUserDataResult = eLoadingDataResult.Error;
                SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(Server1.eSystemPopupType.ErrorConnectToServer, string.Empty, string.Empty, string.Empty);
            }
        }
        else if (apiType == eServerAPIType.SaveUserData)
        {
            if (result == eServerResult.Success)
            {
                // The new-clear count is zeroed only after the server confirms the save, so a
                // failed save keeps the count.
                userSaveData.newStageClearCount = 0;
                saved = true;
                Debug.Log("Saved Data");
            }
            else
            {
                SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(Server1.eSystemPopupType.RetryConnectToServer, string.Empty, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// Does nothing until the load has finished and the GameManager is set up. saved stays false
    /// until the reply arrives, so IsFinishedSave reports pending saves as false.
    /// </summary>
    public void SaveData()
    {
        if (initLoadUserDataResult != eLoadingDataResult.Done)
        {
            return;
        }

        if (!GameManager.inited)
            return;

        saved = false;

        SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.SaveUserData, saveData.ToJson(this));
    }

    public string GetPortrait()
    {
        return Util.GetPortrait((int)userSaveData.portraitIndex);
    }

    public string GetTotalBattleRecord()
    {
        // Multibyte languages put the win and loss words directly after the numbers, with no
        // space.
        if (DataManager.IsMultibyteLanguage())
        {
            return string.Format("{0}: {1}{2} {3}{4}   {5}: {6}%",
               Locale.Text("총 전적"),
               userSaveData.myPvPInfo.totalBattleWin, Locale.Text("승"),
               userSaveData.myPvPInfo.totalBattleLose, Locale.Text("패"),
               Locale.Text("승률"),
               userSaveData.GetWinRate());
        }

        return string.Format("{0}: {1} {2} {3} {4}   {5}: {6}%",
            Locale.Text("총 전적"),
            userSaveData.myPvPInfo.totalBattleWin, Locale.Text("승"),
            userSaveData.myPvPInfo.totalBattleLose, Locale.Text("패"),
            Locale.Text("승률"),
            userSaveData.GetWinRate());
    }

    public long GetTotalBattlePower()
    {
        long totalBattlePower = 0;
        List<UserCharacterInfo> list = userCharacterData.GetAllocatedCharacterList(eFormationType.All);
        for (int i = 0; i < list.Count; i++)
        {
            UserCharacterInfo userCharacterInfo = list[i];
            totalBattlePower += userCharacterInfo.GetTotalBattlePower();
        }

        return totalBattlePower;
    }

    public string GetBadgeIcon()
    {
        return Util.GetRankIcon(userSaveData.badgeLevel);
    }

    public string GetBadgeName()
    {
        return Util.GetRankName(userSaveData.badgeLevel);
    }

    public bool IsSettingNickname()
    {
        return userSaveData.settingNickname;
    }

    /// <summary>
    /// Cost rises with each expansion already bought: 300, 500, 1000, 2000, then 3000 for every
    /// later one.
    /// </summary>
    public int GetAmountForExpandRuneSlot()
    {
        if (userSaveData.expandedRuneInventoryCol == 0)
        {
            return 300;
        }
        else if (userSaveData.expandedRuneInventoryCol == 1)
        {
            return 500;
        }
        else if (userSaveData.expandedRuneInventoryCol == 2)
        {
            return 1000;
        }
        else if (userSaveData.expandedRuneInventoryCol == 3)
        {
            return 2000;
        }
        else
        {
            return 3000;
        }
    }

    /// <summary>
    /// Costs are 100, 200, 500, 1000, 1500 and 2000, then 3000 from the sixth expansion on.
    /// </summary>
    public int GetAmountForExpandInventorySlot()
    {
        if (userSaveData.expandedInventoryRow == 0)
        {
            return 100;
        }
        else if (userSaveData.expandedInventoryRow == 1)
        {
            return 200;
        }
        else if (userSaveData.expandedInventoryRow == 2)
        {
            return 500;
        }
        else if (userSaveData.expandedInventoryRow == 3)
        {
            return 1000;
        }
        else if (userSaveData.expandedInventoryRow == 4)
        {
            return 1500;
        }
        else if (userSaveData.expandedInventoryRow == 5)
        {
            return 2000;
        }
        else
        {
            return 3000;
        }
    }

    public int GetAmountForExpandArtifactSlot()
    {
        if (userSaveData.expandedArtifactRow == 0)
        {
            return 100;
        }
        else if (userSaveData.expandedArtifactRow == 1)
        {
            return 200;
        }
        else if (userSaveData.expandedArtifactRow == 2)
        {
            return 500;
        }
        else if (userSaveData.expandedArtifactRow == 3)
        {
            return 1000;
        }
        else if (userSaveData.expandedArtifactRow == 4)
        {
            return 1500;
        }
        else if (userSaveData.expandedArtifactRow == 5)
        {
            return 2000;
        }
        else
        {
            return 3000;
        }
    }
    public bool IsFinishedSave()
    {
        return saved;
    }

    /// <summary>
    /// The rate is based on the real maximum, so it does not recover after a reset: 0.25 below
    /// stage 100, then 0.05.
    /// </summary>
    public float GetItemDropRate()
    {
        if (GetClearedRealMaxStageLevel() < 100)
            return 0.25f;

        return 0.05f;
    }

    public float GetMaterialDropRate()
    {
        int clearedLevel = GetCurrentStageLevel();
        // Rises by 0.002 per stage and stays within 0.4..0.6. For example, stage 50 gives 0.5, and
        // stage 100 or more gives 0.6.
        return Mathf.Clamp(0.4f + (float)clearedLevel / 500, 0.4f, 0.6f);
    }

    public float GetItemDropQualityRate(Server1.eItemQuality quality)
    {
        int clearedLevel = GetCurrentStageLevel();

        switch (quality)
        {
            case Server1.eItemQuality.B:
                // Uses the current stage. For stage 64, log2 is 6, so the rate is 0.06 − 0.03 =
                // 0.03. A stage of 0 gives a log of negative infinity, which the clamp turns into
                // 0.
                return Mathf.Clamp(Mathf.Log(clearedLevel, 2) * 0.01f - 0.03f, 0, 0.3f);
            case Server1.eItemQuality.A:
                return Mathf.Clamp(Mathf.Log(clearedLevel, 2) * 0.01f * 0.01f, 0, 0.1f);
            case Server1.eItemQuality.S:
                return Mathf.Clamp(Mathf.Log(clearedLevel, 2) * 0.001f * 0.01f, 0, 0.01f);
        }

        // Qualities with no case here get a rate of 1.
        return 1f;
    }

    public float GetItemDropQualityPercentage(Server1.eItemQuality quality)
    {
        return GetItemDropQualityRate(quality) * 100;
    }
}
