// The engine's scenes, built in code: each build index makes the objects that its scene holds, with
// their fields wired as the scene would hold them.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Host.Load runs a builder only after it has cleared the last scene. It wakes the built scripts
/// once the builder returns, so a builder may add scripts before wiring the fields they read in
/// Awake.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sizes the four per-level arrays; level n reads index n - 1.
	/// </summary>
	public const int Levels = 15;
	public const int Dogs = 4;

	public static void Register ()
	{
		Host.Register (0, "splash", Splash);
		Host.Register (1, "main_menu", MainMenu);
		// Build indexes 2 and 4 report the same scene name, game_level; only index 4 adds the
		// level stage.
		Host.Register (2, "game_level", () => GameLevel (false));
		Host.Register (3, "level_select", () => Make ("Navigation").AddComponent<CNavigation> ());
		Host.Register (4, "game_level", () => GameLevel (true));
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject (name);
		// Set before any script is added, so the scripts of an object made inactive wake only at
		// its first SetActive (true).
		go.SetActive (active);
		if (parent)
			go.transform.parent = parent.transform;
		return go;
	}

	static Text Label (string name, GameObject parent) => Make (name, parent).AddComponent<Text> ();

	static GameObject UI (string name, GameObject parent = null, bool active = true)
	{
		var go = Make (name, parent, active);
		go.AddComponent<RectTransform> ();
		return go;
	}

	static void Splash ()
	{
		var go = Make ("Loading_Manager");
		var manager = go.AddComponent<Loading_Manager> ();
		go.AddComponent<Ad> ();
		go.AddComponent<DontDestroy_OnLOad> ();
		manager.Loading_Screen = UI ("Loading_Screen", go);
		manager.Black_Screen = UI ("Black_Screen", go, false);
		manager.Button_Screen = UI ("Button_Screen", go, false);
		manager.Store_Screen = UI ("Store_Screen", go, false);
		Make ("Splash").AddComponent<SplashInit> ();
		Make ("Music").AddComponent<CMusic> ();
	}

	/// <summary>
	/// The game level passes an empty name, and its mode's label takes its place: the tests expect
	/// names such as Survival Mode there.
	/// </summary>
	static Tracking AddTracking (string sceneName)
	{
		var go = Make ("Tracking");
		var tracking = go.AddComponent<Tracking> ();
		tracking.analytics = go.AddComponent<GoogleAnalyticsV4> ();
		tracking.sceneName = sceneName;
		return tracking;
	}

	static void MainMenu ()
	{
		Make ("Navigation").AddComponent<CNavigation> ();
		AddTracking ("Main Menu");
		Make ("LoadingHelper").AddComponent<LoadingHelper> ();
		Make ("Music").AddComponent<CMusic> ();
	}

	static void GameLevel (bool levelMode)
	{
		var game = Make ("GameManager").AddComponent<CGameManager> ();
		var hud = UI ("HUD");
		hud.AddComponent<HudRootCon> ();
		game.scoreText = Label ("Score", hud);
		game.timerUI = UI ("TimerUI", hud);
		game.timerText = Label ("Timer", game.timerUI);
		game.gameOverUI = UI ("GameOverUI", hud, false);
		game.gameOverUITitle = Label ("Title", game.gameOverUI);
		game.scoreLabel = Label ("ScoreLabel", game.gameOverUI);
		game.highScoreLabel = Label ("HighScoreLabel", game.gameOverUI);
		game.timeLabel = Label ("TimeLabel", game.gameOverUI);
		game.btnNextLevel = UI ("NextLevelButton", game.gameOverUI, false);
		game.tracking = AddTracking ("");

		// The HUD text prefab is an asset: built inactive, so only its clones wake.
		var prefab = UI ("HudText", null, false);
		var hudText = prefab.AddComponent<CHudText> ();
		hudText.text = prefab.AddComponent<Text> ();
		// A one-second fade: the tests find the clone gone 1.1 seconds after it appears.
		hudText.fadeOutAnim = new AnimationClip { length = 1 };
		game.hudTextPrefab = prefab;

		var player = Make ("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody> ();
		player.AddComponent<Collider> ();
		var joystick = UI ("Joystick", hud).AddComponent<Joystick> ();
		// One joystick feeds both the mover and the animation script.
		player.AddComponent<CCharacterController> ().mJoystick = joystick;
		var model = Make ("Model", player);
		var cat = player.AddComponent<CatAnimationController> ();
		cat.animation = model.AddComponent<Animator> ();
		cat.joystick = joystick;
		cat.characterController = player.AddComponent<ThirdPersonCharacter> ();
		var board = Make ("Board");
		board.transform.position = new Vector3 (0, 0, -3);
		cat.boardController = board.AddComponent<CAttachScript> ();
		cat.boardController.catController = cat;
		var skins = player.AddComponent<SkinManager> ();
		// Three skins for two material slots. The saved skin index picks the texture that both of
		// the body's materials show.
		skins.bikeSkins = new [] { new Texture (), new Texture (), new Texture () };
		skins.body = model.AddComponent<SkinnedMeshRenderer> ();
		skins.body.sharedMaterials = new [] { new Material (), new Material () };
		player.AddComponent<HatManager> ().accessoryList = new [] { Make ("Hat0", model), Make ("Hat1", model), Make ("Hat2", model) };
		game.playerGO = player;

		game.dogChasers = new GameObject[Dogs];
		for (int i = 0; i < Dogs; i++) {
			// Chasers start inactive, in a row at z = 20 with x = i * 4 - 6, that is -6, -2, 2 and
			// 6. Survival with two dogs finds two of them active.
			var dog = game.dogChasers [i] = Make ("Dog" + i, null, false);
			dog.transform.position = new Vector3 (i * 4 - 6, 0, 20);
			dog.AddComponent<Collider> ();
			dog.AddComponent<CEnemy> ();
		}
		for (int i = 0; i < 6; i++) {
			// Six dominoes one unit apart, from z = 6 to z = 11.
			var domino = Make ("Domino" + i);
			domino.tag = "domino";
			domino.transform.position = new Vector3 (0, 0, 6 + i);
			domino.AddComponent<Rigidbody> ();
			domino.AddComponent<CScoreScript> ();
		}
		Make ("Navigation").AddComponent<CNavigation> ().pauseUI = UI ("PauseUI", hud, false);
		Make ("Shop").AddComponent<ShopHelper> ();
		if (levelMode)
			LevelStage (hud);
	}

	static void LevelStage (GameObject hud)
	{
		var stage = Make ("LevelStageManager").AddComponent<LevelStageManager> ();
		stage.levelsObstacles = new GameObject[Levels];
		stage.startPositions = new GameObject[Levels];
		stage.levelEnemyCount = new int[Levels];
		stage.missionPointsTarget = new int[Levels];
		for (int i = 0; i < Levels; i++) {
			// Every obstacle set starts inactive, and a chosen level shows only its own.
			stage.levelsObstacles [i] = Make ("Obstacles" + (i + 1), null, false);
			stage.startPositions [i] = Make ("Start" + (i + 1));
			// Starts step right and back: level 1 at (-7, 0, 0), level 15 at (7, 0, -14).
			stage.startPositions [i].transform.position = new Vector3 (i - 7, 0, -i);
			// Integer division gives levels 1 to 4 one dog, 5 to 8 two, 9 to 12 three and 13 to 15
			// four, which never exceeds the Dogs pool.
			stage.levelEnemyCount [i] = 1 + i / 4;
			// Level 1 needs 300 points, level 2 needs 400 and level 15 needs 1700.
			stage.missionPointsTarget [i] = 300 + 100 * i;
		}
		stage.missionObjectivesDialog = UI ("MissionDialog", hud);
		stage.missionObjectivesDescription = Label ("MissionText", stage.missionObjectivesDialog);
	}
}
