/*
 * Sets a message and a localized OK caption without pausing the game.
 */
using UnityEngine;
using Server1;

public class SimpleOK : MonoBehaviour
{
	public UILabel message;

	public UILabel ok;

	public void Show(string message)
	{		
		this.message.text = message;
		
		ok.text = Locale.Text("확인");
	}
}
