/*
 * Shows the hat saved as storeHatActiveIndex and hides every other one.
 */
using UnityEngine;

public class HatManager : MonoBehaviour {

	public static HatManager Instance;
	public GameObject[] accessoryList;

	void Awake(){
		if (Instance == null) {
			Instance = this;
		}
		// The default -1 matches no index, so with nothing saved all hats stay hidden.
		int index = PlayerPrefs.GetInt ("storeHatActiveIndex", -1);
		applyAccessoryByID (index);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	public void applyAccessoryByID(int id){
		for (int i = 0; i < accessoryList.Length; i++) {
			if (i == id) {
				accessoryList [i].SetActive (true);
			} else {
				accessoryList [i].SetActive (false);
			}
		}
	}

}
