/*
 * Controls the inventory menu. Init prepares the item and rune inventories and the slot-expansion
 * prices. Show opens the panels and refreshes the mission arrows and the new-equipment badge.
 * Button handlers either open message boxes or expand the inventories, and message box results
 * come back through OnResult, which re-runs the arrow checks. The character inventory panel is a
 * separate singleton that this class toggles and queries.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;

public class InventoryUI : SingletonMono_Destroyable<InventoryUI>, iMenu, iMessageBox
{
	public GameObject main;

	public DetailItemInfo detailItemInfo;
	public CharacterInventoryUI characterInventory;

	public UILabel amountForAddRuneSlot;
	public UILabel titleForAddInventorySlot;
	public UILabel amountForAddInventorySlot;

    public GameObject expandRuneButton;
	public GameObject expandInventoryButton;

	public GameObject characterInventoryMenu;
	public GameObject itemExtractMenu;

	public GameObject newIcon;

	public void Init()
	{
        InventoryManager.Instance.Init();
        RuneInventoryManager.Instance.Init();

		titleForAddInventorySlot.text = Locale.Text("인벤토리 확장:");

		CheckExpandButton();
		UpdateExpandSlotPrice();
	}

    public void BattleUpdate()
    {
        // Uses activeInHierarchy, so the character inventory is not updated while any parent hides
        // the menu.
        if (main.activeInHierarchy == false)
            return;

        CharacterInventoryUI.Instance.BattleUpdate();
    }

	public void Show(bool reload = false)
	{
		main.SetActive(true);
        // Show also closes the detail view and clears extra asset counters. JustShow below reopens
        // only the lists, with no arrows, asset reset or badge check.
        detailItemInfo.Hide();

		ShowQuestArrow();

        AssetUI.Instance.ClearAddedAsset();
		
		InventoryManager.Instance.Show();
		RuneInventoryManager.Instance.Show();

		CheckExistNewEquip();
	}

	public void CheckExistNewEquip()
	{
		// While the character inventory is open, the badge is left as it is; opening that panel
		// already clears it.
		if(CharacterInventoryUI.Instance.IsShow() == true)
			return;

		// The badge is hidden first, then shown as soon as one purchased character has
		// IsExistAutoEquipItem true; the loop stops at the first match.
		newIcon.SetActive(false);

		List<UserCharacterInfo> allCharacterList = Singleton<DataManager>.Instance.userData.userCharacterData.GetPurchasedCharacterList();

		for(int i = 0 ; i < allCharacterList.Count ; i ++)
		{
            UserCharacterInfo userCharacterInfo = allCharacterList[i];

			if(CharacterInventoryUI.Instance.IsExistAutoEquipItem(userCharacterInfo) == true)
			{
				newIcon.SetActive(true);
				break;
			}
		}
	}

	void UpdateExpandSlotPrice()
	{
		amountForAddRuneSlot.text = Singleton<DataManager>.Instance.userData.GetAmountForExpandRuneSlot().ToString();
		amountForAddInventorySlot.text = Singleton<DataManager>.Instance.userData.GetAmountForExpandInventorySlot().ToString();
	}

    public void ShowQuestArrow()
    {
		if(main.activeSelf == false)
			return;

		// Each arrow check tests the current mission on its own. The rune and reinforce arrows
		// appear only if the inventory holds a matching item.
		ShowAutoEquipQuestArrow();
        ShowRuneEquipQuestArrow();
        ShowItemExtractQuestArrow();
        ShowItemReinforceQuestArrow();
    }

    private void ShowAutoEquipQuestArrow()
    {
        if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.AutoEquipItem)
        {
            SelectArrow.Instance.DoShow(characterInventoryMenu, 300);
        }
    }

	private void ShowRuneEquipQuestArrow()
    {
        if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.RuneEquip)
        {
            Item item = InventoryManager.Instance.GetRune();

            if(item != null)
            {
                SelectArrow.Instance.DoShow(item.icon.gameObject, 300);
            }
        }
    }

	private void ShowItemReinforceQuestArrow()
    {
        if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.ItemReinforce)
        {
            // Targets a C quality weapon from InventoryManager; if there is none, no arrow is
            // shown.
            Item item = InventoryManager.Instance.GetEquipmentItem(eItemQuality.C, eEquipmentType.Weapon, 0);

            if(item != null)
            {
                SelectArrow.Instance.DoShow(item.icon.gameObject, 300);
            }
        }
    }

    private void ShowItemExtractQuestArrow()
    {
        if(MissionManager.Instance.GetCurrentMissionID() == eMissionID.ItemExtract)
        {
            SelectArrow.Instance.DoShow(itemExtractMenu, 300);
        }
    }

	public void JustShow()
	{
		main.SetActive(true);
		
		InventoryManager.Instance.Show();
		RuneInventoryManager.Instance.Show();
	}

	public void Hide()
	{
		main.SetActive(false);
	}

	public void ShowItemInfo(ItemInfo item)
	{
		// The list panel stays hidden while the detail view is open.
		main.SetActive(false);
		detailItemInfo.Show(item);
	}

    public void UpdateItemInfo()
	{
		detailItemInfo.UpdateInfo();
	}

	// ▼ button event
	
	public void OnClick_OpenCharacterInventory()
	{
		SoundManager.PlayButtonClick();

		CharacterInventoryUI.Instance.ShowOrHide();

		// ShowOrHide toggles the panel, so the badge is cleared only when this click opened it.
		if(CharacterInventoryUI.Instance.IsShow() == true)
		{
			newIcon.SetActive(false);
		}
	}

	public void OnClick_ItemConvert()
	{
		SoundManager.PlayButtonClick();

		ItemInfo itemInfo = null;

		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemConvert, itemInfo);
	}

	public void OnClick_MaterialStore()
	{
		SoundManager.PlayButtonClick();

		ItemInfo itemInfo = null;

		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemShop, itemInfo);
	}

	public void OnClick_Sort()
	{
		SoundManager.PlayButtonClick();
		
		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemSortOption);
	}
	
	public void OnClick_Sell()
	{
		SoundManager.PlayButtonClick();

		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemSell);
	}

	public void OnClick_HelpRune()
	{
		SoundManager.PlayButtonClick();
		
		MessageBoxManager.Instance.Show(this, eMessageBoxType.RuneStatInfo);
	}

	public void OnClick_InventoryRowExpand()
	{
		SoundManager.PlayButtonClick();

		InventoryManager.Instance.DoExpand();
	}

	public void OnClick_RuneInventoryColExpand()
	{
		SoundManager.PlayButtonClick();

		RuneInventoryManager.Instance.DoExpand();
	}
	
	public void HideAll()
	{
		detailItemInfo.Hide();
		characterInventory.Hide();
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		// Arrows are refreshed after any message box result; ItemSell also re-runs the extract
		// arrow.
		ShowQuestArrow();

        if(messageBoxType == eMessageBoxType.ItemSell)
        {
            ShowItemExtractQuestArrow();
        }
	}

	public void CheckExpandButton()
	{
		CheckRuneExpandButton();
		CheckInventoryExpandButton();
		UpdateExpandSlotPrice();
	}

	private void CheckRuneExpandButton()
	{
		// The buttons are only ever hidden here, never shown again: at 6 rune columns or 13
		// inventory rows, expansion stops being offered.
		if(RuneInventoryManager.Instance.GetTotalColCount() >= 6)
		{
            expandRuneButton.SetActive(false);
		}
	}

	private void CheckInventoryExpandButton()
	{
		if(InventoryManager.Instance.GetTotalRowCount() >= 13)
		{
			expandInventoryButton.SetActive(false);
		}
	}
}
