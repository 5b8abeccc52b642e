/*
 * Fades a UIPanel's alpha with a TweenAlpha. Every fade or direct set first disables the tween
 * held in _ta, so only the latest request drives the alpha. The object survives scene loads,
 * fetches its UIPanel again after each load, and starts fully transparent. Static helpers fade
 * many panels in or out at once.
 */
using UnityEngine;

/// <summary>
/// Tweens a panel's alpha
/// </summary>
public class PanelTween : Alrorio
{
	private const float TRANSITION_SPEED = 0.3f;

	private UIPanel _panel;

	private TweenAlpha _ta;

	public bool IsVisible
	{
		// Any alpha above 0 counts as visible, even partway through a fade.
		get { return _panel.alpha > 0; }
	}

	private float Alpha
	{
		get { return _panel.alpha; }
		set { _panel.alpha = value; }
	}

	protected override void Awake ()
	{
		base.Awake ();

		DontDestroyOnLoad (this);

		_panel = GetComponent<UIPanel> ();

		SetAlpha (0);
	}

	private void OnLevelWasLoaded ()
	{
		_panel = GetComponent<UIPanel> ();
	}

	public void SetAlpha (float alpha)
	{
		StopIfRunning ();

		_panel.alpha = alpha;
	}
	public void FadePanelToAlpha (float targetAlpha, float time = TRANSITION_SPEED)
	{
		StopIfRunning ();

		_ta = UITweener.Begin<TweenAlpha> (gameObject, time);
		// Starting from the current alpha lets an interrupted fade carry on from where it stopped
		// instead of jumping.
		_ta.from = Alpha;
		_ta.to = targetAlpha;
	}

	public void FadePanelIn (float time = TRANSITION_SPEED)
	{
		StopIfRunning ();

		_ta = UITweener.Begin<TweenAlpha> (gameObject, time);
		_ta.from = Alpha;
		_ta.to = 1;
	}

	public void FadePanelOut (float time = TRANSITION_SPEED)
	{
		StopIfRunning ();

		_ta = UITweener.Begin<TweenAlpha> (gameObject, time);
		_ta.from = Alpha;
		_ta.to = 0;
	}

	public void FadePanelOutIn ()
	{
		SetAlpha (0);
		FadePanelIn (TRANSITION_SPEED);
	}

	private void StopIfRunning ()
	{
		if (_ta != null)
		{
			_ta.enabled = false;
		}
	}

	public static void FadeInAShitTonne (params PanelTween[] pts)
	{
		foreach (var pt in pts)
		{
			pt.FadePanelIn (TRANSITION_SPEED);
		}
	}

	public static void FadeOutAShitTonne (params PanelTween[] pts)
	{
		foreach (var pt in pts)
		{
			pt.FadePanelOut (TRANSITION_SPEED);
		}
	}
}
