/*
 * Holds the player's UserData and shared CommonData, game-wide constants and stat caps, and wraps
 * PlayerPrefs for save versioning and the item sort and sell options. Update runs a periodic save:
 * each time the timer expires it saves and stretches the next interval by 5 seconds. ForceSaveData
 * saves at once and resets that back-off. Until Init creates userData, Update does nothing.
 */
using UnityEngine;
using Stores;

public class DataManager : Singleton<DataManager> {
	
	public const string SERVER = "Server1";
										
	public static int CURRENT_PREFAB_VERSION = 1;
	
	public static string URL = "http://game-server.example/Server1.aspx";
	
	
	public const int MAX_STAT_LONG_VALUE_TYPE_COUNT = 4;
	public const int MAX_STAT_FLOAT_VALUE_TYPE_COUNT = 13;
	
	public const int ITEM_SORT_OPTION_COUNT = 6;
	public const int ITEM_SELL_OPTION_COUNT = 7;
	
	public const int TIME_TO_CREATE_TICKET = 600;
	public const int TIME_TO_DOUBLE_SPEED = 1200;
	public const int CAN_REBIRTH_STAGE = 30;
	
	public const bool SKIP_MISSION = false;
	
	private const float SAVE_TIME_DELAY = 30;
	private float sumTimeForSave = 0;
	private bool canSave = false;
	private bool needToSave = false;
	private int delayToSave = 0;
	
	private string DEVICE_ID = "test1";
	
	public UserData userData;
	public UserData otherUserData;
	
	public CommonData commonData;
	
	public void Init() {
		userData = new UserData();
		commonData = new CommonData();
	}
	
	// 주기적으로 데이터 저장
	public void Update() {
		if(userData == null) {
			return;
		}
		// The interval is 30 plus delayToSave: 30 seconds first, then 35, 40 and so on, with the
		// added delay capped at TIME_TO_DOUBLE_SPEED (1200).
		if(sumTimeForSave < SAVE_TIME_DELAY + delayToSave) {
			sumTimeForSave += Time.deltaTime;
		} else {
			sumTimeForSave = 0;
			// SaveData writes only when canSave is set, so this timer is what permits a periodic
			// save.
			canSave = true;
			delayToSave = Mathf.Clamp(delayToSave + 5, 0, TIME_TO_DOUBLE_SPEED);
			SaveData();
		}
		
		// userData is updated every frame whether or not a save happened.
		userData.Update();
	}
	
	public void SetOtherUserData(Server1.SaveDataClass saveData) {
		otherUserData = new UserData(saveData);
	}
	
	public static void CheckPrefabVersion() {
		// GetInt returns 0 for a missing key, so a fresh install also takes this branch. Any other
		// stored version wipes every PlayerPrefs key before the current version is recorded.
		if(PlayerPrefs.GetInt("SaveVersion") != CURRENT_PREFAB_VERSION) {
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("SaveVersion", CURRENT_PREFAB_VERSION);
		}
	}
	
	public static SystemLanguage GetSystemLanguage() {
		// Option values not listed fall back to the device language.
		switch((eOptionProperty)GameOption.GetOptionValue(eOptionType.GameLanguage)) {
		case eOptionProperty.KO:
			return SystemLanguage.Korean;
		case eOptionProperty.EN:
			return SystemLanguage.English;
		case eOptionProperty.JP:
			return SystemLanguage.Japanese;
		case eOptionProperty.CN:
			return SystemLanguage.ChineseSimplified;
		default:
			return Application.systemLanguage;
		}
	}
	
	public static bool IsMultibyteLanguage() {
		if(GetSystemLanguage() == SystemLanguage.Japanese ||
			GetSystemLanguage() == SystemLanguage.Korean ||
			GetSystemLanguage() == SystemLanguage.ChineseSimplified ||
			GetSystemLanguage() == SystemLanguage.Chinese ||
			GetSystemLanguage() == SystemLanguage.ChineseTraditional)
		{
			return true;
		}
		
		return false;
	}
	
	public string GetUserID() {
		string userID = string.Empty;
		
		userID = SystemInfo.deviceUniqueIdentifier;
		
		return userID;
	}
	
	public float GetDefaultRegenTime(){
		return 5f;
	}
	
	public float GetDefaultValue(Server1.eStatType stat) {
		switch(stat) {
		case Server1.eStatType.Haste:
			return 3;
		default:
			return 0;
		}
	}
	
