/*
 * Shapes for reading a store purchase receipt: the Unity receipt wrapper, its Google Play payload
 * of JSON plus signature, and the fields of that inner JSON.
 */
using UnityEngine;

namespace Server1 {
    public class UnityReceipt {
        public string Store;
        public string TransactionID;
        public string Payload;
    }

    public class GooglePlayPayload {
        public string json;
        public string signature;
    }

    public class GooglePayloadJson
    {
        public string orderId;
        public string packageName;
        public string productId;
        public long purchaseTime;
        public int purchaseState;
        public string purchaseToken;
    }
}
