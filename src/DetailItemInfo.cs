/*
 * Runs the item detail window: it shows an item's icon, grade, reinforce level, count, type lines
 * and stats, and offers the actions that fit it. Show stores the item and calls UpdateInfo, which
 * hides every action button and then enables them by branch. Equipment and runes get reinforce,
 * promote and synthesis plus equip or unequip and sell; non-consumable other items get convert or
 * combination where allowed, and all non-equipment gets discard. Handlers act at once or open a
 * MessageBoxManager box whose answer returns through OnResult, and mission checks steer
 * SelectArrow.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Server1;
using System.Text;
using UnityEngine;

public class DetailItemInfo : MonoBehaviour, iMessageBox
{
	public GameObject window;

	public UISprite lockIcon;

	public UILabel title;

	public UISprite icon;

	public UISprite qualityFrame;

	public UILabel reinforce;

	public GameObject countContainer;

	public UILabel count;

	public UILabel content;

	public UILabel statInfo;

	public UILabel reinforceLabel;

	public UILabel promoteLabel;

	public UILabel synthesisLabel;

	public UILabel convertLabel;

	public UILabel combinationLabel;

	public UILabel button1Label;

	public UILabel button2Label;

	public GameObject button1;

	public GameObject button2;

	public UIButton button2Frame;

	public GameObject itemReinforceButton;

	public GameObject itemPromotionButton;

	public GameObject itemSynthesisButton;

	public GameObject itemConvertButton;

	public GameObject itemCombinationButton;

	public UIButton reinforceButton;

	public UIButton promotionButton;

	public UIButton synthesisButton;

	public UIGrid grid;

	public GameObject itemReinforceFrame;

	public UISprite frame;

	/// <summary>
	/// Set by Show and read by every handler, so none of them works before Show has run.
	/// </summary>
	private ItemInfo item;

	public void Show(ItemInfo item)
	{
		this.window.SetActive(true);
		this.item = item;
		// Any guide arrow is hidden first; UpdateInfo shows it again only when the current mission
		// calls for it.
		SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
		Util.SetFrameHeight(this.frame);
		this.UpdateInfo();
	}

	public void UpdateInfo()
	{
		this.icon.atlas = this.item.GetAtlas();
		this.icon.spriteName = this.item.GetSprite();
		// Items of type Equipment always use the C quality frame; other types use their own
		// quality.
		if (this.item.itemType == eItemType.Equipment)
		{
			this.qualityFrame.spriteName = Util.GetItemQualityFrame(eItemQuality.C);
		}
		else
		{
			this.qualityFrame.spriteName = Util.GetItemQualityFrame(this.item.itemQuality);
		}
		if (this.item.reinforceLevel == 0)
		{
			this.reinforce.text = string.Empty;
		}
		else
		{
			this.reinforce.text = string.Format("+{0}", this.item.reinforceLevel);
		}
		// Stackable items show their count and add it to the title; others show the name alone.
		this.countContainer.SetActive(this.item.canStack);
		if (this.item.canStack)
		{
			this.count.text = this.item.count.ToString();
			this.title.text = string.Format("{0}({1} {2})", this.item.GetItemName(), this.item.count, Locale.Text("개"));
		}
		else
		{
			this.title.text = this.item.GetItemName();
		}
		this.reinforceLabel.text = Locale.Text("강화");
		this.promoteLabel.text = Locale.Text("승급");
		this.synthesisLabel.text = Locale.Text("합성");
		this.convertLabel.text = Locale.Text("변환");
		this.combinationLabel.text = Locale.Text("조합");
		// All five action buttons are hidden first so nothing from the previously shown item stays
		// visible.
		this.itemReinforceButton.SetActive(false);
		this.itemPromotionButton.SetActive(false);
		this.itemSynthesisButton.SetActive(false);
		this.itemConvertButton.SetActive(false);
		this.itemCombinationButton.SetActive(false);
		if (this.item.IsEquipmentItem())
		{
			this.itemReinforceButton.SetActive(true);
			this.itemPromotionButton.SetActive(true);
			this.itemSynthesisButton.SetActive(true);
			this.reinforceButton.isEnabled = this.item.CanReinforce();
			this.promotionButton.isEnabled = this.item.CanPromote();
			this.synthesisButton.isEnabled = this.item.CanPromote();
			string typeText = string.Empty;
			// Runes show only the item type; weapons and armor add the equipment type and their
			// weapon or armor subtype in parentheses; other equipment adds only the equipment
			// type.
			if (this.item.IsRune())
			{
				typeText = string.Format("{0}: {1}", Locale.Text("아이템 유형"), this.item.GetItemTypeString());
			}
			else if (this.item.IsWeapon())
			{
				typeText = string.Format("{0}: {1}-{2}({3})", new object[]
				{
					Locale.Text("아이템 유형"),
					this.item.GetItemTypeString(),
					this.item.GetEquipmentTypeString(),
					this.item.GetWeaponTypeString()
				});
			}
			else if (this.item.IsArmor())
			{
				typeText = string.Format("{0}: {1}-{2}({3})", new object[]
				{
					Locale.Text("아이템 유형"),
					this.item.GetItemTypeString(),
					this.item.GetEquipmentTypeString(),
					this.item.GetArmorTypeString()
				});
			}
			else
			{
				typeText = string.Format("{0}: {1}-{2}", Locale.Text("아이템 유형"), this.item.GetItemTypeString(), this.item.GetEquipmentTypeString());
			}
			string qualityText = string.Format(Locale.Text("아이템 품질 등급: {0} 등급"), this.item.GetItemQualityBBCode());
			string reinforceText = string.Format(Locale.Text("아이템 강화 레벨: +{0}"), this.item.reinforceLevel);
			// Runes omit the battle power line that other equipment shows.
			if (this.item.IsRune())
			{
				this.content.text = string.Format("{0}\r\n{1}\r\n{2}", typeText, qualityText, reinforceText);
			}
			else
			{
				string powerText = string.Format(Locale.Text("전투력: {0}"), this.item.GetItemBattlePower().ToNumberFormat());
				this.content.text = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}", new object[]
				{
					typeText,
					qualityText,
					reinforceText,
					powerText
				});
			}
			this.statInfo.text = string.Empty;
			// Walks stat types 0 to 13 and lists each one the item has in green; a line break
			// follows each listed stat except the one at index 13.
			for (int i = 0; i < 14; i++)
			{
				eStatType statType = (eStatType)i;
				if (this.item.IsExistStat(statType))
				{
					this.statInfo.text += string.Format("{0}: [00FF00]{1}[-]", Util.GetStatName(statType, this.item.itemID), Singleton<StatData>.Instance.GetStatString(statType, this.item, true));
					if (i < 13)
					{
						this.statInfo.text += string.Format("\r\n", new object[0]);
					}
				}
			}
			this.button1Label.text = Locale.Text("분해");
			// Equipped items hide the sell button and offer unequip, always enabled.
			if (this.item.IsEquipped())
			{
				this.button1.SetActive(false);
				this.button2Frame.isEnabled = true;
				this.button2Label.text = Locale.Text("장착 해제");
			}
			else
			{
				this.button1.SetActive(true);
				this.button2Label.text = Locale.Text("장착");
				// Equipping a plain Equipment item needs the character inventory open and
				// CanEquipItem to pass; runes can always be equipped from here.
				if (this.item.itemType == eItemType.Equipment)
				{
					if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
					{
						this.button2Frame.isEnabled = SingletonMono_Destroyable<CharacterInventoryUI>.Instance.CanEquipItem(this.item);
					}
					else
					{
						this.button2Frame.isEnabled = false;
					}
				}
				else if (this.item.itemType == eItemType.Rune)
				{
					this.button2Frame.isEnabled = true;
					if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.RuneEquip)
					{
						SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.button2Frame.gameObject, 300);
					}
				}
				// During the reinforce mission the arrow points at the reinforce frame.
				if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ItemReinforce)
				{
					SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.itemReinforceFrame, 300);
				}
			}
		}
		else
		{
			if (this.item.itemType == eItemType.Consumeable)
			{
				string consumeTypeText = string.Format("{0}: {1}({2})", Locale.Text("아이템 유형"), this.item.GetItemTypeString(), this.item.GetConsumeTypeString());
				// When GetConsumeTypeString is empty the parenthesised part is dropped.
				if (this.item.GetConsumeTypeString() == string.Empty)
				{
					consumeTypeText = string.Format("{0}: {1}", Locale.Text("아이템 유형"), this.item.GetItemTypeString());
				}
				// Only a positive duration adds the duration line, in minutes from
				// GetDurationMinute.
				if (this.item.duration > 0f)
				{
					string durationText = string.Format(Locale.Text("지속 시간: {0}분"), this.item.GetDurationMinute());
					this.content.text = string.Format("{0}\r\n{1}", consumeTypeText, durationText);
				}
				else
				{
					this.content.text = string.Format("{0}", consumeTypeText);
				}
			}
			else
			{
				this.itemConvertButton.SetActive(this.item.CanConvert());
				this.itemCombinationButton.SetActive(this.item.CanCombination());
				string itemTypeText = string.Format("{0}: {1}", Locale.Text("아이템 유형"), this.item.GetItemTypeString());
				string itemQualityText = string.Format(Locale.Text("아이템 품질 등급: {0} 등급"), this.item.GetItemQualityBBCode());
				this.content.text = string.Format("{0}\r\n{1}", itemTypeText, itemQualityText);
			}
			// Non-equipment shows the item's tooltip text in place of stats and turns the second
			// button into discard.
			this.statInfo.text = this.item.tooltip;
			this.button1.SetActive(false);
			this.button2.SetActive(true);
			this.button2Frame.isEnabled = true;
			this.button2Label.text = Locale.Text("버리기");
		}
		// The lock icon and grid reposition run last, after button visibility has settled.
		this.UpdateItemLock();
		this.grid.Reposition();
	}

	private void UpdateItemLock()
	{
		if (this.item.itemLock)
		{
			this.lockIcon.spriteName = "icon_rock_on1";
		}
		else
		{
			this.lockIcon.spriteName = "icon_rock_off1";
		}
		// The button's normal sprite follows the icon so its state swap keeps the current lock
		// sprite.
		this.lockIcon.GetComponent<UIButton>().normalSprite = this.lockIcon.spriteName;
	}

	public void OnClick_ItemLock()
	{
		SoundManager.PlayButtonClick();
		// The lock flag changes only on this ItemInfo; the character panel, if shown, and the
		// item's own slot are redrawn to match.
		this.item.itemLock = !this.item.itemLock;
		this.UpdateItemLock();
		if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
		{
			SingletonMono_Destroyable<CharacterInventoryUI>.Instance.characterInfoItem.UpdateInfo();
		}
		this.item.itemSlot.UpdateInfo();
	}

	public void OnClick_Reinforce()
	{
		SoundManager.PlayButtonClick();
		// Below the level needed for an upgrade the reinforce box opens; at that level a toast is
		// shown, a longer one when CanReinforce is false.
		if (this.item.reinforceLevel != this.item.GetReinforceMaxLevelForUpgrade())
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemReinforce, this.item);
		}
		else if (this.item.CanReinforce())
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("강화 레벨이 최대치입니다."), string.Empty, 0);
		}
		else
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("강화 레벨이 최대치입니다.\r\n승급 혹은 합성을 통해 다음 등급으로 업그레이드하세요."), string.Empty, 0);
		}
	}

	public void OnClick_Promote()
	{
		SoundManager.PlayButtonClick();
		// The promotion box opens only when CanItemUpgrade passes; otherwise a max-quality toast
		// or one naming the required reinforce level from GetReinforceMaxLevelForUpgrade.
		if (this.item.CanItemUpgrade())
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemPromotion, this.item);
		}
		else if (this.item.IsMaxItemQuality())
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("더 이상 승급할 수 없습니다."), string.Empty, 0);
		}
		else
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, string.Format(Locale.Text("승급하기 위한 강화 레벨이 부족합니다.(강화 레벨 +{0} 필요)"), this.item.GetReinforceMaxLevelForUpgrade()), string.Empty, 0);
		}
	}

	public void OnClick_Synthesis()
	{
		SoundManager.PlayButtonClick();
		// Same checks as promotion, leading to the synthesis box.
		if (this.item.CanItemUpgrade())
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemSynthesis, this.item);
		}
		else if (this.item.IsMaxItemQuality())
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("더 이상 합성할 수 없습니다."), string.Empty, 0);
		}
		else
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, string.Format(Locale.Text("합성하기 위한 강화 레벨이 부족합니다.(강화 레벨 +{0} 필요)"), this.item.GetReinforceMaxLevelForUpgrade()), string.Empty, 0);
		}
	}

	public void OnClick_Convert()
	{
		SoundManager.PlayButtonClick();
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemConvert, this.item);
	}

	public void OnClick_Button1()
	{
		SoundManager.PlayButtonClick();
		// Sell is offered only for equipment that is not equipped; for other items this button
		// only logs.
		if (this.item.IsEquipmentItem())
		{
			if (!this.item.IsEquipped())
			{
				SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SingleItemSell, this.item);
			}
		}
		else
		{
			Debug.Log("사용");
		}
	}

	public void OnClick_Button2()
	{
		SoundManager.PlayButtonClick();
		if (this.item.IsEquipmentItem())
		{
			if (this.item.IsEquipped())
			{
				if (this.item.IsRune())
				{
					// Unequipping a rune needs a free inventory slot; a ShallowCopy(true) is made
					// before the rune inventory drops the original, and the copy is what goes into
					// the inventory.
					if (SingletonMono_Destroyable<InventoryManager>.Instance.GetEmptySlotCount() == 0)
					{
						SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("인벤토리에 비어있는 슬롯이 없어 룬을 장착 해제할 수 없습니다."), string.Empty, 0);
					}
					else
					{
						ItemInfo item = this.item.ShallowCopy(true);
						SingletonMono_Destroyable<RuneInventoryManager>.Instance.RemoveItem(this.item);
						SingletonMono_Destroyable<InventoryManager>.Instance.AddItem(item, 1);
						if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
						{
							SingletonMono_Destroyable<CharacterInventoryUI>.Instance.characterInfoItem.UpdateInfo();
						}
						SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("룬을 장착 해제 했습니다."), string.Empty, 0);
						// Each successful action hides the window and then reopens the inventory
						// view; Close would also move the arrows.
						this.Hide();
						SingletonMono_Destroyable<InventoryUI>.Instance.JustShow();
					}
				}
				else if (SingletonMono_Destroyable<InventoryManager>.Instance.GetEmptySlotCount() == 0)
				{
					SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, eToastMessage.FullInventory);
				}
				else
				{
					// Other equipped items also need a free slot; the character panel's RemoveItem
					// takes them off.
					SingletonMono_Destroyable<CharacterInventoryUI>.Instance.characterInfoItem.RemoveItem(this.item, true);
					SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("아이템을 장착 해제 했습니다."), string.Empty, 0);
					this.Hide();
					SingletonMono_Destroyable<InventoryUI>.Instance.JustShow();
				}
			}
			else if (this.item.IsRune())
			{
				// Equipping a rune needs a free rune slot; a copy goes into the rune inventory and
				// the original leaves the item inventory, and during the rune equip mission this
				// completes it.
				if (SingletonMono_Destroyable<RuneInventoryManager>.Instance.GetEmptySlotCount() == 0)
				{
					SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("비어있는 룬 슬롯이 없습니다."), string.Empty, 0);
				}
				else
				{
					ItemInfo runeItem = this.item.ShallowCopy(true);
					SingletonMono_Destroyable<RuneInventoryManager>.Instance.AddItem(runeItem);
					SingletonMono_Destroyable<InventoryManager>.Instance.RemoveItem(this.item);
					if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
					{
						SingletonMono_Destroyable<CharacterInventoryUI>.Instance.characterInfoItem.UpdateInfo();
					}
					if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.RuneEquip)
					{
						SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
						SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
					}
					SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("룬을 장착 했습니다."), string.Empty, 0);
					this.Hide();
					SingletonMono_Destroyable<InventoryUI>.Instance.JustShow();
				}
			}
			else
			{
				SingletonMono_Destroyable<CharacterInventoryUI>.Instance.characterInfoItem.SetEquipItem(this.item, true);
				SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("아이템을 장착 했습니다."), string.Empty, 0);
				this.Hide();
				SingletonMono_Destroyable<InventoryUI>.Instance.JustShow();
			}
		}
		else
		{
			// Discard only asks for confirmation; the item is removed in OnResult when the answer
			// is OK.
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.SimpleConfirm, Locale.Text("아이템을 버리면 복구할 수 없습니다.\r\n아이템을 정말 버릴까요?"));
		}
	}

	public void Hide()
	{
		this.window.SetActive(false);
	}

	public void Close()
	{
		// Unlike Hide, this also reopens the inventory, hides the guide arrow and lets InventoryUI
		// show its quest arrow.
		this.Hide();
		SingletonMono_Destroyable<InventoryUI>.Instance.JustShow();
		SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
		SingletonMono_Destroyable<InventoryUI>.Instance.ShowQuestArrow();
	}

	public void OnClick_Close()
	{
		SoundManager.PlayButtonClick();
		this.Close();
	}

	private void DoItemDelete()
	{
		// Removes the item from InventoryManager, then hides the window and reopens the inventory.
		SingletonMono_Destroyable<InventoryManager>.Instance.RemoveItem(this.item);
		this.Hide();
		SingletonMono_Destroyable<InventoryUI>.Instance.JustShow();
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		// Only two results act: OK on the discard confirm deletes the item, and a non-OK answer to
		// the reinforce box during the reinforce mission puts the arrow back on the reinforce
		// frame; everything else is ignored.
		if (messageBoxType == eMessageBoxType.SimpleConfirm)
		{
			if (result == eMessageBoxResult.OK)
			{
				this.DoItemDelete();
				return;
			}
		}
		else if (messageBoxType == eMessageBoxType.ItemReinforce && result != eMessageBoxResult.OK && SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.ItemReinforce)
		{
			SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.itemReinforceFrame, 300);
		}
	}
}
