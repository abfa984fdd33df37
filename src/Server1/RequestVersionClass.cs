/*
 * A version request naming the package, requesting scene, user ID and client OS, serialized by
 * ToJson.
 */
namespace Server1 {
    public class RequestVersionClass {
        public string package;
        public eSCENE requestScene;
        public string userID;
        //OS
        public eSystemOS clientOS;
        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
