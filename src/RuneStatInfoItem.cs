/*
 * Fills one row of the rune stat list for one stat type. Stats declared before StatCriticalDmgRate
 * in the enum are read as whole numbers and shown both abbreviated and in full. Later stats are
 * read as floats and shown as percentages with two decimals in both columns.
 */
using Server1;
using UnityEngine;

public class RuneStatInfoItem : MonoBehaviour
{
    public UILabel title;
    public UILabel abbValue;
    public UILabel realValue;

    private eStatType statType;

    public void Init(eStatType statType)
    {
        this.statType = statType;

        this.title.text = Util.GetStatName(statType, true);

        // This split depends on enum order: each whole-number stat must be declared before
        // StatCriticalDmgRate, and each percentage stat from it onward.
        if ((int)statType < (int)eStatType.StatCriticalDmgRate)
        {
            long value = DataManager.Instance.userData.userRuneInventoryData.GetStatLongValue(statType);

            this.abbValue.text = value.ToAbbFormat();
            this.realValue.text = value.ToNumberFormat();
        }
        else
        {
            float value = DataManager.Instance.userData.userRuneInventoryData.GetStatFloatValue(statType);

            this.abbValue.text = string.Format("{0}%", value.ToDecimalPointFormat(2));
            this.realValue.text = string.Format("{0}%", value.ToDecimalPointFormat(2));
        }
    }

    #region NGUI Evnet

    /// <summary>
    /// The help button only plays the click sound.
    /// </summary>
    public void OnClick_Help()
    {
        SoundManager.PlayButtonClick();
    }

    #endregion
}
