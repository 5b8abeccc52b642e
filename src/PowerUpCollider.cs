#undef debug
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Sits in the trigger and switches the powerups between each other
/// </summary>
public class PowerUpCollider : AlrorioSingleton<PowerUpCollider>
{
	/*-- CONSTANTS ------------------------------------------------------------ */
	private const float CHANCE_APPEAR = 0.2f;
	private const float ROT_SPEED = 40;
	private const float BOB_SPEED = 6;
	private const float BOB_SCALE = 0.1f;
	private const float BOB_HEIGHT = 1.1f;
	/*-- PROPERTIES ----------------------------------------------------------- */
	#region properties
	public PowerUp ThisPowerUp { get; private set; }

	public Renderer ThisRen { get; private set; }

	#endregion

	/*-- METHODS: Unity ------------------------------------------------------- */
	protected override void Awake ()
	{
		base.Awake ();

		ThisRen = renderer;
		enabled = false;
	}

	private void Start ()
	{
		SetRandomPowerupType ();
	}

	private void Update ()
	{
		var pos = ThisT.position;
		// The pickup bobs 0.1 units around a height of 1.1, using real time so the motion keeps
		// going at any time scale.
		pos.y = BOB_HEIGHT + (Mathf.Sin (Time.realtimeSinceStartup * BOB_SPEED) * BOB_SCALE);
		ThisT.position = pos;

		var rot = Time.deltaTime * ROT_SPEED;
		ThisT.Rotate (Mathf.Sin (Time.realtimeSinceStartup) * rot * 5, rot, rot);
	}
	
	/*-- METHODS -------------------------------------------------------------- */
	/// <summary>
	/// Sets the type of powerup dependent on T
	/// </summary>
	/// <typeparam name="T">The type of PowerUp</typeparam>
	private void SetPowerUpToType<T> () where T : PowerUp, new()
	{
		// A new power-up object is created for each type switch, with its colour and texture
		// copied onto the pickup.
		ThisPowerUp = new T ();

		light.color = ThisPowerUp.Color;
		renderer.material.color = ThisPowerUp.Color;
		renderer.material.mainTexture = ThisPowerUp.Tex;
	}

	private void OnTriggerEnter (Collider col)
	{
		CollectPowerup ();
	}

	public void CollectPowerup ()
	{
		ThisPowerUp.OnHit ();

		// Disabling hides the pickup and turns off its collider through OnDisable, so it cannot be
		// picked up twice.
		enabled = false;

		SetRandomPowerupType ();
	}

	/// <summary>
	/// Sets a radom type of powerup
	/// </summary>
	private void SetRandomPowerupType ()
	{
		// The upper bound is exclusive, so the results are 0 to 3; the default branch catches any
		// case that was not covered.
		switch (Random.Range (0, 4))
		{
			case 0:
				SetPowerUpToType<PuBomb> ();
				break;
			case 1:
				SetPowerUpToType<PuExtraTime> ();
				break;
			case 2:
				SetPowerUpToType<PuHalfCars> ();
				break;
			case 3:
				SetPowerUpToType<PuInvulnerable> ();
				break;
			default:
				Debug.LogError ("Powerups not covered correctly!");
				break;
		}
	}

	/// <summary>
	/// Resets the powerup.
	/// </summary>
	public void ResetPowerup ()
	{
		#region Double Pickup Fix
		// A pickup nobody collected just moves. A collected one stays away with a 20% chance,
		// otherwise it reappears at a free space.
		if (enabled)
		{ // if we are still alive
			ThisT.position = VehicleSorter.I.GetEmptySpace ().position;
		} // otherwise...
		else
		{
			#region Chance of not coming back
			if (Random.value < CHANCE_APPEAR)
			{
				return;
			}
			#endregion
			enabled = true;
			ThisT.position = VehicleSorter.I.GetEmptySpace ().position;
		}

		#endregion
	}

	/// <summary>
	/// Turn On/Off Powerup Components
	/// </summary>
	/// <param name="isOn">Is it on?</param>
	private void SetComponents (bool isOn)
	{
		renderer.enabled = isOn;
		collider.enabled = isOn;
		light.enabled = isOn;
	}

	protected void OnEnable ()
	{
		SetComponents (true);
	}

	protected void OnDisable ()
	{
		SetComponents (false);
	}
}
