/*
 * Shows a rune item's icon from its atlas and sprite, and opens its tooltip on click.
 */
using UnityEngine;

public class UserInfoRuneItem : MonoBehaviour {
	public UISprite icon;
	ItemInfo item;
	public void Init(ItemInfo item)
	{
		this.item = item;
		icon.atlas = item.GetAtlas();
		icon.spriteName = item.GetSprite();
	}

	public void OnClick_Item()
	{
		SoundManager.PlayButtonClick();
		SingletonMono_Destroyable<ToolTip>.Instance.Show(item, icon.gameObject);
	}
}
