/*
 * PvP season data and reward tables. There are four season counts with matching finish-date
 * strings, and the reward info holds four rankings of six reward items, each item granting two
 * assets. The class-typed arrays start with null elements.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Server1 {
    public class PvPInfoClass {
        public int[] seasonCount = new int[4];
        public string[] seasonFinishDate = new string[4];
    }

    public class PvPRewardAsset {
        public int tier;
        public eAssetType[] asset = new eAssetType[2];
        public int[] amount = new int[2];
    }

    public class PvPRewardRanking {
        public PvPRewardAsset[] rewardItem = new PvPRewardAsset[6];
    }

    public class PvPRewardInfoClass {
        public PvPRewardRanking[] rankingList = new PvPRewardRanking[4];
    }
}
