/*
 * Loading splash. Each frame it reads how much of the "AssetsScene" level has streamed and moves
 * the progress bar. From 61% on it also shows a percentage label. At 100% it hides the bar, loads
 * that scene additively and disables itself. Start subscribes to GameManager.AllAssetsLoaded to
 * load cars from the "_Assets" object and show the menu.
 */
using UnityEngine;
using System;					// Ex: Math, Random

/*-- CLASS ------------------------------------------------------------------ */
#region CLASS
public class PSplash : GuiALRORIO<PSplash>
{
// CONSTANTS
	private const string SCENE_NAME = "AssetsScene";

// Fields (editor)

	public UILabel label;
	public UISlider progressBar;

// Fields (misc)

	private float _percentage = 0f;
	private float _perc;
	
	private static Action cb;
	
// Methods: Unity

	public void Start ()
	{
		label.text = "Loading";
		GameManager.I.AllAssetsLoaded += () =>
		{
			VehicleSorter.I.LoadCars (GameObject.Find ("_Assets"));
			GameManager.I.ShowMenuScreen ();
		};
	}

	public void Update ()
	{
		DownloadGame ();
		
		// Below 61% the label keeps its "Loading" text.
		if (_percentage >= 61)
		{
			label.text = _perc + "%";
		}
	}

	private void DownloadGame ()
	{
		_percentage = Application.GetStreamProgressForLevel (SCENE_NAME) * 100f;
		_perc = Mathf.RoundToInt (_percentage);
		progressBar.value = Application.GetStreamProgressForLevel (SCENE_NAME);

		if (_percentage >= 100)
		{
			progressBar.gameObject.SetActive (false);
			Application.LoadLevelAdditive (SCENE_NAME);
			enabled = false;
		}
	}

// Methods


// Methods: Coroutines
}
#endregion
