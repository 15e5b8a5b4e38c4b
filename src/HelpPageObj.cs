/*
 * Holds one help page's object, which HelpPageObjMaster shows or hides.
 */
using UnityEngine;

public class HelpPageObj : MonoBehaviour {

    public GameObject PageObj;
}
