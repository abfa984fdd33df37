/*
 * Models one shop entry: the ID constructor fills in its cost, reward, cooldown and icon from a
 * fixed table, and the methods act on those fields. Purchases go CanPurchase, then DoPurchase,
 * which counts the buy against the inherited purchaseCount, raises saved ticket caps or extends
 * the daily package, and calls the server; the server's reply comes back through OnResult, which
 * may queue a reward mail. Cooldowns use the inherited useTime: DoUse stamps it, and CanUse and
 * GetRemainTime compare it against delayTime. The other methods build localized titles, tooltips,
 * odds text and atlas or sprite lookups for the shop screens.
 */
using System.Collections.Generic;
using Server1;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/**
 * 상점에 파는 아이템들의 정보.
 * 혹시 이런게 또 생기면 상속받아서 만들어 줄 수 있도록..
 */
public class StoreInfo : StoreInfoClass, iWWWResult
{	
	/// <summary>
	/// Key for this entry. The constructor's switch, GetItemTitle, GetRemainTime and GetDetail all
	/// branch on it.
	/// </summary>
	private eStoreItemID			storeItemID;			// 아이템 아이디
	/// <summary>
	/// Stays eRealStoreItemID.None for every non-cash entry. Only CashShop entries get a real
	/// value, which GetRealStoreItemID returns.
	/// </summary>
	private eRealStoreItemID		realStoreItemID;		// 과금 아이템 아이디

	/// <summary>
	/// IsFree checks only this field, so any entry typed FreeShop counts as free whatever its
	/// needAsset or needAmount.
	/// </summary>
	private eStoreType              storeType;              // 상점 판매 타입

    private eAssetType				needAsset;				// 구입하기 위해 필요한 에셋.
    /// <summary>
    /// Float so cash prices such as 0.99f fit. Game-currency prices are whole numbers, and the Gold
    /// and Jewel conversion entries derive returnAmount from this value.
    /// </summary>
    private float					needAmount;				// 필요한 금액.

    private eAssetType				returnAsset;			// 받게 되는 에셋.
    /// <summary>
    /// Only the BlessingJewel entry fills this in. For every other entry it stays null, and
    /// GetReturnAssetInfo returns it unchanged.
    /// </summary>
    private AssetInfoClass			returnAssetInfo;		// 받게 되는 재화 정보 ['아이템'의 경우 아이템 정보를 넣어준다.]

    /// <summary>
    /// Looked up from ItemData only for BlessingJewel. GetToolTip reads its shortTooltip whenever
    /// returnAsset is Item.
    /// </summary>
    private ItemInfo				reunturnItem;			// 아이템일 경우 아이템 정보.
    /// <summary>
    /// GetReturnAmount returns this plus bonus. GetItemTitle shows the two separately.
    /// </summary>
    private int						returnAmount;			// 받게 되는 수량.
	/// <summary>
	/// Set only on CashToJewel entries. Zero elsewhere, which makes GetItemTitle print the form
	/// without a bonus.
	/// </summary>
	private int						bonus;					// 보석 상점에서 사용하는 보석 보너스.

	/// <summary>
	/// Works as a purchase cap in CanPurchase: 0 means unlimited, and any other value is compared
	/// against purchaseCount.
	/// </summary>
	private int						maxPurchaseCount;		// 현재 시점에서 마지막으로 구매한 횟수 
	
	/// <summary>
	/// Starts as string.Empty, so entries that never assign a sprite fall back to
	/// Util.GetAssetSprite in GetSpriteForReturn.
	/// </summary>
	private string					sprite = string.Empty;	// 상점뷰의 아이콘 스프라이트명
	private string 					detail;					// 상점 상세 팝업창 상세보기
	
	/// <summary>
	/// Entries that never assign this keep the enum's default value. GetAtlasForReturn derives the
	/// atlas from returnAsset only when it equals eAtlasType.None.
	/// </summary>
	private eAtlasType				atlas;					// eAtlasType.None일경우 재화screen_atlas에서 찾는다.	
	
	/// <summary>
	/// Cooldown in seconds, compared against Util.GetDiffSec in CanUse and GetRemainTime. Entries
	/// that don't set it keep 0.
	/// </summary>
	private int						delayTime;

	/**
	 * 생성자.
	 */
    public StoreInfo()
    {

    }
    
