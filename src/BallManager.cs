/*
 * Tracks each ball's physics state every frame and reacts to its collisions and trigger volumes.
 * Update manages the rigidbody constraints and sets the audio volume from speed: speed over 1000
 * times the saved SeVolume, so speed 500 with SeVolume 0.8 gives 0.4. It also damps slow balls,
 * puts them to sleep and sets StopBall once they settle. OnCollisionEnter, Exit and Stay switch
 * the Y freeze on and off by tag, drive balls downward at frame and edge tags, and play hit
 * sounds. For the ball whose name matches GameMaster.BallObj[0], OnCollisionEnter records the
 * first ball touched and later wall hits. OnTriggerEnter sets pocket flags, which the derived
 * properties combine with LifeFlg for callers such as BallOrder.
 */
using UnityEngine;

/// <summary>
/// ボールの制御
/// 当たり判定。
/// </summary>
public class BallManager : MonoBehaviour
{
    /// <summary>
    /// このスピードを境に "" を始める
    /// 弾が動いているのか、動いていないのかを判断するための値を取得する
    /// </summary>
    private const float thresholdSpeed = 30f;

    /// <summary>
    /// 最小速度
    /// </summary>
    private const float thresholdMinSpeed = 1f;

    /// <summary>
    /// タイムカウント
    /// 速度を調整するための値
    /// </summary>
    private const int SpeedRateValue = 1000;

    /// <summary>
    /// 最後に止まっていたいタイム
    /// 2秒間...止まってから...
    /// </summary>
    private const float stopTime = 2f;

    /// <summary>
    /// ストップリキッドを使用する場合true。
    /// ストップロストフラグの停止フラッグ。
    /// false   非アクティブ状態。
    /// true    アクティブ状態
    /// 
    /// アクティブ状態での有効な使い方。
    /// ボール同士の接触位相を検知した後に、
    /// 先頭打撃ボールがあたっていない場合の処理。
    /// 
    /// </summary>
    public bool StopBall;

    /// <summary>
    /// ボールのライフフラグ。
    /// 
    /// true    生存していることを意味する。
    /// false   ポケットに入った状態ということを意味する。
    /// ※ビリヤードから、
    /// スヌーカーに変更したから、falseはあるが殆ど使われない。
    /// </summary>
    public bool LifeFlg;

    /// <summary>
    /// pocketIn（穴に入れる）
    /// pocketInFlg
    /// true    ポケットに入っていることを意味します。
    /// false   ポケットに入っていないことを意味します。
    /// </summary>
    public bool pocketInFlg;

    /// <summary>
    /// 水色の穴に入る可能性のフラグ。
    /// SelectPoketInFlag
    /// true    決められたところにある穴にボールが入る可能性がある。
    /// false   ゲーム開始前の白い玉
    /// </summary>
    public bool SelectPoketInFlag;

    /// <summary>
    /// デバック使用時で扱うフラグ
    /// デバック用にのみ使われる。
    /// </summary>
    public bool DebugBool;

    /// <summary>
    /// どこかの穴に入っていているのか入っていないのか。
    /// holeOn
    /// </summary>
    public bool holeOn;

    /// <summary>
    /// スノーカー時にいるオブジェクトのクラス。
    /// 殆ど使うので座標を一括管理
    /// </summary>
    public GameMaster GameMaster;

    /// <summary>
    /// ””ボール同士が当たったフラグ。
    /// 当たった時、ゲーム状況を白背景に変更するために使われる。
    /// </summary>
    public bool WhiteBallHitFlg;

    /// <summary>
    /// “当たった”
    /// 元々、反射時間で使われていた
    /// </summary>
    public bool WallHitFlg;

    /// <summary>
    /// 白い玉に一度でも触れているか否か
    /// </summary>
    public bool FastBallHit;

    /// <summary>
    /// 先頭ヒット
    /// </summary>
    public bool FastHit;

