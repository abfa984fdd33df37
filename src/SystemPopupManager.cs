/*
 * Polls the server with a connection check and turns each reply into client state: it stores
 * incoming mail, records the server version, and decides whether to raise a system popup such as a
 * required update, a server notice or a retry prompt. Update runs the polling on a timer that
 * halts while a popup is open. Show builds the popup under the UI root and narrows the UI camera's
 * input to one layer. Close restores that layer, unpauses the game and marks the check finished.
 * The finishCheck flag links these steps: it decides whether requests ask for mail, whether checks
 * are counted, and whether a plain reply can still trigger a version prompt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemPopupManager : SingletonMono_Destroyable<SystemPopupManager>, iWWWResult
{
    private const float CHECK_CONNECT_DELAY = 10f;
    /// <summary>
    /// Static, so other code can see that a system popup is open. While it is true, Update stops
    /// polling and Show refuses a second popup.
    /// </summary>
    public static bool isShow = false;
    public LayerMask prevEventLayer;
    private Server1.eSystemPopupType popup;
    private GameObject systemPopup;
    private float sumTimeForCheckConnect = 0f;
    /// <summary>
    /// False until the first check settles. Close and a settled reply set it true; it goes false
    /// again whenever a server popup is shown or a Block popup is reported.
    /// </summary>
    private bool finishCheck;
    private int checkConnectCount;
    /// <summary>
    /// IDs of popups already shown, so a server popup with a repeated ID is not raised again.
    /// Entries are only ever added.
    /// </summary>
    private List<int> receivedPopupIDList = new List<int>();

    public void Init()
    {
        this.CheckConnect();
        // CheckConnect has just zeroed the timer, so starting it at 5 makes the first periodic
        // check come 5 seconds later instead of 10.
        this.sumTimeForCheckConnect = 5f;
    }

    public void AddPopupID(int id)
    {
        this.receivedPopupIDList.Add(id);
    }

    private void Update()
    {
        // Polling is skipped in the scene with build index 2, while a popup is open, and until
        // GameManager is initialised. The timer does not advance in any of these cases.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            return;
        }
        if (SystemPopupManager.isShow)
        {
            return;
        }
        if (!GameManager.IsInited())
        {
            return;
        }
        // Accumulates frame time. Once it reaches 10 seconds, the next frame resets it and sends a
        // check; at 60 fps that is roughly every 600 frames.
        if (this.sumTimeForCheckConnect < 10f)
        {
            this.sumTimeForCheckConnect += Time.deltaTime;
        }
        else
        {
            this.sumTimeForCheckConnect = 0f;
            this.CheckConnect();
        }
    }

    public void CheckConnect()
    {
        // Zeroing here means any direct check, from Init or RetryToConnect, also restarts the
        // periodic countdown.
        this.sumTimeForCheckConnect = 0f;
        Server1.RequestCheckConnectClass requestCheckConnectClass = new Server1.RequestCheckConnectClass();
        requestCheckConnectClass.package = Global.PACKAGE;
        requestCheckConnectClass.userID = Singleton<DataManager>.Instance.GetUserID();
        requestCheckConnectClass.clientOS = Util.GetOS();
        // Mail is requested only after the first check has finished.
        requestCheckConnectClass.requestMailList = this.finishCheck;
        SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.CheckConnect, requestCheckConnectClass.ToJson());
        // Only checks sent after the check has finished are counted, and GetCheckConnectCount
        // exposes the total.
        if (this.finishCheck)
        {
            this.checkConnectCount++;
        }
    }

    public void ResetSumTime()
    {
        this.sumTimeForCheckConnect = 0f;
    }

    public void RetryToConnect()
    {
        this.CheckConnect();
    }

    public void Show(Server1.eSystemPopupType popup, string title = "", string content = "", string button = "")
    {
        if (GameManager.inited)
        {
            SingletonMono_Destroyable<GameManager>.Instance.SetPause(true, false);
        }
        // The game is paused even when a popup is already open. A second call then returns without
        // replacing the current popup.
        if (SystemPopupManager.isShow)
        {
            return;
        }
        SystemPopupManager.isShow = true;
        this.popup = popup;
        GameObject gameObject = GameObject.Find("/UI Root/");
        UICamera component = GameObject.Find("/UI Root/Camera").GetComponent<UICamera>();
        if (component == null)
        {
            return;
        }
        // Saves the camera's current mask so Close can restore it, then lets only layer 11 receive
        // UI events while the popup is up.
        this.prevEventLayer = component.eventReceiverMask;
        component.eventReceiverMask = 1 << 11;
        this.systemPopup = Util.CreateGameObject(eGamePrefabType.UI, "SystemPopup");
        this.systemPopup.transform.SetParent(gameObject.transform);
        this.systemPopup.name = "SystemPopup";
        this.systemPopup.transform.localPosition = new Vector3(0f, 0f, -1592.14f);
        this.systemPopup.transform.localScale = Vector3.one;
        SystemPopup systemPopupComponent = this.systemPopup.GetComponent<SystemPopup>();
        systemPopupComponent.Show(popup, title, content, button);
    }

    public void Close()
    {
        // Closing counts as finishing the check, so later requests ask for mail and plain replies
        // no longer compare versions.
        this.finishCheck = true;
        SystemPopupManager.isShow = false;
        if (GameManager.inited)
        {
            SingletonMono_Destroyable<GameManager>.Instance.SetPause(false, false);
            SingletonMono_Destroyable<UIManager>.Instance.SetPause(false);
        }
        UICamera component = GameObject.Find("/UI Root/Camera").GetComponent<UICamera>();
        component.eventReceiverMask = this.prevEventLayer;
        UnityEngine.Object.Destroy(this.systemPopup);
    }

    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
        if (apiType == eServerAPIType.CheckConnect)
        {
            if (result == eServerResult.Success)
            {
                // Any successful reply dismisses an open popup, such as the retry prompt raised
                // after a failed check.
                if (SystemPopupManager.isShow)
                {
                    this.Close();
                }
                Server1.CheckConnectClass checkConnectClass = (Server1.CheckConnectClass)data;
                if (checkConnectClass == null)
                {
                    return;
                }
                // Each mail entry is copied into a MailInfo and added to the user data. A
                // DeleteMail call is then sent and the data is force-saved.
                if (checkConnectClass.mailList != null && checkConnectClass.mailList.Length > 0)
                {
                    for (int i = 0; i < checkConnectClass.mailList.Length; i++)
                    {
                        Server1.MailInfoClass mailInfoClass = checkConnectClass.mailList[i];
                        MailInfo mailInfo = new MailInfo();
                        mailInfo.title = mailInfoClass.title;
                        mailInfo.assetList = mailInfoClass.assetList;
                        mailInfo.remainTime = mailInfoClass.remainTime;
                        Singleton<DataManager>.Instance.userData.AddMail(mailInfo, 7);
                    }
                    SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.DeleteMail, new object[0]);
                    Singleton<DataManager>.Instance.ForceSaveData();
                }
                Global.LATEST_VERSION = checkConnectClass.serverVersion;
                // With no server popup, versions are compared only while the check is unsettled.
                // HaveToDownload shows MustUpdate and returns without settling the check.
                // ShallYouDownload records ID 1 and shows ShallUpdate. Any other result, and
                // ShallYouDownload after its popup, settles the check.
                if (checkConnectClass.systemPopup == Server1.eSystemPopupType.None)
                {
                    if (this.finishCheck)
                    {
                        return;
                    }
                    Server1.eVersionCompareResultType resultType = Global.CompareVersion();
                    if (resultType != Server1.eVersionCompareResultType.HaveToDownload)
                    {
                        if (resultType == Server1.eVersionCompareResultType.ShallYouDownload)
                        {
                            this.receivedPopupIDList.Add(1);
                            this.Show(Server1.eSystemPopupType.ShallUpdate, string.Empty, string.Empty, string.Empty);
                        }
                    }
                    else
                    {
                        this.Show(Server1.eSystemPopupType.MustUpdate, string.Empty, string.Empty, string.Empty);
                        return;
                    }
                    this.finishCheck = true;
                }
                else
                {
                    // A Block popup leaves the check unsettled; every other popup type settles it
                    // before the early returns below.
                    if (checkConnectClass.systemPopup == Server1.eSystemPopupType.Block)
                    {
                        this.finishCheck = false;
                    }
                    else
                    {
                        this.finishCheck = true;
                    }
                    // An update popup from the server is dropped when the local version comparison
                    // is already Ok.
                    if (checkConnectClass.systemPopup == Server1.eSystemPopupType.MustUpdate || checkConnectClass.systemPopup == Server1.eSystemPopupType.ShallUpdate)
                    {
                        if (Global.CompareVersion() == Server1.eVersionCompareResultType.Ok)
                        {
                            return;
                        }
                    }
                    // A popup ID already in the list is not shown again. A new ID is recorded and
                    // shown, and finishCheck stays false until Close sets it.
                    for (int j = 0; j < this.receivedPopupIDList.Count; j++)
                    {
                        int receivedPopupID = this.receivedPopupIDList[j];
                        if (receivedPopupID == checkConnectClass.systemPopupID)
                        {
                            return;
                        }
                    }
                    this.receivedPopupIDList.Add(checkConnectClass.systemPopupID);
                    this.Show(checkConnectClass.systemPopup, checkConnectClass.systemMessageTitle, checkConnectClass.systemMessageContent, checkConnectClass.systemMessageButton);
                    this.finishCheck = false;
                }
            }
            else
            {
                // Any failed check raises the retry popup.
                this.Show(Server1.eSystemPopupType.RetryConnectToServer, string.Empty, string.Empty, string.Empty);
            }
        }
    }

    public bool IsFinishCheck()
    {
        return this.finishCheck;
    }

    public int GetCheckConnectCount()
    {
        return this.checkConnectCount;
    }
}
