/*
 * Sets ScrollAchAnim.Percentage once at start from the saved Language preference: 0 (the default)
 * uses PercentageSetting_Jp, and any other value uses PercentageSetting_En.
 */
using UnityEngine;

public class NumberOfPeopleAch_P : MonoBehaviour {
    public float PercentageSetting_Jp = 130f;
    public float PercentageSetting_En = 90f;
    
    private ScrollAchAnim ScrollAchAnim;
    private bool EnglishLocalize;

	void Start () {
        ScrollAchAnim = GetComponent<ScrollAchAnim>();
        EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;
		if(EnglishLocalize)
        {
            ScrollAchAnim.Percentage = PercentageSetting_En;
            Debug.Log("英語");
        }
		else 
        {
            ScrollAchAnim.Percentage = PercentageSetting_Jp;
            Debug.Log("日本語");
        }
	}
}
