/*
 * Extends the server-side character record with client-side stat math, equipment handling and
 * progression costs. SetDefaultStat turns base stats and per-stat grades into defaultStat, which
 * GetDefaultStatLongValue then scales by level, reinforce level and grade. Stat totals add the
 * default value, the stats of equipped items and the rune inventory stats from DataManager.
 * Equipment sits in characterItemList, indexed by slot type: SetEquipmentItemData turns loaded
 * entries into ItemInfo objects, and EquipItem/UnequipItem change slots and then rescale the live
 * hero's HP through UnitManager. The remaining methods price level-ups, promotions, reinforcement
 * and purchase from level, grade, reinforceLevel and priceGrade.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EquipSlotType = Server1.eEquipSlotType;
using StatType = Server1.eStatType;
using ItemQuality = Server1.eItemQuality;

/// <summary>
/// Client-side character built on the server data class; fields marked JsonIgnore are left out of
/// JsonFx serialization, so they must be rebuilt after load.
/// </summary>
public class UserCharacterInfo : Server1.UserCharacterInfoClass
{
    // for cache
    long statLongValue = 0L;
    /// <summary>
    /// statLongValue and statFloatValue are scratch accumulators shared by the stat methods;
    /// GetDefaultStatLongValue writes statLongValue while GetTotalStatLongValue is still summing
    /// into it.
    /// </summary>
    float statFloatValue = 0f;

    /// <summary>
    /// One grade per stat type, 14 entries indexed by the StatType value; SetDefaultStat reads all
    /// 14.
    /// </summary>
    [JsonFx.Json.JsonIgnore] public int[] baseStatGrade = new int[14];
    /// <summary>
    /// Unscaled per-stat values filled by SetDefaultStat: absolute numbers for the first four stats
    /// and fractions (0.01 = 1%) for the rest.
    /// </summary>
    [JsonFx.Json.JsonIgnore] public float[] defaultStat = new float[14];

    /// <summary>
    /// Skill list returned by GetSkillList for grades 3 and 4; skillDataList2 is the one returned
    /// for grades 1 and 2.
    /// </summary>
    [JsonFx.Json.JsonIgnore] public List<Server1.SkillDataClass> skillDataList1 = new List<Server1.SkillDataClass>();
    [JsonFx.Json.JsonIgnore] public List<Server1.SkillDataClass> skillDataList2 = new List<Server1.SkillDataClass>();

    /// <summary>
    /// Price tier 1 to 5 read by GetAmountForPurchase; any other value falls back to the tier-1
    /// price.
    /// </summary>
    [JsonFx.Json.JsonIgnore] public int priceGrade = 1;

    //==================================================

    public void SetDefaultStat(float[] baseStat)
    {
        // Requires baseStatGrade to have 14 entries and baseStat at least 4, because only stats 0
        // to 3 read baseStat. Example: base 100 with grade 3 gives 100*3/5 = 60; a later stat with
        // grade 3 gives 3/5*0.01 = 0.006, shown as 0.6 percent.
        for (int i = 0; i < 14; i++)
        {
            if (i < 4) defaultStat[i] = baseStat[i] * baseStatGrade[i] / 5f;
            else defaultStat[i] = baseStatGrade[i] / 5f * 0.01f;
        }
    }

    public List<ItemInfo> GetCharacterItemList()
    {
        // Each entry is cast to ItemInfo, so SetEquipmentItemData must have replaced the raw
        // entries first; null slots come through as null.
        List<ItemInfo> totalCharacterItemList = new List<ItemInfo>();

        for (int i = 0; i < this.characterItemList.Length; i++)
            totalCharacterItemList.Add((ItemInfo)this.characterItemList[i]);

        return totalCharacterItemList;
    }

    public void SetEquipmentItemData()
    {
        // Covers the first 10 slots, using each index as the slot type. Each stored entry is
        // rebuilt from its i1 data: LoadSaveData runs on a temporary ItemInfo, the item definition
        // is fetched from ItemData and initialized from it, and the result replaces the raw server
        // object in the same slot.
        for(int i=0; i < 10; i++)
        {
            Server1.ItemInfoClass equipItem = this.characterItemList[i];
            if (equipItem == null) continue;

            ItemInfo loadItem = new ItemInfo();
            loadItem.i1 = equipItem.i1;
            loadItem.LoadSaveData();

            ItemInfo itemInfo = Singleton<ItemData>.Instance.GetItem(loadItem);
            itemInfo.InitItemInfo(loadItem);

            itemInfo.toEquipSlotType = (EquipSlotType)i;
            itemInfo.equippedSlotType = (EquipSlotType)i;
           
            itemInfo.equipped = true;
            itemInfo.SetData();

            this.characterItemList[i] = itemInfo;
        }
    }

    public void EquipItem(ItemInfo item)
    {
        // Skips items this job cannot wear, then picks the slot from the item's equipment type
        // (see GetEquipmentSlotType for rings).
        if (CanEquipmentItem(item) == false) return;

        EquipSlotType equipSlotType = GetEquipmentSlotType(item);

        EquipItem(item, equipSlotType);
    }

    public void EquipItem(ItemInfo item, EquipSlotType equipSlotType)
    {
        // Max HP is read before the slot changes so that UpdateHP can scale current HP by the
        // ratio of new to old max HP. Whatever was in the slot before is overwritten.
        if (CanEquipmentItem(item) == false) return;

        long prevMaxHP = GetTotalStatLongValue(StatType.Stamina);

        item.equipped = true;
        item.equippedCharacter = this;
        item.equippedSlotType = equipSlotType;

        this.characterItemList[(int)equipSlotType] = item;

        UpdateHP(prevMaxHP);
    }

    public void UnequipItem(ItemInfo item)
    {
        // Clears the slot recorded in item.equippedSlotType, so that field must still hold the
        // slot the item occupies; max HP is read first for the HP rescale.
        long prevMaxHP = GetTotalStatLongValue(StatType.Stamina);

        item.equipped = false;
        item.equippedCharacter = null;
        this.characterItemList[(int)item.equippedSlotType] = null;

        UpdateHP(prevMaxHP);
    }


    public bool CanEquipmentItem(ItemInfo item)
    {
        // Anything that is not equipment is rejected. Weapons must match the job (sword, bow or
        // staff), and body armor pieces must match the job's allowed armor types. Tanker and
        // Knight take any armor. Necklaces, rings, trinkets and jobs not listed in a switch fall
        // through to true.
        if (item.itemType != eItemType.Equipment) return false;

        switch (item.equipmentType)
        {
            case eEquipmentType.Weapon:
                switch (Util.GetUnitJob(this.unitID))
                {
                    case Server1.eUnitJob.Assassin:
                    case Server1.eUnitJob.WarriorDelaer:
                    case Server1.eUnitJob.WarriorTanker:
                    case Server1.eUnitJob.Knight:
                        if (item.weaponType != eWeaponType.Sword) return false;
                        break;
                    case Server1.eUnitJob.Range:
                        if (item.weaponType != eWeaponType.Bow) return false;
                        break;
                    case Server1.eUnitJob.Mage:
                    case Server1.eUnitJob.DarkMage:
                    case Server1.eUnitJob.Healer:
                    case Server1.eUnitJob.Buffer:
                        if (item.weaponType != eWeaponType.Staff) return false;
                        break;
                }
                break;

            case eEquipmentType.Helmet:
            case eEquipmentType.Armor:
            case eEquipmentType.Pants:
            case eEquipmentType.Boots:
            case eEquipmentType.Glove:
                switch (Util.GetUnitJob(this.unitID))
                {
                    case Server1.eUnitJob.WarriorTanker:
                    case Server1.eUnitJob.Knight:
                        return true;

                    case Server1.eUnitJob.Assassin:
                    case Server1.eUnitJob.WarriorDelaer:
                        if (item.armorType == eArmorType.Chain || item.armorType == eArmorType.Leather || item.armorType == eArmorType.Fabric) return true;
                        else return false;

                    case Server1.eUnitJob.Range:
                    case Server1.eUnitJob.Buffer:
                        if (item.armorType == eArmorType.Leather || item.armorType == eArmorType.Fabric) return true;
                        else return false;

                    case Server1.eUnitJob.Mage:
                    case Server1.eUnitJob.DarkMage:
                    case Server1.eUnitJob.Healer:
                        if (item.armorType == eArmorType.Fabric) return true;
                        else return false;
                }
                break;
        }

        return true;
    }

    public EquipSlotType GetEquipmentSlotType(ItemInfo item)
    {
        // Maps equipment type to its fixed slot. Rings fill Ring1, then Ring2; when both are
        // taken, Ring1 is chosen, so the new ring replaces it. Unlisted types fall back to Weapon.
        switch (item.equipmentType)
        {
            case eEquipmentType.Weapon: return EquipSlotType.Weapon;
            case eEquipmentType.Helmet: return EquipSlotType.Helmet;
            case eEquipmentType.Armor: return EquipSlotType.Armor;
            case eEquipmentType.Pants: return EquipSlotType.Pants;
            case eEquipmentType.Boots: return EquipSlotType.Boots;
            case eEquipmentType.Glove: return EquipSlotType.Glove;
            case eEquipmentType.Necklace: return EquipSlotType.Necklace;
            case eEquipmentType.Trinket: return EquipSlotType.Trinket;

            case eEquipmentType.Ring:
                if (GetItem(EquipSlotType.Ring1) == null) return EquipSlotType.Ring1;
                else if (GetItem(EquipSlotType.Ring2) == null) return EquipSlotType.Ring2;
                else return EquipSlotType.Ring1;
        }

        return EquipSlotType.Weapon;
    }

    public ItemInfo GetItem(Server1.eEquipSlotType slotType)
    {
        // The slot enum value is used directly as the array index; the entry is cast to ItemInfo.
        return (ItemInfo)this.characterItemList[(int)slotType];
    }

    private void UpdateHP(long prevMaxHP)
    {
        // Does nothing if the character has no spawned hero or the hero is dead.
        Unit hero = SingletonMono_Destroyable<UnitManager>.Instance.GetHero(this);

        if (hero == null) return;
        if (hero.IsDead()) return;

        // 최대체력 변경값 적용
        long curMaxHP = GetTotalStatLongValue(StatType.Stamina);

        // Keeps the same HP fraction after a max HP change. Example: previous max 1000, new max
        // 1200, current HP 500 gives a ratio of 1.2 and new HP 600.
        float ratio = (float)curMaxHP / prevMaxHP;

        long newHP = Util.ToLong(hero.GetCurHP() * ratio);

        hero.SetHP(newHP);
    }

    //==================================================

    public long GetTotalStatLongValue(StatType statType, int increaseLevel = 0, float factor = 1f)
    {
        // The total is the default (level, reinforce and grade scaled) plus the stats of every
        // equipped item plus the rune inventory bonus. The sum still starts from the default
        // value, because C# reads the field's current 0 before GetDefaultStatLongValue overwrites
        // it.
        this.statLongValue = 0L;

        this.statLongValue += GetDefaultStatLongValue(statType);

        this.statLongValue += GetEquipItemStatLongValue(statType);
        this.statLongValue += Singleton<DataManager>.Instance.userData.userRuneInventoryData.GetStatLongValue(statType);

        return this.statLongValue;
    }

    public long GetDefaultStatLongValue(Server1.eStatType statType)
    {
        // Grade multiplier is 1, 2, 4, 6, 8 for grades 1 to 5. The value is d*(1 +
        // level*0.2*levelPower + reinforceLevel*0.5)*factor. Example: d=60, level 10, levelPower
        // 1, reinforce 2, grade 3 gives (60+120+60)*4 = 960.
        int gradeFactor = 1;

        switch (GetGrade())
        {
            case 2: gradeFactor = 2; break;
            case 3: gradeFactor = 4; break;
            case 4: gradeFactor = 6; break;
            case 5: gradeFactor = 8; break;
        }

        this.statLongValue = Util.ToLong(
              (defaultStat[(int)statType] + (defaultStat[(int)statType] * this.level * 0.2f * this.levelPower + defaultStat[(int)statType] * this.reinforceLevel * 0.5f))
              * gradeFactor);

        return this.statLongValue;
    }

    public float GetTotalStatFloatValuePercent(StatType statType, int increaseLevel = 0, float factor = 1f)
    {
        // The default stat is stored as a fraction and is multiplied by 100 here so it adds in
        // percent units to the item, rune and etc values.
        this.statFloatValue = 0f;

        this.statFloatValue += GetDefaultStatFloatValue(statType) * 100;
        this.statFloatValue += GetEquipItemStatFloatValue(statType);
        this.statFloatValue += Singleton<DataManager>.Instance.userData.userRuneInventoryData.GetStatFloatValue(statType);
        this.statFloatValue += GetEtcStatValue(statType);

        return this.statFloatValue;
    }

    public float GetTotalStatFloatValue(StatType statType, int increaseLevel = 0, float factor = 1f)
    {
        // Converts the percent total back to a fraction, e.g. 12.5 becomes 0.125.
        return GetTotalStatFloatValuePercent(statType, increaseLevel, factor) * 0.01f;
    }

    public float GetDefaultStatFloatValue(StatType statType)
    {
        return this.defaultStat[(int)statType];
    }

    public float GetDefaultStatFloatValuePercentage(StatType statType)
    {
        return GetDefaultStatFloatValue(statType) * 100;
    }

    //==================================================

    public long GetTotalBattlePower()
    {
        // Adds up only the stat indices 0 to 13 that Util.IsLongValueType treats as long-valued,
        // each as its full total including equipment and runes.
        long battlePower = 0L;

        for (int i = 0; i < 14; i++)
        {
            StatType statType = (StatType)i;
            if (Util.IsLongValueType(statType)) battlePower += GetTotalStatLongValue(statType);
        }

        return battlePower;
    }

    public long GetEquipItemStatLongValue(StatType statType)
    {
        long statLongValue = 0L;

        // Walks every slot, not just the first 10, and skips empty ones; each entry must already
        // be an ItemInfo for the cast.
        for (int i = 0; i < this.characterItemList.Length; i++)
        {
            ItemInfo itemInfo = (ItemInfo)this.characterItemList[i];
            if (itemInfo == null) continue;

            statLongValue += itemInfo.GetStatLongValue(statType);
        }

        return statLongValue;
    }

    public float GetEquipItemStatFloatValue(StatType statType)
    {
        float statFloatValue = 0f;

        // Same walk as the long version, summing each item's float value for the stat.
        for (int i = 0; i < this.characterItemList.Length; i++)
        {
            ItemInfo itemInfo = (ItemInfo)this.characterItemList[i];
            if (itemInfo == null) continue;

            statFloatValue += itemInfo.GetStatFloatValue(statType);
        }

        return statFloatValue;
    }

    private float GetEtcStatValue(Server1.eStatType stat)
    {
        float etcStatValue = 0f;

        return etcStatValue;
    }

    public long GetEtcStatLongValue(StatType statType)
    {
        long statLongValue = 0L;

        return statLongValue;
    }

    public float GetEtcStatFloatValue(StatType statType)
    {
        float statFloatValue = 0f;

        return statFloatValue;
    }

    //==================================================

    public string GetHeroName()
    {
        // Returns the localized display name for the hero's unit ID; unknown IDs get an empty
        // string.
        if (this.unitID == Server1.eUnitID.NightBlade) return Locale.Text("제니스");
        if (this.unitID == Server1.eUnitID.OrcAssassin) return Locale.Text("카딘");
        if (this.unitID == Server1.eUnitID.Fencer) return Locale.Text("칼브");
        if (this.unitID == Server1.eUnitID.Champion) return Locale.Text("듀란");
        if (this.unitID == Server1.eUnitID.Master) return Locale.Text("토렌크");
        if (this.unitID == Server1.eUnitID.Spearmanx) return Locale.Text("테론");
        if (this.unitID == Server1.eUnitID.Highlord) return Locale.Text("비부스");
        if (this.unitID == Server1.eUnitID.Lord) return Locale.Text("마르가르");
        if (this.unitID == Server1.eUnitID.Horseman) return Locale.Text("지프렌");
        if (this.unitID == Server1.eUnitID.GrandKnight) return Locale.Text("키프트");
        if (this.unitID == Server1.eUnitID.Marksman) return Locale.Text("바트");
        if (this.unitID == Server1.eUnitID.Ranger) return Locale.Text("토니");
        if (this.unitID == Server1.eUnitID.Elfranger) return Locale.Text("로딘");
        if (this.unitID == Server1.eUnitID.Bowrider) return Locale.Text("카이");
        if (this.unitID == Server1.eUnitID.Archmagef) return Locale.Text("이제클");
        if (this.unitID == Server1.eUnitID.Greatmagef) return Locale.Text("비부스");
        if (this.unitID == Server1.eUnitID.Enchantress) return Locale.Text("로딘비");
        if (this.unitID == Server1.eUnitID.Redmage) return Locale.Text("위르드");
        if (this.unitID == Server1.eUnitID.Necromancer) return Locale.Text("테르스미스");
        if (this.unitID == Server1.eUnitID.Whitecleric) return Locale.Text("케인");
        if (this.unitID == Server1.eUnitID.Whitemage) return Locale.Text("애레인");
        if (this.unitID == Server1.eUnitID.Shyde) return Locale.Text("라라");
        if (this.unitID == Server1.eUnitID.Sylph) return Locale.Text("슈이키");
        if (this.unitID == Server1.eUnitID.Druid) return Locale.Text("크리스틴");
        if (this.unitID == Server1.eUnitID.Shaman) return Locale.Text("바르톰");
        if (this.unitID == Server1.eUnitID.Masterbowman) return Locale.Text("샤크");
        if (this.unitID == Server1.eUnitID.Hknight) return Locale.Text("프렌크");
        if (this.unitID == Server1.eUnitID.Masterofdarkness) return Locale.Text("베디오르");
        if (this.unitID == Server1.eUnitID.Navenger) return Locale.Text("우이스");
        if (this.unitID == Server1.eUnitID.Seeress) return Locale.Text("세레스");
        if (this.unitID == Server1.eUnitID.Hunteress) return Locale.Text("아마존");
        if (this.unitID == Server1.eUnitID.Scribe) return Locale.Text("세이");
        if (this.unitID == Server1.eUnitID.Sentry) return Locale.Text("글란");
        if (this.unitID == Server1.eUnitID.Windlasher) return Locale.Text("살란");
        if (this.unitID == Server1.eUnitID.Blackknight) return Locale.Text("가이스");
        if (this.unitID == Server1.eUnitID.Heavycamelrider) return Locale.Text("히모");
        if (this.unitID == Server1.eUnitID.Goldenwarrior) return Locale.Text("브릭");
        if (this.unitID == Server1.eUnitID.Fanatic) return Locale.Text("프나틱");
        if (this.unitID == Server1.eUnitID.Fireslicer1) return Locale.Text("로민");
        if (this.unitID == Server1.eUnitID.Xslayer) return Locale.Text("킹크");
        if (this.unitID == Server1.eUnitID.Slicer) return Locale.Text("아르빈");
        if (this.unitID == Server1.eUnitID.Mountedbowman) return Locale.Text("스타인");
        if (this.unitID == Server1.eUnitID.Strongbowbow) return Locale.Text("브리엘");
        if (this.unitID == Server1.eUnitID.Darkwizard) return Locale.Text("아도레");
        if (this.unitID == Server1.eUnitID.Prophetess) return Locale.Text("리스");
        if (this.unitID == Server1.eUnitID.Enlightenedarchmage) return Locale.Text("에메르");
        if (this.unitID == Server1.eUnitID.Msorcerer) return Locale.Text("티린");
        if (this.unitID == Server1.eUnitID.Tempestmage) return Locale.Text("브리카");
        if (this.unitID == Server1.eUnitID.Menchantress) return Locale.Text("아스니스");
        if (this.unitID == Server1.eUnitID.Xadept) return Locale.Text("세르");
        if (this.unitID == Server1.eUnitID.Celestial) return Locale.Text("아르나");
        if (this.unitID == Server1.eUnitID.Cotinga) return Locale.Text("라바니");
        if (this.unitID == Server1.eUnitID.Efraim) return Locale.Text("테스");
        if (this.unitID == Server1.eUnitID.Elvishbladedancer) return Locale.Text("듀인");
        if (this.unitID == Server1.eUnitID.Vanquisher) return Locale.Text("딘");
        if (this.unitID == Server1.eUnitID.Rogueknightfemale) return Locale.Text("리오");
        if (this.unitID == Server1.eUnitID.Assassinbow) return Locale.Text("테오");
        if (this.unitID == Server1.eUnitID.Mysticdeadshot) return Locale.Text("비엘");
        if (this.unitID == Server1.eUnitID.Blizzard) return Locale.Text("산드라");
        if (this.unitID == Server1.eUnitID.Elvengs) return Locale.Text("엘로스");
        if (this.unitID == Server1.eUnitID.Woodlandenchanter) return Locale.Text("프리아");
        if (this.unitID == Server1.eUnitID.Archnecromancer) return Locale.Text("사타");
        if (this.unitID == Server1.eUnitID.Acolyte) return Locale.Text("베스");
        if (this.unitID == Server1.eUnitID.Adeptn) return Locale.Text("아나");
        if (this.unitID == Server1.eUnitID.Wisp) return Locale.Text("린");
        if (this.unitID == Server1.eUnitID.Zealot) return Locale.Text("나르드");
        if (this.unitID == Server1.eUnitID.Icefairy) return Locale.Text("실리");
        if (this.unitID == Server1.eUnitID.Humanqueen) return Locale.Text("린다");
        return string.Empty;
    }

    //==================================================

    public string GetJobName()
    {
        // The job comes from the unit ID through Util, so it never depends on equipment or grade.
        return Util.GetJobName(GetJob());
    }

    public Server1.eUnitJob GetJob()
    {
        return Util.GetUnitJob(this.unitID);
    }

    //==================================================

    public long GetAmountForLevelUp(int increaseLevel = 1)
    {
        // Sums 80*1.1^(level+k) for k = increaseLevel-1 down to 0, i.e. the cost of each level
        // being gained. Example at level 10 with increaseLevel 2: 80*1.1^11 ≈ 228 plus 80*1.1^10 ≈
        // 207, about 435.
        long amount = 0L;

        while (true)
        {
            increaseLevel--;
            amount = Util.Clamp(amount + Util.ToLong(Mathf.Pow(1.1f, level + increaseLevel) * 80), 0L, long.MaxValue);
            if (increaseLevel == 0) break;
        }

        return amount;
    }

    public void DoLevelUp(int increaseLevel = 1)
    {
        // Max HP is sampled before and after the level change, and the difference is passed to the
        // hero. This is skipped if no live hero exists, though the level still rises.
        long prevMaxHP = GetTotalStatLongValue(StatType.Stamina);

        this.level += increaseLevel;

        // 최대체력 변경값 적용
        long curMaxHP = GetTotalStatLongValue(StatType.Stamina);
        
        Unit hero = SingletonMono_Destroyable<UnitManager>.Instance.GetHero(this);

        if (hero == null) return;
        if (hero.IsDead()) return;

        hero.UpdateHp(curMaxHP - prevMaxHP);
    }

    //==================================================

    public string GetPortrait()
    {
        // The portrait key is the lowercase enum name, e.g. NightBlade gives "nightblade".
        return this.unitID.ToString().ToLower();
    }

    //==================================================

    public int GetAmountForPurchase()
    {
        // Tiers 1 to 5 cost 200, 500, 1000, 1500 and 2000; any other priceGrade costs 200.
        switch (priceGrade)
        {
            case 1: return 200;
            case 2: return 500;
            case 3: return 1000;
            case 4: return 1500;
            case 5: return 2000;
        }

        return 200;
    }

    public long GetPromotionAmount()
    {
        // Fixed at 100 while the HeroPromote mission is current; otherwise 15000 times the clamped
        // grade squared, e.g. grade 2 gives 60000.
        if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroPromote) return 100L;

        return Util.ToLong(15000f * Mathf.Pow(GetGrade(), 2));
    }

    public List<Server1.SkillDataClass> GetSkillList()
    {
        // Grade 5 gets the full base skill list, grades 3 and 4 get skillDataList1, and grades 1
        // and 2 get skillDataList2.
        if (GetGrade() == 5) return GetAllSkillList();
        if (GetGrade() == 3 || GetGrade() == 4) return this.skillDataList1;
        else return this.skillDataList2;
    }

    public int GetGrade()
    {
        // Clamps the stored grade into 1 to 5, so out-of-range data still selects a valid
        // multiplier or list.
        return Mathf.Clamp(this.grade, 1, 5);
    }

    public void IncreaseGrade()
    {
        // Grade stops at 5; repeated calls at the top leave it unchanged.
        this.grade = Mathf.Clamp(this.grade + 1, 1, 5);
    }

    public List<Server1.SkillDataClass> GetAllSkillList()
    {
        return this.skillDataList;
    }

    public ItemInfo GetUpgradeEssence()
    {
        // Takes the Essence item from ItemData and sets its quality to S before returning it.
        ItemInfo promoteEssence = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.Essence);

        promoteEssence.itemQuality = Server1.eItemQuality.S;

        return promoteEssence;
    }

    public int GetUpgradeEssenceCount()
    {
        // Returns 1 during the HeroPromote mission; otherwise the raw grade field times 5, e.g.
        // grade 3 needs 15.
        if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroPromote) return 1;

        return this.grade * 5;
    }

    public ItemInfo GetUpgradeMaterial()
    {
        return Singleton<ItemData>.Instance.GetItem(GetUpgradeMaterialItemID());
    }

    private Server1.eItemID GetUpgradeMaterialItemID()
    {
        // Warrior and knight jobs use DragonHeart, Assassin and Range use AncientStone, and caster
        // and support jobs use SpritDead; any other job falls back to DragonHeart.
        switch (GetJob())
        {
            case Server1.eUnitJob.WarriorDelaer:
            case Server1.eUnitJob.WarriorTanker:
            case Server1.eUnitJob.Knight: return Server1.eItemID.DragonHeart;
            case Server1.eUnitJob.Assassin:
            case Server1.eUnitJob.Range: return Server1.eItemID.AncientStone;
            case Server1.eUnitJob.Mage:
            case Server1.eUnitJob.DarkMage:
            case Server1.eUnitJob.Healer:
            case Server1.eUnitJob.Buffer: return Server1.eItemID.SpritDead;
        }

        return Server1.eItemID.DragonHeart;
    }

    public int GetUpgradeMaterialCount()
    {
        // Returns 1 during the HeroPromote mission; otherwise the raw grade field times 2.
        if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroPromote) return 1;

        return this.grade * 2;
    }

    //==================================================

    public int GetPositionValue(eFormationType formationType = eFormationType.All)
    {
        // An allPosition of 0 is reported as 99; any other value is returned as its integer.
        if ((int)this.allPosition == 0) return 99;

        return (int)this.allPosition;
    }

    //==================================================

    public long GetAmountHonorForReinforce(int increaseReinforceLevel = 1)
    {
        return GetTotalAmountHonorForReinforce(increaseReinforceLevel);
    }

    private long GetTotalAmountHonorForReinforce(int increaseReinforceLevel)
    {
        // Sums ((reinforceLevel+k)*2)^1.2 for k from increaseReinforceLevel down to 1. Example: at
        // reinforceLevel 0 with one step, 2^1.2 ≈ 2.3 is converted with Util.ToLong. A count of 0
        // or less still runs once with that count.
        long reinforceAmount = 0L;

        while (true)
        {
            reinforceAmount += Util.ToLong(Mathf.Pow((this.reinforceLevel + increaseReinforceLevel) * 2, 1.2f));
            increaseReinforceLevel--;
            if (increaseReinforceLevel <= 0) break;
        }

        return reinforceAmount;
    }
}
