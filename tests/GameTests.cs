/*
 * Drives the game through the stub host with xUnit. Each test's constructor resets the host's
 * world, prefs, axes and ad state, registers the example's scenes and captures console output, so
 * assertions can search the stubs' printed lines. Helpers compose a session: Menu loads the splash
 * and waits for the menu, Choose clicks and waits for the asynchronous load, Play presses the play
 * button, and Survival, FreeRoam, SelectLevel and CompleteLevel chain these. Tests run one at a
 * time, as the assembly attribute sets, since they share the host's static world and the
 * redirected console.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new world on the example's scenes; a click is the call of the method that the
/// button names, and a touch or contact is what the host delivers.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects all console output, where the stubs' ad, analytics and Debug.Log lines land.
	/// </summary>
	readonly StringWriter log = new StringWriter ();

	public GameTests ()
	{
		Host.Reset ();
		// The interstitial is static and outlives Host.Reset, so each test clears it itself.
		Ad.interstitial = null;
		Scenes.Register ();
		Console.SetOut (log);
	}

	static CNavigation Nav => Object.FindObjectOfType<CNavigation> ();
	static CGameManager Game => CGameManager.Instance;
	static GameObject Player => Game.playerGO;
	static Joystick Stick => Object.FindObjectOfType<Joystick> ();

	static void Menu ()
	{
		Host.Load (0);
		Host.Run (1.5f);
	}

	/// <summary>A click that loads a scene, and the time the load takes.</summary>
	static void Choose (Action click)
	{
		click ();
		// Fifty frames; the first completes the pending asynchronous load before anything else
		// runs.
		Host.Run (1);
	}

	/// <summary>The play button: the ad runs, and its end starts the level.</summary>
	static void Play ()
	{
		Loading_Manager.Instance.Show_Ad_Now ();
		// Five frames suffice, as both stub ads close in the same call that shows them.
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
		// currentLevel counts from 1, so its target sits at index currentLevel - 1.
		while (Game.score < LevelStageManager.Instance.missionPointsTarget [LevelStageManager.Instance.currentLevel - 1])
			Hit (3);
		Host.Run (1.1f);
	}

	static void Hit (float speed, GameObject by = null)
	{
		// Only the z speed is set: in these tests 0.5 scores nothing and 3 scores 100.
		var collision = new Collision { gameObject = by ?? Player, relativeVelocity = new Vector3 (0, 0, speed) };
		Object.FindObjectOfType<CScoreScript> ().gameObject.SendMessage ("OnCollisionEnter", collision);
	}

	/// <summary>
	/// The stub's SendMessage reaches a script whether or not the dog is active.
	/// </summary>
	static void Caught () => Game.dogChasers [0].SendMessage ("OnTriggerEnter", Player.GetComponent<Collider> ());

	static void FreeRoam ()
	{
		Menu ();
		Choose (Nav.LoadFreeRoamLevel);
		Play ();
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
		// The second play of a session shows the Unity Ads video, where the first showed the
		// interstitial.
		Choose (Nav.RestartLevel);
		Play ();
		Assert.Contains ("video shown", log.ToString ());
		Assert.True (Game.dogChasers [1].activeSelf);
		var timer = Game.timerText.text;
		Host.Run (2);
		Assert.NotEqual (timer, Game.timerText.text);
		// With the kept manager gone, the next Menu builds a fresh one from scene 0, and play must
		// still start with the black screen off.
		Object.Destroy (Loading_Manager.Instance.gameObject);
		Survival (2);
		Assert.False (Loading_Manager.Instance.Black_Screen.activeSelf);
		Assert.True (Game.dogChasers [1].activeSelf);
	}

	[Fact]
	public void NoAdsBoughtStartsEveryPlayWithNoAd ()
	{
		// A bought no-ads flag must leave the log without any shown line from either ad stub.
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
		// A minute in the menu must not count toward the survival clock.
		Host.Run (60);
		Choose (() => Nav.LoadSurivalLevel (2));
		Play ();
		// Either reading is accepted, so the check holds whether or not the clock has passed its
		// first second.
		Assert.Contains (Game.timerText.text, new [] { "00 : 00", "00 : 01" });
		Assert.Equal (2, Array.FindAll (Game.dogChasers, d => d.activeSelf).Length);
		Host.Run (5);
		Caught ();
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
		// The pending-store flag is cleared once the store opens, so a later return to the menu
		// leaves the store shut.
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
		// Level 5 is still locked, so the choice leaves the level_select scene in place.
		SelectLevel (5);
		Assert.Equal ("level_select", Application.loadedLevelName);
		Choose (() => Nav.LoadLevel (1));
		var stage = LevelStageManager.Instance;
		Assert.True (stage.levelsObstacles [0].activeSelf);
		Assert.Equal ("Avoid the puppies and get 300 score to complete the level", stage.missionObjectivesDescription.text);
		// Unlocking 4 by hand and then completing it is what opens 5.
		PlayerPrefs.SetInt ("level_4", 1);
		Choose (Nav.BackToMainMenu);
		SelectLevel (4);
		CompleteLevel ();
		Choose (Nav.BackToMainMenu);
		SelectLevel (5);
		Assert.Equal (5, LevelStageManager.Instance.currentLevel);
		Assert.True (LevelStageManager.Instance.levelsObstacles [4].activeSelf);
	}

	/// <summary>
	/// Modes as the tests call them: 0 free roam, 1 survival, 2 time, 3 level. Only survival and
	/// time show the timer.
	/// </summary>
	static void AssertGameScene (int mode, string label, bool timer)
	{
		Assert.Equal ("game_level", Application.loadedLevelName);
		Assert.Equal (mode, PlayerPrefs.GetInt ("game_mode"));
		Assert.True (Loading_Manager.Instance.Button_Screen.activeSelf);
		Assert.Equal (label, Game.tracking.sceneName);
		Assert.Equal (timer, Game.timerUI.activeSelf);
	}

	[Fact]
	public void EachMenuChoiceStoresItsModeAndShowsThePlayButton ()
	{
		Menu ();
		Choose (Nav.LoadFreeRoamLevel);
		AssertGameScene (0, "Free Roam Mode", false);
		Choose (Nav.BackToMainMenu);
		Choose (Nav.LoadTimeLevel);
		AssertGameScene (2, "Time Mode", true);
		Choose (Nav.BackToMainMenu);
		Choose (() => Nav.LoadSurivalLevel (3));
		AssertGameScene (1, "Survival Mode", true);
		Assert.Equal (3, PlayerPrefs.GetInt ("enemyCount"));
		Choose (Nav.BackToMainMenu);
		Choose (Nav.LoadLevelSelect);
		Assert.Equal ("level_select", Application.loadedLevelName);
		Choose (() => Nav.LoadLevel (1));
		AssertGameScene (3, "Level Mode", false);
	}

	[Fact]
	public void TimeAttackCountsDownFrom250SecondsToLevelComplete ()
	{
		Menu ();
		Choose (Nav.LoadTimeLevel);
		Play ();
		// With Play's 0.1 s, 9.9 s have run since the play button, and the 250-second clock reads
		// 04 : 00.
		Host.Run (9.8f);
		Assert.Equal ("04 : 00", Game.timerText.text);
		Hit (3);
		// The run must not end within these 239 seconds but must end within one more, and the
		// single hit's 100 then becomes the high score.
		Host.Run (239);
		Assert.False (Game.gameOverUI.activeSelf);
		Host.Run (1);
		Assert.True (Game.gameOverUI.activeSelf);
		Assert.Equal ("LEVEL COMPLETE", Game.gameOverUITitle.text);
		Assert.Equal (100, PlayerPrefs.GetInt ("high_score"));
	}

	[Fact]
	public void ALevelWaitsForItsMissionThenCompletesAndUnlocksTheNext ()
	{
		PlayerPrefs.SetInt ("level_2", 1);
		Menu ();
		SelectLevel (2);
		var stage = LevelStageManager.Instance;
		// Only level 2's own obstacle set, at index 1, is active.
		Assert.Equal ("Obstacles2", Assert.Single (stage.levelsObstacles, o => o.activeSelf).name);
		Assert.Equal ("Avoid the puppies and get 400 score to complete the level", stage.missionObjectivesDescription.text);
		Play ();
		// levelEnemyCount [1] is 1 + 1 / 4 = 1 dog.
		Assert.Equal (stage.levelEnemyCount [1], Game.dogChasers.Count (d => d.activeSelf));
		Assert.Equal (stage.startPositions [1].transform.position, Player.transform.position);
		// The level waits, paused, behind its mission dialog. Four hits reach the 400 target, yet
		// no result shows until StartLevelModeGame restores the time scale.
		Assert.Equal (0, Time.timeScale);
		while (Game.score < 400)
			Hit (3);
		Host.Run (1.1f);
		Assert.False (Game.gameOverUI.activeSelf);
		Game.StartLevelModeGame ();
		Assert.Equal (1, Time.timeScale);
		Host.Run (1.1f);
		Assert.Equal ("LEVEL COMPLETE", Game.gameOverUITitle.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("level_3"));
		// Level 2 unlocks level 3 and offers a next level; level 15, the last, offers none.
		Assert.True (Game.btnNextLevel.activeSelf);

		PlayerPrefs.SetInt ("level_15", 1);
		Choose (Nav.BackToMainMenu);
		SelectLevel (15);
		CompleteLevel ();
		Assert.Equal ("LEVEL COMPLETE", Game.gameOverUITitle.text);
		Assert.False (Game.btnNextLevel.activeSelf);
	}

	[Fact]
	public void AFastHitOnADominoScores100WithAHudTextThatFades ()
	{
		FreeRoam ();
		Hit (0.5f);
		// First a hit that is too slow, then a fast one by the game manager's object rather than
		// the cat: neither scores.
		Hit (3, Game.gameObject);
		Assert.Equal (0, Game.score);
		Hit (3);
		Assert.Equal ("100", Game.scoreText.text);
		var hudText = Object.FindObjectOfType<CHudText> ();
		Assert.Equal ("+100", hudText.text.text);
		Assert.Same (HudRootCon.go.transform, hudText.transform.parent);
		// A fast domino striking another scores as well, bringing the total to 200.
		Hit (3, Object.FindObjectsOfType<CScoreScript> () [1].gameObject);
		Assert.Equal ("200", Game.scoreLabel.text);
		Host.Run (1.1f);
		Assert.False (hudText);
	}

	[Fact]
	public void AGameOverShowsTheOldBestAndSavesOnlyABetterScore ()
	{
		Survival (1);
		Hit (3);
		Caught ();
		Assert.Equal ("100", Game.scoreLabel.text);
		// The game-over panel shows the best score before this run, 0, while 100 is already saved.
		// A worse run later keeps 100.
		Assert.Equal ("0", Game.highScoreLabel.text);
		Assert.Equal (100, PlayerPrefs.GetInt ("high_score"));
		Choose (Nav.RestartLevel);
		Play ();
		Caught ();
		Assert.Equal ("0", Game.scoreLabel.text);
		Assert.Equal ("100", Game.highScoreLabel.text);
		Assert.Equal (100, PlayerPrefs.GetInt ("high_score"));
	}

	[Fact]
	public void TheJoystickMovesAndTurnsTheCatAndTheJumpAxisJumps ()
	{
		FreeRoam ();
		Stick.verticalValue = 0.05f;
		Host.Run (1);
		Assert.Equal (0, Player.transform.position.z);
		Stick.verticalValue = 1;
		Host.Run (1);
		Assert.InRange (Player.transform.position.z, 11, 13);
		Stick.verticalValue = 0;
		Stick.horizontalValue = 1;
		Host.Run (0.5f);
		// forward.x is the sine of the turn about y, so 0.7 to 0.8 means roughly 44 to 53 degrees
		// in half a second.
		Assert.InRange (Player.transform.forward.x, 0.7f, 0.8f);
		Stick.horizontalValue = 0;
		Host.SetAxis ("Jump", 1);
		Host.Run (0.1f);
		Host.SetAxis ("Jump", 0);
		Host.Run (0.3f);
		// The jump carries the cat above 1 unit, and the host's gravity and ground plane bring it
		// back near y = 0.
		Assert.True (Player.transform.position.y > 1);
		Host.Run (3);
		Assert.InRange (Player.transform.position.y, 0, 0.5f);
	}

	[Fact]
	public void TheKeyboardMoverMovesAndTurnsTheBodyAndRestsWhileOff ()
	{
		var cat = new GameObject ("Cat");
		var body = cat.AddComponent<Rigidbody> ();
		cat.AddComponent<CatController> ();
		Host.SetAxis ("Vertical", 1);
		Host.Run (1);
		Assert.InRange (body.position.z, 11, 13);
		Host.SetAxis ("Vertical", 0);
		Host.SetAxis ("Horizontal", 1);
		Host.Run (0.25f);
		Assert.InRange (cat.transform.forward.x, 0.6f, 0.8f);
		Assert.False (body.isKinematic);
		cat.SetActive (false);
		Assert.True (body.isKinematic);
	}

	[Fact]
	public void TheCatWalksRidesTheBoardAndJumpsOffIt ()
	{
		FreeRoam ();
		var cat = Player.GetComponent<CatAnimationController> ();
		var board = cat.boardController;
		Stick.verticalValue = 1;
		Host.Run (0.1f);
		Assert.True (cat.animation.GetBool ("isWalking"));
		Stick.verticalValue = 0;
		Host.Run (0.1f);
		Assert.False (cat.animation.GetBool ("isWalking"));
		// A dog's collider leaves the board alone. The cat's mounts it, parenting the board to the
		// cat and lifting the model by 0.1.
		board.gameObject.SendMessage ("OnTriggerEnter", Game.dogChasers [0].GetComponent<Collider> ());
		Assert.True (board.transform.parent == null);
		board.gameObject.SendMessage ("OnTriggerEnter", Player.GetComponent<Collider> ());
		Assert.Same (Player.transform, board.transform.parent);
		Assert.Equal (0.1f, cat.animation.transform.localPosition.y);
		Host.SetAxis ("Jump", 1);
		Host.Run (0.1f);
		// Pressed while riding, right after the Jump axis was held, the jump drops the board to
		// the ground and leaves isJumping false.
		cat.onJumpPressed ();
		Assert.False (cat.animation.GetBool ("isJumping"));
		Assert.True (board.transform.parent == null);
		Assert.Equal (0, board.transform.position.y);
		Host.SetAxis ("Jump", 0);
		Host.Run (2);
		board.gameObject.SendMessage ("OnTriggerEnter", Player.GetComponent<Collider> ());
		// After two seconds with Jump released, the same press while riding sets isJumping and
		// returns the model to y = 0.
		cat.onJumpPressed ();
		Assert.True (cat.animation.GetBool ("isJumping"));
		Assert.True (board.transform.parent == null);
		Assert.Equal (0, cat.animation.transform.localPosition.y);
	}

	[Fact]
	public void TheSavedSkinAndHatAreApplied ()
	{
		FreeRoam ();
		Assert.DoesNotContain (HatManager.Instance.accessoryList, h => h.activeSelf);
		PlayerPrefs.SetInt ("storeItemActiveIndex", 1);
		PlayerPrefs.SetInt ("storeHatActiveIndex", 2);
		// Restarting reloads the level, where the saved skin and hat indexes are read.
		Choose (Nav.RestartLevel);
		var skins = SkinManager.Instance;
		Assert.All (skins.body.materials, m => Assert.Same (skins.bikeSkins [1], m.mainTexture));
		Assert.Equal (new [] { false, false, true }, HatManager.Instance.accessoryList.Select (h => h.activeSelf));
	}

	[Fact]
	public void TheGameNavigatesPausesRestartsAndQuits ()
	{
		FreeRoam ();
		var nav = Nav;
		nav.PauseGame (true);
		Assert.Equal (0, Time.timeScale);
		Assert.True (nav.pauseUI.activeSelf);
		nav.PauseGame (false);
		Assert.Equal (1, Time.timeScale);
		Assert.False (nav.pauseUI.activeSelf);
		var game = Game;
		Choose (nav.RestartLevel);
		// The reload destroyed the old manager, so the reference now tests false; free roam has no
		// level stage.
		Assert.False (game);
		Assert.False (Object.FindObjectOfType<LevelStageManager> ());
		Nav.PauseGame (true);
		Choose (Nav.BackToMainMenu);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("main_menu", Application.loadedLevelName);
		SelectLevel (1);
		Choose (Nav.RestartLevel);
		Assert.True (LevelStageManager.Instance);
		Assert.Equal (1, LevelStageManager.Instance.currentLevel);
		for (int level = 2; level <= 16; level++)
			Choose (Nav.NextLevel);
		Assert.Equal (15, LevelStageManager.Instance.currentLevel);
		Nav.Exit ();
		Assert.True (Host.quit);
	}

	[Fact]
	public void TheMenuAndEachModeAreLoggedAsScreenViews ()
	{
		Menu ();
		Choose (() => Nav.LoadSurivalLevel (1));
		var hits = Regex.Matches (log.ToString (), "screen view: (.*)").Select (m => m.Groups [1].Value.Trim ());
		Assert.Equal (new [] { "Main Menu", "Survival Mode" }, hits);
	}
}
