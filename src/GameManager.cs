/*
 * Runs the game's screen flow from splash and menu through car customization, a three-second
 * countdown, the timed round and the post-round screen. Each step fades panels through GuiManager
 * and turns Player, ParkingChecker, power-ups, hints and camera blur on or off for that phase.
 * RoundTime is kept in milliseconds: GameLoop subtracts frame time from it, while round start and
 * each park add to it through IncreaseTime, which reports every increase to OnTimeIncrease.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameManager : AlrorioSingleton<GameManager>
{	
	/// <summary>
	/// Both values are milliseconds, matching RoundTime: 60000 for a round and 10000 added per
	/// park.
	/// </summary>
	private const float ROUND_TIME      = 60f * 1000;
	private const float PARK_TIME_BONUS = 10f * 1000;

    /// <summary>
    /// Single-bit masks that combine with bitwise OR; for example LM_PLAYER | LM_VEHICLES selects
    /// layers 10 and 11.
    /// </summary>
    public const int   LM_NGUI             = 1 << 8;
    public const int   LM_MAP_FLOOR        = 1 << 9;
    public const int   LM_PLAYER           = 1 << 10;
    public const int   LM_VEHICLES         = 1 << 11;
    public const int   LM_MAP_OBSTACLE     = 1 << 12;
    public const int   LM_POWER_UP         = 1 << 13;
    public const int   LM_TARGET_SPOT      = 1 << 14;

    private BC _bcEndRoundCheck;
    private BC _bcRoundStart;

	public float         RoundTime;

    [SerializeField] private AudioSource _moneySound;
    [SerializeField] private AudioSource _guiSound;
    [SerializeField] private AudioSource _startSound;
    [SerializeField] private AudioSource _bombSound;

    public event Action         AllAssetsLoaded;
    /// <summary>
    /// Receives the time before an increase and the amount added, both in milliseconds.
    /// </summary>
    public ScoreManager.ScoreHandle OnTimeIncrease { get; set; }

    private void Start() {
        GA.API.Design.NewEvent("Initializing");
        ShowSplashScreen();
	    Application.targetFrameRate = 120;
    }

    private void ShowSplashScreen() {
        Debug.Log("ShowSplashScreen");
        GuiManager.I.FadeManyIn(PSplash.PT, PBlack.PT, PTitle.PT, PSettings.PT);
        PBlack.I.PreloaderSprite.enabled = true;
    }

    public void ShowMenuScreen() {
        Debug.Log("ShowMenuScreen");
        GuiManager.I.FadeManyIn(PTitle.PT, PMenu.PT, PBlack.PT);
        PSplash.PT.FadePanelOut(0.3f);
        PBlack.I.PreloaderSprite.enabled = true;
    }

    public void ShowTutorialScreen() {
        Debug.Log("ShowTutorialScreen");
        GuiManager.I.FadeManyOut(PMenu.PT, PTitle.PT);
        GuiManager.I.FadeManyIn(PTutorial.PT);
        PBlack.I.PreloaderSprite.enabled = false;
    }

    public void ShowCarCustomizationScreen() {
        Debug.Log("ShowCarCustomizationScreen");
        VehicleSorter.I.SortCars();
        GuiManager.I.FadeAllOut();
        GuiManager.I.FadeManyIn(PCarCustomization.PT, PSettings.PT);

        Player.I.ThisT.position                      = GameStartPlayerPosition.I.ThisT.position;
        Player.I.ThisT.rotation                      = GameStartPlayerPosition.I.ThisT.rotation;
        // Update overwrites steering from the mouse whenever the left button is up, so this value
        // only holds while the button is held.
        Player.I.CControl.steerInput                 = -0.6f;

        // Parenting to the orbiting marker and then zeroing the local position and rotation puts
        // the camera exactly on it; enabling the marker starts the orbit around the player.
        CameraManager.I.ThisT.parent = GameStartCamPosition.I.ThisT;
        CameraManager.I.ZeroCam();
        GameStartCamPosition.I.enabled = true;
    }

    public void ShowPostRoundScreen() {
        Debug.Log("ShowPostRoundScreen");
        GameStartPlayerPosition.I.enabled = false;
        PHints.I.ShowHints                = false;
        GuiManager.I.FadeAllOut();
        GuiManager.I.FadeManyIn(PPostRound.PT, PSettings.PT, PBlack.PT);
        PBlack.I.BlackSprite.color = PBlack.DarkGreyTransparent;
	    PPostRound.I.UpdateStats();
	    PHints.I.ShowHints          = false;
	    // Restores normal speed in case GameLoop's pause left the time scale at 0.
	    Time.timeScale                            = 1;
	    PowerUpManager.I.RunPowerUps = false;
        Player.I.enabled            = false;
        ParkingChecker.I.enabled    = false;
		CameraManager.I.Blur      = false;
        if (BCManager.BcIsRunning(_bcEndRoundCheck))
            _bcEndRoundCheck.Stop();
    }
    public void ShowRoundStartScreen() {
        Debug.Log("ShowRoundStartScreen");
        GameStartCamPosition.I.enabled = false;
        GuiManager.I.FadeAllOut();
        GuiManager.I.FadeManyIn(PHud.PT, PSettings.PT, PRoundStart.PT);
        PBlack.I.BlackSprite.color = PBlack.DarkGrey;       

        Player.I.ThisT.position    = new Vector3(1000,0,0);
        Player.I.Reset();
        ScoreManager.I.Reset();
        CameraManager.I.ZeroCam();
        CameraManager.I.Blur = true;
        BCManager.Begin(ref _bcRoundStart, CR_RoundStartTimer(), this, "Round Start");
    }

    /// <summary>
    /// Trace: shows 3, 2 and 1, each with the start sound at pitch 1 and a one-second wait, then
    /// plays the sound at pitch 2 and starts the round, about 3 seconds in all.
    /// </summary>
    private IEnumerator CR_RoundStartTimer() {
        _startSound.pitch = 1;
        for (int i = 3; i > 0; i--)
        {
            PRoundStart.I.SetTime(i);
            _startSound.Play();
            yield return new WaitForSeconds(1f);
        }
        _startSound.pitch = 2;
        _startSound.Play();
        ShowRoundScreen();
    }

    private void ShowRoundScreen() {
        Debug.Log("ShowRoundScreen (HUD)");
        GuiManager.I.FadeAllOut();
        GuiManager.I.FadeManyIn(PHud.PT, PSettings.PT);
        Player.I.enabled         = true;
        ParkingChecker.I.enabled = true;
        PHints.I.ShowHints       = true;
        PHints.I.ShowHintGeneral();

        // Zeroing first and then adding through IncreaseTime hands OnTimeIncrease the values 0 and
        // 60000 instead of setting the time silently.
        RoundTime = 0;
        IncreaseTime(ROUND_TIME);

        enabled = true;
	    gameObject.layer = 1;
	    PowerUpManager.I.RunPowerUps = true;
        // Enabling GameLoop runs its OnEnable, which shows the HUD and sets the time scale to 1;
        // from then on it counts RoundTime down.
        GameLoop.I.enabled = true;
    }


    public void OnCollide(float magnitude) {
	    // Example: a hit of magnitude 5 adds 300 to Damages, which keeps growing until the next
	    // park or reset.
	    ScoreManager.I.Damages += magnitude * 60;
        PHints.I.ShowHintCollision();
    }
    public void OnPark() {
        Debug.Log("OnPark");
        GA.API.Design.NewEvent("Parked", Player.I.ThisT.position);
	    // The park reward is 1000 minus the damage since the last park, or nothing at 1000 or
	    // more. With Damages at 300 the score gains 700, and at 1250 it gains 0; Damages then
	    // restarts at 0.
	    ScoreManager.I.Score += ScoreManager.I.Damages < 1000 ? 1000 - ScoreManager.I.Damages : 0;
		ScoreManager.I.Damages = 0;
        PHints.I.ShowHintParked();
        VehicleSorter.I.SortCars();
        // Flashes white: the black panel is made fully opaque with a white sprite, then faded out
        // over 0.3 s.
        PBlack.PT.SetAlpha(1f);
	    PBlack.I.BlackSprite.color = Color.white;
        PBlack.PT.FadePanelOut(0.3f);
        IncreaseTime(PARK_TIME_BONUS);
        _startSound.Play();
	    ScoreManager.I.ParkTimes++;
    }

    public void IncreaseTime(float amount) {
        Debug.Log("Adding : " + amount + " to time limit!");
	    float oldTime = RoundTime;
        RoundTime += amount;

        if (OnTimeIncrease != null)
            OnTimeIncrease(oldTime, amount);
    }

    public void PlayMoneySound() {
        _moneySound.Play();
    }

    private void Update() {
        if (!Input.GetMouseButton(0) && Player.I != null)
        {
            // Maps the cursor's horizontal position to steering, from -1 at the left edge to 1 at
            // the right. At x = 320 on a 1280-wide screen this gives 0.25 * 2 - 1 = -0.5.
            Player.I.CControl.steerInput = (Input.mousePosition.x / Screen.width) * 2 - 1;
        }
    }

    public void PlayBombSound(float pitch = 1) {
        _bombSound.pitch = pitch;
        _bombSound.Play();
    }

    /// <summary>
    /// Raises AllAssetsLoaded only if something subscribed; PCarCustomization uses it to set up its
    /// sliders.
    /// </summary>
    public void OnAllAssetsLoaded() {
        if(AllAssetsLoaded != null)
            AllAssetsLoaded();
    }
}
