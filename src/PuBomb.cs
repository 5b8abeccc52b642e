/*
 * Red bomb power-up. Its run walks the vehicle list 0.1 seconds apart, skipping inactive vehicles.
 * Each bombed car plays a bomb sound, gets a large upward impulse and, three seconds later, is
 * moved out to x = 10000.
 */
using System.Collections;
using UnityEngine;

public class PuBomb : PowerUp
{
	private const float BOMB_FORCE = 50000;
	private const float BOMB_WAIT = 0.1f;

	public PuBomb ()
		: base (Color.red, 0)
	{}

	protected override IEnumerator CR_Run ()
	{
		foreach (var vehicleT in VehicleSorter.I.VehiclesT)
		{
			if (!vehicleT.gameObject.activeSelf) continue;

			// Started on PowerUpManager so that each car's bombing runs on its own while the loop
			// moves on.
			PowerUpManager.I.StartCoroutine (CR_BombCar (vehicleT));

			yield return new WaitForSeconds (BOMB_WAIT);
		}
	}

	/// <summary>
	/// Bombs a car, indiviudally
	/// </summary>
	/// <returns>The bomb car.</returns>
	/// <param name="vehicleT">Vehicle t.</param>
	private IEnumerator CR_BombCar (Transform vehicleT)
	{
		GameManager.I.PlayBombSound (1);

		vehicleT.rigidbody.AddForce (Vector3.up * BOMB_FORCE, ForceMode.Impulse);

		yield return new WaitForSeconds (3);

		vehicleT.localPosition = new Vector3 (10000, 0, 0);
	}
}
