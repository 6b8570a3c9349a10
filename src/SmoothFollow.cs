using UnityEngine;

/// <summary>
/// Eases the camera toward its target at a fixed offset each LateUpdate; StartGame turns it on once
/// the player is active. While off, the camera stays where it is.
/// </summary>
public class SmoothFollow : MonoBehaviour 
{
	public Transform target;								// What the camera follows
	public Vector3 offset = new Vector3(0, 2, -4);			// Where the camera rests, seen from the target
	public float damping = 3.0f;							// How quickly the camera catches up
	public bool thisScriptIsActive;
	
	void LateUpdate () 
	{
		if(thisScriptIsActive)
		{
			transform.position = Vector3.Lerp(transform.position, target.position + offset, damping * Time.deltaTime);
		}
	}
}
