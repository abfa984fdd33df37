/*
 * Handles device-level input each frame: touch and mouse picking of units, one-shot swipe
 * detection broadcast through wipeEvent, and Escape-key popup closing with a half-second lockout.
 * Init fixes the sleep and frame-rate settings, reads the starting battery level and, on Android,
 * stores the app's signing signature in static fields. Focus and pause callbacks feed one paused
 * flag, and becoming unpaused triggers a TimeManager ping. Escape on an empty screen opens a quit
 * confirmation, and its OK answer comes back through OnResult.
 */
using UnityEngine;
using System;
using System.Security;
using System.Security.Cryptography;
using Area730.Notifications;

public class DeviceManager : SingletonMono_Destroyable<DeviceManager>, iMessageBox
{
	public static string signatures;
	public static int signaturesHash;

	public static event WipeEventHandler wipeEvent;

	Camera mainCam;

	float sumTime = 0f;
	float prevBatteryLevel = 0f;

	float reduce;
	float avgReduce;
	System.Collections.Generic.List<float> reduceList = new System.Collections.Generic.List<float>();
	public UILabel label;

	bool canClose = true;
	float sumTimeForClose = 0;

	/// <summary>
	/// Swipe state: swiping marks a drag already in progress whose start point is in lastPosition,
	/// and eventSent limits each drag to one wipeEvent.
	/// </summary>
	bool swiping = false;
    bool eventSent = false;
    private Vector2 lastPosition;

    bool isPaused;

	public void Init()
	{
		mainCam = Camera.main;

		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;

		label.gameObject.SetActive(false);
		prevBatteryLevel = GetBatteryLevel();

		if(Application.platform == RuntimePlatform.Android)
			SetSignatures();
	}


	/// <summary>
	/// Reads the package's signatures through JNI, passing the PackageManager GET_SIGNATURES flag
	/// value; when there are several signatures, the loop leaves the last one's string and hash in
	/// the static fields.
	/// </summary>
	public static void SetSignatures()
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packagemanger = currentActivity.Call<AndroidJavaObject>("getPackageManager");

		string packageName = currentActivity.Call<string>("getPackageName");

		int GET_SIGNATURES = 64;

		AndroidJavaObject packageinfo = packagemanger.Call<AndroidJavaObject>("getPackageInfo", packageName, GET_SIGNATURES);

