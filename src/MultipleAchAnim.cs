/*
 * Fades a group of tk2dSprites in, holds them, then fades them out, using a State value that
 * Update advances. It can play a named sound once during the hold. Initialization restarts the
 * sequence at State 0, and ProcessingCompletion turns true when the fade-out ends.
 */
using UnityEngine;

public  class MultipleAchAnim : MonoBehaviour {

	public tk2dSprite[] MySprite;

	//次の処理をしていいか
	public bool ProcessingCompletion;
	
	private float Ach ;		//透過率
	/// <summary>
	/// Starts at 3, the idle state, so nothing animates until Initialization is called.
	/// </summary>
	public int State = 3;			//状態変数
	public float TimeLimit = 0.8f;			//完全に同時になるまでの時間
	public float TransmissionRate = 0.15f;		//減らす値
	private float timer;
	
	public AudioClip SE;	//サウンド
	public bool SeShot;
	private bool Shot;
	public string SeName;

	void Start(){
		
	}

	/// <summary>
	/// フレーム毎に更新
	/// </summary>
	void Update () {
		
		switch (State){
			
		case 0:
			//不透明にしていく
			for (int i = MySprite.Length - 1; i >= 0; --i){

				MySprite[i].color = new Color(255f,255f,255f,Ach);
			}
			
			// Alpha changes by a fixed step each frame, not each second; with the default 0.15 the
			// fade-in reaches 1.5 after about ten frames.
			Ach += TransmissionRate;
			
			if (Ach >= 1.5f){
				
				State = 1;
			}
			break;
			
		case 1:
			
			timer += Time.deltaTime;

			if(SeShot && !Shot){
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(SeName);
				Shot = true;
			}
			if (timer >= TimeLimit){

				State = 2;
			}
			break;
			
		case 2:
			
			for (int i = MySprite.Length - 1; i >= 0; --i){
				
				MySprite[i].color = new Color(255f,255f,255f,Ach);
			}
			
			Ach -= TransmissionRate;
			
			if (Ach <= -1.0f){

				ProcessingCompletion = true;

				State = 3;
			}
			break;
			
		case 3:
			
			break;
		}
	}

	//初期化する
	public void Initialization(){

		Shot = false;
		gameObject.SetActive (true);
		Ach  = 0;			//透過率
		
		timer = 0;

		ProcessingCompletion = false;

		State = 0;


	}

}
