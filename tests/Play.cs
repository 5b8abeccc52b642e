using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean world: fresh preferences, the host's scene, a fixed random seed,
/// and the game's log captured.
/// </summary>
public abstract class Play : IDisposable
{
	private readonly TextWriter _console = Console.Out;
	private readonly StringWriter _log = new StringWriter ();

	protected Play ()
	{
		PlayerPrefs.FilePath = Path.Combine (Path.GetTempPath (), "parking-test-prefs.txt");
		PlayerPrefs.DeleteAll ();
		Console.SetOut (_log);
		Scene.Load ();
		UnityEngine.Random.seed = 1;
	}

	public void Dispose ()
	{
		Console.SetOut (_console);
	}

	protected static void Do (params string[] commands)
	{
		foreach (var command in commands) Commands.Run (command);
	}

	protected static void ToCustomization (int seed = 1)
	{
		Do ("wait 1", "send PMenu Play", "wait 0.5");
		UnityEngine.Random.seed = seed;
		Do ("send PTutorial GotIt", "wait 0.5");
	}

	protected static void ToRound (int seed = 1)
	{
		ToCustomization (seed);
		Do ("send PCarCustomization Continue", "wait 3.1");
	}

	protected static string Text (string label)
	{
		return GameObject.Find (label).GetComponent<UILabel> ().text;
	}

	protected static float Alpha<T> () where T : GuiALRORIO<T>
	{
		return GuiALRORIO<T>.PT.GetComponent<UIPanel> ().alpha;
	}

	/// <summary>
	/// Whether the text is one of PHints' hints of that list, with a name in place of #N#.
	/// </summary>
	protected static bool IsHint (string list, string text)
	{
		var hints = (string[]) typeof (PHints).GetField (list, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (PHints.I);
		return hints.Any (h => Regex.IsMatch (text, "^" + Regex.Escape (h).Replace (@"\#N\#", @"\w+") + "$"));
	}

	/// <summary>
	/// A fresh data folder holding the bundle "Cars", whose main asset is CarsPrefab.
	/// </summary>
	protected static void WriteCarsBundle ()
	{
		Application.dataPath = Directory.CreateTempSubdirectory ().FullName;
		var product = typeof (InstantiateAssetBundle).GetField ("PRODUCT_NAME", BindingFlags.NonPublic | BindingFlags.Static).GetValue (null);
		File.WriteAllText (Path.Combine (Application.dataPath, product + "Cars.unity3d"), "CarsPrefab\n");
	}

	/// <summary>
	/// The main asset that InstantiateAssetBundle hands on within a second, or null.
	/// </summary>
	protected static GameObject LoadBundle (string assetName)
	{
		GameObject loaded = null;
		new InstantiateAssetBundle (assetName, asset => loaded = asset, null);
		Do ("wait 1");
		return loaded;
	}

	/// <summary>
	/// What the game has printed since the last call.
	/// </summary>
	protected string Log ()
	{
		var text = _log.ToString ();
		_log.GetStringBuilder ().Clear ();
		return text;
	}

	protected static int Count (string text, string pattern)
	{
		return Regex.Matches (text, pattern).Count;
	}
}
