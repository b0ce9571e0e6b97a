using UnityEngine;

/// <summary>
/// Shows the store screen when its scene loads, if Loading_Manager exists.
/// </summary>
public class LoadingHelper : MonoBehaviour {

	void Awake () {
		if (Loading_Manager.Instance) {
			Loading_Manager.Instance.Store_Screen.SetActive (true);
		}
	}
	void Start(){
	}
}
