/*
 * Orbits its object around the player about the world up axis at 10 degrees per second, and starts
 * disabled.
 */
using UnityEngine;

public class GameStartCamPosition : AlrorioSingleton<GameStartCamPosition>
{
    private const float ROT_SPEED = 10;

    protected override void Awake() {
        base.Awake();
        enabled = false;
    }
    private void Update() {
	    ThisT.RotateAround(Player.I.ThisT.position, Vector3.up, Time.deltaTime * ROT_SPEED);
	}
}
