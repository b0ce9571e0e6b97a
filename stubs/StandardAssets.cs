// Stand-ins for two Standard Assets classes: the touch Joystick, whose values the host sets as the
// stick moves, and ThirdPersonCharacter, of which the scripts use only the ground check.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public class Joystick : MonoBehaviour
	{
		public float horizontalValue, verticalValue;
	}
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public float groundCheckDistance = 0.1f;
		public bool Grounded => Physics.Raycast (transform.position, Vector3.down, groundCheckDistance);
	}
}
