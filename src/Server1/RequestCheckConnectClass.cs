/*
 * A connection-check request with package, user ID, client OS and a requestMailList flag,
 * serialized by ToJson.
 */
namespace Server1 {
    public class RequestCheckConnectClass {
        public string package;
        public string userID;
        public eSystemOS clientOS;
        public bool requestMailList;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
