/*
 * Forces this rigidbody to spin about Y at one radian per second.
 */
using UnityEngine;

public class rotetes1 : MonoBehaviour {
	
	void Start(){
		rigidbody.centerOfMass = new Vector3 (0, 0, 1);
	}

	void Update () {

		rigidbody.angularVelocity = new Vector3 (0, 1, 0);

	}
}
