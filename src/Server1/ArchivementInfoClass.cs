/*
 * A progress record holding an accumulated count and a level that starts at 1.
 */
namespace Server1 {
    public class ArchivementInfoClass {
        public int accumulateCount;
        public int level = 1;
    }
}
