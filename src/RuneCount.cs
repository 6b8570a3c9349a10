/*
 * Lights one rune on Interact inside the trigger: it plays optional audio, removes the particle,
 * shows the lit mesh and adds one to the static ExorcismScript.runeCount.
 */
using UnityEngine;

public class RuneCount : MonoBehaviour {
	public GameObject litRuneObject;
	public GameObject particle;
	public GameObject audioToPlay;
	
	private bool inTrigger;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (inTrigger && Input.GetButtonDown("Interact")) {
			if (audioToPlay != null) {
				audioToPlay.audio.Play();
			}
			Destroy(particle);
			litRuneObject.renderer.enabled = true;
			ExorcismScript.runeCount++;
			
			// Disabling the component stops Update, so each rune counts only once.
			this.enabled = false;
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
