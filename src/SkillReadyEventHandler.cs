public delegate void SkillReadyEventHandler(SkillData skill);
