/*
 * Renders one store entry and carries out its purchase or free claim. Init picks one of three
 * price displays, and UpdateTimeItemInfo, rerun every 20th frame, refreshes the free-claim timer
 * and the daily jewel subscription progress. Free entries reward directly, or for the free jewel
 * past stage 100 in the non-purchased build, through a confirm box and a rewarded ad. Paid entries
 * go through a purchase confirm box whose OnResult grants the return asset, records the purchase,
 * shows a toast, refreshes the store and forces a save. Random boxes roll an item into retitem and
 * show it through a message box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Server1;
using UnityEngine.Advertisements;

public class StoreItem : MonoBehaviour, iMessageBox
{
	public UISprite icon;
	public UILabel title;
	
	public UISprite assetIcon;
	public UILabel assetAmount;
	public UILabel cashAmount;
	
	public UIButton button;
	

	public GameObject remainTimeToSend;

	public UILabel remainTime;
	public UISprite remainProgress;

	
	/// <summary>
	/// Set in Init; Update skips work until then, and the click handlers assume it is set.
	/// </summary>
	StoreInfo item;
	
	/// <summary>
	/// Holds the rolled item between GetRandomItem and the delayed OpenRandomBox.
	/// </summary>
	ItemInfo retitem;
	
	public void Init(StoreInfo info)
	{
		item = info;
		title.text = info.GetItemTitle();
		
		icon.atlas = info.GetAtlasForReturn ();
		icon.spriteName = info.GetSpriteForReturn ();
		icon.GetComponent<UIButton>().normalSprite = icon.spriteName;
		
		remainTimeToSend.SetActive(false);
		
		assetIcon.gameObject.SetActive(false);
		assetAmount.gameObject.SetActive(false);
		cashAmount.gameObject.SetActive(false);

		// Exactly one price display is turned on. For free entries cashAmount is shown, but
		// UpdateTimeItemInfo fills it with the remaining time rather than a price.
		if (info.IsFree())
		{
			cashAmount.gameObject.SetActive(true);
		}
		else if (info.GetNeedAsset() == eAssetType.Cash)
		{
			cashAmount.gameObject.SetActive(true);
			// Cash prices show the formatted number followed by the price unit from Util.
			cashAmount.text = string.Format("{0}{1}", info.GetNeedAmount().ToNumberFormat(), Util.GetPriceUnit());
		}
		else
		{
			assetIcon.gameObject.SetActive(true);
			assetAmount.gameObject.SetActive(true);
			
			assetIcon.atlas = item.GetAtlasForNeed();
			assetIcon.spriteName = item.GetSpriteForNeed();
			
			assetAmount.text = info.GetNeedAmount().ToInt().ToNumberFormat();
		}
		
		UpdateTimeItemInfo();
	}
	
	void Update()
	{
		if (item == null)
		{
			return;
		}
		
		if (Time.frameCount % 20 == 0)
		{
			UpdateTimeItemInfo();
		}
	}
	
	void UpdateTimeItemInfo()
	{
		// Free entries show the remaining time, and the button is enabled only when CanUse allows
		// it. The daily jewel package shows the delivery timer and progress only while subscribed.
		// Other entries are not touched here.
		if (item.IsFree())
		{
			cashAmount.text = item.GetRemainTime();

			button.isEnabled = item.CanUse();
		}
		else if (item.GetStoreItemID() == eStoreItemID.DailyJewelPackage)
		{
			if (Singleton<DataManager>.Instance.userData.userSaveData.IsSubscriptionDailyJewel() == true)
			{	
				remainTimeToSend.SetActive(true);
				
				remainTime.text = Singleton<DataManager>.Instance.userData.userSaveData.GetRemainTimeForGetDailyJewel();
				remainProgress.fillAmount = Singleton<DataManager>.Instance.userData.userSaveData.GetRemainProgressForGetDailyJewel();
			}
			else
			{
				remainTimeToSend.SetActive(false);
			}
		}
	}
	
	public void OnClick_Item()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<ToolTip>.Instance.Show(icon.gameObject, item.GetToolTip(), ePosDirection.Auto);
	}
	
	public void OnClick_Purchase()
	{
		SoundManager.PlayButtonClick();
		if (item.IsFree())
		{
			if(AppInfo.PURCHASED_VERSION == false)
			{
				// The ad is required only in the non-purchased build, for the free jewel, once the
				// cleared stage exceeds 100. Stage 100 still rewards directly, while stage 101
				// prompts for the ad.
				if(Singleton<DataManager>.Instance.userData.GetClearedRealMaxStageLevel() > 100 &&
					(item.GetStoreItemID() == eStoreItemID.FreeJewel))
				{
					SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleConfirm,
						Locale.Text("무료 버전은 광고 시청 후 받을 수 있습니다.\r\n광고를 시청 할까요?"));
				}
				else
				{
					DoReward();
				}
			}
			else
			{
				DoReward();
			}
		}
		else
		{
			// Nothing is granted here; the reward happens in OnResult when this box is confirmed.
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.PurchaseConfirm, item);
		}
	}
	
	public void OnClick_DailyJewel()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleOK, 
			Locale.Text("24시간이 지나면 로그인 시 해당 아이템을 메일로 받을 수 있습니다."));
	}
	
	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		// The SimpleConfirm box comes only from the ad prompt; confirming starts the ad, and the
		// reward arrives later through HandleShowResult.
		if (messageBoxType == eMessageBoxType.SimpleConfirm)
		{
			if (result == eMessageBoxResult.Confirm)
			{
				ShowRewardedAd();
			}
		}
		else if (messageBoxType == eMessageBoxType.PurchaseConfirm)
		{
			if (result == eMessageBoxResult.Confirm)
			{
				// The grant depends on the return asset. Speed calls DoUse, RandomBox rolls with a
				// 0.45 s open delay, Item is mailed with 7 passed to AddMail, and Silver, Gold or
				// Jewel is added directly. Any other type grants nothing in this chain but still
				// reaches DoPurchase, the toast and the save.
				if (item.GetReturnAsset() == Server1.eAssetType.Speed)
				{
					item.DoUse();
				}
				else if(item.GetReturnAsset() == Server1.eAssetType.RandomBox)
				{
					GetRandomItem(0.45f);
				}
				else if (item.GetReturnAsset() == Server1.eAssetType.Item)
				{
					MailInfo mail = new MailInfo();
						
					mail.title = item.GetItemTitle(true);
					mail.assetList = new List<AssetInfoClass>();
			
					mail.assetList.Add(new AssetInfoClass { assetType = eAssetType.Item, itemID = item.GetReturnAssetInfo().itemID, itemQuility = item.GetReturnAssetInfo().itemQuility, amount = item.GetReturnAssetInfo().amount });
				
					Singleton<DataManager>.Instance.userData.AddMail(mail, 7);
				}
				else if (item.GetReturnAsset() == Server1.eAssetType.Silver || 
				         item.GetReturnAsset() == Server1.eAssetType.Gold || 
				         item.GetReturnAsset() == Server1.eAssetType.Jewel)
				{
					Singleton<DataManager>.Instance.UpdateAsset(item.GetReturnAsset(), item.GetReturnAmount());
				}
				else if (item.GetReturnAsset() == Server1.eAssetType.StageJump)
				{
					// The target stage is the current stage plus the return amount plus 1; stage
					// 50 with an amount of 10 gives 61. That stage is recorded as cleared and made
					// current, and it is restarted only in the normal game type.
					int jumpStage = Singleton<DataManager>.Instance.userData.GetCurrentStageLevel() + item.GetReturnAmount() + 1;
					
					Singleton<DataManager>.Instance.userData.SetClearedStageLevel(jumpStage);
					SingletonMono_Destroyable<GameManager>.Instance.SetCurrentStage(jumpStage);
					if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentGameType() == eGameType.NormalGame)
					{
						SingletonMono_Destroyable<GameManager>.Instance.StartStage(true);
					}
				}
				
				item.DoPurchase();
				
				// Mailed items get a sent-by-mail toast; everything else gets a purchased toast.
				if (item.GetReturnAsset() == Server1.eAssetType.Item)
				{
					SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, string.Format(Locale.Text("{0}를 메일로 발송했습니다."), item.GetItemTitle(true)));
				}
				else
				{
					SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, string.Format(Locale.Text("{0}를 구입했습니다."), item.GetItemTitle(true)));
				}
				
				SingletonMono_Destroyable<StoreUI>.Instance.UpdateItem();
				Singleton<DataManager>.Instance.ForceSaveData();
			}
		}
	}
	
	void DoReward()
	{
		// Only these seven asset types are added to balances here. RandomBox is handled after
		// DoUse, and all other types only get DoUse.
		if (item.GetReturnAsset() == Server1.eAssetType.Jewel || item.GetReturnAsset() == Server1.eAssetType.Gold || item.GetReturnAsset() == Server1.eAssetType.Silver ||
		    item.GetReturnAsset() == Server1.eAssetType.RebirthPoint || item.GetReturnAsset() == Server1.eAssetType.DungeonTicket 
				|| item.GetReturnAsset() == Server1.eAssetType.PvPTicket || item.GetReturnAsset() == Server1.eAssetType.HonorPoint)
		{
			Singleton<DataManager>.Instance.UpdateAsset(item.GetReturnAsset(), item.GetReturnAmount());
		}
		
		item.DoUse();
		// Refreshing right after DoUse disables the button at once if CanUse no longer allows a
		// claim.
		UpdateTimeItemInfo();
		
		if (item.GetReturnAsset() == Server1.eAssetType.RandomBox)
		{
			GetRandomItem();
		}
		
		// Claiming any free entry completes the free speed mission when it is the current mission,
		// and hides its guide arrow.
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.FreeGameSpeedUse)
		{
			SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
			SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
		}
	}
	
	/// <summary>
	/// The first switch covers the B-quality box IDs. The second covers the A/S box IDs, using one
	/// roll that yields S when Random.Range(0, 1f) is below 0.3, so about 30% of the time. An ID
	/// matched by neither switch leaves retitem as it was before the box opens. The box opens
	/// through Invoke by name after openDelay seconds: 0 for free claims and 0.45 for purchases.
	/// </summary>
	void GetRandomItem(float openDelay = 0)
	{
		switch(item.GetStoreItemID ())
		{
			case eStoreItemID.RandomRuneB: retitem = Singleton<ItemData>.Instance.GetRandomRune(Server1.eItemQuality.B); break;
			case eStoreItemID.RandomWeaponB: retitem = Singleton<ItemData>.Instance.GetRandomWeapon(Server1.eItemQuality.B); break;  
			case eStoreItemID.RandomArmorB: retitem = Singleton<ItemData>.Instance.GetRandomArmor(Server1.eItemQuality.B); break;
			case eStoreItemID.RandomAccessoryB: retitem = Singleton<ItemData>.Instance.GetRandomAccessory(Server1.eItemQuality.B); break;
		}
		
		eItemQuality gradeA = eItemQuality.A;
		
		if (UnityEngine.Random.Range(0, 1f) < 0.3f)
		{
			gradeA = eItemQuality.S;
		}
		
		
		switch(item.GetStoreItemID ())
		{
			case eStoreItemID.RandomRuneAS1:		
			case eStoreItemID.RandomRuneAS2:    		
				retitem = Singleton<ItemData>.Instance.GetRandomRune(gradeA); break;
			case eStoreItemID.RandomWeaponAS1:
			case eStoreItemID.RandomWeaponAS2:
				retitem = Singleton<ItemData>.Instance.GetRandomWeapon(gradeA); break;  
			case eStoreItemID.RandomArmorAS1:
			case eStoreItemID.RandomArmorAS2:
				retitem = Singleton<ItemData>.Instance.GetRandomArmor(gradeA); break;
			case eStoreItemID.RandomAccessoryAS1:
			case eStoreItemID.RandomAccessoryAS2:
				retitem = Singleton<ItemData>.Instance.GetRandomAccessory(gradeA); break;
		}

		Invoke("OpenRandomBox", openDelay);
	}
	
	void OpenRandomBox()
	{  
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.RandomBoxOpen, retitem);
	}
	
	void ShowRewardedAd()
	{
		// If the placement is not ready, nothing happens and no message appears.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}
	

	
	public bool CanBuy()
	{
		return item.CanPurchase();
	}

	
	/// <summary>
	/// Only a finished ad grants the reward; a skipped ad does nothing, and a failed ad shows a
	/// toast.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			DoReward();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("오늘은 광고를 더 이상 볼 수 없거나 알수없는 에러가 발생했습니다."));
			break;
		}
	}
	
	public void UpdateTitle()
	{
		title.text = item.GetItemTitle ();
	}
	
	public void SetActive(bool active)
	{
		gameObject.SetActive (active);
	}
}
