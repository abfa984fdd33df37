/*
 * Shows a hero's skills in battle as two pooled rows: owned skills as HeroSkillItem buttons in
 * grid 1, and queued ready skills as HeroSkillReadyItem icons in grid 0. HeroSkillUI.SetHero
 * clears the old unit's ready skills and rebuilds both rows with coroutines. Each coroutine
 * returns the old pooled objects, waits a frame and fetches new ones, and BattleUpdate forwards to
 * every owned item. Each HeroSkillItem subscribes to its skill's ready event in Init and is
 * unsubscribed with ReleaseEvent before it goes back to the pool. A tap casts a ready manual
 * skill, and holding for 0.5 s toggles auto casting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroSkillItem : MonoBehaviour {
    public UISprite icon;
    public UILabel remainTime;
    public UISprite progress;
    public UISprite readyIcon;
    public GameObject auto;
    public AnimationCurve curve;
	
	private SkillData skill;
	/// <summary>
	/// startPress and sumTime track a press in progress; Update adds frame time to sumTime until it
	/// reaches 0.5 s and then treats the press as a long press.
	/// </summary>
	private bool startPress;
	private float sumTime;
	private UserCharacterInfo hero;
    	
	public void Init(SkillData skill, UserCharacterInfo hero) {
        this.skill = skill;
		this.hero = hero;
        // Init subscribes on every call, and coAddHaveSkillList calls ReleaseEvent on each item
        // before returning it to the pool, so a reused item is subscribed only once.
        skill.skillReadyEvent += Skill_skillReadyEvent;
        
		// The base icon, the fill overlay and the ready flash all show the same sprite, so
		// progress.fillAmount acts as a cooldown mask over the icon.
		icon.atlas = skill.atlas;
        icon.spriteName = skill.icon;
        progress.atlas = skill.atlas;
        progress.spriteName = skill.icon;
        readyIcon.atlas = skill.atlas;
        readyIcon.spriteName = skill.icon;
		auto.SetActive(false);
		auto.SetActive(skill.IsAuto());
        remainTime.gameObject.SetActive(false);
        remainTime.gameObject.SetActive(true);
        
        UpdateProgress();
	}
    
    public void BattleUpdate() {
        UpdateProgress();
    }
    
	void Update() {
		if (!startPress) {
			return;
		}
		
		// Once sumTime reaches 0.5, LongPress clears startPress, so a held press fires only once
		// and the later OnRelease returns early.
		if (sumTime < 0.5f) {
			sumTime += Time.deltaTime;
		} else {
			LongPress();
		}
	}
    
    private bool IsHeroNullOrDead() {
        Unit unit = SingletonMono_Destroyable<UnitManager>.Instance.GetHero(hero);
        if (unit == null) return true;
        return unit.IsDead();
    }
    
    public void UpdateProgress() {
        // A ready manual skill shows a full overlay if it is queued and a clear one if not.
        // Otherwise, a queued skill or a missing or dead hero gives a full overlay with no text.
        // In every other case the fill is 1 minus the cooldown ratio, with the remaining time
        // shown; a ratio of 0.25 gives 0.75.
        if (skill.IsReady() && !skill.IsAuto()) {
            if (skill.GetQueueingSkillToUse()) {
                progress.fillAmount = 1f;
            } else {
                remainTime.text = string.Empty;
                progress.fillAmount = 0f;
            }
        } else if (skill.GetQueueingSkillToUse() || IsHeroNullOrDead()) {
            progress.fillAmount = 1f;
            remainTime.text = string.Empty;
        } else {
            progress.fillAmount = 1f - skill.GetCoolTimeRatio();
            remainTime.text = skill.GetRemainTime().ToString();
        }
    }
    
    private void Skill_skillReadyEvent(SkillData skill) {
        // Clears the overlay at once, but plays the flash only when the item is active, because
        // Unity does not start coroutines on inactive objects.
        progress.fillAmount = 0f;
        remainTime.text = string.Empty;
        
        if (gameObject == null) return;
        if (!gameObject.activeInHierarchy) return;
        StartCoroutine(coReadySkill());
    }
    
    private void OnDisable() {
        // Stopping the coroutines here could leave the flash half drawn, so the ready icon is
        // hidden as well.
        StopAllCoroutines();
        readyIcon.gameObject.SetActive(false);
    }
    
    private IEnumerator coReadySkill() {
        readyIcon.transform.localScale = Vector3.one;
        readyIcon.color = Color.white;
        readyIcon.gameObject.SetActive(true);
        yield return null;
        
        float aniTime = 0.5f;
        float sumTime = 0f;
        while (true) {
            // Over 0.5 s the icon grows by the curve value times 0.4 (a curve value of 1 gives
            // scale 1.4) while alpha falls from 1 to 0; the clamp lets the equality test end the
            // loop.
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0f, aniTime);
            float ratio = sumTime / aniTime;
            float scale = curve.Evaluate(ratio) * 0.4f;
            readyIcon.transform.localScale = new Vector3(1f + scale, 1f + scale, 1f);
            readyIcon.color = new Color(1f, 1f, 1f, 1f - ratio);
            if (sumTime == aniTime) {
                break;
            }
            yield return null;
        }
        readyIcon.gameObject.SetActive(false);
        yield return null;
    }
	
	public void OnPress() {
		SoundManager.PlayButtonClick();
		// A press only arms the timer; Update decides long presses and OnRelease decides taps.
		startPress = true;
	}
	
	public void OnRelease() {
		if (!startPress) {
			return;
		}
		startPress = false;
		sumTime = 0f;
		
		// Releasing does nothing when the hero's unit is missing or dead.
		if (IsHeroNullOrDead()) {
            return;
        }
        if (!skill.IsAuto()) {
            if (sumTime < 0.5f) {
                // A tap casts the skill through its caster only if the skill is ready and not
                // already queued; on an auto skill, a tap only shows a hint toast.
                if (skill.IsReady() && !skill.GetQueueingSkillToUse()) {
                    skill.GetCaster().CastSkill(skill);
                }
            }
        } else {
            SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("스킬 아이콘을 길게 터치하면 자동 사용 유무를 설정할 수 있습니다."));
        }
	}

	private void LongPress() {
		startPress = false;
		sumTime = 0f;
		// A long press flips auto mode, shows a toast for the new state and syncs the auto marker.
		skill.SetAuto(!skill.IsAuto());
		if (skill.IsAuto()) {
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("스킬 자동 시전이 활성화 되었습니다."));
		} else {
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("스킬 자동 시전이 비활성화 되었습니다."));
		}
		auto.SetActive(skill.IsAuto());
	}
    
    public void ReleaseEvent() {
        skill.skillReadyEvent -= Skill_skillReadyEvent;
    }
}

public class HeroSkillReadyItem : MonoBehaviour {
    public UISprite icon;
    
    public void Init(SkillData skill) {
        // Shows only the icon of a skill from the unit's ready queue.
        icon.atlas = skill.atlas;
        icon.spriteName = skill.icon;
    }
}

public class HeroSkillUI : MonoBehaviour {
    public UIPanel[] panel;
    public UIGrid[] grid;
	
    private UserCharacterInfo hero;
    /// <summary>
    /// Handles of the running rebuild coroutines; each new rebuild stops the previous one, so two
    /// never fill the same grid at once.
    /// </summary>
    private IEnumerator ieAddReadySkillList;
    private IEnumerator ieAddHaveSkillList;
    /// <summary>
    /// Grid children are destroyed only before the first SetHero; after that, both rows are rebuilt
    /// only through the pool lists below.
    /// </summary>
    private bool inited;
    private SpringPanel[] springPanel = new SpringPanel[2];
    private List<HeroSkillItem> haveSkillList = new List<HeroSkillItem>();
    /// <summary>
    /// Pooled objects now placed in each grid, kept so that the next rebuild can return them to the
    /// pool.
    /// </summary>
    private List<PoolingObjectInfo> readySkillPoolingList = new List<PoolingObjectInfo>();
    private List<PoolingObjectInfo> haveSkillPoolingList = new List<PoolingObjectInfo>();
    
    public void SetHero(UserCharacterInfo hero) {
        // 이전 영웅 레디 스킬들 초기화
        if (this.hero != null) {
            Unit heroUnit = SingletonMono_Destroyable<UnitManager>.Instance.GetHero(this.hero);
            if (heroUnit != null) {
                heroUnit.ClearReadySkill();
            }
        }
        
        this.hero = hero;
        if (!inited) {
            Util.DestroyChild(grid[0].gameObject);
            Util.DestroyChild(grid[1].gameObject);
        }
        AddHaveSkillList();
        // The ready row is built from the new hero's unit and is skipped if that unit is missing,
        // dead, or not the hero selected in HeroUI.
        UpdateReadySkillList(SingletonMono_Destroyable<UnitManager>.Instance.GetHero(hero));
        inited = true;
    }
    
    public void BattleUpdate() {
        for (int i = 0; i < haveSkillList.Count; i++) {
            haveSkillList[i].BattleUpdate();
        }
    }
    
    public void UpdateReadySkillList(Unit unit) {
		// Both rebuild entry points return early while the object is inactive, because a coroutine
		// cannot start there.
		if (!gameObject.activeInHierarchy) {
			return;
		}
        if (unit == null) {
            return;
        } else if (unit.IsDead()) {
            return;
        } else if (unit.characterInfo != SingletonMono_Destroyable<HeroUI>.Instance.GetSelectedHero()) {
            return;
        }
        if (ieAddReadySkillList != null) {
            StopCoroutine(ieAddReadySkillList);
        }
        ieAddReadySkillList = coAddReadySkillList(unit);
        StartCoroutine(ieAddReadySkillList);
    }
    
    public void AddHaveSkillList() {
		if (!gameObject.activeInHierarchy) {
			return;
		}
        if (ieAddHaveSkillList != null) {
            StopCoroutine(ieAddHaveSkillList);
        }
        ieAddHaveSkillList = coAddHaveSkillList();
        StartCoroutine(ieAddHaveSkillList);
    }
    
    private IEnumerator coAddHaveSkillList()
    {
        // Old items are unsubscribed from ready events and returned to the pool, and one frame
        // passes before new ones are fetched.
        for (int i = 0; i < haveSkillList.Count; i++) {
            HeroSkillItem item = haveSkillList[i];
            item.ReleaseEvent();
        }
        haveSkillList.Clear();
        for (int i = 0; i < haveSkillPoolingList.Count; i++) {
            PoolingObjectInfo poolingInfo = haveSkillPoolingList[i];
            SingletonMono<PoolingManager>.Instance.ReturnInPooling(poolingInfo);
        }
        haveSkillPoolingList.Clear();
        yield return null;
        List<Server1.SkillDataClass> list = hero.GetSkillList();
        // Each skill from hero.GetSkillList is cast to SkillData and given one pooled item in grid
        // 1, which is tracked in both lists.
        for (int i = 0; i < list.Count; i++) {
            SkillData skillData = (SkillData)list[i];
            PoolingObjectInfo poolingInfo = SingletonMono<PoolingManager>.Instance.GetPoolingObject(eGamePrefabType.UI, "HeroSkillItem");
            poolingInfo.go.transform.SetParent(grid[1].transform);
            poolingInfo.go.transform.localScale = new Vector3(1f, 1f, 1f);
            poolingInfo.go.transform.localPosition = Vector3.zero;
            HeroSkillItem item = poolingInfo.go.GetComponent<HeroSkillItem>();
            item.Init(skillData, hero);
            haveSkillPoolingList.Add(poolingInfo);
            haveSkillList.Add(item);
        }
        yield return null;
        ResetHaveSkillView();
    }
	
    private IEnumerator coAddReadySkillList(Unit unit) {
        for (int i = 0; i < readySkillPoolingList.Count; i++) {
            PoolingObjectInfo poolingInfo = readySkillPoolingList[i];
            SingletonMono<PoolingManager>.Instance.ReturnInPooling(poolingInfo);
        }
        readySkillPoolingList.Clear();
        yield return null;
        List<SkillData> list = unit.readySkillList;
        // Ready icons are rebuilt from the unit's readySkillList, and afterwards every owned
        // item's overlay is refreshed, since queued state changes with that list.
        for (int i = 0; i < list.Count; i++) {
            SkillData skillData = list[i];
            PoolingObjectInfo poolingInfo = SingletonMono<PoolingManager>.Instance.GetPoolingObject(eGamePrefabType.UI, "HeroSkillReadyItem");
            poolingInfo.go.transform.SetParent(grid[0].transform);
            poolingInfo.go.transform.localScale = new Vector3(1f, 1f, 1f);
            poolingInfo.go.transform.localPosition = Vector3.zero;
            HeroSkillReadyItem item = poolingInfo.go.GetComponent<HeroSkillReadyItem>();
            item.Init(skillData);
            readySkillPoolingList.Add(poolingInfo);
        }
        // Update skill cooltime.
        for (int i = 0; i < haveSkillList.Count; i++) {
            HeroSkillItem item = haveSkillList[i];
            item.UpdateProgress();
        }
        yield return null;
        ResetReadySkillView();
    }
    
    /// <summary>
    /// 스크롤뷰 위치 초기화
    /// </summary>
    private void ResetReadySkillView() {
        // Index 0 is the ready row; it resets to x -199.7 with zero clip offset, and its cached
        // SpringPanel is retargeted there.
        int i = 0;
        grid[i].Reposition();
        panel[i].transform.localPosition = new Vector3(-199.7f, 0f, 0f);
        panel[i].clipOffset = new Vector2(0f, 0f);
        
        if (springPanel[i] == null) {
            springPanel[i] = panel[i].transform.GetComponent<SpringPanel>();
        }
        
        if (springPanel[i] != null) {
            springPanel[i].StopAllCoroutines();
            springPanel[i].target = panel[i].transform.localPosition;
        }
    }
    
    private void ResetHaveSkillView() {
        // Index 1 is the owned-skill row; it resets to x 155.8 in the same way as the ready row.
        int i = 1;
        grid[i].Reposition();
        panel[i].transform.localPosition = new Vector3(155.8f, 0f, 0f);
        panel[i].clipOffset = new Vector2(0f, 0f);
        
        if (springPanel[i] == null) {
            springPanel[i] = panel[i].transform.GetComponent<SpringPanel>();
        }
        
        if (springPanel[i] != null) {
            springPanel[i].StopAllCoroutines();
            springPanel[i].target = panel[i].transform.localPosition;
        }
    }
}
