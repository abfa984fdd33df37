/*
 * A mail record with a remaining-time string, a title and a list of attached assets.
 */
using System.Collections.Generic;

namespace Server1 {
    public class MailInfoClass {
        public string remainTime;
        public string title = string.Empty;
        public List<AssetInfoClass> assetList = new List<AssetInfoClass>();
    }
}
