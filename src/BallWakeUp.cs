using UnityEngine;

/// <summary>
/// Wakes this rigidbody once the production reaches state 4, then removes itself.
/// </summary>
public class BallWakeUp : MonoBehaviour
{
	private ChallengeProduction ChallngeSc;

	void Start ()
	{
		try {
				ChallngeSc = GameObject.Find ("GameMaster").GetComponent<ChallengeProduction> ();
		} catch {
				Debug.Log ("GameMasterオブジェクトありませんでした");
				// Without GameMaster, Update would throw on a null reference, so the component
				// removes itself.
				Destroy (this);
		}

	}
	
	void Update ()
	{
		if (ChallngeSc.GameState == 4) {
			rigidbody.WakeUp ();
			Destroy (this);
		}	
	}
}
