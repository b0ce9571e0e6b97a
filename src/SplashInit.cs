/*
 * After a short delay, loads the main menu scene through Loading_Manager.
 */
using UnityEngine;

public class SplashInit : MonoBehaviour {	
	public float delay = 0.2f;
	void Start () {
		Invoke ("autoLoad", delay);
	}
	
	void autoLoad(){
		Loading_Manager.Instance.Load_Level(1 , 0.5f , false);
	}
}
