/*
 * Declares only enums for namespace Server1: ids, kinds and results for events, artifacts,
 * purchases, mail, assets, stats, skills, items, PvP and rank grades. Every member not given a
 * value takes the previous one plus one, so its number comes from its place in the list. Inserting
 * or reordering a member shifts the number of every member after it. Several enums carry a Max
 * member equal to the count of the real members before it, for use as a loop bound or array size.
 * eAssetType, eItemQuality and eItemID differ from that, as noted at each.
 */
using LitJson;
using UnityEngine;

namespace Server1
{
    /// <summary>
    /// Four event kinds, numbered 0 to 3; with no None member, a default value reads as
    /// AttendantEvent.
    /// </summary>
    public enum eGameEventType
    {
        AttendantEvent,
        DailyConnectEvent,
        RestReward,
        WeekendEvent,
    }

    /// <summary>
    /// Nine artifacts take 0 to 8 and Max takes 9, so Max is the artifact count, for example to
    /// size an array indexed by artifact.
    /// </summary>
    public enum eArtifactType
    {
        AncientScroll,
        ReviveBook,
        MagicTimer,
        PiggyBank,
        RuneScroll,
        SilverDrop,
        AncientSword,
        AncientBow,
        AncientStaff,
        Max,
    }

    /// <summary>
    /// None takes 0, so the nine abilities run 1 to 9 while the nine artifacts of eArtifactType run
    /// 0 to 8; an int cast between the two lines up only after adding or removing one. The attack
    /// members go Melee, Range, Mage, which is not the Melee, Mage, Range order of eUnitClass.
    /// </summary>
    public enum eArtifactAbilityType
    {
        None,
        HPRecoveryWhenStageClear,
        DeadHeroHPRecoveryWhenStageClear,
        GameSpeedUpDurationIncrease,
        QuestRewardIncrease,
        QuestOpenCostDecrease,
        SilverDropRateIncrease,
        MeleeAttackIncrease,
        RangeAttackIncrease,
        MageAttackIncrease,
    }

    /// <summary>
    /// None is 0 and the default, so a result never set reads as neither outcome; success is 1 and
    /// failure 2.
    /// </summary>
    public enum eEventResult
    {
        None,
        ReinforceSuccess,
        ReinforceFail,
    }

    /// <summary>
    /// Numbered 0 to 2 with no None member, so a default value reads as Reinforce.
    /// </summary>
    public enum eEventType
    {
        Reinforce,
        StageClear,
        ItemGet,
    }

    /// <summary>
    /// Purchased is 0, so a default ePurchaseResult reads as Purchased. Cancelled is 1 here but 2
    /// in eStorePurchaseResult, so the two enums cannot be cast into each other by number.
    /// </summary>
    public enum ePurchaseResult
    {
        Purchased,
        Cancelled,
    }

    /// <summary>
    /// None is 0 and DailyJewelPackage 1, so JewelN sits at N + 1: Jewel1 is 2 and Jewel6 is 7.
    /// </summary>
    public enum eRealStoreItemID
    {
        None,
        DailyJewelPackage,
        Jewel1,
        Jewel2,
        Jewel3,
        Jewel4,
        Jewel5,
        Jewel6,
    }

    /// <summary>
    /// MessageAndItem is 0 and so the default; Message is 1 and Item 2.
    /// </summary>
    public enum eMailContentType
    {
        MessageAndItem,
        Message,
        Item,
    }

    /// <summary>
    /// Max is 7 and counts only Jewel through HonorPoint. Item and every member after it take 8 to
    /// 14, above Max, so a loop or array bounded by Max covers the first seven kinds and leaves out
    /// Item, Speed, Cash, Character, Package, RandomBox and StageJump.
    /// </summary>
    public enum eAssetType
    {
        Jewel,
        Gold,
        Silver,
        RebirthPoint,
        DungeonTicket,
        PvPTicket,
        HonorPoint,
        Max,
        Item,
        Speed,
        Cash,
        Character,
        Package,
        RandomBox,
        StageJump,
    }

    /// <summary>
    /// Unlike ePurchaseResult, a failure has its own value here, 1, which pushes Cancelled to 2;
    /// the default is Purchased.
    /// </summary>
    public enum eStorePurchaseResult
    {
        Purchased, Failed, Cancelled
    }

