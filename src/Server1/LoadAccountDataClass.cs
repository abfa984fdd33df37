/*
 * Account records carrying identity, package, nickname, portrait and maximum wave level. They also
 * carry client OS, device details, the client Version, and block and re-login flags.
 * LoadDeviceData wraps an array of these records, and both classes serialize themselves with
 * JsonFx.
 */
namespace Server1 {
    public class LoadAccountDataClass {
        public string userID;
        public string userGID;
        public string package;
        public string nickName;
        public int portraitIndex;
        public int realMaxWaveLevel;

        //Client
        public eSystemOS os;
        public string osDetail;
        public string deviceModel;
        public string deviceType;
        public Version clientVersion;

        public bool block;
        public bool needToReLogin;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }

    public class LoadDeviceData {
        public LoadAccountDataClass[] accountList;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
