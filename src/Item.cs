/*
 * Displays one inventory cell. SetItem binds an ItemInfo and UpdateInfo draws its icon, lock,
 * reinforce level, quality frame and stack count. SetEmpty clears the cell and raises
 * itemUpdateEvent, and SetAsset turns the cell into a currency icon. A click selects the cell for
 * synthesis, opens the detail view or shows a tooltip, depending on flags set when the item was
 * bound.
 */
using UnityEngine;
using Server1;

public class Item : MonoBehaviour
{
    public GameObject slot;
	public GameObject slotFrame1;
	public GameObject slotFrame2;
	public UISprite icon;
    public UISprite lockItem;
    public UISprite quality;
    public UILabel reinforce;
	public GameObject countContainer;
    public UILabel count;
    public UIDragScrollView dragScrollView;
    public GameObject removeIcon;

    private ItemInfo itemInfo;

    private bool showDetailInfo = false;
    private bool showOriginalSlotFrame = false;
	private bool setOnClickSelect = false;
	private bool showQualityFrame = false;

	/// <summary>
	/// Stays Item unless SetAsset changes it; any other value makes clicks show the asset tooltip
	/// instead of item behaviour.
	/// </summary>
	private eAssetType assetType = eAssetType.Item;

	public void SetAsset(eAssetType assetType)
	{
		this.assetType = assetType;

		reinforce.gameObject.SetActive(false);
		countContainer.SetActive(false);

		icon.atlas = Util.GetAssetAtlas(assetType);
		icon.spriteName = Util.GetAssetSprite(assetType);
	}

    public void SetItem(ItemInfo itemInfo, bool showDetailInfo = false, bool showItemLock = false, bool showOriginalSlotFrame = true, bool showRemoveIcon = false, bool showQualityFrame = false)
    {
        this.itemInfo = itemInfo;
		this.showQualityFrame = showQualityFrame;

        removeIcon.SetActive(showRemoveIcon);

		slotFrame1.SetActive(false);
		slotFrame2.SetActive(false);

        this.showOriginalSlotFrame = showOriginalSlotFrame;

        // Exactly one of the two slot frames is shown, chosen by showOriginalSlotFrame.
        if(showOriginalSlotFrame == true)
            slotFrame1.SetActive(true);
        else
            slotFrame2.SetActive(true);

        // A null item hides the slot and returns before showDetailInfo and the lock are updated.
        if (itemInfo == null)
        {
            slot.SetActive(false);
            return;
        }

		itemInfo.SetData();

		countContainer.SetActive(itemInfo.IsEquipmentItem() == false);

        slot.SetActive(true);
        lockItem.gameObject.SetActive(showItemLock);

        this.showDetailInfo = showDetailInfo;

        UpdateInfo();
    }

    public void SetItemSlot()
    {
        itemInfo.itemSlot = this;
    }

    public void SetEmpty(bool originalSlotFrame = true)
    {
        // SetItem(null) resets the stored frame choice and quality flag to their defaults, so the
        // requested frame is applied again afterwards.
        SetItem(null);

		slotFrame1.SetActive(false);
		slotFrame2.SetActive(false);

		if(originalSlotFrame == true)
			slotFrame1.SetActive(true);
		else
			slotFrame2.SetActive(true);

		// Listeners hear only about clearing; SetItem does not raise this event.
		if(itemUpdateEvent != null)
			itemUpdateEvent(this);
    }

	public event ItemUpdateEventHandler itemUpdateEvent;

	public void SetOnClickSelect(bool enable)
	{
		setOnClickSelect = enable;
	}

	public void ShowCountFrame()
	{
		countContainer.SetActive(true);
	}

	public void HideCountFrame()
	{
		countContainer.SetActive(false);
	}

    public void SetDragScrollView(UIScrollView scrollView)
    {
        dragScrollView.scrollView = scrollView;
    }

    public bool IsEmpty()
    {
        return itemInfo == null;
    }

    public void UpdateInfo()
    {
        // Needs a bound itemInfo; calling it on an empty cell throws.
        icon.atlas = itemInfo.GetAtlas();
        icon.spriteName = itemInfo.GetSprite();

        // The lock icon follows itemInfo.itemLock, replacing the visibility SetItem set from
        // showItemLock.
        lockItem.gameObject.SetActive(itemInfo.itemLock);

        if(itemInfo.itemLock == true)
            lockItem.spriteName = "icon_rock_on2";
        else
            lockItem.spriteName = "icon_rock_off2";

        // Level 0 shows nothing; level 3 shows "+3".
        if(itemInfo.reinforceLevel == 0)
            reinforce.text = string.Empty;
        else
            reinforce.text = string.Format("+{0}", itemInfo.reinforceLevel);

		// Without showQualityFrame, every item gets the C quality frame.
		if(showQualityFrame == true)
		{
			quality.spriteName = Util.GetItemQualityFrame(itemInfo.itemQuality);
		}
		else
		{
			quality.spriteName = Util.GetItemQualityFrame(eItemQuality.C);
		}

		countContainer.SetActive(itemInfo.IsEquipmentItem() == false);

		// Non-stackable items keep whatever count text the label already had.
		if(itemInfo.canStack == true)
            count.text = itemInfo.count.ToString();
    }
	
	public void SetItemCount(int count)
	{
		this.count.text = count.ToString();
	}
	
	public void SetEnable(bool enable)
	{
		if(enable == true)
		{
			icon.color = Color.white;
		}
		else
		{
			// Disabled cells grey the icon to RGB 75,75,75 instead of hiding it.
			icon.color = Util.ToColor(75, 75, 75);
		}
	}

	public void OnClick_Item()
	{
		if(assetType == eAssetType.Item)
		{
			if (IsEmpty() == true)
				return;

			SoundManager.PlayButtonClick();

			// Synthesis selection takes priority over the detail view, which takes priority over
			// the tooltip.
			if(setOnClickSelect == true)
			{
				SynthesisItemSelect.Instance.SetSelect(this);
			}
			else
			{
				if(showDetailInfo == true)
				{
					InventoryUI.Instance.ShowItemInfo(itemInfo);
				}
				else
				{
					ToolTip.Instance.Show(itemInfo, icon.gameObject, ePosDirection.Center);
				}
			}
		}
		else
		{
			ToolTip.Instance.Show(icon.gameObject, Util.GetAssetString(assetType), ePosDirection.Auto);
		}
	}

    public void OnClick_Empty()
    {
        if (IsEmpty() == true)
            return;
        
        SoundManager.PlayButtonClick();

        // Clears with the frame chosen at the last SetItem; SetEmpty fires itemUpdateEvent.
        SetEmpty(showOriginalSlotFrame);
    }

    public bool IsSelected()
    {
        // The inverse of IsEmpty: any bound item counts as selected.
        return itemInfo != null;
    }

    public ItemInfo GetItem()
    {
        return itemInfo;
    }
}
