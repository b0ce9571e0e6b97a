/*
 * Runs one play session. Start reads the saved game mode for the timer UI and analytics.
 * startLevel, run from Ad.HideBlackScreen, sets up the enemies, the start position and the
 * repeating once-a-second timer for that mode. The shared isGameOver flag is set by gameOver, by
 * the countdown reaching zero, or by reaching a level's score target. addScore adds points, and
 * onLevelDone stores a new high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGameManager : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged, so other scripts
    /// reach the first one.
    /// </summary>
    public static CGameManager Instance;

    public enum GameMode
    {
        FREE_ROAM = 0,
        SURVIVAL = 1,
        TIME_ATTACK = 2,
		LEVEL = 3
    }

    private GameMode gameMode;

    public int score = 0;
    public GameObject[] dogChasers;

    //HUD
    public Text scoreText;
    public Text timerText;
    public Tracking tracking;
    public GameObject hudTextPrefab;
    public GameObject playerGO;
    public GameObject timerUI;
    public GameObject gameOverUI;
    public Text gameOverUITitle;
    public Text scoreLabel;
    public Text highScoreLabel;
    public Text timeLabel;
    public GameObject btnNextLevel;
    //timers
    private int gameTime= 0;
    private bool isGameStarted = false;
    private bool isGameOver = false;
    private int currentLevel;
    private int _onGoingTime = 0;
    /// <summary>
    /// Countdown length in seconds for TIME_ATTACK. The first tick already subtracts one, so 250
    /// first shows as 04 : 09.
    /// </summary>
    private int reverseTimeTotal = 250;
    void Awake(){
        if (Instance == null) {
            Instance = this;
        }
    }

    void Start () {
        int gameModeIndex = PlayerPrefs.GetInt("game_mode" , 0);
        string gameText = "Free Roam Mode";
        // A value outside 0 to 3 keeps the default text and leaves gameMode at its default,
        // FREE_ROAM, without hiding the timer.
        switch(gameModeIndex){
        case 0:
            gameText = "Free Roam Mode";
            gameMode = GameMode.FREE_ROAM;
            timerUI.SetActive(false);
            break;
        case 1:
            gameText = "Survival Mode";
            gameMode = GameMode.SURVIVAL;
            break;
        case 2:
            gameText = "Time Mode";
            gameMode = GameMode.TIME_ATTACK;
            break;
        case 3:
            gameText = "Level Mode";
            gameMode = GameMode.LEVEL;
            timerUI.SetActive(false);
            break;
        }
        tracking.sceneName = gameText;
        tracking.LogScreen ();
  
    }

    public void startLevel(){
        // This guard makes repeated calls, such as one from each HideBlackScreen, set up the level
        // only once.
        if (isGameStarted == false) {
            isGameStarted = true;
            int gameModeIndex = PlayerPrefs.GetInt ("game_mode", 0);
            int enemyCount = PlayerPrefs.GetInt ("enemyCount", 0);
            gameTime = (int)Time.time;
			switch (gameModeIndex) {
			case 0:
				gameMode = GameMode.FREE_ROAM;
				break;
			case 1:
				gameMode = GameMode.SURVIVAL;
				//Enable the enemies dog chasers
				if (dogChasers != null) {
					// enemyCount comes from the survival menu and must be at most
					// dogChasers.Length.
					for (int i = 0; i < enemyCount; i++) {
						dogChasers [i].SetActive (true);
					}
				}
				InvokeRepeating ("TimerUpdate", 0.0f, 1.0f);
				break;
			case 2:
				gameMode = GameMode.TIME_ATTACK;				
                InvokeRepeating ("ReverseTimerUpdate", 0.0f, 1.0f);
				break;
			case 3:
				currentLevel = LevelStageManager.Instance.currentLevel;
				// Levels are numbered from 1 and the LevelStageManager arrays from 0, so level 3
				// reads index 2.
				int index = currentLevel-1;
				if (dogChasers != null) {
					for (int i = 0; i < LevelStageManager.Instance.levelEnemyCount[index]; i++) {
						dogChasers [i].SetActive (true);
					}
				}
			//Set the player start position
				playerGO.transform.position = LevelStageManager.Instance.startPositions[index].transform.position;
				playerGO.transform.rotation = LevelStageManager.Instance.startPositions[index].transform.rotation;
                    // Level mode stays paused here until StartLevelModeGame sets the time scale
                    // back to 1.
                    Time.timeScale = 0;
				InvokeRepeating ("LevePointsTracking", 0, 1);
				break;
                default:
                        break;
			}
        }
    }
	public void StartLevelModeGame(){
		Time.timeScale = 1;
	}
	void FixedUpdate(){
		
	}

    private void ReverseTimerUpdate(){
        _onGoingTime += 1;
        int ongoingtimeLeft = reverseTimeTotal - _onGoingTime;
        
        int minutes = ongoingtimeLeft / 60;
        // Example: 125 seconds left gives 2 minutes and 5 seconds, shown as 02 : 05.
        int seconds = ongoingtimeLeft % 60;
        
        string minutesString = minutes < 10 ? "0" + minutes.ToString () : minutes.ToString ();
        string secondsString = seconds < 10 ? "0" + seconds.ToString () : seconds.ToString ();
        if (timerText) {
            timerText.text = minutesString + " : " + secondsString;
        }
        if (timeLabel) {			
            timeLabel.text = minutesString + " : " + secondsString + " / 04:00";
        }
        // Reaching zero is the win condition for this mode, so it shows LEVEL COMPLETE rather than
        // GAME OVER.
        if (ongoingtimeLeft <= 0) {
            isGameOver = true;
            CancelInvoke ("ReverseTimerUpdate");
            gameOverUITitle.text = "LEVEL COMPLETE";
            gameOverUI.SetActive (true);
            onLevelDone ();
        }
    }
    
    private void TimerUpdate()
    {		
	if (isGameOver == false) {
		// Whole seconds since the level started, as startLevel records its start in gameTime.
		int gameTimeValue = ((int)(Time.time) - gameTime);
		
		int minutes = gameTimeValue /60;
		int seconds = gameTimeValue % 60;
		
		string minutesString = minutes < 10 ? "0" + minutes.ToString() : minutes.ToString();
		string secondsString = seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();
		if (timerText) {
			timerText.text = minutesString + " : " + secondsString;
		}
		if (timeLabel) {			
			timeLabel.text = minutesString + " : " + secondsString;
		}
	}

    }

    //  survival mode condition = if get caughtr by enemy
    public void gameOver(){
        // isGameOver makes later calls, such as further enemy hits, do nothing; both timers are
        // cancelled whichever mode started one.
        if (isGameOver == false) {
            gameTime = 0;
            isGameOver = true;
            CancelInvoke ("ReverseTimerUpdate");
            CancelInvoke ("TimerUpdate");
            gameOverUITitle.text = "GAME OVER";
            gameOverUI.SetActive (true);
            onLevelDone ();
        }
    }
    //    level mode condition = if player reached a certain point/score
    private void LevePointsTracking(){
		if (gameMode == GameMode.LEVEL) {
			if (isGameOver == false) {
				if (LevelStageManager.Instance != null) {
					int currentLevel = LevelStageManager.Instance.currentLevel;
					int index = currentLevel - 1;
					int missionPoints = LevelStageManager.Instance.missionPointsTarget [index];
					if (score >= missionPoints) {
						CancelInvoke ("LevePointsTracking");
						isGameOver = true;
						// Level 15 is the last with a Next Level button; the unlock key below is
						// written in every case.
						if (currentLevel < 15) {
							btnNextLevel.SetActive (true);
						}
						//unlock next level
						PlayerPrefs.SetInt ("level_" + (currentLevel + 1), 1);
						gameOverUITitle.text = "LEVEL COMPLETE";
						gameOverUI.SetActive (true);
					}
				}
			}
		}

    }
    private void onLevelDone(){
	//Check for high score
		int currentHighScore = PlayerPrefs.GetInt("high_score" , 0);
        scoreLabel.text = score.ToString();
        highScoreLabel.text = currentHighScore.ToString();
        if(score > currentHighScore){
            PlayerPrefs.SetInt("high_score" , score);
        }
    }

	public void addScore(int value){	
		GameObject hudTextObj = (GameObject)GameObject.Instantiate (hudTextPrefab , Vector3.zero , Quaternion.identity);
		if (hudTextObj) {
			// Needs a HudRootCon in the scene, whose Awake sets HudRootCon.go.
			hudTextObj.transform.parent = HudRootCon.go.transform;
			CHudText hudText = hudTextObj.GetComponent<CHudText> ();
			hudText.setText("+"+value.ToString());
			score +=value;
			scoreText.text = score.ToString();
            scoreLabel.text = score.ToString();
			hudTextObj.SetActive (true);
			hudTextObj.GetComponent<RectTransform> ().localPosition = Vector3.zero;

		}
	}

}