    /// <summary>
    /// Fourteen stats run 0 to 13 with Max at 14; the three members after Max add no new numbers
    /// but reuse existing ones as aliases.
    /// </summary>
    public enum eStatType
    {
        Attack,
        Stamina,
        Defence,
        MagicDefence,
        Resist,
        Evade,
        Critical,
        Haste,
        Cooltime,
        CriticalDamage,
        Hit,
        Tough,
        DamageReduce,
        MagicDamageReduce,
        /// <summary>
        /// StatMax equals Max, and the other aliases equal Attack and Resist, so the numbers 0, 4
        /// and 14 each carry two names. Enum.ToString on such a value may return either name, so
        /// compare stats by value, not by their text.
        /// </summary>
        Max,
        // The rune stat rows: every stat runes give, the whole counts before the first rate.
        StatDamageUp = Attack, StatCriticalDmgRate = Resist, StatMax = Max,
    }

    /// <summary>
    /// Melee is set to 0 explicitly; Mage follows as 1 and Range as 2.
    /// </summary>
    public enum eUnitClass
    {
        Melee = 0,
        Mage,
        Range,
    }

    /// <summary>
    /// Forty-three skills numbered 0 (Blow) to 42 (MultiPoisonMissile) in declaration order, with
    /// no None or Max member; a skill added anywhere but the end renumbers every skill after it.
    /// </summary>
    public enum eSkillID
    {
        Blow,
        HPSteel,
        HeroSmash,
        ShieldHit,
        Gigantic,
        EarthQuake,
        Smoke,
        GroundRockHit,
        FireHorse,
        WaterHorse,
        PoisonCloud,
        Slaughter,
        LastHit,
        SpikyAura,
        Meteo,
        BigFireBall,
        SkullMissile,
        RageOfBlood,
        RapidShot,
        MultiShot,
        ArrowRain,
        AttackSpeedBuff,
        MagicArrow,
        PhysicsShield,
        MagicShield,
        GodShield,
        MinorHeal,
        IceExplosion,
        ElectricExplosion,
        LightningBolt,
        DarkExplosion,
        BlackHole,
        DeathExplosion,
        Blind,
        DarknessArrow,
        LightExplosion,
        Sleep,
        HolyDefense,
        Clean,
        BloodLust,
        DotHeal,
        Blessing,
        MultiPoisonMissile,
    }

    // 자물쇠 상태
    public enum eTowerSlot
    {
        /// <summary>
        /// None is 0 and the default, meaning neither lock; Top is 1 and Bottom 2.
        /// </summary>
        None,
        Top,    // 위 자물쇠
        Bottom,    // 아래 자물쇠
    }

    public enum eItemQuality
    {
        None = -1,  // no quality given: the item data's own
        /// <summary>
        /// With None at -1 the grades start at 0: C 0, B 1, A 2, S 3. They can index an array of
        /// Max, 4, entries, and a None value falls outside such an array.
        /// </summary>
        C,
        B,
        A,
        S,
        Max,
    }

    /// <summary>
    /// Lose is 0 and Win 1, so a default result is a loss.
    /// </summary>
    public enum eBattleResult
    {
        Lose,
        Win,
    }

    /// <summary>
    /// Ten slots, Weapon 0 to Ring2 9, with Max 10 as the count; rings get two slots, 8 and 9.
    /// </summary>
    public enum eEquipSlotType
    {
        Weapon,
        Helmet,
        Armor,
        Pants,
        Boots,
        Glove,
        Necklace,
        Trinket,
        Ring1,
        Ring2,
        Max,
    }

    /// <summary>
    /// Ids up to SpritDead take their numbers from order alone. None is 0 and the four weapons are
    /// 1 to 4. Hats, armor, pants, shoes and gloves follow in groups of four from 5 to 24, which is
    /// what puts the necklaces at the 25 to 28 noted below.
    /// </summary>
    public enum eItemID
    {
        None,

        Bow,
        Staff,
        Sword,
        AssassinSword,

        ClothHat,
        LeatherHat,
        ChainHat,
        PlateHat,

        ClothArmor,
        LeatherArmor,
        ChainArmor,
        PlateArmor,

        ClothPants,
        LeatherPants,
        ChainPants,
        PlatePants,

        ClothShoes,
        LeatherShoes,
        ChainShoes,
        PlateShoes,

        ClothGlove,
        LeatherGlove,
        ChainGlove,
        PlateGlove,

