/*
 * Drives a loading panel shown around a native ad: LoadStart fills a gauge over a random 3 to 5
 * seconds, after which the start button and the loaded text appear. ClickStart acts only once that
 * button is visible; it shows a native ad through AdManager, clears the static reservation flag
 * and runs the callback given to LoadStart. Ad clicks go either to a delayed custom event or to
 * store pages for in-house ads, depending on which setter last wired the buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NativeAdManager : MonoBehaviour {
	public static bool mIsReservation;
	[Header("タイトル")]
	public UnityEngine.UI.Text mAdTitle;
	[Header("説明")]
	public UnityEngine.UI.Text mAdDescription;
	[Header("画像")]
	public UnityEngine.UI.RawImage mAdTex;
	float LOAD_TIME;
	float mLoadTime = 0f;
	bool mIsLoad = false;
	System.Action mCallBack;

	[Header("ゲージ画像")]
	[SerializeField]
	public Image mGauge;
	[Header("広告ボタン")]
	public Image mAdButton;
	[SerializeField]
	[Header("スタートボタン")]
	private Image mStartButton;					//スタートボタン
	[SerializeField]
	[Header("ロードテキスト(読込中)")]
	private Image LoadingText_Now;
	[SerializeField]
	[Header("ロードテキスト(読込完了)")]
	private Image LoadingText_End;

	private int mHouseAdNo = 0;
	private System.Action mAdClickEvent;

	// Use this for initialization
	void Awake () {
		// The duration is drawn here and again after each load finishes, so consecutive loads take
		// different times.
		LOAD_TIME = UnityEngine.Random.Range (3f, 5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (mIsLoad) {
			mLoadTime += Time.deltaTime;
			if (mLoadTime >= LOAD_TIME) {
				// Clamping keeps the gauge ratio at exactly 1 after the last frame.
				mLoadTime = LOAD_TIME;
				mIsLoad = false;
				mStartButton.gameObject.SetActive (true);
				LoadingText_Now.gameObject.SetActive(false);
				LoadingText_End.gameObject.SetActive(true);
				LOAD_TIME = UnityEngine.Random.Range(3f,5f);
				//ゲージ終了
				if (mGauge != null) {
					mGauge.fillAmount = 1f;
				}
			} else {
				// Hiding the start button during loading makes ClickStart return early until the
				// timer ends.
				if (mStartButton.gameObject.activeSelf) {
					mStartButton.gameObject.SetActive (false);
				}			//表示OFF
				//ロードテキスト切替
				LoadingText_End.gameObject.SetActive(false);
				LoadingText_Now.gameObject.SetActive(true);

				if (mGauge != null) {
					// With LOAD_TIME 4 and 1 second elapsed the fill is 0.25.
					mGauge.fillAmount = mLoadTime / LOAD_TIME;
				}
			}
		}
	}

	public void LoadStart(System.Action _callBack = null){
		mCallBack = _callBack;
		mLoadTime = 0f;
		mIsLoad = true;
	}

	/// <summary>
	/// The gauge resets even when hiding, so the next show starts empty.
	/// </summary>
	public void Show(bool _flg = true){
		if (mGauge != null) {
			mGauge.fillAmount = 0f;
		}
		this.gameObject.SetActive (_flg);
	}

	//遊びかたスタート
	public void ClickStart(){
		//スタートボタン押下後
		if(!mStartButton.gameObject.activeSelf){
			return;
		}
		AudioManager.Instance.PlaySE ("se_ok");
		//ネイティブ広告表示
		AdManager.Instance.ShowNativeAd(1,false);
		mIsReservation = false;
		if (mCallBack != null) {
			mCallBack ();
		}
	}

	public void ClickCheck(){
		AudioManager.Instance.PlaySE ("se_ok");
		// The event runs from a coroutine 0.4 seconds later; if this GameObject is deactivated
		// first, the coroutine stops and the event never runs.
		StartCoroutine(_ClickCheck());
	}

	System.Collections.IEnumerator _ClickCheck(){
		yield return new WaitForSeconds(0.4f);
		if (mAdClickEvent != null) {
			mAdClickEvent ();
		}
	}

	public void SetAdClickEvent(System.Action _event){
		mAdClickEvent = _event;
		// RemoveAllListeners makes each call replace earlier wiring, including listeners set by
		// SetHouseAdClickListener.
		mAdButton.GetComponent<Button> ().onClick.RemoveAllListeners ();
		mAdButton.GetComponent<Button> ().onClick.AddListener (() => {
			ClickCheck ();
		});
	}

	public void SetHouseAdClickListener(int _no){
		mHouseAdNo = _no;

		mAdTex.GetComponent<Button> ().onClick.RemoveAllListeners ();
		mAdTex.GetComponent<Button> ().onClick.AddListener (() => {
			// The lambda reads mHouseAdNo when clicked, so a later call with a new number
			// retargets both buttons.
			AdClick (mHouseAdNo);
		});

		mAdButton.GetComponent<Button> ().onClick.RemoveAllListeners ();
		mAdButton.GetComponent<Button> ().onClick.AddListener (() => {
			AdClick(mHouseAdNo);
		});
	}

	/// <summary>
	/// Only 0 and 1 open a store page; any other number does nothing. For 1 the listing depends on
	/// AdManager.IsEnglishLanguage.
	/// </summary>
	public void AdClick(int _no){
		switch (_no) {
		case 0:
			Application.OpenURL("market://details?id=jp.co.dravito.lormerio.turnworldcenter");
			Debug.Log("turnworldcenter");
			break;
		case 1:
			if(AdManager.Instance.IsEnglishLanguage()){
				Application.OpenURL("market://details?id=jp.co.dravito.lormerio.strike_gate");
			}else{
				Application.OpenURL("market://details?id=jp.co.dravito.lormerio.strike_gate_dx");
			}
			Debug.Log("strike_gate");
			break;
		}
	}
}
