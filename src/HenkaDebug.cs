using UnityEngine;

/// <summary>
/// Holds a text and a shot reference for debugging and does nothing per frame.
/// </summary>
public class HenkaDebug : MonoBehaviour {

	public GUIText	Text;
	public BallShot testShot;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
