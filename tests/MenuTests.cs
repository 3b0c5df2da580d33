/*
 * Tests of the main menu on fresh PlayerPrefs: the first-launch name prompt and its six-character
 * limit, editing and cancelling a name, the music switch and its stored key, the settings panel,
 * the store links, and the panels and cameras that play and back switch between.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void FirstLaunchAsksForANameOfUpToSixCharacters ()
	{
		Launch ();
		Assert.True (Shown ("NamePanel"));
		Assert.False (Shown ("PlayBtn"));
		// Seven characters are refused: the panel stays and nothing is stored, though the play
		// button shows.
		Do ("type NameInput abcdefg", "press MainMenu nameok");
		Assert.True (Shown ("NamePanel"));
		Assert.True (Shown ("PlayBtn"));
		Assert.False (PlayerPrefs.HasKey ("playername"));
		Do ("type NameInput abcdef", "press MainMenu nameok");
		Assert.False (Shown ("NamePanel"));
		Assert.Equal ("abcdef", Text ("PlayerName"));
		Do ("press MainMenu nameguest");
		Assert.Equal ("guest", PlayerPrefs.GetString ("playername"));
	}

	[Fact]
	public void EditNameSavesAShortNameAndCancelKeepsTheOld ()
	{
		PlayerPrefs.SetInt ("name", 0);
		PlayerPrefs.SetString ("playername", "bob");
		Launch ();
		Do ("press MainMenu editname");
		Assert.Equal ("bob", Get<InputField> ("EditNameInput").text);
		Assert.False (Shown ("PlayBtn"));
		// The edit panel opens filled with the stored name; a seven-character entry keeps it open,
		// and cancel leaves the old name in place.
		Do ("type EditNameInput abcdefg", "press MainMenu editnameconfirm");
		Assert.True (Shown ("EditNamePanel"));
		Do ("press MainMenu editnamecancel");
		Assert.False (Shown ("EditNamePanel"));
		Assert.Equal ("bob", Text ("PlayerName"));
		// Three characters pass: the panel closes, the play button returns and the name is stored.
		Do ("press MainMenu editname", "type EditNameInput ann", "press MainMenu editnameconfirm");
		Assert.False (Shown ("EditNamePanel"));
		Assert.True (Shown ("PlayBtn"));
		Assert.Equal ("ann", PlayerPrefs.GetString ("playername"));
	}

	[Fact]
	public void MusicSettingIsKeptForTheNextLaunch ()
	{
		Launch ();
		Do ("press MainMenu setting");
		Assert.True (Get<AudioSource> ("Music").isPlaying);
		Assert.False (Get<Button> ("OnBtn").interactable);
		Do ("press MainMenu Off");
		Assert.False (Get<AudioSource> ("Music").isPlaying);
		Assert.True (Get<Button> ("OnBtn").interactable);
		Assert.False (Get<Button> ("OffBtn").interactable);
		Relaunch ();
		// The sound key holds 1 while music is off and 0 while it is on, and Relaunch must honour
		// it.
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.False (Get<AudioSource> ("Music").isPlaying);
		Do ("press MainMenu setting", "press MainMenu On");
		Assert.True (Get<AudioSource> ("Music").isPlaying);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
	}

	[Fact]
	public void SettingsPanelHidesTheMenuButtonsUntilOk ()
	{
		Launch ();
		Do ("press MainMenu nameguest", "press MainMenu setting");
		Assert.True (Shown ("SettingsPanel"));
		Assert.False (Shown ("RateUsBtn"));
		Do ("press MainMenu ok");
		Assert.False (Shown ("SettingsPanel"));
		Assert.True (Shown ("RateUsBtn"));
	}

	[Fact]
	public void MoreGamesAndRateUsOpenTheStore ()
	{
		Launch ();
		// Output collects what both presses write to the console, and each press must log an
		// OpenURL line for a store page.
		string opened = Output ("press MainMenu moregames", "press MainMenu rateus");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/dev?id=", opened);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.racing", opened);
	}

	[Fact]
	public void PlayOpensCarSelectionAndBackFromLevelsOpensItOnce ()
	{
		Launch ();
		Do ("press MainMenu play");
		Assert.False (Shown ("MainMenuPanel"));
		Assert.True (Shown ("CarSelectionPanel"));
		// Play must make the selection camera the main one and swap the preview car for GMCS/Car0.
		Assert.Same (Get<Camera> ("SelectionCamera"), Camera.main);
		Assert.False (Shown ("PreviewCar0"));
		Assert.True (Shown ("GMCS/Car0"));
		// Back from levels returns to the Main Menu scene with car selection still open, not the
		// main panel.
		Do ("press CarSelection Select", "press LevelSelection back");
		Assert.Equal ("Main Menu", Engine.scene);
		Assert.True (Shown ("CarSelectionPanel"));
		Assert.True (Shown ("CarSelection"));
		Do ("press CarSelection back");
		Assert.True (Shown ("MainMenuPanel"));
		Assert.False (Shown ("GMCS"));
	}

	[Fact]
	public void PreviewCarIsTheLastUnlockedCarThatWoke ()
	{
		// With car 2 unlocked, the preview is car 0 before any car woke and car 2 afterwards.
		PlayerPrefs.SetInt ("plane2", 1);
		Launch ();
		Assert.True (Shown ("PreviewCar0"));
		Do ("press MainMenu play", "press CarSelection back");
		Assert.True (Shown ("PreviewCar2"));
		Assert.False (Shown ("PreviewCar0"));
	}
}
