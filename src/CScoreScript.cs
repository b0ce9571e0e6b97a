/*
 * Adds 100 points when the player or a domino hits this object with a relative speed above 1.
 */
using UnityEngine;

public class CScoreScript : MonoBehaviour {

	void OnCollisionEnter(Collision other)
	{
		if ((other.gameObject.tag.ToLower ().Equals ("player") || other.gameObject.tag.ToLower().Equals("domino"))) {
			//if impact velocity is very high
			if (other.relativeVelocity.magnitude > 1) {
				CGameManager.Instance.addScore(100);
			}
		}
	}
}
