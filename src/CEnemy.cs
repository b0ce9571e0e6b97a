/*
 * Ends the game through CGameManager when an object tagged player, in any letter case, enters this
 * trigger.
 */
using UnityEngine;

public class CEnemy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag.ToLower().Equals ("player")) {
			CGameManager.Instance.gameOver();
		}
	}
}
