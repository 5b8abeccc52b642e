using System;
using System.Collections;
using UnityEngine;
using BCComponent;

/// <summary>
/// A coroutine started through BCManager that can be asked whether it runs, and stopped.
/// </summary>
public class BC
{
	public bool IsRunning { get; private set; }

	/// <summary>
	/// Ends it without a callback; also from inside its own routine.
	/// </summary>
	public void Stop ()
	{
		IsRunning = false;
	}

	// The routine is stepped only while this runs, so a stop takes effect at its next yield.
	internal IEnumerator Run (IEnumerator routine)
	{
		IsRunning = true;
		while (IsRunning && routine.MoveNext ())
			yield return routine.Current;
		if (!IsRunning) yield break;
		IsRunning = false;
		OnFinished ();
	}

	protected virtual void OnFinished () { }
}

/// <summary>
/// A BC with callbacks: onEnd when the routine finishes by itself, onForcedEnd on Stop(true).
/// </summary>
public class BCAdvanced : BC
{
	private readonly Action _onEnd;
	private readonly Action _onForcedEnd;

	public BCAdvanced (MonoBehaviour bcmb, Action onEnd, Action onForcedEnd)
	{
		Bcmb = bcmb;
		_onEnd = onEnd;
		_onForcedEnd = onForcedEnd;
	}

	/// <summary>
	/// The MonoBehaviour it runs on.
	/// </summary>
	public MonoBehaviour Bcmb { get; private set; }

	public void Stop (bool forced)
	{
		Stop ();
		if (forced && _onForcedEnd != null) _onForcedEnd ();
	}

	protected override void OnFinished ()
	{
		if (_onEnd != null) _onEnd ();
	}
}

public static class BCManager
{
	private static BCRunner _runner;

	/// <summary>
	/// Puts a new BC into bc, then starts the routine on mb (or on the manager's own runner),
	/// which runs it at once up to its first yield.
	/// </summary>
	public static void Begin (ref BC bc, IEnumerator routine, MonoBehaviour mb, string name)
	{
		bc = new BC ();
		Runner (mb).StartCoroutine (bc.Run (routine));
	}

	public static void Begin (ref BCAdvanced bc, IEnumerator routine, MonoBehaviour mb, Action onEnd, Action onForcedEnd, string name)
	{
		bc = new BCAdvanced (Runner (mb), onEnd, onForcedEnd);
		bc.Bcmb.StartCoroutine (bc.Run (routine));
	}

	public static bool BcIsRunning (BC bc)
	{
		return bc != null && bc.IsRunning;
	}

	private static MonoBehaviour Runner (MonoBehaviour mb)
	{
		if (mb != null) return mb;
		if (_runner == null)
		{
			var runnerObject = new GameObject ("BCManager");
			UnityEngine.Object.DontDestroyOnLoad (runnerObject);
			_runner = runnerObject.AddComponent<BCRunner> ();
		}
		return _runner;
	}
}

namespace BCComponent
{
	/// <summary>
	/// Runs the coroutines begun without a MonoBehaviour of their own.
	/// </summary>
	public class BCRunner : MonoBehaviour
	{
	}
}
