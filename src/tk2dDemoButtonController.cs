/*
 * Spins the object about its own up axis at spinSpeed degrees per second, which SpinLeft,
 * SpinRight and StopSpinning set to 4, -4 or 0.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
	void Update()
	{
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	void SpinLeft()
	{
		spinSpeed = 4;
	}

	void SpinRight()
	{
		spinSpeed = -4;
	}
	
	void StopSpinning()
	{
		spinSpeed = 0;
	}

	private float spinSpeed = 0;
}
