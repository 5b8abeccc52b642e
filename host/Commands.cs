/*
 * Turns one text command into simulated input, a direct change to the game's objects or a printed
 * description, then advances the game through Engine.Frame. Run splits the line into words and
 * switches on the first. Show and unknown words return without a frame, wait returns after its own
 * frames, and every other case breaks to one final frame, into which hit and pickup pass their
 * message as the physics step. OnScreen resolves names for send and slider, and Show with the
 * recursive Describe prints the visible panels and the car park.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's commands, one a line, at 60 frames per second of game time: each but show is
/// followed by at least one frame.
/// </summary>
public static class Commands
{
	private const float FRAME = 1f / 60;

	public static void Run (string line)
	{
		// Runs of spaces or tabs split as one, so a blank line gives no words and is skipped
		// without a frame.
		var words = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Action physics = null;
		switch (words[0])
		{
			case "wait":
				// Seconds are rounded to whole 1/60 s frames, at least one: wait 0.5 runs 30
				// frames, and wait 0.001 rounds to 0 yet still runs 1.
				for (int i = Math.Max (1, (int) Math.Round (Number (words[1]) / FRAME)); i > 0; i--) Engine.Frame (FRAME);
				return;
			case "show":
				Console.Write (Show ());
				return;
			case "key":
				Input.PressKey ((KeyCode) Enum.Parse (typeof (KeyCode), words[1]));
				break;
			case "mouse":
				Input.mousePosition = new Vector3 (Number (words[1]), Screen.height / 2, 0);
				break;
			case "hold":
			case "release":
				Input.SetLeftButton (words[0] == "hold");
				break;
			case "send":
				var receiver = OnScreen (words[1]);
				// The optional fourth word is passed as a string, and SendMessage converts it to
				// the parameter type of the receiving method.
				if (receiver != null) receiver.SendMessage (words[2], words.Length > 3 ? words[3] : null);
				break;
			case "slider":
				var slider = OnScreen (words[1]);
				if (slider != null) slider.GetComponent<UISlider> ().value = Number (words[2]);
				break;
			case "place":
				Place (new Vector3 (Number (words[1]), 0, Number (words[2])), Quaternion.Euler (0, words.Length > 3 ? Number (words[3]) : 0, 0));
				break;
			case "park":
				// Only SortCars sets ParkingPositionT, so park is refused before the first sort.
				if (VehicleSorter.I.ParkingPositionT == null) Console.WriteLine ("There is no target space yet.");
				else Place (VehicleSorter.I.ParkingPositionT.position, VehicleSorter.I.ParkingPositionT.rotation);
				break;
			case "hit":
				var obstacle = new GameObject ("Obstacle") { layer = (int) Number (words[1]) };
				var collision = new Collision (obstacle.AddComponent<Collider> (), new Vector3 (0, 0, Number (words[2])));
				// The collision is delivered in the frame's physics slot, before Update, and the
				// obstacle is destroyed right after, so it lives only for that one message.
				physics = () =>
				{
					Player.I.gameObject.SendMessage ("OnCollisionEnter", collision);
					Object.Destroy (obstacle);
				};
				break;
			case "pickup":
				if (PowerUpCollider.I.collider.enabled) physics = () => PowerUpCollider.I.gameObject.SendMessage ("OnTriggerEnter", Player.I.collider);
				else Console.WriteLine ("The pickup is not there.");
				break;
			default:
				Console.WriteLine ("Unknown command: " + words[0]);
				return;
		}
		Engine.Frame (FRAME, physics);
	}

	private static float Number (string text)
	{
		// Invariant culture keeps the dot as the decimal separator on any locale; bad text throws
		// FormatException, which Main reports.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The object of that name, or else the one holding the script of that name, unless it is
	/// inside a panel at alpha 0, and so not on screen.
	/// </summary>
	private static GameObject OnScreen (string name)
	{
		// An active object with that name wins; only when there is none are active scripts
		// searched by class name, and the first match's object is taken.
		var target = GameObject.Find (name) ?? Object.FindObjectsOfType (typeof (MonoBehaviour))
			.Where (s => s.GetType ().Name == name).Select (s => ((Component) s).gameObject).FirstOrDefault ();
		// Every ancestor is checked, so a panel at alpha 0 anywhere above hides the target; a null
		// target skips the loop and falls through to the message below.
		for (var t = target == null ? null : target.transform; t != null; t = t.parent)
		{
			var panel = t.GetComponent<UIPanel> ();
			if (panel != null && panel.alpha <= 0)
			{
				Console.WriteLine (name + " is not on screen.");
				return null;
			}
		}
		if (target == null) Console.WriteLine ("There is no " + name + ".");
		return target;
	}

	// What the car physics would do: the car at rest there.
	private static void Place (Vector3 position, Quaternion rotation)
	{
		Player.I.ThisT.position = position;
		Player.I.ThisT.rotation = rotation;
		Player.I.ThisR.velocity = Vector3.zero;
	}

	/// <summary>
	/// The screen as text: each visible panel with its labels and sliders, then the car park.
	/// </summary>
	public static string Show ()
	{
		var text = new StringBuilder ();
		text.AppendFormat (CultureInfo.InvariantCulture, "-- {0:0.00} s, screen {1}x{2}{3}\n", Time.time, Screen.width, Screen.height, Screen.fullScreen ? " fullscreen" : "");
		foreach (UIPanel panel in Object.FindObjectsOfType (typeof (UIPanel)).Where (p => ((UIPanel) p).alpha > 0))
		{
			text.AppendFormat (CultureInfo.InvariantCulture, "{0} (alpha {1:0.00})\n", panel.name, panel.alpha);
			Describe (panel.transform, text);
		}
		text.AppendFormat (CultureInfo.InvariantCulture, "Car at {0} in {1} steering {2:0.00}, target at ", Player.I.ThisT.position, Player.I.CarColor, Player.I.CControl.steerInput);
		text.Append (TargetSpot.I.ThisT.position + "\n");
		var pickup = PowerUpCollider.I;
		text.Append (pickup.enabled ? "Pickup " + pickup.ThisRen.material.color + " at " + pickup.ThisT.position + "\n" : "Pickup hidden\n");
		var cars = VehicleSorter.I.VehiclesT;
		if (cars != null) text.Append ("Cars shown: " + cars.Count (c => c.gameObject.activeSelf) + " of " + cars.Length + "\n");
		return text.ToString ();
	}

	private static void Describe (Transform parent, StringBuilder text)
	{
		foreach (Transform child in parent)
		{
			if (!child.gameObject.activeSelf) continue;
			var label = child.GetComponent<UILabel> ();
			var slider = child.GetComponent<UISlider> ();
			// Colours are compared by their printed form, so a label whose colour prints like
			// white gets no colour suffix.
			if (label != null) text.Append ("  " + child.name + ": " + label.text + (label.color.ToString () == Color.white.ToString () ? "" : " in " + label.color) + "\n");
			if (slider != null) text.AppendFormat (CultureInfo.InvariantCulture, "  {0}: {1:0.00}\n", child.name, slider.value);
			// Depth-first, so nested labels and sliders print right after their parent, in child
			// order.
			Describe (child, text);
		}
	}
}
