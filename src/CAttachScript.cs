/*
 * Parents this object to the player when the player's collider enters its trigger, and releases it
 * on request, telling the cat animation controller of each change.
 */
using UnityEngine;

public class CAttachScript : MonoBehaviour {
	public CatAnimationController catController;
	bool isAttached = false;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag.ToLower().Equals("player") && isAttached == false){
			isAttached = true;
			transform.parent = other.gameObject.transform;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			catController.isAttachedToBoard ();
		}
	}
	public void shouldDetach(){
		if (isAttached) {
			this.transform.parent = null;
			isAttached = false;
			catController.isDetachedFromBoard ();
			//Force on ground
			Vector3 pos = transform.position;
			// After unparenting, the object is put back at world height zero.
			pos.y = 0;
			transform.position = pos;
		}
	}
}
