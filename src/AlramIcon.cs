/*
 * Header icon that opens the achievement box or the mail box when clicked, and shows a "new"
 * marker through SetNewShow.
 */
using UnityEngine;

public class AlramIcon : MonoBehaviour, iMessageBox
{
	public eAlramType alramType;
	public GameObject newObject;

	public void SetNewShow(bool show)
	{
		newObject.SetActive (show);
	}

	public void OnClick_Icon()
	{
		// Clicks are ignored while the character inventory is open. Otherwise the new marker is
		// cleared before the box opens.
		if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow ()) {
			return;
		}

		SoundManager.PlayButtonClick ();

		SetNewShow (false);

		switch(this.alramType)
		{
		case eAlramType.Archivement:
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show (this, eMessageBoxType.Archivement);
			break;
		case eAlramType.Mail:
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show (this, eMessageBoxType.MailBox);
			break;
		}
	}

	public eAlramType GetAlramType()
	{
		return this.alramType;
	}

	/// <summary>
	/// The boxes opened here need no follow-up, so their results are ignored.
	/// </summary>
	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		
	}
}
