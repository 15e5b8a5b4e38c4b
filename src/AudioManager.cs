using UnityEngine;

/// <summary>
/// Plays sound effects and looping BGM by clip name from the clips set in the inspector. It is
/// kept across scene loads, so the BGM keeps playing; BGM and SE volumes start from the saved
/// "BgmVolume" and "SeVolume" and follow the volume sliders.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> {

	public AudioClip[] BGM;
	public AudioClip[] SE;

	public AudioSource BgmSource;
	public AudioSource SeSource;

	/// <summary>
	/// 再生中のBGMの名前
	/// </summary>
	public string bgmClipName{
		get{ return BgmSource.clip != null && BgmSource.isPlaying ? BgmSource.clip.name : ""; }
	}

	void Awake(){
		// A copy from a reloaded scene removes itself, so only the first manager plays.
		if (this != Instance) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		if (BgmSource == null) BgmSource = gameObject.AddComponent<AudioSource> ();
		if (SeSource == null) SeSource = gameObject.AddComponent<AudioSource> ();
		BgmSource.volume = PlayerPrefs.GetFloat ("BgmVolume", 1f);
		SeSource.volume = PlayerPrefs.GetFloat ("SeVolume", 1f);
	}

	public void PlayBGM(string bgmName, bool loop){
		AudioClip clip = Find (BGM, bgmName);
		if (clip == null) {
			Debug.LogWarning ("BGMがありません:" + bgmName);
			return;
		}
		BgmSource.Stop ();
		BgmSource.clip = clip;
		BgmSource.loop = loop;
		BgmSource.Play ();
	}

	public void PlaySE(string seName){
		AudioClip clip = Find (SE, seName);
		if (clip == null) {
			Debug.LogWarning ("SEがありません:" + seName);
			return;
		}
		SeSource.PlayOneShot (clip);
	}

	public void OnBgmValueChage(float volume){
		BgmSource.volume = volume;
	}

	public void OnSEValueChange(float volume){
		SeSource.volume = volume;
	}

	AudioClip Find(AudioClip[] clips, string clipName){
		for (int i = 0; i < clips.Length; i++) {
			if (clips[i] != null && clips[i].name == clipName) return clips[i];
		}
		return null;
	}
}
