/*
 * Passes a tap on a stage button to ChallengeSelectManager.StageButtonDown with its stage number,
 * own object and sprite.
 */
using UnityEngine;

public class ThisStageNoSet : MonoBehaviour
{
		public int StageNo;

		public tk2dSprite starSprite;

		public ChallengeSelectManager challengeSelectManager;

		void StageGo ()
		{
				AudioManager.Instance.PlaySE ("se_ok");

				tk2dSprite _sprite = this.gameObject.GetComponent<tk2dSprite> ();

				challengeSelectManager.StageButtonDown (StageNo, this.gameObject, _sprite);
		}
}
