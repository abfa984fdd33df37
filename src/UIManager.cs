/*
 * Acts as the central UI hub: it holds the cameras, atlases, fonts and panels that other code
 * reaches through the singleton. It initialises the sub-UIs and forwards battle ticks to them. It
 * runs one popup scale animation at a time, and when a popup closes it points the UI camera's
 * input mask back at the UI root or at an open message box. It also tracks which kind of popup is
 * active, slides the top-right menu while rotating its icon, and opens message boxes from the menu
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : SingletonMono_Destroyable<UIManager>, iMessageBox
{
    public Camera mainCamera;
    public Camera uiCamera;
    public UICamera uiCamera2;
    public Camera uiEffectCamera;
    public UIAtlas uiIcon;
    public UIAtlas spellIcon1;
    public UIAtlas spellIcon2;
    public UIAtlas spellIcon3;
    public UIAtlas itemIcon;
    public UIAtlas shopIcon;
    public GameObject battleUI_UnitContainer;
    public GameObject uiEffectContainer;
    public AnimationCurve animationOpenCurve;
    public AnimationCurve animationCloseCurve;
    public Font arialFont;
    public Font defaultFont;
    public Font defaultBoldFont;
    public Font combatTextFont;
    public Font trajanTextFont;
    public PvPInfoUI pvpInfoUI;
    public DungeonInfoUI dungeonInfoUI;
    public UISprite showMoreIcon;
    public GameObject rightMenu;
    public AnimationCurve showMoreCurve;
    /// <summary>
    /// Extra X and Y sizes for screens narrower than the portrait ratio. Init sets them only when
    /// that shortfall is positive.
    /// </summary>
    public int screenXOffsetSize;
    public int screenYOffsetSize;
    /// <summary>
    /// Non-null while a popup animation runs; IsPopupAnimating reads this.
    /// </summary>
    private IEnumerator iePopupAnimation;
    private eLayerType currentLayerType;
    private eActivePopupType prevActivePopupType;
    private eActivePopupType currentActivePopupType;
    private bool pause;
    private bool showMore;
    private IEnumerator ieShowMore;
    /// <summary>
    /// Hidden and shown Y positions of the right menu. Init places the menu at the hidden position.
    /// </summary>
    private float rightMenuHideYPos = -2.7f;
    private float rightMenuShowYPos = -67.18f;

    public void Init()
    {
        this.rightMenu.transform.localPosition = new Vector3(this.rightMenu.transform.localPosition.x, this.rightMenuHideYPos, 0f);
        // 0.5625 is 720/1280. On a 1080x2340 screen the ratio is about 0.4615 and the shortfall
        // about 0.101. That gives an X offset of ceil(72.7) = 73 and a Y offset of ceil(129.2) =
        // 130. Wider screens keep the existing values.
        float portraitRatio = 0.5625f;
        float screenRatio = (float)Screen.width / (float)Screen.height;
        float ratioShortfall = portraitRatio - screenRatio;
        if (ratioShortfall > 0f)
        {
            this.screenXOffsetSize = Mathf.CeilToInt(720f * ratioShortfall);
            this.screenYOffsetSize = Mathf.CeilToInt(1280f * ratioShortfall);
        }
        // Sub-UIs are initialised in this fixed order, ending with the tip ticker and the store.
        SingletonMono_Destroyable<MainMenu>.Instance.Init();
        SingletonMono_Destroyable<HeroUI>.Instance.Init();
        SingletonMono_Destroyable<AssetUI>.Instance.Init();
        SingletonMono_Destroyable<InventoryUI>.Instance.Init();
        SingletonMono_Destroyable<QuestUI>.Instance.Init();
        SingletonMono_Destroyable<ArtifactUI>.Instance.Init();
        SingletonMono_Destroyable<PvPUI>.Instance.Init();
        SingletonMono_Destroyable<TipMassageManager>.Instance.Init();
        SingletonMono_Destroyable<StoreUI>.Instance.Init();
    }

    public void BattleUpdate()
    {
        // Skipped while the game is paused, so these four UIs freeze with it.
        if (SingletonMono_Destroyable<GameManager>.Instance.IsPause())
        {
            return;
        }
        SingletonMono_Destroyable<HeroUI>.Instance.BattleUpdate();
        SingletonMono_Destroyable<InventoryUI>.Instance.BattleUpdate();
        SingletonMono_Destroyable<PvPUI>.Instance.BattleUpdate();
        SingletonMono_Destroyable<QuestUI>.Instance.BattleUpdate();
    }

    public bool IsPopupAnimating()
    {
        return this.iePopupAnimation != null;
    }

    public void PopupAnimation(GameObject go, GameObject child, PopupAnimationType pat)
    {
        // Only one popup animation runs at a time. Starting a new one stops the previous coroutine
        // and leaves its object at whatever scale it had reached.
        if (this.iePopupAnimation != null)
        {
            base.StopCoroutine(this.iePopupAnimation);
            this.iePopupAnimation = null;
        }
        this.iePopupAnimation = this.coPopupAnimation(go, child, pat);
        base.StartCoroutine(this.iePopupAnimation);
    }

    private IEnumerator coPopupAnimation(GameObject go, GameObject child, PopupAnimationType pat)
    {
        // The animation lasts 0.3 s. Open activates the object first so the growth is visible;
        // Close samples the curve from 1 back to 0.
        float aniTime = 0.3f;
        float sumTime = 0f;
        if (pat == PopupAnimationType.Open)
        {
            go.SetActive(true);
        }
        for (; ; )
        {
            // The clamp makes the last step land exactly on aniTime, and the check after the yield
            // lets that frame draw before the loop ends.
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0f, aniTime);
            float v = 0f;
            if (pat == PopupAnimationType.Open)
            {
                v = this.animationOpenCurve.Evaluate(sumTime / aniTime);
            }
            else
            {
                v = this.animationOpenCurve.Evaluate(1f - sumTime / aniTime);
            }
            child.transform.localScale = new Vector3(v, v, 1f);
            yield return null;
            if (sumTime == aniTime)
            {
                break;
            }
        }
        // After closing, input returns to the whole UI root when no message box is open. Otherwise
        // it goes only to the message-box subtree, whose layer is reset so it keeps receiving
        // events.
        if (pat == PopupAnimationType.Close)
        {
            go.SetActive(false);
            if (SingletonMono_Destroyable<MessageBoxManager>.Instance.GetCurrentMessageBoxType() == eMessageBoxType.None)
            {
                this.SetUICameraEventMask(eLayerType.UI);
                Util.SetLayer(GameObject.Find("UI Root").transform, eLayerType.UI);
            }
            else
            {
                this.SetUICameraEventMask(eLayerType.MessageBox);
                Util.SetLayer(GameObject.Find("UI Root/MessageBox").transform, eLayerType.MessageBox);
            }
        }
        this.iePopupAnimation = null;
        yield break;
    }

    public void SetUICameraEventMask(eLayerType layerType)
    {
        this.currentLayerType = layerType;
        // The mask has a single bit for the layer; a layer value of 5 gives 32, so only that layer
        // receives UI events.
        this.uiCamera2.eventReceiverMask = 1 << (int)layerType;
    }

    public void SetCurrentActivePopupType(eActivePopupType popupType)
    {
        // Setting None falls back to the previous type when that was MessageBox or Popup and a
        // message box is still active. For example, with previous Popup and a message box open,
        // current becomes Popup rather than None.
        if (popupType == eActivePopupType.None)
        {
            if (this.prevActivePopupType == eActivePopupType.MessageBox)
            {
                if (SingletonMono_Destroyable<MessageBoxManager>.Instance.IsActiveMessageBox())
                {
                    this.currentActivePopupType = this.prevActivePopupType;
                    return;
                }
            }
            else if (this.prevActivePopupType == eActivePopupType.Popup && SingletonMono_Destroyable<MessageBoxManager>.Instance.IsActiveMessageBox())
            {
                this.currentActivePopupType = this.prevActivePopupType;
                return;
            }
            this.currentActivePopupType = popupType;
            return;
        }
        // Any other type moves the current one into prev, so only one level of history is kept.
        this.prevActivePopupType = this.currentActivePopupType;
        this.currentActivePopupType = popupType;
    }

    public eActivePopupType GetCurrentActivePopupType()
    {
        return this.currentActivePopupType;
    }

    public void HideAllInfoMessage()
    {
        // Does nothing before GameManager is initialised.
        if (!GameManager.inited)
        {
            return;
        }
        SingletonMono_Destroyable<ToolTip>.Instance.Hide();
    }

    public void ShowExitGame()
    {
    }

    public void OnClick_Setting()
    {
        // Like the button handlers below, this does nothing while the character inventory is open.
        // Otherwise it plays the click and opens its message box with this object as the listener.
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.Setting);
    }

    public void OnClick_Mail()
    {
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.MailBox);
    }

    public void OnClick_Archivement()
    {
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.Archivement);
    }

    public void OnClick_UserInfo()
    {
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        SoundManager.PlayButtonClick();
        // Passes the user data along to the box.
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ShowUserInfo, Singleton<DataManager>.Instance.userData);
    }

    public void OnClick_ShowRanking()
    {
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.Ranking);
    }

    public void OnClick_ShowAllHero()
    {
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.AllHeroList);
    }

    public void SetPause(bool pause)
    {
        // Only stored here and read back through IsPause; SystemPopupManager.Close clears it.
        this.pause = pause;
    }

    public bool IsPause()
    {
        return this.pause;
    }

    public UIAtlas GetAtlas(eAtlasType atlas)
    {
        // Only two atlas types are mapped; any other value returns null.
        switch (atlas)
        {
            case eAtlasType.UIIcon:
                return this.uiIcon;
            case eAtlasType.ShopIcon:
                return this.shopIcon;
            default:
                return null;
        }
    }

    public void OnClick_MoreInfo()
    {
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        SoundManager.PlayButtonClick();
        // Flips the target state and restarts the coroutine, which reads the icon's current
        // rotation and the menu's current position.
        this.showMore = !this.showMore;
        if (this.ieShowMore != null)
        {
            base.StopCoroutine(this.ieShowMore);
        }
        this.ieShowMore = this.coShowHideMoreInfo();
        base.StartCoroutine(this.ieShowMore);
    }

    public void ShowTopRightMenu(bool show)
    {
        this.rightMenu.SetActive(show);
    }

    private IEnumerator coShowHideMoreInfo()
    {
        float currentRotation = this.showMoreIcon.transform.localRotation.eulerAngles.z;
        float destRotation = 0f;
        float currentYPos = this.rightMenu.transform.localPosition.y;
        float destYPos = 0f;
        if (this.showMore)
        {
            destRotation = 180f;
            destYPos = this.rightMenuShowYPos;
        }
        else
        {
            destRotation = 0f;
            destYPos = this.rightMenuHideYPos;
        }
        // The animation lasts 0.5 s. Showing sets y to destYPos scaled by the curve and turns the
        // icon toward 180 degrees. Hiding moves from the current y toward the hidden y and turns
        // the icon from 180 back to 0. For example, hiding from -67.18 to -2.7 is a difference of
        // 64.48, so at v = 0.5 y is -34.94.
        float diffRotation = destRotation - currentRotation;
        float diffYPos = destYPos - currentYPos;
        float aniTime = 0.5f;
        float sumTime = 0f;
        Vector3 orgPos = this.rightMenu.transform.localPosition;
        for (; ; )
        {
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0f, aniTime);
            float v = this.showMoreCurve.Evaluate(sumTime / aniTime);
            if (this.showMore)
            {
                this.rightMenu.transform.localPosition = new Vector3(orgPos.x, destYPos * v, 0f);
            }
            else
            {
                this.rightMenu.transform.localPosition = new Vector3(orgPos.x, orgPos.y + diffYPos * v, 0f);
            }
            if (this.showMore)
            {
                this.showMoreIcon.transform.localRotation = Quaternion.Euler(0f, 0f, destRotation * v);
            }
            else
            {
                this.showMoreIcon.transform.localRotation = Quaternion.Euler(0f, 0f, 180f - 180f * v);
            }
            // The end check comes before the yield, so the final pose is applied in the frame the
            // loop exits. ieShowMore is cleared one frame later.
            if (sumTime == aniTime)
            {
                break;
            }
            yield return null;
        }
        yield return null;
        this.ieShowMore = null;
        yield break;
    }

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
    }
}
