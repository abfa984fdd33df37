/*
 * Sends the game's server requests as HTTP POST forms to DataManager.URL and reports each outcome
 * through the caller's iWWWResult.OnResult. A CallServerAPI overload picks the request by
 * eServerAPIType, either with no payload or with a JSON string. Each request then runs as its own
 * coroutine that builds a form with a Mode field and usually a Data field, waits on the WWW and
 * checks it with IsError. It then hands back the raw response text, an object deserialized from
 * its ToData form, or a value derived with ToData. Field values pass through ToZip on the way out.
 * Byte counters, a 25-slot form cache and two coroutine handles are shared by all requests, and
 * only SaveUserData and RankingList cancel an earlier run of themselves.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using LitJson;
using ExtensionMethod;
using JsonReader = JsonFx.Json.JsonReader;

public class WWWManager : SingletonMono< WWWManager >
{
    public string IAPKey = string.Empty;
	
    /// <summary>
    /// Increased by the raw form size in GetWWW; requests that build their WWW directly, such as
    /// SetBlock, are not counted.
    /// </summary>
    public long totalSentByte = 0;
    /// <summary>
    /// Increased in IsError by the response text length, and only when the reply passes its checks.
    /// </summary>
    public long totalReceivedByte = 0;
    //-------------------------------------------------------------------------------------------------------------------//
    
    WWWForm[] wwwForm = new WWWForm[25];
    
    /// <summary>
    /// Handle of the save coroutine in flight, so SaveUserData can stop it before starting a new
    /// one; the coroutine sets it back to null when it ends.
    /// </summary>
    IEnumerator ieSaveUserData;
    /// <summary>
    /// Plays the same role for RankingList.
    /// </summary>
    IEnumerator ieRankingList;
    //-------------------------------------------------------------------------------------------------------------------//
    
    public void CallServerAPI(iWWWResult caller, eServerAPIType apiType)
    {
        // These requests take no payload from the caller. An apiType missing from this switch
        // starts nothing, so the caller never gets OnResult.
        switch(apiType)
        {
            case eServerAPIType.GetDownloadURL:    		GetDownloadURL(caller);		break;
            case eServerAPIType.GetNewAppURL:    		GetNewAppURL(caller);		break;
            case eServerAPIType.GetVersion:    			GetVersion(caller);    		break;
            case eServerAPIType.GetServerTime:    		GetServerTime(caller);		break;
            case eServerAPIType.SetBlock:    			SetBlock(caller);         	break;
            case eServerAPIType.GetPvPInfo:    			GetPvPInfo(caller);         break;
            case eServerAPIType.GetMyPvPInfo:    		GetMyPvPInfo(caller);       break;
            case eServerAPIType.BattleLogList:    		BattleLogList(caller);      break;
            case eServerAPIType.GetPvPRewardInfo:    	GetPvPRewardInfo(caller);   break;
            case eServerAPIType.DeleteMail:    			DeleteMail(caller);         break;
            case eServerAPIType.GetEventList:    		GetEventList(caller);       break;
            case eServerAPIType.SetSendDailyPackage:   	SetSendDailyPackage(caller);break;
         }
    }
    
    /// <summary>
    /// The argument list carries nothing these calls send; the plain form above does the work.
    /// </summary>
    public void CallServerAPI(iWWWResult caller, eServerAPIType apiType, object[] args)
    {
        CallServerAPI(caller, apiType);
    }
    
    /// <summary>
    /// Requests whose Data field is jsonData as given. An apiType not listed in this switch
    /// likewise starts nothing and produces no callback.
    /// </summary>
    public void CallServerAPI(iWWWResult caller, eServerAPIType apiType, string jsonData)
    {
        switch(apiType)
        {
            case eServerAPIType.CheckConnect:   CheckConnect(caller, jsonData);      break;
            case eServerAPIType.LoadUserData:   LoadUserData(caller, jsonData);      break;
            case eServerAPIType.SaveUserData:   SaveUserData(caller, jsonData);      break;
            case eServerAPIType.SearchPvP:      SearchPvP(caller, jsonData);      break;
            case eServerAPIType.SendPvPWin:     SendPvPWin(caller, jsonData);      break;
            case eServerAPIType.RankingList:    RankingList(caller, jsonData);      break;
            case eServerAPIType.GetUserInfo:    GetUserInfo(caller, jsonData);      break;
            case eServerAPIType.VertifyBilling: VertifyBilling(caller, jsonData);   break;
            case eServerAPIType.SendEventInfo:  SendEventInfo(caller, jsonData);    break;
            case eServerAPIType.SendContact:    SendContact(caller, jsonData);      break;
            case eServerAPIType.GetAccountList: GetAccountList(caller, jsonData);   break;
            case eServerAPIType.ChangeDevice:   ChangeDevice(caller, jsonData);    break;
         }
    }
    //-------------------------------------------------------------------------------------------------------------------//
    
    void AddField(WWWForm form, string str1, string str2)
    {
        // Only the value goes through ToZip; the key is added to the form as given.
        form.AddField(str1, str2.ToZip());
    }
    
    string ToData(string data)
    {
        // Applies ToUnZip to a response string before it is deserialized.
        return data.ToUnZip();
    }
    
    bool IsError(WWW www, bool checkReturnData = false)
    {
        if(www.error != null && www.error != string.Empty)
            return true;
        
        if(www.text == null)
            return true;
        
        if(checkReturnData && www.text == string.Empty)
            return true;
        
        // Only a passing reply reaches this line, and it is measured in string characters, so a
        // 240-character reply adds 240 while a failed one adds nothing.
        totalReceivedByte += www.text.Length;
        
        return false;
    }
    
    void AddHashField(WWWForm form)
    {   
        // Both hash fields are added before Mode: CheckMode carries an empty value and Hash
        // carries the string form of DeviceManager.signaturesHash.
        AddField(form, "CheckMode", string.Empty);
        
        AddField(form, "Hash", DeviceManager.signaturesHash.ToString());
    }
    
    public string GetTotalSentByte()
    {
        return totalSentByte.GetByteUnit();
    }
    
    public string GetTotalReceivedByte()
    {
        return totalReceivedByte.GetByteUnit();
    }
    
    public string GetTotalByte()
    {
        return (totalSentByte + totalReceivedByte).GetByteUnit();
    }
    
    WWWForm GetPoolingWWWForm(eServerAPIType apiType)
    {
        // The enum's integer value indexes a 25-slot array, so a value of 25 or more throws
        // IndexOutOfRangeException. A null slot means no form has been cached for that type yet.
        return wwwForm[(int)apiType];
    }
    
    WWW GetWWW(byte[] rawData)
    {
        // Counts the form bytes when the request is created; responses are counted separately in
        // IsError.
        totalSentByte += rawData.Length;
        
        return new WWW(DataManager.URL, rawData);
    }
    //-------------------------------------------------------------------------------------------------------------------//
    
    void GetNewAppURL(iWWWResult caller)
    {
        StartCoroutine(coGetNewAppURL(caller));
    }
    
    IEnumerator coGetNewAppURL(iWWWResult caller)
    {
        // The request carries only the package and the client OS.
        Server1.RequestNewAppURLClass request = new Server1.RequestNewAppURLClass();
        request.package         = Global.PACKAGE;
        request.clientOS        = Util.GetOS();
        
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "GetNewAppURL");
        AddField(form, "Data", request.ToJson());
        
        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        // Yielding the WWW suspends the coroutine until the download finishes or fails, after
        // which IsError inspects it.
        yield return www;
        
        if(IsError(www))
        {
            caller.OnResult(eServerAPIType.GetNewAppURL, eServerResult.ERROR, www.text);
        }
        else
        {
            // OK passes the raw response text without running it through ToData, so the caller
            // handles its format.
            caller.OnResult(eServerAPIType.GetNewAppURL, eServerResult.OK, www.text);
        }
        
        form = null;
        // Dispose runs after OnResult, so the callback has already seen the response.
        www.Dispose();
        www = null;
    }
    
    void GetDownloadURL(iWWWResult caller)
    {
        StartCoroutine(coGetDownloadURL(caller));
    }
    
    IEnumerator coGetDownloadURL(iWWWResult caller)
    {
        WWWForm form = new WWWForm();
        // Only Mode is sent, with no Data field, and its value differs from the enum name
        // GetDownloadURL.
        AddField(form, "Mode", "GetNewDownloadURL");

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        if(IsError(www))
        {
            caller.OnResult(eServerAPIType.GetDownloadURL, eServerResult.ERROR, www.text);
        }
        else
        {
            caller.OnResult(eServerAPIType.GetDownloadURL, eServerResult.OK, www.text);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    //-------------------------------------------------------------------------------------------------------------------//
    
    void CheckConnect(iWWWResult caller, string data)
    {
        StartCoroutine(coCheckConnect(caller, data));
    }
    
    IEnumerator coCheckConnect(iWWWResult caller, string data)
    {
        WWWForm form = GetPoolingWWWForm(eServerAPIType.CheckConnect);
        
        // A fresh form with this call's data is built when nothing is cached or while
        // GetCheckConnectCount is below 2; once the count reaches 2, the cached form is resent as
        // is. For example, with a count of 3 and a cached form, the data passed to this call is
        // not sent at all.
        if(form == null || SystemPopupManager.Instance.GetCheckConnectCount() < 2)
        {
            form = new WWWForm();
            AddField(form, "Mode", "CheckConnect");
            AddField(form, "Data", data);

            // The form is stored at index 2, while the read above indexes by the CheckConnect enum
            // value.
            wwwForm[2] = form;
        }

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);

        yield return www;

        // An empty reply is ERROR. Otherwise the body is unzipped in one step and read as
        // CheckConnectClass, which is what the caller receives.
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.CheckConnect, eServerResult.ERROR, www.text);
        }
        else
        {
            Server1.CheckConnectClass checkConnectData = JsonReader.Deserialize< Server1.CheckConnectClass >(www.text.ToUnZip());
            
            caller.OnResult(eServerAPIType.CheckConnect, eServerResult.OK, checkConnectData);
        }
        
        www.Dispose();
        www = null;
    }
    
    void GetServerTime(iWWWResult caller)
    {
        StartCoroutine(coGetServerTime(caller));
    }
    
    IEnumerator coGetServerTime(iWWWResult caller)
    {
        WWWForm form = GetPoolingWWWForm(eServerAPIType.GetServerTime);
        
        // The form holds only Mode, so the one cached copy is valid for every later call.
        if(form == null)
        {
            form = new WWWForm();
            AddField(form, "Mode", "GetServerTime");

            // Stored at index 5, while the read above indexes by the GetServerTime enum value.
            wwwForm[5] = form;
        }
        
        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.GetServerTime, eServerResult.ERROR, www.text);
        }
        else
        {
            // The raw body is parsed as JSON first and only its ServerTime field goes through
            // ToData, unlike replies that are unzipped whole before parsing.
            JsonData resultData = JsonMapper.ToObject(www.text);
            
            // When the parsed object has no entries, no OnResult is made, so the caller gets
            // neither OK nor ERROR for this request.
            if(resultData.Count > 0)
            {
				// The OK payload is a string: the ServerTime value's text form after ToData, not a
				// parsed time.
				caller.OnResult(eServerAPIType.GetServerTime, eServerResult.OK, ToData(resultData["ServerTime"].ToString()));
            }
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    
    void GetVersion(iWWWResult caller)
    {
        StartCoroutine(coGetVersion(caller));
    }
    
    IEnumerator coGetVersion(iWWWResult caller)
    {
        // As a side effect, sets the OS on the global client version before the request is built.
        Global.CLIENT_VERSION.clientOS = Util.GetOS();
        
        Server1.RequestVersionClass request = new Server1.RequestVersionClass();
        request.package         = Global.PACKAGE;
        // The scene the loader is about to open and the current user ID are sent with the version
        // check.
        request.requestScene    = LoadSceneManager.Instance.sceneToLoad;
        request.userID          = DataManager.Instance.GetUserID();
        request.clientOS        = Util.GetOS();
        
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "GetVersion");
        AddField(form, "Data", request.ToJson());

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.GetVersion, eServerResult.ERROR, www.text);
        }
        else
        {
            // The reply is unzipped and read as Server1.Version, which the caller receives as the
            // OK payload.
            Server1.Version latestVersion = JsonReader.Deserialize< Server1.Version >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.GetVersion, eServerResult.OK, latestVersion);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    
    void LoadUserData(iWWWResult caller, string data)
    {
        StartCoroutine(coLoadUserData(caller, data));
    }
    
    IEnumerator coLoadUserData(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        // LoadUserData is the only request here that adds the hash fields, and they precede Mode
        // in the form.
        AddHashField(form);
        AddField(form, "Mode", "LoadUserData");
        AddField(form, "Data", data);

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            // An empty reply is ERROR, so a missing body never reaches the deserializer.
            caller.OnResult(eServerAPIType.LoadUserData, eServerResult.ERROR, www.text);
        }
        else
        {
            // The stored data comes back as SaveDataClass, the same type GetUserInfo returns.
            Server1.SaveDataClass saveData = JsonReader.Deserialize< Server1.SaveDataClass >(ToData(www.text));

            caller.OnResult(eServerAPIType.LoadUserData, eServerResult.OK, saveData);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    
    void SaveUserData(iWWWResult caller, string data)
    {
        // Stopping the earlier coroutine leaves only the newest save to report; the caller of the
        // stopped one never receives OnResult.
        if(ieSaveUserData != null)
            StopCoroutine(ieSaveUserData);

        ieSaveUserData = coSaveUserData(caller, data);
        StartCoroutine(ieSaveUserData);
    }
    
    IEnumerator coSaveUserData(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "SaveUserData");
        AddField(form, "Data", data);

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        // Only transport errors fail a save, so an empty body is still reported as OK with the raw
        // text.
        if(IsError(www))
        {
            caller.OnResult(eServerAPIType.SaveUserData, eServerResult.ERROR, www.text);
        }
        else
        {
            caller.OnResult(eServerAPIType.SaveUserData, eServerResult.OK, www.text);
        }
        
        form = null;
        www.Dispose();
        www = null;
        // Cleared when the coroutine ends, so the next SaveUserData has no handle to stop.
        ieSaveUserData = null;
    }
    
    void SearchPvP(iWWWResult caller, string data)
    {
        StartCoroutine(coSearchPvP(caller, data));
    }
    
    IEnumerator coSearchPvP(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "SearchPvP");
        AddField(form, "Data", data);

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        // SearchPvP expects a body, so an empty reply is ERROR; otherwise the body is read as
        // SearchPvPResultClass.
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.SearchPvP, eServerResult.ERROR, www.text);
        }
        else
        {
            Server1.SearchPvPResultClass result = JsonReader.Deserialize< Server1.SearchPvPResultClass >(ToData(www.text));

            caller.OnResult(eServerAPIType.SearchPvP, eServerResult.OK, result);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    
    void SendPvPWin(iWWWResult caller, string data)
    {
        StartCoroutine(coSendPvPWin(caller, data));
    }
    
    IEnumerator coSendPvPWin(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "SendPvPWin");
        AddField(form, "Data", data);

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        // As with saves, only transport errors fail, and OK carries the raw text.
        if(IsError(www))
        {
            caller.OnResult(eServerAPIType.SendPvPWin, eServerResult.ERROR, www.text);
        }
        else
        {
            caller.OnResult(eServerAPIType.SendPvPWin, eServerResult.OK, www.text);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    
    void RankingList(iWWWResult caller, string data)
    {
        // A new ranking request stops the one in flight, whose caller then gets no callback.
        if(ieRankingList != null)
            StopCoroutine(ieRankingList);

        ieRankingList = coRankingList(caller, data);
        StartCoroutine(ieRankingList);
    }
    
    IEnumerator coRankingList(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "RankingList");
		AddField(form, "Data", data);

        byte[] rawData = form.data;
        // Goes through GetWWW, so this request's bytes are counted in totalSentByte like the other
        // requests that take caller data.
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.RankingList, eServerResult.ERROR, www.text);
        }
        else
        {
            // Read as RankingDataClass; only the newest ranking request gets this far to report.
            Server1.RankingDataClass rankingData = JsonReader.Deserialize< Server1.RankingDataClass >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.RankingList, eServerResult.OK, rankingData);
        }
        
        form = null;
        www.Dispose();
        www = null;
        // Cleared on completion, as with ieSaveUserData.
        ieRankingList = null;
    }
    
    void GetUserInfo(iWWWResult caller, string data)
    {
        StartCoroutine(coGetUserInfo(caller, data));
    }
    
    IEnumerator coGetUserInfo(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "GetUserInfo");
        AddField(form, "Data", data);
        
        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.GetUserInfo, eServerResult.ERROR, www.text);
        }
        else
        {
            // Returns the same result type as LoadUserData, but this request sends no hash fields.
            Server1.SaveDataClass userData = JsonReader.Deserialize< Server1.SaveDataClass >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.GetUserInfo, eServerResult.OK, userData);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    //-------------------------------------------------------------------------------------------------------------------//
    
    void SetBlock(iWWWResult caller)
    {
        StartCoroutine(coSetBlock(caller));
    }
    
    IEnumerator coSetBlock(iWWWResult caller)
    {
		Server1.RequestUserIDClass request = new Server1.RequestUserIDClass();
		// The only data sent is the current user's ID, as in GetMyPvPInfo, BattleLogList,
		// DeleteMail, GetEventList and SetSendDailyPackage.
		request.userID = DataManager.Instance.GetUserID();

		WWWForm form = new WWWForm();
        AddField(form, "Mode", "SetBlock");
		AddField(form, "Data", request.ToJson());

        byte[] rawData = form.data;
		// The WWW is made directly instead of through GetWWW, so these bytes are not added to
		// totalSentByte; IsError still counts the reply.
		WWW www = new WWW(DataManager.URL, rawData);
		
		yield return www;
		
        if(IsError(www))
        {
            caller.OnResult(eServerAPIType.SetBlock, eServerResult.ERROR, www.text);
        }
        else
        {
            caller.OnResult(eServerAPIType.SetBlock, eServerResult.OK, www.text);
        }

		form = null;
		www.Dispose();
		www = null;
	}
    
    void GetPvPInfo(iWWWResult caller)
    {
        StartCoroutine(coGetPvPInfo(caller));
    }
    
    IEnumerator coGetPvPInfo(iWWWResult caller)
    {
		WWWForm form = new WWWForm();
        // Only Mode is sent; no user ID or Data field goes with this request.
        AddField(form, "Mode", "GetPvPInfo");

        byte[] rawData = form.data;
		// Built without GetWWW, so the sent bytes go uncounted.
		WWW www = new WWW(DataManager.URL, rawData);
		
		yield return www;
		
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.GetPvPInfo, eServerResult.ERROR, www.text);
        }
        else
        {
            // Read as PvPInfoClass after ToData; an empty body is ERROR.
            Server1.PvPInfoClass pvpInfoData = JsonReader.Deserialize< Server1.PvPInfoClass >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.GetPvPInfo, eServerResult.OK, pvpInfoData);
        }
        
        form = null;
		www.Dispose();
		www = null;
	}
    
    void GetMyPvPInfo(iWWWResult caller)
    {
        StartCoroutine(coGetMyPvPInfo(caller));
    }
    
    IEnumerator coGetMyPvPInfo(iWWWResult caller)
    {
		Server1.RequestUserIDClass request = new Server1.RequestUserIDClass();
		request.userID = DataManager.Instance.GetUserID();
		
		WWWForm form = new WWWForm();
		AddField(form, "Mode", "GetMyPvPInfo");
		AddField(form, "Data", request.ToJson());

        byte[] rawData = form.data;
		WWW www = new WWW(DataManager.URL, rawData);
		
		yield return www;
		
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.GetMyPvPInfo, eServerResult.ERROR, www.text);
        }
        else
        {
            // The reply is unzipped and read as MyPvPInfoClass before the callback.
            Server1.MyPvPInfoClass myPvPInfoData = JsonReader.Deserialize< Server1.MyPvPInfoClass >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.GetMyPvPInfo, eServerResult.OK, myPvPInfoData);
        }
        
        form = null;
		www.Dispose();
		www = null;
	}
    
    void BattleLogList(iWWWResult caller)
    {
        StartCoroutine(coBattleLogList(caller));
    }
    
    IEnumerator coBattleLogList(iWWWResult caller)
    {
		Server1.RequestUserIDClass request = new Server1.RequestUserIDClass();
		request.userID = DataManager.Instance.GetUserID();
		
		WWWForm form = new WWWForm();
		AddField(form, "Mode", "BattleLogList");
		AddField(form, "Data", request.ToJson());

        byte[] rawData = form.data;
		WWW www = new WWW(DataManager.URL, rawData);
		
		yield return www;
		
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.BattleLogList, eServerResult.ERROR, www.text);
        }
        else
        {
            // Read as BattleLogDataClass; an empty body is ERROR.
            Server1.BattleLogDataClass logListData = JsonReader.Deserialize< Server1.BattleLogDataClass >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.BattleLogList, eServerResult.OK, logListData);
        }
        
        form = null;
		www.Dispose();
		www = null;
	}
    
    void VertifyBilling(iWWWResult caller, string data)
    {
        StartCoroutine(coVertifyBilling(caller, data));
    }
    
    IEnumerator coVertifyBilling(iWWWResult caller, string data)
    {
		WWWForm form = new WWWForm();
        AddField(form, "Mode", "VertifyBilling");
        AddField(form, "Data", data);

        byte[] rawData = form.data;
		WWW www = GetWWW(rawData);
		
		yield return www;
        
        // Logs the raw response before the error check, so failed and empty replies are logged
        // too.
        Debug.Log("s:" + www.text);
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.VertifyBilling, eServerResult.ERROR, www.text);
        }
        else
        {
            // The reply is read into RequestBillingClass, and that object is what the caller
            // receives.
            Server1.RequestBillingClass resultData = JsonReader.Deserialize< Server1.RequestBillingClass >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.VertifyBilling, eServerResult.OK, resultData);
        }
        
        form = null;
        www.Dispose();
        www = null;
	}
    
    void GetPvPRewardInfo(iWWWResult caller)
    {
        StartCoroutine(coGetPvPRewardInfo(caller));
    }
    
    IEnumerator coGetPvPRewardInfo(iWWWResult caller)
    {
        WWWForm form = new WWWForm();
        // Only Mode is sent, and the WWW below bypasses GetWWW, so the sent bytes go uncounted.
        AddField(form, "Mode", "GetPvPRewardInfo");

        byte[] rawData = form.data;
        WWW www = new WWW(DataManager.URL, rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.GetPvPRewardInfo, eServerResult.ERROR, www.text);
        }
        else
        {
            Server1.PvPRewardInfoClass rewardData = JsonReader.Deserialize< Server1.PvPRewardInfoClass >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.GetPvPRewardInfo, eServerResult.OK, rewardData);
        }

        form = null;
        www.Dispose();
        www = null;
    }
    
    void DeleteMail(iWWWResult caller)
    {
        StartCoroutine(coDeleteMail(caller));
    }
    
    IEnumerator coDeleteMail(iWWWResult caller)
    {
        Server1.RequestUserIDClass request = new Server1.RequestUserIDClass();
        request.userID = DataManager.Instance.GetUserID();
        
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "DeleteMail");
        AddField(form, "Data", request.ToJson());

        byte[] rawData = form.data;
        WWW www = new WWW(DataManager.URL, rawData);
        
        yield return www;
        
        // Only transport errors fail, and OK carries the raw text.
        if(IsError(www))
        {
            caller.OnResult(eServerAPIType.DeleteMail, eServerResult.ERROR, www.text);
        }
        else
        {
            caller.OnResult(eServerAPIType.DeleteMail, eServerResult.OK, www.text);
        }

        form = null;
        www.Dispose();
        www = null;
    }
    
    void GetEventList(iWWWResult caller)
    {
        StartCoroutine(coGetEventList(caller));
    }
    
    IEnumerator coGetEventList(iWWWResult caller)
    {
        Server1.RequestUserIDClass request = new Server1.RequestUserIDClass();
        request.userID = DataManager.Instance.GetUserID();
        
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "GetEventList");
        AddField(form, "Data", request.ToJson());

        byte[] rawData = form.data;
        WWW www = new WWW(DataManager.URL, rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.GetEventList, eServerResult.ERROR, www.text);
        }
        else
        {
            // Read as EventDataClass after ToData; an empty body is ERROR.
            Server1.EventDataClass eventData = JsonReader.Deserialize< Server1.EventDataClass >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.GetEventList, eServerResult.OK, eventData);
        }

        form = null;
        www.Dispose();
        www = null;
    }
    
    void SetSendDailyPackage(iWWWResult caller)
    {
        StartCoroutine(coSetSendDailyPackage(caller));
    }
    
    IEnumerator coSetSendDailyPackage(iWWWResult caller)
    {
        Server1.RequestUserIDClass request = new Server1.RequestUserIDClass();
        request.userID = DataManager.Instance.GetUserID();
        
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "SetSendDailyPackage");
        AddField(form, "Data", request.ToJson());

        byte[] rawData = form.data;
        // Built directly, so not counted in totalSentByte.
        WWW www = new WWW(DataManager.URL, rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.SetSendDailyPackage, eServerResult.ERROR, www.text);
        }
        else
        {
            // Unlike SetBlock and DeleteMail, which only pass back raw text, this request expects
            // a body and returns a SetSendDailyPackageInfo.
            Server1.SetSendDailyPackageInfo resultData = JsonReader.Deserialize< Server1.SetSendDailyPackageInfo >(ToData(www.text));
            
            caller.OnResult(eServerAPIType.SetSendDailyPackage, eServerResult.OK, resultData);
        }

        form = null;
        www.Dispose();
        www = null;
    }
    
    void SendEventInfo(iWWWResult caller, string data)
	{
		StartCoroutine(coSendEventInfo(caller, data));
	}
	
	IEnumerator coSendEventInfo(iWWWResult caller, string data)
	{
		WWWForm form = new WWWForm();
		AddField(form, "Mode", "SendEventInfo");
		AddField(form, "Data", data);

		byte[] rawData = form.data;
		// Goes through GetWWW, so its bytes are counted in totalSentByte.
		WWW www = GetWWW(rawData);
		
		yield return www;
		
		if(IsError(www))
		{
			caller.OnResult(eServerAPIType.SendEventInfo, eServerResult.ERROR, www.text);
		}
		else
		{
			caller.OnResult(eServerAPIType.SendEventInfo, eServerResult.OK, www.text);
		}
		
		form = null;
		www.Dispose();
		www = null;
	}
    
    void SendContact(iWWWResult caller, string data)
    {
        StartCoroutine(coSendContact(caller, data));
    }
    
    IEnumerator coSendContact(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        // The caller's JSON is sent as Data, changed only by ToZip, and the reply is not parsed.
        AddField(form, "Mode", "SendContact");
        AddField(form, "Data", data);

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        // Only transport errors fail, and the raw text is passed on either way.
        if(IsError(www))
        {
            caller.OnResult(eServerAPIType.SendContact, eServerResult.ERROR, www.text);
        }
        else
        {
            caller.OnResult(eServerAPIType.SendContact, eServerResult.OK, www.text);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    
    void GetAccountList(iWWWResult caller, string data)
    {
        StartCoroutine(coGetAccountList(caller, data));
    }
    
    IEnumerator coGetAccountList(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        // The caller's JSON goes in the Data field, changed only by ToZip.
        AddField(form, "Mode", "GetAccountList");
        AddField(form, "Data", data);

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        if(IsError(www, true))
        {
            caller.OnResult(eServerAPIType.GetAccountList, eServerResult.ERROR, www.text);
        }
        else
        {
            // The parsed AccountListClass is what the caller receives on OK.
            Server1.AccountListClass dummyData = JsonReader.Deserialize< Server1.AccountListClass >(ToData(www.text));

            caller.OnResult(eServerAPIType.GetAccountList, eServerResult.OK, dummyData);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }
    
    void ChangeDevice(iWWWResult caller, string data)
    {
        StartCoroutine(coChangeDevice(caller, data));
    }
    
    IEnumerator coChangeDevice(iWWWResult caller, string data)
    {
        WWWForm form = new WWWForm();
        AddField(form, "Mode", "ChangeDevice");
        AddField(form, "Data", data);

        byte[] rawData = form.data;
        WWW www = GetWWW(rawData);
        
        yield return www;
        
        // Only transport errors fail, so any reply, including an empty one, is OK; AccountItem
        // answers that result with the re-login popup.
        if(IsError(www))
        {
            caller.OnResult(eServerAPIType.ChangeDevice, eServerResult.ERROR, www.text);
        }
        else
        {
            caller.OnResult(eServerAPIType.ChangeDevice, eServerResult.OK, www.text);
        }
        
        form = null;
        www.Dispose();
        www = null;
    }   
}
