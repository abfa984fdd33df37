/*
 * Holds a save in two forms: eleven JSON strings, one per section, and the matching parsed
 * objects. The strings are the only fields JsonFx writes, and the parsed objects are marked
 * JsonIgnore. SetJsonToData fills the parsed side from the strings, so the strings must already be
 * set before it is called. SearchPvPResultClass carries one of these objects for the opponent.
 */
using JsonFx.Json;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Server1 {
    public class SaveDataClass {
        #region Json Data
        public string _userSaveData;
        public string _userCharacterData;
        public string _userInventoryData;
        public string _userRuneInventoryData;
        public string _userArtifactData;
        public string _questData;
        public string _dungeonData;
        public string _storeData;
        public string _mailData;
        public string _archivementData;
        public string _missionData;

        public void SetJsonToData() {
            userSaveData            = new UserSaveDataClass();
            // The save section goes through UserSaveDataOrgClass, the plain-field form, and is
            // then copied into a fresh UserSaveDataClass whose fields are ObscuredTypes.
            userSaveData.SetData(JsonReader.Deserialize<UserSaveDataOrgClass>(_userSaveData));
            // The other sections deserialize straight into arrays of their plain record types.
            userCharacterData       = JsonReader.Deserialize<UserCharacterInfoClass[]>(_userCharacterData);
            userInventoryData       = JsonReader.Deserialize<ItemInfoClass[]>(_userInventoryData);
            userRuneInventoryData   = JsonReader.Deserialize<ItemInfoClass[]>(_userRuneInventoryData);
            userArtifactData        = JsonReader.Deserialize<UserArtifactInfoClass[]>(_userArtifactData);
            questData               = JsonReader.Deserialize<QuestInfoClass[]>(_questData);
            dungeonData             = JsonReader.Deserialize<DungeonInfoClass[]>(_dungeonData);
            storeData               = JsonReader.Deserialize<StoreInfoClass[]>(_storeData);
            mailData                = JsonReader.Deserialize<MailInfoClass[]>(_mailData);
            archivementData         = JsonReader.Deserialize<ArchivementInfoClass[]>(_archivementData);
            missionData             = JsonReader.Deserialize<MissionInfoClass[]>(_missionData);
        }
        #endregion

        #region Normal Data
        /// <summary>
        /// JsonIgnore keeps these parsed sections out of the serialized output, so each section
        /// appears only once, as its string.
        /// </summary>
        [JsonIgnore] public UserSaveDataClass               userSaveData;
        [JsonIgnore] public UserCharacterInfoClass[]        userCharacterData;
        [JsonIgnore] public ItemInfoClass[]                 userInventoryData;
        [JsonIgnore] public ItemInfoClass[]                 userRuneInventoryData;
        [JsonIgnore] public UserArtifactInfoClass[]         userArtifactData;
        [JsonIgnore] public QuestInfoClass[]                questData;
        [JsonIgnore] public DungeonInfoClass[]              dungeonData;
        [JsonIgnore] public StoreInfoClass[]                storeData;
        [JsonIgnore] public MailInfoClass[]                 mailData;
        [JsonIgnore] public ArchivementInfoClass[]          archivementData;
        [JsonIgnore] public MissionInfoClass[]              missionData;
        #endregion
    }
}
