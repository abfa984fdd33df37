/*
 * Fills one row of the damage-ranking list for a hero: portrait, reinforcement, level, rank and,
 * when damage data is given, total, physical and magic damage with their shares. DPSUI creates the
 * rows and re-runs Init on the same row whenever the ranking changes. The select frame mirrors
 * HeroUI's selected hero.
 */
using UnityEngine;
using Server1;

public class DPSItem : MonoBehaviour 
{
	public UILabel rank;
	public UISprite icon;
	public UILabel reinforce;
	public UILabel level;
	public UILabel heroName;
	public UISprite physicsDamageProgress;
	public UILabel physicsDamageAmount;
	public UISprite magicDamageProgress;
	public UILabel magicDamageAmount;
	public UISprite physicsDamageIcon;
	public UISprite magicDamageIcon;
	public GameObject selectFrame;
	public UILabel damage;

	private UserCharacterInfo hero;
    private eGameType gameType;

	public void Init(UserCharacterInfo hero, eGameType gameType, int rank, DPSInfo dpsInfo = null)
    {
        this.hero = hero;
        this.gameType = gameType;

        // Without a select frame assigned, Init stops after storing the hero and game type, so no
        // label or bar on the row is touched.
        if (selectFrame == null)
        {
            return;
        }

        if (HeroUI.Instance.GetSelectedHero() == hero)
        {
            selectFrame.SetActive(true);
        }
        else
        {
            selectFrame.SetActive(false);
        }

		icon.spriteName = hero.GetPortrait();

		// A reinforce level of 0 shows nothing, while 3 shows "+3".
		if( hero.reinforceLevel == 0 )
		{
			reinforce.text = string.Empty;
		}
		else
		{
			reinforce.text = string.Format("+{0}", hero.reinforceLevel);
		}
		level.text = string.Format("Lv.{0}", hero.level);
		this.rank.text = rank.ToString();

        // With no damage data, as when DPSUI first builds the rows, both amount labels and bars
        // are cleared but the total-damage label keeps its previous text.
        if (dpsInfo != null)
        {
            long totalDamage = dpsInfo.physicsDamage + dpsInfo.magicDamage;
            float totalRatio = 0;
            // With no recorded damage for the mode, the share stays 0 instead of dividing by zero.
            // For example, 300 physical plus 200 magic out of a 2000 total gives 0.25, shown as 25
            // percent.
            if (DPSManager.Instance.GetTotalDamage(gameType) != 0)
            {
                totalRatio = (float)((double)totalDamage / (double)DPSManager.Instance.GetTotalDamage(gameType));
            }

            heroName.text = hero.GetHeroName();
            this.damage.text = string.Format("{0}: {1}({2}%)", Locale.Text("총 데미지"), totalDamage.ToAbbFormat(true), (totalRatio*100).ToDecimalPointFormat(1));

            physicsDamageAmount.text = string.Format("{0}({1}%)", dpsInfo.physicsDamage.ToAbbFormat(true), (dpsInfo.physicsDamageRatio * 100).ToDecimalPointFormat(1));
            // The ratio is used as the bar's fill fraction and, times 100, as the shown percent,
            // so it is expected as a fraction of one.
            physicsDamageProgress.fillAmount = dpsInfo.physicsDamageRatio;

            magicDamageAmount.text = string.Format("{0}({1}%)", dpsInfo.magicDamage.ToAbbFormat(true), (dpsInfo.magicDamageRatio * 100).ToDecimalPointFormat(1));
            magicDamageProgress.fillAmount = dpsInfo.magicDamageRatio;
        }
		else
		{
            heroName.text = hero.GetHeroName();
			physicsDamageAmount.text = string.Empty;
			physicsDamageProgress.fillAmount = 0.0f;
			magicDamageAmount.text = string.Empty;
			magicDamageProgress.fillAmount = 0.0f;
		}
	}

	public UserCharacterInfo GetHero()
	{
		return hero;
	}

	public void OnClick_Item()
    {
        SoundManager.PlayButtonClick();
        // Selection is handed to HeroUI rather than set here; this row's frame changes only
        // through SetSelect or the next Init.
        HeroUI.Instance.SetSelect(hero, true);
	}

	public void SetSelect(bool select)
    {
		selectFrame.SetActive(select);
	}

    public void OnClick_ToolTip1()
    {
        SoundManager.PlayButtonClick();
        ToolTip.Instance.Show(physicsDamageIcon.gameObject, Locale.Text("물리 데미지"), ePosDirection.Auto);
    }

	public void OnClick_ToolTip2()
    {
        SoundManager.PlayButtonClick();
		ToolTip.Instance.Show(magicDamageIcon.gameObject, Locale.Text("마법 데미지"), ePosDirection.Auto);
	}
}
