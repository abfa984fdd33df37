/*
 * Keeps one record per artifact type, tracking grade, level, purchase and allocation, and derives
 * each artifact's bonus, text, icon and upgrade costs from its type. The constructor builds a
 * fixed list of nine entries whose list position sets the type, and SetData later copies saved
 * values into those entries by the same position. After any change to grade or level, UpdateInfo
 * must run again so the stored description and ability match the new value. Callers filter the
 * list by purchase and allocation state, and GetAbilityValue reads the bonus of an allocated
 * artifact for one ability.
 */
using System.Collections.Generic;

using JsonFx.Json;

public class UserArtifactData
{
    public List<UserArtifactInfo> artifactList = new List<UserArtifactInfo>();

    public UserArtifactData()
    {
        // Index i is cast straight to the artifact type, so entry i always holds type i, and
        // SetData depends on that same order.
        for (var i = 0; i < 9; i++)
        {
            var newArtifactInfo = new UserArtifactInfo();
            newArtifactInfo.artifactType = (Server1.eArtifactType)i;
            artifactList.Add(newArtifactInfo);
        }
        
        // Runs before any saved data is loaded, so each description is first built from the
        // default grade and level of the base class.
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        for (var i = 0; i < artifactList.Count; i++)
        {
            var artifact = artifactList[i];
            artifact.UpdateInfo();
        }
    }

    /// <summary>
    /// Returns only artifacts that are both purchased and allocated, in list order.
    /// </summary>
    public List<UserArtifactInfo> GetAllocatedArtifactList()
    {
        var list = new List<UserArtifactInfo>();
        for (var i = 0; i < artifactList.Count; i++)
        {
            var artifact = artifactList[i];
            if (artifact.purchased == false)
                continue;
            
            if (artifact.allocated == false)
                continue;

            list.Add(artifact);
        }
        return list;
    }

    /// <summary>
    /// Returns purchased artifacts that are not allocated.
    /// </summary>
    public List<UserArtifactInfo> GetUnAllocatedArtifactList()
    {
        var list = new List<UserArtifactInfo>();
        for (var i = 0; i < artifactList.Count; i++)
        {
            var artifact = artifactList[i];
            if (artifact.purchased == false)
                continue;
            
            if (artifact.allocated)
                continue;

            list.Add(artifact);
        }
        return list;
    }

    /// <summary>
    /// Returns every unpurchased artifact, whatever its allocated flag says.
    /// </summary>
    public List<UserArtifactInfo> GetUnPurchasedArtifactList()
    {
        var list = new List<UserArtifactInfo>();
        for (var i = 0; i < artifactList.Count; i++)
        {
            var artifact = artifactList[i];
            if (artifact.purchased)
                continue;

            list.Add(artifact);
        }
        return list;
    }

    /// <summary>
    /// Scans in list order and returns the value of the first allocated artifact with this ability,
    /// or 0 if none matches. Only allocated is checked here, not purchased.
    /// </summary>
    public float GetAbilityValue(Server1.eArtifactAbilityType abilityType)
    {
        var list = new List<UserArtifactInfo>();

        for (var i = 0; i < artifactList.Count; i++)
        {
            var artifact = artifactList[i];
            if (artifact.allocated == false)
                continue;
            
            if (artifact.GetAbility() == abilityType)
                return artifact.GetValue();
        }
        return 0;
    }
    
    public string ToJson()
    {
        // artifactType is marked JsonIgnore, so the output holds only the saved fields and the
        // type is known only from array position.
        return JsonWriter.Serialize(artifactList);
    }

    public void SetData(string data)
    {
        // An empty string leaves every entry at its constructed defaults and skips the refresh.
        if (data == string.Empty)
        {
            return;
        }
        
        var list = JsonReader.Deserialize<UserArtifactInfo[]>(data);

        // Saved entries are matched to existing ones by index. Only grade, level, purchased and
        // allocated are copied; the type of each entry stays the one set by the constructor.
        for (var i = 0; i < list.Length; i++)
        {
            artifactList[i].grade = list[i].grade;
            artifactList[i].level = list[i].level;
            artifactList[i].purchased = list[i].purchased;

            artifactList[i].allocated = list[i].allocated;
        }
        
        // Rebuilds descriptions and values from the grades and levels just loaded.
        UpdateInfo();
    }

}

/// <summary>
/// Adds type-specific settings and display data on top of the saved state (grade, level, purchased,
/// allocated) from the base class.
/// </summary>
public class UserArtifactInfo : Server1.UserArtifactInfoClass
{
    [JsonIgnore]
    public Server1.eArtifactType artifactType;