    /// <summary>
    /// 数字の書いてあるオブジェクトと当たったか。
    /// </summary>
    public bool YoungNumberObjHit;

    /// <summary>
    /// 情報取得用に使われる（実質今は使われてない）
    /// </summary>   
    private Vector3 Prev;

    /// <summary>
    /// 目標座標に何処から移動したか
    /// </summary>
    public Vector3 diff;

    /// <summary>
    /// ボール同士の当たった時に鳴る音の選択
    /// </summary>
    public AudioClip BallSe;

    /// <summary>
    /// 壁に当たったときに流れる音の選択
    /// </summary>
    public AudioClip WallSe;

    /// <summary>
    /// どの人が白い玉当てたオブジェクト名を流す
    /// </summary>
    public GameObject FastHitBall;

    /// <summary>
    /// ボールの当たり判定の情報を取得する。
    /// </summary>
    public RaycastHit TagHitRay;

    /// <summary>
    /// ボールのストップカウント
    /// 停止状態が長時間だと音楽が鳴り続けてしまうのを防止する。
    /// </summary>
    private float stopCnt;

    /// <summary>
    /// ストップポインド
    /// ボールの停止状態が面倒なので、念のため、
    /// ボールが止まった段階で
    /// ずっと止まるようにしました。
    /// 音楽を鳴らさないように
    /// ボールが親くっつ状態にならないように
    /// 止まっていると判断した時は止まり続けるようになっている。
    /// </summary>
    private bool hasStoped;

    /// <summary>
    /// このボールは白い玉かどうか
    /// </summary>
    public bool ThisBallWhiteBall;

    /// <summary>
    /// ボールショットクラスにある情報を利用したい
    /// </summary>
    private BallShot BallShot;

    /// <summary>
    /// 球をストップするためのUI管理
    /// </summary>
    private BallControlUIMaster BallControlUIMaster;

    /// <summary>
    /// 現状。実装してないが重力が正常に動いている時だけ挙動させたいので...
    /// true    重力介入していいですよ
    /// false   重力無視していいですよ
    /// </summary>
    public bool GravityNot = true;
    /// <summary>
    /// Holds the name of the first "Ball"-tagged object the lead ball touched after FastHit was
    /// last cleared; it stays empty until that contact happens.
    /// </summary>
    public string FirstHitBallName = string.Empty;

    /// <summary>
    /// True only when LifeFlg is false and a "Hole" trigger has set pocketInFlg; BallOrder polls
    /// this to hand the ball to its rules.
    /// </summary>
    public bool legalPocketIn { get { return this.LifeFlg == false && this.pocketInFlg; } }
    /// <summary>
    /// LifeFlg is false but the ball never passed through a "Hole" trigger.
    /// </summary>
    public bool illegalPocketIn { get { return this.LifeFlg == false && !this.pocketInFlg; } }
    /// <summary>
    /// A legal pocket-in where the ball also passed through a "SelectHole" trigger.
    /// </summary>
    public bool SelectPoketIn { get { return this.LifeFlg == false && this.pocketInFlg && this.SelectPoketInFlag; } }
    /// <summary>
    /// A ball that is no longer alive counts as stopped even if StopBall is false.
    /// </summary>
    public bool StopFlag { get { return !this.LifeFlg || this.StopBall; } }

    /// <summary>
    /// ゲームオブジェクトがアクティブに変更された場合。
    /// またはゲームロジックによってEnable プロパティが有効になる前に呼び出されます。
    /// </summary>
    void OnEnable()
    {
        // Clearing FastHit on every enable lets OnCollisionEnter record the next "Ball" contact as
        // a fresh first hit.
        this.FastHit = false;
    }

