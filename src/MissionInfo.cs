/*
 * Describes one mission: the ID constructor picks a localized title and a list of reward assets,
 * and the getters hand them out. Completion state lives in the inherited completed and getReward
 * flags that MissionData restores. Titles are resolved through Locale.Text when the mission is
 * built, so Locale must be initialized first or each title is an empty string, and a later
 * language change does not alter them.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Server1;

public class MissionInfo : MissionInfoClass
{
    /// <summary>
    /// Set only by the ID constructor; the parameterless constructor leaves it at the enum default.
    /// </summary>
    private eMissionID missionID;
    private string title;
    /// <summary>
    /// Filled once by the ID constructor; GetReward returns this same instance.
    /// </summary>
    private List<AssetInfoClass> rewardList = new List<AssetInfoClass>();

    /// <summary>
    /// Leaves title null and rewardList empty.
    /// </summary>
    public MissionInfo()
    {
    }

    public MissionInfo(eMissionID missionID)
    {
        this.missionID = missionID;

        // The first reward reuses this object, and each further reward gets a new AssetInfoClass
        // before it is filled, so the list entries stay separate objects.
        AssetInfoClass tAsset = new AssetInfoClass();

        // An ID with no case below keeps a null title and an empty reward list.
        switch (missionID)
        {
            // The only reward is 3000 Silver.
            case eMissionID.QuestOpen:
                {
                    title = Locale.Text("퀘스트 오픈하기");

                    tAsset.assetType = eAssetType.Silver;
                    tAsset.amount = 3000;

                    rewardList.Add(tAsset);
                }
                break;

            // Rewards three grade C weapons, one each of Sword, Staff and Bow, with no amount set
            // here.
            case eMissionID.SetQuestAuto:
                {
                    title = Locale.Text("퀘스트 완료 자동화하기");

                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Sword;
                    tAsset.itemQuility = eItemQuality.C;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Staff;
                    tAsset.itemQuility = eItemQuality.C;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Bow;
                    tAsset.itemQuility = eItemQuality.C;

                    rewardList.Add(tAsset);
                
                }
                break;

            // Rewards three grade C armors: cloth, leather and chain.
            case eMissionID.HeroLevelUp:
                {
                    title = Locale.Text("영웅 레벨업하기");

                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.ClothArmor;
                    tAsset.itemQuility = eItemQuality.C;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.LeatherArmor;
                    tAsset.itemQuility = eItemQuality.C;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.ChainArmor;
                    tAsset.itemQuility = eItemQuality.C;

                    rewardList.Add(tAsset);
                }
                break;

            // Rewards two grade B rare runes.
            case eMissionID.AutoEquipItem:
                {
                    title = Locale.Text("장비 자동 착용하기");

                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.RareRune1;
                    tAsset.itemQuility = eItemQuality.B;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.RareRune2;
                    tAsset.itemQuility = eItemQuality.B;

                    rewardList.Add(tAsset);
                }
                break;

            // The object made before the switch is replaced at once and not added; the rewards are
            // a grade C Sword, 10 Essence and 10 Panel.
            case eMissionID.RuneEquip:
                {
                    title = Locale.Text("룬 장착하기");

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Sword;
                    tAsset.itemQuility = eItemQuality.C;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Essence;
                    tAsset.itemQuility = eItemQuality.C;
                    tAsset.amount = 10;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Panel;
                    tAsset.itemQuility = eItemQuality.C;
                    tAsset.amount = 10;

                    rewardList.Add(tAsset);
                }
                break;

            // Rewards 10 Metal, 10 Fabric and one grade C Staff.
            case eMissionID.ItemExtract:
                {
                    title = Locale.Text("장비 아이템 분해하기");

                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Metal;
                    tAsset.itemQuility = eItemQuality.C;
                    tAsset.amount = 10;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Fabric;
                    tAsset.itemQuility = eItemQuality.C;
                    tAsset.amount = 10;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Staff;
                    tAsset.itemQuility = eItemQuality.C;

                    rewardList.Add(tAsset);
                }
                break;

            // ItemReinforce, StageClear and Rebirth each pay 100 Gold plus one grade B accessory:
            // RingDealer, NecklaceDealer or TrinketDealer respectively.
            case eMissionID.ItemReinforce:
                {
                    title = Locale.Text("장비 아이템 강화하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.RingDealer;
                    tAsset.itemQuility = eItemQuality.B;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.StageClear:
                {
                    // The localized text keeps its {0} slot and the stage number 30 is inserted
                    // afterwards, so every translation of this entry must contain {0}.
                    title = string.Format(Locale.Text("{0} 스테이지 클리어하기"), 30);

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.NecklaceDealer;
                    tAsset.itemQuility = eItemQuality.B;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.Rebirth:
                {
                    title = Locale.Text("환생하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.TrinketDealer;
                    tAsset.itemQuility = eItemQuality.B;

                    rewardList.Add(tAsset);
                }
                break;

            // Pays a single reward of 100 Gold.
            case eMissionID.HeroReinforce:
                {
                    title = Locale.Text("영웅 강화하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);
                }
                break;

            // Pays 1000 Gold plus one grade S Essence and one grade S DragonHeart.
            case eMissionID.HeroSkillLevelUp:
                {
                    title = Locale.Text("영웅 스킬 레벨업하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 1000;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.Essence;
                    tAsset.itemQuility = eItemQuality.S;
                    tAsset.amount = 1;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.DragonHeart;
                    tAsset.itemQuility = eItemQuality.S;
                    tAsset.amount = 1;

                    rewardList.Add(tAsset);
                }
                break;

            // Pays 200 Jewel plus a grade B RingHunter.
            case eMissionID.HeroPromote:
                {
                    title = Locale.Text("영웅 승급하기");

                    tAsset.assetType = eAssetType.Jewel;
                    tAsset.amount = 200;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.RingHunter;
                    tAsset.itemQuility = eItemQuality.B;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.HeroPurchase:
                {
                    title = Locale.Text("영웅 구매하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);
                }
                break;

            // HeroFormation, ReQuestOpen and ReSetQuestAuto each pay 1000 Silver, while
            // ReHeroLevelUp pays 100 Gold.
            case eMissionID.HeroFormation:
                {
                    title = Locale.Text("새 영웅 배치하기");

                    tAsset.assetType = eAssetType.Silver;
                    tAsset.amount = 1000;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.ReQuestOpen:
                {
                    title = Locale.Text("리셋된 퀘스트 다시 오픈하기");

                    tAsset.assetType = eAssetType.Silver;
                    tAsset.amount = 1000;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.ReSetQuestAuto:
                {
                    title = Locale.Text("리셋된 퀘스트 완료 자동화 다시하기");

                    tAsset.assetType = eAssetType.Silver;
                    tAsset.amount = 1000;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.ReHeroLevelUp:
                {
                    title = Locale.Text("리셋된 영웅 레벨업 다시하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);
                }
                break;

            // Rewards 10 grade B StrangeEgg and one grade B RingMage.
            case eMissionID.DungeonClear:
                {
                    title = Locale.Text("던전 클리어하기");

                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.StrangeEgg;
                    tAsset.itemQuility = eItemQuality.B;
                    tAsset.amount = 10;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.Item;
                    tAsset.itemID = eItemID.RingMage;
                    tAsset.itemQuility = eItemQuality.B;

                    rewardList.Add(tAsset);
                }
                break;

            // ArtifactPurchase, ArtifactAllocate, FreeGameSpeedUse and BeginnerPvP each pay 100
            // Gold.
            case eMissionID.ArtifactPurchase:
                {
                    title = Locale.Text("유물 구입하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.ArtifactAllocate:
                {
                    title = Locale.Text("유물 배치하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.FreeGameSpeedUse:
                {
                    title = Locale.Text("무료 게임 2배속 사용하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);
                }
                break;

            case eMissionID.BeginnerPvP:
                {
                    title = Locale.Text("초보자 PvP 검색하기");

                    tAsset.assetType = eAssetType.Gold;
                    tAsset.amount = 100;

                    rewardList.Add(tAsset);
                }
                break;

            // Pays 500 Jewel and 50 HonorPoint.
            case eMissionID.MissionAllClear:
                {
                    title = Locale.Text("모든 미션 클리어");

                    tAsset.assetType = eAssetType.Jewel;
                    tAsset.amount = 500;

                    rewardList.Add(tAsset);

                    tAsset = new AssetInfoClass();
                    tAsset.assetType = eAssetType.HonorPoint;
                    tAsset.amount = 50;

                    rewardList.Add(tAsset);
                }
                break;
        }
    }

    public string GetTitle()
    {
        return title;
    }

    /// <summary>
    /// Returns the internal list itself, so a caller that changes it changes this mission's
    /// rewards.
    /// </summary>
    public List<AssetInfoClass> GetReward()
    {
        return rewardList;
    }

    public eMissionID GetMissionID()
    {
        return missionID;
    }
}
