/*
 * Runs the dungeon and PvP screen as a singleton with two tabs, a ticket counter and buttons that
 * open dialogs. Init must run before BattleUpdate has any effect. Show restores the last tab from
 * PlayerPrefs. ShowTab switches the active menu, fills the top asset bar, points the mission arrow
 * and saves the tab index. Tab 0 tracks dungeon tickets and any other index tracks PvP tickets,
 * both here and in OnClick_Ticket.
 */
using UnityEngine;

public class PvPUI : SingletonMono_Destroyable<PvPUI>, iMenu, iMessageBox
{
	public GameObject main;
	public GameObject top;
	
	// 던전
	public SelectDungeonLevel selectDungeonLevel;
	public DungeonMenu dungeon;
	
	// PvP
	public PvPMenu pvp;
	
	public UIButton[] tabButton;
	public UILabel[] tabLabel;
	public UISprite[] tabSprite;
	public UISprite ticketIcon;
	public UISprite ticketIconProgress;
	public UILabel ticketCreateTime;
	public GameObject ticketObject;
	
	private int currentTabIndex = 0;
	
	private bool inited = false;

	public void Init()
	{
		dungeon.Init();
		pvp.Init();
		
		tabLabel[0].text = Locale.Text("던전");
		tabLabel[1].text = "PvP";
		
		inited = true;
	}

	/// <summary>
	/// Works only while initialized and the main object is active. The PvP menu gets every call and
	/// does its own active check, and the ticket progress refreshes on every 20th frame.
	/// </summary>
	public void BattleUpdate()
	{
		if (!inited)
		{
			return;
		}
		if (!main.activeSelf)
		{
			return;
		}		
		pvp.BattleUpdate();		
		if ((Time.frameCount % 20) == 0)
		{
			UpdateTicketInfo();
		}
	}
	
	private void UpdateTicketInfo()
	{
		ticketIconProgress.fillAmount = Singleton<DataManager>.Instance.userData.userSaveData.GetProgressToCreateTicket(GetTicketAssetType());
		ticketCreateTime.text = Singleton<DataManager>.Instance.userData.userSaveData.GetRemainTimeToCreateTicket(GetTicketAssetType());
	}
	
	private Server1.eAssetType GetTicketAssetType()
	{
		if (currentTabIndex == 0)
		{
			return Server1.eAssetType.DungeonTicket;
		}
		return Server1.eAssetType.PvPTicket;
	}
	
	/// <summary>
	/// The reload argument is not read; the tab comes from the saved "PvPTabIndex", which defaults
	/// to 0.
	/// </summary>
	public void Show(bool reload = false)
	{
		main.SetActive(true);
		top.SetActive(true);
		ShowTab(PlayerPrefs.GetInt("PvPTabIndex", 0));
	}
	
	public void Hide()
	{
		main.SetActive(false);
	}

