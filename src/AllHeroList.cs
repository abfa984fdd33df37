/*
 * Hero catalogue window that lists every hero and shows the selected one in a detail pane:
 * portrait, weapon and armor icons, skills, an animated stat graph and a jewel purchase prompt.
 * The first Show builds the grid from pooled AllHeroItem objects inside a coroutine; later Shows
 * reuse those items and select the first one again. A selection flows from
 * AllHeroItem.OnClick_Item to SetSelect and then to ShowHero, which fills the pane and schedules
 * AddSkill and ShowGraph through Invoke. The purchase answer comes back through OnResult, which
 * marks the hero purchased, saves, and drives the mission arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class AllHeroList : SingletonMono_Destroyable<AllHeroList>, iMessageBox
{
	public GameObject statGraph;
	public UIPanel mainPanel;
	public UIPanel panel;
	public UIGrid grid;
	public UIGrid skillListGrid;
	public UILabel title;
	public UISprite icon;
	public UILabel heroName;
	public UILabel heroWeapon;
	public UISprite heroWeaponIcon;
	public UILabel heroArmor;
	public UIGrid heroArmorGrid;
	public UISprite[] heroArmorIcon;
	public GameObject purchaseObject;
	public UILabel purchaseLabel;
	public UILabel purchaseAmount;
	public UILabel statTitle;
	public UIPolygon statPolygon;
	public Text[] statType;
	public Text[] statValue;
	public UILabel skillTitle;
	public UILabel heroListTitle;
	public AnimationCurve curve;
	public GameObject purchaseFrame;
	SpringPanel springPanel;
	/// <summary>
	/// The hero shown in the detail pane. ShowHero does nothing when asked for this same hero
	/// again.
	/// </summary>
	UserCharacterInfo selectedHero;
	/// <summary>
	/// Items in grid order. Index 0 is the one selected on each Show.
	/// </summary>
	List<AllHeroItem> allHeroList = new List<AllHeroItem>();
	List<PoolingObjectInfo> poolingList = new List<PoolingObjectInfo>();
	/// <summary>
	/// The running graph animation, kept so that a new selection can stop it before starting
	/// another.
	/// </summary>
	IEnumerator ieUpdateGraph = null;
	/// <summary>
	/// Set on the first Show, so the grid is built only once for the life of this object.
	/// </summary>
	bool inited;

	public void Show()
	{
		// Clearing the selection lets the guard in ShowHero pass, so the first hero's pane is
		// rebuilt on every Show even if that hero was already selected.
		this.selectedHero = null;
		
		panel.depth = mainPanel.depth + 1;

		Util.SetTitleFont (title);
		title.text = Locale.Text ("영웅 도감");
		purchaseLabel.text = Locale.Text ("구입");
		statTitle.text = Locale.Text ("- 기본 스텟");
		skillTitle.text = Locale.Text ("- 보유 스킬");
		heroListTitle.text = Locale.Text ("- 영웅 목록");

		// Entry 0 is skipped here because its name depends on the selected hero's job; ShowHero
		// sets it.
		this.statType [1].text = Util.GetStatName (Server1.eStatType.Stamina, true);
		this.statType [2].text = Util.GetStatName (Server1.eStatType.Defence, true);
		this.statType [3].text = Util.GetStatName (Server1.eStatType.MagicDefence, true);
		this.statType [4].text =  Util.GetStatName (Server1.eStatType.Haste, true);
		this.statType [5].text = Util.GetStatName (Server1.eStatType.Cooltime, true);
		this.statType [6].text = Util.GetStatName (Server1.eStatType.Tough, true);
		this.statType [7].text = Util.GetStatName (Server1.eStatType.Critical, true);

		if (this.inited == false)
		{
			this.inited = true;
			StartCoroutine ("coAddHeroList");
		} 
		else
		{
			UpdateItem ();
		}
	}

	IEnumerator coAddHeroList()
	{
		this.allHeroList.Clear ();
		Util.DestroyChild (grid.gameObject);
		yield return null;
			
		List<UserCharacterInfo> list = Singleton<DataManager>.Instance.userData.userCharacterData.GetAllCharacterList();

		for (int i = 0; i < list.Count; i++) 
		{
			PoolingObjectInfo item = SingletonMono<PoolingManager>.Instance.GetPoolingObject (eGamePrefabType.UI, "AllHeroItem");
			item.SetParent (grid.transform);

			AllHeroItem allHero = item.go.GetComponent<AllHeroItem> ();
			allHero.Init (list [i]);

			// The first hero is selected while the list is still being built. At that point
			// allHeroList is still empty, so there are no other items to deselect.
			if (i == 0) {
				SetSelect (allHero);
			}

			this.allHeroList.Add (allHero);
			this.poolingList.Add (item);
		}

		// ResetView runs after SetSelect, so the ShowQuestArrow it schedules is not removed by the
		// CancelInvoke inside ShowHero.
		ResetView ();
	}

	void UpdateItem()
	{
		for(int i = 0; i < this.allHeroList.Count; i++)
		{
			AllHeroItem item = this.allHeroList [i];
				
			// Only the first item is passed to SetSelect; that call clears the frame on every
			// other item.
			if (i == 0) 
			{
				SetSelect (item);
			}
		}

		ResetView ();
	}

	void ResetView()
	{
		grid.Reposition ();

		panel.transform.localPosition = new Vector3 (0f, -66.7f, 0f);
		panel.clipOffset = new Vector2 (0f, -0.5f);

		if (springPanel == null) 
		{
			springPanel = panel.transform.GetComponent<SpringPanel> ();
		}

		if (springPanel != null) 
		{
			springPanel.StopAllCoroutines ();
			springPanel.target = panel.transform.localPosition;
		}

		// Points the mission arrow after half a second. The CancelInvoke in ShowHero drops this if
		// a different hero is selected before then.
		Invoke ("ShowQuestArrow", 0.5f);
	}

	void ShowQuestArrow()
	{
		for (int i = 0; i < this.allHeroList.Count; i++) 
		{
			AllHeroItem item = this.allHeroList [i];

			// Only the first unpurchased hero in grid order gets the arrow.
			if (item.GetHero ().purchased == false) {
				item.ShowQuestArrow ();
				break;
			}
		}
	}

	void ShowHero(UserCharacterInfo hero)
	{
		if (this.selectedHero == hero) 
		{
			return;
		}

		SingletonMono_Destroyable<SelectArrow>.Instance.DoHide ();
		ResetGraph ();
		// CancelInvoke drops every pending Invoke on this object (AddSkill, ShowGraph and
		// ShowQuestArrow) left from an earlier selection, so none of them runs against the new
		// hero.
		CancelInvoke ();

		this.selectedHero = hero;
		this.statType [0].text = Util.GetStatName (Server1.eStatType.Attack, hero.GetJob());

		purchaseObject.SetActive(!hero.purchased);
		icon.spriteName = hero.GetPortrait ();
		heroName.text = string.Format ("{0} - {1}", hero.GetHeroName(), hero.GetJobName());

		heroWeapon.text = string.Format ("{0}: {1}", Locale.Text ("주무기"), Util.GetWeaponString (hero.GetJob ()));
		heroArmor.text = string.Format ("{0}: {1}", Locale.Text ("방어구"), Util.GetArmorString (hero.GetJob ()));

		heroWeaponIcon.spriteName = Util.GetWeaponIcon (hero.GetJob ());
		heroWeaponIcon.GetComponent<UIButton> ().normalSprite = heroWeaponIcon.spriteName;

		eArmorType armorType = Util.GetArmorType (hero.GetJob ());

		// Shows the first N armor icons, where N is the integer value of the armor type. For a
		// value of 2, icons 0 and 1 are active and icons 2 and 3 are hidden.
		for(int i = 1; i <= 4; i++)
		{
			if (i <= (int)armorType) 
			{
				heroArmorIcon [i - 1].gameObject.SetActive (true);
			} 
			else 
			{
				heroArmorIcon [i - 1].gameObject.SetActive (false);
			}
		}

		heroArmorGrid.Reposition ();
		purchaseAmount.text = hero.GetAmountForPurchase ().ToString ();
		Util.DestroyChild (skillListGrid.gameObject);
		// Skills and the graph are filled in later, at 0.1 and 0.25 seconds. Both read
		// selectedHero when they run.
		Invoke ("AddSkill", 0.1f);
		Invoke ("ShowGraph", 0.25f);

		// During the hero purchase mission, the arrow points at the purchase button for an
		// unbought hero, and otherwise at the first unbought hero in the list.
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID () == eMissionID.HeroPurchase) 
		{
			if (hero.purchased == false) 
			{
				SingletonMono_Destroyable<SelectArrow>.Instance.DoShow (this.purchaseFrame, 3000);
			} 
			else 
			{
				ShowQuestArrow ();
			}
		}
	}

	void AddSkill()
	{
		List<Server1.SkillDataClass> skillList = this.selectedHero.GetAllSkillList ();

		for (int i = 0; i < skillList.Count; i++) 
		{
			// Each entry is cast to SkillData, so the list must hold SkillData instances.
			SkillData skill = (SkillData)skillList[i];

			GameObject prefab = Util.CreateGameObject (eGamePrefabType.UI, "SkillItem");
			prefab.transform.SetParent (skillListGrid.transform);
			prefab.transform.localScale = new Vector3 (1f, 1f, 1f);
			prefab.transform.localPosition = Vector3.zero;

			SkillItem item = prefab.GetComponent<SkillItem> ();
			item.Init (skill);
		}

		skillListGrid.Reposition ();
	}

	void ShowGraph()
	{
		this.statGraph.SetActive (true);

		// Stops any unfinished animation, so two coroutines never write to the labels and polygon
		// at the same time.
		if (ieUpdateGraph != null) 
		{
			StopCoroutine (ieUpdateGraph);
		}

		ieUpdateGraph = coUpdateGraph ();
		StartCoroutine (ieUpdateGraph);
	}

	IEnumerator coUpdateGraph()
	{
		float aniTime = 0.2f;
		float sumTime = 0f;

		while (true) 
		{
			// sumTime is clamped, so it lands exactly on aniTime, and the check after the yield
			// then ends the loop. With 0.05-second frames the steps are 0.05, 0.1, 0.15 and 0.2,
			// giving four updates; the last one uses curve(1).
			sumTime = Mathf.Clamp (sumTime + Time.deltaTime, 0f, aniTime);
			float value = this.curve.Evaluate (sumTime / aniTime);

			// The first four stats are floored to whole numbers after scaling. With an attack of
			// 250 and a curve value of 0.5, the label reads 125.
			statValue [0].text = Mathf.FloorToInt (GetDefaultStatLongValue (Server1.eStatType.Attack) * value).ToString ();
			statValue [1].text = Mathf.FloorToInt (GetDefaultStatLongValue (Server1.eStatType.Stamina) * value).ToString ();
			statValue [2].text = Mathf.FloorToInt (GetDefaultStatLongValue (Server1.eStatType.Defence) * value).ToString ();
			statValue [3].text = Mathf.FloorToInt (GetDefaultStatLongValue (Server1.eStatType.MagicDefence) * value).ToString ();
			statValue [4].text = string.Format ("{0}%", (this.selectedHero.GetDefaultStatFloatValuePercentage (Server1.eStatType.Haste) * value).ToDecimalPointFormat (0));
			statValue [5].text = string.Format ("{0}%", (this.selectedHero.GetDefaultStatFloatValuePercentage (Server1.eStatType.Cooltime) * value).ToDecimalPointFormat (0));
			statValue [6].text = string.Format ("{0}%", (this.selectedHero.GetDefaultStatFloatValuePercentage (Server1.eStatType.Tough) * value).ToDecimalPointFormat (0));
			statValue [7].text = string.Format ("{0}%", (this.selectedHero.GetDefaultStatFloatValuePercentage (Server1.eStatType.Critical) * value).ToDecimalPointFormat (0));

			// Each vertex distance is a base stat grade divided by 5. A grade of 5 reaches full
			// length and a grade of 3 reaches 0.6 at the end. The vertices take the grades in a
			// fixed, non-sequential index order.
			this.statPolygon.VerticesDistances [0] = this.selectedHero.baseStatGrade [3] / 5f * value;
			this.statPolygon.VerticesDistances [1] = this.selectedHero.baseStatGrade [8] / 5f * value;
			this.statPolygon.VerticesDistances [2] = this.selectedHero.baseStatGrade [6] / 5f * value;
			this.statPolygon.VerticesDistances [3] = this.selectedHero.baseStatGrade [11] / 5f * value;
			this.statPolygon.VerticesDistances [4] = this.selectedHero.baseStatGrade [7] / 5f * value;
			this.statPolygon.VerticesDistances [5] = this.selectedHero.baseStatGrade [2] / 5f * value;
			this.statPolygon.VerticesDistances [6] = this.selectedHero.baseStatGrade [0] / 5f * value;
			this.statPolygon.VerticesDistances [7] = this.selectedHero.baseStatGrade [1] / 5f * value;
			this.statPolygon.UpdateGraph ();

			yield return null;
			
			if(sumTime == aniTime)
			{
				break;
			}
		}

		ieUpdateGraph = null;
	}

	int GetDefaultStatLongValue(Server1.eStatType stat)
	{
		return (int)this.selectedHero.GetDefaultStatLongValue (stat);
	}

	void ResetGraph()
	{
		for (int i = 0; i < this.statValue.Length; i++) 
		{
			// Labels 0 to 3 reset to whole numbers and the rest to percentages, matching the
			// formats that coUpdateGraph writes.
			if (i < 4) {
				statValue [i].text = "0";
			} else {
				statValue [i].text = "0%";
			}
		}

		for (int i = 0; i < this.statPolygon.VerticesDistances.Length; i++) 
		{
			this.statPolygon.VerticesDistances [i] = 0f;
		}

		this.statPolygon.UpdateGraph ();
	}

	public void Close()
	{
		SoundManager.PlayButtonClick ();
		this.statGraph.SetActive (false);
		SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox (eMessageBoxResult.Cancel);
	}

	public void OnClick_Purchase()
	{
		SoundManager.PlayButtonClick ();
		// Asks for a jewel cost confirmation. The answer arrives in OnResult with the type
		// NeedAssetQuestion.
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this
			, eMessageBoxType.NeedAssetQuestion
			, Server1.eAssetType.Jewel
			, (long)this.selectedHero.GetAmountForPurchase()
			, Locale.Text ("영웅 구입")
			, Locale.Text ("해당 영웅을 구입할까요?")
			, Locale.Text ("취소")
			, Locale.Text ("구입"));
	}

	public void SetSelect(AllHeroItem selectItem)
	{
		// Clears every frame before marking the chosen item, so only that item keeps its frame.
		for(int i = 0; i < this.allHeroList.Count; i++)
		{
			AllHeroItem item = this.allHeroList [i];
			item.SetSelect (false);
		}

		selectItem.SetSelect (true);
		ShowHero (selectItem.GetHero ());
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		if (messageBoxType == eMessageBoxType.NeedAssetQuestion) 
		{
			if (result == eMessageBoxResult.OK) 
			{
				// On OK, the hero is flagged as bought, the achievement count rises, the purchase
				// button is hidden, and the matching grid item updates its frame.
				this.selectedHero.purchased = true;
				Singleton<DataManager>.Instance.IncreaseArchivementCount (eArchivementID.TeamMember);
				SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("영웅을 구매했습니다."));
				this.purchaseObject.SetActive (false);

				for (int i = 0; i < this.allHeroList.Count; i++) 
				{
					AllHeroItem item = this.allHeroList [i];

					if (item.GetHero () == this.selectedHero) 
					{
						item.UpdatePurchaseFrame ();
						break;
					}
				}
					
				if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID () == eMissionID.HeroPurchase) {
					SingletonMono_Destroyable<SelectArrow>.Instance.DoHide ();
					SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission (true);
				}

				// Forces a save so the purchase is stored at once.
				Singleton<DataManager>.Instance.ForceSaveData();
			} 
			else 
			{
				// On cancel, the arrow returns to the purchase button while the mission is still
				// open and the hero is still unbought.
				if (this.selectedHero != null && this.selectedHero.purchased == false && SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID () == eMissionID.HeroPurchase) {
					SingletonMono_Destroyable<SelectArrow>.Instance.DoShow (this.purchaseFrame, 3000);
				}
			}
		}
	}

	public void HideStatGraph()
	{
		if(this.statGraph == null)
		{
			return;
		}

		this.statGraph.SetActive (false);
	}

	public void OnClick_Weapon()
	{
		SoundManager.PlayButtonClick ();
		SingletonMono_Destroyable<ToolTip>.Instance.Show (heroWeaponIcon.gameObject, Util.GetWeaponString (this.selectedHero.GetJob ()), ePosDirection.Auto);
	}

	public void OnClick_Armor1()
	{
		SoundManager.PlayButtonClick ();
		// Each armor button names one armor type whatever the hero is. The four buttons map to
		// Fabric, Leather, Chain and Plate in icon order.
		SingletonMono_Destroyable<ToolTip>.Instance.Show (heroArmorIcon[0].gameObject, Util.GetArmorTypeString (eArmorType.Fabric), ePosDirection.Auto);
	}

	public void OnClick_Armor2()
	{
		SoundManager.PlayButtonClick ();
		SingletonMono_Destroyable<ToolTip>.Instance.Show (heroArmorIcon[1].gameObject, Util.GetArmorTypeString (eArmorType.Leather), ePosDirection.Auto);
	}

	public void OnClick_Armor3()
	{
		SoundManager.PlayButtonClick ();
		SingletonMono_Destroyable<ToolTip>.Instance.Show (heroArmorIcon[2].gameObject, Util.GetArmorTypeString (eArmorType.Chain), ePosDirection.Auto);
	}

	public void OnClick_Armor4()
	{
		SoundManager.PlayButtonClick ();
		SingletonMono_Destroyable<ToolTip>.Instance.Show (heroArmorIcon[3].gameObject, Util.GetArmorTypeString (eArmorType.Plate), ePosDirection.Auto);
	}
}
