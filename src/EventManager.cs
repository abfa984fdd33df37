/*
 * Polls the server for other players' event notices every 10 seconds and shows one of them as a
 * toast every 5 seconds. Update drives both timers once GameManager is ready and stops them while
 * a system popup is showing. OnResult adds events not seen before to a pending queue and to a
 * history used to skip repeats. ShowUserEvent takes the head of the queue, formats it by event
 * type and removes it.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Server1;

public class EventManager : SingletonMono_Destroyable<EventManager>, iWWWResult
{
	const float DELAY_CHECK_EVENT_TIME = 10.0F;
	const float SHOW_EVENT_TIME = 5.0f;

	float sumTime;
	float sumTimeForShowEventTime;

	List<EventInfoClass> receivedUserEventList = new List<EventInfoClass>();
	List<EventInfoClass>	userEventList = new List<EventInfoClass>();

	public void Update()
	{
		if (GameManager.inited == false)
		{
			return;
		}
		
		// Both timers freeze while a system popup is shown, including the connection error popup
		// raised by a failed poll.
		if (SystemPopupManager.isShow == true)
		{
			return;
		}

		if(sumTime < DELAY_CHECK_EVENT_TIME)
		{
			sumTime += Time.deltaTime;
		}
		else
		{
			sumTime = 0;
			
			WWWManager.Instance.CallServerAPI(this, eServerAPIType.GetEventList);			
		}

		// With nothing queued, the show timer does not advance, so the first event after a quiet
		// spell waits a full 5 seconds.
		if(userEventList.Count == 0)
		{
			return;
		}

		if(sumTimeForShowEventTime < SHOW_EVENT_TIME)
		{
			sumTimeForShowEventTime += Time.deltaTime;
		}
		else
		{
			sumTimeForShowEventTime = 0;

			ShowUserEvent();
		}
	}

	#region iWWWResult implementation
	
	public void OnResult(eServerAPIType apiType, eServerResult result, object data)
	{
		switch(apiType)
		{
		case eServerAPIType.GetEventList:
			if(result == eServerResult.Success)
			{
				EventDataClass dataClass = (EventDataClass)data;

				for (int i = 0; i < dataClass.eventInfoList.Length; i++) 
				{
					EventInfoClass eventInfo = dataClass.eventInfoList[i];
					bool isAdd = true;

					for (int j = 0; j < receivedUserEventList.Count; j++) 
					{
						EventInfoClass temp = receivedUserEventList[j];
						
						// Each history entry is checked: a match on eventNo, or an event from the
						// current user, drops the event; events that are kept go to both the queue
						// and the history.
						if(eventInfo.eventNo == temp.eventNo || eventInfo.userID == DataManager.Instance.GetUserID())
						{
							isAdd = false;
							break;
						}
					}

					if (isAdd == true)
					{
                        userEventList.Add(eventInfo);
                        receivedUserEventList.Add(eventInfo);
                    }
				}
			}
			else
			{
                SystemPopupManager.Instance.Show(Server1.eSystemPopupType.ErrorConnectToServer, string.Empty, string.Empty, string.Empty);
			}

			break;
		}
	}
	#endregion

	private void ShowUserEvent()
	{
		if(userEventList.Count == 0)
		{
			return;
		}

		EventInfoClass eventInfo = userEventList[0];
		// The current user's own events are dropped here without a toast, which uses up this
		// 5-second slot.
		if(eventInfo.userID == DataManager.Instance.GetUserID())
		{
			userEventList.RemoveAt(0);
			return;
		}

		switch(eventInfo.eventType)
		{
		case eEventType.Reinforce:
			// Writes the item quality onto the copy returned by GetItem before building its display
			// name.
			ItemInfo reinforceItem = ItemData.Instance.GetItem(eventInfo.itemID);
			reinforceItem.itemQuality = eventInfo.itemQuality;
			reinforceItem.SetData();
					
			string text = Locale.Text("성공");

			if (eventInfo.eventResult == eEventResult.ReinforceFail)
			{
				text = Locale.Text("실패");
			}
			Toast.Instance.Show(eToastType.EventMessage, string.Format(Locale.Text("[u]{0}[/u]님이 {1} {2} 강화에 {3} 했습니다"), eventInfo.userNickName, reinforceItem.GetItemNameBBCode(), eventInfo.eventValue, text), eventInfo.userID, eventInfo.slotIndex);
			break;
		case eEventType.StageClear:

			Toast.Instance.Show(eToastType.EventMessage, string.Format(Locale.Text("[u]{0}[/u]님이 {1} 스테이지를 클리어 했습니다."), eventInfo.userNickName, eventInfo.eventValue), eventInfo.userID, eventInfo.slotIndex);
			break;
		
        case eEventType.ItemGet:
			ItemInfo acquiredItem = ItemData.Instance.GetItem(eventInfo.itemID);
			acquiredItem.itemQuality = eventInfo.itemQuality;
			acquiredItem.SetData();

			Toast.Instance.Show(eToastType.EventMessage, string.Format(Locale.Text("[u]{0}[/u]님이 {1}를 획득했습니다."), eventInfo.userNickName, acquiredItem.GetItemNameBBCode()), eventInfo.userID, eventInfo.slotIndex);
			break;
		}


		// The head is removed after showing, even for event types the switch does not handle, so
		// the queue always advances.
		userEventList.RemoveAt(0);
	}
}
