/*
 * Loads scenes behind a loading screen after a delay and shows ads between plays. Load_Level
 * records the target scene and whether it is a game scene, and Load_Now starts the async load.
 * After the load, game scenes show the button screen, while other scenes hide both screens.
 * Show_Ad_Now raises the black screen and picks an interstitial or a Unity video by adType; the ad
 * endings lead to Ad.HideBlackScreen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class Loading_Manager : MonoBehaviour
{
	public enum AdType{
		UnityAdsOnly,
		InterstitialOnly,
		InterstitialAndVideoAds
	};
	public static Loading_Manager Instance;
    AsyncOperation async;
    public GameObject Loading_Screen;
    public GameObject Black_Screen;
    public GameObject Button_Screen;
    public GameObject Store_Screen;
	bool isGameScene;
    int LvlToLoad;
	/// <summary>
	/// Plays counted since the last video; compared with NumOfInterstitialPerVideoAd to choose a
	/// video or an interstitial.
	/// </summary>
	int PlayNumber = 0;
	//Change this to use ad interstitial per video ad
	public int NumOfInterstitialPerVideoAd = 1;
	//Change to the type of ad you want to enable
	public AdType adType = AdType.UnityAdsOnly;
	//Change this for what unity ads integration to use
	public string VideoAdIntegrationID = "defaultZone";
	private string gameId = "YOUR_UNITY_ADS_GAME_ID";
	public string zoneId = "rewardedVideoZone";
	//Change this to enable test mode
	private bool enableTestMode = false;
	// Use this for initialization
	private void initUnityAds(){
		Debug.Log("Initializing Unity Ads.");
			// Initializes only where Unity Ads is supported and only if it has not been
			// initialized yet.
			if(Advertisement.isSupported && !Advertisement.isInitialized){
				Advertisement.Initialize(gameId,enableTestMode);
			Debug.Log("Doing it now! with id: "+gameId);
		}
	}
void Awake(){
		if (Instance == null) {
			Instance = this;
		}
		initUnityAds ();
	}
		
		
    void Start()
    {
		Loading_Screen.SetActive (false);
    }

    public void Load_Level(int LevelNumber, float Delay , bool ShowBlack = false)
    {
		// Read by OnLevelWasLoaded after the new scene loads, so it must be set before the load
		// starts.
		isGameScene = ShowBlack;
        Loading_Screen.SetActive(true);
        LvlToLoad = LevelNumber;
        Invoke("Load_Now", Delay);
    }

    void Load_Now()
    {   
		StartCoroutine(Load_Level_Dynamically(LvlToLoad));              
    }


    IEnumerator Load_Level_Dynamically(int LevelToLoad)
    {
		async = SceneManager.LoadSceneAsync (LevelToLoad);
		while (!async.isDone) {
			print (async.progress);
			yield return null;
		}
    }

	/// <summary>
	/// Runs for each loaded scene; game scenes keep the loading screen up and show the button
	/// screen.
	/// </summary>
	void OnLevelWasLoaded(){		
		if (isGameScene) {
			Button_Screen.SetActive (true);
		} else {
			Loading_Screen.SetActive (false);
			Button_Screen.SetActive (false);
		}
	}
    public void Show_Ad_Now()
    {
		PlayNumber++;
		Black_Screen.SetActive (true);
		Loading_Screen.SetActive (false);
		Button_Screen.SetActive (false);
		if (adType == AdType.InterstitialAndVideoAds) {
			// Example: with NumOfInterstitialPerVideoAd 1, the first play shows an interstitial
			// and the second a video, then the count restarts.
			if (PlayNumber > NumOfInterstitialPerVideoAd) {
				PlayNumber = 0;
				Show_Skippable_Video_Ad ();
			} else {
				Ad.ShowInterstitial ();
			}
		} else if (adType == AdType.InterstitialOnly) {
			Ad.ShowInterstitial ();
		} else if (adType == AdType.UnityAdsOnly) {
			if (PlayNumber > NumOfInterstitialPerVideoAd) {
				PlayNumber = 0;
				Show_Skippable_Video_Ad ();
			} else {
				Ad.ShowInterstitial ();
			}
		}	
    }
	void Show_Skippable_Video_Ad(){
		if(PlayerPrefs.GetInt("Purchase_No_Ads" , 0) == 0 ){
			if(Advertisement.IsReady()){
				ShowOptions options = new ShowOptions {
					resultCallback = Give_Free_Time 
				};
				Advertisement.Show (options);
			}else{
				// With no video ready, it falls back to an interstitial.
				Ad.ShowInterstitial();
			}
		}else{
			// With the no-ads purchase, only the black screen is cleared and the level starts.
			Ad.HideBlackScreen ();
		}
	}
	/// <summary>
	/// Every result ends the ad through Ad.HideBlackScreen, so a skipped or failed video still starts the level.
	/// </summary>
	void Give_Free_Time(ShowResult result){
		switch(result){
		case ShowResult.Finished: 
			Ad.HideBlackScreen ();
			break;
		case ShowResult.Skipped:	
			Ad.HideBlackScreen ();
			break;
		case ShowResult.Failed:	
			Ad.HideBlackScreen ();
			break;
		}
	}
}
