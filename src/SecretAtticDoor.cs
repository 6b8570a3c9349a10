/*
 * Shows a note on the first Interact inside the trigger; the next Interact, anywhere, hides it and
 * plays the attic door's sound and animation through MoveShelf.
 */
using UnityEngine;

public class SecretAtticDoor : MonoBehaviour {
	
	public GameObject audioToPlayForNote;
	public GameObject imageGameObjectToShow;
	
	public GameObject atticDoor;
	public GameObject doorMovingSound;
	public GameObject doorStopSound;
	
	private bool inTrigger;
	private bool playedAnim;
	
	public bool canActivate = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Checked before the note branch so one press cannot open and close the note together;
		// playedAnim keeps the door from moving again.
		if (!canActivate && Input.GetButtonDown("Interact") && playedAnim == false) {
			imageGameObjectToShow.renderer.enabled = false;
			playedAnim = true;
			MoveShelf();
		}
		
		if (inTrigger && canActivate && Input.GetButtonDown("Interact") ) {
			imageGameObjectToShow.renderer.enabled = true;
			
			canActivate = false;
			
			if (audioToPlayForNote != null) {
				audioToPlayForNote.audio.Play();
			}
		}
	}
	
	void MoveShelf() {
		doorMovingSound.audio.Play();
		atticDoor.animation.Play();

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
