/*
 * Fills a grid with one skill row for each skill of the given hero, then resets the scroll panel
 * to its start. Show and UpdateSkill clear the grid at once but build the rows 0.1 seconds later
 * through Invoke, so skillList is empty or stale during that gap. Only the first row is asked to
 * show the quest arrow.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;

public class HeroInfoSkillList : MonoBehaviour
{
	public UIPanel panel;
	public UIGrid grid;

	private SpringPanel springPanel;
	private UserCharacterInfo hero;
	private List<HeroInfoSkillItem> skillList = new List<HeroInfoSkillItem>();

	public void Show(UserCharacterInfo hero)
	{
		this.hero = hero;
		UpdateSkill();
	}

	public void UpdateSkill()
	{
		// Drops any pending AddSkill, so quick repeated calls build the rows only once.
		CancelInvoke();

		Util.DestroyChild(grid.gameObject);
		Invoke("AddSkill", 0.1f);
	}

	void AddSkill()
	{
		skillList.Clear();

		List<SkillDataClass> skillData = hero.GetSkillList();

		for (int i=0; i<skillData.Count; i++)
		{
			// The cast throws if an entry is not a SkillData.
			SkillData skill = (SkillData) skillData[i];

			GameObject obj = Util.CreateGameObject(eGamePrefabType.UI, "HeroInfoSkillItem");
			obj.transform.SetParent(grid.transform);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = Vector3.zero;

			HeroInfoSkillItem item = obj.GetComponent<HeroInfoSkillItem>();
			item.Init(skill);

			skillList.Add(item);
		}

		ShowQuestArrow();
		ResetView();
	}

	public void ShowQuestArrow()
	{
		if (!gameObject.activeSelf)
			return;

		if (skillList.Count > 0)
		{
			skillList[0].ShowQuestArrow();
		}
	}

	void ResetView()
	{
		grid.Reposition();
		panel.transform.localPosition = new Vector3(0f, 0f, 0f);
        panel.clipOffset = new Vector2(0, -134.96f);
		Util.SetPanelSize(panel);

		if (springPanel == null)
			springPanel = panel.transform.GetComponent<SpringPanel>();

		// Stopping the spring and aiming it at the reset position keeps an animation in progress
		// from pulling the panel back to its old scroll offset.
		if (springPanel != null)
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}
}
