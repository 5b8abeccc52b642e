/*
 * Tutorial panel. On Awake it builds the instruction text, with key words highlighted in green and
 * the label's own color restored after each one. Its GotIt action moves on to the car
 * customization screen.
 */
using System.Collections.Generic;			// Ex: Dictionary, List
using UnityEngine;

/*-- CLASS ------------------------------------------------------------------ */
#region CLASS
public class PTutorial : GuiALRORIO<PTutorial>
{

// Fields - Inspector

	[SerializeField] private UILabel _tutorial;

// Methods: Event Handler

	protected override void Awake ()
	{
		// Keeps the base class's Awake setup, which this override would otherwise replace.
		base.Awake ();

		// colHex takes the label's color as set on the object, so the text returns to that color
		// rather than to a fixed one.
		var colHex = _tutorial.color.Hex ();
		var green = Color.green.Hex ();

		// Each instruction ends with two line breaks, which leaves a blank line between
		// instructions.
		_tutorial.text =
			"Park in the " + green + "GREEN RECTANGLE" + colHex + " as many times as you can before the timer reaches " + green + "ZERO" + colHex + "!\n\n" +
			"Every time you park, the " + green + "TARGET LOCATION" + colHex + " will " + green + "MOVE" + colHex + " and all the cars will be " + green + "SHUFFLED" + colHex + "!\n\n" +
			"If you " + green + "HIT" + colHex + " anything, you will drain " + green + "POINTS" + colHex + "!\n\n" +
			"Drive into the " + green + "FLOATING POWERUPS" + colHex + " to get temporary " + green + "BONUSES" + colHex + "!\n\n" +
			"The " + green + "MOUSE" + colHex + " controls " + green + "STEERING" + colHex + "!\n\n" +
			"The " + green + "W" + colHex + " and " + green + "S" + colHex + " keys controls " + green + "ACCELERATION" + colHex + " and " + green + "BRAKING" + colHex + "!\n\n" +
			"Holding the " + green + "LEFT MOUSE" + colHex + " button while moving your " + green + "MOUSE" + colHex + " will allow you to " + green + "LOOK AROUND" + colHex + "!\n\n" +
			"Press " + green + "LEFT SHIFT" + colHex + " to enter a " + green + "TOP-DOWN" + colHex + " camera view! This should help you to " + green + "PARK" + colHex + "!\n\n";
	}

	private void GotIt ()
	{
		GameManager.I.ShowCarCustomizationScreen ();
	}
}
#endregion
