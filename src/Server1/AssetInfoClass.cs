/*
 * One asset entry: a type, an amount that defaults to 1, and item details.
 */
namespace Server1 {
    public class AssetInfoClass {
        public eAssetType assetType;
        public long amount = 1;
        public eItemID itemID;
        public eItemQuality itemQuility;
        public int reinforce;
        public int count;
    }
}
