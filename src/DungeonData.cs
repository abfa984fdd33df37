/*
 * Holds the three dungeons, Swamp, DragonLair and Hell, in that order, forwards Update to each,
 * and saves or restores them as JSON. Only maxClearLevel is restored, copied by list position,
 * because DungeonInfo excludes dungeonType from JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using Server1;

public class DungeonData
{
	public List<DungeonInfo> dungeonList = new List<DungeonInfo>();
	
	public DungeonData()
	{
		dungeonList.Add(new DungeonInfo(){dungeonType = eDungeonType.Swamp});
		dungeonList.Add(new DungeonInfo(){dungeonType = eDungeonType.DragonLair});
		dungeonList.Add(new DungeonInfo(){dungeonType = eDungeonType.Hell});
	}

    public void Update()
    {
    	for(int i=0; i<dungeonList.Count; ++i)
		{
			DungeonInfo dungeon = dungeonList[i];
			dungeon.Update();
		}
	}

	public List<DungeonInfo> GetDungeonList()
	{
		return dungeonList;
	}
	
	public string ToJson()
    {
        string info = JsonWriter.Serialize(dungeonList);
        return info;
    }
    
    public void SetData(string data)
    {
        // An empty string leaves the default entries untouched.
        if(data == string.Empty) return;
        
		var list = JsonReader.Deserialize<DungeonInfo[]>(data);
		for(int i=0; i<list.Length; ++i)
		{
			dungeonList[i].maxClearLevel = list[i].maxClearLevel;
		}
    }
}
