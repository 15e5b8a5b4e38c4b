/*
 * Polls the BallManager on the same object each frame. Once that reports a legal pocket-in, it
 * passes this object to Rule.DedBallSet and then destroys only this component.
 */
using UnityEngine;

public class BallOrder : MonoBehaviour
{

    /// <summary>
    /// ボールが入るゾーンをチェックする
    /// </summary>
    public ChallengeRules Rule;

    private BallManager BallManagerSc;

    //初期化関数
    void Awake()
    {
        Init();
    }

    //初期化
    public void Init()
    {
        Debug.Log("初期化に成功しました");
        BallManagerSc = this.GetComponent<BallManager>();

    }

    void Update()
    {

        //ポケットの中に入ったのか？
        //ポケットイン : ポケットの中に入っている。
        //ふぁるふぁる : ポケットの中に入っていない。
        if (BallManagerSc.legalPocketIn)
        {
            Rule.DedBallSet(this.gameObject);
            Debug.Log("格納しました");
            // Destroying the component ends the polling, so DedBallSet runs once for each ball.
            Destroy(this);
        }
    }
}
