using UnityEngine;
using System;					// Ex: Math, Random

/*-- CLASS ------------------------------------------------------------------ */
#region CLASS
public class ScoreManager : AlrorioSingleton<ScoreManager>
{
	float _score;
	float _damages;

	public ScoreHandle OnScoreChange;
	public ScoreHandle OnDamagesChange;

	public delegate void ScoreHandle (float before, float added);

	public float DamagesTotal;
	public int PowerupTimes;
	public int CrashTimes;
	public int ParkTimes;
	
	public float Score
	{
		get { return _score; }
		// Listeners receive the old value and the difference, never the new value.
		set
		{
			var before = _score;
			var added = value - _score;

			_score = value;
			if (OnScoreChange != null) OnScoreChange (before, added);
		}
	}

	public float Damages
	{
		get { return _damages; }
		set
		{
			var before = _damages;
			var added = value - _damages;

			// Only damage done adds to DamagesTotal; resetting Damages takes nothing off it.
			if (added > 0) DamagesTotal += added;

			_damages = value;
			if (OnDamagesChange != null) OnDamagesChange (before, added);
		}
	}

	public void Reset ()
	{
		// Reset through the properties, so the HUD hears of it.
		Score = 0;
		Damages = 0;

		CrashTimes = 0;
		ParkTimes = 0;
		PowerupTimes = 0;
		DamagesTotal = 0;
	}
}
#endregion
