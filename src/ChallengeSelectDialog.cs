using UnityEngine;

/// <summary>
/// チャレンジポップアップUIの処理
/// </summary>
public class ChallengeSelectDialog : MonoBehaviour 
{
	/// <summary>
	/// Must be assigned before SetText is called.
	/// </summary>
	public TextMesh dialogText;

	private bool isTween = false;

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// 開く
	/// </summary>
	private void Open()
	{
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	private void Close()
	{
		// Deactivating the whole object also stops its Update; something else must reactivate it
		// before it shows again.
		this.gameObject.SetActive(false);

	}

	/// <summary>
	/// アニメーション終了処理
	/// </summary>
	private void TweenEnd()
	{
	}

	/// <summary>
	/// 表示する文字列を設定する
	/// </summary>
	/// <param name="str">Str.</param>
	public void SetText(string str, int lineSpace, TextAnchor textAnchor = TextAnchor.MiddleCenter)
	{
		dialogText.text = str;
		dialogText.lineSpacing = lineSpace;
		dialogText.anchor = textAnchor;
	}
}
