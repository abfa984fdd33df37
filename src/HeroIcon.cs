/*
 * Sets a small icon's sprite to the hero's portrait.
 */
using UnityEngine;
using Server1;

public class HeroIcon : MonoBehaviour
{
	public UISprite icon;

	public void Init(UserCharacterInfo hero)
	{
		icon.spriteName = hero.GetPortrait();
	}
}
