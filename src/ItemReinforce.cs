/*
 * Reinforcement dialog showing the item at its current and next reinforce level, two material
 * costs and optional blessing jewels that raise the success rate. jewelCount is the shared state:
 * the plus, minus and max buttons change it, and each change goes through UpdateCount, which
 * redraws the counts and decides which buttons are enabled. OnClick_Reinforce consumes the
 * essence, the item's reinforce material and the chosen jewels, closes the dialog, and 0.5 s later
 * opens the progress box with the success rate. OnResult redraws after a shop or progress box
 * returns.
 */
using UnityEngine;

public class ItemReinforce : MonoBehaviour, iMessageBox
{
	public UILabel		title;
	public Item			currentItem;
	public Item			nextItem;
	public Item			material1;
	public Item			material2;
	public Item			jewel;
	public UIButton		materialPlusButton1;
	public UIButton		materialPlusButton2;
	public UILabel		materialAmount1;
	public UILabel		materialAmount2;
	public UILabel		successRate;
	public UILabel		successAmount;
	public UIButton		successRateMaxButton;
	public UIButton		successRatePlusButton;
	public UIButton		successRateMinusButton;
	public UILabel		successRateMaxLabel;
	public UILabel		cancelButtonLabel;
	public UILabel		okButtonLabel;
	public UIButton		reinforceButton;
	public GameObject	reinforceFrame;

	private ItemInfo item		= null;
	/// <summary>
	/// Number of jewels the player has chosen to spend; Show resets it to 0 each time.
	/// </summary>
	private int jewelCount		= 0;

	public void Show( ItemInfo item )
	{
		jewelCount = 0;

		GameManager.Instance.SetPause(true);

		this.item = item;

		Util.SetTitleFont(title);

		title.text					= Locale.Text("아이템 강화");
		cancelButtonLabel.text		= Locale.Text("취소");
		okButtonLabel.text			= Locale.Text("강화");
		successRateMaxLabel.text	= Locale.Text("최대");

		ItemInfo nextItemInfo = item.ShallowCopy();
		// The preview is a shallow copy whose reinforce level is one above the current one.
		nextItemInfo.reinforceLevel += 1;

		currentItem.SetItem(item, false, false, true, false, false);
		nextItem.SetItem(nextItemInfo, false, false, true, false, false);

		// 강화재료
		ItemInfo essenceItem = ItemData.Instance.GetItem(Server1.eItemID.Essence);
		essenceItem.itemQuality = item.itemQuality;
		material1.SetItem(essenceItem, false, false, true, false, false);

		ItemInfo materialItem = ItemData.Instance.GetItem(item.GetMaterialForReinforce());
		// Both materials take the item's quality, so their counts and costs are for that grade.
		materialItem.itemQuality = item.itemQuality;
		material2.SetItem(materialItem, false, false, true, false, false);

		// 축복의 구슬
		ItemInfo jewelItem = ItemData.Instance.GetItem(Server1.eItemID.BlessingJewel);
		jewel.SetItem(jewelItem, false, false, true, false, false);

		// The quest arrow is checked 0.5 s after opening and points at reinforceFrame only while
		// the current mission is ItemReinforce.
		Invoke("ShowItemReinforceQuestArrow", 0.5f);
		UpdateCount();
	}

	void ShowItemReinforceQuestArrow()
	{
		if ( MissionManager.Instance.GetCurrentMissionID() == eMissionID.ItemReinforce )
		{
			SelectArrow.Instance.DoShow(reinforceFrame, 3000);
		}
	}

