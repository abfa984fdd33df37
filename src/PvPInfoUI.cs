/*
 * Shows the PvP opponent panel and then the animated battle result. Show fills in the opponent
 * from DataManager.otherUserData and clears the reward list. ShowResult moves the result UI to the
 * MessageBox layer, limits camera input to that layer, and starts coShowResult, which picks the
 * win or lose view and scales it in along the curve. Confirm hides the panel, which restores the
 * UI event mask, and tells GameManager the PvP is finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvPInfoUI : MonoBehaviour, iMessageBox
{
	public UISprite portrait;
	public UILabel nickname;
	public UILabel[] button;
	public GameObject result;
	public GameObject resultUI;
	public GameObject win;
	public GameObject normalWin;
	public GameObject lose;
	public starFxController star;
	public AnimationCurve curve;
	public UIGrid grid;
	public MailBoxAssetItem[] rewardItem;

	public UISprite[] pvpWinTitle;
	public UISprite pvpLoseTitle;
	
	/// <summary>
	/// Cleared only in Show, so each ShowResult needs its own Show before it, or the win reward is
	/// added twice.
	/// </summary>
	private List<Server1.AssetInfoClass> rewardItemlist = new List<Server1.AssetInfoClass>();
	
	public void Show()
	{
		rewardItemlist.Clear();
		button[0].text = Locale.Text("확인");
		button[1].text = Locale.Text("확인");
		button[2].text = Locale.Text("확인");
		result.SetActive(false);
		gameObject.SetActive(true);
		
		portrait.spriteName = Singleton<DataManager>.Instance.otherUserData.GetPortrait();
		nickname.text = Singleton<DataManager>.Instance.otherUserData.GetNickName();
	}
	
	/// <summary>
	/// Undoes the MessageBox-only event mask that ShowResult sets.
	/// </summary>
	public void Hide()
	{
		SingletonMono_Destroyable<UIManager>.Instance.SetUICameraEventMask(eLayerType.UI);
		gameObject.SetActive(false);
	}
	
	public void OnClick_UserInfo()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.ShowUserInfo,
			Singleton<DataManager>.Instance.otherUserData);
	}
	
	public void ShowResult(Server1.ePvPType pvpType, Server1.eBattleResult battleResult)
	{
		// Input is limited to the MessageBox layer, and the result is moved onto that layer so it
		// can still be clicked.
		SingletonMono_Destroyable<UIManager>.Instance.SetUICameraEventMask(eLayerType.MessageBox);
		Util.SetLayer(result.transform, eLayerType.MessageBox);
		result.SetActive(true);
		normalWin.SetActive(false);
		win.SetActive(false);
		lose.SetActive(false);
		StartCoroutine(coShowResult(pvpType, battleResult));
	}

	IEnumerator coShowResult(Server1.ePvPType pvpType, Server1.eBattleResult battleResult)
	{
		resultUI.SetActive(true);
		if (battleResult == Server1.eBattleResult.Win)
		{
			// Only PvP type 0 gets the normalWin view, with a fixed 50 Gold reward. Other winning
			// types use the win view, which has no reward list.
			if ((int)pvpType == 0)
			{
				rewardItemlist.Add(new Server1.AssetInfoClass(){assetType = Server1.eAssetType.Gold, amount = 50});
				// Hides every slot first, then shows one slot for each list entry. The list must
				// not hold more entries than rewardItem has slots.
				for (int k = 0; k < rewardItem.Length; k++)
				{
					rewardItem[k].SetActive(false);
				}
				for (int i = 0; i < rewardItemlist.Count; i++)
				{
					Server1.AssetInfoClass assetInfo = rewardItemlist[i];
					rewardItem[i].SetActive(true);
					rewardItem[i].Init(assetInfo);
				}
				grid.Reposition();
				normalWin.SetActive(true);
				// A language without a case here keeps whatever title sprite was set before. The
				// same holds for the other two switches.
				switch (Singleton<Locale>.Instance.GetCurrentSupportLanguage())
				{
				case eSupportLanguage.Korean:
					pvpWinTitle[0].spriteName = "pvp_winkr";
					break;
				case eSupportLanguage.English:
					pvpWinTitle[0].spriteName = "pvp_winen";
					break;
				case eSupportLanguage.Japanese:
					pvpWinTitle[0].spriteName = "pvp_winjp";
					break;
				case eSupportLanguage.ChineseSimplified:
					pvpWinTitle[0].spriteName = "pvp_wincn";
					break;
				}
			}
			else
			{
				win.SetActive(true);
				switch (Singleton<Locale>.Instance.GetCurrentSupportLanguage())
				{
				case eSupportLanguage.Korean:
					pvpWinTitle[1].spriteName = "pvp_winkr";
					break;
				case eSupportLanguage.English:
					pvpWinTitle[1].spriteName = "pvp_winen";
					break;
				case eSupportLanguage.Japanese:
					pvpWinTitle[1].spriteName = "pvp_winjp";
					break;
				case eSupportLanguage.ChineseSimplified:
					pvpWinTitle[1].spriteName = "pvp_wincn";
					break;
				}
			}
			// The stars stay hidden until the scale-in below has finished.
			star.gameObject.SetActive(false);
			
			//팡파르 재생
			SingletonMono_Destroyable<SoundManager>.Instance.PlaySound("MUSIC_EFFECT_Orchestral_Battle_Neutral_stereo");
		}
		else
		{
			lose.SetActive(true);
			switch (Singleton<Locale>.Instance.GetCurrentSupportLanguage())
			{
			case eSupportLanguage.Korean:
				pvpLoseTitle.spriteName = "pvp_losekr";
				break;
			case eSupportLanguage.English:
				pvpLoseTitle.spriteName = "pvp_loseen";
				break;
			case eSupportLanguage.Japanese:
				pvpLoseTitle.spriteName = "pvp_losejp";
				break;
			case eSupportLanguage.ChineseSimplified:
				pvpLoseTitle.spriteName = "pvp_losecn";
				break;
			}

			SingletonMono_Destroyable<SoundManager>.Instance.PlaySound("MUSIC_EFFECT_Orchestral_Battle_Negative_stereo");
		}
		
		// Scales resultUI along the curve over 0.5 s. The equality test works because Clamp
		// returns aniTime exactly. With 0.2 s frames the curve is read at 0.4, 0.8 and 1.0, and
		// the loop stops on the third frame.
		float aniTime = 0.5f;
		float sumTime = 0f;
		while (true)
		{
			sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0f, aniTime);
			float t = curve.Evaluate(sumTime / aniTime);
			resultUI.transform.localScale = new Vector3(t, t, 1f);
			
			if (sumTime == aniTime)
			{
				break;
			}
			yield return null;
		}
		
		if (battleResult == Server1.eBattleResult.Win)
		{
			star.gameObject.SetActive(true);
			star.StartShow();
		}
	}
	
	/// <summary>
	/// Hides the panel before ending the PvP, so the camera event mask is back to UI.
	/// </summary>
	public void OnClick_Confirm()
	{
		Hide();
		
		SingletonMono_Destroyable<GameManager>.Instance.DoFinishPvP();
	}

    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
        
    }
}
