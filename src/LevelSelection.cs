/*
 * Runs the level menu: saved progress unlocks buttons, picking a level records it and reveals
 * Next, and Next hands a track name to the loading screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	public GameObject[] lock_array;

	public GameObject[] btns;

	public Button next_btn;

	public Image Loading;

	public static int lvl = 0;

	public AudioSource btn_click;

	void Start ()
	{
		// Hides the first levelunlock lock overlays, so a saved value of 3 opens levels 0 to 2.
		for (int j = 0; j < (PlayerPrefs.GetInt ("levelunlock")); j++) 
		{
			lock_array [j].gameObject.SetActive (false);

		}
		next_btn.gameObject.SetActive (false);
	}

	public void level(int number)
		{
		btns [number].gameObject.GetComponent<Animator> ().SetTrigger ("lvl1");
		btn_click.Play ();
		lvl = number;
		// Also stored as temp, which GameManager falls back to when lvl is below the saved unlock
		// level.
		PlayerPrefs.SetInt("temp",number);
		StartCoroutine (wait ());
		}

	IEnumerator wait()
		{
		yield return new WaitForSeconds (0.5f);
		next_btn.gameObject.SetActive (true);
		}

	public void next()
		{
		// Ten levels share five tracks: n and n+5 load the same scene, e.g. level 7 loads Track3.
		if (lvl == 0 || lvl == 5) 
			{
			LoadingBarScript.LoadingSceneName = "Track1";

		} 
		else if (lvl == 1 || lvl == 6) 
			{
			LoadingBarScript.LoadingSceneName = "Track2";
		} 
		else if (lvl == 2 || lvl == 7) 
			{
			LoadingBarScript.LoadingSceneName = "Track3";
		} 
		else if (lvl == 3 || lvl == 8) 
			{
			LoadingBarScript.LoadingSceneName = "Track4";
		} 
		else if (lvl == 4 || lvl == 9) 
			{
			LoadingBarScript.LoadingSceneName = "Track5";
			
		} 

		btn_click.Play ();
		Loading.gameObject.SetActive(true);
	}

		
	public void back()
		{
		btn_click.Play ();
		AdsManager.ShowUnity = true;
		PlayerPrefs.SetInt("chkpanel",1);
		SceneManager.LoadScene("Main Menu");
	}
}
