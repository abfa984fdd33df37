/*
 * One selectable row of the drop-down list. Init stores the owner, index, value and title, and
 * sets the frame width. A tap asks the owner to select this row, and SetSelect updates the stored
 * flag and the frame's alpha.
 */
using UnityEngine;

public class SelectUIItem : MonoBehaviour
{
    public UILabel title;
    public UISprite frame;

    private int index;
    private iSelectUIItem parent;
    private bool selected;
    private int value;

    public void Init(iSelectUIItem parent, int index, string title, int value, int frameWidth)
    {
        this.parent = parent;
        this.index = index;
        this.title.text = title;
        this.value = value;
        this.frame.width = frameWidth;
    }

    #region NGUI Event

    public void OnClick_Item()
    {
        SoundManager.PlayButtonClick();

        this.parent.SetSelect(this);
    }
    #endregion

    public void SetSelect(bool select)
    {
        this.selected = select;

        if (select == true)
        {
            // Both states use white; a selected row has alpha 168/255 and an unselected row
            // 61/255.
            this.frame.color = new Color(1f, 1f, 1f, 168/255f);
        }
        else
        {
            this.frame.color = new Color(1f, 1f, 1f, 61/255f);
        }

        // Copying the tint into the button's defaultColor keeps the NGUI button from bringing back
        // its old color after hover or press.
        this.frame.GetComponent<UIButton>().defaultColor = this.frame.color;
    }

    public bool IsSelected()
    {
        return this.selected;
    }

    public int GetIndex()
    {
        return this.index;
    }

    public int GetValue()
    {
        return this.value;
    }
}
