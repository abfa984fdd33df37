/*
 * Polls the server time every tick seconds once the game is initialised, and requested allows only
 * one request at a time. If the time has advanced too little since the last accepted time, it
 * calls SetBlock and quits once that call succeeds, retrying SetBlock on failure.
 */
using UnityEngine;
using System;

public class CheckTimeManager : MonoBehaviour, iWWWResult {
	
	private DateTime serverTime;
	private float sumTime;
	private bool requested = false;
	
	private float tick = 30f;
	
	void Start () {
		sumTime = 0;
	}

	public void Update () {
		if(!GameManager.inited) {
			return;
		}
		
		// While a request is outstanding, the timer neither advances nor fires.
		if(requested)
			return;
		
		if(sumTime < tick) {
			sumTime += Time.deltaTime;
		} else {
			sumTime = 0;
			GetServerTime();
		}
		
	}
	
	public void GetServerTime() {
		if(requested)
			return;
		
		requested = true;
		
		WWWManager.Instance.CallServerAPI(this, eServerAPIType.GetServerTime);
	}

	public void OnResult (eServerAPIType apiType, eServerResult result, object data)
	{
		if(apiType == eServerAPIType.GetServerTime){
			if(result == eServerResult.Success) {
				DateTime curTime = DateTime.Parse((string)data);
				// With tick 30, the limit is 28 seconds. A larger gap stores the new time and
				// clears requested, so polling resumes.
				if(Util.GetDiffSec(curTime, serverTime) < tick - 2) {		// 앱이 멈춰있을 경우 서버시간 체크 방어 로직(2초의 오차 인정)
					WWWManager.Instance.CallServerAPI(this, eServerAPIType.SetBlock);
				} else {
					serverTime = curTime;
					requested = false;
				}
			} else {
				SystemPopupManager.Instance.Show(Server1.eSystemPopupType.RetryConnectToServer, string.Empty, string.Empty, string.Empty);
			}
		}
		else if(apiType == eServerAPIType.SetBlock){
			if(result == eServerResult.Success) {
				DeviceManager.Quit();
			} else {
				WWWManager.Instance.CallServerAPI(this, eServerAPIType.SetBlock);
			}
		}
	}
}
