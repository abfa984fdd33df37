/*
 * Fills a PvP summary panel with rank badge, title, rating and ranking, and shows the grade's name
 * as a tooltip when the badge is clicked.
 */
using UnityEngine;
using Server1;

public class CurrentPvPInfo : MonoBehaviour
{
	public UISprite badge;

	public UILabel title;

	public UILabel rating;

	public UILabel ranking;

	public UILabel rankingInfo;

	private eRankGrade grade;

	private ShowUserInfo showUserInfo;

	public void Init(eRankGrade grade, string title, int rating, int ranking, ShowUserInfo showUserInfo = null)
	{
		this.grade = grade;
		this.showUserInfo = showUserInfo;
		this.badge.spriteName = Util.GetRankIcon(grade);
		// The button's normal sprite is set to the badge so UIButton's state swap keeps showing
		// it.
		this.badge.GetComponent<UIButton>().normalSprite = this.badge.spriteName;
		this.badge.MakePixelPerfect();
		this.title.text = title;
		this.rating.text = rating.ToString();
		// A ranking of 9999 shows a dash with no suffix and leaves the title font unchanged;
		// otherwise 1, 2 and 3 get "st", "nd" and "rd", and any other value gets "th".
		if (ranking == 9999)
		{
			this.ranking.text = "-";
			this.rankingInfo.text = string.Empty;
		}
		else
		{
			this.ranking.text = ranking.ToString();
			if (DataManager.IsMultibyteLanguage())
			{
				this.title.trueTypeFont = SingletonMono_Destroyable<UIManager>.Instance.defaultBoldFont;
			}
			else
			{
				this.title.trueTypeFont = SingletonMono_Destroyable<UIManager>.Instance.trajanTextFont;
			}
			if (ranking == 1)
			{
				this.rankingInfo.text = "st";
			}
			else if (ranking == 2)
			{
				this.rankingInfo.text = "nd";
			}
			else if (ranking == 3)
			{
				this.rankingInfo.text = "rd";
			}
			else
			{
				this.rankingInfo.text = "th";
			}
		}
	}

	public void OnClick_Badge()
	{
		// Clicks are ignored while a given ShowUserInfo is showing character info; with no
		// ShowUserInfo the tooltip always opens.
		if (this.showUserInfo != null && this.showUserInfo.IsShowCharacterInfo())
		{
			return;
		}
		SoundManager.PlayButtonClick();
		SingletonMono_Destroyable<ToolTip>.Instance.Show(this.badge.gameObject, Util.GetRankName(this.grade), ePosDirection.Auto);
	}
}
