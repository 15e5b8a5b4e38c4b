/*
 * Updates the in-game player display each frame from GameMaster. It shows retire icons from the
 * nine-ball penalty flags, shows the current and next number balls in game type 0, and marks the
 * active player's label and foul count. When the current ball changes, the Rota coroutine turns
 * the old ball image to 90 degrees, swaps it for the new one and turns on to 180. BeforeTarget
 * holds the image last shown, so a flip starts only on a change.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// プレイヤー情報。
/// </summary>
public class PlayerDateUI : MonoBehaviour {

	//プレイヤーのアイコン表示
	public GameObject[] PlayerIcon = new GameObject[4]; 

	//P1～4の文字
	public GameObject[] PlayerFont = new GameObject[4];
	
	//ファウルの画像
	public GameObject[] FoulPoint = new GameObject[3];

	//ナンバーボール
	public GameObject[] NumberBall = new GameObject[9];		//現在のナンバーボール
	public GameObject[] NextNumberBall = new GameObject[9];	//次にポケットに入れなきゃいけないナンバーボール
	
	public GameMaster GameMaster;

	//リタイア表示
	public GameObject[] RetireIcon = new GameObject[4];

	/// <summary>
	/// Set to NumberBall[0] in Start and compared by name each frame to detect when the current
	/// ball changes.
	/// </summary>
	private GameObject BeforeTarget;

	/// <summary>
	/// Turn speed in degrees per second; for example, 360 makes each 90-degree half of the flip
	/// take about a quarter second.
	/// </summary>
	[SerializeField] private float Speed;

	//ナンバーボールを切り替える
	public void NumberBallActive(int no)
	{
		Debug.Log (no + "これが最小の数値だよ");

		// The coroutine receives the old target before the next line overwrites it with the new
		// one.
		StartCoroutine (Rota (BeforeTarget, NumberBall [no]));

		BeforeTarget = NumberBall [no];
	}

	// Use this for initialization
	void Start () {

		BeforeTarget = NumberBall [0];
		//現在の人数以上に配列の数に当たる見た目を表示しない
		for (int i = GameMaster.PlayerNumberPeople; i < 4; i++) {

			PlayerIcon[i].SetActive(false);
		}

		//CPUだったら
		if(GameMaster.CPUModeFlg)
		{
			PlayerIcon[4].SetActive(true);
			PlayerIcon[1].SetActive(false);
		}
	}

	IEnumerator Rota(GameObject beforeobj, GameObject nextobj){

		// The old image is switched back on and reset to unit scale, so the first half of the turn
		// shows even if an earlier flip left it hidden or mirrored.
		beforeobj.SetActive (true);

		float Rota_Y = 0;

		beforeobj.transform.localScale = new Vector3 (1, 1, 1); 
		
		while (Rota_Y <90f) {
			
			Rota_Y += Time.deltaTime * Speed;
			beforeobj.transform.localRotation = Quaternion.Euler (0, Rota_Y, 0);
			
			yield return 0;
		}

		Debug.Log ("半開店↓");

		beforeobj.SetActive (false);
		nextobj.SetActive (true);
		
		// Past 90 degrees the object faces away, so an X scale of -1 undoes the mirroring and the
		// new image reads correctly as the turn nears 180.
		nextobj.transform.localScale = new Vector3 (-1, 1, 1); 
		
		// Rota_Y carries on from the first loop, so the full turn runs from 0 to about 180
		// degrees; the last step can pass 180 slightly because the angle is not clamped.
		while (Rota_Y < 180f) {
			
			Rota_Y += Time.deltaTime * Speed;
			nextobj.transform.localRotation = Quaternion.Euler  (0, Rota_Y, 0);
			
			yield return 0;

		}
	}
	
	// Update is called once per frame
	void Update () {
		//リタイア情報を送る
		for (int i = RetireIcon.Length; i > 0; i--) {
			
			if(GameMaster.NineBallRules.Penalty[i - 1])RetireIcon[i - 1].SetActive(true);
			else RetireIcon[i - 1].SetActive(false);
		}

		//球のデータ受け渡し
		if(GameMaster.LifeObj.Count > 1 && GameMaster.LifeObj[1]!= null && GameMaster.GameTypeNumber == 0){
		
			int nextNumber = 0;
			
			//球世代を数えて1足されてる分を引く(ナインボールのみ)
			if(GameMaster.LifeObj.Count >= 3)
			{
				// BallNumber counts from 1, so ball 5 maps to index 4. With fewer than three
				// entries, index 8 is used instead.
				nextNumber = GameMaster.LifeObj[2].GetComponent<BallNumberData>().BallNumber - 1;
			}
			else{
				nextNumber = 8;
			}

			//現在の球番号
			int thisnumber = GameMaster.LifeObj[1].GetComponent<BallNumberData>().BallNumber - 1;

			//現在の球番号以外をfalseにする
			for(int i = NextNumberBall.Length - 1; i > 0;i --){
				
				if(nextNumber == i && thisnumber !=8){

					NextNumberBall[i].SetActive(true);
				}
				else{

					NextNumberBall[i].SetActive(false);
				}
			}

			// A ball that stays the same does not restart the coroutine every frame.
			if(BeforeTarget.name != NumberBall [thisnumber].name)
			NumberBallActive(thisnumber);


		}

		// CurrentPlayer counts from 1, while PlayerFont and FoulCount count from 0. In CPU mode,
		// player 2's turn shows PlayerFont[4] instead of PlayerFont[1].
		switch (GameMaster.CurrentPlayer) {

			case 1:		//プレイヤーがP1の時

				PlayerFont[0].SetActive(true);
				PlayerFont[1].SetActive(false);
				PlayerFont[2].SetActive(false);
				PlayerFont[3].SetActive(false);
				PlayerFont[4].SetActive(false);

				// The switch tests FoulCount plus 1, so a count of 0 shows one mark, 1 shows two
				// and 2 shows three. Case 0 is reached only with a count of -1, and any other
				// value leaves the marks unchanged.
				switch (GameMaster.FoulCount[0] + 1){

					case 0:		//プレイヤーのファウル回数が　０　の時

						FoulPoint[0].SetActive(false);
						FoulPoint[1].SetActive(false);
						FoulPoint[2].SetActive(false);
						break;

					case 1:		//プレイヤーのファウル回数が　１　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(false);
						FoulPoint[2].SetActive(false);
						break;
						
					case 2:		//プレイヤーのファウル回数が　２　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(true);
						FoulPoint[2].SetActive(false);
						break;
					
					case 3:		//プレイヤーのファウル回数が　３　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(true);
						FoulPoint[2].SetActive(true);
						break;
							}
				break;

			case 2:		//プレイヤーがP2の時
				
				if(!GameMaster.CPUModeFlg)
				{
				PlayerFont[0].SetActive(false);
				PlayerFont[1].SetActive(true);
				PlayerFont[2].SetActive(false);
				PlayerFont[3].SetActive(false);
				PlayerFont[4].SetActive(false);
				}
				else
				{
					PlayerFont[0].SetActive(false);
					PlayerFont[1].SetActive(false);
					PlayerFont[2].SetActive(false);
					PlayerFont[3].SetActive(false);
					PlayerFont[4].SetActive(true);
				}

				switch (GameMaster.FoulCount[1] + 1){
						
					case 0:		//プレイヤーのファウル回数が　０　の時
						
						FoulPoint[0].SetActive(false);
						FoulPoint[1].SetActive(false);
						FoulPoint[2].SetActive(false);
						break;
						
					case 1:		//プレイヤーのファウル回数が　１　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(false);
						FoulPoint[2].SetActive(false);
						break;
						
					case 2:		//プレイヤーのファウル回数が　２　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(true);
						FoulPoint[2].SetActive(false);
						break;
						
					case 3:		//プレイヤーのファウル回数が　３　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(true);
						FoulPoint[2].SetActive(true);
						break;
				}
				break;

			case 3:		//プレイヤーがP3の時
				
				PlayerFont[0].SetActive(false);
				PlayerFont[1].SetActive(false);
				PlayerFont[2].SetActive(true);
				PlayerFont[3].SetActive(false);
				PlayerFont[4].SetActive(false);

				switch (GameMaster.FoulCount[2] + 1){
						
					case 0:		//プレイヤーのファウル回数が　０　の時
						
						FoulPoint[0].SetActive(false);
						FoulPoint[1].SetActive(false);
						FoulPoint[2].SetActive(false);
						break;
						
					case 1:		//プレイヤーのファウル回数が　１　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(false);
						FoulPoint[2].SetActive(false);
						break;
						
					case 2:		//プレイヤーのファウル回数が　２　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(true);
						FoulPoint[2].SetActive(false);
						break;
						
					case 3:		//プレイヤーのファウル回数が　３　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(true);
						FoulPoint[2].SetActive(true);
						break;
				}
				break;

			case 4:		//プレイヤーがP4の時
				
				PlayerFont[0].SetActive(false);
				PlayerFont[1].SetActive(false);
				PlayerFont[2].SetActive(false);
				PlayerFont[3].SetActive(true);
				PlayerFont[4].SetActive(false);

				switch (GameMaster.FoulCount[3] + 1){
						
					case 0:		//プレイヤーのファウル回数が　０　の時
						
						FoulPoint[0].SetActive(false);
						FoulPoint[1].SetActive(false);
						FoulPoint[2].SetActive(false);
						break;
						
					case 1:		//プレイヤーのファウル回数が　１　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(false);
						FoulPoint[2].SetActive(false);
						break;
						
					case 2:		//プレイヤーのファウル回数が　２　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(true);
						FoulPoint[2].SetActive(false);
						break;
						
					case 3:		//プレイヤーのファウル回数が　３　の時
						
						FoulPoint[0].SetActive(true);
						FoulPoint[1].SetActive(true);
						FoulPoint[2].SetActive(true);
						break;
				}
				break;
		}
	}
}
