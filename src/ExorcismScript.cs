using UnityEngine;

/*
 * Holds the count of lit runes: RuneCount adds one per rune, FrontDoorScript resets it.
 */
public class ExorcismScript : MonoBehaviour {
	public static int runeCount = 0;
}
