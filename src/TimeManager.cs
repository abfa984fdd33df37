/*
 * Estimates server time by sending GetServerTime five times in a row, each reply triggering the
 * next request. It keeps the reply whose difference from the client clock is smallest. Now then
 * adds the in-game seconds elapsed since the last reply. The result field tells callers whether
 * the estimate is Loading, Done or Error.
 */
using System;
using UnityEngine;

public class TimeManager : SingletonMono<TimeManager>, iWWWResult
{
    public eLoadingDataResult result;
    public DateTime serverTime;
    private double delay;
    private int pingCount;
    private const int MAX_PING_COUNT = 5;
    private float timeSinceLevelLoad;
    private bool needToResume;

    public void DoPing(bool needToResume = false)
    {
        this.needToResume = needToResume;
        // Equals long.MaxValue as a double, so the first reply's difference is always smaller and
        // replaces it.
        this.delay = 9.2233720368547758E+18;
        this.result = eLoadingDataResult.Loading;
        this.pingCount = 0;
        SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.GetServerTime, new object[0]);
    }

    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
        if (apiType == eServerAPIType.GetServerTime)
        {
            if (result == eServerResult.Success)
            {
                string text = (string)data;
                TimeSpan timeSpan = DateTime.Parse(text) - DateTime.Parse(Util.NowClient());
                double num = timeSpan.TotalSeconds;
                // The absolute difference in seconds is compared, so a reply 3 s ahead beats one 5
                // s behind.
                if (num < 0.0)
                {
                    num = -num;
                }
                if (num < this.delay)
                {
                    this.serverTime = DateTime.Parse(text);
                    this.delay = num;
                }
                this.pingCount++;
                if (this.pingCount < 5)
                {
                    SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.GetServerTime, new object[0]);
                    return;
                }
                // Records the level-relative time of the fifth reply; Now measures elapsed time
                // from this point.
                this.timeSinceLevelLoad = Time.timeSinceLevelLoad;
                this.result = eLoadingDataResult.Done;
                return;
            }
            else
            {
                // A single failure ends the sequence and shows the connection-error popup.
                this.result = eLoadingDataResult.Error;
                SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(Server1.eSystemPopupType.ErrorConnectToServer, string.Empty, string.Empty, string.Empty);
            }
        }
    }

    public string Now()
    {
        return this.serverTime.AddSeconds((double)(Time.timeSinceLevelLoad - this.timeSinceLevelLoad)).ToString("yyyy-MM-dd HH:mm:ss");
    }
}
