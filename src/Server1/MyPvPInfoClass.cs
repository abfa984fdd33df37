/*
 * Player PvP win and loss totals, with rating, ranking and grade each kept in a five-slot array.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Server1 {
    public class MyPvPInfoClass {
        public int totalBattleWin;
        public int totalBattleLose;
        public int[] rating     = new int[5];
        public int[] ranking    = new int[5];
        public eRankGrade[] grade = new eRankGrade[5];
    }
}
