/*
 * Settings panel that wires a volume slider to AudioListener.volume and a quality slider to
 * QualitySettings, saves both slider values in PlayerPrefs, and switches between fullscreen and a
 * 960x600 window. Start binds the change handlers, loads the saved values (default 1), then runs
 * both handlers once. This makes the labels, colors and engine settings match the stored values at
 * launch.
 */
using UnityEngine;

/*-- CLASS ------------------------------------------------------------------ */
#region CLASS
public class PSettings : GuiALRORIO<PSettings>
{
	/*-- CONSTANTS ------------------------------------------------------------ */

	/*-- SCENE REFERENCES ----------------------------------------------------- */
	/*-- OBJECT REFERENCES ---------------------------------------------------- */

	[SerializeField] private UILabel _qualityLabel;
	[SerializeField] private UISlider _qualitySlider;
	[SerializeField] private UILabel _qualitySliderLabel;
	[SerializeField] private UILabel _volumeLabel;
	[SerializeField] private UISlider _volumeSlider;
	[SerializeField] private UILabel _volumeSliderLabel;

	/*-- MEMBERS -------------------------------------------------------------- */
	/*-- PROPERTIES ----------------------------------------------------------- */
	#region Property
	#endregion

	/*-- METHODS -------------------------------------------------------------- */
	#region Methods

	/// <summary>
	/// Binds events to sliders.
	/// </summary>
	private void Start ()
	{
		_volumeSlider.onChange.Add (new EventDelegate (OnVolumeSliderChange));
		_qualitySlider.onChange.Add (new EventDelegate (OnQualitySliderChange));

		_volumeSlider.value = PlayerPrefs.GetFloat ("Volume", 1);
		_qualitySlider.value = PlayerPrefs.GetFloat ("Quality", 1);

		// These explicit calls apply the loaded values even if setting the sliders raised no
		// change event.
		OnVolumeSliderChange ();
		OnQualitySliderChange ();
	}

	/// <summary>
	/// Toggles the screen between fullscreen and window modes
	/// </summary>
	private void ToggleFullscreen ()
	{
		if (Screen.fullScreen)
		{
			// Leaving fullscreen drops to a fixed 960x600 window, while entering it uses the
			// display's current resolution and refresh rate.
			Screen.SetResolution (960, 600, false);
		}
		else
		{
			var resolution = Screen.currentResolution;
			Screen.SetResolution (resolution.width, resolution.height, true, resolution.refreshRate);
		}
	}


	#endregion

	/*-- METHODS: Event Handler ----------------------------------------------- */

	private void OnVolumeSliderChange ()
	{
		// A volume of 0 shows "Off" and tints the label red; any other value shows a 0–100
		// percentage, for example 0.456 shows 46.
		_volumeSliderLabel.text = _volumeSlider.value > 0 ? Mathf.RoundToInt (_volumeSlider.value * 100).ToString () : "Off";
		AudioListener.volume = _volumeSlider.value;
		TweenColor.Begin (_volumeLabel.gameObject, 1, _volumeSlider.value > 0 ? Color.white : Color.red);
		PlayerPrefs.SetFloat ("Volume", _volumeSlider.value);
	}

	private void OnQualitySliderChange ()
	{
		// Maps the 0–1 slider onto quality level indices. With 6 steps, a value of 0.6 gives
		// round(0.6 × 5) = 3, so level 3 is set and "4" is shown, because the label counts from 1.
		var value = Mathf.RoundToInt ((_qualitySlider.value) * (_qualitySlider.numberOfSteps - 1));
		_qualitySliderLabel.text = (value + 1).ToString ();
		QualitySettings.SetQualityLevel (value);
		// The label color blends from red at the lowest setting to green at the highest.
		TweenColor.Begin (_qualityLabel.gameObject, 1, Color.Lerp (Color.red, Color.green, _qualitySlider.value));
		PlayerPrefs.SetFloat ("Quality", _qualitySlider.value);
	}

	/*-- METHODS: Delegate ---------------------------------------------------- */
	/*-- COROUTINES ----------------------------------------------------------- */
}
#endregion
