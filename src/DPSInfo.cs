/*
 * Tracks damage per hero for each of three game modes and hands out a throttled, sorted snapshot
 * for display. AddHero registers a hero in all three mode tables, then AddDamage adds physics or
 * magic damage to that hero's DPSInfo and to the mode's pair of totals. Update arms a shared gate
 * about once a second; a reader checks IsNeedUpdate and then calls SetUpdate, which closes the
 * gate and returns the heroes ordered by damage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Running damage for one hero in one mode; AddDamage keeps totalDamage equal to physics plus
/// magic, and each ratio is the hero's share of that mode's total for that damage type.
/// </summary>
public class DPSInfo 
{
	public long totalDamage;
	public long physicsDamage;
	public float physicsDamageRatio;
	public long magicDamage;
	public float magicDamageRatio;
	
	public DPSInfo()
	{
	}
	
	public void Clear()
	{
		totalDamage = 0;
		
		physicsDamage = 0;
		physicsDamageRatio = 0;
		
		magicDamage = 0;
		magicDamageRatio = 0;
	}
}

public class DPSManager : SingletonMono_Destroyable<DPSManager>
{
	/// <summary>
	/// Shared by all modes: set by Update after about a second or by SetNeedUpdate, and cleared by
	/// SetUpdate, so snapshots come about a second apart unless SetNeedUpdate arms it early.
	/// </summary>
	bool canUpdate;
	float sumTime;
	
	Dictionary<UserCharacterInfo, DPSInfo> stageDPSDict = new Dictionary<UserCharacterInfo, DPSInfo>();
	Dictionary<UserCharacterInfo, DPSInfo> pvpDPSDict = new Dictionary<UserCharacterInfo, DPSInfo>();
	Dictionary<UserCharacterInfo, DPSInfo> dungeonDPSDict = new Dictionary<UserCharacterInfo, DPSInfo>();
	
	long[] stageTotalDamage = new long[2]; //0 : Physics 1 : magic
	long[] pvpTotalDamage = new long[2]; //0 : Physics 1 : magic
	long[] dungeonTotalDamage = new long[2]; //0 : Physics 1 : magic

	/// <summary>
	/// Per-mode dirty flags indexed by the eGameType integer value; AddDamage sets one and
	/// SetUpdate clears it.
	/// </summary>
	bool[] needUpdate = new bool[3]; //0 : Stage, 1 : PvP, 2 : Dungeon
	
	void Update()
	{
		// The timer only runs while the gate is closed; once armed it stays armed until SetUpdate
		// consumes it.
		if(canUpdate == true)
		{
			return;
		}
		
		if(sumTime < 1.0f)
		{
			sumTime+= Time.deltaTime;
		}
		else
		{
			sumTime = 0;
			canUpdate = true;
		}
	}
	
	public void AddHero(UserCharacterInfo hero)
	{
		if(stageDPSDict.ContainsKey(hero) == false)
		{
			stageDPSDict.Add(hero, new DPSInfo());
		}

		if (dungeonDPSDict.ContainsKey(hero) == false)
		{
			dungeonDPSDict.Add(hero, new DPSInfo());
		}

		if (pvpDPSDict.ContainsKey(hero) == false)
		{
			pvpDPSDict.Add(hero, new DPSInfo());
		}
	}
	
	public void AddDamage(eGameType gameType, UserCharacterInfo hero, eDamageType damageType, long damage)
	{
        // With the stored DPS_On preference off (a missing key is read as 1), no damage is
        // recorded and no dirty flag is set.
        if (PlayerPrefs.GetInt("DPS_On", 1).ToBool() == false)
        {
            return;
        }

		Dictionary<UserCharacterInfo, DPSInfo> dict = null;
		long[] totalDamageArray = null;

		needUpdate[(int)gameType] = true;

		switch(gameType)
		{
		case eGameType.Stage:
			dict = stageDPSDict;
			totalDamageArray = stageTotalDamage;
			break;
		case eGameType.Dungeon:
			dict = dungeonDPSDict;
			totalDamageArray = dungeonTotalDamage;
			break;

		case eGameType.PvP:
			dict = pvpDPSDict;
			totalDamageArray = pvpTotalDamage;
			break;
		}

		DPSInfo dpsInfo = null;
		// The hero must have been registered through AddHero first; its DPSInfo is updated in
		// place.
		dict.TryGetValue(hero, out dpsInfo);

		switch(damageType)
		{
		case eDamageType.PhysicsDamage:
			dpsInfo.physicsDamage += damage;
			totalDamageArray[0] += damage;

			if(totalDamageArray[0] == 0)
			{
				dpsInfo.physicsDamageRatio = 0;
			}
			else
			{
				// Only this hero's ratio is refreshed, and other heroes keep the ratio from their
				// own last hit. Example: hero physics 300 with a mode physics total of 1200 gives
				// 0.25.
				dpsInfo.physicsDamageRatio = (float)(((double)dpsInfo.physicsDamage) / (double)totalDamageArray[0]);
			}
			break;
		case eDamageType.MagicDamage:
			dpsInfo.magicDamage += damage;
			totalDamageArray[1] += damage;

			if(totalDamageArray[1] == 0)
			{
				dpsInfo.magicDamageRatio = 0;
			}
			else
			{
				dpsInfo.magicDamageRatio = (float)(((double)dpsInfo.magicDamage) / (double)totalDamageArray[1]);
			}
			break;
		}
		
		dpsInfo.totalDamage = dpsInfo.physicsDamage + dpsInfo.magicDamage;
	}

	/// <summary>
	/// Removes every hero, so AddHero must run again before AddDamage in any mode; dirty flags are
	/// left as they were.
	/// </summary>
	public void DoReset()
	{
		stageDPSDict.Clear();
		stageTotalDamage[0] = 0;
		stageTotalDamage[1] = 0;

		dungeonDPSDict.Clear();
		dungeonTotalDamage[0] = 0;
		dungeonTotalDamage[1] = 0;

		pvpDPSDict.Clear();
		pvpTotalDamage[0] = 0;
		pvpTotalDamage[1] = 0;
	}
	
	public void DoClear()
	{
		List<KeyValuePair<UserCharacterInfo, DPSInfo>> list = new List<KeyValuePair<UserCharacterInfo, DPSInfo>>(stageDPSDict);
		for (int i = 0; i < list.Count; i++) 
		{
			list[i].Value.Clear();
		}

		stageTotalDamage[0] = 0;
		stageTotalDamage[1] = 0;

		list = new List<KeyValuePair<UserCharacterInfo, DPSInfo>>(dungeonDPSDict);
		for (int i = 0; i < list.Count; i++) 
		{
			list[i].Value.Clear();
		}
		
		dungeonTotalDamage[0] = 0;
		dungeonTotalDamage[1] = 0;

		list = new List<KeyValuePair<UserCharacterInfo, DPSInfo>>(pvpDPSDict);
		for (int i = 0; i < list.Count; i++) 
		{
			list[i].Value.Clear();
		}
		
		pvpTotalDamage[0] = 0;
		pvpTotalDamage[1] = 0;

		SetNeedUpdate();
	}

	/// <summary>
	/// Zeros one mode's heroes and totals but, unlike the parameterless overload, marks nothing for
	/// refresh.
	/// </summary>
	public void DoClear(eGameType gameType)
	{
		switch(gameType)
		{
		case eGameType.Stage:
			List<KeyValuePair<UserCharacterInfo, DPSInfo>> list = new List<KeyValuePair<UserCharacterInfo, DPSInfo>>(stageDPSDict);
			for (int i = 0; i < list.Count; i++) 
			{
				list[i].Value.Clear();
			}
			
			stageTotalDamage[0] = 0;
			stageTotalDamage[1] = 0;
			break;
			
		case eGameType.PvP:
			List<KeyValuePair<UserCharacterInfo, DPSInfo>>list2 = new List<KeyValuePair<UserCharacterInfo, DPSInfo>>(pvpDPSDict);
			for (int i = 0; i < list2.Count; i++) 
			{
				list2[i].Value.Clear();
			}
			
			pvpTotalDamage[0] = 0;
			pvpTotalDamage[1] = 0;
			break;
			
		case eGameType.Dungeon:
			List<KeyValuePair<UserCharacterInfo, DPSInfo>>list3 = new List<KeyValuePair<UserCharacterInfo, DPSInfo>>(dungeonDPSDict);
			for (int i = 0; i < list3.Count; i++) 
			{
				list3[i].Value.Clear();
			}
			
			dungeonTotalDamage[0] = 0;
			dungeonTotalDamage[1] = 0;
			break;

		}
	}

	public void SetNeedUpdate()
	{
		canUpdate = true;
		needUpdate[0] = true;
		needUpdate[1] = true;
		needUpdate[2] = true;
	}

	public bool IsNeedUpdate(eGameType gameType)
	{
		if(canUpdate == false) return false;
		if(needUpdate[(int)gameType] == false) return false;

		return true;
	}

	/// <summary>
	/// Consumes the shared gate and this mode's flag, then returns a copy of the mode's entries
	/// sorted by totalDamage, highest first; other modes get false from IsNeedUpdate until the gate
	/// rearms.
	/// </summary>
	public List<KeyValuePair<UserCharacterInfo, DPSInfo>> SetUpdate(eGameType gameType)
	{
		canUpdate = false;
		needUpdate[(int)gameType] = false;

		Dictionary<UserCharacterInfo, DPSInfo> dict = null;

		switch(gameType)
		{
		case eGameType.Stage:
			dict = stageDPSDict;
			break;
		case eGameType.Dungeon:
			dict = dungeonDPSDict;
			break;
		case eGameType.PvP:
			dict = pvpDPSDict;
			break;
		}

		List<KeyValuePair<UserCharacterInfo, DPSInfo>> list = new List<KeyValuePair<UserCharacterInfo, DPSInfo>>(dict);
		list.Sort((first, next) =>
				 {
					// The arguments are compared in reverse to get descending order, e.g. totals
					// 500, 900, 200 come out as 900, 500, 200.
					return next.Value.totalDamage.CompareTo(first.Value.totalDamage);
				});
		
		return list;
	}

	public long GetTotalDamage(eGameType gameType)
	{
		switch(gameType)
		{
		case eGameType.Stage:
			return stageTotalDamage[0] + stageTotalDamage[1];
		case eGameType.PvP:
			return pvpTotalDamage[0] + pvpTotalDamage[1];
		case eGameType.Dungeon:
			return dungeonTotalDamage[0] + dungeonTotalDamage[1];
		}

		return 0;
	}

}
