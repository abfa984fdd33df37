/*
 * Fills one row of a ranking list from a server ranking record and handles taps on that row. Init
 * stores the record, and both click handlers read it afterwards, so Init must run first. A tap on
 * the row opens a user-info message box for the record's user ID. A tap on the grade icon shows
 * the grade name as a tooltip. OnResult is the message-box callback and ignores every result.
 */
using UnityEngine;

public class RankingItem : MonoBehaviour, iMessageBox
{
    public UILabel rank;
    public UISprite portrait;
    public UILabel nickname;
    public UILabel rating;
    public UISprite gradeIcon;
    public UISprite frame;

    private Server1.RankingInfoClass item = null;
    
    public void Init(Server1.RankingInfoClass item, bool isMine = false)
    {
        this.item = item;

        this.rank.text = item.ranking.ToString();
        this.nickname.text = item.nickName;
        this.rating.text = item.rating.ToString();

        this.portrait.spriteName = Util.GetPortrait(item.portraitIndex);
        this.gradeIcon.spriteName = Util.GetRankIcon(item.rankGrade);

        // Copying the grade sprite into the button's normal sprite makes the button show the grade
        // icon in its normal state, not whatever sprite the prefab held.
        this.gradeIcon.GetComponent<UIButton>().normalSprite = this.gradeIcon.spriteName;
        this.gradeIcon.MakePixelPerfect();

        // The viewer's own entry gets a different frame tint from every other row.
        if (isMine == true)
        {
            this.frame.color = Util.ToColor(255, 217, 94);
        }
        else
        {
            this.frame.color = Util.ToColor(255, 248, 223);
        }
    }

    #region NGUI Event

    public void OnClick_Item()
    {
        SoundManager.PlayButtonClick();

        MessageBoxManager.Instance.Show(this, eMessageBoxType.ShowUserInfo, this.item.userID);
    }

    public void OnClick_GradeInfo()
    {
        SoundManager.PlayButtonClick();

        ToolTip.Instance.Show(this.gradeIcon.gameObject, Util.GetRankName(this.item.rankGrade));
    }

    #endregion

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
    }
}
