/*
 * Holds PvP season counts and end dates fetched from the server and formats the time left in a
 * season. The constructor starts the request, WWWManager answers through OnResult, and an ended
 * season triggers a fresh request from GetRemainTime. The inherited seasonCount and
 * seasonFinishDate arrays keep their previous contents until a successful reply replaces them.
 */
using JsonFx.Json;
using Server1;
using UnityEngine;

public class PvPInfo : PvPInfoClass, iWWWResult
{
    /// <summary>
    /// True while a GetPvPInfo request is pending; it blocks duplicate requests and is cleared by
    /// OnResult whether the call succeeded or failed.
    /// </summary>
    bool request = false;

    public PvPInfo()
    {
        UpdatePvPInfo();
    }

    public void UpdatePvPInfo()
    {
        if (request == true)
        {
            return;
        }

        request = true;
        SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.GetPvPInfo);
    }

    public int GetCurrentSeasonCount(ePvPType pvpType)
    {
        // Normal has no seasons; other types index the server arrays from position 0, so
        // Normal must be the enum's first value.
        if (pvpType == ePvPType.Normal)
        {
            return 0;
        }
        else
        {
            return seasonCount[(int)pvpType - 1];
        }
    }

    /// <summary>
    /// Unlike GetCurrentSeasonCount this has no Normal case, so for Normal it indexes position
    /// -1 and throws.
    /// </summary>
    public string GetCurrentSeasonFinishDate(ePvPType pvpType)
    {
        return seasonFinishDate[(int)pvpType - 1];
    }

    public string GetRemainTime(ePvPType pvpType)
    {
        // Goes through GetCurrentSeasonFinishDate's indexing, so Normal is not a valid type here
        // either.
        long remainSec = Util.GetDiffSec(GetCurrentSeasonFinishDate(pvpType), Util.Now());
        if (remainSec < 0)
        {
            // An ended season asks the server for new dates; repeated calls while that request is
            // pending send nothing more, because of the request flag.
            UpdatePvPInfo();
            return Locale.Text("종료");
        }

        RemainTimeInfo info = Util.GetRemainTimeInfo(remainSec);

        // Same layout as the mail countdown, e.g. 1 day and 1 hour shows "1d 1h", and 1 day 0
        // hours shows "1d".
        if (info.day > 0)
        {
            if (info.hour > 0)
            {
                return string.Format("{0}d {1}h", info.day, info.hour);
            }
            else
            {
                return string.Format("{0}d", info.day);
            }
        }
        else
        {
            if (info.hour > 0)
            {
                if (info.min > 0)
                {
                    return string.Format("{0}h {1}m", info.hour, info.min);
                }
                else
                {
                    return string.Format("{0}h", info.hour);
                }
            }
            else
            {
                if (info.min > 0)
                {
                    return string.Format("{0}m", info.min);
                }
                else
                {
                    return string.Format("{0}s", info.sec);
                }
            }
        }
    }

    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
        if (apiType == eServerAPIType.GetPvPInfo)
        {
            if (result == eServerResult.Success)
            {
                PvPInfoClass info = (PvPInfoClass)data;
                seasonCount = info.seasonCount;
                seasonFinishDate = info.seasonFinishDate;
            }
            else
            {
                // A failed call shows the retry popup and keeps the old season data.
                SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(eSystemPopupType.RetryConnectToServer, string.Empty, string.Empty, string.Empty);
            }

            request = false;
        }
    }
}
