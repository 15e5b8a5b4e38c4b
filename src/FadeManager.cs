using UnityEngine;
using System.Collections;

/// <summary>
/// Changes scenes behind a fade: LoadLevel darkens the screen over the interval, loads the scene,
/// then clears it over the same interval. isFading is true until the fade-in ends. The manager is
/// kept across scene loads.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager> {

	/// <summary>
	/// 暗転の濃さ（0:透明 1:真っ黒）
	/// </summary>
	public float fadeAlpha = 0;

	public bool isFading = false;

	void Awake(){
		if (this != Instance) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
	}

	public void LoadLevel(string scene, float interval){
		StartCoroutine (TransScene (scene, interval));
	}

	IEnumerator TransScene(string scene, float interval){
		isFading = true;
		float time = 0;
		while (time <= interval) {
			fadeAlpha = Mathf.Lerp (0f, 1f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		Application.LoadLevel (scene);
		time = 0;
		while (time <= interval) {
			fadeAlpha = Mathf.Lerp (1f, 0f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		fadeAlpha = 0;
		isFading = false;
	}
}
