/*
 * Camera singleton that resets its local placement and switches blur and motion blur on or off
 * together through one Blur flag.
 */
using UnityEngine;

public class CameraManager : AlrorioSingleton<CameraManager>
{
    private MotionBlur _motionBlurScript;
    private Blur       _blurScript;
    private bool       _blur;

	protected override void Awake() {
        base.Awake();
	    _blurScript       = GetComponent<Blur>();
	    _motionBlurScript = GetComponent<MotionBlur>();
	    // Going through the property rather than the field disables both blur components at
	    // startup.
	    Blur              = false;
	}
	public void ZeroCam() {
        ThisT.localPosition    = Vector3.zero;
	    ThisT.localEulerAngles = Vector3.zero;
	}

    public bool Blur {
        get { return _blur; } 
        set { 
            _blur = value;
            _blurScript.enabled       = value;
	        _motionBlurScript.enabled = value;
        }
    }
}