        // 목걸이 로브/가죽/사슬/판금 (25~28)
        NecklaceMage,
        NecklaceHunter,
        NecklaceDealer,
        NecklaceTanker,

        // 부적
        TrinketMage,
        TrinketHunter,
        TrinketDealer,
        TrinketTanker,

        // 반지
        RingMage,
        RingHunter,
        RingDealer,
        RingTanker,


        /// <summary>
        /// The special items take 37 to 41 and the materials from Essence 42 to SpritDead 57.
        /// Anything inserted above shifts these numbers, while the rune blocks keep theirs because
        /// each starts at an explicit value.
        /// </summary>
        FairyStone,
        AngleWing,
        OblivionBead,
        NicknameChangeScroll,
        BlessingJewel,

        Essence,
        Metal,
        Fabric,
        Panel,
        Powder,
        SynthesisMaterial,
        PromotionStone,
        StrangeEgg,
        MagicFlower,
        AncientStone,
        DragonTeeth,
        DragonWing,
        DragonHeart,
        EvilEssence,
        BlackBlood,
        SpritDead,

        /// <summary>
        /// Rare runes start at 2000 and count up by one, but their names skip every thirteenth
        /// number (12, 25, 38 and so on to 155), so a name's suffix is not its offset. RareRune11
        /// is 2011, RareRune13 is 2012, and RareRune26, with 12 and 25 skipped below it, is 2024.
        /// The 156 members end at RareRune167, 2155.
        /// </summary>
        RareRune0 = 2000,
        RareRune1,
        RareRune2,
        RareRune3,
        RareRune4,
        RareRune5,
        RareRune6,
        RareRune7,
        RareRune8,
        RareRune9,
        RareRune10,
        RareRune11,
        RareRune13,
        RareRune14,
        RareRune15,
        RareRune16,
        RareRune17,
        RareRune18,
        RareRune19,
        RareRune20,
        RareRune21,
        RareRune22,
        RareRune23,
        RareRune24,
        RareRune26,
        RareRune27,
        RareRune28,
        RareRune29,
        RareRune30,
        RareRune31,
        RareRune32,
        RareRune33,
        RareRune34,
        RareRune35,
        RareRune36,
        RareRune37,
        RareRune39,
        RareRune40,
        RareRune41,
        RareRune42,
        RareRune43,
        RareRune44,
        RareRune45,
        RareRune46,
        RareRune47,
        RareRune48,
        RareRune49,
        RareRune50,
        RareRune52,
        RareRune53,
        RareRune54,
        RareRune55,
        RareRune56,
        RareRune57,
        RareRune58,
        RareRune59,
        RareRune60,
        RareRune61,
        RareRune62,
        RareRune63,
        RareRune65,
        RareRune66,
        RareRune67,
        RareRune68,
        RareRune69,
        RareRune70,
        RareRune71,
        RareRune72,
        RareRune73,
        RareRune74,
        RareRune75,
        RareRune76,
        RareRune78,
        RareRune79,
        RareRune80,
        RareRune81,
        RareRune82,
        RareRune83,
        RareRune84,
        RareRune85,
        RareRune86,
        RareRune87,
        RareRune88,
        RareRune89,
        RareRune91,
        RareRune92,
        RareRune93,
        RareRune94,
        RareRune95,
        RareRune96,
        RareRune97,
        RareRune98,
        RareRune99,
        RareRune100,
        RareRune101,
        RareRune102,
        RareRune104,
        RareRune105,
        RareRune106,
        RareRune107,
        RareRune108,
        RareRune109,
        RareRune110,
        RareRune111,
        RareRune112,
        RareRune113,
        RareRune114,
        RareRune115,
        RareRune117,
        RareRune118,
        RareRune119,
        RareRune120,
        RareRune121,
        RareRune122,
        RareRune123,
        RareRune124,
        RareRune125,
        RareRune126,
        RareRune127,
        RareRune128,
        RareRune130,
        RareRune131,
        RareRune132,
        RareRune133,
        RareRune134,
        RareRune135,
        RareRune136,
        RareRune137,
        RareRune138,
        RareRune139,
        RareRune140,
        RareRune141,
        RareRune143,
        RareRune144,
        RareRune145,
        RareRune146,
        RareRune147,
        RareRune148,
        RareRune149,
        RareRune150,
        RareRune151,
        RareRune152,
        RareRune153,
        RareRune154,
        RareRune156,
        RareRune157,
        RareRune158,
        RareRune159,
        RareRune160,
        RareRune161,
        RareRune162,
        RareRune163,
        RareRune164,
        RareRune165,
        RareRune166,
        RareRune167,

      
        /// <summary>
        /// Epic runes repeat the rare pattern at 2200, with the same 156 names and the same gaps,
        /// ending at EpicRune167 = 2355; an epic rune's number is the rare rune's with the same
        /// suffix plus 200.
        /// </summary>
        EpicRune0 = 2200,
        EpicRune1,
        EpicRune2,
        EpicRune3,
        EpicRune4,
        EpicRune5,
        EpicRune6,
        EpicRune7,
        EpicRune8,
        EpicRune9,
        EpicRune10,
        EpicRune11,
        EpicRune13,
        EpicRune14,
        EpicRune15,
        EpicRune16,
        EpicRune17,
        EpicRune18,
        EpicRune19,
        EpicRune20,
        EpicRune21,
        EpicRune22,
        EpicRune23,
        EpicRune24,
        EpicRune26,
        EpicRune27,
        EpicRune28,
        EpicRune29,
        EpicRune30,
        EpicRune31,
        EpicRune32,
        EpicRune33,
        EpicRune34,
        EpicRune35,
        EpicRune36,
        EpicRune37,
        EpicRune39,
        EpicRune40,
        EpicRune41,
        EpicRune42,
        EpicRune43,
        EpicRune44,
        EpicRune45,
        EpicRune46,
        EpicRune47,
        EpicRune48,
        EpicRune49,
        EpicRune50,
        EpicRune52,
        EpicRune53,
        EpicRune54,
        EpicRune55,
        EpicRune56,
        EpicRune57,
        EpicRune58,
        EpicRune59,
        EpicRune60,
        EpicRune61,
        EpicRune62,
        EpicRune63,
        EpicRune65,
        EpicRune66,
        EpicRune67,
        EpicRune68,
        EpicRune69,
        EpicRune70,
        EpicRune71,
        EpicRune72,
        EpicRune73,
        EpicRune74,
        EpicRune75,
        EpicRune76,
        EpicRune78,
        EpicRune79,
        EpicRune80,
        EpicRune81,
        EpicRune82,
        EpicRune83,
        EpicRune84,
        EpicRune85,
        EpicRune86,
        EpicRune87,
        EpicRune88,
        EpicRune89,
        EpicRune91,
        EpicRune92,
        EpicRune93,
        EpicRune94,
        EpicRune95,
        EpicRune96,
        EpicRune97,
        EpicRune98,
        EpicRune99,
        EpicRune100,
        EpicRune101,
        EpicRune102,
        EpicRune104,
        EpicRune105,
        EpicRune106,
        EpicRune107,
        EpicRune108,
        EpicRune109,
        EpicRune110,
        EpicRune111,
        EpicRune112,
        EpicRune113,
        EpicRune114,
        EpicRune115,
        EpicRune117,
        EpicRune118,
        EpicRune119,
        EpicRune120,
        EpicRune121,
        EpicRune122,
        EpicRune123,
        EpicRune124,
        EpicRune125,
        EpicRune126,
        EpicRune127,
        EpicRune128,
        EpicRune130,
        EpicRune131,
        EpicRune132,
        EpicRune133,
        EpicRune134,
        EpicRune135,
        EpicRune136,
        EpicRune137,
        EpicRune138,
        EpicRune139,
        EpicRune140,
        EpicRune141,
        EpicRune143,
        EpicRune144,
        EpicRune145,
        EpicRune146,
        EpicRune147,
        EpicRune148,
        EpicRune149,
        EpicRune150,
        EpicRune151,
        EpicRune152,
        EpicRune153,
        EpicRune154,
        EpicRune156,
        EpicRune157,
        EpicRune158,
        EpicRune159,
        EpicRune160,
        EpicRune161,
        EpicRune162,
        EpicRune163,
        EpicRune164,
        EpicRune165,
        EpicRune166,
        EpicRune167,

