using UnityEngine;

/// <summary>
/// The notice page's web view. This build has none, so Show only logs the request.
/// </summary>
public class WebView : SingletonMono<WebView>
{
    public void Show()
    {
        Debug.Log("WebView.Show: no web view in this build");
    }
}
