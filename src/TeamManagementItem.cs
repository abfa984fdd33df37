/*
 * Shows one hero row in the team list. Init fills the portrait, name, reinforce and level labels
 * and, 0.1 seconds later, adds one star per grade. A click goes to
 * TeamManagementHeroList.SetSelect, which calls SetSelect on every row. The select frame follows
 * that state, and the active frame follows whether Position holds the hero.
 */
using UnityEngine;

public class TeamManagementItem : MonoBehaviour
{
	public GameObject selectFrame;
	public GameObject activeFrame;
	public UILabel heroName;
	public UISprite icon;
    public UILabel reinforce;
    public UILabel level;
    public UIGrid starGrid;

	private UserCharacterInfo hero;
	private bool selected;

	public void Init(UserCharacterInfo hero)
	{
		this.hero = hero;
		this.selected = false;
        icon.spriteName = hero.GetPortrait();
        heroName.text = hero.GetHeroName();

        SetActiveFrame();
        // Reinforce level 0 leaves the label empty; level 3 shows +3.
        if (hero.reinforceLevel > 0)
            this.reinforce.text = string.Format("+{0}", hero.reinforceLevel);
        else
            this.reinforce.text = string.Empty;
        this.level.text = string.Format("Lv.{0}", hero.level);

        Util.DestroyChild(starGrid.gameObject);
        // AddStar runs 0.1 seconds later and reads the stored hero.
        Invoke("AddStar", 0.1f);
	}

    public void ShowQuestArrow()
    {
        if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroFormation)
            SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.icon.gameObject, 300);
    }

    private void AddStar()
    {
        // Grade 4 gives four stars, each 15 by 15 at depth 12, which the grid then lays out.
        for (int i = 0; i < hero.GetGrade(); i++)
        {
            GameObject star = Util.CreateGameObject(eGamePrefabType.UI, "StarItem");

            star.transform.SetParent(starGrid.transform);
            star.transform.position = Vector3.zero;
            star.transform.localScale = Vector3.one;

            UISprite starSprite = star.GetComponent<UISprite>();
            starSprite.width = 15;
            starSprite.height = 15;
            starSprite.depth = 12;
        }

        starGrid.Reposition();
    }

	public void OnClick_Item()
	{
		SingletonMono_Destroyable<TeamManagementHeroList>.Instance.SetSelect(this);
	}

	public void SetSelect(bool select)
	{
		selectFrame.SetActive(select);
		this.selected = select;
	}

	public void SetActiveFrame()
	{
		// Called again by the list after each selection change, so the frame tracks placements
		// made in Position.
		activeFrame.SetActive(SingletonMono_Destroyable<Position>.Instance.IsHeroInPosition(hero));
	}

	public bool IsSelected()
	{
		return this.selected;
	}

	public UserCharacterInfo GetHero()
	{
		return this.hero;
	}
}
