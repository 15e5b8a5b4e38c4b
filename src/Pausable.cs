using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Setting pausing to true stops every behaviour and rigidbody under this object (except those
/// under ignoreGameObjects) on the next frame; setting it back to false restores the behaviours
/// that were running and the saved velocities.
/// </summary>
public class Pausable : MonoBehaviour {

	public bool pausing;

	/// <summary>
	/// 停止させないオブジェクト（ポーズ画面など）
	/// </summary>
	public GameObject[] ignoreGameObjects;

	private bool prevPausing;

	private List<MonoBehaviour> pausingMonoBehaviours = new List<MonoBehaviour> ();
	private List<Rigidbody> pausingRigidbodies = new List<Rigidbody> ();
	private List<Vector3> velocities = new List<Vector3> ();
	private List<Vector3> angularVelocities = new List<Vector3> ();

	void Update () {
		if (prevPausing != pausing) {
			if (pausing) {
				Pause ();
			} else {
				Resume ();
			}
			prevPausing = pausing;
		}
	}

	void Pause () {
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody> ()) {
			if (Ignored (body.gameObject)) continue;
			pausingRigidbodies.Add (body);
			velocities.Add (body.velocity);
			angularVelocities.Add (body.angularVelocity);
			body.Sleep ();
		}
		foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour> ()) {
			if (behaviour == this || !behaviour.enabled || Ignored (behaviour.gameObject)) continue;
			behaviour.enabled = false;
			pausingMonoBehaviours.Add (behaviour);
		}
	}

	void Resume () {
		for (int i = 0; i < pausingRigidbodies.Count; i++) {
			if (pausingRigidbodies[i] == null) continue;
			pausingRigidbodies[i].WakeUp ();
			pausingRigidbodies[i].velocity = velocities[i];
			pausingRigidbodies[i].angularVelocity = angularVelocities[i];
		}
		foreach (MonoBehaviour behaviour in pausingMonoBehaviours) {
			if (behaviour != null) behaviour.enabled = true;
		}
		pausingRigidbodies.Clear ();
		velocities.Clear ();
		angularVelocities.Clear ();
		pausingMonoBehaviours.Clear ();
	}

	bool Ignored (GameObject obj) {
		if (ignoreGameObjects == null) return false;
		foreach (GameObject ignore in ignoreGameObjects) {
			if (ignore != null && obj.transform.IsChildOf (ignore.transform)) return true;
		}
		return false;
	}
}
