/*
 * Fills and drives a promotion dialog for one hero. Show stores the hero and writes the localized
 * labels, the portraits, the skills at indexes 3 and 4 of the hero's full skill list, and the
 * gold, essence and material costs, then uses Invoke to schedule the star rows and a mission
 * arrow. UpdateInfo refreshes the owned and required material counts, and it runs again whenever
 * an ItemShop message box reports back through OnResult. OnClick_Process checks gold, then
 * essence, then material, and stops with a confirm box at the first shortfall. If all three pass,
 * it deducts them, closes the box and, half a second later, opens the progress box for the same
 * hero.
 */
using UnityEngine;
using Server1;

public class HeroPromotion : MonoBehaviour, iMessageBox {
    public UILabel title;
    public UISprite[] heroPortrait;
    public UIGrid[] heroStartGrid;
    public UILabel[] uprgradeInfo;
    public UISprite[] skillIcon;
    public Item[] materialItem;
    public UILabel[] materialAmount;
    public UILabel info;
    public UILabel cancel;
    public UILabel ok;
    public UIButton okButton;
    public GameObject[] selectFrame;
    
    /// <summary>
    /// Hero passed to Show; every later handler reads costs, grade and skills from it, so Show must
    /// run before any click handler.
    /// </summary>
    private UserCharacterInfo hero;
    private SkillData skill1;
    private SkillData skill2;
    private ItemInfo essence;
    private ItemInfo material;
    
    public void Show(UserCharacterInfo hero) {
        this.hero = hero;
        
        Util.SetTitleFont(title);
        title.text = Locale.Text("영웅 승급");
        // The four upgrade lines name the same four stats with multipliers 2, 4, 6 and 8; entries
        // 1 and 3 break the line before the fourth stat name.
        uprgradeInfo[0].text = string.Format("{0}, {1}, {2}, {3} {4}", Util.GetStatName(eStatType.Attack, false), Util.GetStatName(eStatType.Stamina, true), Util.GetStatName(eStatType.Defence, true), Util.GetStatName(eStatType.MagicDefence, true), string.Format(Locale.Text("{0}배 증가"), 2));
        uprgradeInfo[1].text = string.Format("{0}, {1}, {2}, \r\n{3} {4}", Util.GetStatName(eStatType.Attack, false), Util.GetStatName(eStatType.Stamina, true), Util.GetStatName(eStatType.Defence, true), Util.GetStatName(eStatType.MagicDefence, true), string.Format(Locale.Text("{0}배 증가"), 4));
        uprgradeInfo[2].text = string.Format("{0}, {1}, {2}, {3} {4}", Util.GetStatName(eStatType.Attack, false), Util.GetStatName(eStatType.Stamina, true), Util.GetStatName(eStatType.Defence, true), Util.GetStatName(eStatType.MagicDefence, true), string.Format(Locale.Text("{0}배 증가"), 6));
        uprgradeInfo[3].text = string.Format("{0}, {1}, {2}, \r\n{3} {4}", Util.GetStatName(eStatType.Attack, false), Util.GetStatName(eStatType.Stamina, true), Util.GetStatName(eStatType.Defence, true), Util.GetStatName(eStatType.MagicDefence, true), string.Format(Locale.Text("{0}배 증가"), 8));
        info.text = Locale.Text("영웅 승급 후 강화 레벨은 그대로 유지됩니다.");
        cancel.text = Locale.Text("취소");
        ok.text = Locale.Text("승급");
        
        // Both portraits use the same sprite; the grade difference is shown only by the two star
        // rows that AddStar builds.
        heroPortrait[0].spriteName = hero.GetPortrait();
        heroPortrait[1].spriteName = hero.GetPortrait();
        
        // Indexes 3 and 4 require the full skill list to hold at least five entries; the cast to
        // SkillData gives access to the atlas and icon here and to the tooltips in OnClick_Skill1
        // and OnClick_Skill2.
        skill1 = (SkillData)hero.GetAllSkillList()[3];
        skillIcon[0].atlas = skill1.GetAtlas();
        skillIcon[0].spriteName = skill1.GetIcon();
        
        skill2 = (SkillData)hero.GetAllSkillList()[4];
        skillIcon[1].atlas = skill2.GetAtlas();
        skillIcon[1].spriteName = skill2.GetIcon();
        
        // Slot 0 shows gold as an asset with the promotion price; slots 1 and 2 hold the essence
        // and material items, whose counts UpdateInfo fills in.
        materialItem[0].SetAsset(eAssetType.Gold);
        materialAmount[0].text = hero.GetPromotionAmount().ToNumberFormat();
        
        essence = hero.GetUpgradeEssence();
        materialItem[1].SetItem(essence, false, false, true, false, false);
        material = hero.GetUpgradeMaterial();
        materialItem[2].SetItem(material, false, false, true, false, false);
        
        // Exactly one frame is lit, indexed by grade minus one, so a grade 2 hero lights frame 1;
        // the grade must be from 1 up to the frame count.
        for (int i = 0; i < selectFrame.Length; i++) {
            selectFrame[i].SetActive(false);
        }
        selectFrame[hero.GetGrade() - 1].SetActive(true);
        
        UpdateInfo();
        
        // Old stars are cleared now, and AddStar fills both grids after a 0.1 s delay instead of
        // in this call.
        Util.DestroyChild(heroStartGrid[0].gameObject);
        Util.DestroyChild(heroStartGrid[1].gameObject);
        Invoke("AddStar", 0.1f);
        
        // The arrow points at the OK button 0.5 s after opening, and only while the current
        // mission is HeroPromote.
        Invoke("ShowQuestArrow", 0.5f);
    }
    
