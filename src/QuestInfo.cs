/*
 * Runs a timed quest that pays Silver. Once isOpen is set, Update adds frame time to sumTime until
 * it reaches timeFactor seconds and then sets canGetReward. DoGet pays the reward and clears that
 * flag, and it runs at once when isAuto is set. Open cost, level-up cost and reward grow with
 * timeFactor and a power of grade, and the last two also grow with level. Artifact abilities lower
 * the open cost and raise the reward. Persisted state comes from QuestInfoClass, and the
 * JsonIgnore fields stay out of its JSON.
 */
using JsonFx.Json;
using Server1;
using UnityEngine;

public class QuestInfo : QuestInfoClass {
    [JsonIgnoreAttribute]
    public eAtlasType atlas;
    [JsonIgnoreAttribute]
    public string icon;
    [JsonIgnoreAttribute]
    public string title;
    [JsonIgnoreAttribute]
    public int grade;
    [JsonIgnoreAttribute]
    public int timeFactor;
    [JsonIgnoreAttribute]
    public bool canGetReward = false;

    /// <summary>
    /// These are the base multipliers for the open cost, level-up cost and reward formulas below.
    /// </summary>
    private int baseOpenAmount = 9;
    private int baseLevelUpAmount = 2;
    private int baseLevelUpIncreaseRewardAmount = 3;

    #region Main
    public void Update() {
        if(isOpen == false) {
            return;
        }

        // While a reward waits, the timer stays frozen until DoGet clears canGetReward.
        if(canGetReward == true) {
            return;
        }

        // The frame that crosses the limit still adds its delta, so completion is flagged on the
        // next call, and sumTime then restarts at 0 for the next cycle.
        if(sumTime < GetQuestTime()) {
            sumTime += Time.deltaTime;
        }
        else
        {
            canGetReward = true;
            sumTime = 0f;

            if(isAuto == true) {
                DoGet();
            }
        }
    }

    public void DoOpen() {
        isOpen = true;
    }

    public void DoGet() {
        float increaseValue = DataManager.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.QuestRewardIncrease);
        // The increase is treated as a fraction: a base reward of 100 with an increase of 0.5 pays
        // 150 Silver.
        float rewardAmount = GetRewardAmount() + (GetRewardAmount() * increaseValue);

        DataManager.Instance.UpdateAsset(eAssetType.Silver, Util.ToLong(rewardAmount));

        canGetReward = false;
    }

    public long GetQuestOpenAmount() {
        float decreaseValue = DataManager.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.QuestOpenCostDecrease);
        // With grade 1 and timeFactor 10 this is 9 × 2.5 × 10 = 225, and a 0.2 decrease takes off
        // 45, leaving 180.
        long amount = Util.ToLong(baseOpenAmount * Mathf.Pow(2.5f, (float)grade) * timeFactor);

        amount -= Util.ToLong(amount * decreaseValue);

        return amount;
    }

    public long GetLevlUpNeedAmount(long increaseLevel = 0) {
        long amount = 0;

        // The loop adds one term for each level from level + increaseLevel down to level + 1, but
        // it always runs at least once, so 0 prices the current level. Example: level 5,
        // increaseLevel 3, grade 0 and timeFactor 10 give 20 × (8 + 7 + 6) = 420.
        while (true) {
            amount += Util.ToLong(baseLevelUpAmount * Mathf.Pow(1.1f, (float)grade) * timeFactor * ((float)level + increaseLevel));

            --increaseLevel;

            if (increaseLevel <= 0) {
                break;
            }
        }

        return amount;
    }

    /// <summary>
    /// With grade 0, timeFactor 10 and level 5 this is 3 × 1 × 10 × 5 = 150.
    /// </summary>
    public long GetRewardAmount(int increaseLevel = 0) {
        return Util.ToLong(baseLevelUpIncreaseRewardAmount * Mathf.Pow(1.2f, (float)grade) * timeFactor * ((float)level + increaseLevel));
    }

    private int GetQuestTime() {
        return timeFactor;
    }

    public long GetAutoQuestSilverAmount() {
        return Util.ToLong((float)GetQuestOpenAmount() * 3f);
    }

    public int GetAutoQuestJewelAmount() {
        // The Silver cost is divided by 1500, rounded up and never less than 1, so 3200 Silver
        // costs 3 jewels.
        return Mathf.Clamp(Mathf.CeilToInt(GetAutoQuestSilverAmount() / 1500f), 1, int.MaxValue);
    }
    #endregion

    #region 편의성
    private int GetRemainTime() {
        // Rounded up, so 0.2 seconds left shows as 1.
        return Mathf.CeilToInt(GetQuestTime() - sumTime);
    }

    public float GetProgress() {
        return sumTime / (float)GetQuestTime();
    }

    public string GetRemainTimeString() {
        int time = GetRemainTime();

        // Under a minute the time prints as 00:SS, so 45 gives 00:45. Longer times show minutes
        // and seconds taken from Util.GetRemainTimeInfo.
        if(time < 60) {
            return string.Format("00:{0:D2}", time);
        } else {
            var info = Util.GetRemainTimeInfo(time);
            return string.Format("{0:D2}:{1:D2}", info.min, info.sec);
        }
    }
    #endregion

    public void IncreaseLevel(int increaseLevel = 1) {
        level += increaseLevel;
    }

    /// <summary>
    /// This returns the quest to level 1, closed, manual and with a zero timer, and it leaves grade
    /// and timeFactor unchanged.
    /// </summary>
    public void Reset() {
        level       = 1;
        isOpen      = false;
        isAuto      = false;
        sumTime     = 0;
        canGetReward = false;
    }
}
