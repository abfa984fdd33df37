/*
 * A skill ID paired with its level, which starts at 1.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Server1 {
    public class SkillDataClass {
        public eSkillID skillID;
        public int level = 1;
    }
}
