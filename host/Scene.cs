/*
 * Builds the game's main scene in code and registers the asset scene for later. Root makes each
 * top-level object inactive and records it in Roots, Child hangs objects under a root, and Set and
 * Panel fill script fields by reflection. Panel also makes one child per "field=Child" pair,
 * carrying a component of the field's type. Load activates the roots only when everything is
 * wired, so each Awake already finds its references.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The main scene and the asset scene, built in code as the editor wires them: each object is made
/// and wired while inactive, then activated, so every Awake finds its fields set.
/// </summary>
public static class Scene
{
	private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	/// <summary>
	/// Roots made since the last activation; Load activates them and then clears the list.
	/// </summary>
	private static readonly List<Transform> Roots = new List<Transform> ();

	public static void Load ()
	{
		Engine.Reset ();
		Application.RegisterLevel ("AssetsScene", LoadAssets);

		var gameManager = Root ("GameManager");
		var game = gameManager.AddComponent<GameManager> ();
		// GameLoop starts disabled, so on activation it gets Awake but no OnEnable, Start or
		// Update until it is enabled.
		gameManager.AddComponent<GameLoop> ().enabled = false;
		gameManager.AddComponent<ScoreManager> ();
		gameManager.AddComponent<GuiManager> ();
		gameManager.AddComponent<LinkManager> ();
		var powerUps = gameManager.AddComponent<PowerUpManager> ();
		// Each clip name is the field name with the underscore and the trailing Sound cut:
		// _moneySound has 11 characters, so Substring (1, 5) gives money.
		foreach (var sound in new[] { "_moneySound", "_guiSound", "_startSound", "_bombSound" })
			Set (game, sound, Sound (gameManager, sound.Substring (1, sound.Length - 6)));
		Set (powerUps, "_hitPowerupSound", Sound (gameManager, "powerUpHit"));
		powerUps.Textures = new Texture[4];
		powerUps.ParticleSystems = new ParticleSystem[4];
		for (int i = 0; i < 4; i++)
		{
			powerUps.Textures[i] = new Texture ("PowerUp" + i);
			powerUps.ParticleSystems[i] = Child ("Particles" + i, gameManager).AddComponent<ParticleSystem> ();
		}

		var camera = Root ("Camera");
		camera.AddComponent<CameraManager> ();
		camera.AddComponent<Blur> ();
		camera.AddComponent<MotionBlur> ();

		var playerObject = Root ("Player");
		playerObject.layer = 10;
		var player = playerObject.AddComponent<Player> ();
		playerObject.AddComponent<CarControl> ();
		playerObject.AddComponent<CarDamage> ();
		playerObject.AddComponent<Rigidbody> ();
		player.CamPositionT = Child ("CamPosition", playerObject).transform;
		var flyPosition = Child ("CamFlyPosition", playerObject).transform;
		flyPosition.localPosition = new Vector3 (0, 20, 0);
		Set (player, "_camFlyPositionT", flyPosition);
		Child ("Body", playerObject).AddComponent<Renderer> ().materials = new[] { new Material (), new Material () { color = new Color (0.9f, 0.1f, 0.1f) } };
		var arrow = Child ("Arrow", playerObject);
		arrow.transform.localPosition = new Vector3 (0, 2, 0);
		arrow.AddComponent<ArrowPointer> ();

		Root ("GameStartPlayerPosition", new Vector3 (0, 0, -30)).AddComponent<GameStartPlayerPosition> ();
		Root ("GameStartCamPosition", new Vector3 (6, 3, -36)).AddComponent<GameStartCamPosition> ();
		Root ("ParkingChecker").AddComponent<ParkingChecker> ();
		Root ("TargetSpot").AddComponent<TargetSpot> ();
		var pickup = Root ("PowerUp");
		pickup.AddComponent<PowerUpCollider> ();
		// Renderer, collider and light all start off, so the pickup command reports the pickup
		// missing until its collider is enabled.
		pickup.AddComponent<Renderer> ().enabled = false;
		pickup.AddComponent<Collider> ().enabled = false;
		pickup.AddComponent<Light> ().enabled = false;

		// Ten spaces in two facing rows, for six cars.
		var sorter = Root ("VehicleSorter");
		sorter.AddComponent<VehicleSorter> ();
		for (int i = 0; i < 10; i++)
		{
			var space = Child ("Space" + i, sorter).transform;
			// i % 5 * 4 - 8 gives x -8, -4, 0, 4, 8 in each row; spaces 0 to 4 stand at z 6 with
			// heading 0, and spaces 5 to 9 at z -6 with heading 180.
			space.position = new Vector3 (i % 5 * 4 - 8, 0, i < 5 ? 6 : -6);
			space.rotation = Quaternion.Euler (0, i < 5 ? 0 : 180, 0);
		}

		// Each panel is a root named after its script type, so GameObject.Find and send reach it
		// by that name.
		Panel<PSplash> ("label=SplashLabel", "progressBar=ProgressBar");
		Panel<PBlack> ("BlackSprite=BlackSprite", "PreloaderSprite=PreloaderSprite").PreloaderSprite.gameObject.AddComponent<PreLoader> ();
		Panel<PTitle> ();
		var playButton = Child ("PlayButton", Panel<PMenu> ().gameObject).AddComponent<UIPlaySound> ();
		playButton.audioClip = new AudioClip ("click");
		playButton.trigger = UIPlaySound.Trigger.OnClick;
		Panel<PTutorial> ("_tutorial=TutorialLabel");
		Panel<PCarCustomization> ("_rSlider=RedSlider", "_gSlider=GreenSlider", "_bSlider=BlueSlider");
		Panel<PRoundStart> ("_startTimeLabel=StartTimeLabel");
		var hud = Panel<PHud> ("_damagesLabel=DamagesLabel", "_scoreLabel=ScoreLabel", "_thisParkLabel=ThisParkLabel", "_timerLabel=TimerLabel", "_flyCamTimeSlider=FlyCamTimeSlider");
		// Panel makes the children in the order of its strings, so child 4 is FlyCamTimeSlider.
		var flyCamSlider = hud.transform.GetChild (4).gameObject;
		var foreground = Child ("FlyCamForeground", flyCamSlider);
		foreground.AddComponent<UISprite> ();
		flyCamSlider.GetComponent<UISlider> ().foreground = foreground.transform;
		Panel<PHints> ("_hintLabel=HintLabel");
		Panel<PPauseMenu> ();
		Panel<PPostRound> ("_postGameLabel=PostGameLabel", "_totalDamagesLabel=TotalDamagesLabel");
		var settings = Panel<PSettings> ("_qualityLabel=QualityLabel", "_qualitySlider=QualitySlider", "_qualitySliderLabel=QualitySliderLabel",
			"_volumeLabel=VolumeLabel", "_volumeSlider=VolumeSlider", "_volumeSliderLabel=VolumeSliderLabel");
		// By the same order, child 1 is QualitySlider, which gets six steps.
		settings.transform.GetChild (1).GetComponent<UISlider> ().numberOfSteps = 6;

		// Activation comes last so that every Awake sees its wired fields; children wake with
		// their root, parent first.
		foreach (Transform root in Roots) root.gameObject.SetActive (true);
		Roots.Clear ();
	}

	/// <summary>
	/// The level AssetsScene: _Assets, whose children are the six cars.
	/// </summary>
	private static void LoadAssets ()
	{
		var assets = Root ("_Assets");
		assets.AddComponent<AssetsLoaded> ();
		for (int i = 0; i < 6; i++)
		{
			var car = Child ("Car" + i, assets);
			car.layer = 11;
			car.AddComponent<Rigidbody> ();
		}
		// _Assets is activated only after its cars exist, so AssetsLoaded wakes with all six
		// children in place.
		assets.SetActive (true);
		Roots.Clear ();
	}

	private static GameObject Root (string name, Vector3 position = default (Vector3))
	{
		var root = new GameObject (name);
		// The object is made inactive before any component is added, so no Awake runs until the
		// root is activated.
		root.SetActive (false);
		root.transform.position = position;
		Roots.Add (root.transform);
		return root;
	}

	private static GameObject Child (string name, GameObject parent)
	{
		var child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	private static AudioSource Sound (GameObject owner, string clip)
	{
		var source = owner.AddComponent<AudioSource> ();
		source.clip = new AudioClip (clip);
		return source;
	}

	/// <summary>
	/// A panel with its script; each "field=Child" makes that child with the field's component.
	/// </summary>
	private static T Panel<T> (params string[] wiring) where T : Component, new()
	{
		var panelObject = Root (typeof (T).Name);
		panelObject.AddComponent<UIPanel> ();
		var panel = panelObject.AddComponent<T> ();
		foreach (var pair in wiring)
		{
			// The field name comes before the '=' and the child name after it; an unknown field
			// name makes GetField return null and SetValue throw.
			var names = pair.Split ('=');
			var field = typeof (T).GetField (names[0], FIELDS);
			field.SetValue (panel, Child (names[1], panelObject).AddComponent (field.FieldType));
		}
		return panel;
	}

	private static void Set (object target, string field, object value)
	{
		// Private fields are found only when declared on the runtime type itself; a private field
		// of a base class gives null here, and the call throws.
		target.GetType ().GetField (field, FIELDS).SetValue (target, value);
	}
}
