/*
 * On its first call, SceneSet advances selectedArrayNum to the next stage slot, resets shotType to
 * 0, hides the banner and rectangle ads and fades into the Challenge scene. ButtonOn makes any
 * later press do nothing.
 */
using UnityEngine;

public class StageChenge : MonoBehaviour {

    int NextStageLoadState;

    bool ButtonOn;

    //ボタンを押したときのシーン遷移
    public void SceneSet()
    {
        if (!ButtonOn)
        {
            NativeAdManager.mIsReservation = true;

            SaveLoad.data.tempData.shotType = 0;
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");

            SaveLoad.data.tempData.selectedArrayNum += 1;


            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
            AdManager.Instance.ShowRectangle(false);

            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Challenge", 0.5f);

            ButtonOn = true;

        }

    }

    void Update()
    {
    }
}
