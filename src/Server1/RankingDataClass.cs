/*
 * A ranking page holding the player's own entry plus a list. Each entry gives user, PvP type,
 * nickname, portrait, rank, rating and grade.
 */
namespace Server1 {
    public class RankingDataClass {
        public RankingInfoClass myRanking;
        public RankingInfoClass[] rankingList;
    }

    public class RankingInfoClass {
        public string userID;
        public ePvPType pvpType;
        public string nickName;
        public int portraitIndex;
        public int ranking;
        public int rating;
        public eRankGrade rankGrade;
    }
}
