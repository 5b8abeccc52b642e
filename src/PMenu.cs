public class PMenu : GuiALRORIO<PMenu>
{
	void Play()
	{
		// Play only opens the tutorial screen; nothing else happens here.
		AlrorioSingleton<GameManager>.I.ShowTutorialScreen();
	}
}
