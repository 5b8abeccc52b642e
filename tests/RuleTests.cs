using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : Play
{
	private const int HALF_CARS = 1, INVULNERABLE = 7;

	private static int CarsShown ()
	{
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
		new PuInvulnerable ();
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
		Assert.Equal (3, CarsShown ());
		Do ("wait 7.5");
		Assert.Equal (6, CarsShown ());
	}

	[Fact]
	public void ButtonSound_PlaysAtItsVolumeOnItsOneTrigger ()
	{
		Do ("wait 1", "send PlayButton OnClick");
		Assert.Contains ("Sound: click (volume 1,", Log ());
		GameObject.Find ("PlayButton").GetComponent<UIPlaySound> ().trigger = UIPlaySound.Trigger.OnPress;
		Do ("send PlayButton OnPress true");
		Assert.Contains ("Sound: click", Log ());
		Do ("send PlayButton OnPress false", "send PlayButton OnClick");
		Assert.DoesNotContain ("Sound: click", Log ());
	}

	[Fact]
	public void Restart_ClearsTheHudForTheNewCountdown ()
	{
		ToRound ();
		Do ("park", "hit 11 2", "key P", "send PPauseMenu Restart", "wait 0.5");
		Assert.Equal (new[] { "0.00", "$0.00", "1000.00" }, new[] { Text ("ScoreLabel"), Text ("DamagesLabel"), Text ("ThisParkLabel") });
	}
}
