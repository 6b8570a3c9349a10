using UnityEngine;

public class FinalEncounter_02 : MonoBehaviour {
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
