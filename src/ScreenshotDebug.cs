using UnityEngine;

/// <summary>
/// With ScreenshotMode on, hides the listed objects and lets Escape step to the next entry of the
/// challenge scene.
/// </summary>
public class ScreenshotDebug : MonoBehaviour {

	public bool ScreenshotMode;

	public GameObject[] ActiveObj;
	public GameObject MissionSelectButton;


	void Start()
	{
		if (ScreenshotMode) {

			MissionSelectButton.SetActive (true);

			for (int i = ActiveObj.Length - 1; i >= 0; i--) {
				ActiveObj [i].SetActive (false);
			}
		}
	}




	void Update ()
	{
		if (ScreenshotMode) {

			if(Input.GetKeyDown (KeyCode.Escape))
			{
				SaveLoad.data.tempData.shotType = 0;
				// Advances the selected index each time, so repeated Escape presses walk through
				// the entries, back to the first after the last.
				SaveLoad.data.tempData.selectedArrayNum = (SaveLoad.data.tempData.selectedArrayNum + 1) % SaveLoad.StageCount;
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Challenge", 0.5f);
			}
		}
	}

	public void ChallengeLoad(){
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Select", 0.5f);
	}
}
