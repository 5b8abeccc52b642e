using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// One element, picked at random.
	/// </summary>
	public static T Rand<T> (this IEnumerable<T> items)
	{
		var list = items.ToList ();
		return list[Random.Range (0, list.Count)];
	}

	/// <summary>
	/// The NGUI colour code of the colour, e.g. "[ff0000]" for red; text after it shows in it.
	/// </summary>
	public static string Hex (this Color color)
	{
		return "[" + HexByte (color.r) + HexByte (color.g) + HexByte (color.b) + "]";
	}

	private static string HexByte (float channel)
	{
		return Mathf.RoundToInt (Mathf.Clamp01 (channel) * 255).ToString ("x2");
	}
}
