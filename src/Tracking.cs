/*
 * Sends a view event and a screen view to Google Analytics with sceneName. Start logs on its own
 * in every scene except game_level; there, CGameManager sets sceneName to the mode text and calls
 * LogScreen.
 */
using UnityEngine;

public class Tracking : MonoBehaviour {

	public static Tracking Instance;
	public GoogleAnalyticsV4 analytics;
	public string sceneName = string.Empty;

	void Awake(){
		if (Instance == null) {
			Instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		if(!Application.loadedLevelName.ToLower().Equals("game_level") && analytics){
			LogScreen ();
		}
	}
	public void LogScreen() {
		LogEvent ("View", "Load", sceneName);
	}
	private void LogEvent(string category, string action, string value) {
		Debug.Log ("Screen loaded: "+sceneName +" : "+Application.loadedLevelName);
		analytics.LogEvent(category, action, value, 1);
		analytics.LogScreen(value);
	}

}
