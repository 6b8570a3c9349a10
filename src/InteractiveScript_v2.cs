using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a set of scripted effects when activated, either by a player trigger on this object or by
/// the look-and-press check in PlayerFunctionality.
/// </summary>
public class InteractiveScript_v2 : MonoBehaviour 
{
	public float delayThisScriptBy;							// An option to wait this amount of seconds before activating the script
	public bool activateOnTrigEnter;						// Check this to activate this script when the player enters this trigger
	public bool activateOnTrigExit;							// Check this to activate this script when the player exits this trigger
	public bool activateOnTrigStay;							// Check this to activate this script when the player stays inside this trigger
	public GameObject[] destroyTheseObjects;				// What objects should we destroy when this script is activated?
	public GameObject[] activateTheseObjects;				// What objects should we activate when this script is activated?
	public int onlyActivateWhenThisCount;					// At what count should this script activate?
	public int isAtThisAmount;								// What is the current count?
	private bool canActivate;								// Required for special cases.
	public bool resetCounterAfterActivate;					// Check this to reset the counter after activating this script
	public GameObject[] disableTheseObjects;				// What objects should we disable when this script is activated?
	public GameObject[] enableTheseObjects;					// What objects should we enable when this script is activated?
	public GameObject[] hideTheseObjects;					// What objects should we hide when this script is activated?
	public GameObject[] showTheseObjects;					// What objects should we show when this script is activated?
	public GameObject[] disableColliderObjects;				// What objects' colliders should we disable when this script is activated?
	public GameObject[] enableColliderObjects;				// What objects' colliders should we enable when this script is activated?
	public GameObject[] lockTheseDoors;						// What doors should we lock when this script is activated?
	public GameObject[] unlockTheseDoors;					// What doors should we unlock when this script is activated?
	public GameObject[] openTheseDoors;						// What doors should we open when this script is activated?
	public string[] sayTheseLines;							// What's the dude gonna say when this script is activated?
	public GameObject[] addToInv;							// Which items should we add to the inventory when this script is activated?
	public GameObject[] removeFromInv;						// Which items should we remove from the inventory when this script is activated?
	public GameObject requiredItem;							// What item the player requires to have in his inventory to activate this script
	public GameObject placeObjectInWorld;					// Spawn an instance of this object
	public Transform atThisLocation;						// ^Spawn the instance at this location
	public int addToThisCounter;							// Next to all the other options which can set the counter, you can also add one using this
	public int removeFromThisCounter;						// Next to all the other options which can remove the counter, you can also remove one using this
	public string increaseThisStat;							// Which stat do you want to increase when this script is activated?
	public float incByThisMuch;								// By how much do you want to increase this stat when this script is activated?
	public string decreaseThisStat;							// Which stat do you want to decrease when this script is activated?
	public float decByThisMuch;								// By how much do you want to decrease this stat when this script is activated?
	public int addThisManyTimes = 1;						// How many times do we want to increase the count when this script is activated?
	public int removeThisManyTimes = 1;						// How many times do we want to decrease the count when this script is activated?
	private PlayerFunctionality pfScript;
	private CharacterMotor cmScript;
	public float killTime = 10.0f;
	public float atThisSpeed = 2.0f;
	private bool speaking;
	
	/// <summary>
	/// Objects named "Main Camera" with PlayerFunctionality and "Player" with CharacterMotor must
	/// exist at start; if either name is not found, the next lookup throws.
	/// </summary>
	void Start () 
	{
		GameObject mC = GameObject.Find("Main Camera");
		pfScript = mC.GetComponent<PlayerFunctionality>();
		
		GameObject player = GameObject.Find("Player");
		cmScript = player.GetComponent<CharacterMotor>();
	}
	
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{		
		if(other.tag == "Player" && activateOnTrigEnter)
		{
			StartCoroutine(Activate());
		}
	}
	
	/// <summary>
	/// This fires every physics step while the player is inside, so each step starts another
	/// delayed activation and the effects repeat for as long as the player stays.
	/// </summary>
	void OnTriggerStay(Collider other)
	{		
		if(other.tag == "Player" && activateOnTrigStay)
		{
			StartCoroutine(Activate());
		}
	}
	
