/*
 * Battle log entries, one per PvP result, each with opponent details and a date string. The list
 * wrapper serializes itself to JSON with JsonFx.
 */
namespace Server1 {
    public class BattleLogInfoClass {
        public ePvPType pvpType;
        public string opponentID;
        public string nickname;
        public int portraitIndex;
        public eBattleResult result;
        public string date;
    }

    public class BattleLogDataClass {
        public BattleLogInfoClass[] battleLogList;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
