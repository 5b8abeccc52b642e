using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, played through the host's scene and commands.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void Loading_ShowsSplashThenLoadsCarsAndShowsMenu ()
	{
		Do ("wait 0.02");
		Assert.True (Alpha<PSplash> () > 0);
		Do ("wait 1");
		Assert.Equal (6, VehicleSorter.I.VehiclesT.Length);
		Assert.Equal (new[] { 1f, 1f, 1f, 0f }, new[] { Alpha<PTitle> (), Alpha<PMenu> (), Alpha<PBlack> (), Alpha<PSplash> () });
		Assert.Equal ("0.90 0.10 0.10", Values ("RedSlider", "GreenSlider", "BlueSlider"));
	}

	private static string Values (params string[] sliders)
	{
		return string.Join (" ", sliders.Select (s => GameObject.Find (s).GetComponent<UISlider> ().value.ToString ("0.00")));
	}
}
