/*
 * Every frame, rotates ThisT to face the ThisT of TargetSpot.I.
 */
using UnityEngine;

public class ArrowPointer: Alrorio {
	void Update () {
		ThisT.LookAt( TargetSpot.I.ThisT );
	}
}
