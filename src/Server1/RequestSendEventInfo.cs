/*
 * A request with the same fields as EventInfoClass: event number, slot, type, value, result, item
 * ID and quality, plus a user ID and nickname that default to empty. ToJson serializes it with
 * JsonFx.
 */
namespace Server1 {
    public class RequestSendEventInfo {
        public int             eventNo;
        public int             slotIndex;

        public eEventType      eventType;
        public int             eventValue;
        public eEventResult    eventResult;
        public eItemID         itemID;
        public eItemQuality    itemQuality;

        public string userID       = string.Empty;
        public string userNickName = string.Empty;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
