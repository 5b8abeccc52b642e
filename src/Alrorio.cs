using UnityEngine;

/// <summary>
/// Base of the game's scripts: caches its Transform on Awake.
/// </summary>
public class Alrorio : MonoBehaviour
{
	public Transform ThisT { get; private set; }

	protected virtual void Awake ()
	{
		ThisT = transform;
	}
}
