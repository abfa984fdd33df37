/*
 * Shows the end-of-dungeon result popup. It fills the reward slots, moves the popup onto the
 * message-box input layer, and runs a coroutine. The coroutine picks the win or lose panel, a
 * title sprite for the current language and a sound, then scales the panel in along a curve. On a
 * win, the star effect starts only after the scale-in ends. Confirming hides the popup, restores
 * the UI event mask and tells GameManager to finish the dungeon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Server1;

public class DungeonInfoUI : MonoBehaviour
{
    public UILabel[] button;

    public GameObject result;
    public GameObject resultUI;
    public GameObject win;
    public GameObject lose;
    public UISprite winTitle;
    public UISprite loseTitle;
    public starFxController star;
    public AnimationCurve curve;

    public UIGrid grid;
    public MailBoxAssetItem[] rewardItem;

    List<AssetInfoClass> rewardItemlist;

    public void Show(eBattleResult battleResult, List<AssetInfoClass> rewardItemlist)
    {
        // Hide is the counterpart that sets the event mask back to the UI layer.
        SingletonMono<UIManager>.Instance.SetUICameraEventMask(eLayerType.MessageBox);

        Util.SetLayer(result.transform, eLayerType.MessageBox);

        this.rewardItemlist = rewardItemlist;

        button[0].text = Locale.Text("확인");
        button[1].text = Locale.Text("확인");

        gameObject.SetActive(true);

        result.SetActive(true);
        win.SetActive(false);
        lose.SetActive(false);

        // All slots are hidden first so leftovers from an earlier result disappear. The reward
        // list must have no more entries than there are slots.
        for (int i = 0; i < rewardItem.Length; ++i)
        {
            rewardItem[i].SetActive(false);
        }

        for (int i = 0; i < rewardItemlist.Count; ++i)
        {
            AssetInfoClass info = rewardItemlist[i];

            rewardItem[i].SetActive(true);
            rewardItem[i].Init(info);
        }

        // The coroutine runs synchronously up to its first yield. On a loss, the lose panel is
        // active before Show returns; on a win, it waits one frame and repositions the grid again.
        StartCoroutine(coShowResult(battleResult));

        grid.Reposition();
    }

    public void Hide()
    {
        SingletonMono<UIManager>.Instance.SetUICameraEventMask(eLayerType.UI);

        gameObject.SetActive(false);
    }

    IEnumerator coShowResult(eBattleResult battleResult)
    {
        resultUI.SetActive(true);

        if (battleResult == eBattleResult.Win)
        {
            yield return null;
            
            grid.Reposition();

            win.SetActive(true);

            star.gameObject.SetActive(false);
            SoundManager.Instance.PlaySound("MUSIC_EFFECT_Orchestral_Battle_Neutral_stereo");

            // Languages not listed keep whatever sprite the title already has.
            switch (Locale.Instance.GetCurrentSupportLanguage())
            {
                case eSupportLanguage.English:
                    winTitle.spriteName = "pvp_winen";
                    break;
                case eSupportLanguage.Korean:
                    winTitle.spriteName = "pvp_winkr";
                    break;
                case eSupportLanguage.Japanese:
                    winTitle.spriteName = "pvp_winjp";
                    break;
                case eSupportLanguage.ChineseSimplified:
                    winTitle.spriteName = "pvp_wincn";
                    break;
            }
        }
        else
        {
            lose.SetActive(true);

            switch (Locale.Instance.GetCurrentSupportLanguage())
            {
                case eSupportLanguage.English:
                    loseTitle.spriteName = "pvp_loseen";
                    break;
                case eSupportLanguage.Korean:
                    loseTitle.spriteName = "pvp_losekr"; 
                    break;
                case eSupportLanguage.Japanese:
                    loseTitle.spriteName = "pvp_losejp";
                    break;
                case eSupportLanguage.ChineseSimplified:
                    loseTitle.spriteName = "pvp_losecn";
                    break;
            }

            SoundManager.Instance.PlaySound("MUSIC_EFFECT_Orchestral_Battle_Negative_stereo");
        }

        // Clamping makes the last frame land exactly on 0.5 s, so the curve is evaluated at 1 and
        // the equality check ends the loop; at 60 fps this takes about 30 frames.
        float aniTime = 0.5f;
        float sumTime = 0f;

        while(true)
        {
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0, aniTime);

            float scale = curve.Evaluate(sumTime / aniTime);
            resultUI.transform.localScale = new Vector3(scale, scale, 1);

            if (sumTime == aniTime)
            {
                break;
            }

            yield return null;
        }

        if (battleResult == eBattleResult.Win)
        {
            star.gameObject.SetActive(true);
            star.StartShow();
        }
    }

    public void OnClick_Confirm()
    {
        Hide();
        GameManager.Instance.DoFinishDungeon();
    }
}
