/*
 * One row of the sell list: it hosts an Item view and shows which asset, and how much of it,
 * selling that item yields. Init clears itemContainer, reparents the view into it, and caches the
 * yield item for the tooltip.
 */
using UnityEngine;

public class ItemSellItem : MonoBehaviour
{
	public GameObject	itemContainer;
	public UISprite		assetIcon;
	public UILabel		assetAmount;

	Item			item	= null;
	ItemInfo		essence	= null;

	public void Init( Item item )
	{
		this.item = item;

		Util.DestroyChild(itemContainer, true);
		// The view is reparented and then given zero local position and unit scale so it sits
		// centred in the container.
		item.transform.SetParent(itemContainer.transform);
		item.transform.localPosition	= Vector3.zero;
		item.transform.localScale		= Vector3.one;

		assetAmount.text	= item.GetItem().GetAssetAmountForSell().ToNumberFormat();
		// The yield item is cached so the tooltip names the same item as the icon.
		essence				= ItemData.Instance.GetItem(item.GetItem().GetItemForSell());
		assetIcon.atlas		= essence.GetAtlas();
		assetIcon.spriteName = essence.GetSprite();
	}

	public void OnClick_AssetInfo()
	{
		SoundManager.PlayButtonClick();
		// The tooltip reuses the amount label's formatted text rather than recomputing it.
		ToolTip.Instance.Show(assetIcon.gameObject, string.Format("{0}: {1} {2}{3}", Locale.Text("아이템 분해 시"), essence.GetItemNameBBCode(), assetAmount.text, Locale.Text("개")), ePosDirection.Auto);
	}

	public Item GetItem()
	{
		return item;
	}

	public void SetActive( bool active )
	{
		this.gameObject.SetActive(active);
	}
}
