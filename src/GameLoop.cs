using System.Collections;
using UnityEngine;

public class GameLoop : AlrorioSingleton<GameLoop>
{
    private bool _playing;    

    private void Update() {
	    // RoundTime is in milliseconds, so frame seconds are scaled by 1000; e.g. a 0.016 s frame
	    // subtracts 16.
	    GameManager.I.RoundTime -= Time.deltaTime * 1000;

	    if (GameManager.I.RoundTime <= 0) {
	        GameManager.I.ShowPostRoundScreen();
            // Cleared before disabling so OnDisable treats the round end as finished, not as a
            // pause.
            _playing = false;
	        enabled = false;
	    }

        CheckPause();
    }

    private void CheckPause() {
        if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape)) {
            // Disabling this loop is the pause: OnDisable freezes time and shows the pause menu.
            enabled = !enabled;
        }
    }

    private void OnEnable() {
        GuiManager.I.FadeManyOut(
                PTitle.PT, PPauseMenu.PT, PBlack.PT);

        GuiManager.I.FadeManyIn(
            PHud.PT, PHints.PT);

	    Time.timeScale = 1;
        _playing = true;
    }
    private void OnDisable() {
        if(_playing) {
	        Time.timeScale = 0;

            GuiManager.I.FadeManyIn(
                PPauseMenu.PT, PBlack.PT);

            GuiManager.I.FadeManyOut(
                PMenu.PT, PHud.PT, PHints.PT);
        
            // The overlay is 90% opaque so the paused scene stays faintly visible.
            PBlack.I.BlackSprite.color = PBlack.DarkGreyTransparent;
            StartCoroutine(CR_CheckResume());
	    }
    }

    /// <summary>
    /// Update does not run while the loop is disabled, so while paused this reads the pause key
    /// that resumes the round. Restart and Quit restore the time scale, which ends it.
    /// </summary>
    private IEnumerator CR_CheckResume() {
        yield return null;
        while (!enabled && Time.timeScale == 0) {
            CheckPause();
            yield return null;
        }
    }
}
