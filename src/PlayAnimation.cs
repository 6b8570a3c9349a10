/*
 * Plays an animation once, waitForThisTimeBeforePlaying seconds after the player presses Interact
 * inside the trigger.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimation : MonoBehaviour {
	private bool inTrigger;
	
	public GameObject animationToPlay;
	public float waitForThisTimeBeforePlaying;
	private bool canPlay = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (inTrigger && Input.GetButtonDown ("Interact") && canPlay) {
			if (animationToPlay != null) {
				StartCoroutine(PlayThisAnim());
			} 
		}
	}
	
	IEnumerator PlayThisAnim() {
		// Cleared before the wait so presses during the delay start no extra coroutines; with no
		// animation assigned nothing starts and canPlay stays true.
		canPlay = false;
		yield return new WaitForSeconds(waitForThisTimeBeforePlaying);
		animationToPlay.GetComponent<Animation>().Play();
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
