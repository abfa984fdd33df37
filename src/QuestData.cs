/*
 * Builds the fixed set of nine quests, ticks and resets them together, and saves or restores their
 * progress as JSON. Title, grade, time factor and icon come from the constructor; only level,
 * isOpen, sumTime and isAuto are taken from save data, matched by list position. Titles come from
 * Locale.Text, so Locale must be initialized before a QuestData is created.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using Server1;

public class QuestData
{
    public List<QuestInfo> questList = new List<QuestInfo>();

    public QuestData()
    {
        // GetGrade runs while the initializer is evaluated, before Add, so grades follow list
        // position: the first quest gets 1 and the ninth gets 9.
        questList.Add(new QuestInfo { title = Locale.Text("낚시 바늘 손질"),
                                    grade = GetGrade(),
                                    timeFactor = 1,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "s_062" });

        questList.Add(new QuestInfo {title = Locale.Text("얼음 자르기"),
                                    grade = GetGrade(),
                                    timeFactor = 5,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "sk_n06" });

        questList.Add(new QuestInfo {title = Locale.Text("덫 설치하기"),
                                    grade = GetGrade(),
                                    timeFactor = 10,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "s_031" });

        questList.Add(new QuestInfo {title = Locale.Text("무기 손질"),
                                    grade = GetGrade(),
                                    timeFactor = 30,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "s_004" });

        questList.Add(new QuestInfo {title = Locale.Text("벌 쫓아내기"),
                                    grade = GetGrade(),
                                    timeFactor = 60,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "J_02" });

        questList.Add(new QuestInfo {title = Locale.Text("멀록 처치"),
                                    grade = GetGrade(),
                                    timeFactor = 120,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "ff_03" });

        questList.Add(new QuestInfo {title = Locale.Text("전투 훈련하기"),
                                    grade = GetGrade(),
                                    timeFactor = 180,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "rmn09" });

        questList.Add(new QuestInfo {title = Locale.Text("활 쏘기 연습"),
                                    grade = GetGrade(),
                                    timeFactor = 240,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "s_143" });

        // The last quest has the largest timeFactor, 500, against 1 for the first; atlas and icon
        // name pick its sprite.
        questList.Add(new QuestInfo {title = Locale.Text("늑대 사냥"),
                                    grade = GetGrade(),
                                    timeFactor = 500,
                                    atlas = eAtlasType.SpellIcon2,
                                    icon = "s_058" });
    }

    /// <summary>
    /// Only correct when called before the quest is added; a later call would give the next free
    /// position instead of this quest's.
    /// </summary>
    private int GetGrade()
    {
        return questList.Count + 1;
    }

    public void Update()
    {
        // Forwards the tick to every quest in list order; QuestData keeps no timing of its own.
        for (int i = 0; i < questList.Count; i++)
        {
            QuestInfo info = questList[i];
            info.Update();
        }
    }

    public void ResetQuest()
    {
        // Resets every quest in place; the list keeps the same nine objects with their
        // constructor-set fields.
        for (int i = 0; i < questList.Count; i++)
        {
            QuestInfo info = questList[i];
            info.Reset();
        }
    }

    public string ToJson()
    {
        // Serializes whole QuestInfo objects, including constructor fields that SetData does not
        // read back.
        return JsonWriter.Serialize(questList);
    }

    public void SetData(string data)
    {
        // An empty string means there is no save data and keeps the constructor state.
        if (data == string.Empty)
        {
            return;
        }

        QuestInfo[] tInfo = JsonReader.Deserialize<QuestInfo[]>(data);
        // Matched by index, so saved data with more than nine entries throws
        // ArgumentOutOfRangeException, and fewer entries leave the remaining quests unchanged.
        for (int i = 0; i < tInfo.Length; i++)
        {
            questList[i].level = tInfo[i].level;
            questList[i].isOpen = tInfo[i].isOpen;
            questList[i].sumTime = tInfo[i].sumTime;
            questList[i].isAuto = tInfo[i].isAuto;
        }
    }
}
