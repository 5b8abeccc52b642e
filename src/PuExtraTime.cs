/*
 * Yellow power-up that adds time in 20 equal steps 0.2 seconds apart. By default the total is
 * 20000, so each step adds 1000, followed by a money sound.
 */
using System.Collections;
using UnityEngine;

public class PuExtraTime : PowerUp
{
	public PuExtraTime ()
		: this (20000) {}

	public PuExtraTime (float timeBonus = 20000, float timeBonusTimes = 20)
		: base (Color.yellow, 1)
	{
		TimeBonus = timeBonus;
		TimeBonusTimes = timeBonusTimes;
	}

	public float TimeBonus { get; private set; }
	public float TimeBonusTimes { get; private set; }

	protected override IEnumerator CR_Run ()
	{
		var perTime = TimeBonus / TimeBonusTimes;

		for (var i = 0; i < TimeBonusTimes; i++)
		{
			GameManager.I.IncreaseTime (perTime);
			yield return new WaitForSeconds (0.2f);
			GameManager.I.PlayMoneySound ();
		}
	}
}
