/*
 * Runs the main menu. On Start it shows only the saved car, writes default PlayerPrefs values,
 * opens the name prompt on first run, sets the music On/Off buttons and picks either the main-menu
 * panel or the car-selection panel from "chkpanel". The button handlers switch panels and cameras,
 * play or stop the music object tagged "bgm" and store that choice in "sound" (0 on, 1 off), and
 * save a player name of at most six characters under "playername". all_btns are hidden while a
 * modal panel is open and shown again when it closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	public GameObject panel;
	public AudioSource btn_sound;
	public GameObject loading;
	public GameObject Onbtn, offbtn;
	public GameObject[] all_btns;
	public GameObject[] cars;
	public InputField name, EditName;
	
	public Text nametxt;
	public GameObject namepanel, editnamepanel, mainmenupanel, carselectionpanel;
	public GameObject GMCS;
	public GameObject McameraCS, McameraMM;
	// Use this for initialization
	void Start () {

		for (int i=0; i<cars.Length; i++)
		{
			cars[i].gameObject.SetActive(false);
		}
		
		// GetInt returns 0 for a missing key, so on first run car 0 is shown, and the stored
		// "carno" must be a valid index into cars.
		cars[PlayerPrefs.GetInt("carno")].gameObject.SetActive(true);
		
		if (!PlayerPrefs.HasKey ("sound")) {
			PlayerPrefs.SetInt ("sound", 0);
			PlayerPrefs.Save();
		}
		// The "name" key only records that the prompt has been shown once; the name itself is kept
		// under "playername".
		if(!PlayerPrefs.HasKey ("name")) {
			for (int i=0; i<(all_btns.Length); i++) {all_btns[i].gameObject.SetActive (false);}
			namepanel.gameObject.SetActive(true); 
			PlayerPrefs.SetInt ("name", 0);
			PlayerPrefs.Save();
		}
		if(PlayerPrefs.HasKey ("playername")) {nametxt.text = PlayerPrefs.GetString ("playername");}
		
		// A "sound" value of 0 means music is on, so the On button is disabled because that state
		// is already active.
		if(PlayerPrefs.GetInt("sound")==0){
			GameObject sound = GameObject.FindGameObjectWithTag("bgm");
			if (GameObject.FindGameObjectWithTag("bgm")) {sound.gameObject.GetComponent<AudioSource>().Play();}
			Onbtn.gameObject.GetComponent<Button>().interactable=false;
			offbtn.gameObject.GetComponent<Button>().interactable=true;
		}
		else
		{
			Onbtn.gameObject.GetComponent<Button>().interactable=true;
			offbtn.gameObject.GetComponent<Button>().interactable=false;
		}
		
		if (!PlayerPrefs.HasKey("chkpanel")) { PlayerPrefs.SetInt("chkpanel", 0);}
		
		// A stored 1 opens straight on car selection in the same way as play(), then resets to 0
		// so that only this one load skips the main menu.
		if (PlayerPrefs.GetInt("chkpanel") == 0)
		{
			mainmenupanel.gameObject.SetActive(true);
			carselectionpanel.gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("chkpanel") == 1) 
		{
			mainmenupanel.gameObject.SetActive(false);
			carselectionpanel.gameObject.SetActive(true);
			PlayerPrefs.SetInt("chkpanel",0);
			
			McameraMM.gameObject.SetActive(false);
			McameraCS.gameObject.SetActive(true);
			cars[PlayerPrefs.GetInt("carno")].gameObject.SetActive(false);
			GMCS.gameObject.SetActive(true);
		}
	}
	void Update () {
	}
	/// <summary>
	/// Makes the same panel, camera and car switch as the chkpanel == 1 branch of Start, so the two
	/// should be kept in step.
	/// </summary>
	public void play()
	{
		btn_sound.Play();
		mainmenupanel.gameObject.SetActive(false);
		carselectionpanel.gameObject.SetActive(true);
		
		McameraMM.gameObject.SetActive(false);
		McameraCS.gameObject.SetActive(true);
		
		cars[PlayerPrefs.GetInt("carno")].gameObject.SetActive(false);
		GMCS.gameObject.SetActive(true);
	}
	public void moregames()
	{
		btn_sound.Play();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789");	
	}
	public void rateus()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racing");
		btn_sound.Play();
	}
	
	public void setting()
	{
		for (int i=0; i<(all_btns.Length); i++) {all_btns[i].gameObject.SetActive (false);}
		btn_sound.Play();
		panel.gameObject.SetActive(true);
	}
	public void ok()
	{
		btn_sound.Play();
		panel.gameObject.SetActive(false);
		for (int i=0; i<(all_btns.Length); i++) {all_btns[i].gameObject.SetActive (true);}
	}
	public void On()
	{
		btn_sound.Play();
		GameObject sound = GameObject.FindGameObjectWithTag("bgm");
		sound.gameObject.GetComponent<AudioSource>().Play();
		Onbtn.gameObject.GetComponent<Button>().interactable=false;
		offbtn.gameObject.GetComponent<Button>().interactable=true;
		// No PlayerPrefs.Save follows here, unlike in Start, so the choice is written to disk
		// whenever Unity next saves prefs.
		PlayerPrefs.SetInt ("sound", 0);
	}
	public void Off()
	{
		btn_sound.Play();
		Onbtn.gameObject.GetComponent<Button>().interactable=true;
		offbtn.gameObject.GetComponent<Button>().interactable=false;
		GameObject sound = GameObject.FindGameObjectWithTag("bgm");
		sound.gameObject.GetComponent<AudioSource>().Stop();
		PlayerPrefs.SetInt ("sound", 1);
	}
	public void nameok()
	{
		// Any name of six characters or fewer is accepted, including an empty one; a longer name
		// leaves the panel open and the stored name unchanged.
		if (name.text.Length <= 6)
		{
			namepanel.gameObject.SetActive(false);
			nametxt.text = name.gameObject.GetComponent<InputField>().text;
			PlayerPrefs.SetString ("playername", nametxt.text);
		}
		for (int i=0; i<all_btns.Length; i++) {all_btns[i].gameObject.SetActive(true);}
	}
	public void nameguest()
	{
		namepanel.gameObject.SetActive(false);
		nametxt.text = "guest";
		PlayerPrefs.SetString ("playername", nametxt.text);
		for (int i=0; i<all_btns.Length; i++) {all_btns[i].gameObject.SetActive(true);}
	}
	public void editname()
	{
		editnamepanel.gameObject.SetActive(true);
		// Fills the edit field with the current name so that the player edits it instead of typing
		// it again.
		EditName.text = nametxt.text;
		for (int i=0; i<all_btns.Length; i++) {all_btns[i].gameObject.SetActive(false);}
	}
	public void editnameconfirm()
	{
		// A name longer than six characters leaves both the edit panel and the hidden buttons as
		// they are, so the player must shorten it or cancel.
		if (EditName.text.Length <= 6)
		{
			editnamepanel.gameObject.SetActive(false);
			nametxt.text = EditName.gameObject.GetComponent<InputField>().text;
			PlayerPrefs.SetString ("playername", nametxt.text);
			for (int i=0; i<all_btns.Length; i++) {all_btns[i].gameObject.SetActive(true);}
		}
	}
	public void editnamecancel()
	{
		editnamepanel.gameObject.SetActive(false);
		for (int i=0; i<all_btns.Length; i++) {all_btns[i].gameObject.SetActive(true);}
	}
}
