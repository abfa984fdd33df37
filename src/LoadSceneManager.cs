/*
 * Loads a scene in two steps: LoadSceneByBridge records the previous and next target, unloads
 * unused assets and opens the Bridge scene; LoadScene later loads the target asynchronously by its
 * enum name, showing the device activity indicator and reporting progress to BridgeSceneManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using Server1;

public class LoadSceneManager : SingletonMono<LoadSceneManager> {
	[HideInInspector]
	public eSCENE sceneToLoad;
	[HideInInspector]
	public eSCENE prevLoadScene;

	public static void LoadSceneByBridge(eSCENE scene)
	{
		LoadSceneManager.Instance.prevLoadScene = LoadSceneManager.Instance.sceneToLoad;
		Resources.UnloadUnusedAssets();
		LoadSceneManager.Instance.sceneToLoad = scene;
		SceneManager.LoadScene("Bridge");
	}

	public void LoadScene()
	{
		StartCoroutine(coLoadScene());
	}

	IEnumerator coLoadScene()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);

		Handheld.StartActivityIndicator();

		yield return null;

		AsyncOperation async = SceneManager.LoadSceneAsync(sceneToLoad.ToString());
		async.priority = 0;

		while (!async.isDone)
		{
			// Progress is scaled into the range 0 to 0.8, e.g. 0.5 reports 0.4.
			BridgeSceneManager.Instance.UpdateProgress(Mathf.Clamp(async.progress * 0.8f, 0f, 0.8f));
			yield return null;
		}

		Handheld.StopActivityIndicator();
	}
}
