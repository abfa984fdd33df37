/*
 * A request pairing a user ID with a PvP number, serialized by ToJson.
 */
namespace Server1 {
    public class RequestSendPvPWinClass {
        public string userID = string.Empty;
        public int pvpNo;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
