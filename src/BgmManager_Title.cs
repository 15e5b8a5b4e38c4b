/*
 * Restores saved volumes into two sliders at start, then copies their values onto the music and
 * effect sources every frame.
 */
using UnityEngine;

public class BgmManager_Title : MonoBehaviour {
	public AudioSource bgm;
	public AudioSource Se;

	public Slider BgmSlider;
	public Slider SeSlider;

	void Start()
	{
		// With no saved value, each slider starts at 1.
		SeSlider.Percentage = PlayerPrefs.GetFloat (SeSlider.SaveName, 1f);
		BgmSlider.Percentage = PlayerPrefs.GetFloat ("BgmVolume", 1f);
	}

	void Update (){
		Se.volume = SeSlider.Percentage;
		bgm.volume = BgmSlider.Percentage;
	}

	public void SeShot (){
		Se.PlayOneShot (Se.clip);
	}
}
