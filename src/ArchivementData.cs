/*
 * Keeps one ArchivementInfo for each ID from 0 through 9 cast to eArchivementID, writes that list
 * to JSON, and restores saved level and count into it. Count increases go to the first entry with
 * a matching ID; an ID with no match changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using Server1;

public class ArchivementData
{
	public List<ArchivementInfo> list = new List<ArchivementInfo>();
	
	public ArchivementData()
	{
		for(int i=0; i<10; ++i)
		{
			list.Add(new ArchivementInfo((eArchivementID)i));
		}
	}
	
	public string ToJson()
    {
        string info = JsonWriter.Serialize(list);
        return info;
    }
    
    public void SetData(string data)
    {
        if(data == string.Empty) return;
        
		// Saved entries are copied by array position, so the saved order must match the order the
		// constructor built.
		var list = JsonReader.Deserialize<ArchivementInfo[]>(data);
		for(int i=0; i<list.Length; ++i)
		{
			this.list[i].level = list[i].level;
			this.list[i].accumulateCount = list[i].accumulateCount;
			this.list[i].CheckCanReward();
		}
    }
    
    public void IncreaseCount(eArchivementID archivement, int increseCount = 1)
    {
    	for(int i=0; i<list.Count; ++i)
		{
			if(list[i].GetArchivementID() == archivement)
			{
				list[i].IncreaseCount(increseCount);
				return;
			}
		}
    }
}
