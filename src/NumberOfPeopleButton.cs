/*
 * Keeps a player count and reflects it in the selection UI. LeftButton and RightButton only act
 * while TitleMaster.ButtonEffect is true; each plays a sound, changes People by one and calls
 * PeopleUpdate. PeopleUpdate copies the count into PeopleDate, enables or dims the two arrow
 * buttons, points Splitemove at the matching target and enlarges the matching sprite.
 */
using UnityEngine;

public class NumberOfPeopleButton : MonoBehaviour
{
    /// <summary>
    /// 人数選択ボタンを連打するとき、
    /// 連打する度に、カットの引っ掛かった音が流れるので、
    /// それを阻止したくて...
    /// false:処理中
    /// true:処理完了
    /// </summary>
    private bool ProcessingEnd;

    /// <summary>
    /// 他ゲームクラスに値を送る
    /// 選択したプレイヤー人数
    /// 1:１プレイヤー
    /// 2:２プレイヤー
    /// 3:３プレイヤー
    /// 4:４プレイヤー
    /// </summary>
    public int PeopleDate;

    /// <summary>
    /// 人数を設定するSplitmoveクラス
    /// 画像をターゲットの場所まで移動させる
    /// </summary>
    public Splitemove Splitemove;

    /// <summary>
    /// 左ボタン
    /// tk2dButtonの機能を使います
    /// </summary>
    public tk2dButton Play_LeftButton;

    /// <summary>
    /// 右ボタン
    /// tk2dButtonの機能を使います
    /// </summary>
    public tk2dButton Play_RightButton;

    /// <summary>
    /// 人数選択した時、サイズが可変アニメーションするスプライト
    /// </summary>
    public tk2dSprite[] PeopleSprite;


    /// <summary>
    /// ボタンが押せる状態なのか、押せない状態なのか
    /// </summary>
    public TitleMaster TitleMaster;

    /// <summary>
    /// 移動する予定のターゲットを決める
    /// </summary>
    public GameObject[] TargetPosObj = new GameObject[3];

    /// <summary>
    /// "何人プレイヤーなのか？"を決める
    /// </summary>
    int People = 1;

    private void Start()
    {
       // Running the update once at start makes the arrows and sprites match the initial count of
       // 1.
       PeopleUpdate();
    }

    /// <summary>
    /// ボタンを押した時の処理を格納
    /// </summary>
    public void PeopleUpdate()
    {
        Debug.Log("Peple" + People);
        PeopleDate = People;
        // The right arrow stays active while People is 3 or less; at 4 it is disabled and drawn at
        // 0.3 alpha.
        if (People <= 3)
        {
            Play_RightButton.enabled = true;
            Play_RightButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 1.0f);
        }
        else
        {
            Play_RightButton.enabled = false;
            Play_RightButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 0.3f);
        }


        // The left arrow is active from 2 upward, so at a count of 1 it is dimmed and disabled.
        if (People >= 2)
        {
            Play_LeftButton.enabled = true;
            Play_LeftButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 1.0f);
        }
        else
        {
            Play_LeftButton.enabled = false;
            Play_LeftButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 0.3f);
        }


        // Sprite index i stands for count i+1. With People 2, index 1 is scaled to 1.5 and
        // Splitemove moves to TargetPosObj[1], while the others shrink to 0.85. A count with no
        // matching index shrinks every sprite and leaves the target unchanged.
        for (int i = PeopleSprite.Length - 1; i >= 0; i--)
        {
            if (i + 1 == People)
            {

                //画像をターゲットの場所まで移動させる
                Splitemove.target = TargetPosObj[i];

                //画像サイズを大きくする
                PeopleSprite[i].scale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {
                //画像サイズを小さくする
                PeopleSprite[i].scale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            ProcessingEnd = true;
        }
    }
    /// <summary>
    /// ボタンが左側に押された
    /// </summary>
    public void LeftButton()
    {
        if (TitleMaster.ButtonEffect == true)
        {
            // The count is only lowered from 2 or more, so this method never takes it below 1.
            if (People >= 2)
            {
                //二重で押されたときの対応
                ProcessingEnd = false;

                //キー入力ボタン音を流す
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");

                People = People - 1;

                PeopleUpdate();
            }
        }
    }



    /// <summary>
    /// ボタンが右側に押した
    /// </summary>
    public void RightButton()
    {
        if (TitleMaster.ButtonEffect == true)
        {

            //　押されたときの対応
            ProcessingEnd = false;

            //キー入力ボタン音を流す
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");

            // Unlike LeftButton there is no count check here; the only upper limit is PeopleUpdate
            // disabling the right button at 4.
            People = People + 1;

            PeopleUpdate();
        }
    }
}
