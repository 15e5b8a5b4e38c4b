/*
 * Shows the white ball design choice as buttons. The selected design shows its "on" sprite with
 * its button disabled; every other design shows its "off" sprite and stays clickable. Start
 * restores the saved index from the PlayerPrefs key WhiteBallDesign (default 0).
 * ButtonSpriteChange selects by the clicked object's name and saves the new index.
 */
using UnityEngine;

public class WhiteButtonChangeMaster : MonoBehaviour {

    /// <summary>
    /// These three arrays are parallel and indexed by design number.
    /// </summary>
    public string[] DesignOnTekusucha = new string[4];      //押された場合のテクスチャ名
    public string[] DesignOffTekusucha = new string[4];     //押されなかった場合のテクスチャ名

    public tk2dSprite[] BallDesignButton = new tk2dSprite[4];   //テクスチャを書き換えるオブジェクトの参照

    int NowDesign;

    void Start()
    {
        NowDesign = PlayerPrefs.GetInt("WhiteBallDesign",0);

        for (int i = BallDesignButton.Length - 1; i >= 0; i--)
        {
            if (NowDesign == i)
            {  
                BallDesignButton[i].SetSprite(DesignOnTekusucha[i]);
                BallDesignButton[i].gameObject.GetComponent<tk2dButton>().enabled = false;
            }
            else
            {

                BallDesignButton[i].SetSprite(DesignOffTekusucha[i]);
                BallDesignButton[i].gameObject.GetComponent<tk2dButton>().enabled = true;
            }
        }
    }

    public void ButtonSpriteChange(GameObject CallObj)
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        for (int i = BallDesignButton.Length - 1; i >= 0; i--)
        {
            // If no name matches, every button turns off while the saved index stays unchanged.
            // With duplicate names, the lowest matching index is saved last.
            if (CallObj.name == BallDesignButton[i].gameObject.name)
            {
                BallDesignButton[i].SetSprite(DesignOnTekusucha[i]);
                BallDesignButton[i].gameObject.GetComponent<tk2dButton>().enabled = false;

                NowDesign = i;

                PlayerPrefs.SetInt("WhiteBallDesign",NowDesign);
            }
            else
            {

                BallDesignButton[i].SetSprite(DesignOffTekusucha[i]);
                BallDesignButton[i].gameObject.GetComponent<tk2dButton>().enabled = true;
            }
        }
    }
}
