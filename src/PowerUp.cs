/*
 * Base for collectible power-ups. The constructor picks a texture and a particle system from
 * PowerUpManager by index and tints the particles. OnHit turns emission on, records the power-up
 * as running, and starts the subclass's CR_Run through BCManager with end and forced-end
 * callbacks. Ending turns emission off and calls Undo, unless another recorded power-up that
 * shares the particle system still has a running timer.
 */
using System.Collections;
using UnityEngine;
using BCComponent;

/// <summary>
/// Powerup Base Class
/// </summary>
public abstract class PowerUp
{
	/*-- CONSTANTS ------------------------------------------------------------ */
	private const float ROT_SPEED = 5;

	/*-- MEMBERS -------------------------------------------------------------- */
	protected BCAdvanced bcPowerupTimer;

	/*-- OBJECT REFERENCES ---------------------------------------------------- */
	private readonly ParticleSystem _particleSystem;
	
	protected PowerUp (Color color, int texId)
	{
		Color = color;
		// texId must be a valid index in both PowerUpManager arrays; the subclasses pass 0 to 3.
		Tex = PowerUpManager.I.Textures[texId];
		_particleSystem = PowerUpManager.I.ParticleSystems[texId];
		_particleSystem.startColor = Color;
	}

	/*-- PROPERTIES ----------------------------------------------------------- */
	#region PROPERTIES
	public float? Duration { get; set; }
	public Color Color { get; private set; }
	public Texture Tex { get; private set; }

	#endregion
	
	/*-- METHODS: Callbacks --------------------------------------------------- */
	private void OnForcedEnd ()
	{
		Debug.Log ("Force End");
		OnEnd ();
	}
	
	private void OnEnd ()
	{
		Debug.Log ("Powerup End: " + GetType ());
		// Power-ups of one type share the particle system and the effect, so the last one of
		// them running to end stops both.
		if (PowerUpManager.I.RunningPowerUps.Exists (p => p._particleSystem == _particleSystem && BCManager.BcIsRunning (p.bcPowerupTimer)))
			return;
		_particleSystem.enableEmission = false;
		Undo ();
	}

	protected abstract IEnumerator CR_Run ();

	protected virtual void Undo () { }

	public void ForceStopOnRoundEnd ()
	{
		if (BCManager.BcIsRunning (bcPowerupTimer))
		{
			bcPowerupTimer.Stop (true);
		}
	}

	public void OnHit ()
	{
		Debug.Log ("Hit PowerUp: " + GetType ());
		
		_particleSystem.enableEmission = true;
		PowerUpManager.I.PlayPowerupSound ();
		PowerUpManager.I.RunningPowerUps.Add (this);
		PHints.I.ShowHintPowerup ();

		// A timer still running on this handle is stopped before Begin starts a new run on it.
		if (BCManager.BcIsRunning (bcPowerupTimer))
		{
			bcPowerupTimer.Stop (false);
		}
		ScoreManager.I.PowerupTimes++;
		BCManager.Begin (ref bcPowerupTimer, CR_Run ()
				, PowerUpManager.I, OnEnd, OnForcedEnd, "PowerUp Timer: " + GetType ());
	}
}
