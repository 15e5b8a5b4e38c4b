/*
 * Every frame, rescales this object's sprite and sets the AchValue, AchMinValue and AchMaxValue
 * fields on its PlayerIconAch. A large setting is chosen when ScrollMaster_ButtleSetting's
 * ScrollLen_LogData is 1. Otherwise a smaller setting is used, and it depends on the saved
 * language.
 */
using UnityEngine;

/// <summary>
/// こちらは、CPUの自キャラOFF時の「近日公開」アニメーションを 制御するスクリプトです。
/// </summary>
public class CPU_ComingSoonSpriteAnim : MonoBehaviour {

    tk2dSprite MySprite;
    PlayerIconAch PlayerIconAch;
    public ScrollMaster_ButtleSetting ScrollMaster_ButtleSetting;

    /// <summary>
    /// Both components are looked up once on this same GameObject, and Update assumes they are
    /// present.
    /// </summary>
    void Start() {
        MySprite = gameObject.GetComponent<tk2dSprite>();
        PlayerIconAch = gameObject.GetComponent<PlayerIconAch>();
    }

    void Update() {
        if (ScrollMaster_ButtleSetting.ScrollLen_LogData == 1) {
            MySprite.scale = new Vector3(40, 40, 1);
            PlayerIconAch.AchValue = 0.015f;
            PlayerIconAch.AchMinValue = 0.5f;
            PlayerIconAch.AchMaxValue = 1;
        }
        else {
            MySprite.scale = new Vector3(23, 23, 1);
            // Language reads as 0 when it has never been saved, and any non-zero value sets both
            // the minimum and the maximum to 0.
            if (PlayerPrefs.GetInt("Language", 0) == 0) {
                PlayerIconAch.AchValue = 0.008f;
                PlayerIconAch.AchMinValue = 0.05f;
                PlayerIconAch.AchMaxValue = 0.4f;
            } else {
                PlayerIconAch.AchValue = 0.1f;
                PlayerIconAch.AchMinValue = 0;
                PlayerIconAch.AchMaxValue = 0;
            }
        }
    }
}
