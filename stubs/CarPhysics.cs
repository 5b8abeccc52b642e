// Stand-in for the car-physics package: its inputs and repair bounce as plain fields. Nothing
// drives the car; the host moves it.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float steerInput, motorInput, brakeInput;
	public int gearInput;
	public bool readUserInput;
}

public class CarDamage : MonoBehaviour
{
	public float bounceSpeed;
}
