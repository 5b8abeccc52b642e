using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Places the parked cars and chooses the target space. The parking spaces are the children of
/// this object.
/// </summary>
public class VehicleSorter : AlrorioSingleton<VehicleSorter>
{
	private readonly List<Transform> _carSpaces = new List<Transform> ();
	private readonly List<Transform> _hiddenCars = new List<Transform> ();

	public Transform[] VehiclesT { get; private set; }

	/// <summary>
	/// The target space; null until the first sort.
	/// </summary>
	public Transform ParkingPositionT { get; private set; }

	private List<Transform> Spaces
	{
		get { return ThisT.Cast<Transform> ().ToList (); }
	}

	/// <summary>
	/// The cars are the children of the loaded assets object.
	/// </summary>
	public void LoadCars (GameObject assets)
	{
		VehiclesT = assets.transform.Cast<Transform> ().ToArray ();
	}

	/// <summary>
	/// Moves the target to another random space and the cars onto random other spaces. The space
	/// nearest the player's car gets neither, so a park is never counted twice.
	/// </summary>
	public void SortCars ()
	{
		var playerPosition = Player.I.ThisT.position;
		var free = Spaces.OrderBy (s => Vector3.Distance (s.position, playerPosition)).Skip (1).ToList ();

		ParkingPositionT = TakeRandom (free.Where (s => s != ParkingPositionT).ToList (), free);
		TargetSpot.I.ThisT.position = ParkingPositionT.position;
		TargetSpot.I.ThisT.rotation = ParkingPositionT.rotation;

		_carSpaces.Clear ();
		foreach (var carT in VehiclesT)
		{
			var space = TakeRandom (free, free);
			_carSpaces.Add (space);
			carT.position = space.position;
			carT.rotation = space.rotation;
			carT.rigidbody.velocity = Vector3.zero;
			carT.rigidbody.angularVelocity = Vector3.zero;
		}

		PowerUpCollider.I.ResetPowerup ();
	}

	/// <summary>
	/// Picks one of the choices at random and takes it out of the free spaces.
	/// </summary>
	private static Transform TakeRandom (List<Transform> choices, List<Transform> free)
	{
		var space = choices.Rand ();
		free.Remove (space);
		return space;
	}

	/// <summary>
	/// A random space with no car that is not the target.
	/// </summary>
	public Transform GetEmptySpace ()
	{
		return Spaces.Where (s => s != ParkingPositionT && !_carSpaces.Contains (s)).Rand ();
	}

	/// <summary>
	/// Hides every second active car.
	/// </summary>
	public void CarsCutHalf ()
	{
		var hidden = VehiclesT.Where (v => v.gameObject.activeSelf).Where ((v, i) => i % 2 == 1).ToList ();
		foreach (var carT in hidden) carT.gameObject.SetActive (false);
		_hiddenCars.AddRange (hidden);
	}

	/// <summary>
	/// Shows the cars that CarsCutHalf hid.
	/// </summary>
	public void CarsRestoreHalf ()
	{
		foreach (var carT in _hiddenCars) carT.gameObject.SetActive (true);
		_hiddenCars.Clear ();
	}
}
