/*
 * Drives one row of the mission list. Init fills the title, progress tag and reward slots from a
 * MissionInfo, and OnClick_GetReward hands out the rewards. A claim first checks bag room for
 * every item reward, then adds the items, then pays the other assets. It then marks the reward
 * taken and refreshes MissionManager and the owning Mission list. Afterwards the current mission
 * ID picks which screen shows a tutorial arrow, and the row hides itself.
 */
using UnityEngine;
using Server1;

public class MissionItem : MonoBehaviour {

	public UILabel progressTitle;
	public UILabel title;
	public UISprite frame;
	public UIGrid grid;
	public MailBoxAssetItem[] reward;

	public UILabel buttonLabel;
	public UIButton buttonGet;
	public GameObject buttonObject;
	/// <summary>
	/// The owning list, used after a claim to refresh it, mark a mission claimable and reposition
	/// its grid.
	/// </summary>
	Mission missionUI;
	MissionInfo mission;

	public void Init (Mission missionUI, MissionInfo mission){
		this.missionUI = missionUI;
		this.mission = mission;

		buttonGet.isEnabled = CanGetReward();

		// Title width shrinks as more reward icons share the row: one reward gives 376, two give
		// 307, and three or more, or none, give 239.
		if (mission.GetReward().Count == 1){
			title.width = 376;
		}else if(mission.GetReward().Count == 2){
			title.width = 307;
		}else {
			title.width = 239;
		}
		title.text = mission.GetTitle();

		buttonLabel.text = Locale.Text("받기");
		UpdateInfo();

		// Every slot is hidden first so no slot stays visible from an earlier Init; reward must
		// hold at least as many slots as the mission has rewards, and a null reward leaves its
		// slot hidden.
		for (int i = 0; i < reward.Length; i++) {
			reward[i].SetActive(false);
		}
		for (int i = 0; i < mission.GetReward().Count; i++) {
			AssetInfoClass asset = mission.GetReward()[i];
			if (asset == null)
				continue;
			reward[i].SetActive(true);
			reward[i].Init(asset);
		}
		// Repositioning after the slots are switched on lets the grid lay out the new set of
		// active slots.
		grid.Reposition();
	}
	public MissionInfo GetMissionInfo(){
		return mission;
	}
	public bool CanGetReward(){
		// True only for a completed mission whose reward is not yet taken; this alone sets whether
		// the claim button is enabled.
		return mission.completed && !mission.getReward;
	}
	public void UpdateInfo(){
		// The row matching MissionManager's current mission gets the in-progress tag and a tinted
		// frame; every other row gets the waiting tag and a white frame.
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == mission.GetMissionID()){
			progressTitle.text = string.Format("[{0}]", Locale.Text("진행중"));
			frame.color = Util.ToColor(255,229,122,181);
		}else {
			progressTitle.text = string.Format("[{0}]", Locale.Text("대기중"));
			frame.color = Color.white;
		}
		buttonGet.isEnabled = CanGetReward();
	}
	public void OnClick_GetReward (){
		SoundManager.PlayButtonClick();

		//아이템과 일반 재화를 받기 전에 우선 가방의 빈 칸이 있는지 체크하고 있다면 추가
		int needSlots = 0;
		for (int i = 0; i < mission.GetReward().Count; i++) {
			AssetInfoClass asset = mission.GetReward()[i];
			if (asset.assetType != eAssetType.Item)
				continue;

			// A stackable item needs a new slot only when none of it is held yet.
			ItemInfo item = Singleton<ItemData>.Instance.GetItem(asset.itemID);
			item.itemQuality = asset.itemQuility;
			// Example: a stackable reward already held adds 0, a stackable one not yet held adds
			// 1, and an unstackable reward of amount 3 adds 3, so needSlots is 4 and a bag with 3
			// empty slots stops at the check below with nothing given.
			needSlots += item.canStack ? (SingletonMono_Destroyable<InventoryManager>.Instance.GetItemCount(item) > 0 ? 0 : 1) : (int)asset.amount;
		}
		// Room for every item reward is checked first, so a full bag never leaves some items given
		// and the reward still claimable.
		if (needSlots > 0 && SingletonMono_Destroyable<InventoryManager>.Instance.GetEmptySlotCount() < needSlots){
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, eToastMessage.FullInventory);
			return;
		}

		for (int i = 0; i < mission.GetReward().Count; i++) {
			AssetInfoClass asset = mission.GetReward()[i];
			if (asset.assetType != eAssetType.Item)
				continue;

			//인벤 풀 인지 체크
			if (SingletonMono_Destroyable<InventoryManager>.Instance.IsFullInventory()){
				SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, eToastMessage.FullInventory);
				return;
			}

			ItemInfo item = Singleton<ItemData>.Instance.GetItem(asset.itemID);

			//아이템 강화 퀘스트의 경우 아이템 강화 상태도 같이 전달된다.
			item.itemQuality = asset.itemQuility;
			// Stackable items are added one unit per AddItem call, amount times.
			if (item.canStack){
				for (int j = 0; j < asset.amount; j++) {
					SingletonMono_Destroyable<InventoryManager>.Instance.AddItem(item, 1);
				}
			}else {

				// A single unstackable item gets the reward's reinforce level, and SetData runs
				// after that and before the item is added.
				if (asset.amount == 1){
					item.reinforceLevel = asset.reinforce;
					item.SetData();
					SingletonMono_Destroyable<InventoryManager>.Instance.AddItem(item, 1);
				}else {
					
					//갯수 만큼 아이템을 넣고 유물 획득 확률 표시
					if (SingletonMono_Destroyable<InventoryManager>.Instance.GetEmptySlotCount() < asset.amount){
						//공간이 모자라다
						SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, eToastMessage.FullInventory);
						return;
					}
					// Each pass takes the item from ItemData again, by quality when one is set,
					// and adds it.
					for (int j = 0; j < asset.amount; j++) {

						//일반 아이템인 경우 그냥 받게 한다.
						if (asset.itemQuility != eItemQuality.None){
							item = Singleton<ItemData>.Instance.GetItem(asset.itemID, asset.itemQuility);
						}else {
							item = Singleton<ItemData>.Instance.GetItem(asset.itemID);
						}
						SingletonMono_Destroyable<InventoryManager>.Instance.AddItem(item, 1);
					}
				}
			}
		}

		//일반 재화를 보상으로 지급한다.
		for (int i = 0; i < mission.GetReward().Count; i++) {
			AssetInfoClass asset = mission.GetReward()[i];
			// Non-item assets are paid only after the item loop finishes, so a return from that
			// loop skips them and leaves getReward unset.
			if (asset.assetType == eAssetType.Item)
				continue;
			
			Singleton<DataManager>.Instance.UpdateAsset(asset.assetType, asset.amount);
		}

		// getReward is set before MissionManager.UpdateInfo and the list refresh run, and the
		// button is disabled so the row cannot be claimed twice.
		mission.getReward = true;
		buttonGet.isEnabled = false;
		SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, Locale.Text("보상을 받았습니다."), string.Empty, 0);
		SingletonMono_Destroyable<MissionManager>.Instance.UpdateInfo();
		missionUI.UpdateMissionList();

		//튜토리얼인 경우 퀘스트 아이템을 지정해 둔다.
		eMissionID missionID = SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID();
		// missionID is read after the manager's UpdateInfo, so it is the mission that call leaves
		// current; it decides which screen points a tutorial arrow.
		if (missionID == eMissionID.AutoEquipItem || missionID == eMissionID.ItemExtract || missionID == eMissionID.RuneEquip || missionID == eMissionID.ItemReinforce) {
			SingletonMono_Destroyable<InventoryUI>.Instance.ShowQuestArrow();
		}else if (missionID == eMissionID.SetQuestAuto || missionID == eMissionID.ReQuestOpen || missionID == eMissionID.ReSetQuestAuto) {
			SingletonMono_Destroyable<QuestUI>.Instance.ShowQuestArrow();
		}else if (missionID == eMissionID.HeroLevelUp || missionID == eMissionID.ReHeroLevelUp || missionID == eMissionID.HeroPurchase
				|| missionID == eMissionID.Rebirth || missionID == eMissionID.HeroReinforce || missionID == eMissionID.HeroPromote
				|| missionID == eMissionID.HeroSkillLevelUp  || missionID == eMissionID.HeroFormation) {
			// Hero missions point at the hero list if it is open, else at the hero info panel and
			// its skill list; with neither open no arrow is shown.
			if (SingletonMono_Destroyable<HeroUI>.Instance.IsShow()){
				SingletonMono_Destroyable<HeroUI>.Instance.ShowQuestArrow();
			}else if (SingletonMono_Destroyable<HeroUI>.Instance.heroInfoUI.IsShow()){
				SingletonMono_Destroyable<HeroUI>.Instance.heroInfoUI.ShowQuestArrow();
				SingletonMono_Destroyable<HeroUI>.Instance.heroInfoUI.skillList.ShowQuestArrow();
			}
		}else if (missionID == eMissionID.ArtifactAllocate || missionID == eMissionID.ArtifactPurchase) {
			SingletonMono_Destroyable<ArtifactUI>.Instance.ShowQuestArrow();
		}else if (missionID == eMissionID.StageClear) {
			//스테이지 클리어 보상을 받았다.
			if (Singleton<DataManager>.Instance.userData.GetClearedRealMaxStageLevel() >= 30){
				//헌신 퀘스트까지 끝난 상태로 본다.
				SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(false);
				missionUI.SetCurrentMissionCanReward();
			}
		}else if (missionID == eMissionID.MissionAllClear) {
			//미션 튜토리얼을 무조건 클리어 한다.
			SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(false);
			missionUI.SetCurrentMissionCanReward();
		}
		// The claimed row hides itself and the owning list's grid is repositioned around it.
		gameObject.SetActive(false);
		missionUI.grid.Reposition();
	}
}