    /// <summary>
    /// 初期化中。
    /// BallShotクラスの情報取得
    /// </summary>
    void Start()
    {
        //今アタッチしてあるスクリプト内にボールショット情報があるか
        if (this.gameObject.GetComponent<BallShot>() == null)
        {
            //ボールショットではないのでナチュラルホワイトボールではない
            ThisBallWhiteBall = false;
        }
        else
        {
            //ボールショット内にあるのでナチュラルホワイトボールです。
            ThisBallWhiteBall = true;

            //スタート関数がある
            try
            {
                //ゲートキーパーの取得に失敗...
                this.BallControlUIMaster = GameObject.Find("BallControlWindowMaster").GetComponent<BallControlUIMaster>();
            }

            //キャッシュをしている
            catch
            {
                //ワーニングのメッセージを送る
                Debug.LogWarning("BallControlUIMasterのキャッシュが取得できませんでした。");
            }
        }
    }

    /// <summary>
    /// Update 。
    /// 毎フレーム。
    /// 
    /// 当たり判定など。
    /// 白い玉の読み込みが遅くてキャッシュが空状態で
    /// その空状態を消すようにしています。
    /// </summary>
    void Update()
    {
        // Serves only as the required out target; the check below uses just the boolean result of
        // the cast.
        RaycastHit FrameRay;

        // If a constraint is set (such as the Y freeze from floor contact) but nothing lies within
        // 25 units below, the ball has left the surface, so the constraints are cleared and
        // gravity acts again.
        if (this.rigidbody.constraints != RigidbodyConstraints.None && Physics.Raycast(transform.position, Vector3.down, out FrameRay, 25) == false)
        {
            this.rigidbody.constraints = RigidbodyConstraints.None;
        }

        // During a JUMP_SHOT the white ball is also freed from constraints. BallControlUIMaster is
        // only looked up for the white ball, so this check depends on ThisBallWhiteBall being
        // tested first.
        if (ThisBallWhiteBall && BallControlUIMaster.MasterGyroType == (int)BallShot.ShotType.JUMP_SHOT && this.rigidbody.constraints != RigidbodyConstraints.None)
        {
            this.rigidbody.constraints = RigidbodyConstraints.None;
        }


        //音を取得する
        SeVolumeSet(this.rigidbody.velocity.magnitude);

        //座標値が変更しようとしているところの、重力系方向を計算する
        diff = (transform.position - Prev).normalized;
        // Storing this frame's position makes the next frame's diff the unit direction moved
        // between frames; a ball that did not move gives a zero vector.
        Prev = transform.position;

        //弾速を絶対的な大きさにする
        if (this.rigidbody.velocity.magnitude <= 0.5f)
        {
            //動きを弱める
            this.rigidbody.velocity = Vector3.zero;

            //強い弱いを削除
            this.rigidbody.angularVelocity = Vector3.zero;

            //スリープ状態に変更
            this.rigidbody.Sleep();
        }
        else
        {
            // Any speed above 0.5 clears StopBall, so a settled ball that gets knocked into motion
            // is run through the threshold check below again.
            StopBall = false;
        }


        //デバック。
        if (this.DebugBool == true)
        {
            // Logs the speed every frame, but only while DebugBool is set.
            Debug.Log("rigidbody.velocity.magnitude:" + this.rigidbody.velocity.magnitude);
        }

        // stopCnt keeps growing and is reset to 0 only when a sleeping body is hit in
        // OnCollisionEnter; damping below starts only after it passes stopTime (2 seconds).
        this.stopCnt += Time.deltaTime;

        //ボールがスレッショールド保持者を以下にしたとき。
        if (this.rigidbody.velocity.magnitude < BallManager.thresholdSpeed && this.stopCnt > BallManager.stopTime && StopBall == false)
        {
            // Below speed 30 after 2 seconds: under speed 1 the body sleeps and StopBall is set,
            // which skips this block until a faster frame clears StopBall again.
            if (this.rigidbody.velocity.magnitude < BallManager.thresholdMinSpeed)
            {
                this.rigidbody.Sleep();

                StopBall = true;
            }
            else
            {
                // Balls with holeOn set leave Update here without this damping; their slowdown
                // comes from OnCollisionEnter instead.
                if (this.holeOn)
                    return;

                // Dividing by 1.2 every frame shrinks speed geometrically, for example 20, then
                // 16.7, then 13.9; after 17 frames it is below 1 and the ball is put to sleep.
                this.rigidbody.velocity /= 1.2f;
            }
        }
    }

