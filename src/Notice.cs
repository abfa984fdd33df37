/*
 * Show waits 0.3 seconds, then opens the shared WebView singleton.
 */
using UnityEngine;
using Server1;

public class Notice : MonoBehaviour {

	public UISprite frame;

	public void Show (){

		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		Invoke("ShowWeb", 0.3f);
	}

	void ShowWeb (){
		SingletonMono<WebView>.Instance.Show();
	}
}
