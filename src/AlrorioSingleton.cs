/// <summary>
/// A script of which the scene holds one: I is that instance, set on Awake.
/// </summary>
public class AlrorioSingleton<T> : Alrorio where T : AlrorioSingleton<T>
{
	public static T I { get; private set; }

	protected override void Awake ()
	{
		base.Awake ();
		I = (T) this;
	}
}
