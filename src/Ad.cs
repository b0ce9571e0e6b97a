/*
 * Keeps one interstitial ad loaded for the game and shows it between scenes, unless the no-ads
 * purchase flag is set. Start requests the first ad. ShowInterstitial shows the ad if it is
 * loaded; otherwise it calls HideBlackScreen at once, which hides Loading_Manager's black screen
 * and starts the level. Closing the ad or failing to load it drops the ad and requests a new one.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

/// <summary>
/// Holds one shared interstitial; it is rebuilt after every close or load failure, and after the
/// component is disabled, so each show uses a fresh ad object with its handlers.
/// </summary>
public class Ad : MonoBehaviour {
	public static InterstitialAd interstitial;
	/// <summary>
	/// Set in Start from the same GameObject; every static handler and HideBlackScreen reads it, so
	/// Start must run before any of them.
	/// </summary>
	public static Loading_Manager LM;

	void OnDisable() {
		if(interstitial != null){
			interstitial.OnAdOpening -= Interstitial_OnAdOpening;
			interstitial.OnAdClosed -= Interstitial_OnAdClosed;
			interstitial.OnAdLoaded -= Interstitial_OnAdLoaded;
			interstitial.OnAdFailedToLoad -= Interstitial_OnAdFailedToLoad;
			// Cleared so that the next RequestInterstitial builds a new ad instead of doing
			// nothing.
			interstitial = null;
		}
	}
	private static string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	private static void Interstitial_OnAdLoaded(object sender, System.EventArgs e) {}
	private static void Interstitial_OnAdFailedToLoad(object sender, System.EventArgs e) {
		HideBlackScreen ();
		interstitial = null;
		RequestInterstitial ();
	}
	private static void Interstitial_OnAdClosed(object sender, System.EventArgs e) {
		HideBlackScreen ();
		// Dropping the reference first is required, because RequestInterstitial does nothing while
		// interstitial is non-null.
		interstitial = null;
		RequestInterstitial ();
	}
	private static void Interstitial_OnAdOpening(object sender, System.EventArgs e) {		
		LM.Black_Screen.SetActive (false);
	}


	// Use this for initialization
	void Start () {
		LM = GetComponent<Loading_Manager> ();
		if(PlayerPrefs.GetInt("Purchase_No_Ads" , 0) == 0 ){
			RequestInterstitial ();
		}
	}

	private static AdRequest createAdRequest(){
		return new AdRequest.Builder()
			.Build();
	}
	public static void RequestInterstitial() {
		print ("Requesting Interestial");
		if (interstitial == null) {
			interstitial = new InterstitialAd(adUnitId);
			interstitial.OnAdOpening += Interstitial_OnAdOpening;
			interstitial.OnAdClosed += Interstitial_OnAdClosed;
			interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
			interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
			interstitial.LoadAd(createAdRequest());
		}
		}
	public static void HideBlackScreen(){
		LM.Black_Screen.SetActive (false);
		if (CGameManager.Instance) {
			CGameManager.Instance.startLevel ();
		}
	}
	public static void ShowInterstitial(){
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			HideBlackScreen ();	
		}	
		if(PlayerPrefs.GetInt("Purchase_No_Ads" , 0) == 0 ){
		print ("ShowInterestial() Called");
		if(interstitial != null){
			if(interstitial.IsLoaded()) {
				interstitial.Show();
			}else{
					HideBlackScreen();
			}
		}else{
				HideBlackScreen();
		}
		}else{
			HideBlackScreen ();
		}
		}


}
