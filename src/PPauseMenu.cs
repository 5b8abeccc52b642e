/*
 * Pause-menu actions: Resume re-enables the game loop, Restart shows the round-start screen,
 * restores normal time scale, stops power-ups and re-sorts the cars, and Quit shows the post-round
 * screen.
 */
using UnityEngine;

/*-- DEFINES ---------------------------------------------------------------- */
/*-- USINGS ----------------------------------------------------------------- */
using System.Collections.Generic;			// Ex: Dictionary, List
using System;								// Ex: Math, Random

/*-- CLASS ------------------------------------------------------------------ */
#region CLASS
public class PPauseMenu : GuiALRORIO<PPauseMenu>
{
	/*-- CONSTANTS ------------------------------------------------------------ */
	
	/*-- SCENE REFERENCES ----------------------------------------------------- */
	/*-- OBJECT REFERENCES ---------------------------------------------------- */
	/*-- MEMBERS -------------------------------------------------------------- */
	/*-- PROPERTIES ----------------------------------------------------------- */
	/*-- METHODS -------------------------------------------------------------- */
	#region Methods
	private void Resume ()
	{
		// Resume only re-enables the game loop and leaves Time.timeScale as it is.
		GameLoop.I.enabled = true;
	}

	private void Restart ()
	{
		GameManager.I.ShowRoundStartScreen ();
		// Restart is the only action here that sets Time.timeScale back to 1, which is normal
		// speed.
		Time.timeScale = 1;
		// Setting this to false makes PowerUpManager force-stop the timer of each power-up in its
		// running list, so none carries into the restarted round.
		PowerUpManager.I.RunPowerUps = false;
		VehicleSorter.I.SortCars ();
	}

	private void Quit ()
	{
		GameManager.I.ShowPostRoundScreen ();
	}
	#endregion

	/*-- METHODS: Event Handler ----------------------------------------------- */
	/*-- METHODS: Delegate ---------------------------------------------------- */
	/*-- COROUTINES ----------------------------------------------------------- */
}
#endregion
