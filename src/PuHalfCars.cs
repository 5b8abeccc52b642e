using System.Collections;
using UnityEngine;

public class PuHalfCars : PowerUp
{
	public PuHalfCars ()
		: base (new Color (1, 0, 1), 2) {}

	protected override IEnumerator CR_Run ()
	{
		VehicleSorter.I.CarsCutHalf ();
		// The halving lasts 10 seconds; OnEnd, or a forced stop at round end, undoes it.
		yield return new WaitForSeconds (10);
	}

	protected override void Undo ()
	{
		VehicleSorter.I.CarsRestoreHalf ();
	}
}
