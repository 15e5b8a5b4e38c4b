/*
 * On start, clones this GameObject either in a row of Num objects or in a ring of radius Rad,
 * parents each clone under MotherObj, and strips this component from the clones.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallMoreIns : MonoBehaviour {
	public GameObject MotherObj;

	public bool CicleFlag;
	[SerializeField]
	float Interval_x;
	[SerializeField]
	float Interval_z;
	[SerializeField]
	int Num = 1;

	[SerializeField]
	int Angle_Up = 15;
	[SerializeField]
	float Rad = 1.0f;

	// Use this for initialization
	void Start () {
		if (!CicleFlag) {
			// Starts at 1 because this object counts as the first of Num, so Num 1 makes no
			// clones.
			for (int i = 1; i < Num; i++) {
				GameObject obj = (GameObject)Instantiate (gameObject, new Vector3 (transform.position.x + Interval_x * i, transform.position.y, transform.position.z + Interval_z * i), Quaternion.identity);
				obj.transform.parent = MotherObj.transform;
				BallMoreIns altSc = obj.GetComponent<BallMoreIns> ();
				Destroy (altSc);
			}
		} else {
			// The ring starts at angle 0, offset Rad along x; Angle_Up 15 gives 24 clones.
			for (int i = 0; i < 360; i += Angle_Up) {
				GameObject obj = (GameObject)Instantiate (gameObject, new Vector3 (transform.position.x + Mathf.Cos(Mathf.Deg2Rad * i) * Rad, transform.position.y, transform.position.z + Mathf.Sin(Mathf.Deg2Rad * i) * Rad), Quaternion.identity);
				obj.transform.parent = MotherObj.transform;
				BallMoreIns altSc = obj.GetComponent<BallMoreIns> ();
				Destroy (altSc);
			}
		}
	}
}
