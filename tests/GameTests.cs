using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new world on the example's scenes; a click is the call of the method that the
/// button names, and a touch or contact is what the host delivers.
/// </summary>
public class GameTests
{
	readonly StringWriter log = new StringWriter ();

	public GameTests ()
	{
		Host.Reset ();
		Ad.interstitial = null;
		Scenes.Register ();
		Console.SetOut (log);
	}

	static void Menu ()
	{
		Host.Load (0);
		Host.Run (1.5f);
	}

	[Fact]
	public void StartUpGoesFromTheSplashToTheMenu ()
	{
		Host.Load (0);
		var manager = Loading_Manager.Instance;
		Host.Run (1.5f);
		Assert.Equal ("main_menu", Application.loadedLevelName);
		Assert.True (manager);
		Assert.False (manager.Loading_Screen.activeSelf);
		Assert.False (manager.Button_Screen.activeSelf);
		Assert.Single (Object.FindObjectsOfType<CMusic> ());
		Assert.True (Advertisement.isInitialized);
		Assert.True (Ad.interstitial.IsLoaded ());
	}
}
