/*
 * Lists a hero's stats in a scrolling grid with abbreviated, exact and maximum columns, creating
 * one HeroInfoAbilityItem per stat 0.1 s after Show.
 */
using UnityEngine;
using Server1;

public class HeroInfoAbility : MonoBehaviour
{
    public UIPanel panel;
    public UIGrid grid;
    public UILabel abbLabel;
	public UILabel realLabel;
	public UILabel maxLabel;

    public UISprite frame;

    private SpringPanel springPanel;
    private UserCharacterInfo hero;

	public void Show(UserCharacterInfo hero)
	{
        this.hero = hero;

		abbLabel.text = Locale.Text("축약 수치");
		realLabel.text = Locale.Text("실제 수치");
        maxLabel.text = Locale.Text("최대 수치");

        Util.SetFrameHeight(frame);

		Util.DestroyChild(grid.gameObject, true);

		// Cancelling a pending build first means several Show calls within 0.1 s add one set of
		// rows, for the last hero given, instead of several.
		CancelInvoke("AddStat");
		Invoke("AddStat", 0.1f);
	}

	private void AddStat()
	{
		// Stat ids 0 through 14 are cast to eStatType in order.
		for (int i = 0; i < 15; ++i)
		{
			eStatType stat = (eStatType)i;
			GameObject go = Util.CreateGameObject(eGamePrefabType.UI, "HeroInfoAbilityItem");
			go.transform.SetParent(grid.transform);
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.transform.localPosition = Vector3.zero;

			HeroInfoAbilityItem item = go.GetComponent<HeroInfoAbilityItem>();

			item.Init(hero, stat);
		}

		ResetView();
	}

	private void ResetView()
	{
		// The scroll view resets to a fixed start and any running spring is stopped.
		grid.Reposition();

        panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        panel.clipOffset = new Vector2(0.0f, -148.7f);
		Util.SetPanelSize(panel);

		if( springPanel == null )
		{
			springPanel = panel.transform.GetComponent<SpringPanel>();
		}

		if( springPanel != null )
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}
}
