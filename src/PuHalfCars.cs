using System.Collections;
using UnityEngine;

public class PuHalfCars : PowerUp
{
	public PuHalfCars ()
		: base (new Color (1, 0, 1), 2) {}

	protected override IEnumerator CR_Run ()
	{
		VehicleSorter.I.CarsCutHalf ();
		// Undo runs at once and again on end, so the halving lasts less than a frame.
		Undo ();
		yield break;
	}

	protected override void Undo ()
	{
		VehicleSorter.I.CarsRestoreHalf ();
	}
}
