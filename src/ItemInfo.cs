/*
 * Holds one inventory item's identity, quality, reinforcement, stack count and equip state. From
 * these it derives the item's display text, sprite and color, its stat bonuses, and the costs and
 * odds of reinforcing, promoting, converting, buying and selling. Once itemID, itemQuality,
 * itemType, equipmentType and armorType are set, SetData prepares stats for equipment and runes.
 * SetItemStat replaces statAddList from the per-item table, but only for the Equipment item type;
 * SetStatPower then fills a per-quality value into every entry the list holds. GetStatLongValue,
 * GetStatFloatValue and GetItemBattlePower scale those stored values by count and reinforceLevel
 * at read time. So a quality change needs SetData again, while a change to reinforceLevel or count
 * does not. SetSaveData and LoadSaveData move five values through i1.a in a fixed slot order.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using Server1;

public class ItemInfo : ItemInfoClass
{
    #region Member Variable
    /// <summary>
    /// JsonFx leaves each field marked JsonIgnore out of JSON written from this object and does not
    /// fill it when reading. itemID selects the name, sprite, stat table and purchase rules below.
    /// </summary>
    [JsonIgnore]
    public eItemID itemID;
    /// <summary>
    /// Most switches compare quality by name, but several places use its number. SetItemStat keeps
    /// (int)itemQuality + 1 stat entries, and the promotion, synthesis and essence counts multiply
    /// by it. The enum's numeric order therefore matters.
    /// </summary>
    [JsonIgnore]
    public eItemQuality itemQuality;
    /// <summary>
    /// Gate for CanAddToStack; when false, stacking is refused whatever count is.
    /// </summary>
    [JsonIgnore]
    public bool canStack;
    [JsonIgnore]
    public eItemID upperItemID;
    [JsonIgnore]
    public eEquipmentType equipmentType;
    [JsonIgnore]
    public eWeaponType weaponType;
    [JsonIgnore]
    public eArmorType armorType;
    /// <summary>
    /// Set false by Reset, SetEmpty and SetUnequip; IsEquipped only reports it.
    /// </summary>
    [JsonIgnore]
    public bool equipped;
    /// <summary>
    /// Cleared by SetUnequip but left in place by SetEmpty.
    /// </summary>
    [JsonIgnore]
    public UserCharacterInfo equippedCharacter;
    [JsonIgnore]
    public eEquipSlotType equippedSlotType;
    [JsonIgnore]
    public eEquipSlotType toEquipSlotType;
    /// <summary>
    /// Held in milliseconds. SetDuration writes it from minutes, and GetDurationMinute reads it
    /// back as whole minutes.
    /// </summary>
    [JsonIgnore]
    public float duration;
    [JsonIgnore]
    public ItemInfo orgItem;
    /// <summary>
    /// CanConvert refuses S quality whatever this flag says.
    /// </summary>
    [JsonIgnore]
    public bool canConvert;
    [JsonIgnore]
    public bool canCombination;
    /// <summary>
    /// When true, SetData overwrites maxStackCount with MAX_COUNT after building stats. SetData
    /// returns before reaching that step for items that are not equipment or runes.
    /// </summary>
    [JsonIgnore]
    public bool equipmentable;
    [JsonIgnore]
    public int tempLevel;
    /// <summary>
    /// Only changes the consumable label returned by GetItemTypeString.
    /// </summary>
    [JsonIgnore]
    public bool isItemRandomBox;
    /// <summary>
    /// SetEmpty tells this slot to empty itself before dropping the reference. SetUnequip drops the
    /// reference without telling the slot.
    /// </summary>
    [JsonIgnore]
    public Item itemSlot;
    /// <summary>
    /// ObscuredInt converts implicitly to and from int. This value is read by the stat getters as
    /// reinforceLevel + 1, and also by the reinforce costs and odds, CanItemUpgrade and the sell
    /// amount.
    /// </summary>
    [JsonIgnore]
    public ObscuredInt reinforceLevel = 0;
    /// <summary>
    /// Starts at 1, and Reset restores 1. Besides the stack size, it multiplies long stats (count ×
    /// 0.5) and quality power. IsMaxLevel compares it with maxStackCount.
    /// </summary>
    [JsonIgnore]
    public ObscuredInt count = 1;
    /// <summary>
    /// Saved in slot 4 of SetSaveData through ToInt and restored through ToBool.
    /// </summary>
    [JsonIgnore]
    public ObscuredBool itemLock = false;
    
    /// <summary>
    /// Both caps are 30. SetData copies MAX_COUNT into maxStackCount for equipmentable items.
    /// MAX_REINFORCE_LEVEL is where CanReinforce stops and is what GetMaxReinforceLevel returns.
    /// </summary>
    [JsonIgnore]
    ObscuredInt MAX_COUNT = 30;
    [JsonIgnore]
    ObscuredInt MAX_REINFORCE_LEVEL = 30;
    [JsonIgnore]
    public string tooltip = string.Empty;
    /// <summary>
    /// Shown under the colored name by GetItemShortTooltip.
    /// </summary>
    [JsonIgnore]
    public string shortTooltip = string.Empty;
    /// <summary>
    /// Starts at 30 and is replaced by SetMaxStackCount or SetData. It is read by CanAddToStack,
    /// IsMaxLevel, GetMaxStackCount, GetMaxLevel and the non-equipment branch of
    /// GetItemQualityPower.
    /// </summary>
    [JsonIgnore]
    ObscuredInt maxStackCount = 30;
    /// <summary>
    /// Defaults to Equipment, so an item whose type is never set takes the equipment paths in
    /// SetItemStat, GetItemQualityPower, GetItemTypeLevel and GetAssetAmountForSell.
    /// </summary>
    [JsonIgnore]
    public eItemType itemType = eItemType.Equipment;
    /// <summary>
    /// Starts empty. SetItemStat swaps in a new list for Equipment items, while AddStat appends to
    /// whichever list is current. ShallowCopy shares this same list object between the original and
    /// the copy.
    /// </summary>
    [JsonIgnore]
    public List<StatAddInfo> statAddList = new List<StatAddInfo>();
    [JsonIgnore]
    public eConsumeType consumeType = eConsumeType.Portion;
    [JsonIgnore]
    public bool canLevelUp = true; // 레벨업 가능 여부
    [JsonIgnore]
    public bool canDrop = true; // 플레이어가 직접 드롭하거나, drop 시킬 수 있는 아이템 여부
    #endregion

    /// <summary>
    /// Cache for GetItemName. ShallowCopy carries it over, so a copy whose itemID or itemQuality
    /// changes after the name was first read keeps the old name.
    /// </summary>
    string itemName = string.Empty;
    public ItemInfo()
    {

    }

    /// <summary>
    /// Fills the cache on the first non-empty result. An empty name from GetJustItemName is not
    /// stored, so an unknown ID is looked up again on every call. A name once stored stays even if
    /// itemID or itemQuality change later.
    /// </summary>
    public string GetItemName()
    {
        if (itemName == string.Empty)
            itemName = GetJustItemName();
        return itemName;
    }

    /// <summary>
    /// Runes get one shared name regardless of itemID. Fixed items map one ID to one localized
    /// name. Material IDs pick the name by quality, with C and any unlisted quality falling to the
    /// default branch. IDs not listed return an empty string.
    /// </summary>
    string GetJustItemName()
    {
        if (IsRune()) return Locale.Text("룬");

        switch (itemID)
        {
            // 무기
            case eItemID.Bow: return Locale.Text("사냥꾼의 활");
            case eItemID.Staff: return Locale.Text("고대의 지팡이");
            case eItemID.Sword: return Locale.Text("성기사의 검");
            case eItemID.AssassinSword: return Locale.Text("암살자의 검");
            // 머리
            case eItemID.ClothHat: return Locale.Text("탐험대 모자");
            case eItemID.LeatherHat: return Locale.Text("자객의 모자");
            case eItemID.ChainHat: return Locale.Text("검투사의 투구");
            case eItemID.PlateHat: return Locale.Text("공포 투구");
            // 몸통
            case eItemID.ClothArmor: return Locale.Text("비전 로브");
            case eItemID.LeatherArmor: return Locale.Text("유령 튜닉");
            case eItemID.ChainArmor: return Locale.Text("전쟁 갑옷");
            case eItemID.PlateArmor: return Locale.Text("불멸의 갑옷");
            // 바지
            case eItemID.ClothPants: return Locale.Text("영혼의 바지");
            case eItemID.LeatherPants: return Locale.Text("용 가죽 바지");
            case eItemID.ChainPants: return Locale.Text("용 비늘 바지");
            case eItemID.PlatePants: return Locale.Text("판금 바지");
            // 신발
            case eItemID.ClothShoes: return Locale.Text("마법사 신발");
            case eItemID.LeatherShoes: return Locale.Text("사냥꾼의 신발");
            case eItemID.ChainShoes: return Locale.Text("검투사의 장화");
            case eItemID.PlateShoes: return Locale.Text("황금 장화");
            // 장갑
            case eItemID.ClothGlove: return Locale.Text("어둠의 장갑");
            case eItemID.LeatherGlove: return Locale.Text("추적자의 장갑");
            case eItemID.ChainGlove: return Locale.Text("경비대장의 장갑");
            case eItemID.PlateGlove: return Locale.Text("죽음의 장갑");
            // 목걸이
            case eItemID.NecklaceDealer: return Locale.Text("암살자의 목걸이");
            case eItemID.NecklaceMage: return Locale.Text("마법사의 목걸이");
            case eItemID.NecklaceHunter: return Locale.Text("사냥꾼의 목걸이");
            case eItemID.NecklaceTanker: return Locale.Text("강인함의 목걸이");
            // 발찌
            case eItemID.TrinketDealer: return Locale.Text("전사의 장신구");
            case eItemID.TrinketMage: return Locale.Text("마법사의 장신구");
            case eItemID.TrinketHunter: return Locale.Text("사냥꾼의 장신구");
            case eItemID.TrinketTanker: return Locale.Text("수호자의 장신구");
            // 반지
            case eItemID.RingMage: return Locale.Text("대마법사의 반지");
            case eItemID.RingHunter: return Locale.Text("사냥꾼의 인장");
            case eItemID.RingDealer: return Locale.Text("암살의 인장");
            case eItemID.RingTanker: return Locale.Text("대장장의 고리");
            // 기타 아이템
            case eItemID.FairyStone: return Locale.Text("요정의 수정");
            case eItemID.AngleWing: return Locale.Text("천사의 날개");
            case eItemID.OblivionBead: return Locale.Text("망각의 구슬");
            case eItemID.NicknameChangeScroll: return Locale.Text("닉네임 변경권");
            case eItemID.BlessingJewel: return Locale.Text("축복의 보석");
            // Material
            case eItemID.Essence:
                switch (itemQuality)
                {
                    case eItemQuality.B: return Locale.Text("빛나는 정수");
                    case eItemQuality.A: return Locale.Text("찬란한 정수");
                    case eItemQuality.S: return Locale.Text("신비한 정수");
                    default: return Locale.Text("정수");
                }
            case eItemID.Metal:
                switch (itemQuality)
                {
                    case eItemQuality.B: return Locale.Text("강철 주괴");
                    case eItemQuality.A: return Locale.Text("황금 주괴");
                    case eItemQuality.S: return Locale.Text("티타늄 주괴");
                    default: return Locale.Text("철 주괴");
                }
            case eItemID.Fabric:
                switch (itemQuality)
                {
                    case eItemQuality.B: return Locale.Text("비단 옷감");
                    case eItemQuality.A: return Locale.Text("마법 옷감");
                    case eItemQuality.S: return Locale.Text("천사의 옷감");
                    default: return Locale.Text("리넨 옷감");
                }
            case eItemID.Panel:
                switch (itemQuality)
                {
                    case eItemQuality.B: return Locale.Text("강철판");
                    case eItemQuality.A: return Locale.Text("황금판");
                    case eItemQuality.S: return Locale.Text("티타늄판");
                    default: return Locale.Text("철판");
                }
            case eItemID.Powder:
                switch (itemQuality)
                {
                    case eItemQuality.B: return Locale.Text("은 가루");
                    case eItemQuality.A: return Locale.Text("금 가루");
                    case eItemQuality.S: return Locale.Text("마법 가루");
                    default: return Locale.Text("철 가루");
                }
            // Only B and A are listed for synthesis material and promotion stone, so S quality
            // also gets the default name here.
            case eItemID.SynthesisMaterial:
                switch (itemQuality)
                {
                    case eItemQuality.B: return Locale.Text("고급 합성액");
                    case eItemQuality.A: return Locale.Text("마법 합성액");
                    default: return Locale.Text("합성액");
                }
            case eItemID.PromotionStone:
                switch (itemQuality)
                {
                    case eItemQuality.B: return Locale.Text("빛나는 승급석");
                    case eItemQuality.A: return Locale.Text("찬란한 승급석");
                    default: return Locale.Text("승급석");
                }
            case eItemID.StrangeEgg: return Locale.Text("이상한 알");
            case eItemID.MagicFlower: return Locale.Text("마력깃든 꽃");
            case eItemID.AncientStone: return Locale.Text("고대의 돌");
            case eItemID.DragonTeeth: return Locale.Text("용의 이빨");
            case eItemID.DragonWing: return Locale.Text("용의 날개");
            case eItemID.DragonHeart: return Locale.Text("용의 심장");
            case eItemID.EvilEssence: return Locale.Text("악마의 정수");
            case eItemID.BlackBlood: return Locale.Text("검은 피");
            case eItemID.SpritDead: return Locale.Text("망자의 영혼");
        }

        return string.Empty;
    }

    /// <summary>
    /// Frame sprite names by quality; any quality outside C, B, A and S returns an empty string.
    /// </summary>
    public string GetItemQualityFrame()
    {
        switch (itemQuality)
	    {
            case eItemQuality.C: return "icon_frame2"; // 회색
            case eItemQuality.B: return "icon_frame3"; // 초록
            case eItemQuality.A: return "icon_frame4"; // 노랑
            case eItemQuality.S: return "icon_frame5"; // 보라
	    }
        return string.Empty;
    }

    /// <summary>
    /// Runes map A and S to their own sprites and every other quality to a third. Most equipment
    /// IDs switch on quality and break to the final empty string on an unlisted quality.
    /// Accessories have no C case, so a C accessory gets an empty string, as do IDs not listed at
    /// all, such as FairyStone. The first five materials fall back to their C sprite.
    /// </summary>
    public string GetSprite()
    {
        if (IsRune())
        {
            switch (itemQuality)
            {
                case eItemQuality.A: return "Ruin Stone_00";
                case eItemQuality.S: return "Ruin Stone_03";
                default: return "Ruin Stone_02";
            }
        }

        switch (itemID)
        {
            // Weapon
            case eItemID.Bow:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "bow1";
                    case eItemQuality.B: return "bow2";
                    case eItemQuality.A: return "bow3";
                    case eItemQuality.S: return "bow4";
                }
                break;
            case eItemID.Staff:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "staff1";
                    case eItemQuality.B: return "staff2";
                    case eItemQuality.A: return "staff3";
                    case eItemQuality.S: return "staff4";
                }
                break;
            case eItemID.Sword:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "sword1";
                    case eItemQuality.B: return "sword2";
                    case eItemQuality.A: return "sword3";
                    case eItemQuality.S: return "sword4";
                }
                break;
            case eItemID.AssassinSword:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "assassinsword1";
                    case eItemQuality.B: return "assassinsword2";
                    case eItemQuality.A: return "assassinsword3";
                    case eItemQuality.S: return "assassinsword4";
                }
                break;
            // Helmet
            case eItemID.ClothHat:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Mage Hat1";
                    case eItemQuality.B: return "Mage Hat2";
                    case eItemQuality.A: return "Mage Hat3";
                    case eItemQuality.S: return "Mage Hat4";
                }
                break;
            case eItemID.LeatherHat:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Warrior Hat_1";
                    case eItemQuality.B: return "Warrior Hat_2";
                    case eItemQuality.A: return "Warrior Hat_3";
                    case eItemQuality.S: return "Warrior Hat_4";
                }
                break;
            case eItemID.ChainHat:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Light Helm_1";
                    case eItemQuality.B: return "Light Helm_2";
                    case eItemQuality.A: return "Light Helm_3";
                    case eItemQuality.S: return "Light Helm_4";
                }
                break;
            case eItemID.PlateHat:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "metal helm1";
                    case eItemQuality.B: return "metal helm2";
                    case eItemQuality.A: return "metal helm3";
                    case eItemQuality.S: return "metal helm4";
                }
                break;
            case eItemID.ClothArmor:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Mage Robe_1";
                    case eItemQuality.B: return "Mage Robe_2";
                    case eItemQuality.A: return "Mage Robe_3";
                    case eItemQuality.S: return "Mage Robe_4";
                }
                break;
            case eItemID.LeatherArmor:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Light Armor_1";
                    case eItemQuality.B: return "Light Armor_2";
                    case eItemQuality.A: return "Light Armor_3";
                    case eItemQuality.S: return "Light Armor_4";
                }
                break;
            case eItemID.ChainArmor:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Heavy Armor_1";
                    case eItemQuality.B: return "Heavy Armor_2";
                    case eItemQuality.A: return "Heavy Armor_3";
                    case eItemQuality.S: return "Heavy Armor_4";
                }
                break;
            case eItemID.PlateArmor:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "metal chest plate1";
                    case eItemQuality.B: return "metal chest plate2";
                    case eItemQuality.A: return "metal chest plate3";
                    case eItemQuality.S: return "metal chest plate4";
                }
                break;
            case eItemID.ClothPants:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Mage Pants_1";
                    case eItemQuality.B: return "Mage Pants_2";
                    case eItemQuality.A: return "Mage Pants_3";
                    case eItemQuality.S: return "Mage Pants_4";
                }
                break;
            case eItemID.LeatherPants:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Light Pants_1";
                    case eItemQuality.B: return "Light Pants_2";
                    case eItemQuality.A: return "Light Pants_3";
                    case eItemQuality.S: return "Light Pants_4";
                }
                break;
            case eItemID.ChainPants:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Heavy Legging_1";
                    case eItemQuality.B: return "Heavy Legging_2";
                    case eItemQuality.A: return "Heavy Legging_3";
                    case eItemQuality.S: return "Heavy Legging_4";
                }
                break;
            case eItemID.PlatePants:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "metal pants1";
                    case eItemQuality.B: return "metal pants2";
                    case eItemQuality.A: return "metal pants3";
                    case eItemQuality.S: return "metal pants4";
                }
                break;
            case eItemID.ClothShoes:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Mage Shoe_1";
                    case eItemQuality.B: return "Mage Shoe_2";
                    case eItemQuality.A: return "Mage Shoe_3";
                    case eItemQuality.S: return "Mage Shoe_4";
                }
                break;
            case eItemID.LeatherShoes:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Light Boot_1";
                    case eItemQuality.B: return "Light Boot_2";
                    case eItemQuality.A: return "Light Boot_3";
                    case eItemQuality.S: return "Light Boot_4";
                }
                break;
            case eItemID.ChainShoes:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Heavy Boots_1";
                    case eItemQuality.B: return "Heavy Boots_2";
                    case eItemQuality.A: return "Heavy Boots_3";
                    case eItemQuality.S: return "Heavy Boots_4";
                }
                break;
            case eItemID.PlateShoes:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "metal boots1";
                    case eItemQuality.B: return "metal boots2";
                    case eItemQuality.A: return "metal boots3";
                    case eItemQuality.S: return "metal boots4";
                }
                break;
            case eItemID.ClothGlove:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Mage Glove_1";
                    case eItemQuality.B: return "Mage Glove_2";
                    case eItemQuality.A: return "Mage Glove_3";
                    case eItemQuality.S: return "Mage Glove_4";
                }
                break;
            case eItemID.LeatherGlove:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Leather Glove_1";
                    case eItemQuality.B: return "Leather Glove_2";
                    case eItemQuality.A: return "Leather Glove_3";
                    case eItemQuality.S: return "Leather Glove_4";
                }
                break;
            case eItemID.ChainGlove:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "Heavy Glove_1";
                    case eItemQuality.B: return "Heavy Glove_2";
                    case eItemQuality.A: return "Heavy Glove_3";
                    case eItemQuality.S: return "Heavy Glove_4";
                }
                break;
            case eItemID.PlateGlove:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "metal glove1";
                    case eItemQuality.B: return "metal glove2";
                    case eItemQuality.A: return "metal glove3";
                    case eItemQuality.S: return "metal glove4";
                }
                break;
            // 마법사 목걸이
            case eItemID.NecklaceMage:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "necklace_mage2";
                    case eItemQuality.A: return "necklace_mage3";
                    case eItemQuality.S: return "necklace_mage4";
                }
                break;
            // 정령사냥꾼 목걸이
            case eItemID.NecklaceHunter:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "necklace_hunter2";
                    case eItemQuality.A: return "necklace_hunter3";
                    case eItemQuality.S: return "necklace_hunter4";
                }
                break;
            // 암살자 목걸이
            case eItemID.NecklaceDealer:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "necklace_dealer2";
                    case eItemQuality.A: return "necklace_dealer3";
                    case eItemQuality.S: return "necklace_dealer4";
                }
                break;
            // 수호자 목걸이
            case eItemID.NecklaceTanker:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "necklace_dealer2";
                    case eItemQuality.A: return "necklace_dealer3";
                    case eItemQuality.S: return "necklace_dealer4";
                }
                break;
            // 마법사 발찌
            case eItemID.TrinketMage:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "trinket_mage2";
                    case eItemQuality.A: return "trinket_mage3";
                    case eItemQuality.S: return "trinket_mage4";
                }
                break;
            // 정령사냥꾼 발찌
            case eItemID.TrinketHunter:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "trinket_hunter2";
                    case eItemQuality.A: return "trinket_hunter3";
                    case eItemQuality.S: return "trinket_hunter4";
                }
                break;
            // 암살자 발찌
            case eItemID.TrinketDealer:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "trinket_dealer2";
                    case eItemQuality.A: return "trinket_dealer3";
                    case eItemQuality.S: return "trinket_dealer4";
                }
                break;
            // 수호자 발찌
            case eItemID.TrinketTanker:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "trinket_tanker2";
                    case eItemQuality.A: return "trinket_tanker3";
                    case eItemQuality.S: return "trinket_tanker4";
                }
                break;
            // 마법사 반지
            case eItemID.RingMage:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "ring_mage2";
                    case eItemQuality.A: return "ring_mage3";
                    case eItemQuality.S: return "ring_mage4";
                }
                break;
            // 정령사냥꾼 반지
            case eItemID.RingHunter:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "ring_hunter2";
                    case eItemQuality.A: return "ring_hunter3";
                    case eItemQuality.S: return "ring_hunter4";
                }
                break;
            // 암살자 반지
            case eItemID.RingDealer:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "ring_dealer2";
                    case eItemQuality.A: return "ring_dealer3";
                    case eItemQuality.S: return "ring_dealer4";
                }
                break;
            // 수호자 반지
            case eItemID.RingTanker:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "ring_tanker2";
                    case eItemQuality.A: return "ring_tanker3";
                    case eItemQuality.S: return "ring_tanker4";
                }
                break;
            // 망각의 구슬
            case eItemID.OblivionBead:
                return "element(water)_b_01";
            // 축복의 보석
            case eItemID.BlessingJewel:
                return "blessing_jewel";
            // Material
            case eItemID.Essence:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "essence_b";
                    case eItemQuality.A: return "essence_a";
                    case eItemQuality.S: return "essence_s";
                    default: return "essence_c";
                }
            case eItemID.Metal:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "metal_b";
                    case eItemQuality.A: return "metal_a";
                    case eItemQuality.S: return "metal_s";
                    default: return "metal_c";
                }
            case eItemID.Fabric:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "linen_b";
                    case eItemQuality.A: return "linen_a";
                    case eItemQuality.S: return "linen_s";
                    default: return "linen_c";
                }
            case eItemID.Panel:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "panel_b";
                    case eItemQuality.A: return "panel_a";
                    case eItemQuality.S: return "panel_s";
                    default: return "panel_c";
                }
            case eItemID.Powder:
                switch (itemQuality)
                {
                    case eItemQuality.B: return "powder_b";
                    case eItemQuality.A: return "powder_a";
                    case eItemQuality.S: return "powder_s";
                    default: return "powder_c";
                }
            // Only C, B and A are listed here and for the promotion stone, so S quality breaks out
            // to the empty string at the end.
            case eItemID.SynthesisMaterial:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "synthesismaterial_c";
                    case eItemQuality.B: return "synthesismaterial_b";
                    case eItemQuality.A: return "synthesismaterial_a";
                }
                break;
            // Consume
            case eItemID.PromotionStone:
                switch (itemQuality)
                {
                    case eItemQuality.C: return "runestone_c";
                    case eItemQuality.B: return "runestone_b";
                    case eItemQuality.A: return "runestone_a";
                }
                break;
            case eItemID.StrangeEgg: return "strange_egg";
            case eItemID.MagicFlower: return "magic_flower";
            case eItemID.AncientStone: return "0033_runestone_64";
            // The trailing comments give the item's display name beside a sprite name that does
            // not match it.
            case eItemID.DragonTeeth: return "bn_006"; // "용의 이빨";
            case eItemID.DragonWing: return "dragon_wing";
            case eItemID.DragonHeart: return "dragon_heart";
            case eItemID.EvilEssence: return "bottlel_b_01"; // "약한 영혼의 정수";
            case eItemID.BlackBlood: return "Large Potion_03"; // "검은 피";
            case eItemID.SpritDead: return "SpritDead"; // "망자의 영혼";
        }

        return string.Empty;
    }

    /// <summary>
    /// Builds a fresh list of four stat types for each listed equipment ID. Each entry has only
    /// statType set; SetStatPower fills its value later. Order is meaningful because SetItemStat
    /// keeps a prefix sized by quality, so the first types in each list appear at the lowest
    /// quality. IDs not listed return an empty list.
    /// </summary>
    private List<StatAddInfo> SetItemAddInfo()
    {
        List<StatAddInfo> retAddList = new List<StatAddInfo>();

        switch (itemID)
        {
            case eItemID.Bow:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Attack });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Haste });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.CriticalDamage });
                break;
            case eItemID.Staff:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Attack });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Cooltime });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.CriticalDamage });
                break;
            case eItemID.Sword:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Attack });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Hit });
                retAddList.Add(new StatAddInfo() { statType = eStatType.CriticalDamage });
                break;
            case eItemID.AssassinSword:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Attack });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Haste });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.CriticalDamage });
                break;
            // Helmet
            case eItemID.ClothHat:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDefence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Resist });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDamageReduce });
                break;
            case eItemID.LeatherHat:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Resist });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            case eItemID.ChainHat:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Resist });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            case eItemID.PlateHat:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Tough });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            // Armor
            case eItemID.ClothArmor:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDefence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Cooltime });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDamageReduce });
                break;
            case eItemID.LeatherArmor:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Evade });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            case eItemID.ChainArmor:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Tough });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            case eItemID.PlateArmor:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Tough });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            // Pants
            case eItemID.ClothPants:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDefence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Resist });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDamageReduce });
                break;
            case eItemID.LeatherPants:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Resist });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            case eItemID.ChainPants:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Resist });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            case eItemID.PlatePants:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Tough });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            // Shoes
            case eItemID.ClothShoes:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDefence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Cooltime });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDamageReduce });
                break;
            case eItemID.LeatherShoes:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Resist });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            case eItemID.ChainShoes:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Resist });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            case eItemID.PlateShoes:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Tough });
                retAddList.Add(new StatAddInfo() { statType = eStatType.DamageReduce });
                break;
            // Glove
            case eItemID.ClothGlove:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDefence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Cooltime });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                break;
            case eItemID.LeatherGlove:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Haste });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                break;
            case eItemID.ChainGlove:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Haste });
                break;
            case eItemID.PlateGlove:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Hit });
                break;
            // neckleace
            // 마법사 목걸이/발찌/반지
            case eItemID.NecklaceMage:
            case eItemID.TrinketMage:
            case eItemID.RingMage:
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDefence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Cooltime });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.CriticalDamage });
                break;
            // 정령사냥꾼 목걸이/발찌/반지
            case eItemID.NecklaceHunter:
            case eItemID.TrinketHunter:
            case eItemID.RingHunter:
                retAddList.Add(new StatAddInfo() { statType = eStatType.MagicDefence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Haste });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Evade });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                break;
            // 암살자 목걸이/발찌/반지
            case eItemID.NecklaceDealer:
            case eItemID.TrinketDealer:
            case eItemID.RingDealer:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Haste });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.CriticalDamage });
                break;
            // 수호자 목걸이/발찌/반지
            case eItemID.NecklaceTanker:
            case eItemID.TrinketTanker:
            case eItemID.RingTanker:
                retAddList.Add(new StatAddInfo() { statType = eStatType.Defence });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Stamina });
                retAddList.Add(new StatAddInfo() { statType = eStatType.Critical });
                retAddList.Add(new StatAddInfo() { statType = eStatType.CriticalDamage });
                break;
        }

        return retAddList;
    }

    /// <summary>
    /// Wraps the name in the color code from Util.GetItemQualityColorCode and closes it with [-],
    /// the NGUI tag that ends a color.
    /// </summary>
    public string GetItemNameBBCode()
    {
        return string.Format("{0}{1}[-]", GetItemQualityColorCode(), GetItemName());
    }

    /// <summary>
    /// Same wrapping as GetItemNameBBCode, but prints the quality enum's name, for example S,
    /// instead of the item name.
    /// </summary>
    public string GetItemQualityBBCode()
    {
        return string.Format("{0}{1}[-]", GetItemQualityColorCode(), itemQuality);
    }

    /// <summary>
    /// C and any unlisted quality are white and B is pure green. A is red 1, green 219/255 (about
    /// 0.86), blue 0. S is red 189/255 (about 0.74), green 0, blue 1.
    /// </summary>
    public Color GetItemColor()
    {
        switch (itemQuality)
        {
            case eItemQuality.C: return new Color(1f, 1f, 1f);
            case eItemQuality.B: return new Color(0f, 1f, 0f);
            case eItemQuality.A: return new Color(1f, 219f / 255f, 0f);
            case eItemQuality.S: return new Color(189f / 255f, 0f, 1f);
            default: return new Color(1f, 1f, 1f);
        }
    }

    public string GetItemQualityColorCode()
    {
        return Util.GetItemQualityColorCode(itemQuality);
    }

    /// <summary>
    /// MemberwiseClone copies field by field, so reference fields such as statAddList, itemSlot,
    /// equippedCharacter and orgItem point at the same objects as the original. AddStat on the copy
    /// therefore also changes the original's list until SetItemStat swaps in a new one. With
    /// needToReset, the copy only has equipped cleared and count set back to 1.
    /// </summary>
    public ItemInfo ShallowCopy(bool needToReset = false)
    {
        ItemInfo copyItem = (ItemInfo)MemberwiseClone();
        if (needToReset)
            copyItem.Reset();
        return copyItem;
    }

    /// <summary>
    /// Only equipped and count change; the slot, character, reinforcement and stats stay as they
    /// were.
    /// </summary>
    public void Reset()
    {
        equipped = false;
        count = 1;
    }

    public bool IsWeapon()
    {
        if (equipmentType == eEquipmentType.Weapon)
            return true;
        else
            return false;
    }

    /// <summary>
    /// The five body slots count as armor; necklaces, trinkets and rings are handled by
    /// IsAccessory.
    /// </summary>
    public bool IsArmor()
    {
        if (equipmentType == eEquipmentType.Armor ||
            equipmentType == eEquipmentType.Boots ||
            equipmentType == eEquipmentType.Glove ||
            equipmentType == eEquipmentType.Helmet ||
            equipmentType == eEquipmentType.Pants)
            return true;
        else
            return false;
    }

    public bool IsAccessory()
    {
        if (equipmentType == eEquipmentType.Trinket ||
            equipmentType == eEquipmentType.Necklace ||
            equipmentType == eEquipmentType.Ring)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Runes count as equipment here even though their itemType is Rune. SetData, CanReinforce and
    /// CanPromote therefore accept them.
    /// </summary>
    public bool IsEquipmentItem()
    {
        return IsWeapon() || IsArmor() || IsAccessory() || IsRune();
    }

    public bool IsEquipped() { return equipped; }

    public bool IsMaterial()
    {
        if (itemType == eItemType.Material)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Consumables and materials both count; runes, artifacts and equipment do not.
    /// </summary>
    public bool IsEtc()
    {
        if (itemType == eItemType.Consumeable ||
            itemType == eItemType.Material)
            return true;
        else
            return false;
    }

    /// <summary>
    /// True while canStack is set and count is below maxStackCount. With the default cap of 30, a
    /// count of 30 returns false.
    /// </summary>
    public bool CanAddToStack()
    {
        if (!canStack)
        {
            return false;
        }

        if (count < maxStackCount)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Runs only for itemType Equipment and keeps the first (int)itemQuality + 1 entries of the
    /// table. For example, a Bow whose quality value is 1 keeps Attack and Haste. List.GetRange
    /// throws ArgumentException when that count is past the table's length. An Equipment item
    /// reaching here therefore needs a table entry long enough for its quality value. Other item
    /// types keep their current list.
    /// </summary>
    public void SetItemStat()
    {
        if (itemType == eItemType.Equipment)
            statAddList = SetItemAddInfo().GetRange(0, (int)itemQuality + 1);
    }

    /// <summary>
    /// Appends an entry with only its type set; SetStatPower, run through SetData, must follow to
    /// give it a value. Duplicate types are accepted, and each one adds to GetStatLongValue and
    /// GetStatFloatValue.
    /// </summary>
    public void AddStat(eStatType stat)
    {
        statAddList.Add(new StatAddInfo() { statType = stat });
    }

    /// <summary>
    /// Per-type base for long stats: Attack 3, Stamina 4, Defence and MagicDefence 2, and 1 for
    /// anything else.
    /// </summary>
    long GetStatLongBaseValue(eStatType statType)
    {
        long retValue = 1L;
        switch (statType)
        {
            case eStatType.Attack:
                retValue = 3L;
                break;
            case eStatType.Stamina:
                retValue = 4L;
                break;
            case eStatType.Defence:
                retValue = 2L;
                break;
            case eStatType.MagicDefence:
                retValue = 2L;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// Runes use smaller multipliers than other items: Attack 2 against 8, Stamina 3 against 10,
    /// both defences 1 against 3, other types 1. Armor-slot items are then scaled by armor type:
    /// Leather 1.2, Chain 1.5, Plate 2, Fabric unchanged. Example: Stamina on non-rune Plate armor
    /// is 10 × 2 = 20.
    /// </summary>
    float GetStatTypeLongValueFactor(eStatType statType)
    {
        float retValue = 1f;
        if (IsRune())
        {
            switch (statType)
            {
                case eStatType.Attack:
                    retValue = 2f;
                    break;
                case eStatType.Stamina:
                    retValue = 3f;
                    break;
                case eStatType.Defence:
                    retValue = 1f;
                    break;
                case eStatType.MagicDefence:
                    retValue = 1f;
                    break;
            }
        }
        else
        {
            switch (statType)
            {
                case eStatType.Attack:
                    retValue = 8f;
                    break;
                case eStatType.Stamina:
                    retValue = 10f;
                    break;
                case eStatType.Defence:
                    retValue = 3f;
                    break;
                case eStatType.MagicDefence:
                    retValue = 3f;
                    break;
            }
        }

        if (IsArmor())
        {
            if (armorType == eArmorType.Leather)
                retValue *= 1.2f;
            else if (armorType == eArmorType.Chain)
                retValue *= 1.5f;
            else if (armorType == eArmorType.Plate)
                retValue *= 2;
        }

        return retValue;
    }

    /// <summary>
    /// The default 0.03 covers unlisted types. CriticalDamage multiplies that default rather than
    /// replacing it, giving 0.03 × 3.5 = 0.105.
    /// </summary>
    float GetStatFloatBaseValue(eStatType statType)
    {
        float retValue = 0.03f;
        switch (statType)
        {
            case eStatType.Resist:
                retValue = 0.008f;
                break;
            case eStatType.Evade:
                retValue = 0.003f;
                break;
            case eStatType.Critical:
                retValue = 0.008f;
                break;
            case eStatType.Haste:
                retValue = 0.007f;
                break;
            case eStatType.Cooltime:
                retValue = 0.012f;
                break;
            case eStatType.CriticalDamage:
                retValue *= 3.5f;
                break;
            case eStatType.Hit:
                retValue = 0.01f;
                break;
            case eStatType.Tough:
                retValue = 0.01f;
                break;
            case eStatType.DamageReduce:
                retValue = 0.003f;
                break;
            case eStatType.MagicDamageReduce:
                retValue = 0.003f;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// Only Cooltime differs, at 0.5, which halves its base of 0.012 to 0.006; every other type
    /// returns 1.
    /// </summary>
    float GetStatTypeFloatValueFactor(eStatType statType)
    {
        float retValue = 1f;
        switch (statType)
        {
            case eStatType.Evade:
                retValue = 1f;
                break;
            case eStatType.Critical:
                retValue = 1f;
                break;
            case eStatType.Haste:
                retValue = 1f;
                break;
            case eStatType.Cooltime:
                retValue = 0.5f; 
                break;
            case eStatType.CriticalDamage:
                retValue = 1f;
                break;
            case eStatType.Hit:
                retValue = 1f;
                break;
            case eStatType.Tough:
                retValue = 1f;
                break;
            case eStatType.Resist:
                retValue = 1f;
                break;
            case eStatType.DamageReduce:
                retValue = 1f;
                break;
            case eStatType.MagicDamageReduce:
                retValue = 1f;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// The long-stat quality multiplier grows five-fold per step: C and unlisted 1, B 5, A 25, S
    /// 125.
    /// </summary>
    float GetItemQualityFactor()
    {
        float retValue = 1f;
        switch (itemQuality)
        {
            case eItemQuality.B:
                retValue = 5f;
                break;
            case eItemQuality.A:
                retValue = 25f;
                break;
            case eItemQuality.S:
                retValue = 125f;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// Float stats use a flatter curve: C and unlisted 1, B 3, A 8, S 30.
    /// </summary>
    float GetItemQualityFactorFloat()
    {
        float retValue = 1f;
        switch (itemQuality)
        {
            case eItemQuality.B:
                retValue = 3f;
                break;
            case eItemQuality.A:
                retValue = 8f;
                break;
            case eItemQuality.S:
                retValue = 30f;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// Returns reinforceLevel converted to float.
    /// </summary>
    float GetItemReinforceFactor()
    {
        return reinforceLevel;
    }

    /// <summary>
    /// Sets each entry's value type and its per-unit value, choosing long or float by
    /// Util.IsLongValueType. The value is base × type factor × quality factor. Example: a non-rune
    /// weapon of quality B gets Attack 3 × 8 × 5 = 120 and Critical 0.008 × 1 × 3 = 0.024. Count
    /// and reinforceLevel are left out because the getters apply them. Rerun after changing
    /// quality, item type, armor type or the list.
    /// </summary>
    void SetStatPower()
    {
        for (int i = 0; i < statAddList.Count; ++i)
        {
            StatAddInfo info = statAddList[i];
            if (Util.IsLongValueType(info.statType))
            {
                info.statValueType = eStatValueType.Long;
                info.statLongValue = Util.ToLong(GetStatLongBaseValue(info.statType) * GetStatTypeLongValueFactor(info.statType) * GetItemQualityFactor());
            }
            else
            {
                info.statValueType = eStatValueType.Float;
                info.statFloatValue = GetStatFloatBaseValue(info.statType) * GetStatTypeFloatValueFactor(info.statType) * GetItemQualityFactorFloat();
            }
        }
    }

    /// <summary>
    /// Sums every long entry of the requested type as statLongValue × count × 0.5 plus
    /// statLongValue × (reinforceLevel + 1) × 2. Util.ToLong converts the running total at each
    /// step. Example: 120 Attack with count 1 and reinforceLevel 2 gives 60 + 720 = 780. Returns 0
    /// when no entry matches or the type is a float type.
    /// </summary>
    public long GetStatLongValue(eStatType statType)
    {
        long retValue = 0;
        for (int i = 0; i < statAddList.Count; ++i)
        {
            StatAddInfo info = statAddList[i];
            if (!Util.IsLongValueType(info.statType))
                continue;

            if (info.statType != statType)
                continue;

            retValue = Util.ToLong(retValue + info.statLongValue * count * 0.5f + info.statLongValue * (reinforceLevel+1) * 2f);
        }
        return retValue;
    }

    /// <summary>
    /// Float entries ignore count. Each matching entry adds statFloatValue × (reinforceLevel + 1) ×
    /// 2, so 0.024 Critical at reinforceLevel 2 becomes 0.144.
    /// </summary>
    public float GetStatFloatValue(eStatType statType)
    {
        float retValue = 0f;
        for (int i = 0; i < statAddList.Count; ++i)
        {
            StatAddInfo info = statAddList[i];
            if (Util.IsLongValueType(info.statType))
                continue;

            if (info.statType != statType)
                continue;

            retValue += info.statFloatValue * (reinforceLevel + 1) * 2f;
        }
        return retValue;
    }

    public void ReleaseOnSlot()
    {
    }

    /// <summary>
    /// Quality weights for GetItemQualityPower: C and unlisted 1, B 3, A 6, S 10.
    /// </summary>
    int GetItemQualityPowerFactor()
    {
        int retValue = 1;
        switch (itemQuality)
        {
            case eItemQuality.B:
                retValue = 3;
                break;
            case eItemQuality.A:
                retValue = 6;
                break;
            case eItemQuality.S:
                retValue = 10;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// For equipment this is count × 10 × the quality weight, so count 1 at A gives 60. Other types
    /// use the raw quality number × maxStackCount × count, so a quality number of 0 yields 0.
    /// </summary>
    public int GetItemQualityPower()
    {
        if (itemType == eItemType.Equipment)
            return count * 10 * GetItemQualityPowerFactor();
        else 
            return (int)itemQuality * maxStackCount * count;
    }

    public int GetItemQuality() { return (int)itemQuality; }

    /// <summary>
    /// Maps item kinds to numbers. None is 0, equipment is 10 plus its equipmentType value, and
    /// consumables are 30. Materials, runes and any other type are 31.
    /// </summary>
    public int GetItemTypeLevel()
    {
        if (itemType == eItemType.None)
            return 0;
        else if (itemType == eItemType.Equipment)
            return (int)equipmentType + 10;
        else if (itemType == eItemType.Consumeable)
            return 30;
        else
            return 31;
    }

    /// <summary>
    /// Each equipment type fits only its matching slot, except rings, which fit either Ring1 or
    /// Ring2. Any equipmentType not listed fits no slot.
    /// </summary>
    public bool CanEquipItemOnSlot(eEquipSlotType equipSlotType)
    {
        if (equipmentType == eEquipmentType.Weapon)
        {
            if (equipSlotType == eEquipSlotType.Weapon)
                return true;
        }
        else if (equipmentType == eEquipmentType.Helmet)
        {
            if (equipSlotType == eEquipSlotType.Helmet)
                return true;
        }
        else if (equipmentType == eEquipmentType.Armor)
        {
            if (equipSlotType == eEquipSlotType.Armor)
                return true;
        }
        else if (equipmentType == eEquipmentType.Pants)
        {
            if (equipSlotType == eEquipSlotType.Pants)
                return true;
        }
        else if (equipmentType == eEquipmentType.Boots)
        {
            if (equipSlotType == eEquipSlotType.Boots)
                return true;
        }
        else if (equipmentType == eEquipmentType.Glove)
        {
            if (equipSlotType == eEquipSlotType.Glove)
                return true;
        }
        else if (equipmentType == eEquipmentType.Necklace)
        {
            if (equipSlotType == eEquipSlotType.Necklace)
                return true;
        }
        else if (equipmentType == eEquipmentType.Trinket)
        {
            if (equipSlotType == eEquipSlotType.Trinket)
                return true;
        }
        else if (equipmentType == eEquipmentType.Ring)
        {
            if (equipSlotType == eEquipSlotType.Ring1 ||
                equipSlotType == eEquipSlotType.Ring2)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gives the exact slot name. GetBasicEquipmentTypeString below checks runes first and groups
    /// the rest into weapon, armor and accessory.
    /// </summary>
    public string GetEquipmentTypeString()
    {
        switch (equipmentType)
        {
            case eEquipmentType.Weapon: return Locale.Text("무기");
            case eEquipmentType.Helmet: return Locale.Text("헬멧");
            case eEquipmentType.Armor: return Locale.Text("갑옷");
            case eEquipmentType.Pants: return Locale.Text("바지");
            case eEquipmentType.Boots: return Locale.Text("신발");
            case eEquipmentType.Glove: return Locale.Text("글러브");
            case eEquipmentType.Necklace: return Locale.Text("목걸이");
            case eEquipmentType.Trinket: return Locale.Text("장신구");
            case eEquipmentType.Ring: return Locale.Text("반지");
        }
        return string.Empty;
    }

    public string GetBasicEquipmentTypeString()
    {
        if (IsRune()) return Locale.Text("룬");

        switch (equipmentType)
        {
            case eEquipmentType.Weapon: return Locale.Text("무기");
            case eEquipmentType.Helmet:
            case eEquipmentType.Armor:
            case eEquipmentType.Pants:
            case eEquipmentType.Boots:
            case eEquipmentType.Glove: return Locale.Text("방어구");
            case eEquipmentType.Necklace:
            case eEquipmentType.Trinket:
            case eEquipmentType.Ring: return Locale.Text("장신구");
        }
        return string.Empty;
    }

    public string GetWeaponTypeString()
    {
        switch (weaponType)
        {
            case eWeaponType.Sword: return Locale.Text("검");
            case eWeaponType.Bow: return Locale.Text("활");
            case eWeaponType.Staff: return Locale.Text("지팡이");
        }
        return string.Empty;
    }

    public string GetArmorTypeString()
    {
        switch (armorType)
        {
            case eArmorType.Fabric: return Locale.Text("천");
            case eArmorType.Leather: return Locale.Text("가죽");
            case eArmorType.Chain: return Locale.Text("사슬");
            case eArmorType.Plate: return Locale.Text("판금");
        }
        return string.Empty;
    }

    /// <summary>
    /// A consumable reads as a random item box when isItemRandomBox is set. Types not listed, such
    /// as Artifact and None, return an empty string.
    /// </summary>
    public string GetItemTypeString()
    {
        switch (itemType)
        {
            case eItemType.Equipment: return Locale.Text("장비");
            case eItemType.Consumeable: return isItemRandomBox ? Locale.Text("랜덤 아이템 박스") : Locale.Text("소모품");
            case eItemType.Material: return Locale.Text("재료");
            case eItemType.Rune: return Locale.Text("룬");
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns its labels as literals rather than through Locale.Text like the other label getters.
    /// </summary>
    public string GetConsumeTypeString()
    {
        switch (consumeType)
        {
            case eConsumeType.Portion: return "포션";
            case eConsumeType.Card: return "카드";
            case eConsumeType.RandomEquipmentItem: return "랜덤 장비";
            case eConsumeType.RandomWeaponItem: return "랜덤 무기";
            case eConsumeType.RandomArmorItem: return "랜덤 방어구";
            case eConsumeType.RandomAccessoryItem: return "랜덤 장신구";
            case eConsumeType.RandomReinforceItem: return "랜덤 장비 강화 스크롤";
        }
        return string.Empty;
    }

    /// <summary>
    /// True as soon as any entry has the type, whether or not SetStatPower has given it a value.
    /// </summary>
    public bool IsExistStat(eStatType statType)
    {
        for (int i = 0; i < statAddList.Count; ++i)
        {
            if (statAddList[i].statType == statType)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Adds up each entry's stat total. Long stats count as they are, CriticalDamage is × 100, and
    /// other float stats are × 1000. Each entry calls a getter that already sums every entry of its
    /// type, so a type listed twice adds its full total twice. Example: 780 Attack plus 0.144
    /// Critical gives 780 plus Util.ToLong of 144.
    /// </summary>
    public long GetItemBattlePower()
    {
        long retValue = 0;
        for (int i = 0; i < statAddList.Count; ++i)
        {
            StatAddInfo info = statAddList[i];
            if (Util.IsLongValueType(info.statType))
            {
                retValue += GetStatLongValue(info.statType);
            }
            else
            {
                if (info.statType == eStatType.CriticalDamage)
                    retValue += Util.ToLong(GetStatFloatValue(info.statType) * 100f);
                else
                    retValue += Util.ToLong(GetStatFloatValue(info.statType) * 1000f);
            }
        }
        return retValue;
    }

    /// <summary>
    /// GetMaxLevel returns the same cap as the stack size; SetMaxStackCount changes both at once.
    /// </summary>
    public int GetMaxStackCount() { return maxStackCount; }
    public int GetMaxLevel() { return maxStackCount; }
    public void SetMaxStackCount(int count) { maxStackCount = count; }

    public void SetLevel(int level)
    {
        level = Mathf.Clamp(level, 1, GetMaxStackCount());
    }

    /// <summary>
    /// Stores minutes as milliseconds, so 5 becomes 300000.
    /// </summary>
    public void SetDuration(int minute)
    {
        duration = minute * 1000 * 60;
    }

    /// <summary>
    /// Rounds to the nearest whole minute; 100000 ms is about 1.67 minutes and becomes 2.
    /// </summary>
    public int GetDurationMinute()
    {
        return Mathf.RoundToInt(duration / 60000f);
    }

    /// <summary>
    /// Writes five values into slots 0 to 4 of i1.a: ID, quality, reinforcement, count, then lock.
    /// LoadSaveData reads the same slots in the same order, so the two must change together.
    /// </summary>
    public void SetSaveData()
    {
        i1.a[0] = (int)itemID;
        i1.a[1] = (int)itemQuality;
        i1.a[2] = (int)reinforceLevel;
        i1.a[3] = (int)count;
        i1.a[4] = itemLock.ToInt();
    }

    /// <summary>
    /// Copies quality, reinforcement, count and lock from another item, then rebuilds stats with
    /// SetData. itemID, the type fields and equip state are left as they are, so the target must
    /// already carry the right ID and types.
    /// </summary>
    public void InitItemInfo(ItemInfo copyItem)
    {
        itemQuality = copyItem.itemQuality;
        reinforceLevel = copyItem.reinforceLevel;
        count = copyItem.count;
        itemLock = copyItem.itemLock;
        SetData();
    }

    /// <summary>
    /// Restores the five saved values but does not call SetData. statAddList keeps whatever it held
    /// before until SetData runs.
    /// </summary>
    public void LoadSaveData()
    {
        itemID = (eItemID)(int)i1.a[0];
        itemQuality = (eItemQuality)(int)i1.a[1];
        reinforceLevel = (int)i1.a[2];
        count = (int)i1.a[3];
        itemLock = i1.a[4].ToBool();
    }

    /// <summary>
    /// Items that are not a weapon, armor, accessory or rune return untouched. SetItemStat must
    /// come before SetStatPower because it replaces the list whose entries SetStatPower then fills.
    /// </summary>
    public void SetData()
    {
        if (!IsEquipmentItem())
        {
            return;
        }

        SetItemStat();
        SetStatPower();

        if (equipmentable)
        {
            maxStackCount = MAX_COUNT;
        }
    }

    /// <summary>
    /// Raises quality one numeric step, clamped to the range 0 to 4, so it never goes past 4. Stats
    /// are not rebuilt here, so call SetData afterwards.
    /// </summary>
    public void IncreaseQuality()
    {
        itemQuality = (eItemQuality)Mathf.Clamp((int)itemQuality + 1, 0, 4);
    }

    /// <summary>
    /// 3000 × a quality factor: B costs 36000, A 90000, and C, S or any other quality 3000.
    /// </summary>
    public long GetPriceForPromotion()
    {
        float addFactor = 1f;
        switch (itemQuality)
        {
            case eItemQuality.B:
                addFactor = 12f;
                break;
            case eItemQuality.A:
                addFactor = 30f;
                break;
        }
        return Util.ToLong(3000f * addFactor);
    }

    /// <summary>
    /// Weapons and runes use a factor of 1.5, other items 1, and the result is floored. At
    /// reinforceLevel 2 a weapon needs floor(1 + 3 × 1.5) = 5, and other items need 4.
    /// </summary>
    public int GetNeedMaterialCountForReinforce()
    {
        float factor = 1f;
        if (IsRune())
            factor = 1.5f;
        else if (equipmentType == eEquipmentType.Weapon)
            factor = 1.5f;

        return Mathf.FloorToInt(1f + ((reinforceLevel + 1) * factor));
    }

    /// <summary>
    /// Quality enters as its number clamped to 1..2, and the result rounds up. A weapon at
    /// reinforceLevel 2 with quality number 2 needs ceil(2 + 3 × 2 × 1.5) = 11.
    /// </summary>
    public int GetNeedEssenceCountForReinforce()
    {
        float factor = 1f;
        if (IsRune())
            factor = 1.5f;
        else if (equipmentType == eEquipmentType.Weapon)
            factor = 1.5f;

        return Mathf.CeilToInt(2f + ((reinforceLevel+1) * Mathf.Clamp((int)itemQuality, 1, 2) * factor));
    }

    /// <summary>
    /// 4 × (quality number + 1), so quality number 1 needs 8.
    /// </summary>
    public int GetNeedMaterialCountForPromotion()
    {
        return 4 * ((int)itemQuality + 1);
    }

    public int GetNeedMaterialCountForSynthesis()
    {
        return (int)itemQuality + 1;
    }
    /// <summary>
    /// Reinforcement ceiling per quality: 5 for C, B, A and anything unlisted, 30 for S.
    /// </summary>
    public int GetReinforceMaxLevelForUpgrade()
    {
        switch (itemQuality)
        {
            case eItemQuality.C: return 5;
            case eItemQuality.B: return 5;
            case eItemQuality.A: return 5;
            case eItemQuality.S: return 30;
        }
        return 5;
    }

    /// <summary>
    /// Weapons need metal. Armor needs fabric for the Leather and Fabric types and panels for
    /// Chain, Plate or any other type. Every other item, accessories and runes included, needs
    /// powder.
    /// </summary>
    public eItemID GetMaterialForReinforce()
    {
        if (IsWeapon())
        {
            return eItemID.Metal;
        }
        else if (IsArmor())
        {
            switch (armorType)
            {
                case eArmorType.Leather:
                case eArmorType.Fabric:
                    return eItemID.Fabric;
                default:
                    return eItemID.Panel;
            }
        }
        else
        {
            return eItemID.Powder;
        }
    }

    /// <summary>
    /// Same as the promotion price, except S also costs 90000.
    /// </summary>
    public long GetPriceForSynthesis()
    {
        float addFactor = 1f;
        switch (itemQuality)
        {
            case eItemQuality.B:
                addFactor = 12f;
                break;
            case eItemQuality.A:
                addFactor = 30f;
                break;
            case eItemQuality.S:
                addFactor = 30f;
                break;
        }
        return Util.ToLong(3000f * addFactor);
    }

    /// <summary>
    /// Grows with reinforceLevel to the power 2.2, then long division drops everything below a
    /// thousand. Level 0 costs 10000. Level 2 is 10000 + 5000 × 4.59 ≈ 32974, which becomes 32000.
    /// </summary>
    public long GetPriceForReinforce()
    {
        return Util.ToLong(10000f + 5000f * Mathf.Pow((float)reinforceLevel, 2.2f)) / 1000L * 1000L;
    }

    /// <summary>
    /// Uses exact equality, so a count above maxStackCount does not read as max.
    /// </summary>
    public bool IsMaxLevel()
    {
        if (count == maxStackCount)
            return true;
        else
            return false;
    }

    /// <summary>
    /// True only when reinforceLevel equals the quality's ceiling exactly, for example 5 for a B
    /// item.
    /// </summary>
    public bool CanItemUpgrade()
    {
        if (reinforceLevel == GetReinforceMaxLevelForUpgrade())
            return true;
        else
            return false;
    }

    public bool IsMaxItemQuality()
    {
        if (itemQuality == eItemQuality.S)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Stops only at exactly MAX_REINFORCE_LEVEL (30); runes qualify through IsEquipmentItem.
    /// </summary>
    public bool CanReinforce()
    {
        if (!IsEquipmentItem())
            return false;

        if (reinforceLevel == MAX_REINFORCE_LEVEL)
            return false;

        return true;
    }

    /// <summary>
    /// Starts at 1 and drops per level by a quality step. Weapons add 0.02 + 0.01 × the quality
    /// number to that step. The result is clamped to 0.05..1, and unlisted qualities keep 1. C
    /// multiplies by reinforceLevel itself, so a C non-weapon at level 0 always succeeds. B, A and
    /// S use reinforceLevel + 1. Example: a non-weapon A at level 3 gets 1 − 4 × 0.1 = 0.6.
    /// </summary>
    public float GetSuccessRateForReinforce()
    {
        float retValue = 1f;
        float weaponFactor = 0f;
        if (equipmentType == eEquipmentType.Weapon)
        {
            weaponFactor = 0.02f + (int)itemQuality * 0.01f;
        }

        switch (itemQuality)
        {
            case eItemQuality.C:
                retValue = Mathf.Clamp(1f - reinforceLevel * (0.03f + weaponFactor), 0.05f, 1f);
                break;
            case eItemQuality.B:
                retValue = Mathf.Clamp(1f - (reinforceLevel + 1) * (0.05f + weaponFactor), 0.05f, 1f);
                break;
            case eItemQuality.A:
                retValue = Mathf.Clamp(1f - (reinforceLevel + 1) * (0.1f + weaponFactor), 0.05f, 1f);
                break;
            case eItemQuality.S:
                retValue = Mathf.Clamp(1f - (reinforceLevel + 1) * (0.15f + weaponFactor), 0.05f, 1f);
                break;
        }
        return retValue;
    }

    /// <summary>
    /// Floors the rate as a percent, so 0.857 becomes 85.
    /// </summary>
    public int GetSuccessPercentForReinforce()
    {
        return Mathf.FloorToInt(GetSuccessRateForReinforce() * 100f);
    }

    /// <summary>
    /// Base 30000: B costs 60000, A 150000, S 360000, and any other quality 30000.
    /// </summary>
    public int GetCombinationPrice()
    {
        int retValue = 30000;
        switch (itemQuality)
        {
            case eItemQuality.B:
                retValue *= 2;
                break;
            case eItemQuality.A:
                retValue *= 5;
                break;
            case eItemQuality.S:
                retValue *= 12;
                break;
        }
        return retValue;
    }

    public int GetMaxReinforceLevel()
    {
        return MAX_REINFORCE_LEVEL;
    }

    public UIAtlas GetAtlas()
    {
        return UIManager.Instance.itemIcon;
    }

    /// <summary>
    /// Anything that is not armor or an accessory counts as Weapon, including weapons, runes and
    /// unset types.
    /// </summary>
    public eEquipmentCategoryType GetEquipmentCategoryType()
    {
        switch (equipmentType)
        {
            case eEquipmentType.Helmet:
            case eEquipmentType.Armor:
            case eEquipmentType.Pants:
            case eEquipmentType.Boots:
            case eEquipmentType.Glove:
                return eEquipmentCategoryType.Armor;
            case eEquipmentType.Necklace:
            case eEquipmentType.Trinket:
            case eEquipmentType.Ring:
                return eEquipmentCategoryType.Accessory;
            default:
                return eEquipmentCategoryType.Weapon;
        }
    }

    public bool IsRune()
    {
        return itemType == eItemType.Rune;
    }

    public bool IsArtifact()
    {
        return itemType == eItemType.Artifact;
    }

    /// <summary>
    /// Does nothing when there is no slot. Otherwise it clears equipped, asks the slot to empty
    /// itself and drops the reference. equippedCharacter is kept, unlike in SetUnequip.
    /// </summary>
    public void SetEmpty()
    {
        if (itemSlot == null)
            return;

        equipped = false;
        itemSlot.SetEmpty(true);
        itemSlot = null;
    }

    /// <summary>
    /// Drops the slot and character references without calling the slot's SetEmpty.
    /// </summary>
    public void SetUnequip()
    {
        itemSlot = null;
        equipped = false;
        equippedCharacter = null;
    }

    public bool CanCombination()
    {
        return canCombination;
    }

    /// <summary>
    /// S quality can never convert; lower qualities follow the canConvert flag.
    /// </summary>
    public bool CanConvert()
    {
        if (itemQuality == eItemQuality.S)
            return false;
        return canConvert;
    }

    public int GetMaterialAmountForConvert()
    {
        return GetMaterialAmountForConvert(itemQuality);
    }

    /// <summary>
    /// The parameter shadows the field. C, B and A each need 10 materials, while S and any other
    /// quality return 0.
    /// </summary>
    public int GetMaterialAmountForConvert(eItemQuality itemQuality)
    {
        switch (itemQuality)
        {
            case eItemQuality.C: return 10;
            case eItemQuality.B: return 10;
            case eItemQuality.A: return 10;
        }
        return 0;
    }

    /// <summary>
    /// Gold rises tenfold per step: C 20, B 200, A 2000, and S or unlisted 0.
    /// </summary>
    public int GetGoldAmountForConvert()
    {
        switch (itemQuality)
        {
            case eItemQuality.C: return 20;
            case eItemQuality.B: return 200;
            case eItemQuality.A: return 2000;
        }
        return 0;
    }

    /// <summary>
    /// The listed IDs are bought with jewels; every other ID uses gold.
    /// </summary>
    public eAssetType GetNeedAssetForPurchase()
    {
        switch (itemID)
        {
            case eItemID.PromotionStone:
            case eItemID.MagicFlower:
            case eItemID.AncientStone:
            case eItemID.DragonWing:
            case eItemID.DragonHeart:
            case eItemID.BlackBlood:
            case eItemID.SpritDead:
            case eItemID.BlessingJewel:
                return eAssetType.Jewel;
            default:
                return eAssetType.Gold;
        }
    }

    public int GetAmountForPurchase()
    {
        return GetAmountForPurchase(itemQuality);
    }

    /// <summary>
    /// The parameter shadows the field and only matters in the default branch, where every quality
    /// returns 20. The listed IDs return fixed amounts whatever the quality.
    /// </summary>
    int GetAmountForPurchase(eItemQuality itemQuality)
    {
        switch (itemID)
        {
            case eItemID.BlessingJewel:
                return 10;
            case eItemID.AncientStone:
            case eItemID.DragonHeart:
            case eItemID.SpritDead:
                return 10;
            case eItemID.PromotionStone:
                return 20;
            default:
                switch (itemQuality)
                {
                    case eItemQuality.B: return 20;
                    case eItemQuality.A: return 20;
                    case eItemQuality.S: return 20;
                }
                return 20;
        } 
    }

    /// <summary>
    /// Fixed-price IDs return at once. BlessingJewel costs 10 × 50 = 500, and the egg, teeth and
    /// evil essence cost 20 × 50 = 1000. The promotion stone is priced by quality, and S returns 0.
    /// Only the six base materials break out to the quality formula below; any other ID returns 0.
    /// </summary>
    public int GetPriceForPurchase()
    {
        switch (itemID)
        {
            case eItemID.BlessingJewel:
                return GetAmountForPurchase() * 50;
            case eItemID.Essence:
            case eItemID.Metal:
            case eItemID.Fabric:
            case eItemID.Panel:
            case eItemID.Powder:
            case eItemID.SynthesisMaterial:
                break;
            case eItemID.StrangeEgg:
            case eItemID.DragonTeeth:
            case eItemID.EvilEssence:
                return GetAmountForPurchase() * 50;
            case eItemID.MagicFlower:
            case eItemID.DragonWing:
            case eItemID.BlackBlood:
                return 500;
            case eItemID.AncientStone:
            case eItemID.DragonHeart:
            case eItemID.SpritDead:
                return 1000;
            case eItemID.PromotionStone:
                switch (itemQuality)
                {
                    case eItemQuality.C: return 10;
                    case eItemQuality.B: return 100;
                    case eItemQuality.A: return 500;
                    default: break;
                }
                return 0;
            default:
                return 0;
        }

        // Each purchase is 20 units at 10 gold per unit, so C and any unlisted quality cost 200. B
        // costs 10 × 20 × 10 = 2000 and A costs 10 × 20 × 10 × 10 × 0.3 = 6000. S costs 10 × 20 ×
        // 10 × 10 × 10 × 0.2 = 40000.
        float baseGoldAmount = 10f;
        int segmentPrice = Mathf.FloorToInt(GetAmountForPurchase(eItemQuality.C) * baseGoldAmount);

        switch (itemQuality)
        {
            case eItemQuality.C:
            default:
                return segmentPrice;
            case eItemQuality.B:
                return Mathf.FloorToInt(baseGoldAmount * GetAmountForPurchase(itemQuality) * GetMaterialAmountForConvert(eItemQuality.C));
            case eItemQuality.A:
                return Mathf.FloorToInt(baseGoldAmount * GetAmountForPurchase(itemQuality) * GetMaterialAmountForConvert(eItemQuality.B) * GetMaterialAmountForConvert(eItemQuality.C) * 0.3f);
            case eItemQuality.S:
                return Mathf.FloorToInt(baseGoldAmount * GetAmountForPurchase(itemQuality) * GetMaterialAmountForConvert(eItemQuality.A) * GetMaterialAmountForConvert(eItemQuality.B) * GetMaterialAmountForConvert(eItemQuality.C) * 0.2f);
        }
    }

    /// <summary>
    /// Selling yields an essence item that carries this item's quality; GetAssetAmountForSell gives
    /// how many.
    /// </summary>
    public ItemInfo GetItemForSell()
    {
        ItemInfo itemInfo = Singleton<ItemData>.Instance.GetItem(eItemID.Essence);
        itemInfo.itemQuality = itemQuality;
        return itemInfo;
    }

    /// <summary>
    /// Equipment returns reinforceLevel + 1, consumables and materials return their count, and
    /// other types return 1.
    /// </summary>
    public int GetAssetAmountForSell()
    {
        switch (itemType)
        {
            case eItemType.Equipment:
                return reinforceLevel + 1;
            case eItemType.Consumeable:
            case eItemType.Material:
                return count;
        }
        return 1;
    }

    /// <summary>
    /// Colored name, a CRLF line break, then shortTooltip.
    /// </summary>
    public string GetItemShortTooltip()
    {
        return string.Format("{0}\r\n{1}", GetItemNameBBCode(), shortTooltip);
    }

    /// <summary>
    /// True for equipment items, runes included, whose quality is below S.
    /// </summary>
    public bool CanPromote()
    {
        if (!IsEquipmentItem())
            return false;

        if (itemQuality == eItemQuality.S)
            return false;

        return true;
    }
}
