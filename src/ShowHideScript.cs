/*
 * On one Interact inside the trigger, shows one object and hides another by toggling their
 * renderer and collider, plays optional sounds, then disables itself.
 */
using UnityEngine;

public class ShowHideScript : MonoBehaviour {
	
	private bool disable;
	private bool inTrigger;
	
	public GameObject objectToShow;
	public GameObject objectToHide;
	
	public GameObject audioToPlayOnShow;
	public GameObject audioToPlayOnHide;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!disable && inTrigger && Input.GetButtonDown("Interact")) {
			if (objectToShow != null) {
				if (objectToShow.renderer != null) {
					objectToShow.renderer.enabled = true;
				}
				
				if (objectToShow.collider != null) {
					objectToShow.collider.enabled = true;
					
					// The show sound is tied to the collider, so an object with only a renderer is
					// shown silently; the hide sound below works the same way.
					if (audioToPlayOnShow != null) {
						audioToPlayOnShow.GetComponent<AudioSource>().audio.Play();
					}
				}
			}
			
			if (objectToHide != null) {
				if(objectToHide.renderer != null) {
					objectToHide.renderer.enabled = false;
				}
				
				if (objectToHide.collider != null) {
					objectToHide.collider.enabled = false;
					
					if (audioToPlayOnHide != null) {
						audioToPlayOnHide.GetComponent<AudioSource>().audio.Play();
					}
				}
			}
			
			// Set even when both targets are null, and the trigger handlers stop updating
			// inTrigger from here on.
			disable = true;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (!disable && other.tag == "Player") {
			inTrigger = true;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (!disable && other.tag == "Player") {
			inTrigger = false;
		}
	}
}
