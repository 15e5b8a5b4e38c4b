/*
 * Eases this object toward target every frame. It can grow its tk2dSprite while SizeChange is on.
 * Once it is within ArrivalThreshold on X, Y and Z, it records targetLog, stops the growth and
 * sets ArrivalFlg; otherwise ArrivalFlg is false. Changing target, as NumberOfPeopleButton does,
 * starts a new move on the next frame.
 */
using UnityEngine;

public class Splitemove : MonoBehaviour {

    /// <summary>
    /// 移動する予定のターゲットを決める
    /// </summary>
    public GameObject target;

    /// <summary>
    /// 最後に到着したターゲット
    /// </summary>
    private GameObject targetLog;

    /// <summary>
    /// 指定ターゲットの場所まで、オブジェクトを動かすか動かさないか（ボタン等で指示する）
    /// </summary>
    public bool ArrivalFlg;

    /// <summary>
    /// 大きさを変更するか、変更しないか
    /// </summary>
    public bool SizeChange;

    /// <summary>
    /// 移動する時の速さ
    /// </summary>
    public float EASING = 2.0f;

    /// <summary>
    /// ターゲットに到達したと判断する値
    /// </summary>
    public float ArrivalThreshold = 0.5f;

    /// <summary>
    /// 大きさを変更する値の設定
    /// </summary>
    public Vector3 SpriteSize = new Vector3(0.01f, 0.01f, 0.0f);

    /// <summary>
    /// 移動にかかる時間
    /// </summary>
    public float Movetime = 270.0f;


    /// <summary>
    /// 指定ターゲットの場所まで、オブジェクトを動かすか、動かさないかの論理を設定する
    /// </summary>
    void Start()
    {
        //指定ターゲットの場所まで、オブジェクトを動かさない
        ArrivalFlg = false;
    }

    /// <summary>
    /// Forces the arrived state: growth stops and ArrivalFlg is set, though the next Update
    /// recomputes ArrivalFlg from position.
    /// </summary>
    void animationEnd()
    {
        //大きさを変更しない
        SizeChange = false;

        //ターゲットの位置に到着した（移動しなくていい）
        ArrivalFlg = true;
    }

    /// <summary>
    /// ターゲットの位置に移動する論理を設定する
    /// </summary>
    void Update()
    {
        //移動する方向などの算出
        Vector3 diff = target.transform.position - this.transform.position;
        // Speed is proportional to the remaining offset, so the object slows as it nears the
        // target. With EASING 2 and a gap of 10, it moves 20 × deltaTime, about 0.33 at 60 frames
        // per second.
        Vector3 trans = diff * EASING;
        // Multiplying by deltaTime makes the step time-based; while EASING × deltaTime stays below
        // 1, each step covers only part of the gap and never passes the target.
        this.transform.position += trans * Time.deltaTime;


        //大きさを変更すると判断したか？
        if (SizeChange == true)
        {
            //スプライトを取得できているか？
            try
            {
                //大きさを変更する値で、スプライトの大きさを大きくしていく
                this.GetComponent<tk2dSprite>().scale = this.GetComponent<tk2dSprite>().scale + SpriteSize;
            }

            //例外処理
            catch
            {
                //大きさを変更しない
                SizeChange = false;
            }
        }

        //x値から±ターゲットの到達した値になった
        if (this.transform.position.x <= target.transform.position.x + ArrivalThreshold
            && this.transform.position.x >= target.transform.position.x - ArrivalThreshold)
        {
            //y値から±ターゲットの到達した値になった
            if (this.transform.position.y <= target.transform.position.y + ArrivalThreshold
                && this.transform.position.y >= target.transform.position.y - ArrivalThreshold
                && Mathf.Abs(this.transform.position.z - target.transform.position.z) <= ArrivalThreshold)
            {
                //到着したターゲットを記録する
                targetLog = target;

                //大きさを変更しない
                SizeChange = false;

                //着きました
                ArrivalFlg = true;
            }
            else
            {
                //着いていません
                ArrivalFlg = false;
            }
        }
        else
        {
            //着いていません
            ArrivalFlg = false;
        }
    }

}
