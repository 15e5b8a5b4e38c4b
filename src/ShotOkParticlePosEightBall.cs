/*
 * Each frame either moves this particle object onto TargetObj or parks it at (0, -100, 0). It
 * follows TargetObj only while ShotFlg is true, GameState is 1 and ProductionFlg is false.
 * EffecType 0 follows during human turns, meaning any turn without CPU mode or any player but 2
 * with it. EffecType 1 follows only on player 2's turn in CPU mode. Two instances with the two
 * types can therefore split the marker between human and CPU turns. Any other EffecType leaves the
 * object where it is.
 */
using UnityEngine;

public class ShotOkParticlePosEightBall : MonoBehaviour
{
    public GameMaster GM;              //GameMAster用　
    public GameObject TargetObj;       //ShotOkParticle参照オブジェ
    private ParticleSystem ThisParticle;//自分のパーティクル参照
    public int EffecType;            //エフェクト種別

    //EffectType  0:TargetObjに追尾　1:CPUの番でTargetObjに追尾

	// Use this for initialization
	void Start () {
        // The cached ParticleSystem is not used elsewhere in the code, and the switch below takes
        // no action for either type.
        ThisParticle = gameObject.GetComponent<ParticleSystem>();  //自分のパーティクルを格納
        switch (EffecType)
        {
            case 0:
                break;
            case 1:
                break;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A local equal to true, used in the comparison with ShotFlg.
        bool True =true;
        switch (EffecType)
        {
            case 0: //TargetObjに追尾
                bool ShotFlg = GM.ShotFlg;
                if (ShotFlg == false)
                {
                    transform.position = new Vector3(0, -100, 0);
                }
                else if (ShotFlg == True)
                {
                    if (GM.EightBallRules.GameState ==1 &&
                        GM.EightBallRules.ProductionFlg == false &&
					       (GM.CPUModeFlg == false || (GM.CPUModeFlg == true &&
					       GM.CurrentPlayer != 2)))
                    { 
                        transform.position = TargetObj.transform.position;
                    }
                    else
                    {
                        transform.position = new Vector3(0, -100, 0);
                    }
                }
                break;

            case 1: //TargetObjに追尾
                ShotFlg = GM.ShotFlg;
                if (ShotFlg == false)
                {
                    transform.position = new Vector3(0, -100, 0);
                }
                else if (ShotFlg == True)
                {
                    if (GM.EightBallRules.GameState == 1 &&
                        GM.EightBallRules.ProductionFlg == false &&
                        GM.CPUModeFlg == true &&
                        GM.CurrentPlayer == 2)
                    {
                        transform.position = TargetObj.transform.position;
                    }
                    else
                    {
                        transform.position = new Vector3(0, -100, 0);
                    }

                }
                break;
        }
	}
}
