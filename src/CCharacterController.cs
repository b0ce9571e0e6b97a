/*
 * Drives a Rigidbody character each physics step from joystick input. It turns by a tracked target
 * rotation, sets forward speed, and applies a jump or a steady downward pull, then writes the
 * local velocity as world velocity. A Rigidbody is required; without one, Start only logs an
 * error.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CCharacterController : MonoBehaviour {

	[System.Serializable]
	public class MoveSettings
	{
		public LayerMask ground;
		public float forwardVel = 12;
		public float rotateVel = 100;
		public float jumpVel = 25;
		public float distToGround = 0.5f;
	}
	[System.Serializable]
	public class PhysSettings
	{
		public float downAccel = 0.75f;
	}
	[System.Serializable]
	public class InputSettings
	{
		public float inputDelay = 0.1f;
		public string FORWARD_AXIS = "Vertical";
		public string TURN_AXIS = "Horizontal";
		public string JUMP_AXIS = "Jump";
	}

	public Joystick mJoystick;

	//vars
	Quaternion targetRotation;
	Rigidbody rBody;
	float forwardInput , turnInput , jumpInput;
	
	
	public Quaternion TargetRotation{
		get{ return targetRotation; }
	}	
	public MoveSettings moveSettings = new MoveSettings();
	public PhysSettings physSettings = new PhysSettings();
	public InputSettings inputSettings = new InputSettings();

	Vector3 velocity = Vector3.zero;

	bool Grounded()
	{
		return Physics.Raycast(transform.position, Vector3.down, moveSettings.distToGround, moveSettings.ground);
	}
	// Use this for initialization
	void Start () {
		targetRotation = transform.rotation;
		if (GetComponent<Rigidbody> ()) {
			rBody = GetComponent<Rigidbody> ();

		} else {
			Debug.LogError ("You need to attach a Rigidbody.");
		}
		forwardInput = turnInput = jumpInput = 0;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void FixedUpdate()
	{
		GetInput ();
		Turn ();
		Run ();
		Jump ();
		// velocity is kept in local space, so TransformDirection makes z the facing direction; for
		// example, velocity (0, 0, 12) moves 12 units per second along transform.forward.
		rBody.velocity = transform.TransformDirection (velocity);
	}

	void GetInput()
	{
		forwardInput = Input.GetAxis (inputSettings.FORWARD_AXIS);
		turnInput = Input.GetAxis (inputSettings.TURN_AXIS);
		jumpInput = Input.GetAxisRaw (inputSettings.JUMP_AXIS);
		//comment to return manual keybaord inputs
		forwardInput = mJoystick.verticalValue;
		turnInput = mJoystick.horizontalValue;
	}

	void Turn()
	{
		if (Mathf.Abs (turnInput) > inputSettings.inputDelay) {
			// Example: rotateVel 100, turnInput 0.5 and a 0.02 s step turn the target by 1 degree
			// about the up axis.
			targetRotation *= Quaternion.AngleAxis (moveSettings.rotateVel * turnInput * Time.deltaTime, Vector3.up);
		}
		transform.rotation = targetRotation;
	}
	void Run()
	{
		if (Mathf.Abs (forwardInput) > inputSettings.inputDelay) {
			velocity.z = moveSettings.forwardVel * forwardInput;
		} else {
			velocity.z = 0;
		}
	}

	void Jump()
	{
		Debug.Log (jumpInput+" : "+ Grounded());
		if (jumpInput > 0 && Grounded ()) {
			velocity.y = moveSettings.jumpVel;
		} else if (jumpInput == 0 && Grounded ()) {
			velocity.y = 0;
		} else {
			// When not grounded, each step subtracts downAccel, so a jump speed of 25 becomes
			// 24.25 after one step.
			velocity.y -= physSettings.downAccel;
		}
	}
}
