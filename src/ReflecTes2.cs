/*
 * Draws a fixed reflection example as debug lines.
 */
using UnityEngine;

public class ReflecTes2 : MonoBehaviour {
	private Vector3 baseCol;
	private Vector3 minusVi;
	private Vector3 vf;
	private Vector3 n;
	// Use this for initialization
	void Start () {
		baseCol = new Vector3(5, 2);
		minusVi = new Vector3(-5, 3);
		n = new Vector3(-baseCol.y, baseCol.x).normalized;
		// n is (-2,5) normalized, perpendicular to baseCol; reflecting (5,-3) about it gives about
		// (1.55, 5.62).
		vf = Vector3.Reflect(-minusVi, n);
	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawLine (Vector3.zero, baseCol, Color.yellow);
		Debug.DrawLine (Vector3.zero, minusVi, Color.green);
		Debug.DrawLine (Vector3.zero, n, Color.blue);
		Debug.DrawLine (Vector3.zero, vf, Color.red);
	}
}
