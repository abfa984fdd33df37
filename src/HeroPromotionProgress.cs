/*
 * Plays a two-second progress bar for a hero promotion, then shows the result and raises the
 * hero's grade. Show pauses the game, resets the bar, hides the result and the button, and starts
 * the coroutine. AddStar runs 0.1 s in, before the grade changes, so its rows show the old grade
 * and the grade plus one. When the bar fills, the coroutine raises the grade, adds a skill at
 * grades 3 and 5, refreshes the hero info screen and completes the HeroPromote mission if it is
 * current.
 */
using UnityEngine;
using System.Collections;

public class HeroPromotionProgress : MonoBehaviour {
    public UIProgressBar progress;
    public GameObject result;
    public GameObject button;
    public UISprite[] icon;
    public UIGrid[] grid;
    public UILabel buttonLabel;
    
    private UserCharacterInfo hero;
    
    public void Show(UserCharacterInfo hero) {
        this.hero = hero;
        buttonLabel.text = Locale.Text("확인");
        
        SingletonMono_Destroyable<GameManager>.Instance.SetPause(true);
        // The bar starts at 0 with the result panel and the button hidden; the coroutine reveals
        // them only after the bar is full.
        progress.value = 0;
        progress.gameObject.SetActive(true);
        result.gameObject.SetActive(false);
        button.SetActive(false);
        icon[0].spriteName = hero.GetPortrait();
        icon[1].spriteName = hero.GetPortrait();
        Util.DestroyChild(grid[0].gameObject);
        Util.DestroyChild(grid[1].gameObject);
        Invoke("AddStar", 0.1f);
        StartCoroutine(coUpdateProgress());
    }
    
    private void AddStar() {
        for (int i = 0; i < hero.GetGrade(); i++) {
            GameObject starItem = Util.CreateGameObject(eGamePrefabType.UI, "StarItem");
            starItem.transform.SetParent(grid[0].transform);
            starItem.transform.localScale = new Vector3(1f, 1f, 1f);
            starItem.transform.localPosition = Vector3.zero;
            UISprite sp = starItem.GetComponent<UISprite>();
            sp.width = 15;
            sp.height = 15;
            sp.depth = 12;
        }
        
        for (int i = 0; i < hero.GetGrade() + 1; i++) {
            GameObject starItem = Util.CreateGameObject(eGamePrefabType.UI, "StarItem");
            starItem.transform.SetParent(grid[1].transform);
            starItem.transform.localScale = new Vector3(1f, 1f, 1f);
            starItem.transform.localPosition = Vector3.zero;
            UISprite sp = starItem.GetComponent<UISprite>();
            sp.width = 15;
            sp.height = 15;
            sp.depth = 12;
        }
        
        grid[0].Reposition();
        grid[1].Reposition();
    }
    
    private IEnumerator coUpdateProgress() {
        float aniTime = 2f;
        float sumTime = 0f;
        while (true) {
            // Clamping to aniTime lets the bar end at exactly 1 and the equality test stop the
            // loop; at 1.98 s, a 0.05 s frame gives 2.0 instead of 2.03.
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0f, aniTime);
            progress.value = sumTime / aniTime;
            yield return null;
            if (aniTime == sumTime) {
                break;
            }
        }
        
        progress.gameObject.SetActive(false);
        result.gameObject.SetActive(true);
        button.SetActive(true);
        
        // The grade goes up by one here and only here; reaching grade 3 or 5 refreshes the skill
        // list UI and adds a skill to the hero's unit.
        hero.IncreaseGrade();
        if (hero.GetGrade() == 3 || hero.GetGrade() == 5) {
            SingletonMono_Destroyable<HeroUI>.Instance.heroInfoUI.skillList.UpdateSkill();
            SingletonMono_Destroyable<UnitManager>.Instance.GetHero(hero).AddNewSkill();
        }
        SingletonMono_Destroyable<HeroUI>.Instance.heroInfoUI.UpdateInfo();
		
		// The HeroPromote mission counts as done once the promotion finishes, and its arrow is
		// hidden.
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroPromote) {
			SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
			SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
		}
    }
}