    /// <summary>
    /// The bonus per grade at level 1; increaseFactor adds to it for each level above 1, scaled by
    /// grade.
    /// </summary>
    float baseFactor;
    float increaseFactor;

    /// <summary>
    /// Zero means there is no level cap; see CanLevelUp.
    /// </summary>
    int maxLevel = 0;

    string name;
    string desc;

    Server1.eArtifactAbilityType abilityType;

    UIAtlas atlas;
    string icon;

    ItemInfo itemForUpgrade;
    /// <summary>
    /// Multiplies the base purchase cost in GetAmountForPurchase.
    /// </summary>
    int priceFactor;

    public UserArtifactInfo()
    {

    }

    public void UpdateInfo()
    {
        // Each case sets baseFactor before building desc, because desc calls GetValuePercentage.
        // Types not listed here keep their current settings.
        switch (artifactType)
        {
            case Server1.eArtifactType.AncientScroll:
                baseFactor = 0.03f;
                increaseFactor = 0.01f;

                abilityType = Server1.eArtifactAbilityType.HPRecoveryWhenStageClear;
                atlas = UIManager.Instance.spellIcon2;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.StrangeEgg);
                // Sets the quality on the item returned for this artifact's upgrade material.
                itemForUpgrade.itemQuality = Server1.eItemQuality.B;

                priceFactor = 1;

                icon = "y_nn03";
                name = Locale.Text("고대 문서");
                desc = string.Format(Locale.Text("스테이지 클리어 시 체력 {0}% 회복"), GetValuePercentage().ToDecimalPointFormat(1));

                break;
            
            case Server1.eArtifactType.ReviveBook:
                baseFactor = 0.03f;
                increaseFactor = 0.01f;

                abilityType = Server1.eArtifactAbilityType.DeadHeroHPRecoveryWhenStageClear;
                
                atlas = UIManager.Instance.itemIcon;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.StrangeEgg);
                itemForUpgrade.itemQuality = Server1.eItemQuality.B;

                priceFactor = 1;

                icon = "book_cl_b_01";
                name = Locale.Text("부활의 서");
                desc = string.Format(Locale.Text("스테이지 클리어 후 사망 영웅 부활 시 체력 {0}% 회복"), GetValuePercentage().ToDecimalPointFormat(1));

                break;
            
            case Server1.eArtifactType.MagicTimer:
                //1%
                baseFactor = 0.01f;
                increaseFactor = 0.01f;

                abilityType = Server1.eArtifactAbilityType.GameSpeedUpDurationIncrease;
                
