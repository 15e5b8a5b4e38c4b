/*
 * Each frame places this object at AnchorPos's X plus X_Threshold and GagePos's Z, keeping its own
 * Y.
 */
using UnityEngine;

public class SliderMask : MonoBehaviour {

    public Transform AnchorPos;
    public float X_Threshold;
    public Transform GagePos;
	
	void Start () {
	
	}
	
	void Update () {

        this.transform.position = new Vector3(AnchorPos.position.x + X_Threshold, this.transform.position.y, GagePos.position.z);

	}
}
