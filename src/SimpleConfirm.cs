/*
 * Pauses the game and fills a two-button confirm box with the given message and localized cancel
 * and OK captions.
 */
using UnityEngine;

public class SimpleConfirm : MonoBehaviour
{
	public UILabel message;
	public UILabel cancel;
	public UILabel ok;


	public void Show(string message)
	{
		SingletonMono_Destroyable<GameManager>.Instance.SetPause(true);
		
		this.message.text = message;
		
		cancel.text = Locale.Text("취소");
		ok.text = Locale.Text("확인");
	}

}
