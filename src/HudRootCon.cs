/*
 * Publishes its GameObject in Awake as the parent for floating score text.
 */
using UnityEngine;

public class HudRootCon : MonoBehaviour {
	public static GameObject go;
	void Awake () {
		go = gameObject;
	}
}
