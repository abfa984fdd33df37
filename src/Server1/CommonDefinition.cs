/*
 * Shared integer constants: win and lose values for PvP rating and HORNOR points, rune, inventory
 * and artifact grid sizes, the daily jewel package amount, normal PvP win gold and a blessing
 * jewel rate.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

namespace Server1 {
    public class CommonDefinition {
        public const int PVP_WIN_RATING = 5;
        public const int PVP_LOSE_RATING = 3;

        public const int PVP_WIN_HORNOR_POINT = 3;
        public const int PVP_LOSE_HORNOR_POINT = 2;

        public const int MAX_RUNE_COL_COUNT = 6; //0,1,2,3,4,5

        public const int MAX_INVENTORY_ROW_COUNT = 13;

        public const int MAX_ARTIFACT_ROW_COUNT = 8;

        public const int DAILY_JEWEL_PACKAGE_AMOUNT = 200;

        public const int NORMAL_PVP_WIN_GOLD_AMOUNT = 50;

        public const int BLESSING_JEWEL_SUCCESS_RATE = 3;
    }
}
