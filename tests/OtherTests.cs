/*
 * Tests of a destructible barrel, the FPS label and the mouse-wheel zoom of the selection camera.
 */
using UnityEngine;
using Xunit;

public class OtherTests : Play
{
	[Fact]
	public void ClickingADestructibleSwapsInItsBrokenVersion ()
	{
		Launch ();
		Race (0);
		Do ("mouse down Barrel");
		Assert.False (Shown ("Barrel"));
		Assert.Equal (50f, GameObject.Find ("BarrelBroken(Clone)").transform.position.z);
	}

	[Fact]
	public void FpsShowsPauseWhileTimeStandsStill ()
	{
		Launch ();
		Race (0);
		// Before the countdown starts, time stands still and the label reads Pause.
		Assert.Equal ("Pause", Assert.Single (GUI.labels));
		Do ("press Finish Ok", "wait 1");
		Assert.Equal ("FPS :50", Assert.Single (GUI.labels));
	}

	[Fact]
	public void MouseWheelZoomsBetweenTwentyFiveAndFiftyFiveDegrees ()
	{
		Launch ();
		Do ("press MainMenu play");
		Assert.Equal (55f, Camera.main.fieldOfView);
		// One unit moves the view 10 degrees; -5 would give -5 and clamps to 25, while +9 would
		// give 115 and clamps to 55.
		Do ("axis Mouse ScrollWheel -1");
		Assert.Equal (45f, Camera.main.fieldOfView);
		Do ("axis Mouse ScrollWheel -5");
		Assert.Equal (25f, Camera.main.fieldOfView);
		Do ("axis Mouse ScrollWheel 9");
		Assert.Equal (55f, Camera.main.fieldOfView);
	}
}
