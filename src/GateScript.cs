/*
 * One component serves either as the cutters pickup or as the locked gate, chosen by isGate and
 * isCutters, and the static haveCutters links the two. Picking up the cutters sets the flag and
 * starts the lock particle. Interact at the gate then destroys the lock and plays both gate
 * animations.
 */
using UnityEngine;

public class GateScript : MonoBehaviour {
	public GameObject audioToPlay;
	
	public bool isGate;
	public bool isCutters;
	
	private bool inGateTrigger;
	private bool inCutterTrigger;
	
	public GameObject cutterMesh;
	public GameObject particle;
	
	public GameObject leftGate;
	public GameObject rightGate;
	
	public GameObject lockParticle;
	public GameObject gate;
	
	private bool disable;
	
	/// <summary>
	/// Static so the gate instance sees what the cutters instance set; FrontDoorScript clears it
	/// before reloading.
	/// </summary>
	public static bool haveCutters = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!disable) {
			if (inGateTrigger && Input.GetButtonDown("Interact") && haveCutters) {
				Destroy(gate);
				Destroy(lockParticle);
				
				if (audioToPlay != null) {
					audioToPlay.GetComponent<AudioSource>().audio.Play();
				}
				
				leftGate.GetComponent<Animation>().Play();
				rightGate.GetComponent<Animation>().Play();
				
				disable = true;
			}
			
			if (inCutterTrigger && Input.GetButtonDown("Interact")) {
				haveCutters = true;
				
				Destroy(cutterMesh);
				Destroy(particle);
				
				lockParticle.GetComponent<ParticleSystem>().Play();
				
				disable = true;
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (!disable && other.tag == "Player") {
			
			if (isGate) {
				inGateTrigger = true;
			}
			
			if (isCutters) {
				inCutterTrigger = true;
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (!disable && other.tag == "Player") {
			
			if (isGate) {
				inGateTrigger = false;
			}
			
			if (isCutters) {
				inCutterTrigger = false;
			}
		}
	}
}
