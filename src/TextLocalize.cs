/*
 * Holds a single public English flag with no behavior of its own.
 */
using UnityEngine;

public class TextLocalize : MonoBehaviour {
	
	public bool EnglishLocalize;
}
