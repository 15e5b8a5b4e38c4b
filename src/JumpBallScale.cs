/*
 * Makes this renderer a copy of Ball that follows its position and rotation each frame, grows as
 * it rises, and is shown only while Ball's object is active.
 */
using UnityEngine;

public class JumpBallScale : MonoBehaviour {

    public BallShot Ball;//ジャンプボール実行しているボール　（親NEW）
    public float MaxJump = 230f;//ジャンプしたら一番盛り上がる值
    public float PMax = 0.5f;//ジャンプしたときの最大の大きさ倍率
    public float x, y;
    public Vector3 V;
    public bool Flg;
    public bool ScaleFlg;
    public GameObject Dummy_Child;
    MeshRenderer BallRenderer;
    MeshRenderer MyBallRenderer;

    void Start () {
        MyBallRenderer = this.gameObject.GetComponent<MeshRenderer>();
	}
	
	void Update () {

        // Any exception in the frame, such as a missing Ball, is caught and only logged.
        try
        {
            transform.position = Ball.gameObject.transform.position;
            transform.rotation = Ball.gameObject.transform.rotation;

            // Heights under 50 count as the table. With the default MaxJump 230 and PMax 0.5, y =
            // 115 gives a rate of 0.5, growth 0.25 and scale 1.25, and any y of 230 or more caps
            // the scale at 1.5.
            float height = transform.position.y < 50f ? 0f : transform.position.y;
            var jumpRate = Mathf.Clamp01(height / MaxJump);
            var growth = PMax * jumpRate;
            transform.localScale = new Vector3(1 * (1 + growth), 1 * (1 + growth), 1 * (1 + growth));

            if (Ball.gameObject.activeSelf)
            {
                if (!MyBallRenderer.enabled)
                {
                    MyBallRenderer.enabled = true;
                }
            }
            else
            {
                if (MyBallRenderer.enabled)
                {
                    MyBallRenderer.enabled = false;
                }
            }
        }
        catch
        {
            Debug.Log("Ballがありません");
        }
    }
}
