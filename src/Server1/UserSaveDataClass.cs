/*
 * Keeps the player's core save in two mirrored classes. UserSaveDataClass stores the values in
 * CodeStage ObscuredTypes, and UserSaveDataOrgClass holds the same fields as plain types for JSON.
 * Each class has a SetData that copies every field from the other. UserSaveDataClass.ToJson
 * serializes by copying itself into a fresh UserSaveDataOrgClass, and SaveData and SaveDataClass
 * parse into the plain class before copying into the obscured one. A field added to one class must
 * be added to both classes and to both SetData methods, or it will not survive a save and load
 * round trip.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Server1 {
    #region 불필요하게 ObscuredType으로 저장할 데이터
    public class UserSaveDataOrgClass {
        public string userID = string.Empty;
        public string nickName = string.Empty;
        public bool settingNickname;
        public eRankGrade badgeLevel;
        public int portraitIndex;
        public int currentStageLevel = 1;
        public int maxStageLevel = 1;
        public int realMaxStageLevel = 1;
        public int newStageClearCount;
        /// <summary>
        /// There are seven asset slots. Both SetData loops run over the destination's length, so a
        /// shorter source array throws IndexOutOfRangeException.
        /// </summary>
        public long[] asset = new long[7];
        public int expandedInventoryRow;
        public int expandedRuneInventoryCol;
        public int expandedArtifactRow;
        public string dungeonTicketCrateTime = string.Empty;
        public int maxDungeonTicketCount = 2;
        public string pvpTicketCrateTime = string.Empty;
        public int maxPvPTicketCount = 2;
        public string lastSaveTime = string.Empty;
        public string finishSpeedTime = string.Empty;
        public string dailyJewelPackageFinishTime = string.Empty;
        public int heroLevelGrade = 1;
        public MyPvPInfoClass myPvPInfo = new MyPvPInfoClass();

        /// <summary>
        /// This reads every field out of the obscured form, and ObscuredInt and ObscuredString
        /// convert implicitly to int and string here.
        /// </summary>
        public void SetData(UserSaveDataClass data) {
            userID = data.userID;
            nickName = data.nickName;
            settingNickname = data.settingNickname;
            portraitIndex = data.portraitIndex;
            badgeLevel = data.badgeLevel;
            currentStageLevel = data.currentStageLevel;
            maxStageLevel = data.maxStageLevel;
            realMaxStageLevel = data.realMaxStageLevel;
            newStageClearCount = data.newStageClearCount;
            for (int i = 0; i < asset.Length; ++i) {
                asset[i] = data.asset[i];
            }
            expandedInventoryRow = data.expandedInventoryRow;
            expandedRuneInventoryCol = data.expandedRuneInventoryCol;
            expandedArtifactRow = data.expandedArtifactRow;
            dungeonTicketCrateTime = data.dungeonTicketCrateTime;
            maxDungeonTicketCount = data.maxDungeonTicketCount;
            pvpTicketCrateTime = data.pvpTicketCrateTime;
            maxPvPTicketCount = data.maxPvPTicketCount;
            lastSaveTime = data.lastSaveTime;
            finishSpeedTime = data.finishSpeedTime;
            dailyJewelPackageFinishTime = data.dailyJewelPackageFinishTime;
            heroLevelGrade = data.heroLevelGrade;
            // Only the reference is copied, so the plain copy and the live save share one
            // MyPvPInfoClass instance.
            myPvPInfo = data.myPvPInfo;
        }
    }
    #endregion

    public class UserSaveDataClass {
        /// <summary>
        /// These are the same fields and defaults as UserSaveDataOrgClass, but the numbers and
        /// strings are ObscuredTypes, while settingNickname, badgeLevel and myPvPInfo stay plain.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredString userID = string.Empty;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredString nickName = string.Empty;
        public bool settingNickname;
        public eRankGrade badgeLevel;
        public ObscuredInt portraitIndex;
        public ObscuredInt currentStageLevel = 1;
        public ObscuredInt maxStageLevel = 1;
        public ObscuredInt realMaxStageLevel = 1;
        public ObscuredInt newStageClearCount = 0;
        /// <summary>
        /// The array starts with seven default values, and SetData overwrites each one from the
        /// plain array.
        /// </summary>
        public ObscuredLong[] asset = new ObscuredLong[7];
        public ObscuredInt expandedInventoryRow = 0;
        public ObscuredInt expandedRuneInventoryCol = 0;
        public ObscuredInt expandedArtifactRow = 0;
        public ObscuredString dungeonTicketCrateTime = string.Empty;
        public ObscuredInt maxDungeonTicketCount = 2;
        public ObscuredString pvpTicketCrateTime = string.Empty;
        public ObscuredInt maxPvPTicketCount = 2;
        public ObscuredString lastSaveTime = string.Empty;
        public ObscuredString finishSpeedTime = string.Empty;
        public ObscuredString dailyJewelPackageFinishTime = string.Empty;
        public ObscuredInt heroLevelGrade = 1;
        public MyPvPInfoClass myPvPInfo = new MyPvPInfoClass();

        /// <summary>
        /// This is the inverse of UserSaveDataOrgClass.SetData, so the two methods must list the
        /// same fields in both directions.
        /// </summary>
        public void SetData(UserSaveDataOrgClass data) {
            userID = data.userID;
            nickName = data.nickName;
            settingNickname = data.settingNickname;
            badgeLevel = data.badgeLevel;
            portraitIndex = data.portraitIndex;
            currentStageLevel = data.currentStageLevel;
            maxStageLevel = data.maxStageLevel;
            realMaxStageLevel = data.realMaxStageLevel;
            newStageClearCount = data.newStageClearCount;
            // The asset array is copied element by element, so this array keeps its own
            // ObscuredLong instances rather than sharing the source array.
            for (int i = 0; i < asset.Length; ++i) {
                asset[i] = data.asset[i];
            }
            expandedInventoryRow = data.expandedInventoryRow;
            expandedRuneInventoryCol = data.expandedRuneInventoryCol;
            expandedArtifactRow = data.expandedArtifactRow;
            dungeonTicketCrateTime = data.dungeonTicketCrateTime;
            maxDungeonTicketCount = data.maxDungeonTicketCount;
            pvpTicketCrateTime = data.pvpTicketCrateTime;
            maxPvPTicketCount = data.maxPvPTicketCount;
            lastSaveTime = data.lastSaveTime;
            finishSpeedTime = data.finishSpeedTime;
            dailyJewelPackageFinishTime = data.dailyJewelPackageFinishTime;
            heroLevelGrade = data.heroLevelGrade;
            // The PvP info is shared by reference here too, not cloned.
            myPvPInfo = data.myPvPInfo;
        }

        #region 암호화 데이터 -> Json
        public string ToJson() {
            // A fresh plain copy is serialized instead of this object, so the JSON carries the
            // plain field values that UserSaveDataOrgClass can parse back.
            UserSaveDataOrgClass data = new UserSaveDataOrgClass();
            data.SetData(this);

            string json = JsonFx.Json.JsonWriter.Serialize(data);
            return json;
        }
        #endregion
    }
}
