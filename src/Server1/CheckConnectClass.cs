/*
 * Connection-check data: a system popup type and ID, a server Version, message title, content and
 * button text that default to empty, and a mail list. ToJson serializes it with JsonFx.
 */
namespace Server1 {
    public class CheckConnectClass {
        public eSystemPopupType systemPopup;
        public int systemPopupID;
        public Version serverVersion;
        public string systemMessageTitle = string.Empty;
        public string systemMessageContent = string.Empty;
        public string systemMessageButton = string.Empty;
        public MailInfoClass[] mailList;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
