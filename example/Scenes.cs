// The start's scenes and prefabs, built in code where Unity's editor would hold them; each script's public fields are wired as the inspector would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Registers the scenes the scripts load by name and the prefabs they load, and makes the music, kept across loads.</summary>
	public static void Register ()
	{
		// Engine.Load runs the builder registered under a name, with its loading flag set, and
		// wakes the new roots only after the builder returns, so every field wired below is set
		// before any Awake runs.
		Engine.AddScene ("Main Menu", MainMenuScene);
		Engine.AddScene ("Level Selection", LevelSelectionScene);
		// The names Track1 to Track5 all map to one builder, so every track has the same layout.
		for (int i = 1; i <= 5; i++) Engine.AddScene ("Track" + i, TrackScene);
		// Engine.Asset builds the object and then takes it out of the scene list without
		// destroying it; the resource name is the key that Resources.Load looks it up by.
		Engine.Asset (() => Shot ("Fire", "fireshoot"), "fire");
		Engine.Asset (() =>
		{
			GameObject bomb = Shot ("Bomb", "ballshoot");
			bomb.AddComponent<enemyfollow> ();
			Make ("Model", bomb);
			// The bomb prefab's Model child starts active and its Blast child starts inactive.
			Make ("Blast", bomb, active: false);
			return bomb;
		}, "ballshoot");
		Engine.Asset (() => Shot ("EnemyBomb", "ballshoot"), "ballshootforEnemy");
		// Register runs before the first Engine.Load, so this object exists ahead of every scene;
		// it is marked to outlive the loads that remove the old scene's root objects.
		GameObject music = Make ("Music", tag: "bgm");
		music.AddComponent<AudioSource> ();
		Object.DontDestroyOnLoad (music);
	}

	static void MainMenuScene ()
	{
		MainMenu menu = Make<MainMenu> ("MainMenu");
		menu.btn_sound = Make<AudioSource> ("ButtonSound");
		GameObject canvas = Make<Canvas> ("MenuCanvas").gameObject;
		menu.mainmenupanel = Make ("MainMenuPanel", canvas);
		// all_btns holds the button objects in the listed order, from PlayBtn at index 0 to
		// RateUsBtn at index 4.
		menu.all_btns = Many<Button> (menu.mainmenupanel, "PlayBtn", "SettingBtn", "EditNameBtn", "MoreGamesBtn", "RateUsBtn").Select (b => b.gameObject).ToArray ();
		menu.panel = Make ("SettingsPanel", canvas, active: false);
		Button[] settings = Many<Button> (menu.panel, "OnBtn", "OffBtn", "OkBtn");
		// Only OnBtn and OffBtn are wired to fields; OkBtn is created but not assigned.
		menu.Onbtn = settings[0].gameObject;
		menu.offbtn = settings[1].gameObject;
		menu.namepanel = Make ("NamePanel", canvas, active: false);
		menu.name = Make<InputField> ("NameInput", menu.namepanel);
		Many<Button> (menu.namepanel, "NameOkBtn", "GuestBtn");
		menu.editnamepanel = Make ("EditNamePanel", canvas, active: false);
		menu.EditName = Make<InputField> ("EditNameInput", menu.editnamepanel);
		Many<Button> (menu.editnamepanel, "ConfirmBtn", "CancelBtn");
		menu.nametxt = Label ("PlayerName", canvas);
		menu.carselectionpanel = Make ("CarSelectionPanel", canvas, active: false);
		Make<Button> ("BackBtn", menu.carselectionpanel);
		menu.cars = Enumerable.Range (0, 5).Select (i => Make ("PreviewCar" + i)).ToArray ();
		// Cam tags both cameras MainCamera, but only MenuCamera starts active, so Camera.main
		// returns it until the selection camera is switched on.
		menu.McameraMM = Cam ("MenuCamera", true);
		menu.McameraCS = Cam ("SelectionCamera", false);
		menu.McameraCS.AddComponent<ZoomCam> ();

		// GMCS starts inactive, and Wake skips objects that are not active in the hierarchy, so
		// CarSelection and the cars get no Awake until GMCS is activated.
		menu.GMCS = Make ("GMCS", active: false);
		CarSelection cs = Make<CarSelection> ("CarSelection", menu.GMCS);
		// CameraAnim sits on the same object as CarSelection because its coroutine fetches
		// CarSelection with GetComponent; the Animator it triggers is on the selection camera.
		cs.gameObject.AddComponent<CameraAnim> ().cam = menu.McameraCS.AddComponent<Animator> ();
		cs.btn_click = menu.btn_sound;
		cs.car_arr = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			Stats s = Make<Stats> ("Car" + i, menu.GMCS);
			s.id = i;
			// The stats rise with the index: car 0 costs 0, and car 2 costs 8000 with speed 70,
			// acc 69, handling 76, brake 68 and rpm 75.
			s.price = 4000 * i;
			s.Speed = 50 + 10 * i;
			s.Acc = 45 + 12 * i;
			s.Handling = 60 + 8 * i;
			s.brake = 50 + 9 * i;
			s.rpm = 55 + 10 * i;
			s.gameObject.AddComponent<rotObj> ();
			s.gameObject.AddComponent<BoxCollider> ();
			cs.car_arr[i] = s.gameObject;
		}
		cs.canv = Make<Canvas> ("SelectionCanvas", menu.GMCS).gameObject;
		Button[] buttons = Many<Button> (cs.canv, "Previous", "Next", "Select", "Buy", "Lock");
		cs.previous_btn = buttons[0];
		cs.next_btn = buttons[1];
		cs.select_btn = buttons[2];
		cs.buy = buttons[3];
		cs.lock_btn = buttons[4];
		cs.BuyPrice = Label ("Price", cs.canv, "0");
		cs.score_txt = Label ("Score", cs.canv);
		// The status box starts inactive because the third argument of Make<T> is the active flag.
		cs.Status_Img = Make<Image> ("StatusBox", cs.canv, false);
		cs.Status_txt = Label ("Status", cs.Status_Img.gameObject);
		Image[] bars = Many<Image> (cs.canv, "SpeedBar", "AccBar", "HandlingBar", "BrakeBar", "RpmBar");
		cs.Speedbar = bars[0];
		cs.Accbar = bars[1];
		cs.handlingbar = bars[2];
		cs.brake = bars[3];
		cs.rpm = bars[4];
	}

	static void LevelSelectionScene ()
	{
		LevelSelection ls = Make<LevelSelection> ("LevelSelection");
		ls.btn_click = Make<AudioSource> ("ButtonSound");
		ls.btns = Enumerable.Range (0, 10).Select (i => Make<Animator> ("Level" + i).gameObject).ToArray ();
		foreach (GameObject b in ls.btns) b.AddComponent<Button> ();
		// Level0 is skipped, so it gets no lock; lock_array[0] is the lock under Level1, and there
		// are 9 locks for the 10 buttons.
		ls.lock_array = ls.btns.Skip (1).Select (b => Make ("Lock", b)).ToArray ();
		ls.next_btn = Make<Button> ("Next");
		Make<Button> ("Back");
		ls.Loading = LoadingScreen ().GetComponent<Image> ();
	}

	/// <summary>The five tracks share this layout: the finish line ahead of the grid, checkpoints every 100 units on z.</summary>
	static void TrackScene ()
	{
		GameManager gm = Make<GameManager> ("Finish");
		// The finish collider starts disabled, and Contact refuses any collider that is off, so a
		// touch on Finish fails until a script turns the collider on.
		gm.gameObject.AddComponent<BoxCollider> ().enabled = false;
		WaypointManager wp = Make<WaypointManager> ("Waypoints");
		// Cp1, Cp2 and Cp3 sit at z 100, 200 and 300 under Waypoints, and Halfway at z 150 lies
		// between the first two.
		wp.Cp = Enumerable.Range (1, 3).Select (i => Make<BoxCollider> ("Cp" + i, wp.gameObject, tag: "Cp", z: 100f * i).transform).ToArray ();
		Make<BoxCollider> ("Halfway", z: 150f).gameObject.AddComponent<Checkpoint> ().finish = gm.gameObject;

		GameObject hud = Make<Canvas> ("HUD").gameObject;
		gm.infobox = Make ("InfoBox", hud);
		Make<Button> ("Ok", gm.infobox);
		gm.start321 = Label ("Countdown", hud, "3");
		gm.time_txt = Label ("Timer", hud, "0");
		gm.offbuttons = Make ("RaceButtons", hud);
		Make<Button> ("Pause", gm.offbuttons);
		GameObject bomb = Make<Button> ("BombBtn", gm.offbuttons, false).gameObject;
		// Every player car shares this array in the order bomb, bomb back, nitro, shield, fire;
		// BombBackBtn is a child of BombBtn, so it is hidden whenever BombBtn is.
		GameObject[] powerButtons = { bomb, Make<Button> ("BombBackBtn", bomb).gameObject, Make<Button> ("NitroBtn", gm.offbuttons, false).gameObject,
			Make<Button> ("ShieldBtn", gm.offbuttons, false).gameObject, Make<Button> ("FireBtn", gm.offbuttons, false).gameObject };
		GameObject gas = Make<RCC_UIController> ("Gas", gm.offbuttons).gameObject;
		// icons is indexed [kind][slot], with the kinds speed-up, bomb, fire and shield, and each
		// entry holds three slot icons.
		GameObject[][] icons = Slots (hud);
		gm.box_pause = Box ("PauseBox", hud, "Resume", "Home");
		gm.box_gameover = Box ("GameOverBox", hud, "Restart", "Home");
		gm.box_lvlCom = Box ("LevelCompleteBox", hud, "NextLevel", "Restart", "Home");
		gm.lastlvl_box = Box ("LastLevelBox", hud, "Home").gameObject;
		gm.positions = Make ("PositionsPanel", hud, active: false);
		gm.finishedtxt = Label ("Finished", gm.positions);
		Text[] names = Many<Text> (gm.positions, "Name1", "Name2", "Name3", "Name4", "Name5", "Name6");
		gm.Loading = LoadingScreen ();
		gm.button_click = Make<AudioSource> ("ClickSound");
		gm.lvlfailedsound = Make<AudioSource> ("FailSound");
		gm.lvlcompletesound = Make<AudioSource> ("CompleteSound");
		gm.RccC = Make<RCC_Camera> ("RCCCamera").gameObject;

		// Each powerUps gets a reference to these two arrays while the loop is still filling them,
		// so it sees the cars added in later passes.
		gm.Cars = new GameObject[5];
		gm.enemycars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject car = Racer ("Player" + i, "Player", 0f, wp.gameObject);
			car.SetActive (false);
			Make ("Nitro1", car, active: false);
			Make ("Nitro2", car, active: false);
			// Fit has to come after Racer because it reads the VehicleManager that Racer adds.
			powerUps p = car.AddComponent<powerUps> ();
			(p.ballposition, p.shield) = Fit (car);
			p.cars = gm.Cars;
			p.objects = gm.enemycars;
			p.powerup_btns = powerButtons;
			p.gas = gas;
			(p.speedupImg, p.bombImg, p.bulletImg, p.shieldImg) = (icons[0], icons[1], icons[2], icons[3]);
			gm.Cars[i] = car;

			// The x offset spaces the enemies around the player's x of 0: i = 0 gives -6, i = 1
			// gives -3, i = 2 gives 3, i = 3 gives 6 and i = 4 gives 9.
			GameObject enemy = Racer ("Enemy" + (i + 1), "enemy", i < 2 ? -3f * (2 - i) : 3f * (i - 1), wp.gameObject);
			PowerUpsEnemy pe = enemy.AddComponent<PowerUpsEnemy> ();
			(pe.ballposition, pe.shield) = Fit (enemy);
			// An enemy has no Nitro children, so its first child is the name-tag canvas that Fit
			// made, and its pickup slots sit beneath that canvas.
			GameObject[][] slots = Slots (enemy.transform.GetChild (0).gameObject);
			(pe.speedupImg, pe.bombImg, pe.bulletImg, pe.shieldImg) = (slots[0], slots[1], slots[2], slots[3]);
			gm.enemycars[i] = enemy;
		}
		PositionManager pm = Make<PositionManager> ("Ranking");
		// The ranking covers six cars, Player0 followed by Enemy1 to Enemy5, which matches the six
		// name labels.
		pm.cars = gm.enemycars.Prepend (gm.Cars[0]).ToArray ();
		pm.playercars = gm.Cars;
		pm.names = names;

		string[] kinds = { "Speedup", "speedup", "Ball", "ball", "Fire", "fire", "ShieldPickup", "shieldpowerup" };
		for (int k = 0; k < 8; k += 2)
			for (int n = 1; n <= 3; n++) Make<BoxCollider> (kinds[k] + n, tag: kinds[k + 1], x: 20f, z: 25f * n + 5f * k);
		Make<BoxCollider> ("Wall", tag: "wall", x: -15f);
		Destructible barrel = Make<BoxCollider> ("Barrel", x: 15f, z: 50f).gameObject.AddComponent<Destructible> ();
		// This asset has no resource name, so only the barrel's field can reach it.
		barrel.destroyedVersion = Engine.Asset (() => Make ("BarrelBroken"));
		Make<Fps> ("Fps");
	}

	/// <summary>
	/// The y coordinate is always 0. The tag parameter comes third here, but in Make&lt;T&gt; the
	/// active flag comes third, so positional calls differ between the two.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged", bool active = true, float x = 0f, float z = 0f)
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3 (x, 0f, z);
		g.SetActive (active);
		return g;
	}

	static T Make<T> (string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0f, float z = 0f) where T : Component, new()
	{
		return Make (name, parent, tag, active, x, z).AddComponent<T> ();
	}

	static T[] Many<T> (GameObject parent, params string[] names) where T : Component, new()
	{
		return names.Select (n => Make<T> (n, parent)).ToArray ();
	}

	static Text Label (string name, GameObject parent, string text = "", bool active = true)
	{
		Text t = Make<Text> (name, parent, active);
		t.text = text;
		return t;
	}

	static GameObject Cam (string name, bool active)
	{
		return Make<Camera> (name, null, active, "MainCamera").gameObject;
	}

	static Image Box (string name, GameObject parent, params string[] buttons)
	{
		Image box = Make<Image> (name, parent, false);
		Many<Button> (box.gameObject, buttons);
		return box;
	}

	static GameObject Shot (string name, string tag)
	{
		GameObject g = Make (name, tag: tag);
		// A default BoxCollider has size (1, 1, 1), so its raycast reach is about 0.87.
		g.AddComponent<Rigidbody> ();
		g.AddComponent<BoxCollider> ();
		return g;
	}

	/// <summary>The loading screen, off until a script switches it on, with its three dots.</summary>
	static GameObject LoadingScreen ()
	{
		LoadingBarScript bar = Make<LoadingBarScript> ("Loading", null, false);
		bar.gameObject.AddComponent<Image> ();
		bar.loading_dot1 = Label ("Dot1", bar.gameObject, ".", false);
		bar.loading_dot2 = Label ("Dot2", bar.gameObject, ".", false);
		bar.loading_dot3 = Label ("Dot3", bar.gameObject, ".", false);
		return bar.gameObject;
	}

	/// <summary>Three slots, each with an icon for each pickup, all off: indexed [speed-up, bomb, fire, shield][slot].</summary>
	static GameObject[][] Slots (GameObject parent)
	{
		GameObject[] slots = Enumerable.Range (1, 3).Select (i => Make ("Slot" + i, parent)).ToArray ();
		// The result is indexed [kind][slot]: each of the three slot objects holds four inactive
		// icons.
		return new[] { "Speed", "Bomb", "Fire", "Shield" }.Select (k => slots.Select (s => Make (k, s, active: false)).ToArray ()).ToArray ();
	}

	static GameObject Racer (string name, string tag, float x, GameObject wp)
	{
		GameObject car = Make (name, tag: tag, x: x);
		car.AddComponent<RCC_CarControllerV3> ();
		// This size gives a raycast reach of half of the square root of 22.25, about 2.36.
		car.AddComponent<BoxCollider> ().size = new Vector3 (2f, 1.5f, 4f);
		// Every racer's VehicleManager points at the same Waypoints object.
		car.AddComponent<VehicleManager> ().Wp = wp;
		return car;
	}

	/// <summary>The children every racer has after its own: the name-tag canvas, the launch point ahead and the shield.</summary>
	static (GameObject, GameObject) Fit (GameObject car)
	{
		VehicleManager vm = car.GetComponent<VehicleManager> ();
		GameObject canvas = Make<Canvas> ("Canvas", car).gameObject;
		vm.nametxt = Label ("Name", canvas);
		vm.tpos = Label ("Pos", canvas);
		GameObject shield = Make<Shield> ("Shield", car, false, "shield").gameObject;
		// The shield starts inactive with the tag shield, and its size of (3, 2, 5) gives a reach
		// of about 3.08.
		shield.AddComponent<BoxCollider> ().size = new Vector3 (3f, 2f, 5f);
		// BallPos sits 3 units ahead on local z, and it is the last child Fit adds to the car.
		return (Make ("BallPos", car, z: 3f), shield);
	}
}
