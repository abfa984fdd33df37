/*
 * Bottom menu bar that switches between the main content screens. Init collects the iMenu
 * component of each content object, applies a font change for Traditional Chinese, sets the button
 * labels and opens Hero. ShowMenu hides every menu and resets every button color, then shows and
 * highlights the chosen one. It also hides the inventory sub-windows and the PvP level selector.
 * Choosing Hero again while the hero main view is open only shows the quest arrow. ShowArrow
 * points the selection arrow at a menu button, with exceptions for PvP outside a PvP game and for
 * the first check while on Hero.
 */
using UnityEngine;
using Server1;

public class MainMenu : SingletonMono_Destroyable<MainMenu>
{
    public UIButton[]               menuButton;
    public UISprite[]               menuButtonSprite;
    public UISprite[]               activeFrame;
    public UILabel[]                menuButtonLabel;
    public GameObject[]             menuContent;
    public iMenu[]                  menuItem;
    
    /// <summary>
    /// Max stands for "nothing shown yet", so the first ShowMenu call never matches the Hero early
    /// return.
    /// </summary>
    private eMainManu currentMenu = eMainManu.Max;
    
    private bool firstCheck = false;
    
    public void Init()
    {
        // menuButton, menuButtonSprite and menuButtonLabel are indexed in parallel with
        // menuContent, and each index equals the matching eMainManu value.
        menuItem = new iMenu[menuContent.Length];

        for(int i=0; i<menuContent.Length; i++)
        {
            menuItem[i] = menuContent[i].GetComponent<iMenu>();
            
            // 중국어인 경우
            if(Locale.Instance.GetCurrentSupportLanguage() == eSupportLanguage.ChineseTreditional)
            {
                menuButtonLabel[i].trueTypeFont = UIManager.Instance.trajanTextFont;
                menuButtonLabel[i].spacingX = -2;
            }
        }
        
        menuButtonLabel[(int)eMainManu.Hero].text       = Locale.Text("영웅");
        menuButtonLabel[(int)eMainManu.Quest].text      = Locale.Text("퀘스트");
        menuButtonLabel[(int)eMainManu.Inventory].text  = Locale.Text("가방");
        menuButtonLabel[(int)eMainManu.Artifact].text   = Locale.Text("유물");
        menuButtonLabel[(int)eMainManu.PvP].text        = Locale.Text("대전");
        menuButtonLabel[(int)eMainManu.Store].text      = Locale.Text("상점");
        
        // 최초 시작화면은 영웅
        ShowMenu(eMainManu.Hero);
    }
    
    public void ShowMenu(eMainManu menu, bool reload = false)
    {
        SelectArrow.Instance.DoHide();
        MissionManager.Instance.UpdateInfo();

        // 현재 상태가 영웅화면이면서 메뉴가 우측의 영웅의 스킬인 경우
        if(currentMenu == menu && menu == eMainManu.Hero && HeroUI.Instance.main.activeSelf)
        {
            HeroUI.Instance.ShowQuestArrow();
            return;
        }
        
        HeroUI.Instance.skillUI.gameObject.SetActive(false);
        
        currentMenu = menu;
        
        // 메뉴 컨텐츠 모두 숨기기
        // 현재 선택중인 UI 만 보이도록 수정
        for(int i=0; i<menuItem.Length; i++)
        {
            menuItem[i].Hide();
            
            menuButton[i].defaultColor = Color.white;
        }
        
        // The reload flag is passed straight to the chosen menu's Show.
        menuItem[(int)menu].Show(reload);
        
        // Unity colors take 0 to 1 components, so each byte value is divided by 255.
        menuButton[(int)menu].defaultColor = new Color(225f / 255f, 200f / 255f, 150f / 255f); // (225, 200, 150)
        
        // 인벤토리류 서브 UI 숨기기
        InventoryUI.Instance.HideAll();

        // 대전 난이도 선택창 처리 - 항상 숨김
        PvPUI.Instance.selectDungeonLevel.SetHide();
    }
    
    public void ShowArrow(eMainManu menu)
    {
        // PVE 에서는 PVP 텝의 화살표 표시 안함
        if(menu == eMainManu.PvP && GameManager.Instance.GetCurrentGameType() != eGameType.PvP)
        {
            return;
        }
        
        // 퀘스트가 없는 결재 바로 끝나는 경우에 지워짐
        if(currentMenu == eMainManu.Hero && !firstCheck)
        {
            firstCheck = true;
            
            // 영웅 메뉴
            if(HeroUI.Instance.main.activeSelf)
            {
                return;    
            }
        }
        
        SelectArrow.Instance.DoShow(menuButtonSprite[(int)menu].gameObject, 300);
    }
    
    // 영웅 선택
    public void OnClick_Hero()
    {
        SoundManager.PlayButtonClick();
        ShowMenu(eMainManu.Hero);
    }
    
    // 퀘스트 선택
    public void OnClick_Quest()
    {
        SoundManager.PlayButtonClick();
        ShowMenu(eMainManu.Quest);
    }
    
    // 인벤토리 선택
    public void OnClick_Inventory()
    {
        SoundManager.PlayButtonClick();
        ShowMenu(eMainManu.Inventory);
    }
    
    // 알티팩트 선택
    public void OnClick_Artifact()
    {
        SoundManager.PlayButtonClick();
        ShowMenu(eMainManu.Artifact);
    }
    
    // PVP 선택
    public void OnClick_PvP()
    {
        SoundManager.PlayButtonClick();
        ShowMenu(eMainManu.PvP);
    }
    
    // 상점 선택 
    public void OnClick_Store()
    {
        SoundManager.PlayButtonClick();
        ShowMenu(eMainManu.Store);
    }
    
    /// <summary>
    /// Enables or disables every menu button together, without changing which menu is shown.
    /// </summary>
    public void SetEnable(bool enable)
    {
        for(int i=0; i<menuButton.Length; i++)
        {
            menuButton[i].isEnabled = enable;
        }
    }
    
    public eMainManu GetCurrentMenu()
    {
        return currentMenu;
    }
}
