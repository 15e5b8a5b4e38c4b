/*
 * Racks the 15 balls for eight-ball from the objects in Pos, which must hold at least 15 entries
 * in ball order, and uses their starting positions as the slots. Ball 8 always goes to slot 4. A
 * random ball from 1 to 7 takes slot 10, and a random ball from 9 to 15 takes slot 14. The
 * remaining twelve balls are shuffled into the remaining slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartTheBallPlacement_8Ball : MonoBehaviour {
	public List<GameObject> Pos = new List<GameObject>();


	List<Vector3> Ballvec = new List<Vector3>();
	List<GameObject> Ball = new List<GameObject>();
	List<int> Num = new List<int>();



	public StartTheBallPlacement_8Ball(){

		// Ball numbers 1 to 15. A number n maps to Ball[n - 1].
		Num.Add (1);Num.Add (2);Num.Add (3);Num.Add (4);Num.Add (5);Num.Add (6);Num.Add (7);Num.Add (8);Num.Add (9);Num.Add (10);
		Num.Add (11);Num.Add (12);Num.Add (13);Num.Add (14);Num.Add (15);

	}

	void Start ()
    {
		for (int i = 0; i < Pos.Count; i++)
        {
			Ball.Add(Pos [i]);
			Ballvec.Add(Pos [i].transform.position);
		}
		ParameterRewriting (Num [7], Ball [7], Ballvec [4]);

		// Random.Range with ints excludes the maximum, so r is 0 to 6 (balls 1 to 7) and r2 is 8
		// to 14 (balls 9 to 15).
		int r = Random.Range (0, 7);
		ParameterRewriting (Num [r], Ball [r], Ballvec [10]);
		Vector3 lowBallSlot = (Ballvec [10]);

		int r2 = Random.Range (8, 15);
		Debug.Log ("ランダムの値2" + r2);
		ParameterRewriting (Num [r2], Ball [r2], Ballvec[14]);
		Vector3 highBallSlot = (Ballvec [14]);

		// The slot positions were copied to locals beforehand because each Remove shifts the later
		// indices. For example, after slot 4 is removed, index 10 no longer points at the same
		// slot.
		Num.Remove (8);
        Num.Remove(r + 1);
        Num.Remove(r2 + 1);
		Ballvec.Remove (Ballvec [4]);
		Ballvec.Remove (lowBallSlot);
		Ballvec.Remove (highBallSlot);


		while(Num.Count != 0)
        {
			r = Random.Range (0, Num.Count);
			// Takes a random remaining number and places that ball in the first free slot, so each
			// pass fills slots in order.
			ParameterRewriting (Num [r], Ball [Num[r] -1], Ballvec [0]);
			Ballvec.Remove (Ballvec [0]);
			Num.Remove (Num [r]);
		}
        
	}

    /// <summary>
    /// Stops the ball, marks it as live and stopped in BallManager, moves it to the slot and gives
    /// it a fixed rotation.
    /// </summary>
    private void ParameterRewriting(int BallNumber, GameObject SetBallObj, Vector3 SetStartPosObj)
    {
        SetBallObj.transform.rigidbody.angularVelocity = new Vector3(0, 0, 0);
        SetBallObj.transform.rigidbody.velocity = new Vector3(0, 0, 0);
        SetBallObj.GetComponent<BallManager>().LifeFlg = true;
        SetBallObj.GetComponent<BallManager>().StopBall = true;
        SetBallObj.transform.position = SetStartPosObj;
        SetBallObj.transform.rotation = Quaternion.Euler(270, 180, 0);
    }


}
