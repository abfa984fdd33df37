/*
 * A request holding only the package and client OS, serialized by ToJson.
 */
namespace Server1 {
    public class RequestNewAppURLClass {
        public string package;
        //OS
        public eSystemOS clientOS;
        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
