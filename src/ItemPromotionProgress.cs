/*
 * Plays a two-second progress bar for a promotion, then applies it to the passed ItemInfo in
 * place. Show resets the bar, hides the result and the button, builds the same next-item preview
 * as the promotion dialog and starts the coroutine. When the bar is full, the coroutine reveals
 * the result, copies the preview's ID, quality and stats into the item, and refreshes its slot and
 * the inventory view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemPromotionProgress : MonoBehaviour
{
	public UIProgressBar	progress;
	public GameObject		result;
	public GameObject		button;
	public Item				currentItem;
	public Item				nextItem;
	public UILabel			buttonLabel;

	private ItemInfo		item = null;

	public void Show( ItemInfo item )
	{
		this.item = item;
		buttonLabel.text = Locale.Text("확인");

		GameManager.Instance.SetPause(true);

		progress.value = 0;
		progress.gameObject.SetActive(true);
		result.gameObject.SetActive(false);
		button.SetActive(false);

		ItemInfo nextItemInfo = null;
		if ( item.IsRune() )
		{
			nextItemInfo = ItemData.Instance.GetItem(item.upperItemID);
		}
		else
		{
			nextItemInfo = item.ShallowCopy();
			nextItemInfo.reinforceLevel = 0;
			nextItemInfo.itemQuality = (Server1.eItemQuality)(nextItemInfo.itemQuality + 1);
			nextItemInfo.SetData();
		}

		currentItem.SetItem(item, false, false, true, false, false);
		nextItem.SetItem(nextItemInfo, false, false, true, false, false);

		StartCoroutine(coUpdateProgress());
	}

	IEnumerator coUpdateProgress()
	{
		float aniTime	= 2f;
		float sumTime	= 0;

		while ( true )
		{
			// Clamping makes sumTime land exactly on aniTime so the equality test can end the
			// loop. Because the test runs after the yield, the full bar is drawn for one frame
			// before the result appears.
			sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0, aniTime);
			progress.value = sumTime / aniTime;

			yield return null;

			if ( sumTime == aniTime )
			{
				break;
			}
		}

		progress.gameObject.SetActive(false);
		result.gameObject.SetActive(true);
		button.SetActive(true);

		// The caller's ItemInfo is changed in place, so every holder of that object sees the
		// promoted ID, quality and stats, with reinforce level back at 0.
		item.itemID				= nextItem.GetItem().itemID;
		item.upperItemID		= nextItem.GetItem().upperItemID;
		item.reinforceLevel		= 0;
		item.itemQuality		= nextItem.GetItem().itemQuality;
		item.statAddList		= nextItem.GetItem().statAddList;
		item.SetData();

		item.itemSlot.UpdateInfo();
		
		InventoryUI.Instance.UpdateItemInfo();
	}
}
