// Stand-in for the camera image effects: components that can only be switched on and off.
using UnityEngine;

public class Blur : MonoBehaviour { }

public class MotionBlur : MonoBehaviour { }
