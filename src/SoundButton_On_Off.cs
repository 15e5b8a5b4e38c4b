/*
 * Mirrors a Slider on a mute button. Each frame, the sprite and the Volume flag follow whether the
 * slider is at zero. VolumeButtonOn moves the slider to one end and saves the matching values in
 * PlayerPrefs.
 */
using UnityEngine;

public class SoundButton_On_Off : MonoBehaviour {

    public Slider SliderObj;

    public tk2dSprite ButtonSprite;

    public int VolumeOnID;
    public int VolumeOffID;
    bool Volume;

    // Use this for initialization
    void Start () {
	}
	

    // Update is called once per frame
    void Update () {
        // Only exactly 0 counts as silent and shows the VolumeOnID sprite. Any other value shows
        // VolumeOffID and sets Volume true.
        if (SliderObj.Percentage == 0.0f)
        {
            ButtonSprite.spriteId = VolumeOnID;
            Volume = false;
        }
        else
        {
            ButtonSprite.spriteId = VolumeOffID;
            Volume = true;
        }
	}

    void VolumeButtonOn()
    {
        // When audible, the slider goes to SliderObjPos[0] and 0 is saved for both keys. Otherwise
        // it goes to SliderObjPos[1], with MaxDistance and 1.0 saved. An adjustment type other
        // than the two cases leaves the position unchanged but still saves.
        if (Volume)
        {
            switch (SliderObj.AnchorPosAdjustmentType)
            {
                case Slider.AnchorPosAdjustments.XandY:
                    SliderObj.gameObject.transform.position = new Vector3(SliderObj.SliderObjPos[0].position.x, SliderObj.SliderObjPos[1].position.y, transform.position.z);
                    break;
                case Slider.AnchorPosAdjustments.OnlyX:
                    SliderObj.gameObject.transform.position = SliderObj.SliderObjPos[0].position;
                    break;
            }
            PlayerPrefs.SetFloat(SliderObj.AnchorDistanceName, 0.0f);
            PlayerPrefs.SetFloat(SliderObj.SaveName, 0.0f);
        }
        else
        {
            switch (SliderObj.AnchorPosAdjustmentType)
            {
                case Slider.AnchorPosAdjustments.XandY:
                    SliderObj.transform.position = new Vector3(SliderObj.SliderObjPos[1].position.x, SliderObj.SliderObjPos[0].position.y, transform.position.z);
                    break;
                case Slider.AnchorPosAdjustments.OnlyX:
                    SliderObj.gameObject.transform.position = SliderObj.SliderObjPos[1].position;
                    break;
            }
            PlayerPrefs.SetFloat(SliderObj.AnchorDistanceName, SliderObj.MaxDistance);
            PlayerPrefs.SetFloat(SliderObj.SaveName, 1.0f);

            // SE再生
            if (SliderObj.SeSlider) SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        }
    }
}
