/*
 * A contact request holding a user ID, an email and contact text, serialized by ToJson.
 */
namespace Server1 {
    public class RequestContactClass {
        public string userID;
        public string email;
        public string contact;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