	void OnTriggerExit(Collider other)
	{		
		if(other.tag == "Player" && activateOnTrigExit)
		{
			StartCoroutine(Activate());
		}
	}
	
	/// <summary>
	/// Only the stat name "movementSpeed" is recognised; any other name does nothing. All three
	/// speed limits shift by the same amount, so a limit of 6 with incByThisMuch 2 becomes 8.
	/// </summary>
	void IncreaseThisStat()
	{
		if(increaseThisStat == "movementSpeed")
		{
			cmScript.movement.maxForwardSpeed += incByThisMuch;
			cmScript.movement.maxSidewaysSpeed += incByThisMuch;
			cmScript.movement.maxBackwardsSpeed += incByThisMuch;
		}
	}
	
	void DecreaseThisStat()
	{
		if(decreaseThisStat == "movementSpeed")
		{
			cmScript.movement.maxForwardSpeed -= decByThisMuch;
			cmScript.movement.maxSidewaysSpeed -= decByThisMuch;
			cmScript.movement.maxBackwardsSpeed -= decByThisMuch;
		}
	}

	/// <summary>
	/// Public so PlayerFunctionality can start it. Each call waits on its own, so overlapping
	/// activations each reach Interact once their own delay ends.
	/// </summary>
	public IEnumerator Activate()
	{
		yield return new WaitForSeconds(delayThisScriptBy);
		
		Interact();
	}
	
	/// <summary>
	/// With a required item set, only that item's presence in the inventory decides. Without one,
	/// the effects run only when onlyActivateWhenThisCount is 0.
	/// </summary>
	void Interact()
	{		
		if(requiredItem != null)
		{
			RequiresItem();
		}
		
		else if(onlyActivateWhenThisCount != 0 && requiredItem == null)
		{
			return;
		}
		
		else if(onlyActivateWhenThisCount == 0 && requiredItem == null)
		{
			canActivate = true;
		}
		
		// Destroy runs last, after SayTheseLines has started. That coroutine sets speaking before
		// its first wait, so DestroyObjects sees speaking true whenever lines are set.
		if(canActivate)
		{
			if(activateTheseObjects.Length > 0)
			{
				ActivateTheseObjects();
			}
			
			if(disableTheseObjects.Length > 0)
			{
				DisableTheseObjects();
			}
			
			if(enableTheseObjects.Length > 0)
			{
				EnableTheseObjects();
			}
			
			if(hideTheseObjects.Length > 0)
			{
				HideTheseObjects();
			}
			
			if(showTheseObjects.Length > 0)
			{
				ShowTheseObjects();
			}
			
			if(disableColliderObjects.Length > 0)
			{
				DisableColliderObjects();
			}
			
			if(enableColliderObjects.Length > 0)
			{
				EnableColliderObjects();
			}
			
			if(sayTheseLines.Length > 0)
			{
				StartCoroutine(SayTheseLines());
			}
			
			if(placeObjectInWorld != null)
			{
				PlaceObject();
			}
			
			if(increaseThisStat != string.Empty)
			{
				IncreaseThisStat();
			}
			
			if(decreaseThisStat != string.Empty)
			{
				DecreaseThisStat();
			}
			
			if(destroyTheseObjects.Length > 0)
			{
				StartCoroutine(DestroyObjects());
			}
			
			// Cleared so the next activation has to pass the checks again.
			canActivate = false;
		}		
	}
	
