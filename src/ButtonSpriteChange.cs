/*
 * Every frame, sets the button sprite's ID from one of four inspector-set IDs, chosen by the
 * on/off flag and by whether the localize controller is in English mode.
 */
using UnityEngine;

/// <summary>
/// ボタンの状態と言語に応じてスプライトを切り替えるスクリプト。
/// </summary>
public class ButtonSpriteChange : MonoBehaviour {
    public tk2dSprite BottonSprite;
    public bool ButtonOnFlg;
    public int FlgFalseSpriteID_Jp;
    public int FlgTrueSpriteID_Jp;

    public int FlgFalseSpriteID_Eng;
    public int FlgTrueSpriteID_Eng;

    public tk2dSpriteController Localize;

    void Update() {
        // A missing controller falls back to the Japanese IDs; for example, ButtonOnFlg true with
        // ENGLISH_CHANGE_FLG true selects FlgTrueSpriteID_Eng.
        if(Localize == null || Localize.ENGLISH_CHANGE_FLG == false) { 
        if (ButtonOnFlg == false) {
                BottonSprite.spriteId = FlgFalseSpriteID_Jp;
            } else {
                BottonSprite.spriteId = FlgTrueSpriteID_Jp;
            }
        } else {
            if (ButtonOnFlg == false) {
                BottonSprite.spriteId = FlgFalseSpriteID_Eng;
            } else {
                BottonSprite.spriteId = FlgTrueSpriteID_Eng;
            }
        }
    }
}