    /**
	 * 생성자.
	 * 기획 데이타 리스트에 없는 얘들은 초기화 파일에서 
	 */
	public StoreInfo( eStoreItemID storeItemID )
    {
		// 기본 아이템 초기화
		this.storeItemID = storeItemID;
		
        // Each case fills the full field set for one ID. An ID with no case keeps only
        // storeItemID, with every other field at its default and sprite empty.
        switch ( storeItemID )
        {			
			// 공짜 상점 : 스피드 300 상당 2분!
			case eStoreItemID.FreeSpeed2X:
				{
				    // Costs 0 Jewel, so it is free. After DoUse it is locked for delayTime = 60*20
				    // = 1200 seconds.
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.FreeShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 0;

				    this.returnAsset = eAssetType.Speed;
				    this.returnAmount = 20;

                    this.delayTime = 60*20;
					maxPurchaseCount = 0;
				}
				break;
			// 공짜 상점 : 무료 골드
			case eStoreItemID.FreeCoin:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.FreeShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 0;

				    this.returnAsset = eAssetType.Gold;
				    this.returnAmount = 100;

                    // 60*10 = 600 seconds between free gold claims.
                    this.delayTime = 60*10;
					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gold_1";            
				}
				break;
			// 보석 상자 : B 룬 상자
			case eStoreItemID.RandomRuneB:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.FreeShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 0;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

                    // 60*60*24 = 86400 seconds, one day between claims.
                    this.delayTime = 60*60*24;
					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_rune_b";            
				}
				break;
			// 보석 상자 : B 무기 상자
			case eStoreItemID.RandomWeaponB:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.FreeShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 0;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

