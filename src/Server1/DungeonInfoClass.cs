/*
 * A dungeon record holding the highest cleared level, which starts at 1.
 */
namespace Server1 {
    public class DungeonInfoClass {
        public int maxClearLevel = 1;
    }
}
