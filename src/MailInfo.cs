/*
 * Adds a short countdown string to a server mail record, computed from remainTime and the current
 * time.
 */
using JsonFx.Json;
using UnityEngine;

public class MailInfo : Server1.MailInfoClass
{
    public MailInfo()
    {
    }

    public string GetRemainTime()
    {
        long remainSec = Util.GetDiffSec(remainTime, Util.Now());
        // An expired mail shows "-"; exactly zero seconds still goes on to the formatting below.
        if (remainSec < 0)
        {
            return "-";
        }

        RemainTimeInfo info = Util.GetRemainTimeInfo(remainSec);

        // With days present only days and hours show, e.g. 1 day 0 hours 30 minutes gives "1d";
        // with hours, only hours and minutes; seconds appear only when days, hours and minutes are
        // all zero.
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
}
