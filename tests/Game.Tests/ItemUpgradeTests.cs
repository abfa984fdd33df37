// Item upgrade jobs: reinforce, promotion, synthesis, material convert.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using JsonFx.Json;
using Server1;
using UnityEngine;
using Xunit;
using static InventoryTests;

public class ItemUpgradeTests
{
	static ItemInfo Gear(eItemID id, eItemQuality q, int level)
	{
		ItemInfo item = Singleton<ItemData>.Instance.GetItem(id, q);
		// The level is set before Add, so the stored item carries it.
		item.reinforceLevel = level;
		return Add(item);
	}

	static ItemInfo Stack(eItemID id, eItemQuality q, int count)
	{
		InventoryManager.Instance.AddItem(Singleton<ItemData>.Instance.GetItem(id, q), count);
		// Looks the stack up in the list afterwards so the test holds the stored entry of this id
		// and quality.
		return Items.Last(i => i.itemID == id && i.itemQuality == q);
	}

	/// <summary>
	/// Counts through a template item of this id and quality; the convert tests rely on C and B
	/// stacks being counted apart.
	/// </summary>
	static int Count(eItemID id, eItemQuality q) => InventoryManager.Instance.GetItemCount(Singleton<ItemData>.Instance.GetItem(id, q));

	/// <summary>The events the server hands to another player, as the game's EventManager asks for them.</summary>
	static EventInfoClass[] ServerEvents(Play p)
	{
		using HttpClient http = new HttpClient();
		// Mode and Data are both zipped strings, and Data is a RequestUserIDClass serialized to
		// JSON.
		FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string>
			{ ["Mode"] = "GetEventList".ToZip(), ["Data"] = new RequestUserIDClass { userID = "someone else" }.ToJson().ToZip() });
		// Each .Result blocks until the reply arrives, and the body is unzipped before JsonFx
		// reads it as EventDataClass.
		string reply = http.PostAsync(p.Server.Url, form).Result.Content.ReadAsStringAsync().Result;
		return JsonReader.Deserialize<EventDataClass>(reply.ToUnZip()).eventInfoList;
	}

	[Fact]
	public void ReinforceTakesMaterialsAndJewelsAndRaisesTheLevel()
	{
		using Play p = Inventory(new Play());
		ItemInfo sword = Gear(eItemID.Sword, eItemQuality.B, 3);
		Stack(eItemID.Essence, eItemQuality.B, 20);
		Stack(eItemID.Metal, eItemQuality.B, 20);
		ItemInfo jewels = Stack(eItemID.BlessingJewel, eItemQuality.C, 5);
		// Costs and rate are read at level 3, before reinforcing.
		int essence = sword.GetNeedEssenceCountForReinforce(), metal = sword.GetNeedMaterialCountForReinforce();
		int rate = sword.GetSuccessPercentForReinforce();

		Tap(p, sword.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Reinforce");
		// Two taps raise the shown rate by 6 points and use two of the five blessing jewels, which
		// leaves 3.
		p.Do("tap ItemReinforce.OnClick_PlusSuccessRate");
		p.Do("tap ItemReinforce.OnClick_PlusSuccessRate");
		Assert.Equal("강화 성공 확률: " + (rate + 6) + "%", p.Get<ItemReinforce>().successRate.text);
		// Seed 1 makes this attempt succeed, so the level goes from 3 to 4.
		UnityEngine.Random.InitState(1);
		p.Do("tap ItemReinforce.OnClick_Reinforce");
		p.Host.Run(3);
		Assert.Equal("아이템 강화가 성공했습니다.", p.Get<ReinforceProgress>().result.text);
		Assert.Equal(4, (int)sword.reinforceLevel);
		Assert.Equal(20 - essence, Count(eItemID.Essence, eItemQuality.B));
		Assert.Equal(20 - metal, Count(eItemID.Metal, eItemQuality.B));
		Assert.Equal(3, (int)jewels.count);
		Assert.Equal("3", jewels.itemSlot.count.text);
		// The event reaches the server over time; polling allows a limit of 2 before exactly one
		// event must be there.
		p.RunUntil(() => ServerEvents(p).Any(), 2);
		EventInfoClass e = ServerEvents(p).Single();
		Assert.Equal((eEventType.Reinforce, eEventResult.ReinforceSuccess, 4, eItemID.Sword), (e.eventType, e.eventResult, e.eventValue, e.itemID));
	}

	[Fact]
	public void FailedReinforceKeepsTheLevelAndTheCapIsRefused()
	{
		using Play p = Inventory(new Play());
		ItemInfo sword = Gear(eItemID.Sword, eItemQuality.A, 4);
		Stack(eItemID.Essence, eItemQuality.A, 30);
		Stack(eItemID.Metal, eItemQuality.A, 30);
		Tap(p, sword.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Reinforce");
		// With the same seed, an A sword at 4 fails this attempt and keeps its level.
		UnityEngine.Random.InitState(1);
		p.Do("tap ItemReinforce.OnClick_Reinforce");
		p.Host.Run(3);
		Assert.Equal("아이템 강화가 실패했습니다.", p.Get<ReinforceProgress>().result.text);
		Assert.Equal(4, (int)sword.reinforceLevel);
		p.Do("tap MessageBoxManager.OnClick_Close");

		// A C item at level 5 is at its cap, so the reinforce tap only shows a toast and opens no
		// box.
		ItemInfo capped = Gear(eItemID.Bow, eItemQuality.C, 5);
		Tap(p, capped.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Reinforce");
		Assert.StartsWith("강화 레벨이 최대치입니다.", p.Get<Toast>().normalLabel.text);
		Assert.False(MessageBoxManager.Instance.IsActiveMessageBox());
	}

	[Fact]
	public void PromotionRaisesTheQualityAndResetsTheLevel()
	{
		using Play p = Inventory(new Play());
		ItemInfo sword = Gear(eItemID.Sword, eItemQuality.C, 5);
		// Promotion from C at +5 uses four of these five stones, raises the quality to B and
		// resets the level to 0.
		Stack(eItemID.PromotionStone, eItemQuality.C, 5);
		Tap(p, sword.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Promote");
		Assert.True(p.Get<ItemPromotion>().processButton.isEnabled);
		p.Do("tap ItemPromotion.OnClick_Process");
		p.Host.Run(3);
		Assert.Equal(eItemQuality.B, sword.itemQuality);
		Assert.Equal(0, (int)sword.reinforceLevel);
		Assert.Equal(1, Count(eItemID.PromotionStone, eItemQuality.C));
	}

	[Fact]
	public void PromotionNeedsTheCapAndStopsAtS()
	{
		using Play p = Inventory(new Play());
		// Level 4 is one short of the +5 that promotion needs; an S item cannot be promoted at
		// all.
		ItemInfo low = Gear(eItemID.Sword, eItemQuality.C, 4);
		Tap(p, low.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Promote");
		Assert.Equal("승급하기 위한 강화 레벨이 부족합니다.(강화 레벨 +5 필요)", p.Get<Toast>().normalLabel.text);
		p.Do("tap DetailItemInfo.OnClick_Close");
		ItemInfo top = Gear(eItemID.Bow, eItemQuality.S, 4);
		Tap(p, top.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Promote");
		Assert.Equal("더 이상 승급할 수 없습니다.", p.Get<Toast>().normalLabel.text);
		Assert.False(MessageBoxManager.Instance.IsActiveMessageBox());
	}

	[Fact]
	public void SynthesisWithASecondItemGivesTheNextQuality()
	{
		using Play p = Inventory(new Play());
		ItemInfo sword = Gear(eItemID.Sword, eItemQuality.C, 5);
		ItemInfo bow = Gear(eItemID.Bow, eItemQuality.C, 5);
		// Two C items at +5 and one of the two synthesis materials make the first item B at level
		// 0 and remove the second item.
		Stack(eItemID.SynthesisMaterial, eItemQuality.C, 2);
		Tap(p, sword.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Synthesis");
		// The button stays disabled until a second item is picked.
		Assert.False(p.Get<ItemSynthesis>().synthesisButton.isEnabled);
		p.Do("tap ItemSynthesis.OnClick_SelectMaterialItem");
		p.Host.Run(0.2f);
		// The select grid must hold exactly one candidate, the bow, and its slot is tapped.
		Tap(p, p.Get<SynthesisItemSelect>().grid.GetComponentsInChildren<Item>().Single(), "OnClick_Item");
		Assert.True(p.Get<ItemSynthesis>().synthesisButton.isEnabled);
		p.Do("tap ItemSynthesis.OnClick_Process");
		p.Host.Run(3);
		Assert.Equal(eItemQuality.B, sword.itemQuality);
		Assert.Equal(0, (int)sword.reinforceLevel);
		Assert.DoesNotContain(bow, Items);
		Assert.Equal(1, Count(eItemID.SynthesisMaterial, eItemQuality.C));
	}

	[Fact]
	public void SynthesisWithNoCandidateSaysSo()
	{
		using Play p = Inventory(new Play());
		ItemInfo sword = Gear(eItemID.Sword, eItemQuality.C, 5);
		// The bow is only at +4, so no candidate qualifies.
		Gear(eItemID.Bow, eItemQuality.C, 4);
		Tap(p, sword.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Synthesis");
		p.Do("tap ItemSynthesis.OnClick_SelectMaterialItem");
		p.Host.Run(0.2f);
		Assert.EndsWith("아이템이 인벤토리에 없습니다.", p.Get<SynthesisItemSelect>().info.text);
	}

	[Fact]
	public void ConvertTurnsTenMaterialsIntoOneOfTheNextQualityForGold()
	{
		using Play p = Inventory(new Play());
		DataManager.Instance.UpdateAsset(eAssetType.Gold, 100);
		long gold = DataManager.Instance.GetAssetAmount(eAssetType.Gold);
		// 12 C essence: one convert takes 10, which leaves 2 C, gives 1 B and costs 20 gold.
		Stack(eItemID.Essence, eItemQuality.C, 12);
		p.Do("tap InventoryUI.OnClick_ItemConvert");
		p.Host.Run(0.2f);
		ConvertItem essenceRow = p.Get<ItemConvert>().GetComponentsInChildren<ConvertItem>().First();
		Tap(p, essenceRow, "OnClick_Convert");
		Assert.Equal(2, Count(eItemID.Essence, eItemQuality.C));
		Assert.Equal(1, Count(eItemID.Essence, eItemQuality.B));
		Assert.Equal(gold - 20, DataManager.Instance.GetAssetAmount(eAssetType.Gold));
	}

	[Fact]
	public void ConvertNeedsTenMaterialsAndTheGold()
	{
		using Play p = Inventory(new Play());
		// UpdateAsset adds the difference, so gold ends at exactly 10.
		DataManager.Instance.UpdateAsset(eAssetType.Gold, 10 - DataManager.Instance.GetAssetAmount(eAssetType.Gold));
		Stack(eItemID.Metal, eItemQuality.C, 9);
		p.Do("tap InventoryUI.OnClick_ItemConvert");
		p.Host.Run(0.2f);
		ConvertItem[] rows = p.Get<ItemConvert>().GetComponentsInChildren<ConvertItem>();
		// Row 1 is used for metal; 9 is one short of 10, so only a toast appears.
		Tap(p, rows[1], "OnClick_Convert");
		Assert.Equal("재료가 부족합니다.", p.Get<Toast>().centerLabel.text);
		// With 10 metal the gold check fails instead, and neither metal nor gold is spent.
		Stack(eItemID.Metal, eItemQuality.C, 1);
		Tap(p, rows[1], "OnClick_Convert");
		Assert.Equal(eMessageBoxType.NotEnoughAssetConfirm, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		Assert.Equal(10, Count(eItemID.Metal, eItemQuality.C));
		Assert.Equal(10, DataManager.Instance.GetAssetAmount(eAssetType.Gold));
	}
}
