/*
 * Waits for the Start button once, then plays a sound and runs a timed camera fade: fade out for a
 * second, switch on the player and camera follow, fade back in, and hide this object's renderers.
 */
using UnityEngine;
using System.Collections;

public class StartGame : MonoBehaviour 
{	
	public GameObject camera;
	public GameObject player;
	public GameObject startSoundEffect;
	private bool gameHasStarted = false;
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if(!gameHasStarted)
		{
			if(Input.GetButtonDown("Start"))
			{
				startSoundEffect.audio.Play();
				
				// Set before the coroutine starts so that later presses of Start cannot begin a
				// second sequence.
				gameHasStarted = true;
				StartCoroutine(GameStart());
			}
		}
	}
	
	IEnumerator GameStart()
	{
		camera.GetComponent<FadeInOut>().fadeInAmount = 1.0f;
		camera.GetComponent<FadeInOut>().fadeOutAmount = 0.0f;
		camera.GetComponent<FadeInOut>().fadeOut = true;
		
		yield return new WaitForSeconds(1.0f);
		
		player.active = true;
		camera.GetComponent<SmoothFollow>().thisScriptIsActive = true;
		
		yield return new WaitForSeconds(0.1f);
		
		camera.GetComponent<FadeInOut>().fadeOut = false;
		camera.GetComponent<FadeInOut>().fadeIn = true;

		yield return new WaitForSeconds(1.0f);

		camera.GetComponent<FadeInOut>().fadeIn = false;
				
		renderer.enabled = false;
		
		Renderer[] rs = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rs)
		{
			r.enabled = false;
		}
	}
}
