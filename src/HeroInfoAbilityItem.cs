/*
 * Fills one stat row. eStatType.Max shows total battle power, stat ids below 4 show whole numbers,
 * and the rest show percentages with an optional cap.
 */
using UnityEngine;
using Server1;

public class HeroInfoAbilityItem : MonoBehaviour
{
    public UILabel title;
	public UILabel abbValue;
	public UILabel realValue;
	public UILabel maxValue;

    private UserCharacterInfo hero;
    private eStatType stat;

    public void Init(UserCharacterInfo hero, eStatType stat)
    {
        this.hero = hero;
        this.stat = stat;

        if (stat == eStatType.Max)  // 전투력
        {
            title.text = Locale.Text("전투력");
            long value = hero.GetTotalBattlePower();

            abbValue.text = value.ToAbbFormat(true);
            realValue.text = value.ToNumberFormat();
            maxValue.text = "-";
        }
        else
        {
            title.text = Util.GetStatName(stat, hero.GetJob());

            // Ids 0 to 3 are whole-number stats, shown in both abbreviated and exact form with no
            // maximum.
            if ((int)stat < 4)
            {
                long value = hero.GetTotalStatLongValue(stat, 0, 1f);

                abbValue.text = value.ToAbbFormat(true);
                realValue.text = value.ToNumberFormat();
                maxValue.text = "-";
            }
            else
            {
                string percent = string.Empty;

                if (stat == eStatType.CriticalDamage)
                {
                    // Critical damage is shown with 200 added, so a value of 0.5 reads as 50 + 200
                    // = 250 percent.
                    percent = (hero.GetTotalStatFloatValue(stat, 0, 1f) * 100 + 200).ToDecimalPointFormat(1);
                }
                else
                {
                    percent = (hero.GetTotalStatFloatValue(stat, 0, 1f) * 100).ToDecimalPointFormat(1);
                }

                abbValue.text = string.Format("{0}%", percent);

                realValue.text = abbValue.text;

                // The limit is shown as stored with a percent sign, not multiplied by 100; a limit
                // of 0 shows no maximum.
                float limitValue = Singleton<DataManager>.Instance.GetLimitSkillValuePercent(stat);

                if (limitValue == 0.0f)
                {
                    maxValue.text = "-";
                }
                else
                {
                    maxValue.text = string.Format("{0}%", limitValue);
                }
            }
        }
    }

    public void OnClick_Item()
    {
        // Clicking a row only plays the click sound.
        SoundManager.PlayButtonClick();
    }
}
