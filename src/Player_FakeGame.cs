/*
 * Moves the player to teleportHere, but only if Interact is pressed on the very frame it enters
 * this trigger.
 */
using UnityEngine;

public class Player_FakeGame : MonoBehaviour 
{
	public Transform teleportHere;
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && Input.GetButtonDown("Interact"))
		{
			other.transform.position = teleportHere.position;
			return;
		}
	}
}
