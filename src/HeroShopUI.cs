/*
 * Builds a scrolling list of hero cards from the user's character list. HeroShopUI.Init clears the
 * grid, and 0.1 s later it creates one HeroShopItem for each character returned by
 * GetCharacterList(false), then repositions the grid and resets the scroll panel. Each card shows
 * a portrait, name and job, four stats and a star row that is added after its own delay. Its two
 * click handlers only play the button sound.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;

public class HeroShopItem : MonoBehaviour {
    public UISprite portrait;
    public UILabel title;
    public UISprite attackIcon;
    public UILabel[] statLabel;
    public UIButton button;
    public UILabel amount;
    public UILabel buttonLabel;
    public UIGrid starGrid;
    
    public UserCharacterInfo hero; 
    
    public void Init(UserCharacterInfo hero) {
        this.hero = hero;
        
        // The portrait sprite name is the unit ID as a lowercase string.
        portrait.spriteName = hero.unitID.ToString().ToLower();
        title.text = string.Format("{0}   {1}: {2}", hero.GetHeroName(), Locale.Text("직업"), hero.GetJobName());
        buttonLabel.text = Locale.Text("구매");
        
        // The loop index is cast to eStatType, so the enum's first four values decide which stats
        // appear, and statLabel needs at least four labels.
        for (int i = 0; i < 4; i++) {
            statLabel[i].text = hero.GetTotalStatLongValue((eStatType)i, 0, 1f).ToAbbFormat(true);
        }
        
        Util.DestroyChild(starGrid.gameObject);
        Invoke("CreateStar", 0.1f);
    }
    
    private void CreateStar() {
        // Adds one star per grade; unlike on the promotion screens, the star size is left as the
        // prefab sets it.
        for (int i = 0; i < hero.GetGrade(); i++) {
            GameObject starItem = Util.CreateGameObject(eGamePrefabType.UI, "StarItem");
            starItem.transform.SetParent(starGrid.transform);
            starItem.transform.localScale = new Vector3(1f, 1f, 1f);
            starItem.transform.localPosition = Vector3.zero;
        }
        
        starGrid.Reposition();
    }
    
    public void OnClick_Button1() {
        SoundManager.PlayButtonClick();
    }
    
    public void OnClick_MoreInfo() {
        SoundManager.PlayButtonClick();
    }
}

public class HeroShopUI : MonoBehaviour {
    public UIPanel panel;
    public UIGrid grid;
    
    private SpringPanel springPanel;
    
    public void Init() {
        Util.DestroyChild(grid.gameObject);
        Invoke("AddHeroList", 0.1f);
    }
    
    private void AddHeroList() {
        List<UserCharacterInfo> list = Singleton<DataManager>.Instance.userData.userCharacterData.GetCharacterList(false);
        for (int i = 0; i < list.Count; i++) {
            GameObject heroItem = Util.CreateGameObject(eGamePrefabType.UI, "HeroShopItem");
            heroItem.transform.SetParent(grid.transform);
            heroItem.transform.localScale = new Vector3(1f, 1f, 1f);
            heroItem.transform.localPosition = Vector3.zero;
            HeroShopItem item = heroItem.GetComponent<HeroShopItem>();
            item.Init(list[i]);
        }
        
        ResetView();
    }
    
    public void OnClick_Close() {
        SingletonMono_Destroyable<HeroUI>.Instance.ShowMenu(eHeroMenu.Main);
    }
    
    /// <summary>
    /// 스크롤뷰 위치 초기화
    /// </summary>
    private void ResetView() {
        // Repositions the grid, then moves the panel to a fixed position and clip offset to return
        // the list to its start.
        grid.Reposition();
        
        panel.transform.localPosition = new Vector3(0f, -89.8f, 0f);
        panel.clipOffset = new Vector2(0f, -213.4f);
        
        // The SpringPanel is looked up once and cached. Stopping it and setting its target to the
        // new position keeps it from pulling the panel back to an old spot.
        if (springPanel == null) {
            springPanel = panel.transform.GetComponent<SpringPanel>();
        }
        
        if (springPanel != null) {
            springPanel.StopAllCoroutines();
            springPanel.target = panel.transform.localPosition;
        }
    }
}
