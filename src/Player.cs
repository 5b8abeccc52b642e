using System.Collections;
using UnityEngine;

/*-- CLASS ------------------------------------------------------------------ */
#region CLASS
public class Player : AlrorioSingleton<Player>
{
	/*-- CONSTANTS ------------------------------------------------------------ */
	public const float MAX_FLY_CAM_TIME = 5;
	public const float FLY_CAM_REGEN = 0.3f;
	
	/*-- OBJECT REFERENCES ---------------------------------------------------- */
	private CarDamage _carDamage;

	/*-- GameObject Fields (Inspector) ---------------------------------------- */
	
	[SerializeField] public Transform CamPositionT;					// CACHE
	[SerializeField] private Transform _camFlyPositionT;					// CACHE
	[SerializeField] private Transform[] _beeperPositions;
	
	/*-- MEMBERS -------------------------------------------------------------- */
	private bool _inFlyCam;

	/*-- PROPERTIES ----------------------------------------------------------- */
	#region properties
	public CarControl CControl { get; private set; }

	public Rigidbody ThisR { get; private set; }

	/// <summary>
	/// Cached Renderer Component
	/// </summary>
	public Renderer ThisRen { get; private set; }

	public float FlyCamTime { get; private set; }

	#endregion properties
	
	/*-- METHODS: Unity ------------------------------------------------------- */
	/* Called when the script instance is being loaded.. */
	protected override void Awake ()
	{
		base.Awake ();

		// Fails early when the camera anchor is unassigned, because Reset and the fly-cam switch
		// both rely on it.
		if (CamPositionT == null) throw new System.Exception ("CameraPositionT");

		// Seeds Unity's random generator from the clock's milliseconds, so seeds range only from 0
		// to 999.
		Random.seed = System.DateTime.Now.Millisecond;
		_carDamage = GetComponent<CarDamage> ();
		CControl = GetComponent<CarControl> ();
		ThisR = rigidbody;
		ThisRen = GetComponentInChildren<Renderer> ();

		// The player starts disabled and without gravity, with no repair bounce, until Reset and
		// enabling hand over control.
		enabled = false;

		ThisR.useGravity = false;

		_carDamage.bounceSpeed = 0;
	}

	/// <summary>
	/// Resets the player.
	/// </summary>
	public void Reset ()
	{
		// Velocities are cleared only when the body is not kinematic.
		if (!ThisR.isKinematic)
		{
			ThisR.velocity = Vector3.zero;
			ThisR.angularVelocity = Vector3.zero;
		}
		ThisR.useGravity = true;
		Transform emptySpaceT = VehicleSorter.I.GetEmptySpace ();
		// Drops the car 0.3 units below the free space's anchor. The offset reuses FLY_CAM_REGEN,
		// so changing the regen rate also moves the spawn.
		ThisT.position = emptySpaceT.position + SpaceDropAmount;
		ThisT.rotation = emptySpaceT.rotation;
		CamPositionT.localEulerAngles = Vector3.zero;
		// Fly-cam time is refilled, and setting InFlyCam also moves the camera back to the car.
		FlyCamTime = MAX_FLY_CAM_TIME;
		PHud.I.UpdateFlyCamSlider ();
		InFlyCam = false;
	}

	private Vector3 SpaceDropAmount
	{
		get
		{
			return new Vector3 (0, -FLY_CAM_REGEN, 0);
		}
	}

	/// <summary>
	/// Called when this object is enabled.
	/// </summary>
	private void OnEnable ()
	{
		CControl.readUserInput = true;
		ThisR.isKinematic = false;
	}

	/// <summary>
	/// Called when this object is disabled.
	/// </summary>
	private void OnDisable ()
	{
		// While disabled, the car is kinematic and held with the brake and neutral gear, so it
		// stays put.
		ThisR.isKinematic = true;
		CControl.readUserInput = false;
		CControl.motorInput = 0;
		CControl.brakeInput = 1;
		CControl.gearInput = 0;
	}

	/// <summary>
	/// Called when this collider/rigidbody has begun touching another rigidbody/collider.
	/// </summary>
	/// <param name="c">C.</param>
	private void OnCollisionEnter (Collision c)
	{
		#region Invulnerability Check
		if (PuInvulnerable.Invulnerable) return;
		#endregion

		// Converts the layer number to a bit to test against layer masks. Hits on vehicles (layer
		// 11) cost more than hits on map obstacles (layer 12). A collider on both layers would
		// count twice.
		var cLayer = 1 << c.collider.gameObject.layer;

		if ((cLayer & GameManager.LM_VEHICLES) > 0)
		{
			ScoreManager.I.CrashTimes++;
			GameManager.I.OnCollide (c.relativeVelocity.magnitude * 2);
		}
		
		if ((cLayer & GameManager.LM_MAP_OBSTACLE) > 0)
		{
			ScoreManager.I.CrashTimes++;
			GameManager.I.OnCollide (c.relativeVelocity.magnitude * 1.2f);
		}
	}
	
	/// <summary>
	/// Called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	private void Update ()
	{
		// Fly-cam time drains at 1 per second while in use and ends the fly-cam at zero. It
		// refills at 0.3 per second up to 5, so a full drain takes about 17 seconds to recover.
		if (_inFlyCam)
		{
			FlyCamTime -= Time.deltaTime;
			if (FlyCamTime <= 0)
			{
				FlyCamTime = 0;
				InFlyCam = false;
			}
		}

		if (FlyCamTime < MAX_FLY_CAM_TIME)
		{
			FlyCamTime += Time.deltaTime * FLY_CAM_REGEN;
			PHud.I.UpdateFlyCamSlider ();
		}

		// Shift toggles the view even when fly-cam time is zero; the drain then turns it back off
		// on the next frame.
		if (Input.GetKeyDown (KeyCode.LeftShift))
		{
			InFlyCam = !InFlyCam;
		}
	}
	
	public bool InFlyCam
	{
		get
		{
			return _inFlyCam;
		}
		set
		{
			_inFlyCam = value;

			if (_inFlyCam)
			{
				CameraManager.I.ThisT.parent = _camFlyPositionT;
				PHud.I.UpdateFlyCamSliderColor (Color.green);
				// The switch sound plays only during a round, so Reset stays silent.
				if (GameLoop.I.enabled)
				{
					GameManager.I.PlayBombSound (2);
				}
			}
			else
			{
				CameraManager.I.ThisT.parent = CamPositionT;
				PHud.I.UpdateFlyCamSliderColor (Color.cyan);
				if (GameLoop.I.enabled)
				{
					GameManager.I.PlayBombSound (1.8f);
				}
			}
			// The camera is re-zeroed after reparenting so it snaps to the new anchor.
			CameraManager.I.ZeroCam ();
		}
	}

	public Color CarColor
	{
		get
		{
			// The body colour is assumed to be material slot 1 of the first child renderer.
			return ThisRen.materials[1].color;
		}
		set
		{
			ThisRen.materials[1].color = value;
		}
	}

	public void Repair ()
	{
		StartCoroutine (CR_Repair (0.1f));
	}

	private IEnumerator CR_Repair (float bounceSpeed)
	{
		#region Repair High
		// Enables a repair bounce of 0.1 for 3 seconds, then turns it off.
		_carDamage.bounceSpeed = bounceSpeed;
		yield return new WaitForSeconds (3);

		_carDamage.bounceSpeed = 0;
		#endregion 
	}
}
#endregion
