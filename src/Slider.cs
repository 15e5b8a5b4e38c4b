/*
 * Works as a drag handle: its X position between SliderObjPos[0] and SliderObjPos[1] becomes a 0–1
 * Percentage. Start loads the saved values and places the handle. Update recomputes Percentage
 * from X every frame and sends it to the AudioManager: to BGM volume if SaveName contains "Bgm",
 * otherwise to SE volume. OnMouseDrag moves the handle with the mouse and pins it to the nearer
 * end outside the range. OnMouseUp saves Percentage and AnchorDistance.
 */
using UnityEngine;

public class Slider : MonoBehaviour {

    /// <summary>
    /// Index of the end marker in SliderObjPos that counts as 0%.
    /// </summary>
    private const int S_MinPos = 0;

    /// <summary>
    /// Index of the end marker that counts as 100%.
    /// </summary>
    private const int S_MaxPos = 1;

    /// <summary>
    /// 2つのオブジェクトの間の最大距離
    /// </summary>
    public float MaxDistance;

    /// <summary>
    /// ２つのオブジェクトの間からスライダーまでの距離
    /// </summary>
    private float AnchorDistance;

    /// <summary>
    /// スライダーが止めた場所の割合
    /// </summary>
    public float Percentage;

    /// <summary>
    /// ＳＥなどのスライダー、BGMのスライダー
    /// </summary>
    public bool SeSlider;

    /// <summary>
    /// Recomputed on every drag callback: true only while the mouse X lies between the two end
    /// markers.
    /// </summary>
    private bool MousePosUpdate;
    
    /// <summary>
    /// 割合の保存キー
    /// </summary>
    public string SaveName;

    /// <summary>
    /// スライダーがどれくらい動いたかの距離（倍率など可変時にデータを保存するため）
    /// </summary>
    public string AnchorDistanceName;

    /// <summary>
    /// 0:X軸のみスライダーの位置を調整
    /// 1:Z軸のみスライダーの位置を調整
    /// </summary>
    public int AnchorPosAdjustmentType;

    /// <summary>
    /// AnchorPosAdjustmentType の値（0:XとY、1:Xのみ）
    /// </summary>
    public static class AnchorPosAdjustments { public const int XandY = 0, OnlyX = 1; }

    /// <summary>
    /// This class reads only indexes 0 and 1.
    /// </summary>
    public Transform[] SliderObjPos = new Transform[3];


    /// <summary>
    /// 保存された値からスライダーの初期位置を設定する
    /// </summary>
    public void Start()
    {
        //保存キーから割合を引っ張ってくる
        Percentage = PlayerPrefs.GetFloat(SaveName, 1.0f);

        //２つのオブジェクトの間の最大距離を測る
        MaxDistance = Vector3.Distance(SliderObjPos[S_MinPos].position, SliderObjPos[S_MaxPos].position);
        // The handle is placed at the min end's X plus the saved distance; with the min end at x =
        // -2 and a saved 1.5, it lands at -0.5. With nothing saved it uses the full distance and
        // so starts at the far end.
        this.transform.position = new Vector3(SliderObjPos[S_MinPos].position.x + PlayerPrefs.GetFloat(AnchorDistanceName, MaxDistance),
            this.transform.position.y,
            this.transform.position.z);
    }

    /// <summary>
    /// Percentage is the X distance from the min end divided by the X distance between the ends,
    /// clamped to 0–1; with ends at 0 and 4 and the handle at 3 it gives 0.75. Values set in
    /// OnMouseDrag are replaced here on the next frame.
    /// </summary>
    void Update()
    {
        //２つのオブジェクトの間の最大距離を測る
        MaxDistance = Vector2.Distance(new Vector2(SliderObjPos[S_MinPos].position.x, 0.0f),
            new Vector2(SliderObjPos[S_MaxPos].position.x, 0.0f));


        //2つのオブジェクトの間から一番近いオブジェクトまで（スライダーまで）の距離を求める
        AnchorDistance = Vector2.Distance(new Vector2(SliderObjPos[S_MinPos].position.x, 0.0f),
            new Vector2(this.transform.position.x, 0.0f));

        //2つのオブジェクトの間のスライダーの位置で割合を測る
        Percentage = Mathf.Clamp01(AnchorDistance / MaxDistance);

        //保存先のファイル名に"Bgm"という文字が含まれていいたら...
        if (SaveName.Contains("Bgm") == true)
        {
            //BGMの音量調整を行う
            SingletonMonoBehaviour<AudioManager>.Instance.OnBgmValueChage(Percentage);
        }
        else
        {
            //SEの音量調整を行う
            SingletonMonoBehaviour<AudioManager>.Instance.OnSEValueChange(Percentage);
        }
    }

