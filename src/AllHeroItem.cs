/*
 * One entry in the hero catalogue grid. Init stores the hero and fills in its name, portrait,
 * purchase frame and class icon. A click hides the tooltip and asks the AllHeroList singleton to
 * select this item; that singleton then calls SetSelect to toggle the frame.
 */
using System;
using UnityEngine;

public class AllHeroItem : MonoBehaviour
{
	public GameObject selectFrame;
	public UILabel heroName;
	public UISprite icon;
	public GameObject purchasedFrame;
	public UISprite classIcon;

	UserCharacterInfo hero;
	bool selected;

	public void Init(UserCharacterInfo hero)
	{
		this.hero = hero;
		selected = false;

		UpdatePurchaseFrame ();

		heroName.text = hero.GetHeroName ();
		icon.spriteName = hero.GetPortrait ();

		// Several jobs share one icon; for example, Assassin and Knight both get the sword sprite.
		// A job not listed here leaves the sprite as it was.
		switch(hero.GetJob())
		{
		case Server1.eUnitJob.WarriorTanker:
			classIcon.spriteName = "class_Shield";
			break;
		case Server1.eUnitJob.WarriorDelaer:
		case Server1.eUnitJob.Assassin:
		case Server1.eUnitJob.Knight:
			classIcon.spriteName = "class_Sword";
			break;
		case Server1.eUnitJob.Range:
			classIcon.spriteName = "class_Bow";
			break;
		case Server1.eUnitJob.Mage:
		case Server1.eUnitJob.DarkMage:
		case Server1.eUnitJob.Healer:
		case Server1.eUnitJob.Buffer:
			classIcon.spriteName = "class_Staff";
			break;
		}
	}

	public void OnClick_Item()
	{
		SingletonMono_Destroyable<ToolTip>.Instance.Hide ();
		SingletonMono_Destroyable<AllHeroList>.Instance.SetSelect (this);
	}

	public void UpdatePurchaseFrame()
	{
		purchasedFrame.SetActive (hero.purchased);
	}

	public void SetSelect(bool select)
	{
		selectFrame.SetActive (select);
		selected = select;
	}

	public bool IsSelected()
	{
		return this.selected;
	}

	public void ShowQuestArrow()
	{
		// The arrow appears only while the current mission is the hero purchase mission, and it
		// points at the portrait.
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID () == eMissionID.HeroPurchase) 
		{
			SingletonMono_Destroyable<SelectArrow>.Instance.DoShow (this.icon.gameObject, 3000);
		}
	}

	public UserCharacterInfo GetHero()
	{
		return this.hero;
	}
}
