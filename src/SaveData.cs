/*
 * Moves a player's save between the live UserData sections and the one-string-per-section JSON
 * fields of SaveDataClass. JsonToData reads a received SaveDataClass into UserData. It always
 * loads the save, character and rune inventory sections, and it loads the rest only when
 * getFullData is true. ToJson does the reverse: it refreshes every string field from UserData and
 * then serializes the whole object.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;
using Server1;


public class SaveData : SaveDataClass {
    #region Data
    public void JsonToData(UserData userData, object receivedData, bool getFullData = true) {
        // receivedData must be a SaveDataClass, or this cast throws InvalidCastException.
        var parsedData = (SaveDataClass)receivedData;

        // The save section is JSON of the plain UserSaveDataOrgClass, so it is parsed here and
        // then copied into the obscured form.
        userData.userSaveData.SetData(JsonReader.Deserialize<UserSaveDataOrgClass>(parsedData._userSaveData));
        userData.userCharacterData.SetData(parsedData._userCharacterData);
        userData.userRuneInventoryData.SetData(parsedData._userRuneInventoryData);

        if (getFullData) {
            userData.userInventoryData.SetData(parsedData._userInventoryData);
            userData.storeData.SetData(parsedData._storeData);
            userData.mailData.SetData(parsedData._mailData);
            userData.questData.SetData(parsedData._questData);
            userData.userArtifactData.SetData(parsedData._userArtifactData);
            userData.dungeonData.SetData(parsedData._dungeonData);
            userData.archivementData.SetData(parsedData._archivementData);
            userData.missionData.SetData(parsedData._missionData);
        }        
    }

    public string ToJson(UserData userData) {
        // The ID is stamped from DataManager first, so the JSON carries that ID rather than
        // whatever userSaveData held before.
        userData.userSaveData.userID = DataManager.Instance.GetUserID();
        _userSaveData           = userData.userSaveData.ToJson();
        _userCharacterData      = userData.userCharacterData.ToJson();
        _userInventoryData      = userData.userInventoryData.ToJson();
        _userRuneInventoryData  = userData.userRuneInventoryData.ToJson();
        _userArtifactData       = userData.userArtifactData.ToJson();
        _questData              = userData.questData.ToJson();
        _dungeonData            = userData.dungeonData.ToJson();
        _storeData              = userData.storeData.ToJson();
        _mailData               = userData.mailData.ToJson();
        _archivementData        = userData.archivementData.ToJson();
        _missionData            = userData.missionData.ToJson();
        // Only the string fields reach the output, because the parsed fields are JsonIgnore.
        return JsonWriter.Serialize(this);
    }
    #endregion    
}
