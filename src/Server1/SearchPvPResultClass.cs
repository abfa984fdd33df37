/*
 * A PvP match result: a match number and the opponent's full save.
 */
namespace Server1 {
    public class SearchPvPResultClass {
        public int pvpNo;
        public SaveDataClass opponent;
    }
}
