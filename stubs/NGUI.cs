// Stand-in for NGUI, the UI plug-in: panels, widgets, labels, sliders, event delegates, tweens and
// its sound helper, as plain components; nothing is drawn. Tweens run on unscaled time.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	private float _alpha = 1;

	public float alpha
	{
		get { return _alpha; }
		set { _alpha = Mathf.Clamp01 (value); }
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	private float _value = 1;

	public int numberOfSteps;
	public Transform foreground;
	public List<EventDelegate> onChange = new List<EventDelegate> ();

	// Clamped to 0..1; a change runs onChange.
	public float value
	{
		get { return _value; }
		set
		{
			value = Mathf.Clamp01 (value);
			if (value == _value) return;
			_value = value;
			EventDelegate.Execute (onChange);
		}
	}
}

public class EventDelegate
{
	public delegate void Callback ();

	private readonly Callback _callback;

	public EventDelegate (Callback callback)
	{
		_callback = callback;
	}

	public static void Execute (List<EventDelegate> list)
	{
		foreach (var eventDelegate in list.ToArray ()) eventDelegate._callback ();
	}
}

public abstract class UITweener : MonoBehaviour
{
	private float _duration, _factor;

	// Reuses the object's tween of that type or adds one, and restarts it.
	public static T Begin<T> (GameObject go, float duration) where T : UITweener, new()
	{
		var tween = go.GetComponent<T> () ?? go.AddComponent<T> ();
		tween._duration = duration;
		tween._factor = 0;
		tween.enabled = true;
		return tween;
	}

	private void Update ()
	{
		_factor = _duration > 0 ? Mathf.Clamp01 (_factor + Time.unscaledDeltaTime / _duration) : 1;
		Sample (_factor);
		if (_factor >= 1) enabled = false;
	}

	protected abstract void Sample (float factor);
}

public class TweenAlpha : UITweener
{
	public float from, to;

	protected override void Sample (float factor)
	{
		GetComponent<UIPanel> ().alpha = from + (to - from) * factor;
	}
}

public class TweenColor : UITweener
{
	private Color _from, _to;

	public static TweenColor Begin (GameObject go, float duration, Color color)
	{
		var tween = Begin<TweenColor> (go, duration);
		tween._from = go.GetComponent<UIWidget> ().color;
		tween._to = color;
		return tween;
	}

	protected override void Sample (float factor)
	{
		GetComponent<UIWidget> ().color = Color.Lerp (_from, _to, factor);
	}
}

public static class NGUITools
{
	private static AudioSource _source;

	// Plays through one AudioSource at that volume; volume 0 is silence.
	public static void PlaySound (AudioClip clip, float volume, float pitch)
	{
		if (clip == null || volume <= 0) return;
		if (_source == null) _source = new GameObject ("NGUI Sound").AddComponent<AudioSource> ();
		_source.clip = clip;
		_source.volume = volume;
		_source.pitch = pitch;
		_source.Play ();
	}
}
