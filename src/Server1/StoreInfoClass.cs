/*
 * A store record: a purchase count and a use-time string that defaults to empty.
 */
namespace Server1 {
    public class StoreInfoClass {
        public int purchaseCount;
        public string useTime = string.Empty;
    }
}