	void UpdateCount()
	{
		// The button starts enabled, and either material falling short of its cost disables it.
		reinforceButton.isEnabled = true;

		material1.SetItemCount(InventoryManager.Instance.GetItemCount(material1.GetItem()));
		materialAmount1.text = string.Format("x{0}", item.GetNeedEssenceCountForReinforce());

		if ( item.GetNeedEssenceCountForReinforce() > InventoryManager.Instance.GetItemCount(material1.GetItem()) )
		{
			material1.SetEnable(false);
			reinforceButton.isEnabled = false;
		}
		else
		{
			material1.SetEnable(true);
		}

		material2.SetItemCount(InventoryManager.Instance.GetItemCount(material2.GetItem()));
		materialAmount2.text = string.Format("x{0}", item.GetNeedMaterialCountForReinforce());

		if ( item.GetNeedMaterialCountForReinforce() > InventoryManager.Instance.GetItemCount(material2.GetItem()) )
		{
			material2.SetEnable(false);
			reinforceButton.isEnabled = false;
		}
		else
		{
			material2.SetEnable(true);
		}

		jewel.SetItemCount(InventoryManager.Instance.GetItemCount(Server1.eItemID.BlessingJewel));
		successAmount.text = string.Format("x{0}", jewelCount);

		successRate.text = string.Format("{0}: {1}%", Locale.Text("강화 성공 확률"), GetSuccessRate());

		// All three jewel buttons are off when the base rate is already 100 or no jewels are
		// owned.
		if ( item.GetSuccessPercentForReinforce() == 100 || InventoryManager.Instance.GetItemCount(Server1.eItemID.BlessingJewel) == 0 )
		{
			successRateMaxButton.isEnabled		= false;
			successRatePlusButton.isEnabled		= false;
			successRateMinusButton.isEnabled	= false;
		}
		else
		{
			// Plus and max go off once the rate reaches 100 or the chosen jewels equal the owned
			// jewels; minus goes off at zero jewels.
			if ( GetSuccessRate() == 100 )
			{
				successRateMaxButton.isEnabled	= false;
				successRatePlusButton.isEnabled	= false;
			}
			else if ( jewelCount >= InventoryManager.Instance.GetItemCount(Server1.eItemID.BlessingJewel) )
			{
				successRateMaxButton.isEnabled	= false;
				successRatePlusButton.isEnabled	= false;
			}
			else
			{
				successRateMaxButton.isEnabled	= true;
				successRatePlusButton.isEnabled	= true;
			}

			if ( jewelCount == 0 )
			{
				successRateMinusButton.isEnabled	= false;
			}
			else
			{
				successRateMinusButton.isEnabled	= true;
			}
		}
	}

	int GetSuccessRate()
	{
		// Each jewel adds 3 points, capped to 0..100. For example, a base of 85 gives 97 with 4
		// jewels and 100 with 5, and a sixth jewel adds nothing.
		return Mathf.Clamp(item.GetSuccessPercentForReinforce() + (jewelCount * 3), 0, 100);
	}

	public void OnClick_MaterialPlus1()
	{
		SoundManager.PlayButtonClick();
		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemShop, material1.GetItem());
	}

	public void OnClick_MaterialPlus2()
	{
		SoundManager.PlayButtonClick();
		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemShop, material2.GetItem());
	}

	public void OnClick_PurchaseJewel()
	{
		SoundManager.PlayButtonClick();
		MessageBoxManager.Instance.Show(this, eMessageBoxType.ItemShop, jewel.GetItem());
	}

	public void OnClick_MaxSuccessRate()
	{
		SoundManager.PlayButtonClick();

		// Adds one jewel at a time, redrawing after each, until the rate reaches 100 or every
		// owned jewel is chosen. With a base of 85 and 10 owned jewels it stops at 5. The test
		// comes after the increment, so at least one jewel is always added.
		while ( true )
		{
			jewelCount += 1;
			UpdateCount();

			if ( GetSuccessRate() == 100 )
			{
				break;
			}
			else if ( jewelCount >= InventoryManager.Instance.GetItemCount(Server1.eItemID.BlessingJewel) )
			{
				break;
			}
		}
	}

	public void OnClick_PlusSuccessRate()
	{
		SoundManager.PlayButtonClick();
		// There is no limit check here; the ceiling is kept only by UpdateCount disabling this
		// button.
		jewelCount += 1;
		UpdateCount();
	}

	public void OnClick_MinusSuccessRate()
	{
		SoundManager.PlayButtonClick();
		// Clamping keeps the count from going below 0.
		jewelCount = Mathf.Clamp(jewelCount - 1, 0, 9999);
		UpdateCount();
	}

	public void OnClick_Reinforce()
	{
		SoundManager.PlayButtonClick();
		// Jewels are consumed here, and ShowProgress reads the same jewelCount through
		// GetSuccessRate 0.5 s later, so the count must stay unchanged in between.
		InventoryManager.Instance.ConsumeItem(material1.GetItem(), item.GetNeedEssenceCountForReinforce());
		InventoryManager.Instance.ConsumeItem(material2.GetItem(), item.GetNeedMaterialCountForReinforce());
		InventoryManager.Instance.ConsumeItem(Server1.eItemID.BlessingJewel, jewelCount);
		MessageBoxManager.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
		SelectArrow.Instance.DoHide();
		Invoke("ShowProgress", 0.5f);
	}

	void ShowProgress()
	{
		MessageBoxManager.Instance.Show(this, eMessageBoxType.ReinforceProgress, item, GetSuccessRate());
	}

	public void OnResult( eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go )
	{
		UpdateCount();
	}
}
