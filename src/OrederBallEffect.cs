using UnityEngine;

/// <summary>
/// Markers of a ball-in-order stage: marker 0 follows the next ball to pocket and marker 1 the one
/// after it.
/// </summary>
public class OrederBallEffect : MonoBehaviour {

	public GameObject[] Effect = new GameObject[2];		//マーカー

	private GameObject[] Anchor = new GameObject[2];	//マーカーが付くボール

	void Update () {
		for (int i = 0; i < Effect.Length; i++) {
			if (Anchor[i] != null) {
				Effect[i].transform.position = Anchor[i].transform.position;
			}
		}
	}

	/// <summary>
	/// 表示を切り替える
	/// </summary>
	public void ActiveChenge(bool _on){
		gameObject.SetActive (_on);
	}

	/// <summary>
	/// マーカーをボールに付ける
	/// </summary>
	public void SetAnchor(int _no, GameObject _ball){
		Anchor[_no] = _ball;
		Effect[_no].SetActive (true);
		Effect[_no].transform.position = _ball.transform.position;
	}

	/// <summary>
	/// マーカーを外す
	/// </summary>
	public void CheckOut(int _no){
		Anchor[_no] = null;
		Effect[_no].SetActive (false);
	}
}
