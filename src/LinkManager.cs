/*
 * Button handlers that each open a web page in the browser and record a named analytics design
 * event with value 1.
 */
using UnityEngine;

public class LinkManager : AlrorioSingleton<LinkManager>
{
    public void ClickedMoreGames() {
        // These three open the same site and differ only in the utm_content query value, which
        // records the button that was pressed.
        Application.OpenURL("http://www.bratalin.com/?utm_source=DRUNK_PARKING&utm_medium=CPC&utm_content=MORE_GAMES_BUTTON&utm_campaign=GAME");
		GA.API.Design.NewEvent("Clicked More Games", 1);
    }

    public void Preloader() {
        Application.OpenURL("http://www.bratalin.com/?utm_source=DRUNK_PARKING&utm_medium=CPC&utm_content=PRELOADER&utm_campaign=GAME");
		GA.API.Design.NewEvent("Clicked PreLoader", 1);
	}
    public void ClickedLogo() {
        Application.OpenURL("http://www.bratalin.com/?utm_source=DRUNK_PARKING&utm_medium=CPC&utm_content=BRATALIN_LOGO&utm_campaign=GAME");
		GA.API.Design.NewEvent("Clicked Logo", 1);
    }
    public void ClickedFaceBook() {
        Application.OpenURL("https://facebook.com/Bratalin");
		GA.API.Design.NewEvent("Clicked Facebook", 1);
	}
    public void ClickedTwitter() {
        Application.OpenURL("https://twitter.com/Bratalin");
		GA.API.Design.NewEvent("Clicked Twitter", 1);
	}
}
