/*
 * Handles menu buttons. Each button saves the chosen mode, level or enemy count in PlayerPrefs,
 * which the next scene's managers read back, and asks Loading_Manager to load a scene by build
 * index. Index 2 serves free roam, time and survival, 4 serves level mode, 1 is the main menu and
 * 3 is level select.
 */
using UnityEngine;

public class CNavigation : MonoBehaviour {
	public GameObject pauseUI;
	// Use this for initialization
	void Start () {
	
	}
	
	public void LoadFreeRoamLevel(){		
		PlayerPrefs.SetInt ("game_mode", 0);
		// The true flag makes Loading_Manager show its button screen after loading; it is used for
		// game scenes.
		Loading_Manager.Instance.Load_Level(2 , 0.5f , true);
	}
	public void LoadTimeLevel(){
		PlayerPrefs.SetInt ("game_mode", 2);
		Loading_Manager.Instance.Load_Level(2 , 0.5f , true);
	}
	public void LoadLevelSelect(){
		PlayerPrefs.SetInt ("game_mode", 3);
		Loading_Manager.Instance.Load_Level(3 , 0.5f , false);
	}
	public void LoadSurivalLevel(int count){
		PlayerPrefs.SetInt ("enemyCount", count);
		PlayerPrefs.SetInt ("game_mode", 1);
		Loading_Manager.Instance.Load_Level(2 , 0.5f , true);
	}	
	/// <summary>
	/// Level select: starts level mode at an open level; level 1 always is, any other once
	/// "level_N" is saved.
	/// </summary>
	public void LoadLevel(int level){
		if (level == 1 || PlayerPrefs.GetInt ("level_" + level, 0) == 1) {
			PlayerPrefs.SetInt ("level_loaded", level);
			Loading_Manager.Instance.Load_Level(4 , 0.5f , true);
		}
	}
	public void BackToMainMenu(){
		Time.timeScale = 1;
		Loading_Manager.Instance.Load_Level(1 , 0.5f , false);
	}	
	public void RestartLevel(){
		Time.timeScale = 1;		
		int currentLevel = PlayerPrefs.GetInt("level_loaded" , 1);
		PlayerPrefs.SetInt ("level_loaded", currentLevel);
		int currentGameMode = PlayerPrefs.GetInt ("game_mode", 0);
		// Level mode (3) reloads scene 4 with the saved level_loaded; every other mode reloads
		// scene 2.
		if (currentGameMode == 3) {
			Loading_Manager.Instance.Load_Level(4 , 0.5f , true);
		}else{
			Loading_Manager.Instance.Load_Level(2 , 0.5f , true);
		}
	}
	public void PauseGame(bool pause){
		if (pause) {
			Time.timeScale = 0;
			pauseUI.SetActive (true);
		} else {
			Time.timeScale = 1;
			pauseUI.SetActive (false);
		}
	}
    public void NextLevel(){
        int currentLevel = PlayerPrefs.GetInt("level_loaded", 1);
        // Level 15 is the cap, so NextLevel from level 15 reloads level 15.
        if (currentLevel < 15) {
            PlayerPrefs.SetInt ("level_loaded", (currentLevel+1));
        }
        Loading_Manager.Instance.Load_Level(4, 0.5f, true);
	}
	public void Exit(){
		Application.Quit ();
	}
}
