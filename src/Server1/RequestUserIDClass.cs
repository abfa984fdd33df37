/*
 * A request holding just a user ID, serialized by ToJson.
 */
namespace Server1 {
    public class RequestUserIDClass {
        public string userID = string.Empty;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
