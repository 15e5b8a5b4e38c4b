/*
 * Shows as many of the six ball sprites as shots remain, recomputed every frame.
 */
using UnityEngine;

public class BallNumberUI : MonoBehaviour
{
	public ChallengeRules ChallengeRules;
	public GameObject[] BallSprite = new GameObject[6];
	int Number;

	void Update()
	{
		Number = (ChallengeRules.MaxShotNumber - ChallengeRules.ChallengeMaster.BallTouchManager.ShotNumber);
		for (int index = 0; index < 6; index++)
		{
			// With a maximum of 6 and 2 shots taken, Number is 4, so indices 0 to 3 show.
			if (index < Number)
			{
				BallSprite[index].SetActive(true);
			}
			else
			{
				BallSprite[index].SetActive(false);

			}
		}
	}

}
