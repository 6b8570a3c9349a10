using UnityEngine;

/// <summary>
/// The black full-screen overlay on the camera that StartGame and Transition drive: fadeOut raises
/// fadeOutAmount to 1 over 1 s, fadeIn lowers fadeInAmount to 0 over 1 s, and with neither on
/// nothing is drawn.
/// </summary>
public class FadeInOut : MonoBehaviour 
{
	public Texture2D fadeTexture;							// A black texture drawn over the whole screen
	public float fadeInAmount;								// The overlay's alpha while fading in
	public float fadeOutAmount;								// The overlay's alpha while fading out
	public bool fadeIn;
	public bool fadeOut;
	
	void Update () 
	{
		if(fadeOut)
		{
			fadeOutAmount = Mathf.Clamp01(fadeOutAmount + Time.deltaTime);
		}
		
		if(fadeIn)
		{
			fadeInAmount = Mathf.Clamp01(fadeInAmount - Time.deltaTime);
		}
	}
	
	void OnGUI()
	{
		if(fadeOut || fadeIn)
		{
			GUI.color = new Color(1, 1, 1, fadeOut ? fadeOutAmount : fadeInAmount);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		}
	}
}
