/*
 * Drives a camera-feed scare through chained coroutines once a note has been read. The first
 * Interact in the trigger shows the note, and the next hides it, swaps the game feed for static
 * and starts Static. After 4 seconds Static shows the house feed and its animation. MoveGhost
 * returns to static after 20 seconds, and GameCam restores the game feed 4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class HouseFeedScript : MonoBehaviour {
	public GameObject audioToPlayForNote;
	public GameObject imageGameObjectToShow;
	
	bool inTrigger;
	bool feedStarted;
	
	public GameObject audioToPlay;
	public GameObject animationToPlay;
	
	public GameObject gameFeed;
	public GameObject houseFeed;
	public GameObject staticFeed;
	
	public bool canActivate = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Checked before the note branch so one press cannot both open and close the note;
		// feedStarted keeps the chain from starting twice.
		if (!canActivate && Input.GetButtonDown("Interact") && feedStarted == false) {
			imageGameObjectToShow.renderer.enabled = false;
			feedStarted = true;
			
			audioToPlay.GetComponent<AudioSource>().audio.Play();
			gameFeed.renderer.enabled = false;
			staticFeed.renderer.enabled = true;
			staticFeed.light.enabled = true;
			
			StartCoroutine(Static());
		}
		
		if (inTrigger && canActivate && Input.GetButtonDown("Interact") ) {
			imageGameObjectToShow.renderer.enabled = true;
			
			canActivate = false;
			
			if (audioToPlayForNote != null) {
				audioToPlayForNote.audio.Play();
			}
		}
	}
	
	IEnumerator Static() {
		yield return new WaitForSeconds(4f);
		staticFeed.renderer.enabled = false;
		staticFeed.light.enabled = false;
		houseFeed.renderer.enabled = true;
		
		animationToPlay.GetComponent<Animation>().Play();
		
		StartCoroutine(MoveGhost());
	}
	
	IEnumerator MoveGhost() {
		
		yield return new WaitForSeconds(20f);
		audioToPlay.GetComponent<AudioSource>().audio.Play();
		houseFeed.renderer.enabled = false;
		staticFeed.renderer.enabled = true;
		staticFeed.light.enabled = true;

		StartCoroutine(GameCam());
	}
	
	IEnumerator GameCam() {
		yield return new WaitForSeconds(4f);
		staticFeed.renderer.enabled = false;
		staticFeed.light.enabled = false;
		gameFeed.renderer.enabled = true;
		
		// Destroying the object ends this component after the full 28-second chain (4 + 20 + 4).
		Destroy(gameObject);
		enabled = false;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			inTrigger = true;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.tag == "Player") {
			inTrigger = false;
		}
	}
}
