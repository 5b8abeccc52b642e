/// <summary>
/// The glowing target rectangle; VehicleSorter moves it onto the parking space to reach.
/// </summary>
public class TargetSpot : AlrorioSingleton<TargetSpot>
{
}