    //白い玉が床以外に接触している間は、重力の制限を外す。
    void OnCollisionStay(Collision HitObj)
    {
        // While the white ball touches anything not tagged "Yuka", all constraints are lifted, so
        // the Y freeze set on floor contact does not hold while it touches walls, frames or other
        // balls.
        if (HitObj.gameObject.tag != "Yuka" && this.ThisBallWhiteBall)
        {
            this.rigidbody.constraints = RigidbodyConstraints.None;
        }
    }

    //重力を0に設定して、その後離れた時。
    void OnCollisionExit(Collision HitObj)
    {
        //重力が普通にあるので0に設定しない
        //強制的に重力を外すのでキャッシュ重力をオフする
        if (HitObj.gameObject.tag == "Yuka")
        {
            // Leaving the floor removes the Y freeze that OnCollisionEnter set on contact.
            this.rigidbody.constraints = RigidbodyConstraints.None;
        }
        if (HitObj.gameObject.tag == "WallEdge")
        {
            // Horizontal speed is kept and vertical velocity becomes -1000, because Vector3.down.y
            // is -1, so the ball is driven straight down off the edge.
            this.rigidbody.velocity = new Vector3(this.rigidbody.velocity.x, Vector3.down.y * 1000, this.rigidbody.velocity.z);
            Debug.Log("縁に当たった");
        }
    }


