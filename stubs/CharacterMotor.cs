// Stand-in for the CharacterMotor of Unity's Standard Assets, not that script itself: only the speed
// limits that InteractiveScript_v2 changes. It moves nothing here.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public CharacterMotorMovement movement = new CharacterMotorMovement();
}

public class CharacterMotorMovement
{
	public float maxForwardSpeed = 6.0f;
	public float maxSidewaysSpeed = 6.0f;
	public float maxBackwardsSpeed = 6.0f;
}
