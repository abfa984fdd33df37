/*
 * A request pairing a user ID with a PvP type, serialized by ToJson.
 */
namespace Server1 {
    public class RequestSearchPvPClass {
        public string userID = string.Empty;
        public ePvPType pvpType;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
