using UnityEngine;

/// <summary>
/// ボールに書かれた番号（1～15、白球は0）
/// </summary>
public class BallNumberData : MonoBehaviour {
	public int BallNumber;
}
