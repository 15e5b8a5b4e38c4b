/*
 * Slides this object along X toward ScrollPos[ScrollLen_LogData], where Start loads that index
 * from PlayerPrefs under SaveName. Each Update enables or dims the arrow buttons at the ends of
 * ScrollPos and eases the X position toward the selected slot. It can also scale Sprites and
 * enable only the selected sprite's tk2dButton. The button methods only change the index and, when
 * Save is set with a non-empty SaveName, write it back. Movement and UI then follow on the next
 * Update.
 */
using UnityEngine;
/// <summary>
/// スクロールのマスター
/// ゲームモード
/// </summary>
public class ScrollMaster_ButtleSetting : MonoBehaviour {

    /// <summary>
    /// スクロール可能な長さ数（要素数）
    /// </summary>
    public int ScrollLen_LogData;

    /// <summary>
    /// 前へ進むボタンレイヤー
    /// </summary>
    public tk2dButton Play_LeftButton;


    /// <summary>
    /// 次に行くボタンレイヤー
    /// </summary>
    public tk2dButton Play_RightButton;

    /// <summary>
    /// 進むスプライトの速さ
    /// </summary>
    public float ScrollSpeed = 0.4f;

    /// <summary>
    /// 選択中スプライトの初期サイズ値
    /// </summary>
    public float MaxSize = 1.5f;

    /// <summary>
    /// 未選択時のスプライトの値
    /// </summary>
    public float MinSize = 0.85f;

    /// <summary>
    /// 移動するPosition位置
    /// </summary>
    public Vector3[] ScrollPos;

    /// <summary>
    /// スプライトがスクロールした時にサイズが変更するかどうか
    /// true:する
    /// false:しない
    /// </summary>
    public bool SpriteSizeChange;

    /// <summary>
    /// 変更を希望するスプライトを代入
    /// </summary>
    public tk2dSprite[] Sprites;

    /// <summary>
    /// false:Save処理を行いません
    /// true:Save処理を行います
    /// </summary>
    public bool Save;

    /// <summary>
    /// "番号""ワードを入力"
    /// セーブファイル名を同じにしないように注意
    /// </summary>
    public string SaveName = string.Empty;

    
    /// <summary>
    /// 選択中のスプライト以外をOFFにするとき利用する
    /// true:する
    /// false:しない
    /// </summary>
    public bool ButtonOff;

    /// <summary>
    /// ボタンが二重で押されていないか判別
    /// </summary>
    private bool ProcessingEnd;

	/// <summary>
	/// 最初の状態を保持する。
	/// </summary>
	void Start ()
    {
        // 保存された選択位置を読み込みます
        ScrollLen_LogData = PlayerPrefs.GetInt(SaveName, 0);
        // Start jumps straight to the saved slot instead of easing there, so the saved choice
        // shows at once; the saved index must lie within ScrollPos.
        this.transform.localPosition = new Vector3(ScrollPos[ScrollLen_LogData].x, this.transform.localPosition.y, this.transform.localPosition.z);
	}

    /// <summary>
    /// Mathf.Lerpで選択中のScrollPos[ScrollLen_LogData]の位置へ滑らかに移動する
    /// ScrollSpeed：スクロールの速さを調整
    /// </summary> 
    void Update ()
    {
        // Advancing is allowed while the index is at most Length−2; with 4 positions, indexes 0 to
        // 2 can move right and index 3 cannot.
        if(ScrollLen_LogData <= ScrollPos.Length - 2)
        {
            Play_RightButton.enabled = true;
            Play_RightButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 1.0f);

        }
        else
        {
            Play_RightButton.enabled = false;
            Play_RightButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 0.3f);
        }

        // Going back is allowed from index 1 upward, so slot 0 dims the left arrow.
        if (ScrollLen_LogData > 0)
        {
            Play_LeftButton.enabled = true;
            Play_LeftButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 1.0f);

        }
        else
        {
            Play_LeftButton.enabled = false;
            Play_LeftButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 0.3f);
        }

        // Lerp by ScrollSpeed covers that fraction of the remaining gap each frame; at 0.4 a gap
        // of 100 becomes 60, then 36. The pace is per frame, not per second.
        this.transform.localPosition = new Vector3(Mathf.Lerp(this.transform.localPosition.x, ScrollPos[ScrollLen_LogData].x, ScrollSpeed), this.transform.localPosition.y, this.transform.localPosition.z);

        if (SpriteSizeChange == true)
        {
            // One try covers the whole loop, so an exception skips the remaining lower indexes for
            // that frame and logs a warning.
            try
            {
                // The selected index gets MaxSize and every other sprite gets MinSize.
                for (int i = Sprites.Length - 1; i >= 0; i--)
                {
                    if (i == ScrollLen_LogData)
                    {
                        Sprites[i].scale = new Vector3(MaxSize, MaxSize, MaxSize);
                    }
                    else
                    {
                        Sprites[i].scale = new Vector3(MinSize, MinSize, MinSize);
                    }
                }
            }
            catch
            {
                Debug.LogWarning(this.gameObject.name + "のサイス変更スプライト内でエラー発生!!");
            }
        }

        //選択中以外のボタンを無効化する場合使用する
        if(ButtonOff == true)
        {

            // Here the try sits inside the loop, so a sprite without a tk2dButton only logs and
            // the loop goes on to the next index.
            for (int i = Sprites.Length - 1; i >= 0; i--)
            {
                try
                {
                    //false:対象が選択中ではない
                    if (i != ScrollLen_LogData)
                    {
                        // Only writes enabled when the button is currently on, and leaves already
                        // disabled ones alone.
                        if (Sprites[i].gameObject.GetComponent<tk2dButton>().enabled != false)
                        {
                            Sprites[i].gameObject.GetComponent<tk2dButton>().enabled = false;
                        }
                    }

                    //true:選択中
                    if (i == ScrollLen_LogData)
                    {
                        Sprites[i].gameObject.GetComponent<tk2dButton>().enabled = true;
                    }
                }
                catch
                {
                    Debug.Log("Sprites [" + i + "]:オブジェクト内にtk2d系列のボタンがありませんでした");
                }
            }
        }
    }

    public void LeftButton()
    {
        ProcessingEnd = false;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        // The index has no bound check here; its range is kept only by Update disabling the arrow
        // at each end.
        ScrollLen_LogData--;

        // Saving needs both the Save flag and a non-empty SaveName; with an empty name only a
        // warning is logged.
        if (Save == true)
        {
            if (SaveName != string.Empty)
            {
                PlayerPrefs.SetInt(SaveName, ScrollLen_LogData);
            }
            else
            {
                Debug.LogWarning("SaveNameがありません。再設定して下さい");
            }
        }
    }

    public void RightButton()
    {
        ProcessingEnd = false;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        // Same pattern as LeftButton in the other direction; the upper bound comes from Update
        // disabling the right arrow at the last slot.
        ScrollLen_LogData++;

        if (Save == true)
        {
            if (SaveName != string.Empty)
            {
                PlayerPrefs.SetInt(SaveName, ScrollLen_LogData);
            }
            else
            {
                Debug.LogWarning("SaveNameがありません。再設定して下さい");
            }
        }
    }

    /// <summary>
    /// Same as LeftButton but without the button sound.
    /// </summary>
    public void LeftButton_Reset()
    {
        ProcessingEnd = false;
        ScrollLen_LogData--;
        if (Save == true)
        {
            if (SaveName != string.Empty)
            {
                PlayerPrefs.SetInt(SaveName, ScrollLen_LogData);
            }
            else
            {
                Debug.LogWarning("SaveNameがありません。再設定して下さい");
            }
        }
    }
}
