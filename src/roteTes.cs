using UnityEngine;

public class roteTes : MonoBehaviour {

	float torqueStep = 25f;
	float temp2 = 5000f;
	// Use this for initialization
	void Start () {
		// One impulse along Z at start.
		rigidbody.AddForce (0, 0, 100 ,ForceMode.Impulse);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		Debug.Log ("temp2:" + temp2);
		if (temp2 > 0) {
			rigidbody.AddTorque (rigidbody.velocity.x, temp2, rigidbody.velocity.z, ForceMode.Impulse);

			// The spin impulse shrinks by 25 each physics step, reaching zero after 200 steps.
			temp2 -= torqueStep;

		} else {
			// A zero torque has no effect; the body keeps its spin until damping slows it.
			rigidbody.AddTorque (0, 0, 0);
		}
	}
}
