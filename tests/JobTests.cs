/*
 * Plays the whole game through text commands passed to Do, such as waits, sends to named objects,
 * slider moves, key and mouse input, hits, parks and pickups. Each test then checks panel alphas,
 * label texts, component state and the printed console log. Sounds, opened addresses, analytics
 * events and errors are asserted as the stubs' log lines. A bare Log () call discards earlier
 * output, and the assertions rely on each later Log () holding only what followed. RoundTime
 * counts milliseconds while waits are in seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, played through the host's scene and commands.
/// </summary>
public class JobTests : Play
{
	/// <summary>
	/// The power-up choices that the extra-time and bomb tests hand to ToRound.
	/// </summary>
	private const int EXTRA_TIME = 0, BOMB = 2;

	/// <summary>
	/// Formats each slider's value to two decimals and joins them with spaces. Sliders at 0.9, 0.1
	/// and 0.1 give "0.90 0.10 0.10".
	/// </summary>
	private static string Values (params string[] sliders)
	{
		return string.Join (" ", sliders.Select (s => GameObject.Find (s).GetComponent<UISlider> ().value.ToString ("0.00")));
	}

	/// <summary>
	/// By 1 s all six cars are loaded and the splash is gone. The colour sliders hold the default
	/// red, which the customization test reads back as the car colour.
	/// </summary>
	[Fact]
	public void Loading_ShowsSplashThenLoadsCarsAndShowsMenu ()
	{
		Do ("wait 0.02");
		Assert.True (Alpha<PSplash> () > 0);
		Do ("wait 1");
		Assert.Equal (6, VehicleSorter.I.VehiclesT.Length);
		Assert.Equal (new[] { 1f, 1f, 1f, 0f }, new[] { Alpha<PTitle> (), Alpha<PMenu> (), Alpha<PBlack> (), Alpha<PSplash> () });
		Assert.Equal ("0.90 0.10 0.10", Values ("RedSlider", "GreenSlider", "BlueSlider"));
	}

	/// <summary>
	/// Play leads to the tutorial first, and GotIt swaps it for customization, each within 0.5 s.
	/// </summary>
	[Fact]
	public void MenuAndTutorial_PlayShowsTutorialThenGotItCustomization ()
	{
		Do ("wait 1", "send PMenu Play", "wait 0.5");
		Assert.Equal (new[] { 1f, 0f }, new[] { Alpha<PTutorial> (), Alpha<PMenu> () });
		Assert.StartsWith ("Park in the [00ff00]GREEN RECTANGLE[ffffff] as many", Text ("TutorialLabel"));
		Do ("send PTutorial GotIt", "wait 0.5");
		Assert.Equal (new[] { 1f, 0f }, new[] { Alpha<PCarCustomization> (), Alpha<PTutorial> () });
	}

	/// <summary>
	/// All five buttons must both open an http(s) address and log a "Clicked ..." event of value 1.
	/// </summary>
	[Fact]
	public void Links_OpenTheirAddressAndLogAnEvent ()
	{
		foreach (var button in new[] { "ClickedMoreGames", "Preloader", "ClickedLogo", "ClickedFaceBook", "ClickedTwitter" })
			Do ("send LinkManager " + button);
		var log = Log ();
		Assert.Equal (5, Count (log, "Open URL: https?://"));
		Assert.Equal (5, Count (log, "Analytics: Clicked [A-Za-z ]+ = 1"));
	}

	/// <summary>
	/// The camera must move within 1 s while its distance to the car stays equal to three decimals.
	/// After Repair, bounceSpeed is 0.1 at 2.9 s and 0 by 3.1 s, so the bounce must end between
	/// those times.
	/// </summary>
	[Fact]
	public void Customization_CarAtStartCameraOrbitsSlidersRecolourRepairBounces ()
	{
		ToCustomization ();
		Assert.Equal ("RGBA(0.90, 0.10, 0.10, 1.00)", Player.I.CarColor.ToString ());
		var spaces = VehicleSorter.I.ThisT.Cast<Transform> ().Select (s => s.position).ToList ();
		Assert.All (VehicleSorter.I.VehiclesT, car => Assert.Contains (car.position, spaces));
		Assert.Equal (GameStartPlayerPosition.I.ThisT.position, Player.I.ThisT.position);
		var camera = CameraManager.I.ThisT.position;
		Do ("wait 1");
		Assert.NotEqual (camera, CameraManager.I.ThisT.position);
		Assert.Equal (Vector3.Distance (camera, Player.I.ThisT.position), Vector3.Distance (CameraManager.I.ThisT.position, Player.I.ThisT.position), 3);
		Do ("slider RedSlider 0.2", "slider GreenSlider 0.3", "slider BlueSlider 0.4");
		Assert.Equal ("RGBA(0.20, 0.30, 0.40, 1.00)", Player.I.CarColor.ToString ());
		Do ("send PCarCustomization Repair", "wait 2.9");
		Assert.Equal (0.1f, Player.I.GetComponent<CarDamage> ().bounceSpeed);
		Do ("wait 0.2");
		Assert.Equal (0, Player.I.GetComponent<CarDamage> ().bounceSpeed);
	}

	/// <summary>
	/// The countdown shows 3, then 2, with GameLoop off. After 3 s the log must hold three pitch-1
	/// beeps and one pitch-2 beep. By then 60000 ms has been added, of which at most 100 ms may
	/// have run.
	/// </summary>
	[Fact]
	public void RoundStart_CountsDownWithBeepsThenStartsTheRound ()
	{
		ToCustomization ();
		Log ();
		Do ("send PCarCustomization Continue");
		Assert.Equal ("3", Text ("StartTimeLabel"));
		Assert.True (CameraManager.I.Blur);
		Do ("wait 1");
		Assert.Equal ("2", Text ("StartTimeLabel"));
		Assert.False (GameLoop.I.enabled);
		Do ("wait 2");
		var log = Log ();
		Assert.Equal (3, Count (log, @"Sound: start \(volume 1, pitch 1\)"));
		Assert.Equal (1, Count (log, @"Sound: start \(volume 1, pitch 2\)"));
		Assert.Contains ("Adding : 60000 to time limit!", log);
		Assert.InRange (GameManager.I.RoundTime, 59900, 60000);
		Assert.True (GameLoop.I.enabled && Player.I.enabled && ParkingChecker.I.enabled && PHints.I.ShowHints && PowerUpManager.I.RunPowerUps);
	}

	/// <summary>
	/// Mouse x values 0, 480 and 960 span the 960-wide window and give steer -1, 0 and 1. Holding
	/// the button freezes steering at 1.
	/// </summary>
	[Fact]
	public void Steering_FollowsTheCursorWhileTheButtonIsUp ()
	{
		Do ("wait 1", "mouse 0");
		Assert.Equal (-1, Player.I.CControl.steerInput);
		Do ("mouse 480");
		Assert.Equal (0, Player.I.CControl.steerInput);
		Do ("mouse 960", "hold", "mouse 0");
		Assert.Equal (1, Player.I.CControl.steerInput);
	}

	/// <summary>
	/// The 3.5 s wait lets the opening hint fade so the collision hint can show. The exact $960 and
	/// 40.00 pin the cost of speed-5 hits on layers 11 and 12.
	/// </summary>
	[Fact]
	public void Collisions_CostByLayerAndShowOnTheHud ()
	{
		ToRound ();
		Do ("wait 3.5", "hit 11 5");
		Assert.True (IsHint ("_hintsCollision", Text ("HintLabel")));
		Do ("hit 12 5");
		Assert.Equal (2, ScoreManager.I.CrashTimes);
		Assert.Equal (new[] { "$960.00", "40.00" }, new[] { Text ("DamagesLabel"), Text ("ThisParkLabel") });
	}

	/// <summary>
	/// The earlier hit lowers this park to 700, against 1000 for the damage-free park in the
	/// round-end test, and parking resets Damages to 0. The clock must gain 9960 to 9990 ms, and
	/// the target must move to TargetSpot.
	/// </summary>
	[Fact]
	public void Parking_ScoresAddsTimeFlashesAndMovesTarget ()
	{
		ToRound ();
		Do ("hit 11 2.5", "wait 3.5");
		var target = VehicleSorter.I.ParkingPositionT;
		var time = GameManager.I.RoundTime;
		Do ("park");
		Assert.Equal (new[] { 700f, 0f, 1f }, new[] { ScoreManager.I.Score, ScoreManager.I.Damages, ScoreManager.I.ParkTimes });
		Assert.InRange (GameManager.I.RoundTime - time, 9960, 9990);
		Assert.True (Alpha<PBlack> () > 0.9f);
		Assert.Equal (Color.white, PBlack.I.BlackSprite.color);
		Assert.True (IsHint ("_hintsParked", Text ("HintLabel")));
		Assert.NotSame (target, VehicleSorter.I.ParkingPositionT);
		Assert.Equal (TargetSpot.I.ThisT.position, VehicleSorter.I.ParkingPositionT.position);
		Assert.All (VehicleSorter.I.VehiclesT, car => Assert.NotEqual (Player.I.ThisT.position, car.position));
	}

	/// <summary>
	/// After 1 s in the air the slider must read 4.3 of 5, to two decimals. The two switches play
	/// the bomb clip at pitch 2 and at pitch 1.8.
	/// </summary>
	[Fact]
	public void TopDownCamera_TogglesDrainsAndShowsOnTheHud ()
	{
		ToRound ();
		var foreground = GameObject.Find ("FlyCamForeground").GetComponent<UIWidget> ();
		Log ();
		Do ("key LeftShift");
		Assert.Equal ("CamFlyPosition", CameraManager.I.ThisT.parent.name);
		Assert.Equal (Color.green, foreground.color);
		Do ("wait 1");
		Assert.Equal (4.3f / 5, GameObject.Find ("FlyCamTimeSlider").GetComponent<UISlider> ().value, 2);
		Do ("key LeftShift");
		Assert.Equal ("CamPosition", CameraManager.I.ThisT.parent.name);
		Assert.Equal (Color.cyan, foreground.color);
		var log = Log ();
		Assert.Contains ("Sound: bomb (volume 1, pitch 2)", log);
		Assert.Contains ("Sound: bomb (volume 1, pitch 1.8)", log);
	}

	/// <summary>
	/// The velocity check holds because the Rigidbody stub keeps an impulse in velocity and nothing
	/// moves the body. The six pitch-1 bomb sounds match the six cars.
	/// </summary>
	[Fact]
	public void PowerUps_BombThrowsTheCarsThenMovesThemAway ()
	{
		ToRound (BOMB);
		Do ("wait 3.5");
		Log ();
		Do ("pickup");
		Assert.False (PowerUpCollider.I.collider.enabled);
		Assert.Equal (1, ScoreManager.I.PowerupTimes);
		Assert.True (PowerUpManager.I.ParticleSystems[0].enableEmission);
		Assert.True (IsHint ("_hintsPowerup", Text ("HintLabel")));
		Do ("wait 0.6");
		Assert.All (VehicleSorter.I.VehiclesT, car => Assert.True (car.rigidbody.velocity.y > 0));
		Do ("wait 3");
		Assert.All (VehicleSorter.I.VehiclesT, car => Assert.Equal (new Vector3 (10000, 0, 0), car.localPosition));
		Assert.Equal (6, Count (Log (), @"Sound: bomb \(volume 1, pitch 1\)"));
	}

	/// <summary>
	/// The 4.5 s wait also takes 4500 ms off the clock, so the 20000 ms bonus nets 15400 to 15500.
	/// </summary>
	[Fact]
	public void PowerUps_ExtraTimeAddsTwentySecondsInTwentySteps ()
	{
		ToRound (EXTRA_TIME);
		var time = GameManager.I.RoundTime;
		Log ();
		Do ("pickup", "wait 4.5");
		Assert.InRange (GameManager.I.RoundTime - time, 20000 - 4600, 20000 - 4500);
		Assert.Equal (20, Count (Log (), "Sound: money"));
	}

	/// <summary>
	/// The loop waits in 0.1 s steps, up to 8 s, for the next hint. It allows up to 7.6 s so the 7
	/// s delay plus the fade still passes.
	/// </summary>
	[Fact]
	public void Hints_OneAtATimeThenAnIdleHintOneToSevenSecondsLater ()
	{
		ToRound ();
		Assert.True (IsHint ("_hintsGeneral", Text ("HintLabel")));
		Do ("wait 3.5");
		Assert.Equal (0, Alpha<PHints> ());
		var idle = 0f;
		for (; Alpha<PHints> () == 0 && idle < 8; idle += 0.1f) Do ("wait 0.1");
		Assert.InRange (idle, 1, 7.6f);
		Assert.DoesNotContain ("#N#", Text ("HintLabel"));
	}

	/// <summary>
	/// With timeScale at 0 RoundTime must not move, and pressing P twice must leave play running.
	/// Escape then Quit ends the round.
	/// </summary>
	[Fact]
	public void Pause_StopsTimeUntilResumeAndQuitShowsTheSummary ()
	{
		ToRound ();
		Do ("key P", "wait 0.5");
		Assert.Equal (new[] { 0f, 1f }, new[] { Time.timeScale, Alpha<PPauseMenu> () });
		var time = GameManager.I.RoundTime;
		Do ("wait 1");
		Assert.Equal (time, GameManager.I.RoundTime);
		Do ("send PPauseMenu Resume", "wait 1");
		Assert.True (GameManager.I.RoundTime < time);
		Do ("key P", "key P", "wait 0.5");
		Assert.Equal (new[] { 1f, 0f }, new[] { Time.timeScale, Alpha<PPauseMenu> () });
		Do ("key Escape", "send PPauseMenu Quit", "wait 0.5");
		Assert.Equal (1, Alpha<PPostRound> ());
	}

	/// <summary>
	/// The 70.5 s wait outlasts the 60 s round plus the roughly 10 s the park adds. The summary
	/// then counts up for 11 s to 1000, and GoToMenu opens the tutorial.
	/// </summary>
	[Fact]
	public void RoundEnd_SummaryCountsUpToTheScoreWithItsStats ()
	{
		ToRound ();
		Do ("park", "hit 11 1", "wait 70.5");
		Assert.Equal (1, Alpha<PPostRound> ());
		Do ("wait 11");
		Assert.Equal ("1000.00", Text ("PostGameLabel"));
		Assert.Equal ("You totalled [ff0000]$120[ffffff] in damages, crashing a total of [ff0000]1[ffffff] times! You managed to park [00ff00]1[ffffff] times, picking up [00ff00]0[ffffff] powerups!",
			Text ("TotalDamagesLabel"));
		var log = Log ();
		Assert.True (Count (log, "Sound: money") > 100);
		Assert.Contains ("Analytics: Rounds Completed = 1", log);
		Assert.Contains ("Analytics: Score = 1000", log);
		Do ("send PPostRound GoToMenu", "wait 0.5");
		Assert.Equal (new[] { 0f, 1f }, new[] { Alpha<PPostRound> (), Alpha<PTutorial> () });
	}

	/// <summary>
	/// The printed click volume is 0.5 because the AudioSource stub multiplies in
	/// AudioListener.volume. Quality 0.4 stores level 2 while its label reads 3. After Scene.Load
	/// the values come back from the PlayerPrefs file. Fullscreen takes the stub's 1920-wide
	/// desktop, and toggling again restores 960×600.
	/// </summary>
	[Fact]
	public void Settings_AreShownAppliedSavedAndReadBack ()
	{
		Do ("wait 0.1", "slider VolumeSlider 0.5", "slider QualitySlider 0.4");
		Assert.Equal (new[] { "50", "3" }, new[] { Text ("VolumeSliderLabel"), Text ("QualitySliderLabel") });
		Assert.Equal (0.5f, AudioListener.volume);
		Do ("send PlayButton OnClick");
		Assert.Contains ("Sound: click (volume 0.5,", Log ());
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Scene.Load ();
		Do ("wait 0.1");
		Assert.Equal ("0.50 0.40", Values ("VolumeSlider", "QualitySlider"));
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Do ("send PSettings ToggleFullscreen");
		Assert.Equal ((1920, true), (Screen.width, Screen.fullScreen));
		Do ("send PSettings ToggleFullscreen");
		Assert.Equal ((960, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
	}

	/// <summary>
	/// The arrow must point within 0.1 degree of the target 0.1 s after a placement and after a
	/// park.
	/// </summary>
	[Fact]
	public void Arrow_FacesTheTargetEveryFrame ()
	{
		ToRound ();
		var arrow = Player.I.GetComponentInChildren<ArrowPointer> ().ThisT;
		foreach (var command in new[] { "place 3 -20 70", "park" })
		{
			Do (command, "wait 0.1");
			Assert.True (Vector3.Angle (arrow.forward, TargetSpot.I.ThisT.position - arrow.position) < 0.1f);
		}
	}

	/// <summary>
	/// Under OnPress, the release, the click and a press while the component is disabled must all
	/// stay silent. The last assertion covers all three sends because the log was drained before
	/// them.
	/// </summary>
	[Fact]
	public void ButtonSound_PlaysAtItsVolumeOnItsOneTriggerWhileEnabled ()
	{
		Do ("wait 1", "send PlayButton OnClick");
		Assert.Contains ("Sound: click (volume 1,", Log ());
		var button = GameObject.Find ("PlayButton").GetComponent<UIPlaySound> ();
		button.trigger = UIPlaySound.Trigger.OnPress;
		Do ("send PlayButton OnPress true");
		Assert.Contains ("Sound: click", Log ());
		Do ("send PlayButton OnPress false", "send PlayButton OnClick");
		button.enabled = false;
		Do ("send PlayButton OnPress true");
		Assert.DoesNotContain ("Sound: click", Log ());
	}

	/// <summary>
	/// Every fade must finish within 0.4 s. FadeAllOut, called straight after FadeInAShitTonne,
	/// must win. GoBack restores only the saved menu and title and clears CanGoBack.
	/// </summary>
	[Fact]
	public void Panels_FadeAndGoBackToSavedGroups ()
	{
		Do ("wait 1");
		PanelTween menu = PMenu.PT, title = PTitle.PT;
		menu.FadePanelToAlpha (0.5f);
		Do ("wait 0.4");
		Assert.Equal (0.5f, Alpha<PMenu> ());
		menu.FadePanelOutIn ();
		Assert.Equal (0, Alpha<PMenu> ());
		Do ("wait 0.4");
		Assert.Equal (1, Alpha<PMenu> ());
		PanelTween.FadeOutAShitTonne (menu, title);
		Do ("wait 0.4");
		Assert.Equal (new[] { 0f, 0f }, new[] { Alpha<PMenu> (), Alpha<PTitle> () });
		PanelTween.FadeInAShitTonne (menu, title);
		GuiManager.I.PanelsToGoBackToLater (menu, title);
		GuiManager.I.FadeAllOut ();
		GuiManager.I.FadeManyIn (PTutorial.PT);
		Do ("wait 0.4");
		Assert.Equal (new[] { 0f, 0f, 1f }, new[] { Alpha<PMenu> (), Alpha<PTitle> (), Alpha<PTutorial> () });
		Assert.True (GuiManager.I.CanGoBack);
		GuiManager.I.GoBack ();
		Do ("wait 0.4");
		Assert.Equal (new[] { 1f, 1f, 0f }, new[] { Alpha<PMenu> (), Alpha<PTitle> (), Alpha<PTutorial> () });
		Assert.False (GuiManager.I.CanGoBack);
	}

	/// <summary>
	/// Pooler deactivates the pooled GameObject, while PoolerComponent only disables the component.
	/// Both return the same instance from Get.
	/// </summary>
	[Fact]
	public void Pools_HandBackTheirPooledObjects ()
	{
		var pooled = new GameObject ("Pooled").AddComponent<PreLoader> ();
		Pooler<PreLoader>.Pool (pooled);
		Assert.False (pooled.gameObject.activeSelf);
		Assert.Same (pooled, Pooler<PreLoader>.Get ());
		var component = new GameObject ("Component").AddComponent<PreLoader> ();
		PoolerComponent<PreLoader>.Pool (component);
		Assert.False (component.enabled);
		Assert.True (component.gameObject.activeSelf);
		Assert.Same (component, PoolerComponent<PreLoader>.Get ());
	}

	/// <summary>
	/// The bundle name "CarsPrefab" comes from the first line of the written file. The missing
	/// bundle's WWW error text ": offline" must appear in the logged exception.
	/// </summary>
	[Fact]
	public void AssetBundle_LoadsFromDataPathOrFailsOverToTheOfflineBackup ()
	{
		WriteCarsBundle ();
		Assert.Equal ("CarsPrefab", LoadBundle ("Cars").name);
		Assert.Null (LoadBundle ("Missing"));
		var log = Log ();
		Assert.Contains ("Asset Bundle not found!", log);
		Assert.Matches ("Exception: .*Missing.unity3d: offline", log);
	}
}
