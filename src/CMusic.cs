/*
 * Keeps the first music object alive across scene loads and destroys any later copy.
 */
using UnityEngine;

public class CMusic : MonoBehaviour {
	
	private static CMusic Instance;
	void Awake () {		
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (this);
		}else{
			Destroy (gameObject);
		}
	}
}
