/*
 * Places this object on TargetObj only while ChallengeRules reports a judgment stop and the game
 * state is Judgment; in every other frame it is parked at (0, -100, 0). SettingChallengeMode
 * assigns TargetObj and enables this component.
 */
using UnityEngine;

public class ShotOkParticlePos : MonoBehaviour {

    public ChallengeProduction ChallengeProduction;
    public GameObject TargetObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        bool StopFlg = true;
        bool JudgmentStopFlg = ChallengeProduction.ChallengeRules.JudgmentStopFlg;
        if(!JudgmentStopFlg)
        {
            this.transform.position = new Vector3(0, -100, 0);
        }
        else if(JudgmentStopFlg == StopFlg)
        {
            if(ChallengeProduction.GameState == (int)ChallengeProduction.GameStates.Judgment)
            {
                this.transform.position = TargetObj.transform.position;
            }
            else
            {
                this.transform.position = new Vector3(0, -100, 0);
            }
        }
        
	}
}
