/*
 * A character record: unit ID, purchase flag, grade, level power, level and reinforce level, ten
 * item slots, a skill list, and positions for all, stage and PvP. The item array starts as ten
 * null slots.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Server1 {
    public class UserCharacterInfoClass {
        public eUnitID unitID;
        public bool purchased;
        public int grade = 1;
        public int levelPower = 1;
        public int level = 1;
        public int reinforceLevel;

        public ItemInfoClass[] characterItemList = new ItemInfoClass[10];
        public List<SkillDataClass> skillDataList = new List<SkillDataClass>();

        public eUnitPosition allPosition;
        public eUnitPosition stagePosition;
        public eUnitPosition pvpPosition;
    }
}