                atlas = UIManager.Instance.itemIcon;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.DragonTeeth);
                itemForUpgrade.itemQuality = Server1.eItemQuality.B;

                priceFactor = 2;
                // Only this case and RuneScroll set a cap; all others stay at 0, which means no
                // cap.
                maxLevel = 50;

                icon = "earring_b_01";
                name = Locale.Text("마법의 시계");
                desc = string.Format(Locale.Text("게임 속도 2배속 아이템 게임 속도 {0}% 증가"), GetValuePercentage().ToDecimalPointFormat(1));

                break;

            case Server1.eArtifactType.PiggyBank:
                //2%
                baseFactor = 0.02f;
                increaseFactor = 0.01f;

                abilityType = Server1.eArtifactAbilityType.QuestRewardIncrease;
                
                atlas = UIManager.Instance.itemIcon;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.DragonTeeth);
                itemForUpgrade.itemQuality = Server1.eItemQuality.B;

                priceFactor = 1;

                icon = "pig_b_01";
                name = Locale.Text("돼지 저금통");
                desc = string.Format(Locale.Text("퀘스트로 얻는 골드 획득량 {0}% 증가"), GetValuePercentage().ToDecimalPointFormat(1));

                break;

            case Server1.eArtifactType.RuneScroll:
                //3%
                baseFactor = 0.03f;
                increaseFactor = 0.01f;

                abilityType = Server1.eArtifactAbilityType.QuestOpenCostDecrease;
                
                atlas = UIManager.Instance.itemIcon;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.EvilEssence);
                itemForUpgrade.itemQuality = Server1.eItemQuality.B;

                priceFactor = 1;
                maxLevel = 50;

                icon = "rc_b_02";
                name = Locale.Text("룬이 새겨진 양피지");
                desc = string.Format(Locale.Text("퀘스트 오픈 비용 {0}% 감소"), GetValuePercentage().ToDecimalPointFormat(1));

                break;

            case Server1.eArtifactType.SilverDrop:
                //3%
                baseFactor = 0.03f;
                increaseFactor = 0.01f;

                abilityType = Server1.eArtifactAbilityType.SilverDropRateIncrease;
                
                atlas = UIManager.Instance.itemIcon;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.EvilEssence);
                itemForUpgrade.itemQuality = Server1.eItemQuality.B;

                priceFactor = 1;

                icon = "0062_bag_64";
                name = Locale.Text("거대 가방");
                desc = string.Format(Locale.Text("몬스터 처치 시 획득 실버 {0}% 증가"), GetValuePercentage().ToDecimalPointFormat(1));

                break;

            case Server1.eArtifactType.AncientSword:
                //3%
                baseFactor = 0.03f;
                increaseFactor = 0.01f;
                
                abilityType = Server1.eArtifactAbilityType.MeleeAttackIncrease;
                
                atlas = UIManager.Instance.itemIcon;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.DragonWing);
                itemForUpgrade.itemQuality = Server1.eItemQuality.A;

                priceFactor = 1;

                icon = "new_sword4";
                name = Locale.Text("고대의 검");
                desc = string.Format(Locale.Text("전사, 어쌔신 공격력 {0}% 증가"), GetValuePercentage().ToDecimalPointFormat(1));
                break;

            case Server1.eArtifactType.AncientBow:
                //3%
                baseFactor = 0.03f;
                increaseFactor = 0.01f;
                
                abilityType = Server1.eArtifactAbilityType.RangeAttackIncrease;
                
                atlas = UIManager.Instance.itemIcon;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.BlackBlood);
                itemForUpgrade.itemQuality = Server1.eItemQuality.A;

                priceFactor = 1;

                icon = "sample_bow4";
                name = Locale.Text("고대의 활");
                desc = string.Format(Locale.Text("궁수 공격력 {0}% 증가"), GetValuePercentage().ToDecimalPointFormat(1));
                break;

            case Server1.eArtifactType.AncientStaff:
                //3%
                baseFactor = 0.03f;
                increaseFactor = 0.01f;
                
                abilityType = Server1.eArtifactAbilityType.MageAttackIncrease;
                
                atlas = UIManager.Instance.itemIcon;

                itemForUpgrade = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.MagicFlower);
                itemForUpgrade.itemQuality = Server1.eItemQuality.A;
                priceFactor = 1;

                icon = "Wand2_2";
                name = Locale.Text("고대의 지팡이");
                desc = string.Format(Locale.Text("마법사, 힐러, 버퍼 공격력 {0}% 증가"), GetValuePercentage().ToDecimalPointFormat(1));
                break;

        }
    }

    public string GetName()
    {
        return name;
    }

    public int GetLevel()
    {
        return level;
    }

    public void IncreaseLevel()
    {
        // Calls UpdateInfo again so the description shows the value for the new level.
        this.level += 1;
        UpdateInfo();
    }

    public float GetValue()
    {
        // Grade scales both parts. For example, with base 0.03, increase 0.01, grade 2 and level
        // 5, the value is 0.03*2 + 0.01*4*2 = 0.14. At level 1 only the base part counts.
        return baseFactor * grade + (increaseFactor * (level - 1) * grade);
    }

    public float GetValuePercentage()
    {
        // Turns the fraction into a percent for display, so 0.14 becomes 14.
        return GetValue() * 100;
    }

    public string GetDescript()
    {
        return desc;
    }

    public Server1.eArtifactAbilityType GetAbility()
    {
        return abilityType;
    }

    public UIAtlas GetAtlas()
    {
        return atlas;
    }

    public string GetIcon()
    {
        return icon;
    }


    public int GetAmountForLevelUp()
    {
        // The level-up cost grows in a straight line with the current level; level 3 costs 30.
        return 10 * level;
    }

    public bool CanLevelUp()
    {
        // A cap of 0 allows levelling up without limit.
        if (maxLevel == 0)
            return true;

        return level < maxLevel;
    }
    
    public void DoPurchase()
    {
        this.purchased = true;
    }
    
    public void SetAllocated(bool allocated)
    {
        this.allocated = allocated;
    }
    
    public ItemInfo GetItemForUpgrade()
    {
        return itemForUpgrade;
    }

    public UIAtlas GetItemAtlasForUpgrade()
    {
        // Depends on itemForUpgrade, which is set only by UpdateInfo for the listed types.
        return itemForUpgrade.GetAtlas();
    }

    public string GetItemIconForUpgrade()
    {
        return itemForUpgrade.GetSprite();
    }

    public int GetAmountForPurchase()
    {
        // Gives 20 for MagicTimer, which has priceFactor 2, and 10 for every other listed type.
        return 10 * priceFactor;
    }
}
