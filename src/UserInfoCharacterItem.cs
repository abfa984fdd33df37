/*
 * Fills one hero cell in another user's info view with portrait, reinforce level, level and grade
 * stars, and on click asks ShowUserInfo to show that hero.
 */
using Server1;
using UnityEngine;

public class UserInfoCharacterItem : MonoBehaviour {
	public UISprite icon;
	public GameObject selected;
	public UILabel reinforce;
	public UILabel level;
	public UIGrid grid;
	public GameObject[] star;
	UserCharacterInfo hero;
	ShowUserInfo userInfo;
	public void Init(UserCharacterInfo hero, ShowUserInfo userInfo)
	{
		this.hero = hero;
		this.userInfo = userInfo;
		icon.spriteName = hero.GetPortrait();
		selected.SetActive(false);
		if(hero.reinforceLevel == 0)
			reinforce.text = string.Empty;
		else
			reinforce.text = string.Format("+{0}", hero.reinforceLevel);
		level.text = string.Format("Lv.{0}", hero.level);
		// All five stars are cleared before the first grade-many are turned on, and the grid is
		// then repositioned for the new set.
		for (int i = 0; i < 5; i++) {
			star[i].SetActive(false);	
		}
		for (int i = 0; i < hero.grade; i++) {
			star[i].SetActive(true);
		}
		grid.Reposition();
	}

	public void OnClick_Item()
	{
		SoundManager.PlayButtonClick();
		userInfo.ShowCharacterInfo(hero);
	}
}
