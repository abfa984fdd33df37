// Enums the game's files use without a declaration; order and values follow their callers.

// Index into WWWManager's cache of 25 forms, which stores CheckConnect at 2 and GetServerTime at 5.
public enum eServerAPIType
{
    GetDownloadURL, GetNewAppURL, CheckConnect = 2, GetVersion, SetBlock, GetServerTime = 5,
    LoadUserData, SaveUserData, SearchPvP, SendPvPWin, RankingList, GetUserInfo, VertifyBilling,
    GetPvPInfo, GetMyPvPInfo, BattleLogList, GetPvPRewardInfo, DeleteMail, GetEventList,
    SetSendDailyPackage, SendEventInfo, SendContact, GetAccountList, ChangeDevice,
}

public enum eServerResult { OK, ERROR, Success = OK, SUCCESS = OK }

// Loading is 0, so a result nobody has set yet still reads as loading.
public enum eLoadingDataResult { Loading, Done, Error }

// Every box closes with Confirm for its positive button; OK, Yes and Left are that button too.
public enum eMessageBoxResult { Confirm, Cancel, Close, OK = Confirm, Yes = Confirm, Left = Confirm }

// The name is the box's prefab and class name.
public enum eMessageBoxType
{
    None, SimpleConfirm, SimpleOK, AccountList, AllHeroList, Archivement, ArtifactShop, AutoEquipItem,
    BattleLog, HeroPromotion, HeroPromotionProgress, ItemConvert, ItemPromotion, ItemPromotionProgress,
    ItemReinforce, ItemSell, ItemSellFilter, ItemShop, ItemSortOption, ItemSynthesis, MailBox,
    MyArtifactList, MyAssetList, NeedAssetQuestion, NotEnoughAssetConfirm, NotEnoughItemConfirm, Notice,
    PurchaseConfirm, PvPReward, RandomBoxOpen, Ranking, RebirthConfirm, ReinforceProgress, RuneStatInfo,
    Setting, SettingAccount, SettingContact, SettingDeviceChange, SettingLanguage, SettingNickname,
    SettingPerformance, SettingPush, SettingSound, SettingUserIcon, SettingUserInfo, ShowUserInfo,
    SingleItemSell, SkillInfo, SynthesisItemSelect, TipDetailInfo,
}

// DPSInfo indexes by it; Normal and NormalGame are the stage game.
public enum eGameType { Stage, PvP, Dungeon, Normal = Stage, NormalGame = Stage }

public enum eToastType { NormalMessage, CenterMessage, EventMessage }
public enum eToastMessage { FullInventory, Full = FullInventory }

// Same order as the locale table's columns.
public enum eSupportLanguage { English, Korean, Japanese, ChineseSimplified, ChineseTreditional }

// Names are PlayerPrefs keys.
public enum eOptionType
{
    GamePerformance, EffectSoundOnOff, EffectSoundVolume, BackgroundSoundOnOff, BackgroundSoundVolume,
    GameLanguage, PushArlamOnOff,
}
public enum eOptionControl { Button, Slider }

// Menu arrays are indexed by it; Max is no menu.
public enum eMainManu { Hero, Quest, Inventory, Artifact, PvP, Store, Max }
public enum eHeroMenu { Main, HeroShop, DPS, TeamManagement, HeroInfo }
public enum eActivePopupType { None, Popup, MessageBox }
public enum PopupAnimationType { Open, Close }
public enum ePosDirection { Auto, Center, Left }
public enum eSwipeDirection { Left, Right, Up, Down }

// Unity layer numbers (SystemPopupManager keeps 11 for its own popups).
public enum eLayerType { UI = 5, MessageBox = 10 }

// Names are the Resources folders under Prefabs.
public enum eGamePrefabType { UI, Unit, Bullet, Effect }

// None means the currency atlas.
public enum eAtlasType { None, UIIcon, ShopIcon, SpellIcon1, SpellIcon2, SpellIcon3 }
public enum eAlramType { Archivement, Mail }
public enum eFadeType { FadeIn, FadeOut }
public enum eFadeEffectType { Mesh }
public enum eEmoticonType { Smile1 }
public enum eBuffMenuType { Pause, Speed }

