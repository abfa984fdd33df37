/*
 * Shows short-lived toasts. Normal and center messages appear at once with a brief scale-in and
 * hide after about 2.3 seconds. Event messages are queued and scrolled one at a time from right to
 * left by Update. Show records the toast type, Update drives both the scrolling banner and the
 * hide timer, and clicking an event message opens the user info box for the user of the message on
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Server1;

public class Toast : SingletonMono_Destroyable<Toast>, iMessageBox {
	public GameObject normalMessage;
	public GameObject centerMessage;
	public GameObject eventMessage;

	public UILabel normalLabel;
	public UILabel centerLabel;
	public UILabel eventLabel;

	public AnimationCurve curve;

	/// <summary>
	/// The three queues are filled and emptied together, so the same position in each belongs to
	/// one event message.
	/// </summary>
	Queue<string> userMessageQueue = new Queue<string>();
	Queue<string> userIDQueue = new Queue<string>();
	Queue<int> slotIndexQueue = new Queue<int>();
    private float sumTime = 0.0f;
    private float sumTimeForShowMessage = 0.0f;

    public void Show(eToastType toastType, eToastMessage toastMessage)
	{
		Hide();
		Show(toastType, GetMessage(toastMessage));
	}

	public void Show(eToastType toastType, string text, string userID = "", int slotIndex = 0)
	{
		Hide();
		this.toastType = toastType;
		this.sumTime = 0;

        // For event messages, userID and slotIndex are set only when Update dequeues them, so the
        // fields match the banner on screen, not the newest message queued.
        if (toastType != eToastType.EventMessage)
        {
            this.userID = userID;
            this.slotIndex = slotIndex;
        }

        StopAllCoroutines();
		if(toastType == eToastType.NormalMessage)
		{
			normalMessage.SetActive(true);
			normalLabel.text = text;
            messageObject = normalMessage;
            StartCoroutine(coAniText(normalLabel));
		}
		else if(toastType == eToastType.CenterMessage)
		{
			centerMessage.SetActive(true);
			centerLabel.text = text;
            messageObject = centerMessage;
            StartCoroutine(coAniText(centerLabel));
        }
		else if(toastType == eToastType.EventMessage)
		{
			userMessageQueue.Enqueue(text);
			userIDQueue.Enqueue(userID);
			slotIndexQueue.Enqueue(slotIndex);
		}
	}

	/// <summary>
	/// Grows the label from zero along curve over 0.1 seconds; sumTime is clamped so it lands
	/// exactly on playTime, and the equality check then ends the loop.
	/// </summary>
	IEnumerator coAniText(UILabel label)
	{
		label.transform.localScale = Vector3.zero;
		float playTime = 0.1f;
		float sumTime = 0;
		while(true)
		{
			sumTime = Mathf.Clamp(sumTime+Time.deltaTime, 0, playTime);
			float s = curve.Evaluate(sumTime/playTime);
			label.transform.localScale = new Vector3(s,s,s);
			yield return null;
			if(sumTime == playTime)
				break;
		}
	}

	string GetMessage(eToastMessage toastMessage)
	{
		switch(toastMessage)
		{
		case eToastMessage.Full:
			{
				string text = Locale.Text("인벤토리가 가득 찼습니다. 인벤토리 정리 후 다시 시도해주세요." );
				return text;
			}
		}
		return string.Empty;
	}

	float initPosX = 285f;
	bool startedAnimatingUserMessage = false;
	void Update()
	{
		if(userMessageQueue.Count > 0 && startedAnimatingUserMessage == false)
		{
            eventMessage.SetActive(true);
            startedAnimatingUserMessage = true;
			eventLabel.text = userMessageQueue.Dequeue();
			this.userID = userIDQueue.Dequeue();
			this.slotIndex = slotIndexQueue.Dequeue();
			eventLabel.transform.localPosition = new Vector3(initPosX, 0,0);
		}

		if(startedAnimatingUserMessage == true)
		{
			eventMessage.SetActive(true);
            Vector2 v = Util.GetTextSize(eventLabel);
            // The banner ends once the text has scrolled past the left side. E.g., a 400-unit-wide
            // label stops below -555, which takes 8.4 seconds from 285 at 100 units per second.
            float finalPosX = -(initPosX + v.x - 130f);
			if(eventLabel.transform.localPosition.x < finalPosX)
			{
				if(userMessageQueue.Count == 0)
					eventMessage.SetActive(false);
				startedAnimatingUserMessage = false;
			}
			else
			{
				Vector3 pos = eventLabel.transform.localPosition;
				pos.x = pos.x-Time.deltaTime*100f;
				eventLabel.transform.localPosition = pos;
			}
		}
        
        // Only normal and center toasts set messageObject; they hide after 2.3 seconds of being
        // active.
        if (messageObject == null) return;
        if (messageObject.activeSelf)
        {
            if (sumTime >= 2.3f)
            {
                Hide();
                return;
            }
            sumTime += Time.deltaTime;
        }
	}

	public void Hide()
	{
		sumTime = 0;
		normalMessage.SetActive(false);
		centerMessage.SetActive(false);

        if (messageObject == null) return;

        StopAllCoroutines();
    }

	string userID = string.Empty;
	int slotIndex;
	public void OnClick_Message()
	{
		SingletonMono_Destroyable<SoundManager>.Instance.PlaySound("Button Click");
		// Only event messages open the user info box, for the user of the message on screen.
		if(toastType == eToastType.EventMessage)
			MessageBoxManager.Instance.Show(this, eMessageBoxType.ShowUserInfo, userID);
		Hide();
	}


	GameObject messageObject;
	eToastType toastType;
	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
	}
}
