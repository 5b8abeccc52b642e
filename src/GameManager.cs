using System;
using System.Collections;
using UnityEngine;

public class GameManager : AlrorioSingleton<GameManager>
{	
	/// <summary>
	/// Times are in milliseconds: 60 s per round, plus 10 s per successful park.
	/// </summary>
	private const float ROUND_TIME      = 60f * 1000;
	private const float PARK_TIME_BONUS = 10f * 1000;

    /// <summary>
    /// Layer-mask bits, one per layer; e.g. 1 &lt;&lt; 8 = 256 selects layer 8, and masks combine
    /// with |.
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
    public ScoreManager.ScoreHandle OnTimeIncrease { get; set; }

    private void Start() {
        GA.API.Design.NewEvent("Initializing");
        ShowSplashScreen();
	    Application.targetFrameRate = 120;
    }

    private void ShowSplashScreen() {
        Debug.Log("ShowSplashScreen");
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PSplash>.PT, GuiALRORIO<PBlack>.PT, GuiALRORIO<PTitle>.PT, GuiALRORIO<PSettings>.PT);
        AlrorioSingleton<PBlack>.I.PreloaderSprite.enabled = true;
    }

    public void ShowMenuScreen() {
        Debug.Log("ShowMenuScreen");
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PTitle>.PT, GuiALRORIO<PMenu>.PT, GuiALRORIO<PBlack>.PT);
        GuiALRORIO<PSplash>.PT.FadePanelOut(0.3f);
        AlrorioSingleton<PBlack>.I.PreloaderSprite.enabled = true;
    }

    public void ShowTutorialScreen() {
        Debug.Log("ShowTutorialScreen");
        AlrorioSingleton<GuiManager>.I.FadeManyOut(GuiALRORIO<PMenu>.PT, GuiALRORIO<PTitle>.PT);
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PTutorial>.PT);
        AlrorioSingleton<PBlack>.I.PreloaderSprite.enabled = false;
    }

    public void ShowCarCustomizationScreen() {
        Debug.Log("ShowCarCustomizationScreen");
        AlrorioSingleton<VehicleSorter>.I.SortCars();
        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PCarCustomization>.PT, GuiALRORIO<PSettings>.PT);

        AlrorioSingleton<Player>.I.ThisT.position                      = AlrorioSingleton<GameStartPlayerPosition>.I.ThisT.position;
        AlrorioSingleton<Player>.I.ThisT.rotation                      = AlrorioSingleton<GameStartPlayerPosition>.I.ThisT.rotation;
        AlrorioSingleton<Player>.I.CControl.steerInput                 = -0.6f;

        // The camera is parented under the orbit point and zeroed, so it circles the car while
        // GameStartCamPosition rotates.
        AlrorioSingleton<CameraManager>.I.ThisT.parent = AlrorioSingleton<GameStartCamPosition>.I.ThisT;
        AlrorioSingleton<CameraManager>.I.ZeroCam();
        AlrorioSingleton<GameStartCamPosition>.I.enabled = true;
    }

    public void ShowPostRoundScreen() {
        Debug.Log("ShowPostRoundScreen");
        AlrorioSingleton<GameStartPlayerPosition>.I.enabled = false;
        AlrorioSingleton<PHints>.I.ShowHints                = false;
        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PPostRound>.PT, GuiALRORIO<PSettings>.PT, GuiALRORIO<PBlack>.PT);
        AlrorioSingleton<PBlack>.I.BlackSprite.color = PBlack.DarkGreyTransparent;
	    AlrorioSingleton<PPostRound>.I.UpdateStats();
	    AlrorioSingleton<PHints>.I.ShowHints          = false;
	    // Time scale is restored so post-round screens never run with time frozen by a pause.
	    Time.timeScale                            = 1;
	    AlrorioSingleton<PowerUpManager>.I.RunPowerUps = false;
        AlrorioSingleton<Player>.I.enabled            = false;
        AlrorioSingleton<ParkingChecker>.I.enabled    = false;
		AlrorioSingleton<CameraManager>.I.Blur      = false;
        // The end-round check may never have started, so it is stopped only while running.
        if (BCManager.BcIsRunning(_bcEndRoundCheck))
            _bcEndRoundCheck.Stop();
    }
    public void ShowRoundStartScreen() {
        Debug.Log("ShowRoundStartScreen");
        AlrorioSingleton<GameStartCamPosition>.I.enabled = false;
        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PHud>.PT, GuiALRORIO<PSettings>.PT, GuiALRORIO<PRoundStart>.PT);
        AlrorioSingleton<PBlack>.I.BlackSprite.color = PBlack.DarkGrey;       

        AlrorioSingleton<Player>.I.ThisT.position    = new Vector3(1000,0,0);
        AlrorioSingleton<Player>.I.Reset();
        AlrorioSingleton<ScoreManager>.I.Reset();
        AlrorioSingleton<CameraManager>.I.ZeroCam();
        AlrorioSingleton<CameraManager>.I.Blur = true;
        // ShowRoundScreen runs only once this countdown coroutine finishes.
        BCManager.Begin(ref _bcRoundStart, CR_RoundStartTimer(), this, "Round Start");
    }

    /// <summary>
    /// Beeps for 3, 2, 1 at one-second steps at normal pitch, then plays the same sound at double
    /// pitch as the go signal. WaitForSeconds uses scaled time, so a time scale of 0 would stall
    /// the countdown.
    /// </summary>
    private IEnumerator CR_RoundStartTimer() {
        _startSound.pitch = 1;
        for (int i = 3; i > 0; i--)
        {
            AlrorioSingleton<PRoundStart>.I.SetTime(i);
            _startSound.Play();
            yield return new WaitForSeconds(1f);
        }
        _startSound.pitch = 2;
        _startSound.Play();
        ShowRoundScreen();
    }

    private void ShowRoundScreen() {
        Debug.Log("ShowRoundScreen (HUD)");
        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PHud>.PT, GuiALRORIO<PSettings>.PT);
        AlrorioSingleton<Player>.I.enabled         = true;
        AlrorioSingleton<ParkingChecker>.I.enabled = true;
        AlrorioSingleton<PHints>.I.ShowHints       = true;
        AlrorioSingleton<PHints>.I.ShowHintGeneral();

        // Zeroed and then raised through IncreaseTime so OnTimeIncrease listeners see the full
        // 60000 ms added from 0.
        RoundTime = 0;
        IncreaseTime(ROUND_TIME);

        enabled = true;
	    gameObject.layer = 1;
	    AlrorioSingleton<PowerUpManager>.I.RunPowerUps = true;
        // Enabling GameLoop starts the clock; its OnEnable sets the time scale to 1 and shows the
        // HUD and hints.
        AlrorioSingleton<GameLoop>.I.enabled = true;
    }


    public void OnCollide(float magnitude) {
	    // Damage grows with impact strength; e.g. a hit of magnitude 5 adds 300.
	    AlrorioSingleton<ScoreManager>.I.Damages += magnitude * 60;
        AlrorioSingleton<PHints>.I.ShowHintCollision();
    }
    public void OnPark() {
        Debug.Log("OnPark");
        GA.API.Design.NewEvent("Parked", AlrorioSingleton<Player>.I.ThisT.position);
	    // The park reward is 1000 minus the damage since the last park, floored at 0. For example,
	    // 250 damage scores 750 and 1200 scores nothing. Damage then restarts from 0 for the next
	    // park.
	    AlrorioSingleton<ScoreManager>.I.Cnt += AlrorioSingleton<ScoreManager>.I.Damages < 1000 ? 1000 - AlrorioSingleton<ScoreManager>.I.Damages : 0;
		AlrorioSingleton<ScoreManager>.I.Damages = 0;
        AlrorioSingleton<PHints>.I.ShowHintParked();
        AlrorioSingleton<VehicleSorter>.I.SortCars();
        // Flash: the overlay turns fully opaque white, then fades out over 0.3 s.
        GuiALRORIO<PBlack>.PT.SetAlpha(1f);
	    AlrorioSingleton<PBlack>.I.BlackSprite.color = Color.white;
        GuiALRORIO<PBlack>.PT.FadePanelOut(0.3f);
        IncreaseTime(PARK_TIME_BONUS);
        _startSound.Play();
	    AlrorioSingleton<ScoreManager>.I.ParkTimes++;
    }

    public void IncreaseTime(float amount) {
        Debug.Log("Adding : " + amount + " to time limit!");
	    float oldTime = RoundTime;
        RoundTime += amount;

        // Listeners get the time before the increase and the amount added.
        if (OnTimeIncrease != null)
            OnTimeIncrease(oldTime, amount);
    }

    public void PlayMoneySound() {
        _moneySound.Play();
    }

    private void Update() {
        // While the left button is not held, steering follows the cursor: left edge -1, centre 0,
        // right edge +1. For example, x = 480 on a 640-wide screen gives 0.5.
        if (!Input.GetMouseButton(0) && AlrorioSingleton<Player>.I != null)
        {
            AlrorioSingleton<Player>.I.CControl.steerInput = (Input.mousePosition.x / Screen.width) * 2 - 1;
        }
    }

    public void PlayBombSound(float pitch = 1) {
        _bombSound.pitch = pitch;
        _bombSound.Play();
    }

    /// <summary>
    /// Relays to the AllAssetsLoaded subscribers; it does nothing when there are none.
    /// </summary>
    public void OnAllAssetsLoaded() {
        if(AllAssetsLoaded != null)
            AllAssetsLoaded();
    }
}
