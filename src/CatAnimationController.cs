using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.ThirdPerson;
/// <summary>
/// Drives the cat animator from the joystick and handles board attach and detach.
/// </summary>
public class CatAnimationController : MonoBehaviour {
	public Animator animation;
	public Joystick joystick;
	public ThirdPersonCharacter characterController;
	public CAttachScript boardController;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		animationControl ();
	}	
	void animationControl(){
		if (joystick) {
			//COR for Walking
			if(joystick.horizontalValue != 0 || joystick.verticalValue != 0){
				animation.SetBool ("isWalking", true);
			}else if(joystick.horizontalValue == 0 && joystick.verticalValue == 0){
				animation.SetBool ("isWalking",false);
			}
		}
	}
	public void onJumpPressed(){
		// Plays the jump animation only when the character is grounded, as only then does it jump;
		// the board is released either way.
		if (characterController.Grounded) {
			animation.SetTrigger ("isJumping");
		}
		boardController.shouldDetach ();
	}
	public void isAttachedToBoard(){
		animation.SetBool ("isAttached",true);
		animation.SetBool ("isWalking",false);
		Vector3 newPos = animation.gameObject.transform.localPosition;
		// Raises the model to 0.1 so it sits on the board; detaching puts it back at 0.
		newPos.y = 0.1f;
		animation.gameObject.transform.localPosition = newPos;
	}
	public void isDetachedFromBoard(){
		animation.SetBool ("isAttached",false);
		animation.gameObject.transform.localPosition = Vector3.zero;
	}
}
