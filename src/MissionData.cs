/*
 * Keeps the fixed list of missions, reports which one the player should see next, and saves or
 * restores each mission's completed and reward flags as JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using Server1;

public class MissionData
{
    public List<MissionInfo> missionList = new List<MissionInfo>();

    public MissionData()
    {
        // Creates one mission for each eMissionID value from 0 to 22, so list position equals the
        // enum value and save data is matched by that position.
        for (int i = 0; i < 23; i++)
        {
            missionList.Add(new MissionInfo((eMissionID)i));
        }
    }

    public MissionInfo GetCurrentMission()
    {
        // Returns the first mission that is unfinished, or finished but still unrewarded; null
        // means every mission is completed and rewarded.
        for (int i = 0; i < missionList.Count; i++)
        {
            MissionInfo info = missionList[i];

            if(info.completed == false)
            {
                return info;
            }
            else
            {
                if(info.getReward == false)
                {
                    return info;
                }
            }
        }

        return null;
    }

    public string ToJson()
    {
        return JsonWriter.Serialize(missionList);
    }

    public void SetData(string data)
    {
        if (data == string.Empty)
        {
            return;
        }

        // Restores flags by index, so the saved array may hold at most 23 entries; more throw,
        // fewer leave later missions at their current values.
        MissionInfoClass[] tInfo = JsonReader.Deserialize<MissionInfoClass[]>(data);
        for (int i = 0; i < tInfo.Length; i++)
        {
            missionList[i].completed = tInfo[i].completed;
            missionList[i].getReward = tInfo[i].getReward;
        }
    }
}
