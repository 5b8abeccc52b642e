using UnityEngine;

/// <summary>
/// Very simple script that can be used to play a selected sound on click.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Play Sound")]
public class UIPlaySound : MonoBehaviour
{
	/// <summary>
	/// Audio clip to play.
	/// </summary>

	public AudioClip audioClip;

	/// <summary>
	/// What triggers the sound.
	/// </summary>

	public Trigger trigger = Trigger.OnClick;

	/// <summary>
	/// Each component reacts to exactly one of these events.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	/// <summary>
	/// Volume expected as a range of 0 to 1.
	/// </summary>

	public float volume;

	[Range(0f, 1f)]
	public float Xvolume = 1f;

	/// <summary>
	/// Range of 0 to 2. Default is 1.
	/// </summary>

	[Range(0f, 2f)]
	public float pitch = 1f;
	
	/// <summary>
	/// Only one branch can match, because trigger holds a single value. An element that needs
	/// sounds on several events needs several of these components.
	/// </summary>
	void OnHover (bool isOver)
	{
		// Unity's message calls also reach disabled components, so this check keeps a disabled one
		// silent.
		if (enabled)
		{
			if (isOver && (trigger == Trigger.OnMouseOver)) NGUITools.PlaySound(audioClip, Xvolume, pitch);
			if (!isOver && (trigger == Trigger.OnMouseOut)) NGUITools.PlaySound(audioClip, Xvolume, pitch);
		}
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (isPressed && (trigger == Trigger.OnPress)) NGUITools.PlaySound(audioClip, Xvolume, pitch);
			if (!isPressed && (trigger == Trigger.OnRelease)) NGUITools.PlaySound(audioClip, Xvolume, pitch);
		}
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			NGUITools.PlaySound(audioClip, Xvolume, pitch);
		}
	}
}
