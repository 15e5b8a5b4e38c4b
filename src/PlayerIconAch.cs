/*
 * Pulses the alpha of this object's tk2dSprite down and up between AchMinValue and AchMaxValue,
 * moving AchValue per frame and keeping the sprite's RGB unchanged.
 */
using UnityEngine;

public class PlayerIconAch : MonoBehaviour {

	private tk2dSprite NowPlayerIcon;

	private int State;										//アルファ値の設定

	private float Ach = 1.0f;											//アルファ値

	public float AchValue = 0.1f;										//アルファ値を落とす

	public float AchMinValue = 0.5f;									//アルファ値の最小値
	public float AchMaxValue = 1.0f;									//アルファ値の最大値

	// Use this for initialization
	void Start () {

		NowPlayerIcon = gameObject.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {

		//アルファ値を指定した値の範囲内に収める
		Ach = Mathf.Clamp (Ach, AchMinValue, AchMaxValue);

		switch (State) {
		
			case 0:
				
				if(Ach <= AchMinValue){

					Ach = AchMinValue;
					State = 1;
				}else{

					Ach -= AchValue;
				}
				break;
			
			case 1:
				
				if(Ach >= AchMaxValue){

					Ach = AchMaxValue;
					State = 0;
				}else{

					Ach += AchValue;
				}
			break;
		}

		NowPlayerIcon.color = new Color(NowPlayerIcon.color.r,NowPlayerIcon.color.g,NowPlayerIcon.color.b,Ach);
	}
}
