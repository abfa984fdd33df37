/*
 * A billing request naming the package, user, client version and OS. It records validation and
 * purchase results, the market and product, and the transaction ID, receipt and a purchase token
 * that defaults to empty.
 */
using System;
namespace Server1 {
    public class RequestBillingClass {
        public string package;

        public string userID;
        public Version clientVersion;

        //OS
        public eSystemOS clientOS;

        public eValidateResult validateResult;
        public ePurchaseResult purchasedResult;

        public eMarketType market;
        public string productID;

        public string transactionID;
        public string receipt;

        public string purchasedToken = string.Empty;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
