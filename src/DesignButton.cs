/*
 * Drives a stage picker in which LeftButton and RightButton move a stage index by one when
 * TitleMaster.ButtonEffect allows it. Update then applies that index every frame. At either end of
 * StageDesign it dims and disables the matching play button, and in between it enables both. It
 * also points Splitemove.target at the matching TargetPosObj entry and enlarges that stage's
 * sprite while shrinking the rest. TargetPosObj therefore needs at least as many entries as
 * StageDesign.
 */
using UnityEngine;

/// <summary>
/// こちらは、プログレスステージの各ステージ写真表示ボタンの 処理を制御するスクリプトです。
/// </summary>
public class DesignButton : MonoBehaviour {
    public tk2dSprite[] StageDesign;/// 各ステージ写真のスプライト配列
    public TitleMaster TitleMaster;/// タイトルのマスター処理
    public Splitemove Splitemove;
    public GameObject[] TargetPosObj = new GameObject[ 3 ];/// それぞれの、移動位置配列
    bool ProcessingEnd;
    int Stage;
    public int StageDate;
    public tk2dButton Play_LeftButton;
    public tk2dButton Play_RightButton;

    void Start () {
	}
	void Update () {
        StageDate = Stage;
        // When Stage lies outside the array, no index matches and nothing is updated, since the
        // button handlers do not clamp Stage.
        for (int i = StageDesign.Length-1; i >= 0 ; i--) {
            if (i == Stage) {
                if (i == 0) {
                    Play_LeftButton.enabled = false;
                    // Alpha 0.3 dims the disabled button, and the enabled branch restores alpha 1.
                    Play_LeftButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 0.3f);
                } else if (i == StageDesign.Length-1) {
                    Play_RightButton.enabled = false;
                    Play_RightButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 0.3f);
                } else {
                    Play_RightButton.enabled = true;
                    Play_RightButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 1f);
                    Play_LeftButton.enabled = true;
                    Play_LeftButton.gameObject.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 1f);
                }
                Splitemove.target = TargetPosObj[i];
                DesignSriteScale();
                ProcessingEnd = true;
            }
        }
    }
    public void DesignSriteScale() {
        // Counts i from Length down to 1 and indexes with i - 1, so every sprite is visited. For
        // example, Stage 1 with three sprites scales index 1 to 50 and indices 0 and 2 to 35.
        for (int i = StageDesign.Length; i > 0; i--) {
            if (Stage == i - 1) {
                StageDesign[i - 1].scale = new Vector3(50, 50, 50);
            } else {
                StageDesign[i - 1].scale = new Vector3(35, 35, 35);
            }
        }
    }
    public void LeftButton() {
        if (TitleMaster.ButtonEffect) {      // ボタンが有効になってたら
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
            // ProcessingEnd is cleared here and set again once Update finds the matching stage.
            Stage--;
            ProcessingEnd = false;  // タップにより移動中
        }
    }
    public void RightButton() {
        if (TitleMaster.ButtonEffect) {      // ボタンが有効になってたら
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
            Stage++;
            ProcessingEnd = false;  // タップにより移動中
        }
    }
}
