/*
 * A single tab whose sprite and button normal sprite switch between tab_on and tab_off with
 * isSelected; Init applies the stored state again.
 */
using UnityEngine;

public class TabItem : MonoBehaviour
{
	public UIButton tabButton;
	public UILabel tabLabel;
	public UISprite tabSprite;

	private bool isSelected;

	public void Init(string title)
	{
		SetSelect(isSelected);
		tabLabel.text = title;
	}

	public void SetSelect(bool select)
	{
		isSelected = select;

		if (select)
			tabSprite.spriteName = "tab_on";
		else
			tabSprite.spriteName = "tab_off";

		tabButton.normalSprite = tabSprite.spriteName;
	}
}
