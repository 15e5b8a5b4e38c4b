/*
 * At start, moves the player labels and turn markers to the Japanese or English anchor positions,
 * chosen by the saved "Language" preference.
 */
using UnityEngine;

public class PlayerSubstitutionLocalizePos : MonoBehaviour {

	/// <summary>
	/// Index into Jp_Pos and Eng_Pos: 0 is the label anchor, and Trun_Pos (1) is the turn-marker
	/// anchor.
	/// </summary>
	private const int P_Pos = 0;
	private const int Trun_Pos = 1;

	private bool EnglishLocalize;

	public Transform[] Jp_Pos = new Transform[2];
	public Transform[] Eng_Pos = new Transform[2];

	public GameObject[] P_Obj = new GameObject[4];
	public tk2dSpriteController[] Turn_Obj = new tk2dSpriteController[4];

	// Use this for initialization
	void Start () {
		EnglishLocalize = PlayerPrefs.GetInt ("Language", 0) == 0 ? false : true;

		// Entries 0 to 2 of P_Obj and Turn_Obj are each moved to the same shared anchor.
		for(int i = 0;i < 3;++i){

			if(EnglishLocalize){
			
				P_Obj[i].transform.position = Eng_Pos[P_Pos].position;
				Turn_Obj[i].gameObject.transform.position = Eng_Pos[Trun_Pos].position;
			}
			else{
			
				P_Obj[i].transform.position = Jp_Pos[P_Pos].position;
				Turn_Obj[i].gameObject.transform.position = Jp_Pos[Trun_Pos].position;
			}
		}
	}
}
