/*
 * Wraps one needToSendReward flag, serialized by ToJson.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Server1 {
    public class SetSendDailyPackageInfo {
        public bool needToSendReward;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