        /// <summary>
        /// Legend runes repeat the pattern at 2400, ending at LegendRune167 = 2555; each is the
        /// epic rune with the same suffix plus 200.
        /// </summary>
        LegendRune0 = 2400,
        LegendRune1,
        LegendRune2,
        LegendRune3,
        LegendRune4,
        LegendRune5,
        LegendRune6,
        LegendRune7,
        LegendRune8,
        LegendRune9,
        LegendRune10,
        LegendRune11,
        LegendRune13,
        LegendRune14,
        LegendRune15,
        LegendRune16,
        LegendRune17,
        LegendRune18,
        LegendRune19,
        LegendRune20,
        LegendRune21,
        LegendRune22,
        LegendRune23,
        LegendRune24,
        LegendRune26,
        LegendRune27,
        LegendRune28,
        LegendRune29,
        LegendRune30,
        LegendRune31,
        LegendRune32,
        LegendRune33,
        LegendRune34,
        LegendRune35,
        LegendRune36,
        LegendRune37,
        LegendRune39,
        LegendRune40,
        LegendRune41,
        LegendRune42,
        LegendRune43,
        LegendRune44,
        LegendRune45,
        LegendRune46,
        LegendRune47,
        LegendRune48,
        LegendRune49,
        LegendRune50,
        LegendRune52,
        LegendRune53,
        LegendRune54,
        LegendRune55,
        LegendRune56,
        LegendRune57,
        LegendRune58,
        LegendRune59,
        LegendRune60,
        LegendRune61,
        LegendRune62,
        LegendRune63,
        LegendRune65,
        LegendRune66,
        LegendRune67,
        LegendRune68,
        LegendRune69,
        LegendRune70,
        LegendRune71,
        LegendRune72,
        LegendRune73,
        LegendRune74,
        LegendRune75,
        LegendRune76,
        LegendRune78,
        LegendRune79,
        LegendRune80,
        LegendRune81,
        LegendRune82,
        LegendRune83,
        LegendRune84,
        LegendRune85,
        LegendRune86,
        LegendRune87,
        LegendRune88,
        LegendRune89,
        LegendRune91,
        LegendRune92,
        LegendRune93,
        LegendRune94,
        LegendRune95,
        LegendRune96,
        LegendRune97,
        LegendRune98,
        LegendRune99,
        LegendRune100,
        LegendRune101,
        LegendRune102,
        LegendRune104,
        LegendRune105,
        LegendRune106,
        LegendRune107,
        LegendRune108,
        LegendRune109,
        LegendRune110,
        LegendRune111,
        LegendRune112,
        LegendRune113,
        LegendRune114,
        LegendRune115,
        LegendRune117,
        LegendRune118,
        LegendRune119,
        LegendRune120,
        LegendRune121,
        LegendRune122,
        LegendRune123,
        LegendRune124,
        LegendRune125,
        LegendRune126,
        LegendRune127,
        LegendRune128,
        LegendRune130,
        LegendRune131,
        LegendRune132,
        LegendRune133,
        LegendRune134,
        LegendRune135,
        LegendRune136,
        LegendRune137,
        LegendRune138,
        LegendRune139,
        LegendRune140,
        LegendRune141,
        LegendRune143,
        LegendRune144,
        LegendRune145,
        LegendRune146,
        LegendRune147,
        LegendRune148,
        LegendRune149,
        LegendRune150,
        LegendRune151,
        LegendRune152,
        LegendRune153,
        LegendRune154,
        LegendRune156,
        LegendRune157,
        LegendRune158,
        LegendRune159,
        LegendRune160,
        LegendRune161,
        LegendRune162,
        LegendRune163,
        LegendRune164,
        LegendRune165,
        LegendRune166,
        LegendRune167,

        /// <summary>
        /// Max follows LegendRune167 and so is 2556. It is one past the highest id, not a count of
        /// items, since 58 to 1999, 2156 to 2199 and 2356 to 2399 hold no member.
        /// </summary>
        Max,
    }

    /// <summary>
    /// Five modes, numbered 0 to 4, with Max 5 as their count.
    /// </summary>
    public enum ePvPType
    {
        Normal, Season,
        BeginnerDaily, ExpertDaily,
        DailyStageClear,
        Max
    }

    /// <summary>
    /// Bronze2 is 0 and Challenger 9. Within each metal the "2" member comes first, so Bronze2 &lt;
    /// Bronze1 &lt; Silver2 by value, and comparing grades by number follows this declared order.
    /// </summary>
    public enum eRankGrade
    {
        Bronze2,
        Bronze1,
        Silver2,
        Silver1,
        Gold2,
        Gold1,
        Platinum,
        Diamond,
        Master,
        Challenger,
    }
}
