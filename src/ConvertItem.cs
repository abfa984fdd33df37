/*
 * One row of an item conversion list: it shows an item beside the same item one quality grade
 * higher, with the material count and gold cost, and turns the materials into one upgraded item
 * when its button is pressed. Init builds the preview and UpdateCount reads current counts from
 * InventoryManager. OnClick_Convert runs the checks, the exchange and a short icon flight, and any
 * message box result asks the owning ItemConvert to refresh its rows.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Server1;
using System.Collections;
using UnityEngine;

public class ConvertItem : MonoBehaviour, iMessageBox
{
	public Item baseItem;

	public Item upperItem;

	public UILabel itemAmount;

	public UILabel amount;

	public UILabel buttonLabel;

	public UISprite moveIcon;

	public AnimationCurve curve;

	public GameObject selectFrame;

	private ItemConvert parent;

	private ItemInfo item;

	public void Init(ItemInfo item, UIScrollView scrollView, ItemConvert parent, bool selected)
	{
		this.item = item;
		this.parent = parent;
		this.baseItem.SetItem(item, false, false, false, false, true);
		this.baseItem.SetDragScrollView(scrollView);
		this.moveIcon.gameObject.SetActive(false);
		// The preview is a ShallowCopy with itemQuality raised by one; the count beside it is
		// whatever InventoryManager holds for that preview item.
		ItemInfo nextItem = item.ShallowCopy(false);
		nextItem.itemQuality += 1;
		this.upperItem.SetItem(nextItem, false, false, false, false, true);
		this.upperItem.SetDragScrollView(scrollView);
		this.amount.text = item.GetGoldAmountForConvert().ToString();
		this.buttonLabel.text = Locale.Text("변환");
		this.moveIcon.atlas = nextItem.GetAtlas();
		this.moveIcon.spriteName = nextItem.GetSprite();
		this.selectFrame.SetActive(selected);
		this.UpdateCount();
	}

	public void UpdateCount()
	{
		// Left shows owned base items, the label shows how many one conversion needs, right shows
		// owned upgraded items; call again after any inventory change.
		this.baseItem.SetItemCount(SingletonMono_Destroyable<InventoryManager>.Instance.GetItemCount(this.item));
		this.itemAmount.text = string.Format("x{0}", this.item.GetMaterialAmountForConvert());
		this.upperItem.SetItemCount(SingletonMono_Destroyable<InventoryManager>.Instance.GetItemCount(this.upperItem.GetItem()));
	}

	public void OnClick_BaseItemPurchase()
	{
		SoundManager.PlayButtonClick();
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemShop, this.baseItem.GetItem());
	}

	public void OnClick_UpperItemPurchase()
	{
		SoundManager.PlayButtonClick();
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemShop, this.upperItem.GetItem());
	}

	public void OnClick_Convert()
	{
		SoundManager.PlayButtonClick();
		// Checks materials, inventory space and gold. All must pass before anything is consumed.
		if (SingletonMono_Destroyable<InventoryManager>.Instance.GetItemCount(this.item) < this.item.GetMaterialAmountForConvert())
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, Locale.Text("재료가 부족합니다."), string.Empty, 0);
		}
		else if (SingletonMono_Destroyable<InventoryManager>.Instance.IsFullInventory())
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.CenterMessage, eToastMessage.FullInventory);
		}
		else if (!Singleton<DataManager>.Instance.IsEnoughAsset(eAssetType.Gold, this.item.GetGoldAmountForConvert()))
		{
			// Short gold opens a confirm box instead of a toast; its answer comes back through
			// OnResult.
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.Gold, (long)this.item.GetGoldAmountForConvert());
		}
		else
		{
			// Materials and gold are taken before the new item is added; gold goes through
			// UpdateAsset with a negative amount.
			SingletonMono_Destroyable<InventoryManager>.Instance.ConsumeItem(this.item, this.item.GetMaterialAmountForConvert());
			Singleton<DataManager>.Instance.UpdateAsset(eAssetType.Gold, -this.item.GetGoldAmountForConvert());
			// The result is a copy of the base item with quality one higher and count forced to 1,
			// so the material stack size does not carry over.
			ItemInfo item = this.item.ShallowCopy(false);
			item.itemQuality += 1;
			item.count = 1;
			SingletonMono_Destroyable<InventoryManager>.Instance.AddItem(item, 1);
			// Stopping running coroutines and resetting the icon lets a quick second conversion
			// restart the flight from the base item.
			base.StopAllCoroutines();
			this.UpdateCount();
			this.moveIcon.gameObject.SetActive(false);
			this.moveIcon.transform.position = this.baseItem.transform.position;
			this.moveIcon.color = Color.white;
			base.StartCoroutine(this.coMoveAni());
		}
	}

	private IEnumerator coMoveAni()
	{
		float aniTime = 0.3f;
		float sumTime = 0f;
		// Only x moves: the distance is taken once from world positions and scaled by curve over
		// 0.3 s of Time.deltaTime.
		float goalX = this.upperItem.transform.position.x - this.moveIcon.transform.position.x;
		Vector3 orgPos = this.moveIcon.transform.position;
		this.moveIcon.gameObject.SetActive(true);
		while (true)
		{
			// Clamping sumTime to aniTime lets the equality check below end the loop exactly; the
			// yield comes first, so the final position is shown for one frame.
			sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0f, aniTime);
			Vector3 pos = orgPos;
			pos.x += goalX * this.curve.Evaluate(sumTime / aniTime);
			this.moveIcon.transform.position = pos;
			// Alpha falls from 1.1 toward 0.1 as the ratio goes from 0 to 1, then the icon is
			// hidden.
			this.moveIcon.color = new Color(1f, 1f, 1f, 1.1f - sumTime / aniTime);
			yield return null;
			if (aniTime == sumTime)
			{
				break;
			}
		}
		this.moveIcon.gameObject.SetActive(false);
		this.moveIcon.transform.position = orgPos;
		yield break;
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		// Every result, from any box type, refreshes the parent's counts.
		this.parent.UpdateCount();
	}
}
