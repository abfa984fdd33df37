/*
 * One row in the dungeon level picker. It shows the boss icon, the level title, the ticket icon
 * and three reward slots for B, A and S quality drops, with counts and drop rates for this level.
 * Entering with a dungeon ticket locks every row's enter button through the picker, spends one
 * ticket, starts the dungeon at this level and saves. Without a ticket, it opens a
 * not-enough-asset message box instead. Each reward icon tap shows that drop's short tooltip.
 */
using Server1;
using UnityEngine;

public class SelectDungeonLevelItem : MonoBehaviour, iMessageBox
{
    public UISprite icon;
    public UILabel title;
    public UILabel dropRateTitle;
    public UISprite[] dropIcon;
    public UILabel[] dropRateLabel;
    public UISprite ticketIcon;
    public UILabel button;
    public UIButton enterButton;

    private DungeonInfo dungeon;
    private int level;
    /// <summary>
    /// There are always three slots, in B, A, S order. Init assumes dropIcon and dropRateLabel also
    /// have at least three entries in the same order.
    /// </summary>
    private ItemInfo[] dropItem = new ItemInfo[3];

    public void Init(DungeonInfo dungeon, int level)
    {
        this.dungeon = dungeon;
        this.level = level;

        this.icon.spriteName = dungeon.GetBossIcon();
        this.title.text = string.Format("{0} Lv.{1}", dungeon.GetName(), level);
        this.dropRateTitle.text = string.Format("{0}:", Locale.Text("보상"));

        this.ticketIcon.spriteName = dungeon.GetTicketIcon();

        this.button.text = Locale.Text("던전 입장");

        this.dropItem[0] = dungeon.GetDropItem(eItemQuality.B);
        this.dropItem[1] = dungeon.GetDropItem(eItemQuality.A);
        this.dropItem[2] = dungeon.GetDropItem(eItemQuality.S);

        for (int index = 0; index < this.dropItem.Length; index++)
        {
            this.dropIcon[index].atlas = this.dropItem[index].GetAtlas();
            this.dropIcon[index].spriteName = this.dropItem[index].GetSprite();
        }
        
        // The B slot shows only a count; A and S also show a drop rate.
        this.dropRateLabel[0].text = string.Format("x{0}", dungeon.GetDropCount(eItemQuality.B, level));
        // The A rate is shown with no decimals.
        this.dropRateLabel[1].text = string.Format("x{0}\r\n[sub]{1}%[sub]", dungeon.GetDropCount(eItemQuality.A, level), dungeon.GetDropRatePercentage(eItemQuality.A, level).ToDecimalPointFormat(0));

        // S rates below 0.1 percent get two decimals and the rest get one, so a rate of 0.05 is
        // written with two digits after the point and 0.25 with one.
        if (dungeon.GetDropRatePercentage(eItemQuality.S, level) < 0.1f)
        {
            this.dropRateLabel[2].text = string.Format("x{0}\r\n[sub]{1}%[sub]", dungeon.GetDropCount(eItemQuality.S, level), dungeon.GetDropRatePercentage(eItemQuality.S, level).ToDecimalPointFormat(2));
        }
        else
        {
            this.dropRateLabel[2].text = string.Format("x{0}\r\n[sub]{1}%[sub]", dungeon.GetDropCount(eItemQuality.S, level), dungeon.GetDropRatePercentage(eItemQuality.S, level).ToDecimalPointFormat(1));
        }
    }

    #region NGUI Event

    public void OnClick_Enter()
    {
        SoundManager.PlayButtonClick();

        if (DataManager.Instance.IsEnoughAsset(eAssetType.DungeonTicket, 1) == true)
        {
            // All enter buttons in the picker are locked before the ticket is spent. This class
            // never unlocks them again.
            PvPUI.Instance.selectDungeonLevel.SetButtonEnable(false);

            // The ticket is taken before StartDungeon, and the save comes after both steps.
            DataManager.Instance.UpdateAsset(eAssetType.DungeonTicket, -1);
            GameManager.Instance.StartDungeon(this.dungeon, this.level);

            DataManager.Instance.ForceSaveData();
        }
        else
        {
            MessageBoxManager.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.DungeonTicket, 1);
        }
        
    }

    public void OnClick_Reward1()
    {
        SoundManager.PlayButtonClick();

        ToolTip.Instance.Show(this.dropIcon[0].gameObject, this.dropItem[0].GetItemShortTooltip());
    }

    public void OnClick_Reward2()
    {
        SoundManager.PlayButtonClick();

        ToolTip.Instance.Show(this.dropIcon[1].gameObject, this.dropItem[1].GetItemShortTooltip());
    }

    public void OnClick_Reward3()
    {
        SoundManager.PlayButtonClick();

        ToolTip.Instance.Show(this.dropIcon[2].gameObject, this.dropItem[2].GetItemShortTooltip());
    }

    #endregion

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
        // The message box result needs no handling here.
        return;
    }

    public void SetButtonEnable(bool enable)
    {
        this.enterButton.isEnabled = enable;
    }
}
