using UnityEngine;

/// <summary>
/// Dimming sprite behind pop-up windows. Initialization(0, alpha) shows it and fades it in from
/// alpha up to MaxAlpha; Initialization(1, alpha) fades it out from alpha and hides it.
/// ProcessingCompletion is set when a fade ends.
/// </summary>
public class ResultFade : MonoBehaviour {

	public tk2dSprite MySprite;

	//次の処理をしていいか
	public bool ProcessingCompletion;

	public float MaxAlpha = 0.5f;		//暗くする最大値
	public float FadeTime = 0.3f;		//フェードにかける時間

	private float Ach;		//透過率
	private int State = 2;	//0:フェードイン 1:フェードアウト 2:待機

	void Update () {
		switch (State) {
		case 0:
			Ach += MaxAlpha * Time.deltaTime / FadeTime;
			if (Ach >= MaxAlpha) {
				Ach = MaxAlpha;
				ProcessingCompletion = true;
				State = 2;
			}
			SetAlpha ();
			break;
		case 1:
			Ach -= MaxAlpha * Time.deltaTime / FadeTime;
			if (Ach <= 0f) {
				Ach = 0f;
				ProcessingCompletion = true;
				State = 2;
				SetAlpha ();
				gameObject.SetActive (false);
				break;
			}
			SetAlpha ();
			break;
		}
	}

	void SetAlpha(){
		MySprite.color = new Color (MySprite.color.r, MySprite.color.g, MySprite.color.b, Ach);
	}

	//初期化する
	public void Initialization(int mode, float alpha){
		gameObject.SetActive (true);
		Ach = alpha;
		ProcessingCompletion = false;
		State = mode;
		SetAlpha ();
	}
}
