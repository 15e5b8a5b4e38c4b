/*
 * SceneSet switches off the ad rectangle and bottom banner, plays a confirm sound and fades to the
 * scene named in Scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeneChenge : MonoBehaviour 
{
	public string Scene;
	int SeneChengeState;
	bool ButtonOn;

	public void SceneSet()
	{
        // Exceptions from the ad calls are caught and logged, so the sound and scene load still
        // run.
        try{
            AdManager.Instance.ShowRectangle(false);
            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
        }catch{
			Debug.Log("注意:アドマネージャーがScene内にありません");
		}

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(Scene, 0.5f);
	}

    // Update is called once per frame
    void Update()
    {

    }
}
