/*
 * A request pairing a user ID with a change ID, serialized by ToJson.
 */
namespace Server1 {
    public class RequestChangeDeviceClass {
        public string userID;
        public string changeID;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
