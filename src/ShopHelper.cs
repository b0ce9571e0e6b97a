/*
 * Flags a pending store visit and loads scene 1, where LoadingHelper reads the flag and opens the
 * store.
 */
using UnityEngine;

public class ShopHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public void GoToStore(){
		PlayerPrefs.SetInt ("PendingStoreGoto", 1);
		Loading_Manager.Instance.Load_Level(1 , 1 , false);
	}

}
