/*
 * Flags a black-ball hit when something named like the master's first ball collides with this
 * object.
 */
using UnityEngine;

public class BlackBallHit : MonoBehaviour
{
	public ChallengeMaster ChallengeMaster;

	void OnCollisionEnter(Collision HitObj)
	{
		if (HitObj.transform.gameObject.name == ChallengeMaster.BallObj[0].gameObject.name)
		{
			ChallengeMaster.BlackBallHit = true;
		}
	}
}
