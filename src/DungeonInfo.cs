/*
 * Maps a dungeon type to its display data (atlas, icon, name, ticket icon and boss) and to its
 * drop rules, and raises the inherited maxClearLevel. Drop rate and drop count depend on item
 * quality and a level argument. GetDropItem picks the item for this dungeon and quality, looks it
 * up through ItemData and writes the quality onto it.
 */
using UnityEngine;
using Server1;
using JsonFx.Json;

public class DungeonInfo : DungeonInfoClass
{
	/// <summary>
	/// Excluded from JSON; DungeonData sets it in its constructor, and restores do not overwrite
	/// it.
	/// </summary>
	[JsonIgnore]
	public eDungeonType dungeonType;

	public DungeonInfo()
	{
	}
	
	public void Update()
	{
	}
	
	/// <summary>
	/// All three types and the fallback return the same spellIcon2 atlas.
	/// </summary>
	public UIAtlas GetAtlas()
	{
		switch(dungeonType)
		{
		case eDungeonType.Swamp : return SingletonMono_Destroyable<UIManager>.Instance.spellIcon2;
		case eDungeonType.DragonLair : return SingletonMono_Destroyable<UIManager>.Instance.spellIcon2;
		case eDungeonType.Hell : return SingletonMono_Destroyable<UIManager>.Instance.spellIcon2;
		}
		return SingletonMono_Destroyable<UIManager>.Instance.spellIcon2;
	}
	
	public string GetIcon()
	{		
		switch(dungeonType)
		{
		case eDungeonType.Swamp : return "s_067";
		case eDungeonType.DragonLair : return "y_nn10";
		case eDungeonType.Hell : return "s_110";
		}
		return string.Empty;
	}
	
	public eUnitID GetBoss()
	{
		switch(dungeonType)
		{
		case eDungeonType.Swamp : return eUnitID.SeaserpentBoss;
		case eDungeonType.DragonLair : return eUnitID.DragonBoss;
		case eDungeonType.Hell : return eUnitID.Flameheart;
		}
		return eUnitID.Waterserpent;
	}
	
	/// <summary>
	/// The icon name is the boss enum name in lowercase, e.g. DragonBoss gives "dragonboss".
	/// </summary>
	public string GetBossIcon()
	{
		return GetBoss().ToString().ToLower();
	}
	
	public string GetName()
	{
		switch(dungeonType)
		{
		case eDungeonType.Swamp : return Locale.Text("안개낀 늪");
		case eDungeonType.DragonLair : return Locale.Text("고대 드래곤의 둥지");
		case eDungeonType.Hell : return Locale.Text("불타는 나락");
		}
		return string.Empty;
	}

	public string GetTicketIcon()
	{
		switch(dungeonType)
		{
		case eDungeonType.Swamp : return "dungeon_ticket";
		case eDungeonType.DragonLair : return "dungeon_ticket";
		case eDungeonType.Hell : return "dungeon_ticket";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Quality A rises 2% per level up to 70% (level 10 gives 0.2, level 35 and above give 0.7).
	/// Quality S rises 0.15% per level up to 50%. Any other quality returns 1.
	/// </summary>
	public float GetDropRate(eItemQuality quality, int level)
	{
		if(quality == eItemQuality.A)
		{
			return Mathf.Clamp(0.02f * level, 0f, 0.7f);
		}
		else if(quality == eItemQuality.S)
		{
			return Mathf.Clamp(0.0015f * level, 0f, 0.5f);
		}
		return 1f;
	}
	
	public float GetDropRatePercentage(eItemQuality quality, int level)
	{
		return GetDropRate(quality, level) * 100f;
	}
	
	/// <summary>
	/// Quality A gives half the level rounded up (level 5 gives 3), S gives a tenth rounded up
	/// (level 5 gives 1), and any other quality gives three per level.
	/// </summary>
	public int GetDropCount(eItemQuality quality, int level)
	{
		if(quality == eItemQuality.A)
		{
			return Mathf.CeilToInt(0.5f * level);
		}
		else if(quality == eItemQuality.S)
		{
			return Mathf.CeilToInt(0.1f * level);
		}
		return (3 * level);
	}

	public void IncreaseClearLevel()
	{
		++maxClearLevel;
	}
	
	/// <summary>
	/// Any quality other than B, A or S, or any unlisted dungeon type, returns eItemID.None.
	/// </summary>
	private eItemID GetDropItemID(eItemQuality quality)
	{
		switch(dungeonType)
		{
		case eDungeonType.Swamp :
			switch(quality)
			{
			case eItemQuality.B : return eItemID.StrangeEgg;
			case eItemQuality.A : return eItemID.MagicFlower;
			case eItemQuality.S : return eItemID.AncientStone;
			}
			break;
		case eDungeonType.DragonLair :
			switch(quality)
			{
			case eItemQuality.B : return eItemID.DragonTeeth;
			case eItemQuality.A : return eItemID.DragonWing;
			case eItemQuality.S : return eItemID.DragonHeart;
			}
			break;
		case eDungeonType.Hell :
			switch(quality)
			{
			case eItemQuality.B : return eItemID.EvilEssence;
			case eItemQuality.A : return eItemID.BlackBlood;
			case eItemQuality.S : return eItemID.SpritDead;
			}
			break;
		}
		return eItemID.None;
	}
	
	/// <summary>
	/// The requested quality is written onto the object ItemData returns.
	/// </summary>
	public ItemInfo GetDropItem(eItemQuality quality)
	{
		ItemInfo dropItem = Singleton<ItemData>.Instance.GetItem(GetDropItemID(quality));
		dropItem.itemQuality = quality;
		return dropItem;
	}
}
