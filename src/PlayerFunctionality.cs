using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles the player's keys every frame. It sits on the object that InteractiveScript_v2 looks up
/// as "Main Camera".
/// </summary>
public class PlayerFunctionality : MonoBehaviour 
{
	public Texture2D targetingTexture;							// The default graphic where the player's point of interaction is shown
	[HideInInspector]
	public bool hidingText;										// Is the text on-screen at the moment?
	private string inv;											// The inventory's names, shown while hidingText
	public GameObject flashlight;								// The flashlight GameObject
	private bool flashlightEnabled;								// Is the flashlight already on?
	private bool canToggleLight = true;							// Has the key been released since the last toggle?
	public GameObject blackoutObject;							// Black out scene after death
	public GameObject whiteoutObject;							// White out scene after successful objective
	public List<GameObject> inventory = new List<GameObject>();	// A list for our inventory
	
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.I))
		{
			List<string> items = new List<string>();
			
			for(int i = 0; i < inventory.Count; i++)
			{
				items.Add(inventory[i].name);
			}
			
			inv = string.Join(", ", items.ToArray());
			
			HideInfoText();
		}
		
		// Clearing canToggleLight here blocks the off branch below in the same frame; without it,
		// a single F press would turn the light on and straight back off.
		if(Input.GetKeyDown(KeyCode.F) && !flashlightEnabled && canToggleLight) 
		{
			flashlight.GetComponent<Light>().enabled = true;
			flashlightEnabled = true;
			
			print("flashlight on!");
			canToggleLight = false;
		}
		
		if(Input.GetKeyUp(KeyCode.F))
		{
			canToggleLight = true;
		}
		
		if(Input.GetKeyDown(KeyCode.F) && flashlightEnabled && canToggleLight) 
		{
			flashlight.GetComponent<Light>().enabled = false;
			flashlightEnabled = false;
			
			print("flashlight off!");
			canToggleLight = false;
		}
		
		if(Input.GetKeyDown(KeyCode.E))
		{
			RaycastHit hit;
			
			// Only objects within 3 units straight ahead of this transform can be used.
			if(Physics.Raycast(transform.position, transform.forward, out hit, 3.0f))
			{
				Debug.DrawLine(transform.position, hit.point, Color.red);
				
				if(hit.transform.tag == "Interactive")
				{
					print("Interactivated!");
					
					InteractiveScript_v2 iScript = hit.transform.GetComponent<InteractiveScript_v2>();
					
					// Scripts set to fire on trigger enter or exit ignore the press. The hit
					// object must carry InteractiveScript_v2.
					if(!iScript.activateOnTrigEnter && !iScript.activateOnTrigExit)
					{
						StartCoroutine(iScript.Activate());
					}
				}
			}
		}
	}
	
	void OnGUI()
	{
		// Draws a 10×10 px crosshair centred on the screen; at 1920×1080 it is drawn at (955,
		// 535).
		GUI.DrawTexture(new Rect(Screen.width / 2 - 5, Screen.height / 2 - 5, 10, 10), targetingTexture);
		
		if(hidingText)
		{
			GUI.Label(new Rect(10, 10, 500, 20), inv);
		}
	}
	
	public void HideInfoText()
	{
		hidingText = true;
		StartCoroutine(HideText());
	}
	
	/// <summary>
	/// Each call starts its own timer, so an earlier timer can clear the flag before 3 s have
	/// passed since a later call.
	/// </summary>
	IEnumerator HideText()
	{
		yield return new WaitForSeconds(3.0f);
		hidingText = false;
	}
}
