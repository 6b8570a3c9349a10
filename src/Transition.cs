/*
 * Moves the player to teleportHere behind a camera fade when Interact is pressed while the player
 * is inside this trigger. The trigger callbacks record the player's transform and the inside flag,
 * and Update starts the fade sequence from them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Transition : MonoBehaviour 
{
	public GameObject gameCam;
	public Transform teleportHere;
	public bool insideTrigger;
	public GameObject audioToPlay;
	private Transform storedPlayer;
	
	public Renderer aButtonRenderer;
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if(Input.GetButtonDown("Interact") && insideTrigger)
		{
			// Cleared first so that later presses cannot start a second sequence until the player
			// leaves and re-enters the trigger.
			insideTrigger = false;
			StartCoroutine(ChangeArea());
		}
	}
	
	IEnumerator ChangeArea()
	{
		if(audioToPlay != null)
		{
			audioToPlay.GetComponent<AudioSource>().audio.Play();
		}
		
		gameCam.GetComponent<FadeInOut>().fadeInAmount = 1.0f;
		gameCam.GetComponent<FadeInOut>().fadeOutAmount = 0.0f;
		gameCam.GetComponent<FadeInOut>().fadeOut = true;
		
		yield return new WaitForSeconds(1.0f);
		
		// The player moves only after the one-second wait that follows the start of the fade out.
		storedPlayer.position = teleportHere.position;
		
		yield return new WaitForSeconds(0.6f);
		
		gameCam.GetComponent<FadeInOut>().fadeOut = false;
		gameCam.GetComponent<FadeInOut>().fadeIn = true;

		yield return new WaitForSeconds(1.0f);

		gameCam.GetComponent<FadeInOut>().fadeIn = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			storedPlayer = other.transform;
			insideTrigger = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			insideTrigger = false;
		}
	}
}
