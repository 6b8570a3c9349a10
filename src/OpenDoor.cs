/*
 * Plays a door's animation, and an optional sound, after a set delay the first time the player
 * presses Interact inside the trigger.
 */
using UnityEngine;
using System.Collections;

public class OpenDoor : MonoBehaviour {
	private bool inTrigger;
	
	public GameObject doorToOpen;
	public GameObject audioToPlay;
	public float waitForThisTimeBeforePlaying;
	private bool hasPlayed;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (inTrigger && Input.GetButtonDown ("Interact") && !hasPlayed) {
			// Set before the null check, so a press with no door assigned still uses up the single
			// activation.
			hasPlayed = true;
			if (doorToOpen != null) {
				StartCoroutine(OpenThisDoor());
			} 
		}
	}
	
	IEnumerator OpenThisDoor() {
		yield return new WaitForSeconds(waitForThisTimeBeforePlaying);
		doorToOpen.GetComponent<Animation>().Play();
		if (audioToPlay != null) {
			audioToPlay.GetComponent<AudioSource>().audio.Play();
		}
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
