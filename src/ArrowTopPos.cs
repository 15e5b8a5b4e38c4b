using UnityEngine;

/// <summary>
/// Public fields are serialized, so their values come from the Unity inspector.
/// </summary>
public class ArrowTopPos : MonoBehaviour {

	public Transform ArrowTopPas;
	public float Distance;
	public Transform MasterPos;
	public GameObject Master;


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
