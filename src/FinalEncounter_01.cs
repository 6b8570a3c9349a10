/*
 * Lights rune markers on a key press and opens a door once enough are lit across instances. Every
 * instance shares the static smallRunesLit counter. Pressing E inside an instance's trigger spawns
 * litRunePrefab at each assigned rune Transform and adds one per rune. The instance flagged
 * encounterManager watches that counter every frame.
 */
using UnityEngine;

/*
 * Used to deal with the Final Encounter with all the runes.
 */
public class FinalEncounter_01 : MonoBehaviour {
	public bool encounterManager;
	public Transform rune01;
	public Transform rune02;
	public Transform rune03;
	public Transform rune04;
	public Transform rune05;
	/// <summary>
	/// Static, so every FinalEncounter_01 in the scene adds to the same total; for example, three
	/// instances with rune01 and rune02 assigned bring it to 6.
	/// </summary>
	static int smallRunesLit = 0;
	public GameObject litRunePrefab;
	public GameObject doorToHideOnVictory;

	public GameObject showTheseRunes;
	
	private bool disable;
	private bool inTrigger;
	
	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		// Resetting the counter to 0 makes this block run once per five lit runes rather than on
		// every frame.
		if (encounterManager && smallRunesLit >= 5) {
			doorToHideOnVictory.renderer.enabled = false;
			doorToHideOnVictory.collider.enabled = false;
			smallRunesLit = 0;
			
			if (showTheseRunes != null) {
				Renderer[] rArray = showTheseRunes.GetComponentsInChildren<Renderer>();
				
				foreach (Renderer r in rArray) {
					r.enabled = true;
				}
			}
		}
		
		if (!disable && inTrigger && Input.GetKeyDown (KeyCode.E)) {
			if (rune01 != null) {
				Instantiate (litRunePrefab, rune01.position, Quaternion.identity);
				smallRunesLit++;
				disable = true;
			}
			if (rune02 != null) {
				Instantiate (litRunePrefab, rune02.position, Quaternion.identity);
				smallRunesLit++;
				disable = true;
			}
			if (rune03 != null) {
				Instantiate (litRunePrefab, rune03.position, Quaternion.identity);
				smallRunesLit++;
				disable = true;
			}
			if (rune04 != null) {
				Instantiate (litRunePrefab, rune04.position, Quaternion.identity);
				smallRunesLit++;
				disable = true;
			}
			if (rune05 != null) {
				Instantiate (litRunePrefab, rune05.position, Quaternion.identity);
				smallRunesLit++;
				disable = true;
			}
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