// The tutorial steps through these one by one (GuideManager adds 1).
public enum eGuideStep
{
    Welcome1, Welcome2, Welcome3, Welcome4, Welcome5, Welcome6, QuestOpen1, QuestOpen2,
    QuestOpenComplete1, QuestOpenComplete2, QuestOpenComplete3, AutoQuest1, AutoQuest2, AutoQuestComplete1,
    HeroLevelUp1, HeroLevelUp2, HeroLevelUp3, HeroLevelUpComplete1, HeroLevelUpComplete2,
    HeroLevelUpComplete3, StageClear1, StageClear2,
}

// MissionData makes missions 0 to 22 in this order.
public enum eMissionID
{
    QuestOpen, SetQuestAuto, HeroLevelUp, AutoEquipItem, RuneEquip, ItemExtract, ItemReinforce, StageClear,
    Rebirth, HeroReinforce, HeroSkillLevelUp, HeroPromote, HeroPurchase, HeroFormation, ReQuestOpen,
    ReSetQuestAuto, ReHeroLevelUp, DungeonClear, ArtifactPurchase, ArtifactAllocate, FreeGameSpeedUse,
    BeginnerPvP, MissionAllClear,
}

// ArchivementData makes achievements 0 to 9 in this order.
public enum eArchivementID
{
    ClearStage, RebirthCount, TeamMember, ArtifactList, RebirthPoint, NormalPvPWin, SeasonPvPWin,
    BeginnerPvPWin, ExpertPvPWin, ClearDungeon,
}
public enum eArchivementType { STAGE_CLEAR_10, STAGE_CLEAR_50, STAGE_CLEAR_100, STAGE_CLEAR_300, STAGE_CLEAR_500 }
public enum eLeaderBoardType { HERO_STAGE_LEVEL, STAGE_CLEAR_RANKING }

// StoreData makes items 0 to 35 in this order; FreeJewel is not in the list.
public enum eStoreItemID
{
    FreeSpeed2X, FreeCoin, RandomRuneB, RandomWeaponB, RandomArmorB, RandomAccessoryB, StageJump100A,
    GoldToSilver1, GoldToSilver2, GoldToSilver3, GoldToSilver4, GoldToSilver5, StageJump100B, BlessingJewel,
    IncreaseMaxCountForDungeonTicket, IncreaseMaxCountForPvPTicket, RandomRuneAS1, RandomWeaponAS1,
    RandomArmorAS1, RandomAccessoryAS1, PaidSpeed2X, RandomRuneAS2, RandomWeaponAS2, RandomArmorAS2,
    RandomAccessoryAS2, JewelToGold1, JewelToGold2, JewelToGold3, JewelToGold4, DailyJewelPackage,
    CashToJewel1, CashToJewel2, CashToJewel3, CashToJewel4, CashToJewel5, CashToJewel6, FreeJewel,
}

// The store tab index is the value; StoreInfo names the same shops *Shop.
public enum eStoreType
{
    Free, Gold, HonorPoint, Jewel, Cash,
    FreeShop = Free, GoldShop = Gold, HonorShop = HonorPoint, JewelShop = Jewel, CashShop = Cash,
}

// Index into the saved sort flags (default "1,0,1,0,0,0,"); InventoryManager uses the second names.
public enum eItemSortOption
{
    OrderByDesc, OrderByAsc, OptionItemType, OptionItemQuality, OptionItemReinforceLevel, OptionItemLock, Max,
    LowToHigh = OrderByAsc, Category = OptionItemType, ItemGrade = OptionItemQuality,
    ReinforceLevel = OptionItemReinforceLevel, Lock = OptionItemLock,
}

// Index into the saved sell flags, in ItemSellFilter's order; InventoryManager uses the second names.
public enum eItemSellOption
{
    Rune, Equip, Etc, QualityC, QualityB, QualityA, QualityS, Max,
    Stone = Rune, ETC = Etc, I = QualityC, II = QualityB, III = QualityA, IV = QualityS,
}

