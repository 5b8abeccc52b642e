/*
 * Each frame while enabled, it checks whether the player car is parked: within 0.6 units of the
 * parking spot, aligned within 5 degrees, and moving slower than 1 unit per second. When all three
 * hold it calls GameManager.OnPark. It starts disabled.
 */
using UnityEngine;

public class ParkingChecker : AlrorioSingleton<ParkingChecker>
{
	[SerializeField]
	private float _angle;
	private float _angleThreshold;
	private float _distThreshold;
	[SerializeField]
	private float _distance;

	protected override void Awake ()
	{
		base.Awake ();

		enabled = false;

		_distThreshold = 0.6f;
		_angleThreshold = 5;
	}

	private void Update ()
	{
		CheckParking ();
	}

	public void CheckParking ()
	{
		if (VehicleSorter.I.ParkingPositionT == null) return;

		_angle = Vector3.Angle (VehicleSorter.I.ParkingPositionT.forward, Player.I.ThisT.forward);
		_distance = Vector3.Distance (Player.I.ThisT.position, VehicleSorter.I.ParkingPositionT.position);

		if (_distance < _distThreshold)
		{
			// The second test accepts reverse parking: an angle of 177 passes, while 90 fails both
			// tests.
			if (_angle < _angleThreshold || Mathf.Abs (_angle - 180) < _angleThreshold)
			{
				if (Player.I.ThisR.velocity.magnitude < 1)
					GameManager.I.OnPark ();
			}
		}
	}
}
