/*
 * Drives the vehicle-picking screen: Awake seeds the four ownership keys, Start shows the first
 * vehicle, and next/previous step the static index, hide the old model and refresh the stat bars
 * and the buy/select buttons. Buy spends the saved score on the current vehicle and marks its key
 * owned, then a coroutine hides the UI and plays the camera animation. The static index outlives
 * this scene and is read by GameManager to decide which car to race.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;


public class CarSelection : MonoBehaviour
{
	 	public GameObject[] car_arr;
		public Button previous_btn, next_btn;
		public GameObject canv;


		public Button select_btn, buy;
		public Text BuyPrice;
        public Button lock_btn;



		public Image Speedbar, Accbar, handlingbar, brake, rpm;
		public Text score_txt, Status_txt;
		public Image Status_Img;
		public AudioSource btn_click;
		/// <summary>
		/// Static so the chosen slot survives the scene load into the race; Start and back both
		/// reset it to 0.
		/// </summary>
		public static int index = 0;

		private Quaternion start_rotation;

		private CameraAnim Anim;

		void Awake(){
			QualitySettings.SetQualityLevel (5);

		    // Each key is written only when absent, so a stored purchase of 1 is never reset; the
		    // key form matches the one Buy builds from a Stats id.
		    if (!PlayerPrefs.HasKey("plane1"))
		    {
			    PlayerPrefs.SetInt ("plane1", 0);
				PlayerPrefs.Save ();
		    }

		    if (!PlayerPrefs.HasKey("plane2"))
		    {
			    PlayerPrefs.SetInt ("plane2", 0);
				PlayerPrefs.Save ();
		    }

		    if (!PlayerPrefs.HasKey("plane3"))
		    {
			    PlayerPrefs.SetInt ("plane3", 0);
				PlayerPrefs.Save ();
		    }

		    if (!PlayerPrefs.HasKey("plane4"))
		    {
			    PlayerPrefs.SetInt ("plane4", 0);
				PlayerPrefs.Save ();
		    }
		}

		void Start () 
		{
			start_rotation = car_arr [index].gameObject.transform.localRotation;

			if (GameObject.FindGameObjectWithTag ("bgm")) 
			{
				GameObject sound = GameObject.FindGameObjectWithTag ("bgm");
				sound.gameObject.GetComponent<AudioSource> ().volume = 0.4f;
			}

			index = 0;
			score_txt.text = "" + PlayerPrefs.GetInt ("Scores");
			car_arr [index].SetActive (true);
            lock_btn.gameObject.SetActive(false);
            buy.gameObject.SetActive(false);

            CarStats ();
			// Starts at 1 because slot 0 was just activated; every other model is hidden.
			for (int i = 1; i < car_arr.Length; i++) 
			{
				car_arr [i].SetActive (false);
			}
			previous_btn.gameObject.SetActive (false);
		}


		public void next()
		{
			Stats.flag = true;
			// Puts the model back to the rotation captured in Start before it is hidden.
			car_arr [index].gameObject.transform.localRotation = start_rotation;
			btn_click.Play ();
			Status_Img.gameObject.SetActive (false);
			car_arr [index].SetActive (false);
			previous_btn.gameObject.SetActive (true);
			index ++;
			// Slot 4 is the last one reachable, so Next is hidden there; previous hides its own
			// button at slot 0 the same way.
			if (index == 4) {
				next_btn.gameObject.SetActive (false);
			}			
		CarStats ();		
		UpdateStats ();
		}

		public void previous()
		{
			Stats.flag = true;
			car_arr [index].gameObject.transform.localRotation = start_rotation;

			btn_click.Play ();
			Status_Img.gameObject.SetActive (false);
			car_arr [index].SetActive (false);
			next_btn.gameObject.SetActive (true);
			index --;

			if (index == 0) {
				previous_btn.gameObject.SetActive (false);
			}
			CarStats ();
		UpdateStats ();
		}

		public void Select()
		{
			btn_click.Play ();
			Status_Img.gameObject.SetActive (false);
			AdsManager.ShowInter = true;
			SceneManager.LoadScene ("Level Selection");
		}

		public void Buy()
		{
			btn_click.Play ();
			// With 5000 saved and a price of 3000 this branch runs and 2000 is stored back as the
			// new score.
			if (PlayerPrefs.GetInt ("Scores") >= car_arr [index].GetComponent<Stats> ().price) 
			{				
				Status_Img.gameObject.SetActive (true);
				Status_txt.text = "Buy Successfull";
				car_arr [index].gameObject.transform.localRotation = start_rotation;
				Stats.flag = false;
				// The string form of StartCoroutine passes 1f as waittime, so the UI is hidden one
				// second after the success message.
				StartCoroutine ("buyanim", 1f);
				int temp = PlayerPrefs.GetInt ("Scores") - (car_arr [index].GetComponent<Stats> ().price);
				PlayerPrefs.SetInt ("Scores", temp);
				score_txt.text = PlayerPrefs.GetInt ("Scores").ToString ();			
				// Marks the vehicle owned under "plane" plus its Stats id and saves at once;
				// clearing the in-memory locked flag lets UpdateStats swap Buy for Select.
				PlayerPrefs.SetInt ("plane"+car_arr [index].GetComponent<Stats> ().id, 1);
				PlayerPrefs.Save();
				car_arr [index].GetComponent<Stats> ().locked = false;
					
				UpdateStats ();
					
			} 

			else 
			{
				btn_click.Play ();
				Status_Img.gameObject.SetActive (true);
				Status_txt.text = "Insufficient Balance";
				// Hides the failure message after two seconds.
				StartCoroutine (box ());
			}
		}
		IEnumerator box()
		{
			yield return new WaitForSeconds (2f);
			Status_Img.gameObject.SetActive (false);	
		}

		IEnumerator buyanim(float waittime)
		{		
		yield return new WaitForSeconds(waittime);
		Status_Img.gameObject.SetActive(false);
		canv.gameObject.SetActive(false);
		StartCoroutine(GetComponent<CameraAnim>().anim());
		}


		void UpdateStats()
		{
		car_arr [index].SetActive (true);

		// Locked models show the price, the lock and Buy; unlocked ones show Select and a price of
		// 0.
		if (car_arr [index].GetComponent<Stats> ().locked == true) 
		{
			buy.gameObject.SetActive (true);
			select_btn.gameObject.SetActive (false);
            lock_btn.gameObject.SetActive(true);
			BuyPrice.text = car_arr [index].GetComponent<Stats> ().price.ToString ();
		} else 
		{
			BuyPrice.text = "0";
			select_btn.gameObject.SetActive (true);
			lock_btn.gameObject.SetActive(false);
			buy.gameObject.SetActive (false);
		}
		}

		void CarStats()
		{
		// Each stat is divided by 100 for the bar's fill, so a Speed of 75 fills 0.75 of the bar.
		Speedbar.fillAmount = car_arr[index].GetComponent<Stats>().Speed / 100f;
		Accbar.fillAmount = car_arr[index].GetComponent<Stats>().Acc / 100f;
		handlingbar.fillAmount = car_arr[index].GetComponent<Stats>().Handling / 100f;
		brake.fillAmount = car_arr[index].GetComponent<Stats>().brake / 100f;
		rpm.fillAmount = car_arr[index].GetComponent<Stats>().rpm / 100f;
		}



		public void back()
		{
			btn_click.Play ();
			// Cleared so the next visit starts at the first vehicle.
			index = 0;
			AdsManager.ShowUnity = true;			
			SceneManager.LoadScene("Main Menu");
		}
}