public enum eItemType { None, Equipment, Consumeable, Material, Rune, Artifact, SkillEnforceItem }
public enum eEquipmentCategoryType { Weapon, Armor, Accessory }
public enum eEquipmentType { Weapon = 1, Helmet, Armor, Pants, Boots, Glove, Necklace, Trinket, Ring }
public enum eWeaponType { None, Sword, Bow, Staff }
public enum eArmorType { None, Fabric, Leather, Chain, Plate }
public enum eConsumeType
{
    Portion, Card, RandomEquipmentItem, RandomWeaponItem, RandomArmorItem, RandomAccessoryItem, RandomReinforceItem,
}
public enum eStatValueType { Long, Float }

public enum eFormationType { All, Stage, PvP }
public enum eDungeonType { Swamp, DragonLair, Hell }
public enum eDamageType { PhysicsDamage, MagicDamage, Heal, None }
public enum eTargetType { Enemy, Ally, Self, None }
public enum eBuffType { None, Buff, Debuff }
public enum eConditionToUse { None, BelowValue }
public enum eSkillType { Active, ActiveStand, Passive, Buff, ActiveDebuff, Debuff, ActiveSelf }
public enum eSkillEffectType
{
    None, Stun, InvincibleAll, InvinciblePhysics, InvincibleMagic, ReduceDamage, AttackSpeedUp,
    AttackDamageReduce, Chilling, Clean, BloodLust, LastHit, HPSteel, DotHeal, Blessing,
    AllDamageHitRateReduce, PoisonCloud, DamageReflect, Gigantic, RageOfBlood,
}
public enum eLevelUpIncreaseType
{
    StunDurationTimeIncrease, DamageIncrease, CoolTimeDecrease, TargetCountIncrease, SkillDurationTimeIncrease,
    AttackSpeedIncrease, EnemyHitRateReduce, DamageDecrease, HealAmountIncrease, MaxHPIncrease,
    HealAmountPercentIncrease, HPReduceRate, HPSteelRate, DamageReflectRate,
}
public enum eBulletType { Direct, FlyToGoal, FlyToDirection, DelayDamage, CurveToGoal, Bullet }

// Names are prefab names; the first block travels (EffectManager), the rest apply in place.
public enum eEffectType
{
    CFX4_PlasmaBall, Bomb, Bolt, ElvenArrow, MagicMissile, RainbowBall, BigFireBall, Meteo, FireRock,
    CFX3_IceBall_A, CFX3_LightBall_A, ArcaneFlash, ArrowFX_Fire, Arrow1, BlueLaserObj, WaterMissle,
    PoisonMissile, DarkSoulMissile, ArcaneFlash2, FireballFlash, GreenfireFlash, SkullMissile, DarknessArrow,
    MagicArrow, Spear, FireHorseMassive, WaterHorseMassive, IceHammer, LightningBall, StunEffect, VisionBuff,
    Blind, FireRain,
    ArcaneFlashExplosion, BigFireBallExplosion, BlackHole, BlackHoleExplosion, Blessing, BloodEffect1Flash,
    BloodLust, BlueSparkleShield, CFX_SpikyAura_Character, Clean, DarkExplosion, DarknessArrowExplosion,
    DeathExplosion, DotHeal, ElectricExplosion, FX_Gore, FireballExplosion, GodShield, GreenFireExplosion,
    GroundImpact, GroundRockHit, HealEffect1, HitEffect1, HolyDefense, HolyFlash, IceExplosion, LevelUpEffect,
    LightningBolt, MagicRing, MegaFire, MeteoExplosion, PoisonCloud, PoisonExplosion, RageOfBlood,
    RainbowExplosion, RedSparkleShield, SkullMissileExplosion, SleepyEffect, Smoke, WaterMissleExplosion,
}

namespace ClientEnums
{
    public enum eCharacterStatType { All, HeroAbility, Equipment, Etc }
}

namespace Stores
{
    // The saved GameLanguage option: 0 is automatic, then the order of SettingLanguage's buttons.
    public enum eOptionProperty { KO = 1, EN, JP, CN }
}
