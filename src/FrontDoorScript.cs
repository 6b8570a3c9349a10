/*
 * Runs the front-door scare. The first Interact inside the trigger shows a note image and plays
 * its audio; the next Interact, wherever the player stands, hides the image and starts a timed
 * sequence. FrontDoorOpen cuts the TV feeds, destroys the player, switches to static, then rattles
 * and opens the door before handing off to FootSteps. FootSteps reveals and fades each footstep
 * and counts them in stepsTaken. Update starts Laugh when that count reaches 13, and Laugh ends in
 * a level reload.
 */
using UnityEngine;
using System.Collections;

public class FrontDoorScript : MonoBehaviour {
	public GameObject player;
	
	public GameObject staticScreen;
	public GameObject spyCamScreen;
	
	public GameObject audioToPlayForNote;
	public GameObject imageGameObjectToShow;
	
	public GameObject frontDoor;
	
	private bool inTrigger;
	
	public GameObject[] footsteps;
	public GameObject[] blackBoxes;
	public GameObject[] tvScreens;
	public GameObject blackBox_console;
	public GameObject tvLight01;
	public GameObject tvLight02;
	
	public float timeBetweenSteps;
	
	private bool activate = true;
	private bool canActivate = true;
	
	private bool thisScriptHasStarted;
	
	public GameObject evilLaugh;
	
	public GameObject headSwitch;
	
	public GameObject doorRattle;
	
	public GameObject clickOff;
	
	public GameObject[] soundsToTurnOff;
	
	
	public int stepsTaken = 0;
	
	// Use this for initialization
	void Start () {
		clickOff.GetComponent<AudioSource>().audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		// This branch is only reachable after the note branch below has cleared canActivate.
		// Checking it first means the press that opens the note does not also start the sequence
		// in the same frame.
		if (!canActivate && Input.GetButtonDown("Interact") && thisScriptHasStarted == false) {
			imageGameObjectToShow.renderer.enabled = false;
			
			thisScriptHasStarted = true;
			StartCoroutine(FrontDoorOpen());
		}
		
		if (inTrigger && canActivate && Input.GetButtonDown("Interact") ) {
			imageGameObjectToShow.renderer.enabled = true;
			
			canActivate = false;
			
			if (audioToPlayForNote != null) {
				audioToPlayForNote.audio.Play();
			}
		}
		
		// Laugh sets stepsTaken back to 0 before its first yield, so this fires once; it needs at
		// least 13 footsteps entries or it never fires.
		if (stepsTaken == 13) {
			StartCoroutine(Laugh());
		}
	}
	
	IEnumerator FrontDoorOpen() {
		
		for(int i = 0; i < tvScreens.Length; i++) {
			
			if(tvScreens[i].renderer != null)
				tvScreens[i].renderer.enabled = false;
			if(tvScreens[i].GetComponent<AudioSource>() != null)
				tvScreens[i].GetComponent<AudioSource>().enabled = false;
			
		}
		Destroy(player);
		
		staticScreen.renderer.enabled = true;
		staticScreen.audio.Play();
		staticScreen.light.enabled = true;
		
		blackBox_console.renderer.enabled = true;
		
		tvLight01.GetComponent<Light>().enabled = false;
		tvLight02.GetComponent<Light>().enabled = false;
		
		clickOff.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(2f);
		doorRattle.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(15);
		doorRattle.GetComponent<AudioSource>().audio.Stop();
		
		frontDoor.GetComponent<Animation>().Play();
		frontDoor.GetComponent<AudioSource>().audio.Play();
		
		yield return new WaitForSeconds(8f);
		
		StartCoroutine(FootSteps());
	}
	
	IEnumerator FootSteps() {
		
		for (int i = 0; i < footsteps.Length; i++) {
			footsteps[i].renderer.enabled = true;
			footsteps[i].gameObject.GetComponent<AudioSource>().audio.Play();
			
			// The four waits split timeBetweenSteps into a half, a quarter and two eighths that
			// sum to it; with 2 seconds, a step takes 1, 0.5, 0.25 and 0.25 seconds.
			yield return new WaitForSeconds(timeBetweenSteps / 2);
			
			footsteps[i].renderer.material.color = new Color(0,0,0,0.25f);
			
			yield return new WaitForSeconds(timeBetweenSteps / 4);
			
			footsteps[i].renderer.material.color = new Color(0,0,0,0.1f);
			
			yield return new WaitForSeconds(timeBetweenSteps / 8);
			
			footsteps[i].renderer.enabled = false;
			
			yield return new WaitForSeconds(timeBetweenSteps / 8);
			stepsTaken++;
		}
	}
	
	void BlackBoxes() {
		for (int i = 0; i < blackBoxes.Length; i++) {
			blackBoxes[i].renderer.enabled = true;
		}
	}
	
	IEnumerator Laugh() {
		stepsTaken = 0;
		yield return new WaitForSeconds(3f);
		
		for(int i =0; i < soundsToTurnOff.Length; i++) {
			soundsToTurnOff[i].audio.Stop();
		}
		
		staticScreen.renderer.enabled = false;
		staticScreen.audio.Stop();
		staticScreen.light.enabled = false;
		evilLaugh.audio.Play();
		
		
		BlackBoxes();
		
		yield return new WaitForSeconds(4.5f);
		// These static flags would otherwise carry over into the reloaded level, so they are
		// cleared before it loads.
		ExorcismScript.runeCount = 0;
		GateScript.haveCutters = false;
		
		Application.LoadLevel(Application.loadedLevel);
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