    //接触した時。
    void OnCollisionEnter(Collision HitObj)
    {
        //床のことを指す名前のタグと衝突したら
        if (HitObj.gameObject.tag == "Yuka")
        {
            //Y軸方向・重力を0に変更する
            this.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        }

        // Corner frame contact frees the ball, cuts horizontal speed to 20% and sets vertical
        // speed to -1000; an x velocity of 50 becomes 10.
        if (HitObj.gameObject.tag == "Frame_Corner")
        {
            this.rigidbody.constraints = RigidbodyConstraints.None;
            this.rigidbody.velocity = new Vector3(this.rigidbody.velocity.x * 0.2f, Vector3.down.y * 1000, this.rigidbody.velocity.z * 0.2f);
        }

        // Center frame contact cuts horizontal speed to 0.5%, so an x velocity of 50 becomes 0.25
        // and the ball drops almost vertically.
        if (HitObj.gameObject.tag == "Frame_Center")
        {
            this.rigidbody.constraints = RigidbodyConstraints.None;
            this.rigidbody.velocity = new Vector3(this.rigidbody.velocity.x * 0.005f, Vector3.down.y * 1000, this.rigidbody.velocity.z * 0.005f);
        }

        // Contact with a "Wakeup"-tagged object restarts physics on a sleeping ball.
        if (HitObj.gameObject.tag == "Wakeup")
        {
            this.rigidbody.WakeUp();
        }

        //スリープ状態だったら・・・
        if (this.rigidbody.IsSleeping())
        {
            //スリープだったり、動いていなかったものを起こす
            this.rigidbody.WakeUp();

            //ポイントを初期化する
            this.stopCnt = 0;
        }


        //衝突対象が何か判定するメソッド。
        if (HitObj.rigidbody != null)
        {
            // Sounds need the other object to have a rigidbody, and only the faster body plays
            // one, so two balls colliding make one sound; equal speeds make none.
            if (this.rigidbody.velocity.magnitude > HitObj.rigidbody.velocity.magnitude)
            {
                // The ball sound plays only while this ball is still alive.
                if (HitObj.transform.tag == "Ball" && this.LifeFlg)
                {
                    //A.ボールに衝突したら
                    this.audio.PlayOneShot(this.BallSe);

                }
                else if (HitObj.transform.tag == "Wall" || HitObj.transform.tag == "Frame")
                {
                    /// B.壁orフレームに衝突したら
                    if (LifeFlg)
                    {
                        // The wall or frame sound also plays only while LifeFlg is true.
                        this.audio.PlayOneShot(this.WallSe);
                    }
                }
            }
        }

        //主に黒ポケットの奥に落ちている状態だったら
        if (this.holeOn)
        {
            //ポケットインしやすくする？
            Vector3 velocity = this.rigidbody.velocity;

            // Each contact divides horizontal speed by 1.5 and leaves vertical speed unchanged:
            // (9, -3, 6) becomes (6, -3, 4).
            this.rigidbody.velocity = new Vector3(velocity.x / 1.5f, velocity.y, velocity.z / 1.5f);
        }


        //ビリヤードでGameMasterの操作をする必要がないからnullチェックをして、スヌーカー細工を削除
        if (this.GameMaster == null)
        {
            //何もしない
            return;
        }


        //自分自身はボールでかつ、ボール番号の１番。
        if (this.transform.name == this.GameMaster.BallObj[0].gameObject.name)
        {
            // This block runs only for the ball named like GameMaster.BallObj[0]. Only its first
            // "Ball" contact is recorded, because FastHit blocks later contacts until OnEnable
            // clears it.
            if (HitObj.transform.tag == "Ball" && !this.FastHit)
            {
                FirstHitBallName = HitObj.gameObject.name;
                // YoungNumberObjHit is true only if that first ball's name equals
                // GameMaster.YoungNumberObjNameLog; this gates the lead ball's WallHitFlg below.
                this.YoungNumberObjHit = HitObj.gameObject.name == this.GameMaster.YoungNumberObjNameLog;
                //先頭ボールヒットフラグをオンにする
                this.FastHit = true;
            }

            //黒の数字の玉または壊れた数字か色付きの玉にあたっていて、ボールに当たった
            if (HitObj.transform.tag == "Wall" && this.YoungNumberObjHit && this.FastHit)
            {
                //壁に当てたフラグを作っている
                WallHitFlg = true;
            }
        }
        else
        {
            //壁に当たったと判断する
            if (HitObj.transform.tag == "Wall")
            {
                // For every other ball, any "Wall" contact sets WallHitFlg with no conditions, and
                // this class never clears it.
                WallHitFlg = true;
            }
        }
    }


    /// <summary>
    /// Triggerボリュームを含んでいるトリガコライダーとCollider コライダが衝突すると呼ばれる。
    /// 
    /// この場合はポケットインした情報を取得しています。
    /// </summary>
    /// <param name="col">ポケットインしたかしていないかの情報。</param>
    private void OnTriggerEnter(Collider col)
    {
        // Neither trigger flag is cleared when the ball leaves the trigger, so a ball that passes
        // through a "Hole" keeps pocketInFlg true.
        if (col.tag == "Hole")
        {
            //ホールにいます。
            this.pocketInFlg = true;
        }

        // Sets the flag that SelectPoketIn combines with a legal pocket-in.
        if (col.tag == "SelectHole")
        {
            //セレクトホールにいます。
            this.SelectPoketInFlag = true;
        }
    }

    /// <summary>
    /// ボールの当たり判定の音を変更する。
    /// </summary>
    /// <param name="MySpeed">当たり判定音を出す強さ</param>
    public void SeVolumeSet(float MySpeed)
    {
        //強さを1000で割る
        float SeCalc = MySpeed / SpeedRateValue;
         
        //ボールのボリューム情報を用意
        SeCalc = ((float)SpeedRateValue / SpeedRateValue) * SeCalc;

        //当音量調整を取得
        this.audio.volume = SeCalc * PlayerPrefs.GetFloat("SeVolume", 1.0f);
    }

}
