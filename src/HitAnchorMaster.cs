/*
 * Turns this object toward LifeObj[0] from the AI's target ball and turns the two anchor objects
 * into a flat aim direction for a shot. Every public method first moves the object onto the target
 * ball and keeps only the yaw of a LookAt, and the anchor positions are read after that.
 * AnchorVecSet picks the anchor farther from the pocket nearest the target. RandomAnchorVecSet
 * picks one at random. Both return the normalized LifeObj[0]-to-anchor direction as an (x, z)
 * Vector2.
 */
using UnityEngine;

/// <summary>
/// ふっ飛ばし防止の為手球とヒットする的球を直線にするとき、なるべくポケットにあるヒットアンカーが的球より遠くないようにする
/// どちらかのヒットアンカーが的球より近くないようにするクラス
/// </summary>
public class HitAnchorMaster : MonoBehaviour
{
    public GameMaster GameMaster;
    public GameObject[] Anchor = new GameObject[2];//ヒットアンカー
    /// <summary>
    /// Filled by AnchorVecSet with the same index as Anchor: the distance from each anchor to the
    /// pocket nearest the target.
    /// </summary>
    private float[] Distance = new float[2];//的球とヒットアンカーの距離
        
    /// <summary>
    /// ２つのヒットアンカーと的球の位置から的球がポケットから遠い場合それぞれ手球からヒットアンカーの方向へVectorが2AI番の場合(EightBallGame)
    /// </summary>
    public Vector2 AnchorVecSet()
    {
        transform.position = GameMaster.EightBall_AI.Target.transform.position;
        transform.LookAt(GameMaster.LifeObj[0].transform);
        // Zeroes pitch and roll so the object turns only on the table plane, even when LifeObj[0]
        // sits at another height.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

        // Both distances are measured to the same pocket, the one HoleSearchClose_AllRange returns
        // for the target.
        Distance[0] = Vector3.Distance(Anchor[0].transform.position, GameMaster.HoleSearchClose_AllRange(GameMaster.EightBall_AI.Target).transform.position);
        Distance[1] = Vector3.Distance(Anchor[1].transform.position, GameMaster.HoleSearchClose_AllRange(GameMaster.EightBall_AI.Target).transform.position);
        Vector3 AnchorVec = Vector3.zero;//ヒットアンカーベクトル
        Vector2 Vec = Vector2.zero;
        // The anchor farther from that pocket wins, and on a tie Anchor[1] is used.
        if (Distance[0] > Distance[1])
        {
            AnchorVec = (Anchor[0].transform.position - GameMaster.LifeObj[0].transform.position).normalized;
            Debug.DrawLine(Anchor[0].transform.position, GameMaster.LifeObj[0].transform.position, Color.red);
        }
        else
        {
            AnchorVec = (Anchor[1].transform.position - GameMaster.LifeObj[0].transform.position).normalized;
            Debug.DrawLine(Anchor[1].transform.position, GameMaster.LifeObj[0].transform.position, Color.red);
        }

        // Drops the height: x stays x and z becomes the Vector2's y, so the result is shorter than
        // 1 when the anchor and LifeObj[0] are at different heights.
        Vec = new Vector2(AnchorVec.x, AnchorVec.z);

        return Vec;
    }
    /// <summary>
    /// ２つのヒットアンカーからランダムに１点を決めて手球からヒットアンカーの方向へVectorがAI番の場合(EightBallGame)
    /// </summary>
    public Vector2 RandomAnchorVecSet()
    {
        transform.position = GameMaster.EightBall_AI.Target.transform.position;
        transform.LookAt(GameMaster.LifeObj[0].transform);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);


        Vector3 AnchorVec = Vector3.zero;//ヒットアンカーベクトル
        Vector2 Vec = Vector2.zero;
        // Random.Range with int arguments excludes the upper bound, so with two anchors the index
        // is 0 or 1.
        AnchorVec = (Anchor[Random.Range(0, Anchor.Length)].transform.position - GameMaster.LifeObj[0].transform.position).normalized;
        Vec = new Vector2(AnchorVec.x, AnchorVec.z);

        return Vec;        
    }
    /// <summary>
    /// ヒットアンカーの位置に回転させるためオブジェクトを回転させているクラス
    /// </summary>
    public void RotationSet()
    {
        transform.position = GameMaster.EightBall_AI.Target.transform.position;
        transform.LookAt(GameMaster.LifeObj[0].transform);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }
}
