/*
 * Shows one dungeon in the list with its icon, name and three possible drop rewards. Entering
 * opens that dungeon's level choice, and clicking a reward shows its tooltip.
 */
using UnityEngine;
using Server1;

public class DungeonItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel title;
    public UILabel rewardLabel;
    public UIGrid rewardGrid;
    public UISprite[] dropIcon;
    public GameObject enterFrame;

    DungeonInfo dungeon;

	ItemInfo[] dropItem = new ItemInfo[3];

    public void Init(DungeonInfo dungeon)
    {
        this.dungeon = dungeon;
        // Slots 0, 1 and 2 hold the B, A and S quality drops, matching the dropIcon entries and
        // the three reward click handlers.
        dropItem[0] = dungeon.GetDropItem(eItemQuality.B);
        dropItem[1] = dungeon.GetDropItem(eItemQuality.A);
        dropItem[2] = dungeon.GetDropItem(eItemQuality.S);

        icon.atlas = dungeon.GetAtlas();
        icon.spriteName = dungeon.GetIcon();

        title.text = dungeon.GetName();

        rewardLabel.text = string.Format("{0}:", Locale.Text("획득 가능 보상"));

        // dropIcon needs at least three entries.
        for (int i = 0; i < dropItem.Length; ++i)
        {
            dropIcon[i].atlas = dropItem[i].GetAtlas();
            dropIcon[i].spriteName = dropItem[i].GetSprite();
        }
    }

    public void OnClick_Enter()
    {
        SoundManager.PlayButtonClick();
        // DungeonMenu's ShowQuestArrow points the guide arrow at this row's enterFrame.
        PvPUI.Instance.ShowSelectDungeonLevel(dungeon);
    }

	public void OnClick_Reward1()
	{
        SoundManager.PlayButtonClick();
		ToolTip.Instance.Show(dropIcon[0].gameObject, dropItem[0].GetItemShortTooltip(), ePosDirection.Auto);
	}

	public void OnClick_Reward2()
	{
        SoundManager.PlayButtonClick();
		ToolTip.Instance.Show(dropIcon[1].gameObject, dropItem[1].GetItemShortTooltip(), ePosDirection.Auto);
	}

	public void OnClick_Reward3()
	{
        SoundManager.PlayButtonClick();
		ToolTip.Instance.Show(dropIcon[2].gameObject, dropItem[2].GetItemShortTooltip(), ePosDirection.Auto);
	}
}
