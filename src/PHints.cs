/*
 * Shows short hint lines in a single label panel. A hint is picked from one of four text lists,
 * its placeholder token is replaced with a random first name, and the panel fades in, holds and
 * fades out. While ShowHints is true, general hints keep appearing on their own after random
 * delays, and other code asks for the collision and parked variants when those events happen. Two
 * BC handles hold the state: one for the pending delayed general hint and one for the hint on
 * screen, so at most one hint shows at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class PHints : GuiALRORIO<PHints>
{
    /// <summary>
    /// Placeholder embedded in hint strings; GetHint replaces each occurrence with one name drawn
    /// from _names.
    /// </summary>
    private const string NAME_STRING = "#N#";
    /// <summary>
    /// Joined into hint strings when the arrays are built, so these texts never contain the
    /// placeholder.
    /// </summary>
    private const string PROMOTION   = "Bratalin.com";
    /// <summary>
    /// Handle for the delayed general-hint coroutine; it is stopped when a hint is shown directly
    /// or when ShowHints turns off.
    /// </summary>
    private BC _bcShowGeneralHintAfterTime;
    /// <summary>
    /// Handle for the coroutine of the hint on screen; while it runs, ShowHint ignores new
    /// requests.
    /// </summary>
    private BCAdvanced _bcShowHint;

    [SerializeField] private UILabel _hintLabel;

    private bool      _showHints;

    /// <summary>
    /// Used by ShowHintCollision; entries may contain the placeholder, which GetHint fills in.
    /// </summary>
    private readonly string[] _hintsCollision = {
                                                   "Whoops.",
                                                   "I shouldn’t have hit that.",
                                                   "Tis but a scratch!",
                                                   "I don’t like " + NAME_STRING + " anyway.",
                                                   NAME_STRING + " totally deserved it.",
                                                   "They drove into me!",
                                                   "Who drives those anyway!?",
                                                   "That’s gunna cost me.",
                                                   "Oh thank god, it's only " + NAME_STRING + "'s car!",
                                                   "I refuse to pay for what just happened.",
                                                   "It's not even noticable.",
                                                   "I very much need sleep.",
                                                   "I think I might puke.",
                                                   "Boop.",
                                                   "I think I just ran over " + NAME_STRING + "'s cat.",
                                                   "Blame " + PROMOTION,
                                                   "That's going to leave a dent!",
                                                   "Dented!",
                                                   "Ahh, shucks!",
                                                   "Le scrape!",
                                                   "Did anybody see that?",
                                                   "Umm.",
                                                   "NOPE!",
                                                   "Shhh!",
                                                   "La la la OH!",
                                                   "Never happened.",
                                                   "DENIED!",
                                                   "I'll blame my sister.",
                                                   "Not mine!",
                                                   "I'll blame " + NAME_STRING + "!",
                                                   "There goes my savings!"
                                               };
    /// <summary>
    /// Used both for the timed general hints and for the hint shown directly at round start.
    /// </summary>
    private readonly string[] _hintsGeneral = {
                                                  PROMOTION,
                                                  PROMOTION + " is awesome!",
                                                  PROMOTION + " is epic!",
                                                  "Fun fun fun!",
                                                  "Thanks for playing!",
                                                  "Don't forget to rate the game!",
                                                  "I probably shouldn’t hit into things.",
                                                  "I should avoid stuff.",
                                                  "Don’t hit that! Please don’t hit that.",
                                                  "I'm almost sober...",
                                                  NAME_STRING + " thinks I'm drunk. Pffft.",
                                                  "Am I almost sober?",
                                                  "I think I'm almost sober...",
                                                  "Is that a tree or a person?",
                                                  "There is a bush over there...",
                                                  "This reminds me of that game on " + PROMOTION + "!",
                                                  "I wonder if " + NAME_STRING + " would mind if I hit into their car.",
                                                  "If there has ever been a time to not drink, it's now.",
                                                  "Burping is funny.",
                                                  "Don't drink and drive!",
                                                  "This is totally illegal!",
                                                  "I should NOT be doing this!",
                                                  "I'm SUCH an idiot!",
                                                  "There is a chance I could get a DUI for this!",
                                                  NAME_STRING + " was right, I shouldn't be driving.",
                                                  "Why did everyone buy the exact same truck?",
                                                  "My steering wheel is very low poly.",
                                                  "Best not go on the main road.",
                                                  "WHERE ARE MY HANDS!?",
                                                  "Why can I see my own wheels!?",
                                                  "I'm INVISIBLE!",
                                                  "GUIDE ME, FLOATING ARROW!",
                                                  "The parking space is glowing green!",
                                                  "Show me the way, green box!",
                                                  "Zzzzzz",
                                                  "I need nachos!",
                                              };
    /// <summary>
    /// Used by ShowHintParked when a park succeeds.
    /// </summary>
    private readonly string[] _hintsParked = {
                                                 "Aww yeah!",
                                                 "Boom!",
                                                 "I… can’t believe I actually did that!",
                                                 "Go me!",
                                                 "Yay!",
                                                 NAME_STRING + " was wrong, I can drive!",
                                                 NAME_STRING + ", I told you I could!",
                                                 "Suck on that, parking space!",
                                                 "Woop!",
                                                 "Like a glove!",
                                                 "Somebody stop me!",
                                                 "I should call " + NAME_STRING + " and tell them I made it.",
                                                 "Right in the shiny green box!"
                                             };
    /// <summary>
    /// Used by ShowHintPowerup.
    /// </summary>
    private readonly string[] _hintsPowerup = {
                                                  "Where did that sound come from?",
                                                  "Ooohh!",
                                                  "Ahhh!",
                                                  "I think that did something!",
                                                  "FLOATING CUUUUBBBEE!",
                                                  "I hit a cube ghost!",
                                                  "POWER!",
                                                  "I HAVE THE POWER!",
                                                  "It's raining images!",
                                                  "Bu-da-duh-da-duuuhhh",
                                                  "Cool cool cool."
                                              };
    /// <summary>
    /// Pool of first names for the placeholder; one is drawn for each hint.
    /// </summary>
    private readonly string[] _names = {
                                           "Nick",
                                           "John",
                                           "Domm",
                                           "Harry",
                                           "Jerry",
                                           "Carol",
                                           "Dave",
                                           "Bob",
                                           "Eric",
                                           "Gabby",
                                           "Hannah",
                                           "David",
                                           "Simon",
                                           "Andy"
                                       };

	/// <summary>
	/// Setting true schedules a general hint after a random delay. Setting false cancels only that
	/// pending delay; a hint already on screen still runs to its fade-out.
	/// </summary>
	public bool ShowHints {
		get { return _showHints; }
		set {
			_showHints = value;
			if (_showHints)
			    ShowHintGeneralAfterTime();
			else if(BCManager.BcIsRunning(_bcShowGeneralHintAfterTime))
				_bcShowGeneralHintAfterTime.Stop();
		}
	}
	/// <summary>
	/// Random.Range with int arguments 1 and 8 yields 1 to 7, so the next general hint comes 1 to 7
	/// seconds later in scaled time.
	/// </summary>
	private void ShowHintGeneralAfterTime () {
        BCManager.Begin(ref _bcShowGeneralHintAfterTime, CR_ShowGeneralHintAfterWhile(Random.Range(1, 8)), this, "Show Hint");
	}
    public void ShowHintGeneral() {
        ShowHint(_hintsGeneral);
    }
    public void ShowHintCollision() {
        ShowHint(_hintsCollision);
    }
    public void ShowHintParked() {
        ShowHint(_hintsParked);
    }
    public void ShowHintPowerup() {
        ShowHint(_hintsPowerup);
    }
    /// <summary>
    /// Drops the request when hints are off or one is still displayed, so a collision during a
    /// parked hint shows nothing. Otherwise it cancels the pending timed hint, so the two cannot
    /// overlap. It then hands ShowHintGeneralAfterTime, which schedules the next timed hint, to
    /// Begin together with the display coroutine.
    /// </summary>
    private void ShowHint(IEnumerable<string> hintList) {
        if (!ShowHints || BCManager.BcIsRunning(_bcShowHint))
            return;
        if (BCManager.BcIsRunning(_bcShowGeneralHintAfterTime))
            _bcShowGeneralHintAfterTime.Stop();
        BCManager.Begin(ref _bcShowHint, CR_ShowHint(GetHint(hintList)), this, ShowHintGeneralAfterTime, null, "Show Hint");
    }

	/// <summary>
	/// After the wait, ShowHintGeneral goes through ShowHint, which stops this same handle as it
	/// starts the display.
	/// </summary>
	private IEnumerator CR_ShowGeneralHintAfterWhile(int seconds) {
        yield return new WaitForSeconds(seconds);
        ShowHintGeneral();
    }

    /// <summary>
    /// Timeline: a 0.2 s fade-in, a 3 s hold, then a 0.2 s fade-out inside a final 0.5 s wait. The
    /// handle stays running about 3.5 s and blocks other hints for that long. WaitForSeconds uses
    /// scaled time, so when the game pauses with a time scale of 0 the hint stays up until play
    /// resumes.
    /// </summary>
    private IEnumerator CR_ShowHint (string hintText) {
        _hintLabel.text = hintText;
        PT.FadePanelIn(0.2f);
        yield return new WaitForSeconds(3f);
		PT.FadePanelOut(0.2f);
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Takes the string that Rand returns for the list and replaces every placeholder with one
    /// name; a hint without the placeholder comes back unchanged. Random.Range(0, Length) with ints
    /// never returns Length, so the index stays in bounds.
    /// </summary>
    private string GetHint(IEnumerable<string> hints) {
        return hints.Rand().Replace(NAME_STRING, _names[Random.Range(0, _names.Length)]);
    }
}
