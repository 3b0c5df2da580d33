/*
 * Tests of pickups and the powers they give, each starting in a level 0 race with car 0 and the
 * countdown over. Touch commands deliver pickups, and presses on a car's buttons use the powers.
 * Results are read as shown objects, slot icons, car fields and counts of spawned clones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerUpTests : Play
{
	public PowerUpTests ()
	{
		Launch ();
		Race (0);
		Go ();
	}

	/// <summary>
	/// Counts root objects with the name, such as spawned clones.
	/// </summary>
	static int Count (string name) { return Engine.Roots ().Count (g => g.name == name); }

	/// <summary>
	/// Counts how many of Slot1 to Slot3 under the path show an icon of that kind.
	/// </summary>
	static int Icons (string slots, string kind) { return Enumerable.Range (1, 3).Count (i => Shown (slots + "/Slot" + i + "/" + kind)); }

	[Fact]
	public void PickupsFillThreeSlotsInOrderAndNoMore ()
	{
		// The fourth pickup finds all three slots full and is left lying, with no button for it.
		Do ("touch Player0 Speedup1", "touch Player0 Ball1", "touch Player0 Fire1", "touch Player0 ShieldPickup1");
		Assert.True (Shown ("HUD/Slot1/Speed") && Shown ("HUD/Slot2/Bomb") && Shown ("HUD/Slot3/Fire"));
		Assert.True (Shown ("NitroBtn") && Shown ("BombBtn") && Shown ("FireBtn"));
		Assert.False (Shown ("Speedup1"));
		Assert.True (Shown ("ShieldPickup1"));
		Assert.False (Shown ("ShieldBtn"));
	}

	[Fact]
	public void AfterAUseAPickupTakesTheFirstEmptySlot ()
	{
		// A press with no release still uses the bomb in slot 1, and the shield then fills that
		// emptied slot.
		Do ("touch Player0 Ball1", "touch Player0 Speedup1", "touch Player0 Fire1", "press Player0 qbutton");
		Assert.False (Shown ("HUD/Slot1/Bomb"));
		Do ("touch Player0 ShieldPickup1");
		Assert.True (Shown ("HUD/Slot1/Shield"));
		Assert.True (Shown ("HUD/Slot2/Speed") && Shown ("HUD/Slot3/Fire"));
	}

	[Fact]
	public void NitroBoostsForTenSecondsAndUsesOneSpeedUpAtATime ()
	{
		// Only one of the two speed-ups is used: NoS is set to 100, the flame shows and the gas is
		// held.
		Do ("touch Player0 Speedup1", "touch Player0 Speedup2", "press Player0 fbutton", "press Player0 fbuttonup");
		Assert.Equal (100f, Car ("Player0").NoS);
		Assert.True (Shown ("Player0/Nitro1") && Get<RCC_UIController> ("Gas").pressing);
		Assert.Equal (1, Icons ("HUD", "Speed"));
		Do ("press Player0 fbutton", "press Player0 fbuttonup");
		Assert.Equal (1, Icons ("HUD", "Speed"));
		// At 5 s the flag is already off, yet a press is still refused; at 6 s the second speed-up
		// is used.
		Do ("wait 5");
		Assert.False (Car ("Player0").useNOS);
		Do ("press Player0 fbutton", "press Player0 fbuttonup");
		Assert.Equal (1, Icons ("HUD", "Speed"));
		Assert.False (Car ("Player0").useNOS);
		Do ("wait 1", "press Player0 fbutton", "press Player0 fbuttonup");
		Assert.Equal (0, Icons ("HUD", "Speed"));
		Assert.False (Shown ("NitroBtn"));
		// Ten seconds later the flame and gas are off, and NoS is back at 5.
		Do ("wait 10");
		Assert.False (Shown ("Player0/Nitro1") || Get<RCC_UIController> ("Gas").pressing);
		Assert.Equal (5f, Car ("Player0").NoS);
	}

	[Fact]
	public void BombHomesOnTheLeaderAheadOrIsLaunchedBehindByTheLeader ()
	{
		// Enemy3 leads from z 150 past checkpoint 1, so the bomb targets it and starts at z 10.
		Do ("move Enemy3 3 0 150", "touch Enemy3 Cp1", "wait 1.1", "touch Player0 Ball1", "touch Player0 Ball2", "touch Player0 Ball3");
		Do ("press Player0 qbutton", "press Player0 qbuttonup");
		Assert.Equal ("Enemy3", enemyfollow.target.gameObject.name);
		Assert.Equal (10f, GameObject.Find ("Bomb(Clone)").transform.position.z, 0);
		// With Player0 ahead at z 250, bombs are dropped at z 242, 8 behind it.
		Do ("move Player0 0 0 250", "touch Player0 Cp1", "touch Player0 Cp2", "wait 1.1", "press Player0 qbutton", "press Player0 qbuttonup");
		Assert.Equal (1, Count ("Bomb(Clone)") - 1);
		Assert.Equal (242f, Engine.Roots ().Last (g => g.name == "Bomb(Clone)").transform.position.z, 0);
		Do ("press Player0 ebutton");
		Assert.Equal (3, Count ("Bomb(Clone)"));
		Assert.Equal (242f, Engine.Roots ().Last (g => g.name == "Bomb(Clone)").transform.position.z, 0);
	}

	[Fact]
	public void KeysQAndEReArmTheBombButtons ()
	{
		Do ("touch Player0 Ball1", "touch Player0 Ball2", "touch Player0 Ball3", "press Player0 qbutton", "press Player0 qbutton");
		Assert.Equal (1, Count ("Bomb(Clone)"));
		// Each button fires once until key Q or E re-arms it; three bombs use up all three Bomb
		// icons.
		Do ("key Q", "press Player0 qbutton");
		Assert.Equal (2, Count ("Bomb(Clone)"));
		Do ("press Player0 ebutton", "press Player0 ebutton");
		Assert.Equal (3, Count ("Bomb(Clone)"));
		Do ("key E", "press Player0 ebutton");
		Assert.Equal (0, Icons ("HUD", "Bomb"));
	}

	[Fact]
	public void FirePickupsGiveThreeShotsEachAndFreeASlotPerThree ()
	{
		Do ("touch Player0 Fire1", "touch Player0 Fire2", "touch Player0 Fire3");
		// Every three shots free one slot, leaving 2, 1, then 0 Fire icons; shots fly at 300 along
		// z and none lasts a second.
		for (int held = 2; held >= 0; held--)
		{
			Do ("press Player0 wbutton", "press Player0 wbutton", "press Player0 wbutton");
			Assert.Equal (held, Icons ("HUD", "Fire"));
		}
		Assert.Equal (300f, GameObject.Find ("Fire(Clone)").GetComponent<Rigidbody> ().velocity.z, 0);
		Do ("press Player0 wbutton", "press Player0 wbuttonup");
		Assert.False (Shown ("FireBtn"));
		Do ("wait 1");
		Assert.Equal (0, Count ("Fire(Clone)"));
	}

	[Fact]
	public void ShieldTurnsOffAfterTenSeconds ()
	{
		Do ("touch Player0 ShieldPickup1", "press Player0 sbutton", "press Player0 sbuttonup");
		Assert.True (Shown ("Player0/Shield"));
		Assert.False (Shown ("ShieldBtn") || Shown ("HUD/Slot1/Shield"));
		// The shield lasts between 9.9 and 10.1 s.
		Do ("wait 9.9");
		Assert.True (Shown ("Player0/Shield"));
		Do ("wait 0.2");
		Assert.False (Shown ("Player0/Shield"));
	}

	[Fact]
	public void OpponentBoostsThreeSecondsAfterASpeedUp ()
	{
		// The flag goes on at once, but torque only rises from 3000 to 15000 after about 3 s, and
		// it falls back 5 s later.
		Do ("touch Enemy2 Speedup1");
		Assert.True (Car ("Enemy2").useNOS);
		Do ("wait 2.9");
		Assert.Equal (3000f, Car ("Enemy2").engineTorque);
		Do ("wait 0.2");
		Assert.Equal (15000f, Car ("Enemy2").engineTorque);
		Assert.Equal (0, Icons ("Enemy2/Canvas", "Speed"));
		Do ("wait 5");
		Assert.Equal (3000f, Car ("Enemy2").engineTorque);
		Assert.False (Car ("Enemy2").useNOS);
		Do ("touch Enemy2 Speedup2", "wait 2", "touch Enemy2 Speedup3", "wait 20");
		Assert.Equal (3000f, Car ("Enemy2").engineTorque);
	}

	[Fact]
	public void OpponentDropsABombAboutEveryNineAndAHalfSeconds ()
	{
		// The first bomb drops at z 10 within 3 s, and the car is tagged abc for less than 0.5 s
		// afterwards.
		Do ("touch Enemy2 Ball1", "touch Enemy2 Ball2", "wait 3");
		GameObject first = GameObject.Find ("EnemyBomb(Clone)");
		Assert.Equal (10f, first.transform.position.z, 0);
		Assert.Equal ("abc", GameObject.Find ("Enemy2").tag);
		Do ("wait 0.5");
		Assert.Equal ("enemy", GameObject.Find ("Enemy2").tag);
		// The next drop comes between 8.8 and 9.1 s after the move, 8 behind the car at z 142, and
		// it empties the Bomb slots.
		Do ("move Enemy2 -3 0 150", "touch Enemy2 Cp1", "wait 8.8");
		Assert.Equal (1, Count ("EnemyBomb(Clone)"));
		Do ("wait 0.3");
		Assert.Equal (142f, Engine.Roots ().Last (g => g.name == "EnemyBomb(Clone)").transform.position.z, 0);
		Assert.Equal (0, Icons ("Enemy2/Canvas", "Bomb"));
	}

	[Fact]
	public void OpponentFiresOnlyAtACarStraightAhead ()
	{
		Do ("touch Enemy3 Fire1", "wait 0.5");
		Assert.Equal (0, Count ("Fire(Clone)"));
		// With Player0 placed at x 3 and z 60, one shot exists, moving at 200 along z; none exists
		// 2.9 s later and one exists again at 3.1 s.
		Do ("move Enemy4 6 0 50", "touch Enemy4 Fire2", "move Player0 3 0 60", "touch Enemy3 Fire3");
		Assert.Equal (1, Count ("Fire(Clone)"));
		Assert.Equal (200f, GameObject.Find ("Fire(Clone)").GetComponent<Rigidbody> ().velocity.z, 0);
		Do ("wait 2.9");
		Assert.Equal (0, Count ("Fire(Clone)"));
		Do ("wait 0.2");
		Assert.Equal (1, Count ("Fire(Clone)"));
		Do ("wait 13");
		Assert.Equal (0, Icons ("Enemy3/Canvas", "Fire"));
	}

	[Fact]
	public void OpponentRaisesItsShieldOnAHitOnlyWhileItHoldsOne ()
	{
		// Hit while holding no shield, Enemy1 raises none; hit while holding one, it raises it and
		// uses the icon.
		Do ("touch Player0 Fire1", "press Player0 wbutton", "touch Fire(Clone) Enemy1");
		Assert.False (Shown ("Enemy1/Shield"));
		Do ("touch Player0 ShieldPickup2", "press Player0 sbutton", "touch Enemy1 ShieldPickup1", "touch Fire(Clone) Enemy1");
		Assert.True (Shown ("Enemy1/Shield"));
		Assert.Equal (0, Icons ("Enemy1/Canvas", "Shield"));
		Do ("wait 10.1");
		Assert.False (Shown ("Enemy1/Shield") || Shown ("Player0/Shield"));
	}

	[Fact]
	public void HomingBombEndsOnAShieldAtOnceAndOnAHitHalfASecondLater ()
	{
		Do ("touch Player0 Ball1", "touch Player0 Ball2", "touch Player0 ShieldPickup1", "press Player0 ebutton", "press Player0 ebuttonup");
		Transform bomb = GameObject.Find ("Bomb(Clone)").transform;
		Vector3 start = bomb.position;
		Do ("wait 1");
		// The homing bomb covers about 3 units in one second and points within 60 degrees of its
		// target.
		Assert.Equal (3f, Vector3.Distance (start, bomb.position), 1);
		Assert.True (Vector3.Dot (bomb.forward, (enemyfollow.target.position - bomb.position).normalized) > 0.5f);
		Do ("press Player0 sbutton", "touch Bomb(Clone) Player0/Shield");
		Assert.Equal (0, Count ("Bomb(Clone)"));
		// Hitting the wall shows a blast, and the bomb is gone between 0.4 and 0.6 s later.
		Do ("press Player0 ebutton", "hit Bomb(Clone) Wall");
		Assert.True (Shown ("Bomb(Clone)/Blast"));
		Do ("wait 0.4");
		Assert.Equal (1, Count ("Bomb(Clone)"));
		Do ("wait 0.2");
		Assert.Equal (0, Count ("Bomb(Clone)"));
	}
}
