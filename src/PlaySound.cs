/*
 * Plays an audio source once, waitForThisTimeBeforePlaying seconds after the player presses
 * Interact inside the trigger.
 */
using UnityEngine;
using System.Collections;

public class PlaySound : MonoBehaviour {
	private bool inTrigger;
	
	public GameObject audioToPlay;
	public float waitForThisTimeBeforePlaying;
	private bool canPlay = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (inTrigger && Input.GetButtonDown ("Interact") && canPlay) {
			if (audioToPlay != null) {
				StartCoroutine(PlayThisSound());
			} 
		}
	}
	
	IEnumerator PlayThisSound() {
		// Cleared before the wait so presses during the delay queue no second playback; with no
		// audio assigned no coroutine starts and canPlay stays true.
		canPlay = false;
		yield return new WaitForSeconds(waitForThisTimeBeforePlaying);
		audioToPlay.GetComponent<AudioSource>().audio.Play();
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			inTrigger = true;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.tag == "Player") {
			inTrigger = false;
		}
	}
}
