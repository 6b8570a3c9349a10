using UnityEngine;


/*
 * HIDE SHOW
 * 
 * 	WHAT IT DOES (USAGE):
 * 		You can make hide or show objects just by checking the bool and then linking the object to the script where you want it to go & call the HideShow function from an OnTriggerEnter or something else.
 */
public class HideShowSwap : MonoBehaviour {
		
	public bool showObject;
	public GameObject objectToShow;
	
	public bool hideObject;
	public GameObject objectToHide;
	public bool DestroyOnHide;
	
	public void HideShow () {
		if(hideObject) {
			if(objectToHide.renderer != null) {
				objectToHide.renderer.enabled = false;
			}
			
			if(objectToHide.collider != null) {
				objectToHide.collider.enabled = false;
			}
			
			if(DestroyOnHide) {
				Destroy(objectToHide);
			}
		}
		
		if(showObject) {
			
			if(objectToShow.renderer != null) {
				objectToShow.renderer.enabled = true;
			}
			
			if(objectToShow.collider != null) {
				objectToShow.collider.enabled = true;
			}
			
		}
	}
}
