/// <summary>
/// Where the car stands on the customization screen.
/// </summary>
public class GameStartPlayerPosition : AlrorioSingleton<GameStartPlayerPosition>
{
}
