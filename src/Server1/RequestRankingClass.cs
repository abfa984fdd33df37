/*
 * A ranking request naming a user, PvP type, page and season count, serialized by ToJson.
 */
namespace Server1 {
    public class RequestRankingClass {
        public string userID = string.Empty;
        public ePvPType pvpType;
        public int page;
        public int seasonCount;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
