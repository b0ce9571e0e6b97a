/*
 * Floating score text: it sets its label and destroys its own GameObject once the fade-out clip's
 * length has passed.
 */
using UnityEngine;
using UnityEngine.UI;
public class CHudText : MonoBehaviour {
	public AnimationClip fadeOutAnim;
	public Text text;
	// Use this for initialization
	void Start () {
		Invoke ("autoDestruct" , fadeOutAnim.length);
	}
	void autoDestruct(){
		Destroy (gameObject);
	}
	public void setText(string value){
		text.text = value;
	}
}
