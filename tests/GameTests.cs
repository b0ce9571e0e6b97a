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

	static CNavigation Nav => Object.FindObjectOfType<CNavigation> ();
	static CGameManager Game => CGameManager.Instance;

	static void Menu ()
	{
		Host.Load (0);
		Host.Run (1.5f);
	}

	/// <summary>A click that loads a scene, and the time the load takes.</summary>
	static void Choose (Action click)
	{
		click ();
		Host.Run (1);
	}

	/// <summary>The play button: the ad runs, and its end starts the level.</summary>
	static void Play ()
	{
		Loading_Manager.Instance.Show_Ad_Now ();
		Host.Run (0.1f);
	}

	static void SelectLevel (int level)
	{
		Choose (Nav.LoadLevelSelect);
		Choose (() => Nav.LoadLevel (level));
	}

	/// <summary>Plays the loaded level: the mission dialog's button, then dominoes up to its target.</summary>
	static void CompleteLevel ()
	{
		Play ();
		Game.StartLevelModeGame ();
		while (Game.score < LevelStageManager.Instance.missionPointsTarget [LevelStageManager.Instance.currentLevel - 1])
			Hit (3);
		Host.Run (1.1f);
	}

	static void Hit (float speed, GameObject by = null)
	{
		var collision = new Collision { gameObject = by ?? Game.playerGO, relativeVelocity = new Vector3 (0, 0, speed) };
		Object.FindObjectOfType<CScoreScript> ().gameObject.SendMessage ("OnCollisionEnter", collision);
	}

	static void Survival (int dogs)
	{
		Menu ();
		Choose (() => Nav.LoadSurivalLevel (dogs));
		Play ();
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
		Assert.False (manager.Store_Screen.activeSelf);
		Assert.Single (Object.FindObjectsOfType<CMusic> ());
		Assert.True (Advertisement.isInitialized);
		Assert.True (Ad.interstitial.IsLoaded ());
	}

	[Fact]
	public void EachPlayShowsItsAdInTurnAndItsEndStartsTheLevel ()
	{
		Survival (2);
		Assert.Contains ("interstitial shown", log.ToString ());
		Assert.True (Game.dogChasers [1].activeSelf);
		Choose (Nav.RestartLevel);
		Play ();
		Assert.Contains ("video shown", log.ToString ());
		Assert.True (Game.dogChasers [1].activeSelf);
		var timer = Game.timerText.text;
		Host.Run (2);
		Assert.NotEqual (timer, Game.timerText.text);
	}

	[Fact]
	public void NoAdsBoughtStartsEveryPlayWithNoAd ()
	{
		PlayerPrefs.SetInt ("Purchase_No_Ads", 1);
		Survival (2);
		Assert.True (Game.dogChasers [1].activeSelf);
		Choose (Nav.RestartLevel);
		Play ();
		Assert.True (Game.dogChasers [1].activeSelf);
		Assert.DoesNotContain ("shown", log.ToString ());
	}

	[Fact]
	public void SurvivalTimesThePlayFromItsStartUntilADogCatchesTheCat ()
	{
		Menu ();
		Host.Run (60);
		Choose (() => Nav.LoadSurivalLevel (2));
		Play ();
		Assert.Contains (Game.timerText.text, new [] { "00 : 00", "00 : 01" });
		Assert.Equal (2, Array.FindAll (Game.dogChasers, d => d.activeSelf).Length);
		Host.Run (5);
		Game.dogChasers [0].SendMessage ("OnTriggerEnter", Game.playerGO.GetComponent<Collider> ());
		Assert.True (Game.gameOverUI.activeSelf);
		Assert.Equal ("GAME OVER", Game.gameOverUITitle.text);
		Assert.Contains (Game.timerText.text, new [] { "00 : 05", "00 : 06" });
		Assert.Equal (Game.timerText.text, Game.timeLabel.text);
	}

	[Fact]
	public void TheStoreFromTheGameOpensWithTheMenuOnce ()
	{
		Menu ();
		Choose (Nav.LoadFreeRoamLevel);
		Object.FindObjectOfType<ShopHelper> ().GoToStore ();
		Host.Run (1.5f);
		var store = Loading_Manager.Instance.Store_Screen;
		Assert.Equal ("main_menu", Application.loadedLevelName);
		Assert.True (store.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("PendingStoreGoto"));
		store.SetActive (false);
		Choose (Nav.LoadFreeRoamLevel);
		Choose (Nav.BackToMainMenu);
		Assert.False (store.activeSelf);
	}

	[Fact]
	public void TheLevelSelectStartsOnlyAnOpenLevel ()
	{
		Menu ();
		SelectLevel (5);
		Assert.Equal ("level_select", Application.loadedLevelName);
		Choose (() => Nav.LoadLevel (1));
		var stage = LevelStageManager.Instance;
		Assert.True (stage.levelsObstacles [0].activeSelf);
		Assert.Equal ("Avoid the puppies and get 300 score to complete the level", stage.missionObjectivesDescription.text);
		PlayerPrefs.SetInt ("level_4", 1);
		Choose (Nav.BackToMainMenu);
		SelectLevel (4);
		CompleteLevel ();
		Choose (Nav.BackToMainMenu);
		SelectLevel (5);
		Assert.Equal (5, LevelStageManager.Instance.currentLevel);
		Assert.True (LevelStageManager.Instance.levelsObstacles [4].activeSelf);
	}
}
