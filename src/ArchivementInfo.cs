/*
 * Describes one achievement. The constructor picks its title, per-level target, reward asset and
 * amount, and icon from the ID, while level and accumulateCount are inherited fields.
 * IncreaseCount raises the count and calls CheckCanReward, which sets the achievement alert once
 * the target is reached; DoLevelUp then uses up the target. ArchivementData reads only level and
 * accumulateCount from deserialized copies, so the fields this parameterless constructor leaves
 * unset do not matter there.
 */
using UnityEngine;
using Server1;

public class ArchivementInfo : ArchivementInfoClass
{
	eArchivementID archivementID;
	string title;
	int maxCountPerLevel;
	eAssetType rewardAssetType;
	int rewardAmountPerLevel;
	bool canIncreaseLevel;
	
	eAtlasType atlas;
	string icon;

	public ArchivementInfo()
	{
	}
	
	/// <summary>
	/// Every listed ID sets canIncreaseLevel to false, so the level stays fixed and each reward is
	/// the flat per-level amount. An ID outside these cases leaves every field at its default.
	/// </summary>
	public ArchivementInfo(eArchivementID archivementID)
	{
		this.archivementID = archivementID;
		switch(archivementID)
		{
		case eArchivementID.ClearStage :
			title = Locale.Text("스테이지 클리어");
			maxCountPerLevel = 10;
			rewardAssetType = eAssetType.Jewel;
			rewardAmountPerLevel = 30;
			canIncreaseLevel = false;
			atlas = eAtlasType.SpellIcon2;
			icon = "sk_n09";
			break;
		case eArchivementID.RebirthCount :
			title = Locale.Text("무한 환생");
			maxCountPerLevel = 3;
			rewardAssetType = eAssetType.Gold;
			rewardAmountPerLevel = 200;
			canIncreaseLevel = false;
			atlas = eAtlasType.SpellIcon2;
			icon = "s_028";
			break;
		case eArchivementID.TeamMember :
			title = Locale.Text("영웅 추가");
			maxCountPerLevel = 1;
			rewardAssetType = eAssetType.Jewel;
			rewardAmountPerLevel = 50;
			canIncreaseLevel = false;
			atlas = eAtlasType.SpellIcon2;
			icon = "s_055";
			break;
		case eArchivementID.ArtifactList :
			title = Locale.Text("유물 추가");
			maxCountPerLevel = 1;
			rewardAssetType = eAssetType.Jewel;
			rewardAmountPerLevel = 10;
			canIncreaseLevel = false;
			atlas = eAtlasType.SpellIcon2;
			icon = "s_077";
			break;
		case eArchivementID.RebirthPoint :
			title = Locale.Text("환생 포인트 누적량");
			maxCountPerLevel = 100;
			rewardAssetType = eAssetType.Gold;
			rewardAmountPerLevel = 300;
			canIncreaseLevel = false;
			atlas = eAtlasType.UIIcon;
			icon = "rebirth_point";
			break;
		case eArchivementID.NormalPvPWin :
			title = Locale.Text("일반 PvP 승리");
			maxCountPerLevel = 5;
			rewardAssetType = eAssetType.Gold;
			rewardAmountPerLevel = 200;
			canIncreaseLevel = false;
			atlas = eAtlasType.UIIcon;
			icon = "pvp_mark_02";
			break;
		case eArchivementID.SeasonPvPWin :
			title = Locale.Text("시즌 PvP 승리");
			maxCountPerLevel = 5;
			rewardAssetType = eAssetType.Jewel;
			rewardAmountPerLevel = 30;
			canIncreaseLevel = false;
			atlas = eAtlasType.UIIcon;
			icon = "season_pvp_mark";
			break;
		case eArchivementID.BeginnerPvPWin :
			title = Locale.Text("일일 초보자 PvP 승리");
			maxCountPerLevel = 5;
			rewardAssetType = eAssetType.Jewel;
			rewardAmountPerLevel = 20;
			canIncreaseLevel = false;
			atlas = eAtlasType.UIIcon;
			icon = "pvp_mark_01";
			break;
		case eArchivementID.ExpertPvPWin :
			title = Locale.Text("일일 숙련자 PvP 승리");
			maxCountPerLevel = 5;
			rewardAssetType = eAssetType.Jewel;
			rewardAmountPerLevel = 20;
			canIncreaseLevel = false;
			atlas = eAtlasType.UIIcon;
			icon = "pvp_mark_04";
			break;
		case eArchivementID.ClearDungeon :
			title = Locale.Text("던젼 클리어");
			maxCountPerLevel = 5;
			rewardAssetType = eAssetType.Jewel;
			rewardAmountPerLevel = 20;
			canIncreaseLevel = false;
			atlas = eAtlasType.SpellIcon2;
			icon = "7";
			break;
		}
	}
	
	public string GetTitle()
	{
		return title;
	}
	
	public int GetCurrentCount()
	{
		return accumulateCount;
	}
	
	/// <summary>
	/// The target grows with level: with 10 per level at level 2, the target is 20.
	/// </summary>
	public int GetMaxCount()
	{
		return (maxCountPerLevel * level);
	}
	
	/// <summary>
	/// Fraction of the target reached, e.g. 7 of 10 gives 0.7; it goes above 1 once the count
	/// passes the target.
	/// </summary>
	public float GetProgress()
	{
		return accumulateCount/(float)GetMaxCount();
	}
	
	public UIAtlas GetAtlas()
	{
		return Util.GetAtlas(atlas);
	}
	
	public string GetIcon()
	{
		return icon;
	}
	
	public eAssetType GetRewardAsset()
	{
		return rewardAssetType;
	}
	
	public int GetRewardAmount()
	{
		if(canIncreaseLevel == false) return rewardAmountPerLevel;
		return (level * rewardAmountPerLevel);
	}
	
	/// <summary>
	/// Re-checks the reward right after raising the count, so the alert appears as soon as the
	/// target is met.
	/// </summary>
	public void IncreaseCount(int increseCount = 1)
	{
		accumulateCount += increseCount;
		CheckCanReward();
	}
	
	public void CheckCanReward()
	{
		if(CanReward())
		{
	        // Only sets the alert; it neither grants the reward nor changes the count.
	        SingletonMono_Destroyable<AlramManager>.Instance.SetShowNew(eAlramType.Archivement);
		}
	}
	
	public bool CanReward()
	{
		return (accumulateCount >= GetMaxCount());
	}
	
	/// <summary>
	/// Subtracts the target instead of zeroing the count, so any surplus carries over: a count of
	/// 13 with a target of 10 leaves 3. The level rises only when canIncreaseLevel is true, which
	/// none of the constructor's cases sets.
	/// </summary>
	public void DoLevelUp()
	{
		accumulateCount -= GetMaxCount();
		if(canIncreaseLevel) ++level;
	}
	
	public eArchivementID GetArchivementID()
	{
		return archivementID;
	}
}
