// The start: registers the scenes, loads scene 0 and plays one short session as a user would, printing
// what the screen shows after each step on lines that begin with "====".
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

// Scenes are registered before any Host.Load, which looks up each builder by its build index.
Scenes.Register ();
Host.Load (0);
// 1.5 seconds is 75 frames of 0.02 s, enough for the splash to hand over to main_menu.
Host.Run (1.5f);
Screen ("the splash");

// The load is asynchronous. The host completes it at the start of the next frame, so Run comes
// before the screen is read.
Object.FindObjectOfType<CNavigation> ().LoadSurivalLevel (2);
Host.Run (1);
Screen ("survival with 2 dogs chosen");

Loading_Manager.Instance.Show_Ad_Now ();
Host.Run (1);
Screen ("the play button and its ad");

var player = CGameManager.Instance.playerGO;
var joystick = Object.FindObjectOfType<Joystick> ();
joystick.verticalValue = 1;
Host.Run (1);
Screen ("the joystick pushed forward for a second");

var domino = Object.FindObjectOfType<CScoreScript> ().gameObject;
domino.SendMessage ("OnCollisionEnter", new Collision { gameObject = player, relativeVelocity = player.GetComponent<Rigidbody> ().velocity });
joystick.verticalValue = 0;
Host.Run (0.5f);
Screen ("the cat hit a domino");

CGameManager.Instance.dogChasers [0].SendMessage ("OnTriggerEnter", player.GetComponent<Collider> ());
Host.Run (0.5f);
Screen ("a dog touched the cat");

Object.FindObjectOfType<CNavigation> ().BackToMainMenu ();
Host.Run (1);
Screen ("back to the menu");

Object.FindObjectOfType<CNavigation> ().Exit ();
Host.Run (1);
System.Console.WriteLine ("==== exit: " + (Host.quit ? "the game has quit" : "still running"));

static void Screen (string step)
{
	var shown = "scene " + Application.loadedLevelName;
	if (Loading_Manager.Instance.Button_Screen.activeSelf)
		shown += ", play button";
	var game = CGameManager.Instance;
	// By Unity's null rule, this bool test also treats a manager destroyed with its scene as
	// absent.
	if (game) {
		shown += ", mode " + game.tracking.sceneName;
		shown += ", timer " + (game.timerUI.activeSelf ? game.timerText.text : "hidden");
		shown += ", score " + game.score;
		if (game.gameOverUI.activeSelf)
			shown += ", " + game.gameOverUITitle.text + ": score " + game.scoreLabel.text + ", high score " + game.highScoreLabel.text + ", time " + game.timeLabel.text;
	}
	System.Console.WriteLine ("==== after " + step + ": " + shown);
}
