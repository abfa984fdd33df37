/*
 * An event list wrapper and the event record it holds. Each record has an event number, slot
 * index, type, value, result, item ID and quality, plus a user ID and nickname that default to
 * empty. Only the record has ToJson.
 */
namespace Server1 {
    public class EventDataClass {
        public EventInfoClass[] eventInfoList;
    }

    public class EventInfoClass {
        public int eventNo;
        public int slotIndex;
        public eEventType eventType;
        public int eventValue;
        public eEventResult eventResult;
        public eItemID itemID;
        public eItemQuality itemQuality;
        public string userID = string.Empty;
        public string userNickName = string.Empty;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