	public void ShowTab(int tabIndex)
	{
		// Moves the ticket counter back from where ShowSelectDungeonLevel places it.
		ticketObject.transform.localPosition = new Vector3(292.71f, 2.879639f);
		currentTabIndex = tabIndex;
		PlayerPrefs.SetInt("PvPTabIndex", currentTabIndex);

		for (int i = 0; i < tabLabel.Length; ++i)
		{
			if (i == tabIndex)
			{
				tabSprite[i].spriteName = "tab_on";
			}
			else
			{
				tabSprite[i].spriteName = "tab_off";
			}
			tabButton[i].normalSprite = tabSprite[i].spriteName;
		}
		
		dungeon.gameObject.SetActive(false);
		pvp.gameObject.SetActive(false);
		// Only indexes 0 and 1 open a menu. Any other index leaves both menus hidden but still
		// shows the PvP ticket.
		if (tabIndex == 0)
		{
			dungeon.gameObject.SetActive(true);
		}
		else if (tabIndex == 1)
		{
			pvp.gameObject.SetActive(true);
			pvp.ResetView();
		}

		if (tabIndex == 0)
		{
			ticketIcon.spriteName = "dungeon_ticket";
			SingletonMono_Destroyable<AssetUI>.Instance.ClearAddedAsset();
			// Each item's quality is set to B before the items go to the asset bar, along with the
			// dungeon ticket.
			ItemInfo itemInfo = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.StrangeEgg);
			itemInfo.itemQuality = Server1.eItemQuality.B;
			ItemInfo itemInfo2 = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.DragonTeeth);
			itemInfo2.itemQuality = Server1.eItemQuality.B;
			ItemInfo itemInfo3 = Singleton<ItemData>.Instance.GetItem(Server1.eItemID.EvilEssence);
			itemInfo3.itemQuality = Server1.eItemQuality.B;
			SingletonMono_Destroyable<AssetUI>.Instance.AddAsset(new ItemInfo[]{itemInfo, itemInfo2, itemInfo3});
			SingletonMono_Destroyable<AssetUI>.Instance.AddAsset(new Server1.eAssetType[]{Server1.eAssetType.DungeonTicket});

		}
		else
		{
			ticketIcon.spriteName = "pvp_ticket";
			SingletonMono_Destroyable<AssetUI>.Instance.ClearAddedAsset();
			SingletonMono_Destroyable<AssetUI>.Instance.AddAsset(new Server1.eAssetType[]{Server1.eAssetType.PvPTicket, Server1.eAssetType.HonorPoint});
		}
		
		UpdateTicketInfo();

		// During the BeginnerPvP mission the dungeon tab points at the PvP tab, and during the
		// DungeonClear mission the PvP tab points back at the dungeon tab. The current menu can
		// then add its own arrow.
		if (this.currentTabIndex == 0)
		{
			if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.BeginnerPvP)
			{
				SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.tabSprite[1].gameObject, 300);
			}
		}
		else
		{
			if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.DungeonClear)
			{
				SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.tabSprite[0].gameObject, 300);
			}	
		}

		this.ShowQuestArrow();
	}

	public void ShowQuestArrow()
	{
		if (this.currentTabIndex == 0)
		{
			this.dungeon.ShowQuestArrow();
		}
		else
		{
			this.pvp.ShowQuestArrow();
		}
	}
	
	public void OnClick_Tab1()
	{
		SoundManager.PlayButtonClick();
		
		ShowTab(0);
	}
	
	public void OnClick_Tab2()
	{
		SoundManager.PlayButtonClick();
		
		ShowTab(1);
	}

	/// <summary>
	/// Hides the top bar and the dungeon list while the level picker is shown and shifts the ticket
	/// counter. ShowTab puts the counter back.
	/// </summary>
	public void ShowSelectDungeonLevel(DungeonInfo dungeonInfo)
	{
		top.SetActive(false);
		dungeon.gameObject.SetActive(false);
		selectDungeonLevel.Show(dungeonInfo);
		ticketObject.transform.localPosition = new Vector3(230.94f, 2.879639f);
	}
	
	public void OnClick_Ticket()
	{
		SoundManager.PlayButtonClick();
		
		Server1.eAssetType assetType = Server1.eAssetType.PvPTicket;
		if (currentTabIndex == 0)
		{
			assetType = Server1.eAssetType.DungeonTicket;
		}
		
		// The tooltip shows the colored ticket name and the held amount over the maximum ticket
		// count.
		SingletonMono_Destroyable<ToolTip>.Instance.Show(ticketIcon.gameObject, string.Format("[FFEBABFF]{0}[-]\r\n보유량: {1}/{2}",
			Util.GetAssetString(assetType),
			Singleton<DataManager>.Instance.GetAssetAmount(assetType),
			Singleton<DataManager>.Instance.userData.userSaveData.GetMaxTicketCount(assetType)), ePosDirection.Auto);
	}
	
	public void OnClick_BattleLog()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.BattleLog);
	}
	
	public void OnClick_PvPReward()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.PvPReward);
	}
	
	public void OnClick_PvPRanking()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.Ranking);
	}
	
	public void OnClick_UserInfo()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ShowUserInfo,
			Singleton<DataManager>.Instance.GetUserID());
	}
	
	
	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		
	}
}
