/*
 * Shows a note on the first Interact inside the trigger; the next Interact, anywhere, hides it and
 * opens the drawer through MoveDrawer.
 */
using UnityEngine;

public class Groundskeeper : MonoBehaviour {
	
	public GameObject audioToPlayForNote;
	public GameObject imageGameObjectToShow;
	
	public GameObject drawer;
	public GameObject drawerNoteParticle;
	public GameObject drawerMovingSound;
	public GameObject triggerBox;
	
	private bool inTrigger;
	private bool playedAnim;
	
	public bool canActivate = true;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Placed before the note branch so the press that opens the note cannot also close it in
		// the same frame; playedAnim keeps the drawer from moving twice.
		if (!canActivate && Input.GetButtonDown("Interact") && playedAnim == false) {
			imageGameObjectToShow.renderer.enabled = false;
			playedAnim = true;
			MoveDrawer();
		}
		
		if (inTrigger && canActivate && Input.GetButtonDown("Interact") ) {
			imageGameObjectToShow.renderer.enabled = true;
			
			canActivate = false;
			
			if (audioToPlayForNote != null) {
				audioToPlayForNote.audio.Play();
			}
		}
	}
	
	void MoveDrawer() {
		drawerMovingSound.audio.Play();
		drawer.animation.Play();
		triggerBox.collider.enabled = true;
		drawerNoteParticle.GetComponent<ParticleSystem>().Play();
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
