/*
 * Full-screen dark background panel with a preloader sprite; Start makes the background opaque
 * dark grey.
 */
using UnityEngine;

public class PBlack : GuiALRORIO<PBlack>
{
    private const float DARK = 0.05f;

    [SerializeField] public UISprite BlackSprite;
	[SerializeField] public UISprite PreloaderSprite;
    /// <summary>
    /// Both build a new 0.05 grey colour on each read, with alpha 1 or 0.9.
    /// </summary>
    public static Color DarkGrey { get { return new Color(DARK, DARK, DARK, 1); } }
    public static Color DarkGreyTransparent { get { return new Color(DARK, DARK, DARK, 0.9f); } }

    private void Start() {
        BlackSprite.color = DarkGrey;
    }
}