	void ActivateTheseObjects()
	{
		for(int i = 0; i < activateTheseObjects.Length; i++)
		{
			activateTheseObjects[i].gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// While lines are being spoken, the objects are hidden and made non-solid at once but
	/// destroyed only after killTime + 2.1 s, which is 12.1 s with the default of 10. Otherwise
	/// they are destroyed immediately.
	/// </summary>
	IEnumerator DestroyObjects()
	{	
		if(speaking)
		{
			for(int i = 0; i < destroyTheseObjects.Length; i++)
			{
				Renderer[] rs = destroyTheseObjects[i].GetComponentsInChildren<Renderer>();
				foreach(Renderer r in rs)
				{
					r.enabled = false;
				}
				
				Collider[] cs = destroyTheseObjects[i].GetComponentsInChildren<Collider>();
				foreach(Collider c in cs)
				{
					c.enabled = false;
				}
			}
			
			yield return new WaitForSeconds(killTime + 2.1f);
			
			for(int i = 0; i < destroyTheseObjects.Length; i++)
			{
				Destroy(destroyTheseObjects[i]);
			}
		}
		else if(!speaking)
		{
			for(int i = 0; i < destroyTheseObjects.Length; i++)
			{
				Destroy(destroyTheseObjects[i]);
			}
		}
	}
	
	/// <summary>
	/// This also reaches renderers and colliders on child objects. The objects stay active, so
	/// their scripts keep running.
	/// </summary>
	void DisableTheseObjects()
	{
		for(int i = 0; i < disableTheseObjects.Length; i++)
		{
			Renderer[] rs = disableTheseObjects[i].GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rs)
			{
				r.enabled = false;
			}
			
			Collider[] cs = disableTheseObjects[i].GetComponentsInChildren<Collider>();
			foreach(Collider c in cs)
			{
				c.enabled = false;
			}
		}
	}
	
	void EnableTheseObjects()
	{
		for(int i = 0; i < enableTheseObjects.Length; i++)
		{
			Renderer[] rs = enableTheseObjects[i].GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rs)
			{
				r.enabled = true;
			}
			
			Collider[] cs = enableTheseObjects[i].GetComponentsInChildren<Collider>();
			foreach(Collider c in cs)
			{
				c.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Unlike DisableTheseObjects, this touches only each object's own renderer, so children stay
	/// visible and colliders stay on. Each listed object needs a Renderer.
	/// </summary>
	void HideTheseObjects()
	{
		for(int i = 0; i < hideTheseObjects.Length; i++)
		{
			hideTheseObjects[i].renderer.enabled = false;
		}
	}
	
	void ShowTheseObjects()
	{
		for(int i = 0; i < showTheseObjects.Length; i++)
		{
			showTheseObjects[i].renderer.enabled = true;
		}
	}
	
	/// <summary>
	/// Each listed object needs its own Collider; colliders on children are not touched.
	/// </summary>
	void DisableColliderObjects()
	{	
		for(int i = 0; i < disableColliderObjects.Length; i++)
		{
			disableColliderObjects[i].collider.enabled = false;
		}
	}
	
	void EnableColliderObjects()
	{
		for(int i = 0; i < enableColliderObjects.Length; i++)
		{
			enableColliderObjects[i].collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Keeps speaking true for about sayTheseLines.Length × atThisSpeed seconds; 3 lines at 2 s
	/// gives 6 s. The flag is shared by all activations of this component.
	/// </summary>
	IEnumerator SayTheseLines()
	{
		speaking = false;
		
		for(int i = 0; i < sayTheseLines.Length && !speaking; i++)
		{
			speaking = true;

			yield return new WaitForSeconds(atThisSpeed);
			
			speaking = false;
		}
	}
	
	/// <summary>
	/// atThisLocation must be set whenever placeObjectInWorld is.
	/// </summary>
	void PlaceObject()
	{
		Instantiate(placeObjectInWorld, atThisLocation.position, atThisLocation.rotation);
	}
	
	/// <summary>
	/// Items are matched by reference against the inventory list, and a duplicate entry changes
	/// nothing. If the item is absent, canActivate stays false.
	/// </summary>
	void RequiresItem()
	{
		bool isTrueForTheFirstTime = false;
		
		for(int i = 0; i < pfScript.inventory.Count; i++)
		{
			if(pfScript.inventory[i] == requiredItem && !isTrueForTheFirstTime)
			{
				isTrueForTheFirstTime = true;
				canActivate = true;
			}
		}
	}
}
