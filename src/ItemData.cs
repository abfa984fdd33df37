/*
 * Builds the item template catalogue in Init, then answers lookups and random picks against it.
 * Every query scans the one itemList in order and filters on item type, slot, armor or weapon
 * type, quality and drop flags. The chosen entry is returned through ShallowCopy(false). Init must
 * run before any query, because the constructor leaves the list empty. GetRandomItem is the
 * top-level drop roll: it picks a quality from the user's drop rates, chooses between materials
 * and equipment, and passes the choice to the narrower pickers. StatAddInfo holds one stat bonus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The catalogue lives on one instance reached through Singleton&lt;ItemData&gt;, so every caller
/// sees the same list once Init has run.
/// </summary>
public class ItemData : Singleton<ItemData>
{
	/// <summary>
	/// Templates are kept in insertion order. First-match lookups depend on that order, and the
	/// random pickers weight each matching entry equally.
	/// </summary>
	private List<ItemInfo> itemList = new List<ItemInfo>();

	/// <summary>
	/// Leaves the catalogue empty; Init fills it.
	/// </summary>
	public ItemData()
	{ }

	/// <summary>
	/// Appends the full catalogue without clearing itemList. A second call registers every template
	/// again: first-match lookups are unchanged, but random picks then see each entry twice.
	/// </summary>
	public void Init()
	{
		// Each armor call adds four entries, one per quality cast from 0 to 3. Five slots times
		// four armor types give 80 armor entries.
		AddArmorItem(Server1.eItemID.ClothHat, eEquipmentType.Helmet, eArmorType.Fabric);
		AddArmorItem(Server1.eItemID.LeatherHat, eEquipmentType.Helmet, eArmorType.Leather);
		AddArmorItem(Server1.eItemID.ChainHat, eEquipmentType.Helmet, eArmorType.Chain);
		AddArmorItem(Server1.eItemID.PlateHat, eEquipmentType.Helmet, eArmorType.Plate);

		AddArmorItem(Server1.eItemID.ClothArmor, eEquipmentType.Armor, eArmorType.Fabric);
		AddArmorItem(Server1.eItemID.LeatherArmor, eEquipmentType.Armor, eArmorType.Leather);
		AddArmorItem(Server1.eItemID.ChainArmor, eEquipmentType.Armor, eArmorType.Chain);
		AddArmorItem(Server1.eItemID.PlateArmor, eEquipmentType.Armor, eArmorType.Plate);

		AddArmorItem(Server1.eItemID.ClothPants, eEquipmentType.Pants, eArmorType.Fabric);
		AddArmorItem(Server1.eItemID.LeatherPants, eEquipmentType.Pants, eArmorType.Leather);
		AddArmorItem(Server1.eItemID.ChainPants, eEquipmentType.Pants, eArmorType.Chain);
		AddArmorItem(Server1.eItemID.PlatePants, eEquipmentType.Pants, eArmorType.Plate);

		AddArmorItem(Server1.eItemID.ClothShoes, eEquipmentType.Boots, eArmorType.Fabric);
		AddArmorItem(Server1.eItemID.LeatherShoes, eEquipmentType.Boots, eArmorType.Leather);
		AddArmorItem(Server1.eItemID.ChainShoes, eEquipmentType.Boots, eArmorType.Chain);
		AddArmorItem(Server1.eItemID.PlateShoes, eEquipmentType.Boots, eArmorType.Plate);

		AddArmorItem(Server1.eItemID.ClothGlove, eEquipmentType.Glove, eArmorType.Fabric);
		AddArmorItem(Server1.eItemID.LeatherGlove, eEquipmentType.Glove, eArmorType.Leather);
		AddArmorItem(Server1.eItemID.ChainGlove, eEquipmentType.Glove, eArmorType.Chain);
		AddArmorItem(Server1.eItemID.PlateGlove, eEquipmentType.Glove, eArmorType.Plate);

		// AssassinSword shares eWeaponType.Sword, so a Sword-typed weapon roll can land on either
		// sword template.
		AddWeaponItem(Server1.eItemID.Bow, eWeaponType.Bow);
		AddWeaponItem(Server1.eItemID.Sword, eWeaponType.Sword);
		AddWeaponItem(Server1.eItemID.AssassinSword, eWeaponType.Sword);
		AddWeaponItem(Server1.eItemID.Staff, eWeaponType.Staff);

		// Each accessory gets three entries, for qualities cast from 1 to 3, so twelve accessories
		// give 36 entries.
		AddAccessoryItem(Server1.eItemID.NecklaceMage, eEquipmentType.Necklace);
		AddAccessoryItem(Server1.eItemID.NecklaceTanker, eEquipmentType.Necklace);
		AddAccessoryItem(Server1.eItemID.NecklaceDealer, eEquipmentType.Necklace);
		AddAccessoryItem(Server1.eItemID.NecklaceHunter, eEquipmentType.Necklace);

		AddAccessoryItem(Server1.eItemID.TrinketMage, eEquipmentType.Trinket);
		AddAccessoryItem(Server1.eItemID.TrinketTanker, eEquipmentType.Trinket);
		AddAccessoryItem(Server1.eItemID.TrinketDealer, eEquipmentType.Trinket);
		AddAccessoryItem(Server1.eItemID.TrinketHunter, eEquipmentType.Trinket);

		AddAccessoryItem(Server1.eItemID.RingMage, eEquipmentType.Ring);
		AddAccessoryItem(Server1.eItemID.RingTanker, eEquipmentType.Ring);
		AddAccessoryItem(Server1.eItemID.RingDealer, eEquipmentType.Ring);
		AddAccessoryItem(Server1.eItemID.RingHunter, eEquipmentType.Ring);

		// Each of the five basic materials gets one entry per quality cast from 0 to 3, 20 entries
		// in all.
		for (int i = 0; i < 4; i++)
		{
			Server1.eItemQuality eIQ = (Server1.eItemQuality)i;
			AddMaterialItem(Server1.eItemID.Essence, eIQ);
			AddMaterialItem(Server1.eItemID.Metal, eIQ);
			AddMaterialItem(Server1.eItemID.Fabric, eIQ);
			AddMaterialItem(Server1.eItemID.Panel, eIQ);
			AddMaterialItem(Server1.eItemID.Powder, eIQ);
		}

		// Each of these materials is registered at one quality only, so only a material roll at
		// that quality can draw it.
		AddMaterialItem(Server1.eItemID.StrangeEgg, Server1.eItemQuality.B);
		AddMaterialItem(Server1.eItemID.MagicFlower, Server1.eItemQuality.A);
		AddMaterialItem(Server1.eItemID.AncientStone, Server1.eItemQuality.S);

		AddMaterialItem(Server1.eItemID.DragonTeeth, Server1.eItemQuality.B);
		AddMaterialItem(Server1.eItemID.DragonWing, Server1.eItemQuality.A);
		AddMaterialItem(Server1.eItemID.DragonHeart, Server1.eItemQuality.S);

		AddMaterialItem(Server1.eItemID.EvilEssence, Server1.eItemQuality.B);
		AddMaterialItem(Server1.eItemID.BlackBlood, Server1.eItemQuality.A);
		AddMaterialItem(Server1.eItemID.SpritDead, Server1.eItemQuality.S);

		// Synthesis materials and promotion stones cover only the qualities cast from 0 to 2.
		for (int j = 0; j < 3; j++)
		{
			Server1.eItemQuality eIQ2 = (Server1.eItemQuality)j;
			AddMaterialItem(Server1.eItemID.SynthesisMaterial, eIQ2);
			AddMaterialItem(Server1.eItemID.PromotionStone, eIQ2);
		}

		// BlessingJewel gets canDrop false inside AddMaterialItem, so GetRandomMaterial never
		// returns it.
		AddMaterialItem(Server1.eItemID.BlessingJewel, Server1.eItemQuality.C);

		// AddConsumeItem registers all three consumables at quality C with canDrop false.
		AddConsumeItem(Server1.eItemID.AngleWing);
		AddConsumeItem(Server1.eItemID.OblivionBead);
		AddConsumeItem(Server1.eItemID.NicknameChangeScroll);

		// Runes are added last, after all equipment and materials, 468 entries in all.
		AddRuneItem();
	}

	/// <summary>
	/// Uses the same mapping as GetStat. The table is the identity 0..13, so the result is i % 14;
	/// for example, 20 gives stat 6.
	/// </summary>
	Server1.eStatType GetStatTest(int i)
	{
		int[] list = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };

		return (Server1.eStatType)list[i % list.Length];
	}

	/// <summary>
	/// Rolls a quality, then chooses material or equipment, then rolls a category. The chosen
	/// picker's result has its reinforce level set to 0 for equipment and runes.
	/// </summary>
	public ItemInfo GetRandomItem()
	{
		ItemInfo result = null;

		// UnityEngine.Random.Range with float bounds includes both ends, so the roll lies in [0,
		// 1].
		float random1 = UnityEngine.Random.Range(0, 1.0f);
		Server1.eItemQuality itemQuality = Server1.eItemQuality.C;

		// Thresholds are checked S, then A, then B, and the first one above the roll wins. With
		// rates S 0.05, A 0.2 and B 0.5, a roll of 0.3 fails S and A and yields B; any roll at or
		// above 0.5 stays C.
		if (random1 < Singleton<DataManager>.Instance.userData.GetItemDropQualityRate(Server1.eItemQuality.S))
		{
			itemQuality = Server1.eItemQuality.S;
		}
		else if (random1 < Singleton<DataManager>.Instance.userData.GetItemDropQualityRate(Server1.eItemQuality.A))
		{
			itemQuality = Server1.eItemQuality.A;
		}
		else if (random1 < Singleton<DataManager>.Instance.userData.GetItemDropQualityRate(Server1.eItemQuality.B))
		{
			itemQuality = Server1.eItemQuality.B;
		}

		float random2 = UnityEngine.Random.Range(0, 1.0f);
		// Always 0 here, so every dropped equipment or rune starts unreinforced.
		int reinforceLevel = 0;

		// A fresh roll is compared with the material rate, and equipment is chosen when the roll
		// exceeds the rate. A rate of 0.7 therefore gives materials about 70% of the time.
		if (Singleton<DataManager>.Instance.userData.GetMaterialDropRate() < UnityEngine.Random.Range(0, 1.0f)) // 장비
		{
			// Integer Range excludes its max, giving 0..99. Values 0..10 give a weapon (11
			// values), 11..20 an accessory, 21..30 a rune, and 31..99 armor (69 values).
			int randomEquipment = UnityEngine.Random.Range(0, 100);

			if (randomEquipment <= 10) // 무기
			{
				// Integer Range(1, 4) yields 1, 2 or 3, cast to eWeaponType.
				result = GetRandomWeapon((eWeaponType)UnityEngine.Random.Range(1, 4), itemQuality);
			}
			else if (randomEquipment <= 20) // 장신구
			{
				// Accessories are registered only for qualities cast from 1 to 3, so a C roll
				// falls back to a material of quality C.
				if (itemQuality != Server1.eItemQuality.C)
				{
					result = GetRandomAccessory(itemQuality);
				}
				else
				{
					result = GetRandomMaterial(itemQuality);
				}
			}
			else if (randomEquipment <= 30) // 장신구 - 룬
			{
				// Runes use the same fallback, since they are registered only at B, A and S.
				if (itemQuality != Server1.eItemQuality.C)
				{
					result = GetRandomRune(itemQuality);
				}
				else
				{
					result = GetRandomMaterial(itemQuality);
				}
			}
			else // 방어구
			{
				// Range(1, 5) yields 1..4, cast to eArmorType; GetRandomArmor then rolls the slot
				// itself.
				result = GetRandomArmor((eArmorType)UnityEngine.Random.Range(1, 5), itemQuality);
			}
		}
		else // 재료
		{
			result = GetRandomMaterial(itemQuality);
		}

		// Materials keep whatever reinforce level their template carries; only equipment and runes
		// are overwritten.
		if (result.itemType == eItemType.Equipment || result.itemType == eItemType.Rune)
		{
			result.reinforceLevel = reinforceLevel;
		}

		return result;
	}

	/// <summary>
	/// Adds one non-stackable, equippable entry per quality cast from 0 to 3. itemType is not set
	/// here, so the equipment pickers, which require eItemType.Equipment, match these entries only
	/// if ItemInfo or SetData yields that value.
	/// </summary>
	void AddArmorItem(Server1.eItemID itemID, eEquipmentType equipmentType, eArmorType armorType)
	{
		for (int i = 0; i < 4; i++)
		{
			ItemInfo ii = new ItemInfo();
			ii.itemID = itemID;
			ii.canStack = false;
			ii.equipmentType = equipmentType;
			ii.armorType = armorType;
			ii.equipmentable = true;
			ii.itemQuality = (Server1.eItemQuality)i;
			// SetData is called only after every field, quality included, has been assigned.
			ii.SetData();

			itemList.Add(ii);
		}
	}

	/// <summary>
	/// Follows the AddArmorItem pattern with the slot fixed to Weapon and armorType None, so
	/// armor-type lookups never match a weapon.
	/// </summary>
	void AddWeaponItem(Server1.eItemID itemID, eWeaponType weaponType)
	{
		for (int i = 0; i < 4; i++)
		{
			ItemInfo ii = new ItemInfo();
			ii.itemID = itemID;
			ii.canStack = false;
			ii.equipmentType = eEquipmentType.Weapon;
			ii.weaponType = weaponType;
			ii.armorType = eArmorType.None;
			ii.equipmentable = true;
			ii.itemQuality = (Server1.eItemQuality)i;
			ii.SetData();

			itemList.Add(ii);
		}
	}

	/// <summary>
	/// The loop starts at 1, so no accessory has the quality cast from 0.
	/// </summary>
	void AddAccessoryItem(Server1.eItemID itemID, eEquipmentType equipmentType)
	{
		for (int i = 1; i < 4; i++)
		{
			ItemInfo ii = new ItemInfo();
			ii.itemID = itemID;
			ii.canStack = false;
			ii.equipmentType = equipmentType;
			ii.armorType = eArmorType.None;
			ii.equipmentable = true;
			ii.itemQuality = (Server1.eItemQuality)i;
			ii.SetData();

			itemList.Add(ii);
		}
	}

	/// <summary>
	/// Builds one stackable material entry at the given quality. The item ID decides the tooltip,
	/// the stack cap, and whether the entry is convertible or droppable.
	/// </summary>
	void AddMaterialItem(Server1.eItemID itemID, Server1.eItemQuality itemQuality)
	{
		ItemInfo ii = new ItemInfo();
		ii.itemID = itemID;
		ii.canStack = true;
		ii.itemType = eItemType.Material;
		// Default cap is 999; BlessingJewel lowers it to 20 below.
		ii.SetMaxStackCount(999);

		if (itemID == Server1.eItemID.BlessingJewel)
		{
			ii.canDrop = false;
			ii.SetMaxStackCount(20);
			// The 3 is substituted into the localized text as the displayed percentage.
			ii.tooltip = string.Format(Locale.Text("장비 강화 시 강화 성공 확률을 {0}% 증가 시킬 수 있습니다."), 3);
			ii.shortTooltip = string.Format(Locale.Text("장비 강화 성공 확률을\r\n{0}% 증가 시킬 수 있습니다."), 3);
		}
		else if (itemID == Server1.eItemID.Essence)
		{
			ii.tooltip = Locale.Text("영웅 승급 및 장비 강화 재료 입니다.");
			ii.shortTooltip = Locale.Text("영웅 승급 및 장비 강화 재료 입니다.");
			// The five basic materials and the synthesis and promotion materials set canConvert;
			// the dungeon materials leave it at its default.
			ii.canConvert = true;
		}
		else if (itemID == Server1.eItemID.Metal)
		{
			ii.tooltip = Locale.Text("무기 강화 재료 입니다.");
			ii.shortTooltip = Locale.Text("무기 강화 재료 입니다.");
			ii.canConvert = true;
		}
		else if (itemID == Server1.eItemID.Fabric)
		{
			ii.tooltip = Locale.Text("천, 가죽 방어구 강화 재료 입니다.");
			ii.shortTooltip = Locale.Text("천, 가죽 방어구 강화 재료 입니다.");
			ii.canConvert = true;
		}
		else if (itemID == Server1.eItemID.Panel)
		{
			ii.tooltip = Locale.Text("사슬, 판금 방어구 강화 재료 입니다.");
			ii.shortTooltip = Locale.Text("사슬, 판금 방어구 강화 재료 입니다.");
			ii.canConvert = true;
		}
		else if (itemID == Server1.eItemID.Powder)
		{
			ii.tooltip = Locale.Text("목걸이, 반지, 장신구 강화 재료입니다.");
			ii.shortTooltip = Locale.Text("목걸이, 반지, 장신구 강화 재료입니다.");
			ii.canConvert = true;
		}
		else if (itemID == Server1.eItemID.SynthesisMaterial)
		{
			ii.tooltip = Locale.Text("장비 합성 재료입니다.");
			ii.shortTooltip = Locale.Text("장비 합성 재료입니다.");
			ii.canConvert = true;
		}
		else if (itemID == Server1.eItemID.PromotionStone)
		{
			ii.tooltip = Locale.Text("장비 승급 재료입니다.");
			ii.shortTooltip = Locale.Text("장비 승급 재료입니다.");
			ii.canConvert = true;
		}
		else if (itemID == Server1.eItemID.StrangeEgg || itemID == Server1.eItemID.MagicFlower ||
				 itemID == Server1.eItemID.DragonTeeth || itemID == Server1.eItemID.DragonWing ||
				 itemID == Server1.eItemID.EvilEssence || itemID == Server1.eItemID.BlackBlood)
		{
			// The six lower-tier dungeon materials share this tooltip; their top-tier counterparts
			// share the one below.
			ii.tooltip = Locale.Text("유물 구입 및 강화 재료입니다.\r\n* 던전에서 획득 가능");
			ii.shortTooltip = Locale.Text("유물 구입 및 강화 재료입니다.\r\n* 던전에서 획득 가능");
		}
		else if (itemID == Server1.eItemID.AncientStone || itemID == Server1.eItemID.DragonHeart || itemID == Server1.eItemID.SpritDead)
		{
			ii.tooltip = Locale.Text("영웅 승급 재료입니다.\r\n* 던전에서 획득 가능");
			ii.shortTooltip = Locale.Text("영웅 승급 재료입니다.\r\n* 던전에서 획득 가능");
		}
		// Quality is assigned after the tooltip branches and just before SetData, so every quality
		// variant of an ID goes through the same branch.
		ii.itemQuality = itemQuality;
		ii.SetData();

		itemList.Add(ii);
	}

	/// <summary>
	/// Consumables stack to 50, are fixed at quality C, and cannot drop.
	/// </summary>
	void AddConsumeItem(Server1.eItemID itemID)
	{
		ItemInfo ii = new ItemInfo();
		ii.itemID = itemID;
		ii.canStack = true;
		ii.itemType = eItemType.Consumeable;
		ii.SetMaxStackCount(50);
		ii.canDrop = false;
		ii.itemQuality = Server1.eItemQuality.C;
		ii.SetData();

		itemList.Add(ii);
	}

	/// <summary>
	/// Rolls a slot from 1..9 and a weapon type from 1..3, then picks uniformly among entries at
	/// exactly this quality. Returns null when nothing matches, for example when the rolled slot
	/// has no entry at that quality.
	/// </summary>
	public ItemInfo GetRandomEquipment(Server1.eItemQuality itemQuality)
	{
		List<ItemInfo> listItem = new List<ItemInfo>();

		eItemType _itemType = eItemType.Equipment;
		eEquipmentType _equipmentType = (eEquipmentType)UnityEngine.Random.Range(1, 10);
		eWeaponType _weaponType = (eWeaponType)UnityEngine.Random.Range(1, 4);

		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].equipmentType != _equipmentType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable == false)
			{
				continue;
			}
			// The rolled weapon type is checked only for the Weapon slot and ignored for every
			// other slot.
			if (_equipmentType == eEquipmentType.Weapon)
			{
				if (itemList[i].weaponType != _weaponType)
				{
					continue;
				}
			}
			listItem.Add(itemList[i].ShallowCopy(false));
		}
		if (listItem.Count > 0)
		{
			return listItem[UnityEngine.Random.Range(0, listItem.Count)];
		}
		return null;
	}

	/// <summary>
	/// The slot range comes from the category: Armor gives 2..6, Accessory 7..9, and anything else
	/// Weapon. The base quality may be upgraded before matching.
	/// </summary>
	public ItemInfo GetRandomEquipment(eEquipmentCategoryType equipmentCategoryType, Server1.eItemQuality itemBaseQuality)
	{
		List<ItemInfo> listItem = new List<ItemInfo>();

		eEquipmentType _equipmentType = eEquipmentType.Weapon;
		if (equipmentCategoryType == eEquipmentCategoryType.Armor)
		{
			_equipmentType = (eEquipmentType)UnityEngine.Random.Range(2, 7);
		}
		else if (equipmentCategoryType == eEquipmentCategoryType.Accessory)
		{
			_equipmentType = (eEquipmentType)UnityEngine.Random.Range(7, 10);
		}
		eItemType _itemType = eItemType.Equipment;
		eWeaponType _weaponType = (eWeaponType)UnityEngine.Random.Range(1, 4);

		// Stays B if the base quality matches none of the cases.
		Server1.eItemQuality finalQuality = Server1.eItemQuality.B;
		switch (itemBaseQuality)
		{
			case Server1.eItemQuality.C:
				// Range(0, 1000) gives 0..999. Exactly 1 yields S (1 in 1000), 0 and 2..20 yield A
				// (20), 21..300 yield B (280), and 301..999 stay C (699).
				int randomQuality = UnityEngine.Random.Range(0, 1000);
				if (randomQuality == 1)
				{
					finalQuality = Server1.eItemQuality.S;
				}
				else if (randomQuality <= 20)
				{
					finalQuality = Server1.eItemQuality.A;
				}
				else if (randomQuality <= 300)
				{
					finalQuality = Server1.eItemQuality.B;
				}
				else
				{
					finalQuality = Server1.eItemQuality.C;
				}
				break;
			case Server1.eItemQuality.B:
				// Out of 0..9, a 0 upgrades to S (10%), 1..3 upgrade to A (30%), and 4..9 stay B
				// (60%).
				int randomQuality2 = UnityEngine.Random.Range(0, 10);
				if (randomQuality2 == 0)
				{
					finalQuality = Server1.eItemQuality.S;
				}
				else if (randomQuality2 <= 3)
				{
					finalQuality = Server1.eItemQuality.A;
				}
				else
				{
					finalQuality = Server1.eItemQuality.B;
				}
				break;
			case Server1.eItemQuality.A:
				// Values 0..2 upgrade to S (30%), and 3..9 stay A (70%).
				int randomQuality3 = UnityEngine.Random.Range(0, 10);
				if (randomQuality3 < 3)
				{
					finalQuality = Server1.eItemQuality.S;
				}
				else
				{
					finalQuality = Server1.eItemQuality.A;
				}
				break;
			case Server1.eItemQuality.S:
				finalQuality = Server1.eItemQuality.S;
				break;
		}

		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].equipmentType != _equipmentType)
			{
				continue;
			}
			if (itemList[i].itemQuality != finalQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable == false)
			{
				continue;
			}
			// The weapon-type test here keys off the category rather than the rolled slot. Both
			// agree, because the slot is Weapon only when the category is neither Armor nor
			// Accessory.
			if (equipmentCategoryType == eEquipmentCategoryType.Weapon)
			{
				if (itemList[i].weaponType != _weaponType)
				{
					continue;
				}
			}
			listItem.Add(itemList[i].ShallowCopy(false));
		}
		if (listItem.Count > 0)
		{
			return listItem[UnityEngine.Random.Range(0, listItem.Count)];
		}
		return null;
	}

	/// <summary>
	/// Rolls one slot from 2..6 and picks any armor type in that slot at the given quality; returns
	/// null if none match.
	/// </summary>
	public ItemInfo GetRandomArmor(Server1.eItemQuality itemQuality)
	{
		eItemType _itemType = eItemType.Equipment;
		eEquipmentType _equipmentType = (eEquipmentType)UnityEngine.Random.Range(2, 7);
		List<ItemInfo> listItem = new List<ItemInfo>();
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].equipmentType != _equipmentType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable == false)
			{
				continue;
			}
			listItem.Add(itemList[i].ShallowCopy(false));
		}
		if (listItem.Count > 0)
		{
			return listItem[UnityEngine.Random.Range(0, listItem.Count)];
		}
		return null;
	}

	/// <summary>
	/// Rolls the slot as above but also requires the given armor type. After one Init, each slot
	/// holds one entry per armor type and quality, so the slot roll alone decides the result.
	/// </summary>
	public ItemInfo GetRandomArmor(eArmorType _armorType, Server1.eItemQuality itemQuality)
	{
		eItemType _itemType = eItemType.Equipment;
		eEquipmentType _equipmentType = (eEquipmentType)UnityEngine.Random.Range(2, 7);
		eArmorType _eArmorType = _armorType;
		List<ItemInfo> listItem = new List<ItemInfo>();
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].equipmentType != _equipmentType)
			{
				continue;
			}
			if (itemList[i].armorType != _eArmorType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable == false)
			{
				continue;
			}
			listItem.Add(itemList[i].ShallowCopy(false));
		}
		if (listItem.Count > 0)
		{
			return listItem[UnityEngine.Random.Range(0, listItem.Count)];
		}
		return null;
	}

	/// <summary>
	/// Fully specified armor lookup. The random choice matters only when duplicates exist, such as
	/// after a repeated Init.
	/// </summary>
	public ItemInfo GetRandomArmor(eArmorType _armorType, eEquipmentType equipmentType, Server1.eItemQuality itemQuality)
	{
		eItemType _itemType = eItemType.Equipment;
		eArmorType _eArmorType = _armorType;
		List<ItemInfo> listItem = new List<ItemInfo>();
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].equipmentType != equipmentType)
			{
				continue;
			}
			if (itemList[i].armorType != _eArmorType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable == false)
			{
				continue;
			}
			listItem.Add(itemList[i].ShallowCopy(false));
		}
		if (listItem.Count > 0)
		{
			return listItem[UnityEngine.Random.Range(0, listItem.Count)];
		}
		return null;
	}

	/// <summary>
	/// Rolls a slot from 7..9 and picks among accessories in that slot at the given quality. A
	/// quality with no accessory entries returns null.
	/// </summary>
	public ItemInfo GetRandomAccessory(Server1.eItemQuality itemQuality)
	{
		eItemType _itemType = eItemType.Equipment;
		eEquipmentType _equipmentType = (eEquipmentType)UnityEngine.Random.Range(7, 10);
		List<ItemInfo> listItem = new List<ItemInfo>();
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].equipmentType != _equipmentType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable == false)
			{
				continue;
			}
			listItem.Add(itemList[i].ShallowCopy(false));
		}
		if (listItem.Count > 0)
		{
			return listItem[UnityEngine.Random.Range(0, listItem.Count)];
		}
		return null;
	}

	/// <summary>
	/// Picks any weapon at the given quality, whatever its weapon type.
	/// </summary>
	public ItemInfo GetRandomWeapon(Server1.eItemQuality itemQuality)
	{
		eItemType _itemType = eItemType.Equipment;
		eEquipmentType _equipmentType = eEquipmentType.Weapon;
		List<ItemInfo> listItem = new List<ItemInfo>();
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].equipmentType != _equipmentType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable == false)
			{
				continue;
			}
			listItem.Add(itemList[i].ShallowCopy(false));
		}
		if (listItem.Count > 0)
		{
			return listItem[UnityEngine.Random.Range(0, listItem.Count)];
		}
		return null;
	}

	/// <summary>
	/// Restricts the pick to one weapon type; for Sword it chooses between the two sword templates.
	/// </summary>
	public ItemInfo GetRandomWeapon(eWeaponType _weaponType, Server1.eItemQuality itemQuality)
	{
		eItemType _itemType = eItemType.Equipment;
		eEquipmentType _equipmentType = eEquipmentType.Weapon;
		eWeaponType _eWeaponType = _weaponType;
		List<ItemInfo> listItem = new List<ItemInfo>();
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].equipmentType != _equipmentType)
			{
				continue;
			}
			if (itemList[i].weaponType != _eWeaponType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable == false)
			{
				continue;
			}
			listItem.Add(itemList[i].ShallowCopy(false));
		}
		if (listItem.Count > 0)
		{
			return listItem[UnityEngine.Random.Range(0, listItem.Count)];
		}
		return null;
	}

	/// <summary>
	/// Inverts the usual filter by keeping equipment entries whose equipmentable flag is false.
	/// Candidates are stored as is and only the chosen one goes through ShallowCopy. If nothing
	/// matches, indexing the empty list throws ArgumentOutOfRangeException.
	/// </summary>
	public ItemInfo GetRandomAbrasive(Server1.eItemQuality itemQuality)
	{
		List<ItemInfo> listItem = new List<ItemInfo>();
		eItemType _itemType = eItemType.Equipment;

		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemType != _itemType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			if (itemList[i].equipmentable)
			{
				continue;
			}
			listItem.Add(itemList[i]);
		}
		return listItem[UnityEngine.Random.Range(0, listItem.Count)].ShallowCopy(false);
	}

	/// <summary>
	/// Picks uniformly among droppable materials of this quality. Unlike the equipment pickers it
	/// never returns null; an empty pool throws when indexed.
	/// </summary>
	public ItemInfo GetRandomMaterial(Server1.eItemQuality itemQuality)
	{
		List<ItemInfo> listItem = new List<ItemInfo>();
		eItemType _itemType = eItemType.Material;

		for (int i = 0; i < itemList.Count; i++)
		{
			ItemInfo itemInfo = itemList[i];
			if (itemInfo.itemType != _itemType)
			{
				continue;
			}
			if (itemInfo.itemQuality != itemQuality)
			{
				continue;
			}
			if (!itemInfo.canDrop)
			{
				continue;
			}
			listItem.Add(itemInfo);
		}
		return listItem[UnityEngine.Random.Range(0, listItem.Count)].ShallowCopy(false);
	}

	/// <summary>
	/// Picks among consumables that can drop and have quality C. It throws rather than returning
	/// null when none qualify.
	/// </summary>
	public ItemInfo GetRandomConsume()
	{
		List<ItemInfo> listItem = new List<ItemInfo>();
		eItemType _itemType = eItemType.Consumeable;

		for (int i = 0; i < itemList.Count; i++)
		{
			ItemInfo item = itemList[i];
			if (item.itemType != _itemType)
			{
				continue;
			}
			if (item.canDrop == false)
			{
				continue;
			}
			if (item.itemQuality != Server1.eItemQuality.C)
			{
				continue;
			}
			listItem.Add(itemList[i]);
		}

		return listItem[UnityEngine.Random.Range(0, listItem.Count)].ShallowCopy(false);
	}

	/// <summary>
	/// Matches only on the item's ID and quality; the first catalogue entry wins.
	/// </summary>
	public ItemInfo GetItem(ItemInfo item)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemID != item.itemID)
			{
				continue;
			}
			if (itemList[i].itemQuality != item.itemQuality)
			{
				continue;
			}
			return itemList[i].ShallowCopy(false);
		}
		return null;
	}

	public ItemInfo GetItem(Server1.eItemID itemID, Server1.eItemQuality itemQuality)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemID != itemID)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			return itemList[i].ShallowCopy(false);
		}
		return null;
	}

	/// <summary>
	/// Ignores quality, so a multi-quality item returns its first-registered variant; for example,
	/// ClothHat yields the entry with quality cast from 0. An unknown ID is logged and returns
	/// null.
	/// </summary>
	public ItemInfo GetItem(Server1.eItemID itemID)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemID != itemID)
			{
				continue;
			}
			return itemList[i].ShallowCopy(false);
		}
		Debug.Log("NULL itemID:" + itemID);
		return null;
	}

	/// <summary>
	/// Also ignores quality and returns the first match by ID and armor type.
	/// </summary>
	public ItemInfo GetItem(Server1.eItemID itemID, eArmorType armorType)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemID != itemID)
			{
				continue;
			}
			if (itemList[i].armorType != armorType)
			{
				continue;
			}
			return itemList[i].ShallowCopy(false);
		}
		return null;
	}

	public ItemInfo GetItem(Server1.eItemID itemID, eArmorType armorType, Server1.eItemQuality itemQuality)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemID != itemID)
			{
				continue;
			}
			if (itemList[i].armorType != armorType)
			{
				continue;
			}
			if (itemList[i].itemQuality != itemQuality)
			{
				continue;
			}
			return itemList[i].ShallowCopy(false);
		}
		return null;
	}

	/// <summary>
	/// Range(0, 101) gives 101 values: 0..9 yield S (10), 10..29 A (20), 30..59 B (30), and 60..100
	/// C (41).
	/// </summary>
	Server1.eItemQuality GetRandomQuility()
	{
		int i = UnityEngine.Random.Range(0, 101);
		if (i < 10) return Server1.eItemQuality.S;
		if (i < 30) return Server1.eItemQuality.A;
		if (i < 60) return Server1.eItemQuality.B;
		return Server1.eItemQuality.C;
	}

	/// <summary>
	/// Uses the ID-only lookup, so the sprite comes from the first-registered variant. An unknown
	/// ID makes GetItem return null, and the call then throws NullReferenceException.
	/// </summary>
	public string GetSprite(Server1.eItemID itemID)
	{
		return GetItem(itemID).GetSprite();
	}

	/// <summary>
	/// Uses the same lookup and has the same null behavior as GetSprite.
	/// </summary>
	public UIAtlas GetAtlas(Server1.eItemID itemID)
	{
		return GetItem(itemID).GetAtlas();
	}

	/// <summary>
	/// Picks among runes of exactly this quality and throws when the pool is empty.
	/// </summary>
	public ItemInfo GetRandomRune(Server1.eItemQuality itemQuality)
	{
		List<ItemInfo> listItem = new List<ItemInfo>();

		for (int i = 0; i < itemList.Count; i++)
		{
			ItemInfo itemInfo = itemList[i];

			if (itemInfo.itemType != eItemType.Rune)
			{
				continue;
			}
			if (itemInfo.itemQuality != itemQuality)
			{
				continue;
			}
			listItem.Add(itemInfo);
		}

		// Like the other pickers, this returns a copy, so the caller setting reinforceLevel
		// leaves the shared rune untouched.
		return listItem[UnityEngine.Random.Range(0, listItem.Count)].ShallowCopy(false);
	}

	/// <summary>
	/// Generates three rune tiers of 156 entries each (13 groups of 12). B runes sit at 2000+i with
	/// one stat and link up to 2200+i. A runes carry two stats and link to 2400+i, and S runes
	/// carry three stats and no upper ID.
	/// </summary>
	public void AddRuneItem()
	{
		#region B A RUNE COMBINE
		ItemInfo ii = null;
		for (int j = 0; j < 13; j++)
		{
			for (int k = 0; k < 12; k++)
			{
				// For example, j = 2 and k = 3 give i = 29, so the IDs are 2029, 2229 and 2429,
				// with stats starting at GetStat(29) = 1.
				int i = j * 13 + k;

				ii = new ItemInfo();
				ii.itemID = (Server1.eItemID)(2000 + i);
				ii.itemQuality = Server1.eItemQuality.B;
				ii.count = 1;
				ii.canStack = false;
				ii.itemType = eItemType.Rune;

				ii.upperItemID = (Server1.eItemID)(2200 + i);
				// Tier B carries a single stat.
				ii.AddStat(GetStat(i));
				ii.SetData();
				itemList.Add(ii);
			}
		}

		for (int j = 0; j < 13; j++)
		{
			for (int k = 0; k < 12; k++)
			{
				int i = j * 13 + k;

				ii = new ItemInfo();
				ii.itemID = (Server1.eItemID)(2200 + i);
				ii.itemQuality = Server1.eItemQuality.A;
				ii.count = 1;
				ii.canStack = false;
				ii.itemType = eItemType.Rune;

				ii.upperItemID = (Server1.eItemID)(2400 + i);
				ii.AddStat(GetStat(i));
				// Consecutive indices give consecutive stats, wrapping past 13 back to 0; i = 13
				// gives stats 13 and 0.
				ii.AddStat(GetStat(i + 1));
				ii.SetData();
				itemList.Add(ii);
			}
		}
		for (int j = 0; j < 13; j++)
		{
			for (int k = 0; k < 12; k++)
			{
				int i = j * 13 + k;

				ii = new ItemInfo();
				ii.itemID = (Server1.eItemID)(2400 + i);
				ii.itemQuality = Server1.eItemQuality.S;
				ii.count = 1;
				ii.canStack = false;
				ii.itemType = eItemType.Rune;

				// For example, i = 26 gives stats 12, 13 and 0.
				ii.AddStat(GetStat(i));
				ii.AddStat(GetStat(i + 1));
				ii.AddStat(GetStat(i + 2));

				ii.SetData();
				itemList.Add(ii);
			}
		}
		#endregion
	}

	/// <summary>
	/// The table is the identity, so the stat is i % 14. This keeps rune indices above 13, and the
	/// +1 and +2 offsets, inside the table.
	/// </summary>
	Server1.eStatType GetStat(int i)
	{
		int[] list = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };

		return (Server1.eStatType)list[i % list.Length];
	}
}

/// <summary>
/// Holds one stat bonus: the stat, a value kind, and separate long and float value slots.
/// </summary>
public class StatAddInfo
{
	public Server1.eStatType statType;
	public eStatValueType statValueType;
	public long statLongValue;
	public float statFloatValue;
}
