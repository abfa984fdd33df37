/*
 * Drives the shops through Play: the material and artifact shops, the store tabs paid with free
 * coin, gold, honor points, jewels and cash, and the jump from a shortage box to the store. Row
 * and Nth build a component's indexed name for tap commands by scanning Get upward from index 0.
 * Their loops end only when a match is found. Each purchase is a tap on the item and, in the
 * store, a tap on PurchaseConfirm. Each check then compares the asset, inventory, mail or box
 * state with values read before the tap.
 */
using System;
using System.Reflection;
using Server1;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
	static UserData User => DataManager.Instance.userData;
	static eMessageBoxType Box => SingletonMono_Destroyable<MessageBoxManager>.Instance.GetCurrentMessageBoxType();

	/// <summary>Opens the store on the tab (Free 1 … Cash 5) and returns the row whose title holds the text.</summary>
	static string Row(Play p, int tab, string title)
	{
		// Each call switches tabs and lets the list fill for half a second before it is scanned.
		p.Do("tap StoreUI.OnClick_Tab" + tab);
		p.Host.Run(0.5f);
		for (int n = 0; ; n++)
			if (p.Get<StoreItem>(n).title.text.Contains(title)) return "StoreItem#" + n;
	}

	/// <summary>"Class#n" of the first active T that matches.</summary>
	static string Nth<T>(Play p, Func<T, bool> match) where T : Component
	{
		for (int n = 0; ; n++)
			if (match(p.Get<T>(n))) return typeof(T).Name + "#" + n;
	}

	static ItemInfo Item(eItemID id, eItemQuality quality)
	{
		// The counts and additions below use this item with the quality set here.
		ItemInfo item = Singleton<ItemData>.Instance.GetItem(id);
		item.itemQuality = quality;
		return item;
	}

	[Fact]
	public void MaterialShopSellsForJewelsUnlessShortOrFull()
	{
		using Play p = new Play();
		p.StartGame();
		// The 600 jewels added pay for one 500-jewel purchase, but the second tap is refused.
		DataManager.Instance.UpdateAsset(eAssetType.Jewel, 600);
		long jewel = User.GetAssetAmount(eAssetType.Jewel);
		ItemInfo blessing = Item(eItemID.BlessingJewel, eItemQuality.C);
		int count = InventoryManager.Instance.GetItemCount(blessing);
		p.Do("tap MainMenu.OnClick_Inventory");
		p.Do("tap InventoryUI.OnClick_MaterialStore");
		p.Host.Run(0.5f);
		p.Do("tap ItemShopItem#0.OnClick_Purchase");
		Assert.Equal(jewel - 500, User.GetAssetAmount(eAssetType.Jewel));
		// One purchase adds ten blessing jewels.
		Assert.Equal(count + 10, InventoryManager.Instance.GetItemCount(blessing));
		Assert.Equal("아이템을 구매했습니다.", p.Get<Toast>().centerLabel.text);

		p.Do("tap ItemShopItem#0.OnClick_Purchase");
		Assert.Equal(eMessageBoxType.NotEnoughAssetConfirm, Box);
		Assert.Equal(count + 10, InventoryManager.Instance.GetItemCount(blessing));

		DataManager.Instance.UpdateAsset(eAssetType.Jewel, 1000);
		// Fills the inventory with B weapons, so the next purchase is refused for lack of space
		// rather than jewels. Adding 1000 makes the balance jewel + 500, and it stays there after
		// the refusal.
		while (!InventoryManager.Instance.IsFullInventory())
			InventoryManager.Instance.AddItem(Singleton<ItemData>.Instance.GetRandomWeapon(eItemQuality.B));
		p.Do("tap ItemShopItem#0.OnClick_Purchase");
		Assert.StartsWith("인벤토리가 가득 찼습니다.", p.Get<Toast>().centerLabel.text);
		Assert.Equal(jewel + 500, User.GetAssetAmount(eAssetType.Jewel));
		Assert.Equal(count + 10, InventoryManager.Instance.GetItemCount(blessing));
	}

	[Fact]
	public void ArtifactIsBoughtPlacedLevelledRemovedAndSlotsAdded()
	{
		using Play p = new Play();
		p.StartGame();
		GameOption.SetOptionValue(eOptionType.GamePerformance, 0);
		ItemInfo egg = Item(eItemID.StrangeEgg, eItemQuality.B);
		InventoryManager.Instance.AddItem(egg, 100);
		UserArtifactData artifacts = User.userArtifactData;
		p.Do("tap MainMenu.OnClick_Artifact");
		p.Do("tap ArtifactUI.OnClick_ArtifactShop");
		p.Host.Run(0.5f);
		// An artifact costs 10 eggs, so 100 become 90.
		p.Do("tap ArtifactShopItem#0.OnClick_Purchase");
		Assert.Equal(90, InventoryManager.Instance.GetItemCount(egg));
		p.Host.Run(1);
		// After a second, the asset counter for eggs shows 90.
		Assert.Equal("90", ((AssetItem)GameHost.Find(Nth<AssetItem>(p, a => a.GetItem()?.itemID == eItemID.StrangeEgg))).amount.text);
		Assert.True(artifacts.artifactList[0].purchased);
		Assert.Equal("유물 아이템을 구매했습니다.", p.Get<Toast>().centerLabel.text);
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox();
		p.Host.Run(0.1f);

		p.Do("tap ArtifactUI.OnClick_ShowMyArtifactList");
		p.Host.Run(0.5f);
		p.Do("tap MyArtifactItem#0.OnClick_Allocate");
		// Placing the artifact gives 0.03 of stage-clear HP recovery. Its slot button then levels
		// it for another 10 eggs and raises the value to 0.04, and emptying the slot drops it to
		// 0.
		Assert.Equal(0.03f, artifacts.GetAbilityValue(eArtifactAbilityType.HPRecoveryWhenStageClear), 5);
		string slot = Nth<ArtifactItem>(p, a => !a.IsEmpty());
		Assert.DoesNotContain("배치해주세요", p.Do("show " + slot));
		// Only the empty slot shows the place prompt.
		Assert.Contains("배치해주세요", p.Do("show " + Nth<ArtifactItem>(p, a => a.IsEmpty())));
		p.Do("tap " + slot + ".OnClick_Button");
		Assert.Equal(80, InventoryManager.Instance.GetItemCount(egg));
		Assert.Equal(0.04f, artifacts.GetAbilityValue(eArtifactAbilityType.HPRecoveryWhenStageClear), 5);
		p.Do("tap " + slot + ".OnClick_Empty");
		Assert.DoesNotContain("Lv.", p.Do("show ArtifactUI"));
		Assert.Equal(0f, artifacts.GetAbilityValue(eArtifactAbilityType.HPRecoveryWhenStageClear));

		DataManager.Instance.UpdateAsset(eAssetType.Jewel, 5000);
		long jewel = User.GetAssetAmount(eAssetType.Jewel);
		long price = User.GetAmountForExpandArtifactSlot();
		// Adding a slot asks to confirm a jewel price, and buying it expands one artifact row.
		p.Do("tap ArtifactUI.OnClick_AddSlot");
		p.Do("tap NeedAssetQuestion.OnClick_Purchase");
		Assert.Equal(1, User.GetExpandedArtifactRowCount());
		Assert.Equal(jewel - price, User.GetAssetAmount(eAssetType.Jewel));
	}

	[Fact]
	public void ArtifactShortOfMaterialOrSlotsIsRefused()
	{
		using Play p = new Play();
		p.StartGame();
		UserArtifactData artifacts = User.userArtifactData;
		p.Do("tap MainMenu.OnClick_Artifact");
		p.Do("tap ArtifactUI.OnClick_ArtifactShop");
		p.Host.Run(0.5f);
		p.Do("tap ArtifactShopItem#0.OnClick_Purchase");
		// With no eggs the purchase is refused with the not-enough-item box, and the artifact
		// stays unbought.
		Assert.Equal(eMessageBoxType.NotEnoughItemConfirm, Box);
		Assert.False(artifacts.artifactList[0].purchased);
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox();
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox();
		p.Host.Run(0.1f);

		// Buys three artifacts directly and then tries to place each one; only two fit, and the
		// third gets the no-empty-slot toast.
		for (int i = 0; i < 3; i++) artifacts.artifactList[i].DoPurchase();
		for (int i = 0; i < 3; i++)
		{
			p.Do("tap ArtifactUI.OnClick_ShowMyArtifactList");
			p.Host.Run(0.5f);
			p.Do("tap MyArtifactItem#0.OnClick_Allocate");
			p.Host.Run(0.1f);
		}
		Assert.Equal(2, artifacts.GetAllocatedArtifactList().Count);
		Assert.Equal("선택한 유물을 배치할 빈 슬롯이 없습니다.", p.Get<Toast>().centerLabel.text);
	}

	[Fact]
	public void FreeCoinGivesGoldAndCoolsDownThenGoldBuysSilver()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Store");
		// The free 100-gold row pays once and then disables its button.
		string coin = Row(p, 1, "골드 100");
		long gold = User.GetAssetAmount(eAssetType.Gold);
		p.Do("tap " + coin + ".OnClick_Purchase");
		p.Host.Run(1);
		Assert.Equal(gold + 100, User.GetAssetAmount(eAssetType.Gold));
		Assert.False(((StoreItem)GameHost.Find(coin)).button.isEnabled);

		DataManager.Instance.UpdateAsset(eAssetType.Gold, 1000);
		gold = User.GetAssetAmount(eAssetType.Gold);
		long silver = User.GetAssetAmount(eAssetType.Silver);
		p.Do("tap " + Row(p, 2, "1,000") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		// 1,000 silver costs 10 gold.
		Assert.Equal(gold - 10, User.GetAssetAmount(eAssetType.Gold));
		Assert.Equal(silver + 1000, User.GetAssetAmount(eAssetType.Silver));
		Assert.Contains("구입했습니다", p.Get<Toast>().normalLabel.text);

		// Ten million silver costs more gold than is held, so the not-enough box opens and gold is
		// unchanged.
		p.Do("tap " + Row(p, 2, "10,000,000") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		Assert.Equal(eMessageBoxType.NotEnoughAssetConfirm, Box);
		Assert.Equal(gold - 10, User.GetAssetAmount(eAssetType.Gold));
	}

	[Fact]
	public void PaidItemsGiveTheirGoods()
	{
		using Play p = new Play();
		p.StartGame();
		DataManager.Instance.UpdateAsset(eAssetType.Gold, 10000);
		DataManager.Instance.UpdateAsset(eAssetType.Jewel, 2000);
		DataManager.Instance.UpdateAsset(eAssetType.HonorPoint, 300);
		int mails = User.GetMailList().Count;
		int maxTickets = (int)User.userSaveData.maxDungeonTicketCount;
		p.Do("tap MainMenu.OnClick_Store");
		p.Do("tap " + Row(p, 2, "스테이지 점프") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		// The stage jump moves the player past stage 100 and, in this test, leaves 0 gold.
		Assert.True(User.GetCurrentStageLevel() > 100);
		Assert.Equal(0, User.GetAssetAmount(eAssetType.Gold));

		// A dungeon ticket raises the maximum ticket count by one.
		p.Do("tap " + Row(p, 3, "던전 티켓") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		Assert.Equal(maxTickets + 1, (int)User.userSaveData.maxDungeonTicketCount);
		p.Do("tap " + Row(p, 3, "축복의 보석") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		// Blessing jewels bought with honor points arrive as one new mail, and the toast starts
		// with that mail's title.
		Assert.Equal(0, User.GetAssetAmount(eAssetType.HonorPoint));
		Assert.Equal(mails + 1, User.GetMailList().Count);
		Assert.Contains("메일로 발송했습니다", p.Get<Toast>().normalLabel.text);
		Assert.Contains(User.GetMailList(), m => m.title != "" && p.Get<Toast>().normalLabel.text.StartsWith(m.title));

		p.Do("tap " + Row(p, 4, "2배속") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		// The 2x speed item starts a timed speed boost.
		Assert.True(User.userSaveData.IsRemainSpeedTime());
		long jewel = User.GetAssetAmount(eAssetType.Jewel);
		p.Do("tap " + Row(p, 4, "룬 A~S") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		p.Host.Run(1);
		// The rune box costs jewels. Collecting what it holds sends one more mail, which brings
		// the count to two new mails.
		Assert.True(jewel > User.GetAssetAmount(eAssetType.Jewel));
		p.Do("tap RandomBoxOpen.OnClick_Get");
		Assert.Equal(mails + 2, User.GetMailList().Count);
	}

	[Fact]
	public void CashPurchaseGivesNothingEvenWhenTheStorePays()
	{
		// The store controller is static: a fresh process has none, so the new IAPManager registers itself.
		typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		using Play p = new Play();
		p.StartGame();
		long jewel = User.GetAssetAmount(eAssetType.Jewel);
		p.Do("tap MainMenu.OnClick_Store");
		string row = Row(p, 5, "보석");
		// The first attempt does not pay: no jewels arrive and the confirm button is enabled
		// again.
		p.Do("tap " + row + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		p.Host.Run(1);
		Assert.Equal(jewel, User.GetAssetAmount(eAssetType.Jewel));
		Assert.True(p.Get<PurchaseConfirm>().button[1].isEnabled);

		// With TestPays set the store reports a payment, yet no jewels are granted and no box
		// stays open. The finally clears the flag for later tests.
		StandardPurchasingModule.TestPays = true;
		try
		{
			p.Do("tap PurchaseConfirm.OnClick_Purchase");
			p.Host.Run(3);
		}
		finally { StandardPurchasingModule.TestPays = false; }
		Assert.Equal(jewel, User.GetAssetAmount(eAssetType.Jewel));
		Assert.False(SingletonMono_Destroyable<MessageBoxManager>.Instance.IsActiveMessageBox());
	}

	[Fact]
	public void ShortOfSilverOpensTheGoldShopThatSellsIt()
	{
		using Play p = new Play();
		p.StartGame();
		// Opens the silver shortage box directly, asking for 1,000,000.
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(null, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.Silver, 1000000L, true);
		p.Host.Run(0.1f);
		// Going to the store from that box opens a list that names silver.
		p.Do("tap NotEnoughAssetConfirm.GoToStore");
		p.Host.Run(0.5f);
		Assert.Contains("실버", p.Do("show StoreUI"));
	}
}
