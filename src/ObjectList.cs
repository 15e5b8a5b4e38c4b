/*
 * Exposes one public array of GameObjects and has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// チャレンジステージのボール一覧（ステージプレハブのルートに付ける）
/// </summary>
public class ObjectList : MonoBehaviour {
	public GameObject[] BallObjectList;
}
