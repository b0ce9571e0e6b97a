using UnityEngine;

/// <summary>
/// Shows the store screen when its scene loads, if Loading_Manager exists and the game asked for the
/// store through PendingStoreGoto; the request is cleared, so the next visit opens no store.
/// </summary>
public class LoadingHelper : MonoBehaviour {

	void Awake () {
		if (Loading_Manager.Instance && PlayerPrefs.GetInt ("PendingStoreGoto", 0) == 1) {
			Loading_Manager.Instance.Store_Screen.SetActive (true);
			PlayerPrefs.SetInt ("PendingStoreGoto", 0);
		}
	}
	void Start(){
	}
}
