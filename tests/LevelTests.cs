/*
 * Tests of level selection: which levels show a lock for a stored levelunlock, when Next appears,
 * which track each level loads, and the loading screen shown meanwhile.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void UnlockedLevelsShowWithoutLockAndNextLoadsTheChosenTrack ()
	{
		// Levels up to and including 7 are open, and level 8 keeps its lock.
		PlayerPrefs.SetInt ("levelunlock", 7);
		Launch ();
		Do ("press MainMenu play", "press CarSelection Select");
		Assert.False (Shown ("Level7/Lock"));
		Assert.True (Shown ("Level8/Lock"));
		Assert.False (Shown ("Next"));
		Do ("press LevelSelection level 7");
		Assert.Equal ("lvl1", Get<Animator> ("Level7").trigger);
		Assert.Equal (7, PlayerPrefs.GetInt ("temp"));
		Do ("wait 0.4");
		Assert.False (Shown ("Next"));
		// Next appears between 0.4 and 0.5 s after the pick; level 7 loads Track3, since 7 % 5 + 1
		// = 3.
		Do ("wait 0.1", "press LevelSelection next", "wait 0.7");
		Assert.Equal ("Track3", Engine.scene);
		Assert.Equal (7, LevelSelection.lvl);
	}

	[Fact]
	public void LevelsNAndNPlusFiveShareTrackNPlusOne ()
	{
		PlayerPrefs.SetInt ("levelunlock", 9);
		Launch ();
		Do ("press MainMenu play");
		for (int level = 0; level < 10; level++)
		{
			Do ("press CarSelection Select", "press LevelSelection level " + level, "wait 0.6", "press LevelSelection next", "wait 0.7");
			// Level 5 loads Track1, for example, and level 9 loads Track5.
			Assert.Equal ("Track" + (level % 5 + 1), Engine.scene);
			Do ("press Finish home", "wait 0.7");
			Do ("press MainMenu play");
		}
	}

	[Fact]
	public void LoadingScreenCyclesItsDotsUntilTheSceneIsUp ()
	{
		Launch ();
		Do ("press MainMenu play", "press CarSelection Select", "press LevelSelection level 0", "wait 0.6", "press LevelSelection next");
		Assert.True (Shown ("Loading/Dot1"));
		Assert.False (Shown ("Loading/Dot2"));
		// Dot2 shows 0.2 s in, and the track is up by 0.6 s.
		Do ("wait 0.2");
		Assert.True (Shown ("Loading/Dot2"));
		Assert.Equal ("Level Selection", Engine.scene);
		Do ("wait 0.4");
		Assert.Equal ("Track1", Engine.scene);
	}
}
