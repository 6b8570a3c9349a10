using UnityEngine;

public class Static : MonoBehaviour {
	public Material mat;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(Random.value, Random.value));
	}
}
