/*
 * Drives a racing game through xUnit facts and theories. Each test seeds PlayerPrefs where it
 * needs to, calls Launch and Race, then feeds the scene command strings and checks shown objects,
 * label texts, car flags, colliders and saved prefs. The tests cover the countdown, opponent
 * names, speed tuning by level, ranking, checkpoint order, winning and losing, pause, and which
 * track loads next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	/// <summary>
	/// The first entry is the player car, so Skip (1) yields the five opponents that several tests
	/// check.
	/// </summary>
	static readonly string[] Racers = { "Player0", "Enemy1", "Enemy2", "Enemy3", "Enemy4", "Enemy5" };

	[Fact]
	public void RaceStartsWithTheChosenCarAfterOkAndTheCountdown ()
	{
		// The name is set before Launch because the test expects it on the chosen car's name
		// label.
		PlayerPrefs.SetString ("playername", "bob");
		Launch ();
		Race (0, 2);
		Assert.True (Shown ("Player2"));
		Assert.False (Shown ("Player0") || Shown ("Player1") || Shown ("Player3") || Shown ("Player4"));
		Assert.Equal ("Player2", Get<RCC_Camera> ("RCCCamera").playerCar.gameObject.name);
		Assert.Equal ("bob", Text ("Player2/Canvas/Name"));
		Do ("wait 3");
		// At three seconds time is still frozen on "3", and the countdown only steps to 2, 1 and
		// GO, one second apart, after Finish Ok is pressed.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ("3", Text ("Countdown"));
		Do ("press Finish Ok", "wait 2");
		Assert.Equal ("2", Text ("Countdown"));
		Do ("wait 1");
		Assert.Equal ("1", Text ("Countdown"));
		Do ("wait 1");
		Assert.Equal ("GO", Text ("Countdown"));
		// No car can be driven at GO; control only arrives a second later, when the countdown is
		// hidden.
		Assert.False (Car ("Player2").canControl || Car ("Enemy1").canControl);
		Do ("wait 1");
		Assert.False (Shown ("Countdown"));
		Assert.True (Car ("Player2").canControl && Car ("Enemy5").canControl);
		Do ("wait 3");
		Assert.Equal ("3", Text ("Timer"));
	}

	[Fact]
	public void OpponentsNeverShareAName ()
	{
		Launch ();
		Race (0);
		for (int race = 0; race < 20; race++)
		{
			// Each pass reads all five opponent labels and requires five distinct names, none of
			// them "ali", across twenty restarts.
			string[] names = Racers.Skip (1).Select (e => Text (e + "/Canvas/Name")).ToArray ();
			Assert.Equal (5, names.Distinct ().Count ());
			Assert.DoesNotContain ("ali", names);
			Do ("press Finish restart", "wait 0.7");
		}
	}

	/// <summary>
	/// The raced level sets the speed, not the unlock count: unlocked 8 with level 1 gives 180, the
	/// same as level 2.
	/// </summary>
	[Theory]
	[InlineData (2, 2, 180f)]
	[InlineData (3, 3, 200f)]
	[InlineData (4, 4, 200f)]
	[InlineData (5, 5, 220f)]
	[InlineData (7, 7, 220f)]
	[InlineData (8, 8, 240f)]
	[InlineData (8, 1, 180f)]
	public void OpponentsAreTunedByLevelBand (int unlocked, int level, float maxspeed)
	{
		PlayerPrefs.SetInt ("levelunlock", unlocked);
		Launch ();
		Race (level);
		Assert.All (Racers.Skip (1), e => Assert.Equal (maxspeed, Car (e).maxspeed));
	}

	[Fact]
	public void RacersAreRankedByCheckpointsThenDistance ()
	{
		Launch ();
		Race (0);
		Go ();
		// Player0 and Enemy1 each have one checkpoint, and Player0, moved further, is expected to
		// rank first; Enemy4 has no checkpoint and ranks third even though it moved.
		Do ("move Player0 0 0 150", "touch Player0 Cp1", "touch Enemy1 Cp1", "move Enemy4 6 0 40", "wait 1.1");
		string[] order = { "Player0", "Enemy1", "Enemy4" };
		for (int i = 0; i < 3; i++) Assert.Equal ((i + 1).ToString (), Text (order[i] + "/Canvas/Pos"));
		Assert.Equal (50f, Get<VehicleManager> ("Player0").distance, 3);
		// Finish stays off until Halfway is touched, and touching Halfway then turns Halfway off.
		Assert.False (Get<BoxCollider> ("Finish").enabled);
		Do ("touch Player0 Halfway");
		Assert.True (Get<BoxCollider> ("Finish").enabled);
		Assert.False (Get<BoxCollider> ("Halfway").enabled);
	}

	[Fact]
	public void CheckpointsCountOnlyInOrderAndWrapAfterTheLast ()
	{
		Launch ();
		Race (0);
		Go ();
		VehicleManager player = Get<VehicleManager> ("Player0");
		Do ("touch Player0 Cp2");
		// Cp2 out of order leaves the index at 0, and Cp1, Cp2, Cp3 in order bring it back to 0,
		// so it wraps after the last checkpoint.
		Assert.Equal (0, player.currentCp);
		Do ("touch Player0 Cp1", "touch Player0 Cp2", "touch Player0 Cp3");
		Assert.Equal (0, player.currentCp);
	}

	[Fact]
	public void PlayerWinningTheRaceUnlocksTheNextLevel ()
	{
		PlayerPrefs.SetInt ("Scores", 500);
		Launch ();
		Race (0);
		Go ();
		Do ("touch Player0 Halfway", "touch Player0 Finish", "wait 0.1");
		Assert.Equal ("You Won", Text ("Finished"));
		// Scores go from 500 to 2500, a win bonus of 2000, the same amount the last-level test
		// expects starting from zero.
		Assert.Equal (2500, PlayerPrefs.GetInt ("Scores"));
		Assert.Equal (1, PlayerPrefs.GetInt ("levelunlock"));
		Assert.True (Shown ("LevelCompleteBox") && Shown ("PositionsPanel"));
		Assert.False (Shown ("RaceButtons"));
		Assert.False (Get<Canvas> ("Player0/Canvas").enabled || Get<Canvas> ("Enemy3/Canvas").enabled);
		Assert.NotNull (Get<RCC_AICarController> ("Player0"));
		Assert.False (Get<BoxCollider> ("Finish").enabled);
		// Once the player has won, a later opponent finish must not bring up GameOverBox.
		Do ("touch Enemy1 Finish");
		Assert.False (Shown ("GameOverBox"));
	}

	[Fact]
	public void OpponentFinishingFirstEndsTheRaceLost ()
	{
		Launch ();
		Race (0);
		Go ();
		Do ("touch Enemy3 Halfway", "touch Enemy3 Finish");
		Assert.True (Shown ("GameOverBox") && Shown ("PositionsPanel"));
		Assert.Equal ("", Text ("Finished"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Scores"));
		Assert.Equal (0, PlayerPrefs.GetInt ("levelunlock"));
	}

	[Fact]
	public void WinningAReplayedLevelMovesTempOn ()
	{
		PlayerPrefs.SetInt ("levelunlock", 5);
		Launch ();
		Race (2);
		Go ();
		Do ("touch Player0 Halfway", "touch Player0 Finish");
		// Level 2 maps to Track3, so temp 3 leads NextLevel to Track4, and levelunlock is left at
		// 5.
		Assert.Equal (3, PlayerPrefs.GetInt ("temp"));
		Assert.Equal (5, PlayerPrefs.GetInt ("levelunlock"));
		Assert.True (Shown ("LevelCompleteBox"));
		Do ("press Finish NextLevel", "wait 0.7");
		Assert.Equal ("Track4", Engine.scene);
	}

	[Fact]
	public void WinningTheLastLevelShowsTheLastLevelBox ()
	{
		PlayerPrefs.SetInt ("levelunlock", 9);
		Launch ();
		Race (9);
		Go ();
		Do ("touch Player0 Halfway", "touch Player0 Finish");
		Assert.True (Shown ("LastLevelBox"));
		Assert.False (Shown ("LevelCompleteBox"));
		Assert.Equal (9, PlayerPrefs.GetInt ("levelunlock"));
		Assert.Equal (2000, PlayerPrefs.GetInt ("Scores"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndHomeGoesToTheMenu ()
	{
		Launch ();
		Race (0);
		Go ();
		Do ("press Finish pause");
		Assert.Equal (0f, Time.timeScale);
		// Pausing drops the music from 0.4 to 0.2, and resuming restores it.
		Assert.Equal (0.2f, Get<AudioSource> ("Music").volume);
		Assert.True (Shown ("PauseBox"));
		Do ("press Finish resume");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (0.4f, Get<AudioSource> ("Music").volume);
		Assert.False (Shown ("PauseBox"));
		// Both ad flags are cleared first, so the final assertion shows that pressing home set at
		// least one of them.
		AdsManager.ShowCB = AdsManager.ShowUnity = false;
		Do ("press Finish home");
		Assert.True (Shown ("Loading"));
		Do ("wait 0.7");
		Assert.Equal ("Main Menu", Engine.scene);
		Assert.True (AdsManager.ShowCB || AdsManager.ShowUnity);
	}

	[Fact]
	public void AfterAWinNextLevelAndReplayLoadTheirTracks ()
	{
		Launch ();
		Race (0);
		// Recording the load count proves that restart performs exactly one new scene load.
		int loads = Engine.loads;
		Do ("press Finish restart", "wait 0.7");
		Assert.Equal (("Track1", loads + 1), (Engine.scene, Engine.loads));
		Go ();
		Do ("touch Player0 Halfway", "touch Player0 Finish", "press Finish NextLevel", "wait 0.7");
		Assert.Equal ("Track2", Engine.scene);
		Go ();
		Do ("touch Player0 Halfway", "touch Player0 Finish", "press Finish restart_lvlcomp", "wait 0.7");
		Assert.Equal ("Track2", Engine.scene);
		// restart_lvlcomp reloads the won level, Track2, whose level index is 1.
		Assert.Equal (1, LevelSelection.lvl);
	}
}
