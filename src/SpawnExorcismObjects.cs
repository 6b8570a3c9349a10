/*
 * Every Interact inside the trigger enables the collider and starts the first child particle
 * system of each object in exorcismObjects.
 */
using UnityEngine;

public class SpawnExorcismObjects : MonoBehaviour {
	
	public GameObject[] exorcismObjects;
	private bool inTrigger;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// No flag stops repeats, so each further press runs the loop again.
		if (inTrigger && Input.GetButtonDown("Interact")) {
			for (int i = 0; i < exorcismObjects.Length; i++) {
				exorcismObjects[i].collider.enabled = true;
				exorcismObjects[i].GetComponentInChildren<ParticleSystem>().Play();
			}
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
