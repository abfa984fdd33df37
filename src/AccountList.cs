/*
 * Fetches the player's account list from the server and fills a scrolling grid with one
 * AccountItem per entry. Show clears the grid and sends the request with this object as the
 * callback target. OnResult then either builds the items through AddItem or shows a connection
 * error popup. AddItem ends with ResetView, which repositions the grid and puts the clipped panel
 * back at a fixed start scroll position.
 */
using UnityEngine;

public class AccountList : MonoBehaviour, iWWWResult
{
	public UIPanel panel;
	public UIGrid grid;
	public UILabel title;
	SpringPanel springPanel;

	public void Show()
	{
		title.text = Locale.Text("디바이스 변경");
		// Draws the scrolling panel one depth above this component's own panel, so the list
		// renders over it.
		panel.depth = GetComponent<UIPanel>().depth + 1;
		// Old entries are removed before the request goes out, so a failed, null or empty reply
		// leaves the grid empty instead of showing the previous list.
		Util.DestroyChild (grid.gameObject);

		Server1.RequestAccountListClass data = new Server1.RequestAccountListClass ();
		data.package = Global.PACKAGE;
		data.userID = Singleton<DataManager>.Instance.GetUserID ();
		data.userGID = Singleton<GPGSManager>.Instance.GetID ();
		data.clientOS = Util.GetOS ();

		SingletonMono<WWWManager>.Instance.CallServerAPI (this, eServerAPIType.GetAccountList, data.ToJson());
	}

	void AddItem(Server1.AccountListClass list)
	{
		// A null or empty list returns before ResetView, so the panel keeps its current position.
		if (list.accountList == null) 
		{
			return;
		}

		if (list.accountList.Length == 0) 
		{
			return;
		}
		
		for (int i = 0; i < list.accountList.Length; i++) 
		{
			Server1.AccountInfoClass accountInfo = list.accountList [i];

			GameObject prefab = Util.CreateGameObject (eGamePrefabType.UI, "AccountItem");
			prefab.transform.SetParent (grid.transform);
			prefab.transform.localScale = new Vector3 (1f, 1f, 1f);
			prefab.transform.localPosition = Vector3.zero;

			AccountItem item = prefab.GetComponent<AccountItem> ();
			item.Init (accountInfo);
		}

		ResetView ();
	}

	void ResetView()
	{
		grid.Reposition ();

		panel.transform.localPosition = new Vector3 (0f, 51.04f, 0f);
		panel.clipOffset = new Vector2 (0f, -171.3f);

		if (springPanel == null)
		{
			springPanel = panel.transform.GetComponent<SpringPanel> ();
		}
			
		if (springPanel != null) 
		{
			springPanel.StopAllCoroutines ();
			springPanel.target = panel.transform.localPosition;
		}
	}

	public void OnResult(eServerAPIType apiType, eServerResult result, object data)
	{
		if(apiType == eServerAPIType.GetAccountList)
		{
			if(result == eServerResult.Success)
			{
				AddItem((Server1.AccountListClass)data);
			}
			else
			{
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(Server1.eSystemPopupType.ErrorConnectToServer);
			}
		}
	}
}
