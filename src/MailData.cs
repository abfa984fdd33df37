/*
 * Holds the player's mail list, fills it from server JSON, drops expired mails periodically and
 * hands out a copy sorted by expiry.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using Server1;
using System;

public class MailData
{
    public List<MailInfo> mailList = new List<MailInfo>();

    public MailData()
    {
    }

    public void Update()
    {
        UpdateMailList();
    }

    public string ToJson()
    {
        return JsonWriter.Serialize(mailList);
    }

    /// <summary>
    /// Appends rather than replaces, so the same data given twice lists each mail twice; an empty
    /// string leaves the list unchanged.
    /// </summary>
    public void SetData(string data)
    {
        if (data == string.Empty)
        {
            return;
        }

        MailInfoClass[] mailArray = JsonReader.Deserialize<MailInfoClass[]>(data);
        for (int i = 0; i < mailArray.Length; i++)
        {
            mailList.Add(new MailInfo
            {
                title = mailArray[i].title,
                assetList = mailArray[i].assetList,
                remainTime = mailArray[i].remainTime
            });
        }

        // 새로 추가된게 하나라도 있으면 알람을 띄운다.
        if (mailArray.Length > 0)
        {
            SingletonMono_Destroyable<AlramManager>.Instance.SetShowNew(eAlramType.Mail);
        }
    }

    private void UpdateMailList()
    {
        // Expiry is checked only on frames whose count is a multiple of 300, e.g. frames 300, 600
        // and 900, so a mail can stay listed briefly past its time.
        if (Time.frameCount % 300 != 0)
        {
            return;
        }

        // Iterating from the end keeps the remaining indices valid while items are removed.
        for (int i = mailList.Count - 1; i >= 0; i--)
        {
            MailInfo info = mailList[i];

            long remainSec = Util.GetDiffSec(info.remainTime, Util.Now());
            if (remainSec <= 0)
            {
                mailList.Remove(info);
            }

        }        
    }

    public List<MailInfo> GetSortedMailList()
    {
        List<MailInfo> sortedList = new List<MailInfo>();
        sortedList.AddRange(mailList.ToArray());

        sortedList.Sort(delegate(MailInfo a, MailInfo b)
        {
            DateTime firstTime = a.remainTime.ToDateTime();
            DateTime secondTime = b.remainTime.ToDateTime();
            // Comparing b against a sorts descending, so the mail expiring latest comes first; the
            // copy leaves mailList order untouched.
            return secondTime.CompareTo(firstTime);
        });

        return sortedList;
    }
}
