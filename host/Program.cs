using System;

/// <summary>
/// The start: a console stand-in for the Unity player. It loads the scene, then runs frames from
/// the commands read on standard input until the input ends.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Scene.Load ();
		Console.WriteLine ("Loaded. Commands: wait S, key NAME, mouse X, hold, release, send OBJECT MESSAGE [VALUE], slider OBJECT VALUE, place X Z [HEADING], park, hit LAYER SPEED, pickup, show.");
		string line;
		while ((line = Console.ReadLine ()) != null)
		{
			try
			{
				Commands.Run (line);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				Console.WriteLine ("Cannot read the command \"" + line + "\": " + e.Message);
			}
		}
	}
}
