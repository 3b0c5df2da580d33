/*
 * Loads the scene named in the static LoadingSceneName in the background and blinks three loading
 * dots until the load finishes. The first Update starts the load coroutine once, and that
 * coroutine starts the dot animation on each frame that the load is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingBarScript : MonoBehaviour
{
	bool loadScene;
	public static string LoadingSceneName;
	public Text loading_dot1, loading_dot2, loading_dot3;
	
	
	void Start ()
	{
	
	}
		
	void Update ()
	{
		// loadScene stays true after the first frame, so LoadNewScene is started only once per
		// instance.
		if(!loadScene)
		{
			loadScene=true;
			StartCoroutine(LoadNewScene(LoadingSceneName));
		}
	}
	
	IEnumerator LoadNewScene (string sceneName) 
	{
		AsyncOperation async = SceneManager.LoadSceneAsync (sceneName);
		while (!async.isDone) 
		{
			StartCoroutine("dot");
			yield return null;
		}
	}
	
	/// <summary>
	/// Shows the three dots 0.2 s apart, hides all of them after 0.6 s, and then starts itself
	/// again so the cycle repeats.
	/// </summary>
	IEnumerator dot()
	{
		loading_dot1.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		loading_dot2.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		loading_dot3.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		loading_dot1.gameObject.SetActive(false);
		loading_dot2.gameObject.SetActive(false);
		loading_dot3.gameObject.SetActive(false);
		StartCoroutine("dot");
	}
}