    /// <summary>
    /// スライダーを左右に移動させる
    /// </summary>
    void OnMouseDrag()
    {

        //指定したカメラ座標系の位置を2D平面のワールド座標系に変換情報が記録される
        var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        //Sliderの最小値よりも、画面上のマウスのX座標が大きく、sliderの最大値よりも、画面上のマウスのX座標が小さかったら
        if (SliderObjPos[S_MinPos].position.x <= mousePos.x
            && SliderObjPos[S_MaxPos].position.x >= mousePos.x)

        {
            // スライダーを移動する
            MousePosUpdate = true;
        }
        else
        {
            // スライダーを移動しない
            MousePosUpdate = false;
        }

        //MousePosUpdateがTrueなら...
        if (MousePosUpdate == true)
        {
            //ワールド座標系情報が記録されているmousePosをz値に集約
            mousePos.z = this.transform.position.z;

            // Y and Z keep the handle's own values, so dragging moves it only along X.
            mousePos.y = this.transform.position.y;
            //ワールド座標系情報が記録されているmousePosをhomePosにで上書き
            this.transform.position = mousePos;
        }
        else
        {
            //sliderの最小値よりも、画面上のマウスのX座標が小さかったら
            if (SliderObjPos[S_MinPos].position.x >= mousePos.x)
            {
                // AnchorPosAdjustmentType picks which axes to take from the end marker. A value
                // other than 0 or 1 leaves the handle where it was.
                switch (AnchorPosAdjustmentType)
                {
                    //X軸
                    case AnchorPosAdjustments.XandY:
                        // The handle takes the min end's X and Y and keeps its own Z.
                        this.transform.position = new Vector3(SliderObjPos[S_MinPos].position.x, SliderObjPos[S_MinPos].position.y, this.transform.position.z);

                        //スライダーが、左端にある
                        Percentage = 0.0f;
                        break;

                    //Z軸
                    case AnchorPosAdjustments.OnlyX:
                        // The handle takes the min end's X and Z and keeps its own Y.
                        this.transform.position = new Vector3(SliderObjPos[S_MinPos].position.x, this.transform.position.y, SliderObjPos[S_MinPos].position.z);

                        //スライダーが、左端にある
                        Percentage = 0.0f;
                        break;
                }
            }
            //ドラックしているマウス位置のワールド座標がhandlePosMax.transform.transform.position.xよりも大きかったら。
            else if (SliderObjPos[S_MaxPos].position.x <= mousePos.x)
            {
                switch (AnchorPosAdjustmentType)
                {
                    //X軸
                    case AnchorPosAdjustments.XandY:
                        // At the max end, Y still comes from the min end marker, not the max one.
                        this.transform.position = new Vector3(SliderObjPos[S_MaxPos].position.x, SliderObjPos[S_MinPos].position.y, this.transform.position.z);

                        //スライダーが、右端にある
                        Percentage = 1.0f;
                        break;

                    //Z軸
                    case AnchorPosAdjustments.OnlyX:
                        // Z comes from the min end marker here as well.
                        this.transform.position = new Vector3(SliderObjPos[S_MaxPos].position.x, this.transform.position.y, SliderObjPos[S_MinPos].position.z);

                        //スライダーが、右端にある
                        Percentage = 1.0f;
                        break;
                }
            }
        }
    }


    /// <summary>
    /// ドラックが終了したタイミングで判定を行いたかったから（処理軽量化へ）
    /// </summary>
    void OnMouseUp()
    {
        //ＳＥの音を決定する
        if (SeSlider == true)
        {
            //キー入力ボタン音を流す
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        }

        //sliderが止まった割合を保存する
        PlayerPrefs.SetFloat(SaveName, Percentage);

        //スライダーのスタート位置から調整済み。スライダーが移動した距離の値を保存
        PlayerPrefs.SetFloat(AnchorDistanceName, AnchorDistance);
    }
}