		AndroidJavaObject[] signatures = packageinfo.Get<AndroidJavaObject[]>("signatures");
		for (int i = 0; i < signatures.Length; i++)
		{
			DeviceManager.signatures = signatures[i].Call<string>("toCharsString");
			DeviceManager.signaturesHash = signatures[i].Call<int>("hashCode");
		}
	}

	void DoNotification()
	{
		var id = 1;
		var title = "테스트1";
		var msg = "테스트 중";

		var builder = new Area730.Notifications.NotificationBuilder(id, title, msg);
		builder
			.setTicker("테스트2")
			.setDefaults((int)NotificationDefaults.All)
			.setAlertOnlyOnce(true)
			.setDelay(60000) // 60 sec 
			.setRepeating(false)
			.setAutoCancel(true)
			.setSmallIcon("ic_stat_cavalier")
			.setLargeIcon("web_hi_res_512")
			.setInterval((long)60000); // 1 min

		AndroidNotifications.scheduleNotification(builder.build());
		AndroidNotifications.showToast("test toast");

	}

	void OnApplicationFocus(bool hasFocus)
	{
		UpdateApplicationPauseState(!hasFocus);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		UpdateApplicationPauseState(pauseStatus);
	}

	void UpdateApplicationPauseState(bool pause)
	{
		isPaused = pause;

		// Every unpaused report calls DoPing, whether it came from the focus callback or the pause
		// callback.
		if (!isPaused)
		{
			TimeManager.Instance.DoPing(true);
		}
	}

	/// <summary>
	/// Maps the GamePerformance option to a frame cap: 2 gives 50, 1 gives 30, and anything else
	/// gives 20.
	/// </summary>
	public void SetFrameRate()
	{
		if (GameOption.GetOptionValue(eOptionType.GamePerformance) == 2)
		{
			Application.targetFrameRate = 50;
		}
		else if (GameOption.GetOptionValue(eOptionType.GamePerformance) == 1)
		{
			Application.targetFrameRate = 30;
		}
		else
		{
			Application.targetFrameRate = 20;
		}
	}

	const bool DEBUG_MODE = false;
	private void Update()
	{
		if(GameManager.IsInited() == false) return;

		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			// On desktop the button is tested on every frame it is held, so dragging picks
			// repeatedly; touch devices pick only on the Began phase.
			if(Input.GetMouseButton(0))
			{
				Vector3 mousePos = Input.mousePosition;
				mousePos.z = 0f;
                DoTouch(Camera.main.ScreenToWorldPoint(mousePos));
			}
		}
		else
		{
			if(GameManager.IsInited() && Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					ToolTip.Instance.Hide();
    				Toast.Instance.Hide();
                    Vector2 touchPos = Input.GetTouch(0).position;
                    DoTouch(Camera.main.ScreenToWorldPoint(touchPos));
				}
			}
		}

		float swipeSensitivity = 10.0f;

		if(Input.touchCount > 0)
		{
            // A touch counts as swiping only while its per-frame movement passes the threshold; 10
            // on the squared length means more than about 3.2 pixels in one frame.
            if (Input.GetTouch(0).deltaPosition.sqrMagnitude > swipeSensitivity)
            {
                if (!swiping)
                {
                    swiping = true;
                    lastPosition = Input.GetTouch(0).position;
                    // The first fast frame only records the start point and returns, which skips
                    // the rest of Update for that frame, including the Escape check.
                    return;
                }
                else
                {
                    if (!eventSent)
                    {
                        Vector2 direction = Input.GetTouch(0).position - lastPosition;

                        //for scene area touch
                        if (UIManager.Instance.mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position).y > 0.9f)
                        {
                            //장비 착용 등에서 스와이프를 위해 y 값 체크
                            eSwipeDirection dir = eSwipeDirection.Left;
                            // The larger axis wins and its sign is inverted: direction (-50, 10)
                            // is mostly horizontal with x negative, so it reports Right, and (5,
                            // 40) reports Down.
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                if (direction.x < 0)
                                {
                                    dir = eSwipeDirection.Right;
                                }
                                else
                                {
                                    dir = eSwipeDirection.Left;
                                }
                            }
                            else
                            {
                                if (direction.y < 0)
                                {
                                    dir = eSwipeDirection.Up;
                                }
                                else
                                {
                                    dir = eSwipeDirection.Down;
                                }
                            }

                            if (wipeEvent != null)
                                wipeEvent(dir);

                            eventSent = true;
                        }
                    }
                   
                }
            }
            else
            {
                // A slow frame ends the drag, so the next fast movement starts a new swipe.
                swiping = false;
                eventSent = false;
            }
		}

		if(canClose == false)
		{
			if(sumTimeForClose < 0.5f)
			{
				sumTimeForClose += Time.deltaTime;
			}
			else
			{
				canClose = true;
				sumTimeForClose = 0;
			}
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Toast.Instance.Hide();
			ToolTip.Instance.Hide();

			CloseActivePopup();
		}
	}

	/// <summary>
	/// Returns a percentage from 0 to 100. Registering a null receiver returns the sticky battery
	/// intent, so level 45 with scale 100 gives 45. Missing extras give 50, and other platforms or
	/// a thrown exception fall through to 100.
	/// </summary>
	public static float GetBatteryLevel()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			try {
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
				{
					if(unityPlayer != null)
					{
						using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) 
						{
							if(currentActivity != null)
							{
								using (AndroidJavaObject filter = new AndroidJavaObject("android.content.IntentFilter", new object[] { "android.intent.action.BATTERY_CHANGED" })) 
								{
									using (AndroidJavaObject batteryStatus = currentActivity.Call<AndroidJavaObject>("registerReceiver", null, filter)) 
									{
										int level = batteryStatus.Call<int>("getIntExtra", new object[] { "level", -1 });
										int scale = batteryStatus.Call<int>("getIntExtra", new object[] { "scale", -1 });

										if (level == -1 || scale == -1)
										{
											return 50.0f;
										}

										return (float)level / (float)scale * 100f;
									}
								}
							}
						}
					}
				}         
			} 
			catch (System.Exception ex)
			{
				Debug.Log("ex:"+ex.Message);
			}
		}

		return 100;
	}

	private void DoTouch(Vector3 pos)
	{
		ToolTip.Instance.Hide();
        // While a message box is up, taps pick no unit, though the tooltip is still hidden.
        if (MessageBoxManager.Instance.IsActiveMessageBox() == true)
        {
            return;
        }

        UnitManager.Instance.PickUnit(pos);
	}

	private void CloseActivePopup()
	{
		// A second Escape within the 0.5 second lockout does nothing.
		if(canClose == false) return;
		canClose = false;

		eActivePopupType type = UIManager.Instance.GetCurrentActivePopupType();

		switch(type)
		{
		case eActivePopupType.None:
			SoundManager.PlayButtonClick();
            // With no popup open, the player is asked before quitting; the answer comes back to
            // OnResult because this object is passed as the iMessageBox.
            MessageBoxManager.Instance.Show(this as iMessageBox, eMessageBoxType.SimpleConfirm, Locale.Text("게임을 종료할까요?"));
			break;

		// An open popup only gets the click sound here and is not closed.
		case eActivePopupType.Popup:
			SoundManager.Instance.PlaySound("Button Click");
			break;

		case eActivePopupType.MessageBox:
			SoundManager.Instance.PlaySound("Button Click");
			MessageBoxManager.Instance.CloseMessageBox();
			break;
		}
	}

    public static void Quit()
    {
        Application.Quit();
    }

	#region iMessageBox implementation
	
	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		switch(messageBoxType)
		{
		case eMessageBoxType.SimpleConfirm:
			if(result == eMessageBoxResult.OK)
			{
				GameManager.Instance.Quit();
			}
			break;
		}
	}
	
	#endregion
}
