/*
 * Tests of the car selection screen on fresh PlayerPrefs, driven by typed commands and read back
 * through objects found by name. They cover which cars start locked, what each car shows while
 * browsing, how buying spends Scores and unlocks a car, and where Select and back lead.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarSelectionTests : Play
{
	/// <summary>
	/// Reads Stats through CarSelection.car_arr, so the selection screen must be open before this
	/// is called.
	/// </summary>
	static Stats Car (int i) { return Get<CarSelection> ("CarSelection").car_arr[i].GetComponent<Stats> (); }

	[Fact]
	public void CarsReadTheirLockWhenTheyWake ()
	{
		// Only car 3 gets a key, yet car 0 must read as unlocked without one.
		PlayerPrefs.SetInt ("plane3", 1);
		Launch ();
		Do ("press MainMenu play");
		Assert.True (Car (1).locked);
		Assert.False (Car (3).locked);
		Assert.False (Car (0).locked);
	}

	[Fact]
	public void BrowsingShowsOneCarWithItsStatsAndPrice ()
	{
		Launch ();
		Do ("press MainMenu play");
		Assert.False (Shown ("Previous"));
		Assert.Equal (0.5f, Get<Image> ("SpeedBar").fillAmount, 3);
		Do ("press CarSelection next");
		Assert.False (Shown ("GMCS/Car0"));
		Assert.True (Shown ("GMCS/Car1"));
		// Car 1 is locked: bars of 0.6 and 0.57, a price of 4000, and Buy and Lock in place of
		// Select.
		Assert.Equal (0.6f, Get<Image> ("SpeedBar").fillAmount, 3);
		Assert.Equal (0.57f, Get<Image> ("AccBar").fillAmount, 3);
		Assert.Equal ("4000", Text ("Price"));
		Assert.True (Shown ("Buy") && Shown ("Lock") && Shown ("Previous"));
		Assert.False (Shown ("Select"));
		// Cars 2, 3 and 4 follow, and Next hides on car 4; the full path keeps this Next apart
		// from other objects of that name.
		Do ("press CarSelection next", "press CarSelection next", "press CarSelection next");
		Assert.False (Shown ("SelectionCanvas/Next"));
		Do ("press CarSelection previous", "press CarSelection previous", "press CarSelection previous", "press CarSelection previous");
		Assert.True (Shown ("Select"));
		Assert.False (Shown ("Buy") || Shown ("Previous"));
		Assert.Equal ("0", Text ("Price"));
	}

	[Fact]
	public void BuyingHidesTheCanvasWhileTheCameraAnimates ()
	{
		PlayerPrefs.SetInt ("Scores", 4000);
		Launch ();
		Do ("press MainMenu play", "press CarSelection next", "press CarSelection Buy");
		Assert.Equal ("Buy Successfull", Text ("Status"));
		Assert.Equal ("0", Text ("Score"));
		Assert.Equal (1, PlayerPrefs.GetInt ("plane1"));
		// The canvas hides by 1.1 s after buying, stays hidden at 2.1 s, and is back showing
		// Select by 3.2 s.
		Do ("wait 1.1");
		Assert.False (Shown ("SelectionCanvas"));
		Assert.Equal ("buy", GameObject.Find ("SelectionCamera").GetComponent<Animator> ().trigger);
		Do ("wait 1");
		Assert.False (Shown ("SelectionCanvas"));
		Do ("wait 1.1");
		Assert.True (Shown ("SelectionCanvas/Select"));
		Assert.False (Shown ("Buy") || Shown ("Lock") || Shown ("StatusBox"));
	}

	/// <summary>
	/// Car 1 costs 4000, so 3999 is refused and kept while 5000 leaves 1000; plane1 reads 0 when it
	/// was never written.
	/// </summary>
	[Theory]
	[InlineData (3999, 3999, 0, "Insufficient Balance")]
	[InlineData (4000, 0, 1, "Buy Successfull")]
	[InlineData (5000, 1000, 1, "Buy Successfull")]
	public void BuyNeedsScoresAtLeastThePrice (int scores, int left, int bought, string status)
	{
		PlayerPrefs.SetInt ("Scores", scores);
		Launch ();
		Do ("press MainMenu play", "press CarSelection next", "press CarSelection Buy");
		Assert.Equal (status, Text ("Status"));
		Assert.Equal (left, PlayerPrefs.GetInt ("Scores"));
		Assert.Equal (bought, PlayerPrefs.GetInt ("plane1"));
		Assert.Equal (bought == 0, Car (1).locked);
		Do ("wait 2.1");
		Assert.False (Shown ("StatusBox"));
	}

	[Fact]
	public void SelectGoesToLevelsBackToTheMenuAndDraggingTurnsTheCar ()
	{
		Launch ();
		// A drag of 4.5 along the first axis must leave the car facing world -x.
		Do ("press MainMenu play", "mouse down Car0", "mouse drag Car0 4.5 0", "mouse up Car0");
		Vector3 forward = GameObject.Find ("GMCS/Car0").transform.forward;
		Assert.Equal (-1f, forward.x, 3);
		Do ("press CarSelection Select");
		Assert.Equal ("Level Selection", Engine.scene);
		Do ("press LevelSelection back", "press CarSelection back");
		Assert.Equal ("Main Menu", Engine.scene);
		Assert.True (Shown ("MainMenuPanel"));
	}
}
