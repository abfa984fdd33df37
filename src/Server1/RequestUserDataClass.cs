/*
 * A user data request holding user ID and GID, client OS, package, Version, OS detail, device
 * model, device type and graphics device name. Every string field defaults to empty except
 * package.
 */
namespace Server1 {
    public class RequestUserDataClass {
        //UserInfo
        public string userID = string.Empty;
        public string userGID = string.Empty;
        public eSystemOS clientOS;
        public string package;
        public Version clientVersion;
        public string clientOSDetail = string.Empty;
        public string deviceModel = string.Empty;
        public string deviceType = string.Empty;
        public string graphicDeviceName = string.Empty;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
