/*
 * Scrolls an ad title leftward like a marquee when its text is wider than its rect. It waits
 * START_INTERVAL seconds, moves SCROLL_SPEED per second, and once the text has moved a full text
 * width left it jumps to x equal to the rect width. A changed text or a re-enable resets position
 * and delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeAdTextScroll : MonoBehaviour {
	[Header("タイトルテキスト")]
	[SerializeField]
	private Text mText;
	[Header("スクロール速度")]
	[SerializeField]
	private float SCROLL_SPEED;
	[SerializeField]
	[Header("初期遅延時間")]
	private float START_INTERVAL;
	float mTextLength;
	float mPosXDef;
	float mStartInterval;
	string mShowText;

	// Use this for initialization
	void Awake () {
		// Home x is captured once, so resets always return to the layout position.
		mPosXDef = mText.rectTransform.localPosition.x;
	}

	void OnEnable(){
		mStartInterval = START_INTERVAL;
		mShowText = mText.text;
		mText.rectTransform.localPosition = new Vector3 (mPosXDef, 0f, mText.rectTransform.localPosition.z);
	}

	// Update is called once per frame
	void Update () {
		//広告画面の文字列が変更された場合
		if (mShowText != mText.text) {
			mStartInterval = START_INTERVAL;
			mShowText = mText.text;
			mText.rectTransform.localPosition = new Vector3 (mPosXDef, 0f, mText.rectTransform.localPosition.z);
			return;
		}
		//文字列がエディター上の文字列幅を超えていない場合
		if (mText.preferredWidth < mText.rectTransform.rect.width) {
			return;
		}
		//開始まで待つ処理
		if (mStartInterval >= 0f) {
			mStartInterval -= Time.deltaTime;
			return;
		}
		//移動
		mText.rectTransform.Translate (-SCROLL_SPEED * Time.deltaTime, 0f, 0f);

		//文字列が終了だったら
		if (mText.rectTransform.localPosition.x - mPosXDef <= -mText.preferredWidth) {
			//左端に移動
			mText.rectTransform.localPosition = new Vector3 (mText.rectTransform.rect.width, 0f, mText.rectTransform.localPosition.z);
			
		} 
	}
}
