/*
 * Holds the power-up textures, particle systems and pickup sound, plus the list of power-ups that
 * have been hit. Awake turns all particle emission off. Setting RunPowerUps to false force-stops
 * each listed power-up's timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpManager : AlrorioSingleton<PowerUpManager>
{
	[SerializeField]
	public Texture[] Textures;
	[SerializeField]
	public ParticleSystem[] ParticleSystems;
	[SerializeField]
	private AudioSource _hitPowerupSound;

	private bool _runPowerUps;

	public List<PowerUp> RunningPowerUps = new List<PowerUp> ();

	protected override void Awake ()
	{
		base.Awake ();

		foreach (var ps in ParticleSystems)
		{
			ps.enableEmission = false;
		}
	}

	public void PlayPowerupSound ()
	{
		_hitPowerupSound.Play ();
	}

	public bool RunPowerUps
	{
		get
		{
			return _runPowerUps;
		}
		set
		{
			_runPowerUps = value;
			if (!_runPowerUps)
			{
				foreach (var powerUp in RunningPowerUps)
				{
					powerUp.ForceStopOnRoundEnd ();
				}
			}
		}
	}
}
