/*
 * Sets up level mode. It reads the level to play from level_loaded, turns on that level's obstacle
 * group and writes the level's score target into the mission text. CGameManager reads these
 * per-level arrays at currentLevel minus one.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelStageManager : MonoBehaviour {
	public static LevelStageManager Instance;	
	public GameObject[] levelsObstacles;
	public GameObject[] startPositions;
	public int[] levelEnemyCount;
	public int[] missionPointsTarget;
	public int currentLevel = 1;
	public GameObject missionObjectivesDialog;
	public Text missionObjectivesDescription;
	void Awake(){
		if( Instance == null ){
			Instance =this;
		}
	}

	void Start () {
		currentLevel = PlayerPrefs.GetInt ("level_loaded", 1);
		initLevel ();

	}

	void initLevel(){
		if (levelsObstacles != null) {			
			for (int i = 0; i < levelsObstacles.Length; i++) {
				// Element i holds level i + 1; for example, level 2 enables levelsObstacles[1].
				int levelIndex = i + 1;
				if (levelIndex == currentLevel) {
					levelsObstacles [i].SetActive (true);
					missionObjectivesDescription.text = string.Format("Avoid the puppies and get {0} score to complete the level",missionPointsTarget [i]);
				}
			}
		}
	}
}
