/*
 * Heads-up display that writes damage, remaining park value, score and round time into labels and
 * drives the fly-cam slider. Damage and score refresh through ScoreManager events, and the timer
 * refreshes every frame.
 */
using UnityEngine;

public class PHud : GuiALRORIO<PHud>
{
	#region SERIALIZE
	[SerializeField]
	UILabel _damagesLabel;
	[SerializeField]
	UILabel _scoreLabel;
	[SerializeField]
	UILabel _thisParkLabel;
	[SerializeField]
	UILabel _timerLabel;
	[SerializeField]
	UISlider _flyCamTimeSlider;
	#endregion

	void Start()
	{
		// Registers on ScoreManager events 
		ScoreManager.I.OnDamagesChange += UpdateDamagesLabel;
		ScoreManager.I.OnScoreChange += UpdateScoreLabel;
		GameManager.I.OnTimeIncrease += UpdateTimeLabel;
		// Fills the labels before any change event arrives; both handlers ignore their arguments
		// and read ScoreManager directly.
		UpdateDamagesLabel(0, 0);
		UpdateScoreLabel(0, 0);
	}

	/// <summary>
	/// Update fly slider
	/// </summary>
	public void UpdateFlyCamSlider()
	{
		// Fraction of the maximum, e.g. half the maximum fly time gives 0.5.
		_flyCamTimeSlider.value = Player.I.FlyCamTime / Player.MAX_FLY_CAM_TIME;
	}

	void Update()
	{
		// Divides by 1000 and shows one decimal, e.g. 12345 displays 12.3.
		_timerLabel.text = (GameManager.I.RoundTime * 0.001f).ToString("0.0");
	}

	void UpdateDamagesLabel(float before, float added)
	{
		_damagesLabel.text = "$" + ScoreManager.I.Damages.ToString("0.00");
		// Remaining value out of 1000, floored at zero: damages 250 show 750.00, damages 1200 show
		// 0.00.
		_thisParkLabel.text = (1000f - ScoreManager.I.Damages > 0 ? 1000f - ScoreManager.I.Damages : 0).ToString("0.00");
	}

	void UpdateScoreLabel(float before, float added)
	{
		_scoreLabel.text = ScoreManager.I.Score.ToString("0.00");
	}

	void UpdateTimeLabel(float before, float added)
	{
	}

	/// <summary>
	/// Change slider fill color
	/// </summary>
	public void UpdateFlyCamSliderColor(Color color)
	{
		_flyCamTimeSlider.foreground.GetComponent<UIWidget>().color = color;
	}
}
