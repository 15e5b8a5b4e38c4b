using UnityEngine;

/// <summary>
/// Wakes this rigidbody once the production reaches state 4 (at once where there is no
/// production), then removes itself.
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
				// Without GameMaster there is no production to wait for, so the component removes
				// itself.
				Destroy (this);
		}

	}
	
	void Update ()
	{
		if (ChallngeSc == null || ChallngeSc.GameState == ChallengeProduction.State.play) {
			rigidbody.WakeUp ();
			Destroy (this);
		}	
	}
}