	public float GetLimitValue(Server1.eStatType stat) {
		switch(stat) {
		case Server1.eStatType.Haste:
			return 0.2f;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Same caps as GetLimitSkillValue expressed in percent: 80 matches 0.8 and 160 matches 1.6,
	/// and unlisted stats get 0.
	/// </summary>
	public float GetLimitSkillValuePercent(Server1.eStatType stat) {
		switch(stat) {
		case Server1.eStatType.Haste:
			return 80;
		case Server1.eStatType.Cooltime:
		case Server1.eStatType.DamageReduce:
		case Server1.eStatType.MagicDamageReduce:
			return 80;
		case Server1.eStatType.Critical:
		case Server1.eStatType.Hit:
		case Server1.eStatType.Tough:
			return 160;
		default:
			return 0;
		}
	}
	
	public float GetLimitSkillValue(Server1.eStatType stat) {
		switch(stat) {
		case Server1.eStatType.Haste:
			return 0.8f;
		case Server1.eStatType.Cooltime:
		case Server1.eStatType.DamageReduce:
		case Server1.eStatType.MagicDamageReduce:
			return 0.8f;
		case Server1.eStatType.Critical:
		case Server1.eStatType.Hit:
		case Server1.eStatType.Tough:
			return 1.6f;
		default:
			return 0;
		}
	}
	
	public void UpdateAsset(Server1.eAssetType assetType, long amount) {
		// The amount is read before the update so that AssetUI receives the previous value.
		long preAmount = GetAssetAmount(assetType);
		userData.UpdateAsset(assetType, amount);
		AssetUI.Instance.UpdateAsset(assetType, preAmount, amount);	// UI애니메이션 (이펙트는 유닛에서)
	}
	
	public long GetAssetAmount(Server1.eAssetType assetType) {
		return userData.GetAssetAmount(assetType);
	}
	
	public bool IsEnoughAsset(Server1.eAssetType assetType, long amount) {
		// Uses >=, so an amount exactly equal to the balance counts as enough.
		if(userData.GetAssetAmount (assetType) >= amount) {
			return true;
		}
		return false;
	}
	
	public bool[] GetItemSortOption() {
		bool[] result = new bool[6] {true, false, true, false, false, false};
		
		string load = PlayerPrefs.GetString ("ItemSortOption");
		// An empty string means no stored option, so the defaults are written and returned;
		// otherwise the stored string is parsed.
		if(load == string.Empty) {
			PlayerPrefs.SetString("ItemSortOption", result.ToItemSortOption());
		} else {
			result = load.ToItemSortOption();
		}
		
		return result;
	}
	
	public void SaveItemSortOption(bool[] array) {
		PlayerPrefs.SetString("ItemSortOption", array.ToItemSortOption());
	}
	
	public bool[] GetItemSellOption() {
		bool[] result = new bool[7] {false, true, false, true, false, false, false};
		
		string load = PlayerPrefs.GetString ("ItemSellOption");
		// Works like the sort option, with seven defaults.
		if(load == string.Empty) {
			PlayerPrefs.SetString("ItemSellOption", result.ToItemSellOption());
		} else {
			result = load.ToItemSellOption();
		}
		
		return result;
	}
	
	public void SaveItemSellOption(bool[] array) {
		PlayerPrefs.SetString("ItemSellOption", array.ToItemSellOption());
	}
	
	public bool IsMultiLanguage() {
		// Same language check as IsMultibyteLanguage, as an instance method.
		if(GetSystemLanguage() == SystemLanguage.Japanese ||
			GetSystemLanguage() == SystemLanguage.Korean ||
			GetSystemLanguage() == SystemLanguage.ChineseSimplified ||
			GetSystemLanguage() == SystemLanguage.Chinese ||
			GetSystemLanguage() == SystemLanguage.ChineseTraditional)
		{
			return true;
		}
		return false;
	}
	
	public void SaveData() {
		if(!canSave) {
			needToSave = true;
			return;
		}
		
		// In PvP nothing is saved and canSave stays set, so the next SaveData call outside PvP
		// saves at once.
		if(GameManager.Instance.GetCurrentGameType() == eGameType.PvP) {
			return;
		}
		
		userData.SaveData();
		
		canSave = false;
		needToSave = false;
	}
	
	public void ForceSaveData() {
		// Resets the timer and the back-off, so the periodic interval starts again at 30 seconds.
		sumTimeForSave = 0;
		delayToSave = 0;
		canSave = false;
		needToSave = false;
		
		// Saving is skipped before Init has created userData, but the timer reset above still
		// applies.
		if(userData == null)
			return;
		userData.SaveData();
	}
	
	public void IncreaseArchivementCount(eArchivementID archivement, int increseCount = 1) {
		userData.archivementData.IncreaseCount(archivement, increseCount);
	}
}
