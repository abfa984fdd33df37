/*
 * Plain data pairing an eLevelUpIncreaseType with a float maxValue, with no methods of its own.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelUpIncreaseInfo {
    public eLevelUpIncreaseType increaseType;

    public float maxValue;
}
