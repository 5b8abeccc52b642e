// Stand-in for the GameAnalytics SDK: a design event is printed; nothing is sent.
using System;
using System.Globalization;
using UnityEngine;

public static class GA
{
	public static readonly GAApi API = new GAApi ();

	public class GAApi
	{
		public readonly GADesign Design = new GADesign ();
	}

	public class GADesign
	{
		public void NewEvent (string eventName)
		{
			Console.WriteLine ("Analytics: " + eventName);
		}

		public void NewEvent (string eventName, float value)
		{
			Console.WriteLine ("Analytics: " + eventName + " = " + value.ToString (CultureInfo.InvariantCulture));
		}

		public void NewEvent (string eventName, Vector3 position)
		{
			Console.WriteLine ("Analytics: " + eventName + " at " + position);
		}
	}
}
