/*
 * Drives the loading screen. Start zeroes the bar and starts the scene load. UpdateProgress maps a
 * 0–1 fraction to the fill and to a rounded-up percent, so 0.421 shows 43%.
 */
using UnityEngine;
using UnityEngine.UI;

public class BridgeSceneManager : SingletonMono_Destroyable<BridgeSceneManager>, iFadeInOut {
	
	public UISprite progress;
	public UILabel progressPercentage;
	public RawImage screen;
	
	void Start () {
		UpdateProgress(0);
		LoadSceneManager.Instance.LoadScene();
	}
	
	public void UpdateProgress(float progress) {
		this.progress.fillAmount = progress;
		progressPercentage.text = string.Format ("{0}%", Mathf.CeilToInt (progress * 100));
	}
	
	public void OnComplete (eFadeType fadeType, eFadeEffectType fadeEffectType)
	{
	}
}
