/*
 * Drives the start screen. Start disables the touch collider and zeroes the progress bar, then a
 * coroutine initialises the managers and shows loading progress until pooling finishes, when the
 * touch prompt appears.
 */
using UnityEngine;
using System.Collections;
using Server1;

public class StartManager : MonoBehaviour 
{
	public UILabel touch;
	public UISprite progress;
	public UILabel progressPercentage;
	public BoxCollider touchBox;

	public void Start()
	{
		touchBox.enabled = false;
		progress.fillAmount = 0;

		PoolingManager.passPooling = false;

		StartCoroutine(coInit());
	}

	/// <summary>
	/// Escape closes an open system popup, or else opens the quit popup.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			SoundManager.PlayButtonClick();

			if( SystemPopupManager.isShow )
			{
				SystemPopupManager.Instance.Close();
			}
			else
			{
				SystemPopupManager.Instance.Show(eSystemPopupType.GameQuit, string.Empty, string.Empty, string.Empty);
			}
		}
	}

	IEnumerator coInit()
	{
		SoundManager.Instance.Init();
		MsgManager.Instance.Init();
		GPGSManager.Instance.Init();
		DataManager.CheckPrefabVersion();
		Locale.Instance.Init();
		PoolingManager.Instance.Init();
		SystemPopupManager.Instance.Init();
		
		while(PoolingManager.Instance.finishedLoading == false )
		{
			progress.fillAmount = PoolingManager.Instance.progress;
			// Example: a progress of 0.423 shows 43%, because CeilToInt rounds 42.3 up.
			progressPercentage.text =  string.Format("{0}%", Mathf.CeilToInt(PoolingManager.Instance.progress * 100));
			
			yield return null;
		}
		
		touch.gameObject.SetActive(true);
		touchBox.enabled = true;
	}

	public void OnClick_Start()
	{
		SoundManager.PlayButtonClick();
		LoadSceneManager.LoadSceneByBridge( eSCENE.Game );
	}
}
