/*
 * Tests that drive the game through the command strings of Play's helpers, then read scores, HUD
 * labels and singleton state back. Most start a round with ToRound, whose optional seed fixes the
 * random draws made after the tutorial is dismissed. The rest test the menu, the pooler or a
 * bundle file on their own.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : Play
{
	/// <summary>
	/// Seeds passed to ToRound; the tests named after them rely on the pickup those seeds produce.
	/// </summary>
	private const int HALF_CARS = 1, INVULNERABLE = 7;

	private static int CarsShown ()
	{
		// Hidden cars stay in VehiclesT but are deactivated, so only active ones count.
		return VehicleSorter.I.VehiclesT.Count (c => c.gameObject.activeSelf);
	}

	[Fact]
	public void Summary_DamagesTotalKeepsDamageFromBeforeAPark ()
	{
		ToRound ();
		Do ("hit 11 2.5", "park", "hit 12 5", "wait 80");
		Assert.Contains ("[ff0000]$660[ffffff] in damages", Text ("TotalDamagesLabel"));
	}

	[Fact]
	public void Invulnerability_LastsTenSecondsThoughTheNextPickupIsInvulnerabilityToo ()
	{
		ToRound (INVULNERABLE);
		Do ("pickup");
		// A second invulnerability starts while the first runs; the damage checks show the first
		// still expires on time.
		new PuInvulnerable ();
		// At nine seconds the hit costs nothing; after ten and a half the same hit costs 600.
		Do ("hit 11 5", "wait 9");
		Assert.Equal (0, ScoreManager.I.Damages);
		Do ("wait 1.5", "hit 11 5");
		Assert.Equal (600, ScoreManager.I.Damages);
	}

	[Fact]
	public void HalfCars_HidesHalfTheCarsForTenSeconds ()
	{
		ToRound (HALF_CARS);
		Do ("pickup", "wait 3");
		// Half of the six cars: three stay shown until the effect ends.
		Assert.Equal (3, CarsShown ());
		Do ("wait 7.5");
		Assert.Equal (6, CarsShown ());
	}

	[Fact]
	public void Restart_ClearsTheHudForTheNewCountdown ()
	{
		ToRound ();
		Do ("park", "hit 11 2", "key LeftShift", "wait 8", "key P", "send PPauseMenu Restart", "wait 0.5");
		Assert.Equal (new[] { "0.00", "$0.00", "1000.00" }, new[] { Text ("ScoreLabel"), Text ("DamagesLabel"), Text ("ThisParkLabel") });
		Assert.Equal (1, GameObject.Find ("FlyCamTimeSlider").GetComponent<UISlider> ().value);
	}

	/// <summary>
	/// Puts the car on the target space, turned that many degrees from it.
	/// </summary>
	private static void PlaceOnTarget (float turn)
	{
		var target = VehicleSorter.I.ParkingPositionT;
		// Atan2 of the forward x and z gives the space's heading in degrees about the vertical
		// axis, then the turn is added.
		var heading = Math.Atan2 (target.forward.x, target.forward.z) * Mathf.Rad2Deg + turn;
		Do (string.Format (CultureInfo.InvariantCulture, "place {0} {1} {2}", target.position.x, target.position.z, heading));
	}

	[Fact]
	public void Parking_CountsEitherWayWithinFiveDegreesAndTheRewardFloorsAtZero ()
	{
		ToRound ();
		Do ("hit 11 10");
		PlaceOnTarget (6);
		Assert.Equal (0, ScoreManager.I.ParkTimes);
		// 174 is six degrees short of the reversed heading, so it fails like 6 does; 184 is four
		// past it and counts.
		PlaceOnTarget (174);
		Assert.Equal (0, ScoreManager.I.ParkTimes);
		PlaceOnTarget (184);
		Assert.Equal (1, ScoreManager.I.ParkTimes);
		// The earlier hit's damage makes the reward negative, and the score floors at zero.
		Assert.Equal (0, ScoreManager.I.Score);
	}

	[Fact]
	public void Collisions_OnOtherLayersCostNothing ()
	{
		ToRound ();
		Do ("hit 0 5", "hit 10 5", "hit 13 5");
		Assert.Equal (0, ScoreManager.I.Damages);
		Assert.Equal (0, ScoreManager.I.CrashTimes);
	}

	[Fact]
	public void TopDownCamera_EndsWhenItsTimeIsDrained ()
	{
		ToRound ();
		Do ("key LeftShift", "wait 7");
		Assert.True (Player.I.InFlyCam);
		Do ("wait 0.3");
		Assert.False (Player.I.InFlyCam);
		Assert.Equal ("CamPosition", CameraManager.I.ThisT.parent.name);
	}

	[Fact]
	public void Hints_AreDroppedWhileAnotherShows ()
	{
		ToRound ();
		var hint = Text ("HintLabel");
		Do ("hit 11 1", "park");
		Assert.Equal (hint, Text ("HintLabel"));
	}

	[Fact]
	public void Restart_FromPauseStopsEffectsResetsScoreAndResortsCars ()
	{
		ToRound (HALF_CARS);
		Do ("pickup", "park", "key P", "wait 0.5");
		var target = VehicleSorter.I.ParkingPositionT;
		Do ("send PPauseMenu Restart");
		Assert.Equal (6, CarsShown ());
		Assert.Equal (new[] { 1f, 0f }, new[] { Time.timeScale, ScoreManager.I.Score });
		Assert.Equal ("3", Text ("StartTimeLabel"));
		// A restart picks a different target space.
		Assert.NotSame (target, VehicleSorter.I.ParkingPositionT);
		Do ("wait 3.1");
		Assert.True (GameLoop.I.enabled);
	}

	[Fact]
	public void Volume_AtZeroShowsOffInRedAndMutes ()
	{
		Do ("wait 0.1", "slider VolumeSlider 0", "wait 1");
		Assert.Equal ("Off", Text ("VolumeSliderLabel"));
		Assert.Equal (Color.red, GameObject.Find ("VolumeLabel").GetComponent<UILabel> ().color);
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void Pooler_SkipsADestroyedObject ()
	{
		var destroyed = new GameObject ("Destroyed").AddComponent<PreLoader> ();
		var kept = new GameObject ("Kept").AddComponent<PreLoader> ();
		Pooler<PreLoader>.Pool (destroyed);
		Pooler<PreLoader>.Pool (kept);
		// The destroyed entry is passed over, so Get returns the kept one and then null.
		UnityEngine.Object.Destroy (destroyed.gameObject);
		Assert.Same (kept, Pooler<PreLoader>.Get ());
		Assert.Null (Pooler<PreLoader>.Get ());
	}

	[Fact]
	public void GoBack_WithNothingSavedChangesNothing ()
	{
		Do ("wait 1");
		GuiManager.I.GoBack ();
		Do ("wait 0.4");
		Assert.Equal (new[] { 1f, 1f }, new[] { Alpha<PMenu> (), Alpha<PTitle> () });
	}

	[Fact]
	public void AssetBundle_NameWithTheExtensionIsNotSuffixedAgain ()
	{
		WriteCarsBundle ();
		// The name already ends in ".unity3d", yet the bundle is still found under the product
		// prefix.
		Assert.Equal ("CarsPrefab", LoadBundle ("Cars.unity3d").name);
	}
}
