/*
 * A request carrying package, user ID, GID and client OS, serialized by its ToJson.
 */
namespace Server1 {
    public class RequestAccountListClass {
        public string package;
        public string userID;
        public string userGID;

        //OS
        public eSystemOS clientOS;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
