/*
 * Runs one race: Start names the rival cars, freezes time and control, tunes the rivals by saved
 * progress and starts a countdown that only advances once Ok restores time. The finish trigger
 * ends the race for whoever enters first, and a player win awards score and advances progress
 * through completelvl. The next, restart and replay buttons turn the level index or the temp key
 * into a track name for the loading object, while pause, resume and home adjust time scale and
 * background volume. Progress lives in the levelunlock, temp and Scores keys, shared with
 * LevelSelection through its static lvl.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour 
{
	 
	public GameObject[] Cars;

	public int score;

	/// <summary>
	/// Static copy of the temp key that survives scene loads; completelvl and restart_lvlcomp both
	/// change it.
	/// </summary>
	public static int temp = 0;

	public Image box_lvlCom, box_pause, box_gameover;

	public GameObject RccC;
	public Text time_txt;
	private float time;

	public GameObject lastlvl_box;

	[HideInInspector]
	public static int lvlnum;

	public AudioSource button_click;
	public AudioSource lvlfailedsound;
	public AudioSource lvlcompletesound;
	public Text start321;
	public Text finishedtxt;
	public GameObject[] enemycars;

	public GameObject infobox;
	public GameObject positions;

	private int nameindex;
	private int unused;

	/// <summary>
	/// Name indexes already given to rivals; match checks each new candidate against these slots.
	/// </summary>
	private int[] chosen_arr = new int[5];

	/// <summary>
	/// Set when the countdown ends and cleared at the finish; gates the race clock in Update.
	/// </summary>
	private bool flag;


	public GameObject offbuttons;
	public GameObject Loading;
	void Start ()
		{
		string[] names = {"ali","ahad", "faraz", "amir", "asad", "ahmed", "umer", "saad", "umair", "tahir",
			"hamza", "junad", "awais", "osama", "adeel", "mazhar", "adnan", "zubair", "jawad", "hammad", 
			"tayyab"
		};
		// Draws a name for each rival and redraws until match reports it unused, so no two rivals
		// share a name.
		for( int i = 0 ; i < enemycars.Length; i++ )
		{
			do 
			{
				// The upper bound is exclusive, so every name can be drawn.
				nameindex = Random.Range (0, names.Length);
			} 
			while (match(nameindex) == 0);
			{
				chosen_arr [i] = nameindex;
				enemycars[i].gameObject.GetComponent<VehicleManager>().nametxt.text = names[nameindex];
			}
		}

		string _name = PlayerPrefs.GetString ("playername");
		// The player's own saved name goes on the car picked in CarSelection.
		Cars [CarSelection.index].gameObject.GetComponent<VehicleManager> ().nametxt.text = _name;
		QualitySettings.SetQualityLevel (1);

		if (GameObject.FindGameObjectWithTag ("bgm")) 
			{
			GameObject sound = GameObject.FindGameObjectWithTag ("bgm");
			sound.gameObject.GetComponent<AudioSource> ().volume = 0.4f;
			}

		if (!PlayerPrefs.HasKey("temp"))
			{
			PlayerPrefs.SetInt ("temp", 0);
			}

		// Time and all cars stay frozen; because WaitForSeconds runs on scaled time, the countdown
		// coroutine cannot advance until Ok sets timeScale back to 1.
		Time.timeScale = 0;
		Cars[CarSelection.index].gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
		for( int i = 0 ; i < enemycars.Length; i++ )
		{
			enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
		}
		StartCoroutine (waitfortime ());
		spawn1 ();
				
		}

	/// <summary>
	/// Returns 1 if a is in no slot of chosen_arr and 0 if it already is.
	/// </summary>
	int match(int a)
	{
		// The 1 is set only when the loop reaches the last slot without a hit; the break leaves 0
		// otherwise.
		for (int i = 0 ; i < chosen_arr.Length ; i++ )
		{
			if (chosen_arr [i] == a) {
				unused = 0;
				break;
			}
			else if(i == chosen_arr.Length-1)
			{
				unused = 1;
			}
		}
		return unused ;
	}

	public void Ok(){
		button_click.Play ();
		infobox.gameObject.SetActive (false);
		// Closing the info box restores time, which lets the countdown start.
		Time.timeScale = 1;
	}

	IEnumerator waitfortime()
		{
	
		// Counts down 2, 1, GO at about one-second steps, then hides the text, starts the clock
		// and hands control to the player and every rival.
		yield return new WaitForSeconds (1.99f);
		start321.text = "2";
		yield return new WaitForSeconds (0.99f);
		start321.text = "1";
		yield return new WaitForSeconds (0.99f);
		start321.text = "GO";
		yield return new WaitForSeconds (0.99f);
		start321.gameObject.SetActive (false);
		flag = true;
		Cars[CarSelection.index].gameObject.GetComponent<RCC_CarControllerV3>().canControl = true;
		for( int i = 0 ; i < enemycars.Length; i++ )
		{
			enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().canControl = true;
		}
		}

	void Update()
		{
		if (flag) {
			time = time + Time.deltaTime;
			// Shows whole seconds; the cast truncates, so 12.8 displays as 12.
			time_txt.text = "" + (int)time;
		}
		}

	void spawn1()
	{										
	// Rival tuning tiers by level; either key landing in a range selects it and the first match
	// wins, e.g. levelunlock 8 with temp 1 gets the first tier.
	if( (PlayerPrefs.GetInt("levelunlock") >= 0 && PlayerPrefs.GetInt("levelunlock") <= 2 ) || 
		( PlayerPrefs.GetInt("temp") >= 0 && PlayerPrefs.GetInt("temp") <= 2 ))
		{
		for( int i = 0 ; i < enemycars.Length; i++ )
		{
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().totalGears = 5;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().gearShiftingDelay = 0.35f;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().engineTorque = 3000;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().maxspeed = 180;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().maxEngineRPM = 7000;
		}
		} 

	else if(			( PlayerPrefs.GetInt("levelunlock") >= 3 && PlayerPrefs.GetInt("levelunlock") <= 4 ) || 
		( PlayerPrefs.GetInt("temp") >= 3 && PlayerPrefs.GetInt("temp") <= 4 ))
		{
		for( int i = 0 ; i < enemycars.Length; i++ )
		{
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().totalGears = 6;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().gearShiftingDelay = 0.3f;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().engineTorque = 3500;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().maxspeed = 200;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().maxEngineRPM = 7500;
		}
		} 
	else if( ( PlayerPrefs.GetInt("levelunlock") >= 5 && PlayerPrefs.GetInt("levelunlock") <= 7 ) || 
		( PlayerPrefs.GetInt("temp") >= 5 && PlayerPrefs.GetInt("temp") <= 7 ))
		{
		for( int i = 0 ; i < enemycars.Length; i++ )
		{
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().totalGears = 5;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().gearShiftingDelay = 0.25f;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().engineTorque = 4000;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().maxspeed = 220;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().maxEngineRPM = 8000;
		}
		

		} 

	else if( PlayerPrefs.GetInt("levelunlock") >= 8 ||
		PlayerPrefs.GetInt("temp") >= 8)
		{
		for( int i = 0 ; i < enemycars.Length; i++ )
		{
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().totalGears = 4;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().gearShiftingDelay = 0.25f;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().engineTorque = 4500;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().maxspeed = 240;
		enemycars[i].gameObject.GetComponent<RCC_CarControllerV3>().maxEngineRPM = 8500;
		}

		} 
	else
		{
		}

		// Also reached with no tier applied when both keys are negative; either way the chosen car
		// is shown and the camera follows its transform.
		Cars[CarSelection.index].SetActive(true);
		RccC.GetComponent<RCC_Camera>().playerCar=Cars[CarSelection.index].transform;
	}



	void OnTriggerEnter(Collider col)
		{
		// Fires for whichever body enters first; disabling the collider below makes later arrivals
		// ignored, and any other tag still ends the race without a result box.
		PositionManager.ranking = false;
		if (col.gameObject.tag == "enemy") {
			box_gameover.gameObject.SetActive (true);
		} else if (col.gameObject.tag == "Player") {

			finishedtxt.text = "You Won";
			completelvl ();
		}else{
		}

		positions.gameObject.SetActive (true);
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		flag = false;
	
		for( int i = 0 ; i < enemycars.Length; i++ )
		{
			enemycars[i].gameObject.GetComponentInChildren<Canvas>().enabled = false;
		}
		Cars[CarSelection.index].gameObject.GetComponentInChildren<Canvas>().enabled = false;
		// Name canvases are hidden on every car, and the player's car gets an AI controller
		// component once the result is decided.
		Cars[CarSelection.index].gameObject.AddComponent<RCC_AICarController>();
		offbuttons.gameObject.SetActive (false);
		}

	public void completelvl()
		{
		// Every win adds 2000 to the saved score, e.g. 1500 becomes 3500.
		score = PlayerPrefs.GetInt("Scores");
		score = score + 2000;		
		PlayerPrefs.SetInt("Scores",score);
		Debug.Log("score"+PlayerPrefs.GetInt("Scores"));
		{
			// When the played level is the newest unlocked one, progress moves to levelunlock + 1
			// and is saved, e.g. lvl 3 with levelunlock 3 gives 4; replays of earlier levels
			// advance the temp key instead, e.g. temp 2 becomes 3.
			if(LevelSelection.lvl >= PlayerPrefs.GetInt("levelunlock") && 10 >= PlayerPrefs.GetInt("levelunlock")){
			
			if (LevelSelection.lvl <= 9) {
				LevelSelection.lvl = PlayerPrefs.GetInt("levelunlock") + 1;
				lvlnum = LevelSelection.lvl;
				PlayerPrefs.SetInt("levelunlock", LevelSelection.lvl);
				PlayerPrefs.Save();
				}
			}
			else
				{
				if(PlayerPrefs.GetInt("temp") <= 9)
					{
					temp = PlayerPrefs.GetInt("temp") + 1;
						PlayerPrefs.SetInt("temp",temp);
						LevelSelection.lvl = temp;
						lvlnum = temp;					
					}
				}
		}

		// Winning the tenth level leaves 10 in lvl or temp; the unlock mark is then stepped back
		// by one and the final-level box replaces the usual one, e.g. levelunlock 9 becomes 10
		// above and is stored as 9 here.
		if (LevelSelection.lvl == 10 || temp == 10) {
				
				lastlvl_box.gameObject.SetActive (true);
				LevelSelection.lvl = PlayerPrefs.GetInt ("levelunlock") - 1;
				PlayerPrefs.SetInt ("levelunlock", LevelSelection.lvl);
			} else {
				lvlcompletesound.Play ();
				box_lvlCom.gameObject.SetActive (true);
			}
		}

	public void NextLevel()
		{
		button_click.Play ();
		Time.timeScale = 1;
		AdsManager.ShowInter = true;
			// Same test as completelvl: after a new unlock, lvl already names the next level,
			// while a replay uses the advanced temp key; n and n+5 share a track, and a value
			// outside 0–9 leaves LoadingSceneName unchanged.
			if(LevelSelection.lvl >= PlayerPrefs.GetInt("levelunlock") && 10 >= PlayerPrefs.GetInt("levelunlock")){
		if (LevelSelection.lvl == 0 || LevelSelection.lvl == 5) {
			LoadingBarScript.LoadingSceneName = "Track1";

		} else if (LevelSelection.lvl == 1 || LevelSelection.lvl == 6) {
			LoadingBarScript.LoadingSceneName = "Track2";
		} else if (LevelSelection.lvl == 2 || LevelSelection.lvl == 7) {
			LoadingBarScript.LoadingSceneName = "Track3";
		} else if (LevelSelection.lvl == 3 || LevelSelection.lvl == 8) {
			LoadingBarScript.LoadingSceneName = "Track4";
		} else if (LevelSelection.lvl == 4 || LevelSelection.lvl == 9) {
			LoadingBarScript.LoadingSceneName = "Track5";

		}
		}

		else
				{
				if(PlayerPrefs.GetInt("temp") == 0 || PlayerPrefs.GetInt("temp") == 5)
					{
					LoadingBarScript.LoadingSceneName = "Track1";
			
					} 
				else if(PlayerPrefs.GetInt("temp") == 1 || PlayerPrefs.GetInt("temp") == 6)
					{
					LoadingBarScript.LoadingSceneName = "Track2";
					} 
				else if(PlayerPrefs.GetInt("temp") == 2 || PlayerPrefs.GetInt("temp") == 7)
					{
					LoadingBarScript.LoadingSceneName = "Track3";

				} 
					else if(PlayerPrefs.GetInt("temp") == 3 || PlayerPrefs.GetInt("temp") == 8)
					{
					LoadingBarScript.LoadingSceneName = "Track4";

				} 
					else if(PlayerPrefs.GetInt("temp") == 4 || PlayerPrefs.GetInt("temp") == 9)
					{
					LoadingBarScript.LoadingSceneName = "Track5";

					}
			}

		Loading.gameObject.SetActive(true);
		}

	public void pause()
		{
		button_click.Play ();
		if (GameObject.FindGameObjectWithTag ("bgm")) 
			{
			GameObject sound = GameObject.FindGameObjectWithTag ("bgm");
			// Background music drops to 0.2 while paused; resume and home restore 0.4.
			sound.gameObject.GetComponent<AudioSource> ().volume = 0.2f;

			}
		box_pause.gameObject.SetActive (true);
		Time.timeScale = 0;
		}

	public void home()
		{
		button_click.Play ();
		Time.timeScale = 1;

		// Random.Range excludes its upper int bound, so 1 comes up one time in four and the other
		// flag is set otherwise.
		if (Random.Range (0, 4) == 1) {
			AdsManager.ShowCB = true;
		} else {
			AdsManager.ShowUnity = true;
		}

		if (GameObject.FindGameObjectWithTag ("bgm")) 
			{
			GameObject sound = GameObject.FindGameObjectWithTag ("bgm");
			sound.gameObject.GetComponent<AudioSource> ().volume = 0.4f;
			}
		LoadingBarScript.LoadingSceneName = "Main Menu";
		Loading.gameObject.SetActive(true);
		}

	public void resume()
		{
		button_click.Play ();
		if (GameObject.FindGameObjectWithTag ("bgm")) 
			{
			GameObject sound = GameObject.FindGameObjectWithTag ("bgm");
			sound.gameObject.GetComponent<AudioSource> ().volume = 0.4f;
			}
		Time.timeScale = 1;
		box_pause.gameObject.SetActive (false);
			
		}

	public void restart()
		{
		button_click.Play ();
		Time.timeScale = 1;
				
		box_gameover.gameObject.SetActive (false);	

			// After a loss completelvl has not run, so lvl and temp still name the level just
			// raced and the same track is chosen again.
			if(LevelSelection.lvl >= PlayerPrefs.GetInt("levelunlock") && 10 >= PlayerPrefs.GetInt("levelunlock")){
		if (LevelSelection.lvl == 0 || LevelSelection.lvl == 5) {
			LoadingBarScript.LoadingSceneName = "Track1";

		} else if (LevelSelection.lvl == 1 || LevelSelection.lvl == 6) {
			LoadingBarScript.LoadingSceneName = "Track2";
		} else if (LevelSelection.lvl == 2 || LevelSelection.lvl == 7) {
			LoadingBarScript.LoadingSceneName = "Track3";
		} else if (LevelSelection.lvl == 3 || LevelSelection.lvl == 8) {
			LoadingBarScript.LoadingSceneName = "Track4";
		} else if (LevelSelection.lvl == 4 || LevelSelection.lvl == 9) {
			LoadingBarScript.LoadingSceneName = "Track5";

		}
			}

			else
				{
				if(PlayerPrefs.GetInt("temp") == 0 || PlayerPrefs.GetInt("temp") == 5)
					{
					LoadingBarScript.LoadingSceneName = "Track1";

				} else if(PlayerPrefs.GetInt("temp") == 1 || PlayerPrefs.GetInt("temp") == 6)
					{
					LoadingBarScript.LoadingSceneName = "Track2";

				} else if(PlayerPrefs.GetInt("temp") == 2 || PlayerPrefs.GetInt("temp") == 7)
					{
					LoadingBarScript.LoadingSceneName = "Track3";

				} else if(PlayerPrefs.GetInt("temp") == 3 || PlayerPrefs.GetInt("temp") == 8)
					{
					LoadingBarScript.LoadingSceneName = "Track4";

				} else if(PlayerPrefs.GetInt("temp") == 4 || PlayerPrefs.GetInt("temp") == 9)
					{
					LoadingBarScript.LoadingSceneName = "Track5";

					}
			}

		Loading.gameObject.SetActive(true);
		}

	public void restart_lvlcomp()
		{
		button_click.Play ();
		Time.timeScale = 1;
		// Undoes the advance made by completelvl so the finished level reloads, e.g. lvl 4 with
		// levelunlock 4 becomes lvl 3 and temp 3, which the mapping below sends to Track4.
		if(LevelSelection.lvl >= PlayerPrefs.GetInt("levelunlock")){
			LevelSelection.lvl = LevelSelection.lvl - 1;
			temp = LevelSelection.lvl;
			PlayerPrefs.SetInt("temp",temp);
		}
		else
		{
			// A temp of 0 is only saved again; otherwise it is stepped back together with lvl and
			// lvlnum.
			if(temp == 0)
			{
				PlayerPrefs.SetInt("temp",temp);
			}
			else
			{
				temp = temp - 1;
				PlayerPrefs.SetInt("temp",temp);
				LevelSelection.lvl = temp;
				lvlnum = temp;
			}
		}

			if(LevelSelection.lvl >= PlayerPrefs.GetInt("levelunlock") && 10 >= PlayerPrefs.GetInt("levelunlock")){
		if (LevelSelection.lvl == 0 || LevelSelection.lvl == 5) {
			LoadingBarScript.LoadingSceneName = "Track1";

		} else if (LevelSelection.lvl == 1 || LevelSelection.lvl == 6) {
			LoadingBarScript.LoadingSceneName = "Track2";
		} else if (LevelSelection.lvl == 2 || LevelSelection.lvl == 7) {
			LoadingBarScript.LoadingSceneName = "Track3";
		} else if (LevelSelection.lvl == 3 || LevelSelection.lvl == 8) {
			LoadingBarScript.LoadingSceneName = "Track4";
		} else if (LevelSelection.lvl == 4 || LevelSelection.lvl == 9) {
			LoadingBarScript.LoadingSceneName = "Track5";

		}
		}

			else
			{
			if(PlayerPrefs.GetInt("temp") == 0 || PlayerPrefs.GetInt("temp") == 5)
				{
				LoadingBarScript.LoadingSceneName = "Track1";

			} else if(PlayerPrefs.GetInt("temp") == 1 || PlayerPrefs.GetInt("temp") == 6)
				{
				LoadingBarScript.LoadingSceneName = "Track2";

			} else if(PlayerPrefs.GetInt("temp") == 2 || PlayerPrefs.GetInt("temp") == 7)
				{
				LoadingBarScript.LoadingSceneName = "Track3";

			} else if(PlayerPrefs.GetInt("temp") == 3 || PlayerPrefs.GetInt("temp") == 8)
				{
				LoadingBarScript.LoadingSceneName = "Track4";

			} else if(PlayerPrefs.GetInt("temp") == 4 || PlayerPrefs.GetInt("temp") == 9)
				{
				LoadingBarScript.LoadingSceneName = "Track5";

				}
		}

		Loading.gameObject.SetActive(true);
		box_lvlCom.gameObject.SetActive (false);
		AdsManager.ShowInter = true;
		}

	}