                    this.delayTime = 60*60*24;
					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_weapon_b";            
				}
				break;
			// 보석 상자 : B 갑옷 상자
			case eStoreItemID.RandomArmorB:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.FreeShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 0;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

                    // The armor box uses 60*60*12 = 43200 seconds, half the delay of the other B
                    // boxes.
                    this.delayTime = 60*60*12;
					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_armor_b";            
				}
				break;
			// 보석 상자 : B 장신구 상자
			case eStoreItemID.RandomAccessoryB:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.FreeShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 0;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

                    this.delayTime = 60*60*24;
					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_acessory_b";            
				}
				break;
						
			// 골드 상점 : 점프 100
			case eStoreItemID.StageJump100A:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.GoldShop;

				    this.needAsset = eAssetType.Gold;
				    // Gold shop entries set no delayTime, so it stays 0 and CanUse only waits out
				    // the elapsed-second check.
				    this.needAmount = 10000;

				    this.returnAsset = eAssetType.StageJump;
				    this.returnAmount = 100;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "stagejump";            
				}
				break;
			// 골드 상점 : 골드 - 실버 1000
			case eStoreItemID.GoldToSilver1:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.GoldShop;

				    this.needAsset = eAssetType.Gold;
				    this.needAmount = 10;

				    this.returnAsset = eAssetType.Silver;
				    // Worked example: needAmount 10 gives FloorToInt(10*100) = 1000 silver.
				    // Changing needAmount changes the reward with it.
				    this.returnAmount = Mathf.FloorToInt(needAmount*100);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.UIIcon;
				    this.sprite = "icon_silver";            
				}
				break;
			// 골드 상점 : 골드 - 실버 10000
			case eStoreItemID.GoldToSilver2:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.GoldShop;

				    this.needAsset = eAssetType.Gold;
				    this.needAmount = 100;

				    this.returnAsset = eAssetType.Silver;
				    this.returnAmount = Mathf.FloorToInt(needAmount*100);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.UIIcon;
				    this.sprite = "icon_silver";            
				}
				break;
			// 골드 상점 : 골드 - 실버 100000
			case eStoreItemID.GoldToSilver3:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.GoldShop;

				    this.needAsset = eAssetType.Gold;
				    this.needAmount = 1000;

				    this.returnAsset = eAssetType.Silver;
				    this.returnAmount = Mathf.FloorToInt(needAmount*100);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.UIIcon;
				    this.sprite = "icon_silver";             
				}
				break;
			// 골드 상점 : 골드 - 실버 1000000
			case eStoreItemID.GoldToSilver4:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.GoldShop;

				    this.needAsset = eAssetType.Gold;
				    this.needAmount = 10000;

				    this.returnAsset = eAssetType.Silver;
				    this.returnAmount = Mathf.FloorToInt(needAmount*100);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.UIIcon;
				    this.sprite = "icon_silver";            
				}
				break;
			// 골드 상점 : 골드 - 실버 10000000
			case eStoreItemID.GoldToSilver5:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.GoldShop;

				    this.needAsset = eAssetType.Gold;
				    this.needAmount = 100000;

				    this.returnAsset = eAssetType.Silver;
				    // 100000 * 100 = 10,000,000 silver, which fits in an int.
				    this.returnAmount = Mathf.FloorToInt(needAmount*100);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.UIIcon;
				    this.sprite = "icon_silver";            
				}
				break;

			// 명예 상점 : 점프 100
			case eStoreItemID.StageJump100B:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.HonorShop;

				    this.needAsset = eAssetType.HonorPoint;
				    this.needAmount = 50;

				    // The assignment order differs from the other cases but has no effect, since
				    // both are plain field writes.
				    this.returnAmount = 100;
				    this.returnAsset = eAssetType.StageJump;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "stagejump";            
				}
				break;
			// 명예 상점 : 블레싱 주얼 ( 갯수 : 5, 교환가 100 )
			case eStoreItemID.BlessingJewel:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.HonorShop;

				    this.needAsset = eAssetType.HonorPoint;
				    this.needAmount = 100;

					// Item is returned only by this entry. GetItemTitle and GetToolTip assume the
					// item is the BlessingJewel.
					returnAsset = eAssetType.Item;
					returnAmount = 10;
					// Limited to 5 purchases. CanPurchase refuses once purchaseCount reaches 5.
					maxPurchaseCount = 5;
					
					

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_blessing_jewel";  
					
					// 블레싱 젬 관련 내용을 넣어 준다.
					this.returnAssetInfo = new AssetInfoClass();
					// Copies returnAsset and returnAmount, so those two must be assigned above
					// this point.
					this.returnAssetInfo.assetType = returnAsset;
					this.returnAssetInfo.itemID = eItemID.BlessingJewel;
					this.returnAssetInfo.amount = returnAmount;
					this.returnAssetInfo.itemQuility = eItemQuality.C;
					
					// The ItemInfo fetched here is what GetToolTip reads. The entry relies on
					// ItemData being ready when it is constructed.
					this.reunturnItem = Singleton<ItemData>.Instance.GetItem( returnAssetInfo.itemID );
				}
				break;
			// 명예 상점 : 	던전 입장권 최대 보유량 +1     (+5회까지)
			case eStoreItemID.IncreaseMaxCountForDungeonTicket:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.HonorShop;

				    this.needAsset = eAssetType.HonorPoint;
				    this.needAmount = 200;

				    // Buying this doesn't hand out a ticket. DoPurchase raises
				    // maxDungeonTicketCount by one instead, up to 5 purchases.
				    this.returnAsset = eAssetType.DungeonTicket;
				    this.returnAmount = 1;

					maxPurchaseCount = 5;
				}
				break;
			// 명예 상점 : PVP 입장권 최대 보유량 +1     (+5회까지)
			case eStoreItemID.IncreaseMaxCountForPvPTicket:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.HonorShop;

				    this.needAsset = eAssetType.HonorPoint;
				    this.needAmount = 200;

				    // Same as the dungeon entry, but DoPurchase raises maxPvPTicketCount.
				    this.returnAsset = eAssetType.PvPTicket;
				    this.returnAmount = 1;

					maxPurchaseCount = 5;
				}
				break;

			// 명예 상점 : 룬 상자		(S 100%)
			case eStoreItemID.RandomRuneAS1:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.HonorShop;

				    this.needAsset = eAssetType.HonorPoint;
				    this.needAmount = 200;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_rune";            
				}
				break;
			// 명예 상점 : 무기 상자	(A 100%)
			case eStoreItemID.RandomWeaponAS1:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.HonorShop;

				    this.needAsset = eAssetType.HonorPoint;
				    this.needAmount = 300f;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_weapon";            
				}
				break;
			// 명예 상점 : 갑옷 상자 (A 100%)
			case eStoreItemID.RandomArmorAS1:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.HonorShop;

				    this.needAsset = eAssetType.HonorPoint;
				    this.needAmount = 100;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_armor";            
				}
				break;
			// 명예 상점 : 장신구 상자	(S 100%)
			case eStoreItemID.RandomAccessoryAS1:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.HonorShop;

				    this.needAsset = eAssetType.HonorPoint;
				    this.needAmount = 200;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

				    // maxPurchaseCount is never assigned here, so it stays 0 and purchases are
				    // unlimited.
				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_acessory";         
				}
				break;
				
			// 보석 상점 : 스피드 x2
			case eStoreItemID.PaidSpeed2X:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 100;

				    this.returnAsset = eAssetType.Speed;
				    // No atlas or sprite is set, so the icon comes from Util by the Speed asset
				    // type.
				    this.returnAmount = 20;

					maxPurchaseCount = 0;
				}
				break;
				
			// 보석 상점 : 룬 상자 (S 100%)
			case eStoreItemID.RandomRuneAS2:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 800;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_rune";            
				}
				break;
			// 보석 상점 : 무기 상자 (A 100%)
			case eStoreItemID.RandomWeaponAS2:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 1200;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_weapon";            
				}
				break;
			// 보석 상점 : 갑옷 상자 (A 100%)
			case eStoreItemID.RandomArmorAS2:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 500;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_armor";            
				}
				break;
			// 보석 상점 : 장신구 상자 (S 100%)
			case eStoreItemID.RandomAccessoryAS2:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 700;

				    this.returnAsset = eAssetType.RandomBox;
				    this.returnAmount = 1;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "chest_random_acessory";            
				}
				break;
			// 보석 상점 : 보석 - 골드 10000
			case eStoreItemID.JewelToGold1:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 10;

				    this.returnAsset = eAssetType.Gold;
				    // Worked example: needAmount 10 gives FloorToInt(10*20) = 200 gold.
				    this.returnAmount = Mathf.FloorToInt(needAmount*20);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gold_2";            
				}
				break;
			// 보석 상점 : 보석 - 골드 100000
			case eStoreItemID.JewelToGold2:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 100;

				    this.returnAsset = eAssetType.Gold;
				    this.returnAmount = Mathf.FloorToInt(needAmount*20);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gold_3";            
				}
				break;
			// 보석 상점 : 보석 - 골드 1000000
			case eStoreItemID.JewelToGold3:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 1000;

				    this.returnAsset = eAssetType.Gold;
				    this.returnAmount = Mathf.FloorToInt(needAmount*20);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gold_4";            
				}
				break;
			// 보석 상점 : 보석 - 골드 10000000
			case eStoreItemID.JewelToGold4:
				{
					
				    this.realStoreItemID = eRealStoreItemID.None;
				    this.storeType = eStoreType.JewelShop;

				    this.needAsset = eAssetType.Jewel;
				    this.needAmount = 10000;

				    this.returnAsset = eAssetType.Gold;
				    // 10000 * 20 = 200,000 gold.
				    this.returnAmount = Mathf.FloorToInt(needAmount*20);

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gold_5";            
				}
				break;

			// 과금 상점 : 패키지
			case eStoreItemID.DailyJewelPackage:
				{
					
				    // Package entry. returnAmount is 1, while the title and OnResult's mail use a
				    // fixed 200 jewels per day.
				    this.realStoreItemID = eRealStoreItemID.DailyJewelPackage;
				    this.storeType = eStoreType.CashShop;

				    // needAmount is set further down, after the language check.
				    this.needAsset = eAssetType.Cash;

				    this.returnAsset = eAssetType.Package;
				    this.returnAmount = 1;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gem_everyday200";     

					// Default price for any language other than the three cases below. The
					// language is read once, here, so the stored price doesn't follow later
					// language changes.
					this.needAmount = 8.99f; // 일본 : 1020 //한국 : 9800
					switch ( Singleton<Locale>.Instance.GetCurrentSupportLanguage() )
					{		
						case eSupportLanguage.Korean:
								this.needAmount = 9800;
							break;
						case eSupportLanguage.Japanese:
								this.needAmount = 1020;
							break;
                        case eSupportLanguage.ChineseSimplified:
                                this.needAmount = 60;
                            break;
					}
				}
				break;			
			// 과금 상점 : 보석 - 현금 100
			case eStoreItemID.CashToJewel1:
				{
					
				    this.realStoreItemID = eRealStoreItemID.Jewel1;
				    this.storeType = eStoreType.CashShop;

				    this.needAsset = eAssetType.Cash;

				    this.returnAsset = eAssetType.Jewel;
				    this.returnAmount = 100;
					// GetReturnAmount yields 100 + 20 = 120 jewels.
					this.bonus = 20;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gem_1";            

					this.needAmount = 0.99f;	// 일본 : 100엔 //한국 : 1000원
					switch ( Singleton<Locale>.Instance.GetCurrentSupportLanguage() )
					{		
						case eSupportLanguage.Korean:
								this.needAmount = 1000;
							break;
						case eSupportLanguage.Japanese:
								this.needAmount = 100;
							break;
                        case eSupportLanguage.ChineseSimplified:
                                this.needAmount = 8;
                            break;                        
					}
				}
				break;
			// 과금 상점 : 보석 - 현금 500
			case eStoreItemID.CashToJewel2:
				{
					
				    this.realStoreItemID = eRealStoreItemID.Jewel2;
				    this.storeType = eStoreType.CashShop;

				    this.needAsset = eAssetType.Cash;

				    this.returnAsset = eAssetType.Jewel;
				    this.returnAmount = 500;
					this.bonus = 80;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gem_2";            

					this.needAmount = 4.99f;	// 일본 : 500엔 //한국 : 4800원
					switch ( Singleton<Locale>.Instance.GetCurrentSupportLanguage() )
					{		
						case eSupportLanguage.Korean:
								this.needAmount = 4800;
							break;
						case eSupportLanguage.Japanese:
								this.needAmount = 500;
							break;
                        case eSupportLanguage.ChineseSimplified:
                                this.needAmount = 30;
                            break;
					}
				}
				break;
			// 과금 상점 : 보석 - 현금 1000
			case eStoreItemID.CashToJewel3:
				{
					
				    this.realStoreItemID = eRealStoreItemID.Jewel3;
				    this.storeType = eStoreType.CashShop;

				    this.needAsset = eAssetType.Cash;

				    this.returnAsset = eAssetType.Jewel;
				    this.returnAmount = 1000;
					this.bonus = 200;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gem_3";            

					this.needAmount = 8.99f;	// 일본 : 1020엔 //한국 : 9800원
					switch ( Singleton<Locale>.Instance.GetCurrentSupportLanguage() )
					{		
						case eSupportLanguage.Korean:
								this.needAmount = 9800;
							break;
						case eSupportLanguage.Japanese:
								this.needAmount = 1020;
							break;
                        case eSupportLanguage.ChineseSimplified:
                                this.needAmount = 60;
                            break;
					}
				}
				break;
			// 과금 상점 : 보석 - 현금 3000
			case eStoreItemID.CashToJewel4:
				{
					
				    this.realStoreItemID = eRealStoreItemID.Jewel4;
				    this.storeType = eStoreType.CashShop;

				    this.needAsset = eAssetType.Cash;

				    this.returnAsset = eAssetType.Jewel;
				    this.returnAmount = 3000;
					this.bonus = 800;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gem_4";            

					this.needAmount = 26.99f;	// 일본 : 3020엔 //한국 : 29000원
					switch ( Singleton<Locale>.Instance.GetCurrentSupportLanguage() )
					{		
						case eSupportLanguage.Korean:
								this.needAmount = 29000;
							break;
						case eSupportLanguage.Japanese:
								this.needAmount = 3020;
							break;
                        case eSupportLanguage.ChineseSimplified:
                                this.needAmount = 178;
                            break;
					}
				}
				break;
			// 과금 상점 : 보석 - 현금 5000
			case eStoreItemID.CashToJewel5:
				{
					
				    this.realStoreItemID = eRealStoreItemID.Jewel5;
				    this.storeType = eStoreType.CashShop;

				    this.needAsset = eAssetType.Cash;

				    this.returnAsset = eAssetType.Jewel;
				    this.returnAmount = 5000;
					this.bonus = 1700;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gem_5";            

					this.needAmount = 44.99f;	// 일본 : 5000엔 //한국 : 48000원
					switch ( Singleton<Locale>.Instance.GetCurrentSupportLanguage() )
					{		
						case eSupportLanguage.Korean:
								this.needAmount = 48000;
							break;
						case eSupportLanguage.Japanese:
								this.needAmount = 5000;
							break;
                        case eSupportLanguage.ChineseSimplified:
                                this.needAmount = 283;
                            break;
					}
				}
				break;
			// 과금 상점 : 보석 - 현금 10000
			case eStoreItemID.CashToJewel6:
				{
					
				    this.realStoreItemID = eRealStoreItemID.Jewel6;
				    this.storeType = eStoreType.CashShop;

				    this.needAsset = eAssetType.Cash;

				    this.returnAsset = eAssetType.Jewel;
				    this.returnAmount = 10000;
					// GetReturnAmount yields 10000 + 5000 = 15,000 jewels.
					this.bonus = 5000;

					maxPurchaseCount = 0;

				    this.atlas = eAtlasType.ShopIcon;
				    this.sprite = "shop_gem_6";            

					this.needAmount = 89.99f;	// 일본 : 10000엔 //한국 : 96000원
					switch ( Singleton<Locale>.Instance.GetCurrentSupportLanguage() )
					{		
						case eSupportLanguage.Korean:
								this.needAmount = 96000;
							break;
						case eSupportLanguage.Japanese:
								this.needAmount = 10000;
							break;
                        case eSupportLanguage.ChineseSimplified:
                                this.needAmount = 588;
                            break;
					}
				}
				break;
		}
	}

	/// <summary>
	/// True only for FreeShop entries: FreeSpeed2X, FreeCoin and the four B boxes.
	/// </summary>
	public bool IsFree(){
		if( storeType == eStoreType.FreeShop ){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Example with maxPurchaseCount 5: purchaseCount 4 returns true and 5 returns false. A cap of
	/// 0 returns true at once.
	/// </summary>
	public bool CanPurchase(){
		if( maxPurchaseCount == 0 )
			return true;
		
		if( purchaseCount < maxPurchaseCount ){
			// 명예 상점 아이템은 최대 구매 수가 있다.
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Records the purchase and applies only the side effects tied to returnAsset. Call it after
	/// CanPurchase allowed the buy.
	/// </summary>
	public void DoPurchase(){
		// 구입 했던 것에 넣어 준다.
		purchaseCount++;
		
		// Ticket entries change the saved maximum rather than the current ticket count.
		if( returnAsset == eAssetType.PvPTicket ){
			// PVP Max값 1 증가.
			Singleton<DataManager>.Instance.userData.userSaveData.maxPvPTicketCount++;
		}else if( returnAsset == eAssetType.DungeonTicket ){
			// 던전 Max값 1 증가.
			Singleton<DataManager>.Instance.userData.userSaveData.maxDungeonTicketCount++;
		}else if( returnAsset == eAssetType.Package ){
			// 30일 동안 100개 받기.
			if( Singleton<DataManager>.Instance.userData.userSaveData.dailyJewelPackageFinishTime == string.Empty ){
				// First subscription: the finish time becomes now plus 60*60*24*30 = 2,592,000
				// seconds, which is 30 days.
				Singleton<DataManager>.Instance.userData.userSaveData.dailyJewelPackageFinishTime = Util.GetAddTime( 60*60*24*30 );		
			}else{
				// An active or earlier subscription is extended from its stored finish time, so
				// repeat purchases stack 30 days each.
				Singleton<DataManager>.Instance.userData.userSaveData.dailyJewelPackageFinishTime = Util.GetAddTime( (string) Singleton<DataManager>.Instance.userData.userSaveData.dailyJewelPackageFinishTime, 60*60*24*30 );		
			}
			
			// Passes this object as the result handler, so the server's reply arrives in OnResult
			// below.
			SingletonMono<WWWManager>.Instance.CallServerAPI( this, eServerAPIType.SetSendDailyPackage );
		}
	}	
	
	/// <summary>
	/// Stamps useTime even for items without a buff, which restarts the cooldown that CanUse and
	/// GetRemainTime measure.
	/// </summary>
	public void DoUse(){
		useTime = Util.Now();
		
		if( returnAsset == eAssetType.Speed ){
            // The buff length is the fixed 60*20 value, whatever returnAmount holds.
            SingletonMono_Destroyable<BuffManager>.Instance.AddBuff(eBuffMenuType.Speed, 60*20);
		}
	}

	/// <summary>
	/// An empty useTime means never used. Otherwise usable only once elapsed seconds exceed
	/// delayTime. Example, delayTime 1200: after 1000 s, 200 remains and it returns false; after
	/// exactly 1200 s, 0 remains and it still returns false; after 1201 s it returns true.
	/// </summary>
	public bool CanUse(){
		if( useTime == string.Empty )
			return true;
		
		long timeover = delayTime - Util.GetDiffSec( Util.Now(), useTime );
		if( timeover < 0 )
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Builds the display title by branching on returnAsset and then on storeItemID. If no branch
	/// matches, it falls through to string.Empty. justTitle matters only for the Package entry.
	/// </summary>
	public string GetItemTitle( bool justTitle = true ){
		if( returnAsset == eAssetType.Speed )
		{
			// Example for the 20 Speed entries: the asset name, then "20", then the localized 분
			// label.
			return string.Format("{0} {1}{2}", Util.GetAssetString( returnAsset ), returnAmount, Locale.Text("분") );
		}else if( returnAsset == eAssetType.RandomBox ){
			
			// B 룬상자
			if( storeItemID == eStoreItemID.RandomRuneB )
			{
				// A RandomBox ID not listed in this chain matches nothing and ends at the final
				// string.Empty.
				return string.Format("{0}: {1}", Locale.Text("랜덤 상자"), Locale.Text("룬 B 등급") );
			// B 무기상자
			}else if( storeItemID == eStoreItemID.RandomWeaponB ){
				return string.Format("{0}: {1}", Locale.Text("랜덤 상자"), Locale.Text("무기 B 등급") );
			// B 갑옷상자
			}else if( storeItemID == eStoreItemID.RandomArmorB ){
				return string.Format("{0}: {1}", Locale.Text("랜덤 상자"), Locale.Text("방어구 B 등급") );
			// B 장신구상자
			}else if( storeItemID == eStoreItemID.RandomAccessoryB ){
				return string.Format("{0}: {1}", Locale.Text("랜덤 상자"), Locale.Text("장신구 B 등급") );
			// AS 룬상자
			}else if( storeItemID == eStoreItemID.RandomRuneAS1 || storeItemID == eStoreItemID.RandomRuneAS2 ){
				return string.Format("{0}: {1}", Locale.Text("랜덤 상자"), Locale.Text("룬 A~S 등급") );
			// AS 무기상자
			}else if( storeItemID == eStoreItemID.RandomWeaponAS1 || storeItemID == eStoreItemID.RandomWeaponAS2 ){
				return string.Format("{0}: {1}", Locale.Text("랜덤 상자"), Locale.Text("무기 A~S 등급") );
			// AS 갑옷상자
			}else if( storeItemID == eStoreItemID.RandomArmorAS1 || storeItemID == eStoreItemID.RandomArmorAS2 ){
				return string.Format("{0}: {1}", Locale.Text("랜덤 상자"), Locale.Text("방어구 A~S 등급") );
			// AS 장신구상자
			}else if( storeItemID == eStoreItemID.RandomAccessoryAS1 || storeItemID == eStoreItemID.RandomAccessoryAS2 ){
				return string.Format("{0}: {1}", Locale.Text("랜덤 상자"), Locale.Text("장신구 A~S 등급") );
			}
			
		}else if( returnAsset == eAssetType.DungeonTicket ) {
			// Shows the current saved maximum and the value after one more purchase, e.g. "3->4".
			// It reads live data, so the text moves on after DoPurchase.
			return string.Format("{0}\r\n{1} {2}->{3}", Util.GetAssetString( returnAsset ), Locale.Text("최대 보유량 증가"), Singleton<DataManager>.Instance.userData.userSaveData.maxDungeonTicketCount, Singleton<DataManager>.Instance.userData.userSaveData.maxDungeonTicketCount  + 1);
		}else if( returnAsset == eAssetType.PvPTicket ) {
			return string.Format("{0}\r\n{1} {2}->{3}", Util.GetAssetString( returnAsset ), Locale.Text("최대 보유량 증가"), Singleton<DataManager>.Instance.userData.userSaveData.maxPvPTicketCount, Singleton<DataManager>.Instance.userData.userSaveData.maxPvPTicketCount  + 1);
		}else if( returnAsset == eAssetType.Package ) {
			// 매일 보석 패키지 완료 날짜를 검사한다.
			if( justTitle == false && Singleton<DataManager>.Instance.userData.userSaveData.IsSubscriptionDailyJewel() ){
				string a = string.Format(Locale.Text("30일간 매일 보석 {0}개"),200);
				string b = string.Format("{0}: {1}", Locale.Text("남은 시간"), Singleton<DataManager>.Instance.userData.userSaveData.GetRemainTimeForDailyJewel() );				
				return string.Format("{0}\r\n{1}", a, b );
			}else{
				return string.Format(Locale.Text("30일간 매일 보석 {0}개"),200);
			}
		}else if( returnAsset == eAssetType.Item ){
			
			// Fetched before the ID check, for any Item entry.
			ItemInfo item = Singleton<ItemData>.Instance.GetItem( eItemID.BlessingJewel ); 
			// 블레싱 젬
			if( storeItemID == eStoreItemID.BlessingJewel )
			{
				return string.Format("{0} {1}{2}", item.GetItemName(), returnAmount.ToNumberFormat(), Util.GetAssetAmountString( returnAsset ) );
			}
		}else{
			// Covers every other asset type. Stage jumps read "+100" plus the label. Others show
			// the amount, and entries with a bonus also get "+bonus" with the same unit, e.g.
			// Jewel 100+20.
			if ( storeItemID == eStoreItemID.StageJump100A || storeItemID == eStoreItemID.StageJump100B)
			{
				return string.Format("+{0} {1}", returnAmount , Locale.Text("스테이지 점프") );
			}else {
				// 보너스가 없는 경우
				if( bonus == 0 )
					return string.Format("{0} {1}{2}", Util.GetAssetString( returnAsset ), returnAmount.ToNumberFormat(), Util.GetAssetAmountString( returnAsset ) );
				else
					return string.Format("{0} {1}{2}+{3}{2}", Util.GetAssetString( returnAsset ), returnAmount.ToNumberFormat(), Util.GetAssetAmountString( returnAsset ), bonus.ToNumberFormat() );
			}
		
		}
		
		// Reached only by RandomBox or Item entries whose ID matched no inner branch.
		return string.Empty;
	}
	
	/// <summary>
	/// An explicit atlas set in the constructor wins. Otherwise the atlas is chosen from the
	/// reward's asset type.
	/// </summary>
	public UIAtlas GetAtlasForReturn(){
		if( atlas == eAtlasType.None ){
			return Util.GetAssetAtlas( returnAsset );
		}else{
			return SingletonMono_Destroyable<UIManager>.Instance.GetAtlas( atlas );
		}
	}
	
	/// <summary>
	/// Pairs with GetAtlasForReturn. A custom sprite is only meaningful within the custom atlas
	/// chosen there.
	/// </summary>
	public string GetSpriteForReturn(){
		if( sprite == string.Empty ){
			return Util.GetAssetSprite( returnAsset );
		}else{
			return sprite;
		}
	}
	
	/// <summary>
	/// The cost icon always comes from Util by needAsset. No per-entry override exists for it.
	/// </summary>
	public UIAtlas GetAtlasForNeed(){
		return Util.GetAssetAtlas( needAsset );
	}
	
	public string GetSpriteForNeed(){
		return Util.GetAssetSprite( needAsset );
	}
	
    public eAssetType GetNeedAsset()
	{
		return this.needAsset;
	}
		
    public eAssetType GetReturnAsset()
	{
		return this.returnAsset;
	}
		
	public AssetInfoClass GetReturnAssetInfo()
	{
		return this.returnAssetInfo;
	}
	
	public float GetNeedAmount()
    {
		return needAmount;
	}

    /// <summary>
    /// Total the player receives, bonus included. For cash jewel entries this is larger than the
    /// returnAmount shown before "+".
    /// </summary>
    public int GetReturnAmount()
	{
		return returnAmount + bonus;
	}

	/// <summary>
	/// Turns the cooldown left into text: 무료 when usable, otherwise at most two units, the largest
	/// nonzero one and the next one if it is nonzero.
	/// </summary>
	public string GetRemainTime()
	{
		// 공짜 코인, 즉시 스피드 무료는 구입 후 전환되지 않는다.
		if( storeItemID == eStoreItemID.FreeSpeed2X || storeItemID  == eStoreItemID.FreeCoin )
		{
			// The two free claim items show 무료 before their first use, with no countdown started.
			if( useTime == string.Empty )
				return Locale.Text("무료");
		}else{
			// For every other entry, the first call with no useTime stamps it with now, so a
			// getter call starts the delayTime countdown.
			if( useTime == string.Empty )
				useTime = Util.Now();
		}
			
		// Example: a rune B box with delayTime 86400 used 3600 s ago leaves 82800. Negative values
		// mean the wait is over.
		long timeover = delayTime - Util.GetDiffSec( Util.Now(), useTime );
		if( timeover < 0 )
			return Locale.Text("무료");

		// Only the day, hour, min and sec parts returned here are used.
		RemainTimeInfo timeinfo = Util.GetRemainTimeInfo( timeover ); 

		// Lower units are dropped. For example, day 1, hour 0, min 30 shows only the day part.
		if( timeinfo.day > 0 )
		{
			if( timeinfo.hour > 0 )
				return string.Format("{0}{1} {2}{3}", timeinfo.day,Locale.Text("일"), timeinfo.hour,Locale.Text("시"));
			else
				return string.Format("{0}{1}", timeinfo.day,Locale.Text("일"));
		}
		else if( timeinfo.hour > 0 )
		{
			if( timeinfo.min > 0 )
				return string.Format("{0}{1} {2}{3}", timeinfo.hour,Locale.Text("시"), timeinfo.min,Locale.Text("분"));
			else
				return string.Format("{0}{1}", timeinfo.hour,Locale.Text("시"));
		}
		else if( timeinfo.min > 0 )
		{
			return string.Format("{0}{1}", timeinfo.min,Locale.Text("분"));
		}
		else
		{
			return string.Format("{0}{1}", timeinfo.sec,Locale.Text("초"));
		}
	}
	
	/// <summary>
	/// Item entries use the looked-up ItemInfo's short tooltip. All others reuse GetItemTitle with
	/// justTitle true, so the package tooltip never shows the remaining time.
	/// </summary>
	public string GetToolTip()
	{
		if( returnAsset == eAssetType.Item ){
			return reunturnItem.shortTooltip;
		}else{
			return GetItemTitle();
		}
	}
	
	public eStoreType GetStoreType()
	{
		return storeType;
	}

	public eStoreItemID GetStoreItemID()
	{
		return storeItemID;
	}
	
	public eRealStoreItemID GetRealStoreItemID()
	{
		return realStoreItemID;
	}
	
	/// <summary>
	/// Callback for the server call made in DoPurchase. Only a successful SetSendDailyPackage reply
	/// is acted on; other API types and failures are ignored.
	/// </summary>
	public void OnResult( eServerAPIType apiType, eServerResult result, object data )
	{
		if( apiType == eServerAPIType.SetSendDailyPackage && result == eServerResult.Success ){
			// The cast assumes this API always returns a SetSendDailyPackageInfo payload.
			SetSendDailyPackageInfo info = (SetSendDailyPackageInfo) data;
			// No mail is created unless the server flags a reward as due.
			if( info.needToSendReward ){  // 서버의 갱신시간은 채크해서, 리워드가 필요할 경우에 클라이언트에 보내주고 해당 값을 받아서 우편물을 보낸다.
				MailInfo mi = new MailInfo();
				mi.title = Locale.Text("매일 보석 패키지");
				mi.assetList = new List<AssetInfoClass>();
				// The mail carries a single attachment of 200 Jewel, the daily amount named in the
				// package title.
				mi.assetList.Add( new AssetInfoClass(){ assetType = eAssetType.Jewel, amount = 200 });
				Singleton<DataManager>.Instance.userData.AddMail( mi,  7 );
			}
		}
	}

	/// <summary>
	/// AS boxes from either shop return fixed odds text. B boxes and all other entries return the
	/// detail field.
	/// </summary>
	public string GetDetail()
	{
		if( returnAsset == eAssetType.RandomBox ){
			
			// AS룬상자
			if( storeItemID == eStoreItemID.RandomRuneAS1  || 
				storeItemID == eStoreItemID.RandomWeaponAS1 || 
				storeItemID == eStoreItemID.RandomArmorAS1 || 
				storeItemID == eStoreItemID.RandomAccessoryAS1 ||
				storeItemID == eStoreItemID.RandomRuneAS2 || 
				storeItemID == eStoreItemID.RandomWeaponAS2 || 
				storeItemID == eStoreItemID.RandomArmorAS2 || 
				storeItemID == eStoreItemID.RandomAccessoryAS2
			){
			
				// {0} is used twice, so the same localized label follows both the A line (70%) and
				// the S line (30%).
				return string.Format("A {0}: 70%\r\nS {0}: 30%\r\n\r\n", Locale.Text("등급 획득 확율") );
			
			}else{
				return detail;
			}
			
		}else{
			return detail;
		}
	}
}
