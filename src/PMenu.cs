/// <summary>
/// Menu whose Play action opens the tutorial screen through GameManager.
/// </summary>
public class PMenu : GuiALRORIO<PMenu>
{
	void Play()
	{
		GameManager.I.ShowTutorialScreen();
	}
}