    private void ShowQuestArrow() {
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroPromote) {
			SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(okButton.gameObject);
		}
    }
    
    /// <summary>
    /// Item slots show how many the inventory holds, while the amount labels show how many the
    /// promotion needs, e.g. x3 for a count of 3.
    /// </summary>
    private void UpdateInfo() {
        materialItem[1].SetItemCount(SingletonMono_Destroyable<InventoryManager>.Instance.GetItemCount(materialItem[1].GetItem()));
		materialItem[2].SetItemCount(SingletonMono_Destroyable<InventoryManager>.Instance.GetItemCount(materialItem[2].GetItem()));
        materialAmount[1].text = string.Format("x{0}", hero.GetUpgradeEssenceCount());
        materialAmount[2].text = string.Format("x{0}", hero.GetUpgradeMaterialCount());
    }
    
    private void AddStar() {
        // The first grid shows the current grade and the second shows grade plus one, so a grade 3
        // hero gets rows of 3 and 4 stars.
        for (int i = 0; i < hero.GetGrade(); i++) {
            GameObject starItem = Util.CreateGameObject(eGamePrefabType.UI, "StarItem");
            starItem.transform.SetParent(heroStartGrid[0].transform);
            starItem.transform.localScale = new Vector3(1f, 1f, 1f);
            starItem.transform.localPosition = Vector3.zero;
            UISprite sp = starItem.GetComponent<UISprite>();
            // Each star is forced to 15 by 15 at depth 12, whatever size the prefab has.
            sp.width = 15;
            sp.height = 15;
            sp.depth = 12;
        }
        
        for (int i = 0; i < hero.GetGrade() + 1; i++) {
            GameObject starItem = Util.CreateGameObject(eGamePrefabType.UI, "StarItem");
            starItem.transform.SetParent(heroStartGrid[1].transform);
            starItem.transform.localScale = new Vector3(1f, 1f, 1f);
            starItem.transform.localPosition = Vector3.zero;
            UISprite sp = starItem.GetComponent<UISprite>();
            sp.width = 15;
            sp.height = 15;
            sp.depth = 12;
        }
        
        heroStartGrid[0].Reposition();
        heroStartGrid[1].Reposition();
    }
    
    public void OnClick_Skill1() {
        SoundManager.PlayButtonClick();
        // Shows skill1's name and description next to its icon; OnClick_Skill2 does the same for
        // skill2.
        SingletonMono_Destroyable<ToolTip>.Instance.ShowWindowToolTip(skillIcon[0].gameObject, skill1.GetSkillName(), skill1.GetToolTipSkillDescription(0), ePosDirection.Auto, -0.3f, 0f);
    }
    
    public void OnClick_Skill2() {
        SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<ToolTip>.Instance.ShowWindowToolTip(skillIcon[1].gameObject, skill2.GetSkillName(), skill2.GetToolTipSkillDescription(0), ePosDirection.Auto, -0.3f, 0f);
    }
    
    public void OnClick_ItemPurchase1() {
        SoundManager.PlayButtonClick();
        // Buying gold closes this dialog and opens store tab 3 half a second later, while the
        // essence and material buttons stack an ItemShop box over this dialog instead.
        SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Close);
        Invoke("GoToStore", 0.5f);
    }
    
    private void GoToStore() {
        SingletonMono_Destroyable<MainMenu>.Instance.ShowMenu(eMainManu.Store);
        SingletonMono_Destroyable<StoreUI>.Instance.ShowTab(3);
    }
    
    public void OnClick_ItemPurchase2() {
        SoundManager.PlayButtonClick();
        // Passing this as the listener makes OnResult run when the shop box closes, which rereads
        // the owned counts.
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemShop, materialItem[1].GetItem());
    }
    
    public void OnClick_ItemPurchase3() {
        SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ItemShop, materialItem[2].GetItem());
    }
           
    public void OnClick_Process() {
        SoundManager.PlayButtonClick();
        // Gold, essence and material are checked in that order, so only the first missing resource
        // is reported, and nothing is spent unless all three pass.
        if (!Singleton<DataManager>.Instance.IsEnoughAsset(eAssetType.Gold, hero.GetPromotionAmount())) {
            SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.Gold, hero.GetPromotionAmount());
            return;
        } else if (!SingletonMono_Destroyable<InventoryManager>.Instance.IsEnoughItem(essence, hero.GetUpgradeEssenceCount())) {
            SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughItemConfirm, essence, hero.GetUpgradeEssenceCount());
            return;
        } else if (!SingletonMono_Destroyable<InventoryManager>.Instance.IsEnoughItem(material, hero.GetUpgradeMaterialCount())) {
            SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughItemConfirm, material, hero.GetUpgradeMaterialCount());
            return;
        }
        // Gold is deducted by passing the negated price to UpdateAsset.
        Singleton<DataManager>.Instance.UpdateAsset(eAssetType.Gold, -hero.GetPromotionAmount());
        SingletonMono_Destroyable<InventoryManager>.Instance.ConsumeItem(essence, hero.GetUpgradeEssenceCount());
        SingletonMono_Destroyable<InventoryManager>.Instance.ConsumeItem(material, hero.GetUpgradeMaterialCount());
        // The grade is not raised here; the progress box opened by ShowProgress raises it when its
        // bar completes.
        SingletonMono_Destroyable<MessageBoxManager>.Instance.CloseMessageBox(eMessageBoxResult.Confirm);
        Invoke("ShowProgress", 0.5f);
    }
    
    private void ShowProgress() {
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.HeroPromotionProgress, hero);
    }
    
    /// <summary>
    /// Only ItemShop results trigger a refresh; the results of the not-enough confirm boxes are
    /// ignored.
    /// </summary>
    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go) {
        if (messageBoxType == eMessageBoxType.ItemShop) {
            UpdateInfo();
        }
    }
}
