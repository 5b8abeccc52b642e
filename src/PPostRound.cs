/*
 * Fills the post-round screen. UpdateStats starts a coroutine that counts the final score up on a
 * label, writes a colored summary of damages, crashes, parks and power-ups from ScoreManager, and
 * sends the round's numbers as GameAnalytics design events. GoToMenu fades the panel out and shows
 * the tutorial screen.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using BCComponent;

public class PPostRound : GuiALRORIO<PPostRound>
{
// Fields (Inspector)

    [SerializeField] private UILabel _postGameLabel;
	[SerializeField] private UILabel _totalDamagesLabel;
	/// <summary>
	/// Handle for the score count-up coroutine; BCManager.Begin receives it by ref.
	/// </summary>
	private BC _bcShowFinalScore;

	/// <summary>
	/// Updates Post Screen
	/// </summary>
	public void UpdateStats ()
	{
		BCManager.Begin (ref _bcShowFinalScore, CR_ShowFinalScore () , this, "Show Final Score");

		// Base color of the label
		string colorHex = _totalDamagesLabel.color.Hex ();
		// These hex strings are spliced into the text so each number switches to red or green, and
		// the text then returns to the label's own color.
		string redHex = Color.red.Hex ();
		string greenHex = Color.green.Hex ();

		// TOTALLED $(DamagesTotal, RED)in damages, CRASHED (CrashTimes, RED) times, PARKED(ParkTimes, GREEN) times, GOT POWERUP (PowerupTimes, GREEN) times!
		_totalDamagesLabel.text = "You totalled " + redHex + "$" + ScoreManager.I.DamagesTotal.ToString ("0.") + colorHex + " in damages, crashing a total of " + redHex + ScoreManager.I.CrashTimes + colorHex + " times! You managed to park " + greenHex + ScoreManager.I.ParkTimes + colorHex + " times, picking up " + greenHex + ScoreManager.I.PowerupTimes + colorHex + " powerups!";

		#region Analytics

			GA.API.Design.NewEvent ("Rounds Completed", 1);
			GA.API.Design.NewEvent ("Parked Times", ScoreManager.I.ParkTimes);
			GA.API.Design.NewEvent ("Score", ScoreManager.I.Score);
			GA.API.Design.NewEvent ("Crash Times", ScoreManager.I.CrashTimes);
			GA.API.Design.NewEvent ("Powerups Picked Up", ScoreManager.I.PowerupTimes);
		#endregion
	}

    private IEnumerator CR_ShowFinalScore ()
    {
        // The full score starts as the remainder; current is what the label shows.
        var amount = ScoreManager.I.Score;
        var current = 0f;

        while (amount > 0.005f)
        {
            yield return new WaitForEndOfFrame ();
            // Each frame moves 2% of the remainder into current, so the shown value closes in
            // geometrically: for a score of 100, frame one shows 2.00 and frame two shows 3.96.
            var add = amount * 0.02f;
            current += add;
            amount -= add;

            var postGameLabelNewText = current.ToString ("0.00");

            // The money sound plays only when the two-decimal text actually changes, so frames
            // whose step rounds away stay silent.
            if (postGameLabelNewText != _postGameLabel.text)
            {
                _postGameLabel.text = postGameLabelNewText;
                GameManager.I.PlayMoneySound ();
            }
        }

        // The loop stops with up to 0.005 left, and a score of zero or less never enters it, so
        // the exact score is written here.
        _postGameLabel.text = ScoreManager.I.Score.ToString ("0.00");
    }

	/// <summary>
	/// Fades this panel out and shows the tutorial screen.
	/// </summary>
	private void GoToMenu ()
	{
		PT.FadePanelOut (0.3f);
		GameManager.I.ShowTutorialScreen ();
	}

// Methods: Event Handler

// Methods: Coroutines
}
