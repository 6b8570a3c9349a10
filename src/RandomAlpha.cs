using UnityEngine;

public class RandomAlpha : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		renderer.material.color = new Color(0,0,0, Random.Range(0.75f, 0.90f));
	}
}
