/*
 * Shows a scrollable popup that lists combined rune stats, one row per stat type. Show sets the
 * texts, puts the list panel one depth above this object's panel and clears old rows. After 0.1
 * seconds, AddItem builds a row for each stat from StatDamageUp up to, but not including, StatMax.
 * ResetView then repositions the grid and puts the scroll back at its starting place.
 */
using Server1;
using UnityEngine;

public class RuneStatInfo : MonoBehaviour
{
    public UIPanel panel;
    public UIGrid grid;
    public UILabel title;
    public UILabel info;
    public UILabel abbLabel;
    public UILabel realLabel;

    private SpringPanel springPanel = null;

    public void Show()
    {
        Util.SetTitleFont(this.title);

        this.title.text = Locale.Text("통합 룬 스텟 정보");
        this.abbLabel.text = Locale.Text("축약 수치");
        this.realLabel.text = Locale.Text("실제 수치");

        this.info.text = Locale.Text("* 룬 스텟은 모든 캐릭터에 적용됩니다.");

        // The list panel draws one depth above the popup's own panel.
        this.panel.depth = this.gameObject.GetComponent<UIPanel>().depth + 1;

        Util.DestroyChild(this.grid.gameObject);

        // Invoke finds the method by its name string, so renaming AddItem breaks this call without
        // a compile error.
        Invoke("AddItem", 0.1f);
    }

    void AddItem()
    {
        for (int i = (int)eStatType.StatDamageUp; i < (int)eStatType.StatMax; i++)
        {
            eStatType statType = (eStatType)i;
            
            GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "RuneStatInfoItem");
            go.transform.SetParent(this.grid.transform);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.transform.localPosition = Vector3.zero;

            RuneStatInfoItem item = go.GetComponent<RuneStatInfoItem>();

            item.Init(statType);
        }

        ResetView();
    }

    void ResetView()
    {
        this.grid.Reposition();

         // ResetPosition
        this.panel.transform.localPosition = new Vector3(0, -172, 0);
        // The fixed panel position and clip offset belong to this prefab's layout and must be
        // changed together.
        this.panel.clipOffset = new Vector2(0.0f, -206.1f);

        if (this.springPanel == null)
        {
            this.springPanel = this.panel.transform.GetComponent<SpringPanel>();
        }

        // Stopping the SpringPanel and moving its target to the new position keeps a running
        // spring from pulling the panel back to where it was.
        if (this.springPanel != null)
        {
            this.springPanel.StopAllCoroutines();
            this.springPanel.target = this.panel.transform.localPosition;
        }
    }
}
