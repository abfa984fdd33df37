/*
 * Persisted quest state: an open flag, an elapsed timer, an auto flag, and a level that starts at
 * 1.
 */
namespace Server1 {
    public class QuestInfoClass {
        public bool isOpen;
        public float sumTime;
        public bool isAuto;
        public int level = 1;
    }
}
