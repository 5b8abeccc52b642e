/*
 * Blue power-up: sets a static Invulnerable flag and zeroes Damages for its 10-second run; Undo
 * clears the flag.
 */
using System.Collections;
using UnityEngine;

public class PuInvulnerable : PowerUp
{
	public PuInvulnerable ()
		: base (Color.blue, 3)
	{
	}

	public static bool Invulnerable { get; private set; }

	protected override IEnumerator CR_Run ()
	{
		Invulnerable = true;
		ScoreManager.I.Damages = 0;
		yield return new WaitForSeconds (10);
	}

	protected override void Undo ()
	{
		Invulnerable = false;
	}
}
