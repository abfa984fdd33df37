/*
 * Extends the server's save-data record with timers and PvP bookkeeping. Speed boosts, the daily
 * jewel package and ticket refills each keep a time string, where an empty string means no timer.
 * Elapsed or remaining seconds come from Util.GetDiffSec against Util.Now. Tickets refill one per
 * 600 seconds: UpdateTicket turns elapsed time into whole tickets and moves the creation time
 * forward by the time granted, keeping the leftover. PvP stats are read and written by ePvPType
 * index, and UpdateMyPvPInfo replaces them when the server replies.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UserSaveData : Server1.UserSaveDataClass, iWWWResult
{
    public UserSaveData()
    {
    }

    /// <summary>
    /// Runs the expiry check only on every 20th frame.
    /// </summary>
    public void Update()
    {
        if (Time.frameCount % 20 != 0)
            return;

        UpdateSpeedTime();
    }

    /// <summary>
    /// Clears the finish time once it has passed, which ends the boost.
    /// </summary>
    void UpdateSpeedTime()
    {
        if (finishSpeedTime == string.Empty)
            return;

        if (GetRemainSecForSpeed() < 0)
        {
            finishSpeedTime = string.Empty;
        }
    }

    /// <summary>
    /// Returns the win percentage rounded to a whole number, or 0 when there are no battles or no
    /// wins; 3 wins and 1 loss gives 75.
    /// </summary>
    public int GetWinRate()
    {
        if (myPvPInfo.totalBattleLose + myPvPInfo.totalBattleWin == 0)
            return 0;

        if (myPvPInfo.totalBattleWin == 0)
            return 0;

        return Mathf.RoundToInt((float)myPvPInfo.totalBattleWin / (float)(myPvPInfo.totalBattleLose + myPvPInfo.totalBattleWin) * 100);
    }

    public Server1.eRankGrade GetRankGrade(Server1.ePvPType pvpType)
    {
        return myPvPInfo.grade[(int)pvpType];
    }

    public int GetRanking(Server1.ePvPType pvpType)
    {
        return myPvPInfo.ranking[(int)pvpType];
    }

    public int GetRating(Server1.ePvPType pvpType)
    {
        return myPvPInfo.rating[(int)pvpType];
    }

    public void SetRankGrade(Server1.ePvPType pvpType, Server1.eRankGrade grade)
    {
        myPvPInfo.grade[(int)pvpType] = grade;
    }

    public void SetRanking(Server1.ePvPType pvpType, int ranking)
    {
        myPvPInfo.ranking[(int)pvpType] = ranking;
    }

    public void SetRating(Server1.ePvPType pvpType, int rating)
    {
        myPvPInfo.rating[(int)pvpType] = rating;
    }

    /// <summary>
    /// Starts from now when no boost is stored, otherwise extends the stored finish time, so
    /// repeated additions stack.
    /// </summary>
    public void AddSpeedTime(int sec)
    {
        if (finishSpeedTime == string.Empty)
            finishSpeedTime = Util.GetAddTime(sec);
        else
            finishSpeedTime = Util.GetAddTime(finishSpeedTime, sec);
    }

    /// <summary>
    /// Also clears an expired finish time as a side effect.
    /// </summary>
    public bool IsRemainSpeedTime()
    {
        if (finishSpeedTime == string.Empty)
            return false;

        if (GetRemainSecForSpeed() < 0)
        {
            finishSpeedTime = string.Empty;
            return false;
        }

        return true;
    }

    long GetRemainSecForSpeed()
    {
        return Util.GetDiffSec(finishSpeedTime, Util.Now());
    }

    /// <summary>
    /// Shows whole minutes while at least one minute remains, otherwise seconds.
    /// </summary>
    public string GetRemainTimeForSpeed()
    {
        var remainTime = Util.GetRemainTimeMinInfo(GetRemainSecForSpeed());

        if (remainTime.min > 0)
            return string.Format("{0}{1}", remainTime.min, Locale.Text("분"));

        return string.Format("{0}{1}", remainTime.sec, Locale.Text("초"));
    }

    /// <summary>
    /// Only checks that a finish time is stored, not whether it has passed.
    /// </summary>
    public bool IsSubscriptionDailyJewel()
    {
        if (dailyJewelPackageFinishTime == string.Empty)
            return false;

        return true;
    }

    long GetRemainSecForDailyJewel()
    {
        return Util.GetDiffSec(dailyJewelPackageFinishTime, Util.Now());
    }

    /// <summary>
    /// Shows 1 day when less than a full day remains, so the label never reads 0.
    /// </summary>
    public string GetRemainTimeForDailyJewel()
    {
        var remainTime = Util.GetRemainTimeInfo(GetRemainSecForDailyJewel());

        if (remainTime.day == 0)
            return string.Format("1{0}", Locale.Text("일"));

        return string.Format("{0}{1}", remainTime.day, Locale.Text("일"));
    }

    /// <summary>
    /// The fraction of a day still to wait until Util.NowOnTime(1); 43200 seconds left gives 0.5.
    /// </summary>
    public float GetRemainProgressForGetDailyJewel()
    {
        return Mathf.Clamp(GetRemainSecForGetDailyJewel() / (float)86400, 0, 1);
    }

    long GetRemainSecForGetDailyJewel()
    {
        return Util.Clamp(Util.GetDiffSec(Util.NowOnTime(1), Util.Now()), 0, long.MaxValue);
    }

    /// <summary>
    /// Picks the largest non-zero unit: hours, then minutes, then seconds.
    /// </summary>
    public string GetRemainTimeForGetDailyJewel()
    {
        var remainTime = Util.GetRemainTimeInfo(GetRemainSecForGetDailyJewel());

        if (remainTime.hour > 0)
            return string.Format("{0}h", remainTime.hour);

        if (remainTime.min > 0)
            return string.Format("{0}m", remainTime.min);

        return string.Format("{0}s", remainTime.sec);
    }

    public void UpdateMyPvPInfo()
    {
        SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.GetMyPvPInfo);
    }

    /// <summary>
    /// A failed reply leaves the previous PvP info in place.
    /// </summary>
    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
        if (apiType == eServerAPIType.GetMyPvPInfo)
        {
            if (result == eServerResult.Success)
            {
                Server1.MyPvPInfoClass info = (Server1.MyPvPInfoClass)data;
                myPvPInfo = info;
            }
        }
    }

    /// <summary>
    /// For example, 1450 seconds since the creation time gives 2 tickets and 250 seconds left over.
    /// The creation time becomes now minus 250, so the next ticket comes 350 seconds later. When
    /// tickets are full, nothing changes.
    /// </summary>
    public void UpdateTicket(Server1.eAssetType asset)
    {
        if (IsTicketFull(asset))
            return;

        long diffSec = Util.GetDiffSec(Util.Now(), GetTicketCreateTime(asset));

        int fillCount = (int)diffSec / (10 * 60);
        long remainSec = diffSec - (fillCount * (10 * 60));

        if (fillCount > 0)
        {
            Singleton<DataManager>.Instance.UpdateAsset(asset, fillCount);
        }

        if (asset == Server1.eAssetType.PvPTicket)
            pvpTicketCrateTime = Util.GetAddTime(-remainSec);
        else
            dungeonTicketCrateTime = Util.GetAddTime(-remainSec);
    }

    public int GetMaxTicketCount(Server1.eAssetType asset)
    {
        if (asset == Server1.eAssetType.PvPTicket)
            return (int)maxPvPTicketCount;

        return (int)maxDungeonTicketCount;
    }

    public bool IsTicketFull(Server1.eAssetType asset)
    {
        if (asset == Server1.eAssetType.PvPTicket)
            return Singleton<DataManager>.Instance.GetAssetAmount(asset) >= (int)maxPvPTicketCount;

        return Singleton<DataManager>.Instance.GetAssetAmount(asset) >= (int)maxDungeonTicketCount;
    }

    /// <summary>
    /// Starts the timer at now when no creation time is stored.
    /// </summary>
    string GetTicketCreateTime(Server1.eAssetType asset)
    {
        if (asset == Server1.eAssetType.PvPTicket)
        {
            if (pvpTicketCrateTime == string.Empty)
                pvpTicketCrateTime = Util.Now();

            return pvpTicketCrateTime;
        }

        if (dungeonTicketCrateTime == string.Empty)
            dungeonTicketCrateTime = Util.Now();

        return dungeonTicketCrateTime;
    }

    void ResetTicketCreateTime(Server1.eAssetType asset)
    {
        if (asset == Server1.eAssetType.PvPTicket)
            pvpTicketCrateTime = string.Empty;
        else
            dungeonTicketCrateTime = string.Empty;
    }

    /// <summary>
    /// Returns the fraction of the current 600-second interval that has elapsed, so 300 seconds
    /// gives 0.5; a full stack reports 1.
    /// </summary>
    public float GetProgressToCreateTicket(Server1.eAssetType asset)
    {
        if (IsTicketFull(asset))
            return 1;

        return Mathf.Clamp(Util.GetDiffSec(Util.Now(), GetTicketCreateTime(asset)) / (float)(10 * 60), 0, 1);
    }

    /// <summary>
    /// When full, clears the creation time so the next call to GetTicketCreateTime starts a fresh
    /// interval from that moment. A negative remainder, seen before UpdateTicket grants the ticket,
    /// shows 0s.
    /// </summary>
    public string GetRemainTimeToCreateTicket(Server1.eAssetType asset)
    {
        if (IsTicketFull(asset))
        {
            ResetTicketCreateTime(asset);
            return "Max";
        }

        long remain = (10 * 60) - Util.GetDiffSec(Util.Now(), GetTicketCreateTime(asset));

        if (remain < 0)
            return "0s";

        var remainTime = Util.GetRemainTimeMinInfo(remain);

        if (remainTime.min > 0)
            return string.Format("{0}m", remainTime.min);

        return string.Format("{0}s", remainTime.sec);
    }
}
