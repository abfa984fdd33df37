// Inventory jobs: equip and auto-equip, runes, lock and discard, sort, break down, expand.
using System;
using System.Linq;
using Server1;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	/// <summary>Taps a handler on this very component (the host picks it by its index among the active ones).</summary>
	public static string Tap(Play p, Component c, string method)
	{
		// Finds the component's index among the loaded objects of its exact type; Array.IndexOf
		// gives -1 when it is not among them, and the command would then carry #-1.
		int n = Array.IndexOf(UnityEngine.Object.FindObjectsOfType(c.GetType()), c);
		return p.Do(string.Format("tap {0}#{1}.{2}", c.GetType().Name, n, method));
	}

	/// <summary>
	/// Returns the same session so a test can write using Play p = Inventory(new Play()).
	/// </summary>
	public static Play Inventory(Play p)
	{
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Inventory");
		return p;
	}

	public static ItemInfo Add(ItemInfo item)
	{
		InventoryManager.Instance.AddItem(item);
		// Returns the last entry of the item list after AddItem rather than the argument, so later
		// taps and list checks use whatever object the list holds.
		return DataManager.Instance.userData.userInventoryData.GetItemList().Last();
	}

	/// <summary>
	/// Reads the toast's normal label, where the equip, rune and break-down messages are checked.
	/// </summary>
	static string ToastText(Play p) => p.Get<Toast>().normalLabel.text;

	[Fact]
	public void EquipsUnequipsAndAutoEquipsGear()
	{
		using Play p = Inventory(new Play());
		p.Do("tap InventoryUI.OnClick_OpenCharacterInventory");
		p.Host.Run(0.2f);
		p.Do("tap CharacterInventoryItem.OnClick_Item");
		UserCharacterInfo hero = CharacterInventoryUI.Instance.characterInfoItem.GetHero();
		// Picks the first of the four weapon kinds the selected hero can equip, so the test works
		// whichever hero comes first.
		eItemID id = new[] { eItemID.Sword, eItemID.Bow, eItemID.Staff, eItemID.AssassinSword }
			.First(i => hero.CanEquipmentItem(Singleton<ItemData>.Instance.GetItem(i)));
		ItemInfo weak = Add(Singleton<ItemData>.Instance.GetItem(id, eItemQuality.C));
		ItemInfo strong = Add(Singleton<ItemData>.Instance.GetItem(id, eItemQuality.A));
		// count includes both new weapons; equipping one removes it from the bag (count - 1), and
		// unequipping returns it (count).
		int count = Items.Count;

		Tap(p, weak.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Button2");
		Assert.Equal("아이템을 장착 했습니다.", ToastText(p));
		Assert.Equal(eItemQuality.C, hero.GetItem(eEquipSlotType.Weapon).itemQuality);
		Assert.Equal(count - 1, Items.Count);
		// Equipping the A weapon over the C one swaps them, and the C weapon comes back as the
		// only item of that id in the bag.
		Tap(p, strong.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Button2");
		ItemInfo equipped = hero.GetItem(eEquipSlotType.Weapon);
		Assert.Equal(eItemQuality.A, equipped.itemQuality);
		Assert.Equal(eItemQuality.C, Items.Single(i => i.itemID == id).itemQuality);

		// Reopens the hero's panel before tapping the equipped weapon's slot.
		p.Do("tap CharacterInventoryItem.OnClick_Item");
		Tap(p, equipped.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Button2");
		Assert.Equal("아이템을 장착 해제 했습니다.", ToastText(p));
		Assert.Null(hero.GetItem(eEquipSlotType.Weapon));
		Assert.Equal(count, Items.Count);

		// Auto-equip is expected to choose the A weapon over the C one still in the bag.
		p.Do("tap CharacterInventoryUI.OnClick_AutoEquip");
		p.Host.Run(0.2f);
		p.Do("tap AutoEquipItem.OnClick_Equip");
		Assert.Equal("아이템을 장착 했습니다.", ToastText(p));
		Assert.Equal(eItemQuality.A, hero.GetItem(eEquipSlotType.Weapon).itemQuality);
		Assert.Equal(eItemQuality.C, Items.Single(i => i.itemID == id).itemQuality);
	}

	/// <summary>
	/// A live list from the user data, so each read sees the current items.
	/// </summary>
	public static System.Collections.Generic.List<ItemInfo> Items => DataManager.Instance.userData.userInventoryData.GetItemList();

	[Fact]
	public void EquipsAndUnequipsRunesAndShowsTheirStats()
	{
		using Play p = Inventory(new Play());
		ItemInfo rune = Add(Singleton<ItemData>.Instance.GetItem(eItemID.RareRune1));
		Assert.Equal(eItemType.Rune, rune.itemType);
		// free is taken before equipping so the rune slot change can be measured in both
		// directions.
		int free = RuneInventoryManager.Instance.GetEmptySlotCount();
		Tap(p, rune.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Button2");
		Assert.Equal("룬을 장착 했습니다.", ToastText(p));
		Assert.DoesNotContain(rune, Items);
		Assert.Equal(free - 1, RuneInventoryManager.Instance.GetEmptySlotCount());
		// Single also shows that the rune inventory was empty before this rune.
		ItemInfo placed = DataManager.Instance.userData.userRuneInventoryData.GetItemList().Single();
		Assert.True(placed.IsEquipped());

		p.Do("tap InventoryUI.OnClick_HelpRune");
		p.Host.Run(0.2f);
		// With this one rare rune placed, the rune stat help is expected to show a realValue of
		// 150.
		Assert.Contains("realValue: 150", p.Do("show RuneStatInfo"));

		Tap(p, placed.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Button2");
		Assert.Equal("룬을 장착 해제 했습니다.", ToastText(p));
		Assert.Equal(free, RuneInventoryManager.Instance.GetEmptySlotCount());
		Assert.Contains(Items, i => i.itemID == eItemID.RareRune1);
	}

	[Fact]
	public void RuneEquipNeedsAFreeRuneSlot()
	{
		using Play p = Inventory(new Play());
		// Adds RareRune2 straight into the rune inventory once per empty slot, so no slot is free
		// when RareRune1 is equipped.
		for (int i = RuneInventoryManager.Instance.GetEmptySlotCount(); i > 0; i--)
			RuneInventoryManager.Instance.AddItem(Singleton<ItemData>.Instance.GetItem(eItemID.RareRune2));
		ItemInfo rune = Add(Singleton<ItemData>.Instance.GetItem(eItemID.RareRune1));
		Tap(p, rune.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_Button2");
		Assert.Equal("비어있는 룬 슬롯이 없습니다.", ToastText(p));
		Assert.Contains(rune, Items);
	}

	[Fact]
	public void LockedItemIsLeftOutOfBreakDownAndDiscardAsksFirst()
	{
		using Play p = Inventory(new Play());
		ItemInfo kept = Add(Singleton<ItemData>.Instance.GetItem(eItemID.Sword, eItemQuality.C));
		ItemInfo broken = Add(Singleton<ItemData>.Instance.GetItem(eItemID.Bow, eItemQuality.C));
		// Locks the sword so the break-down that follows leaves it out.
		Tap(p, kept.itemSlot, "OnClick_Item");
		p.Do("tap DetailItemInfo.OnClick_ItemLock");
		Assert.True(kept.itemLock);
		p.Do("tap DetailItemInfo.OnClick_Close");
		// Essence count before the break-down; the stack must then hold this plus the bow's sale
		// amount.
		int essence = InventoryManager.Instance.GetItemCount(eItemID.Essence);

		p.Do("tap InventoryUI.OnClick_Sell");
		p.Host.Run(0.2f);
		Assert.True(p.Get<ItemSell>().sellButton.isEnabled);
		p.Do("tap ItemSell.OnClick_Sell");
		Assert.Equal("아이템을 분해 했습니다.", ToastText(p));
		Assert.Contains(kept, Items);
		Assert.DoesNotContain(broken, Items);
		// Single requires exactly one essence stack, and for these two C items it has quality C.
		ItemInfo got = Items.Single(i => i.itemID == eItemID.Essence);
		Assert.Equal(eItemQuality.C, got.itemQuality);
		Assert.Equal(essence + broken.GetAssetAmountForSell(), (int)got.count);

		ItemInfo scroll = Add(Singleton<ItemData>.Instance.GetItem(eItemID.NicknameChangeScroll));
		Tap(p, scroll.itemSlot, "OnClick_Item");
		// Button2 discards the scroll only after SimpleConfirm is confirmed; until then it stays
		// in the bag.
		p.Do("tap DetailItemInfo.OnClick_Button2");
		Assert.Equal(eMessageBoxType.SimpleConfirm, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		Assert.Contains(scroll, Items);
		p.Do("tap MessageBoxManager.OnClick_Confirm");
		Assert.DoesNotContain(scroll, Items);
	}

	[Fact]
	public void BreakDownListIsEmptyWithNoGradeChosen()
	{
		using Play p = Inventory(new Play());
		Add(Singleton<ItemData>.Instance.GetItem(eItemID.Sword, eItemQuality.C));
		p.Do("tap InventoryUI.OnClick_Sell");
		p.Do("tap ItemSell.OnClick_SetupFilter");
		p.Host.Run(0.2f);
		// After toggling optionToggle3 and saving, the sell list is empty and the sell button
		// disabled, even with a C sword in the bag.
		p.Do("tap ItemSellFilter.OnClick_Toggle optionToggle3");
		p.Do("tap ItemSellFilter.OnClick_Save");
		p.Host.Run(0.2f);
		Assert.False(p.Get<ItemSell>().sellButton.isEnabled);
		Assert.Empty(InventoryManager.Instance.GetSellItemList());
	}

	[Fact]
	public void SingleBreakDownGivesEssenceOfTheItemsQuality()
	{
		using Play p = Inventory(new Play());
		ItemInfo item = Add(Singleton<ItemData>.Instance.GetItem(eItemID.Staff, eItemQuality.B));
		Tap(p, item.itemSlot, "OnClick_Item");
		// Button1 opens the single break-down, which gives essence of the item's own quality, B.
		p.Do("tap DetailItemInfo.OnClick_Button1");
		p.Do("tap SingleItemSell.OnClick_Extract");
		Assert.Equal("아이템을 분해 했습니다.", ToastText(p));
		Assert.DoesNotContain(item, Items);
		// The B essence count equals GetAssetAmountForSell, so there was no B essence before.
		Assert.Equal(item.GetAssetAmountForSell(), (int)Items.Single(i => i.itemID == eItemID.Essence && i.itemQuality == eItemQuality.B).count);
	}

	[Fact]
	public void SortsByTheSavedOption()
	{
		using Play p = Inventory(new Play());
		// Added in a mixed order so the saved sort has to reorder them.
		foreach (eItemQuality q in new[] { eItemQuality.B, eItemQuality.S, eItemQuality.C, eItemQuality.A })
			Add(Singleton<ItemData>.Instance.GetItem(eItemID.Sword, q));
		p.Do("tap InventoryUI.OnClick_Sort");
		p.Host.Run(0.2f);
		p.Do("tap ItemSortOption.OnClick_Toggle 1");
		p.Do("tap ItemSortOption.OnClick_Toggle 3");
		p.Do("tap ItemSortOption.OnClick_Save");
		// The option is stored as six flags, each followed by a comma; toggles 1 and 3 set the
		// second and fourth flags, and the swords then read C, B, A, S.
		Assert.Equal("0,1,0,1,0,0,", PlayerPrefs.GetString("ItemSortOption"));
		var swords = Items.Where(i => i.itemID == eItemID.Sword).Select(i => i.itemQuality).ToArray();
		Assert.Equal(new[] { eItemQuality.C, eItemQuality.B, eItemQuality.A, eItemQuality.S }, swords);
	}

	[Fact]
	public void ExpandsInventoryAndRuneSlotsWithJewels()
	{
		using Play p = Inventory(new Play());
		DataManager.Instance.UpdateAsset(eAssetType.Jewel, 1000);
		long jewels = DataManager.Instance.GetAssetAmount(eAssetType.Jewel);
		int slots = InventoryManager.Instance.GetEmptySlotCount();
		p.Do("tap InventoryUI.OnClick_InventoryRowExpand");
		p.Do("tap NeedAssetQuestion.OnClick_Purchase");
		// One row expansion adds 7 slots for 100 jewels, making 5 rows in total.
		Assert.Equal(slots + 7, InventoryManager.Instance.GetEmptySlotCount());
		Assert.Equal(jewels - 100, DataManager.Instance.GetAssetAmount(eAssetType.Jewel));
		Assert.Equal(5, InventoryManager.Instance.GetTotalRowCount());

		int runes = RuneInventoryManager.Instance.GetEmptySlotCount();
		p.Do("tap InventoryUI.OnClick_RuneInventoryColExpand");
		p.Do("tap NeedAssetQuestion.OnClick_Purchase");
		Assert.Equal(runes + 1, RuneInventoryManager.Instance.GetEmptySlotCount());
		// The rune column costs 300 more, 400 in all since jewels was read, and the next column's
		// price shows as 500.
		Assert.Equal(jewels - 400, DataManager.Instance.GetAssetAmount(eAssetType.Jewel));
		Assert.Equal("500", p.Get<InventoryUI>().amountForAddRuneSlot.text);
	}
}
