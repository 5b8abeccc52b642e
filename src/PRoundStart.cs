using UnityEngine;

/*-- CLASS ------------------------------------------------------------------ */
#region CLASS
public class PRoundStart : GuiALRORIO<PRoundStart>
{
// GameObject Fields (Inspector)
	
	[SerializeField] private UILabel _startTimeLabel;
// Methods: Unity

// Methods
	public void SetTime (	int secondsLeft )
	{
		// A count of zero shows "Go!" instead of the number.
		_startTimeLabel.text = secondsLeft != 0 ? secondsLeft.ToString () : "Go!";
	}

// Methods: Event Handler
// Methods: Delegate
}

#endregion
