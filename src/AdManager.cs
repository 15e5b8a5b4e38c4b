using UnityEngine;
using System.Collections.Generic;

using UnityEngine.SceneManagement;
using System;

public class AdManager : MonoBehaviour 
{
    public enum BANNER_POS
    {
        TOP = 0,
        BOTTOM = 1,
        MAX    = 2,
    }

	static AdManager instance = null;

	private bool mTopBannerInitFlg    = false;
	private bool mBottomBannerInitFlg = false;

    public string I_MOBILE_PUBLISHER_ID;
    public string I_MOBILE_MEDIA_ID;
    public string I_MOBILE_SPOT_IN_ID_0;
    public string I_MOBILE_SPOT_IN_ID_1;
    public string I_MOBILE_SPOT_BANNER_TOP_ID;
    public string I_MOBILE_SPOT_BANNER_BOTTOM_ID;
    public int    I_MOBILE_PERCENTAGE;
    public string I_MOBILE_RECTANGLE_ID;
    public string I_MOBILE_NATIVE_ID_0;
    public string I_MOBILE_NATIVE_ID_1;
    [System.Serializable]
    public struct NATIVE_AD_PARAM
    {
        public NativeAdManager  mAdObj;
        public bool             mIsAdInit;
        public IMobileNativeAdObject mAdData;
        public System.Action<IMobileNativeAdObject[]> mImAdCallBack;
        public GameObject       mAdReceiver;
    };
    public NATIVE_AD_PARAM mImNativeAdParam;
    public NATIVE_AD_PARAM mImNativeAdParam2;
    private int miMobileBannerViewIdTop;
    private int miMobileBannerViewIdBottom;
    private bool miMobileRectangleShowFlg = false;
    private int miMobileRectangle;
    private bool miMobileRectangleInitFlg = false;
    public string I_MOBILE_TEXTPOPUP_ID;
    private bool mShowTextPopUpFlg = false;
    public Texture2D[]  mNativeHouseAd;
    public Texture2D[]  mNativeHouseAdEn;
    private int         mNativeHouseAdNo = 0;
    private string[,]   mNativeHouseAdTitle = new string[,]{
        { "World Spin", "世界の中心で回る" },
        { "Strike Gate", "ストライクゲート" },
    };
    private string[,]   mNativeHouseAdDesc = new string[,]{
        { "Press the switch to clear! An action-puzzle game that anyone can enjoy!!", "スイッチを押すとクリア！ 手軽に簡単に誰でもできるアクションパズルが登場！！" },
        { "The goal Irero to the target using the puck! Many missions are waiting for you!", "引っ張る強さと反射がポイント！ パックを弾いてターゲットをゴールへ入れろ！" },
    };

    public string ADMOB_AD_TOP_ID;
    public string ADMOB_AD_BOTTOM_ID;
    public string ADMOB_AD_INTERSTITIAL_ID;
    public string ADMOB_AD_RECTANGLE_ID;
    public int    ADMOB_AD_INTERSTITIAL_TITLE_PERCENT;
    public int    ADMOB_AD_INTERSTITIAL_RESULT_PERCENT;
	private GoogleMobileAdBanner    mAdMobBannerTop;
    private GoogleMobileAdBanner    mAdMobBannerBottom;
    private GoogleMobileAdBanner    mAdMobRectangle;
    private bool                    mAdMobBannerTopInitFlg = false;
    private bool                    mAdMobBannerBottomInitFlg = false;
    private bool                    mAdMobRectangleInitFlg = false;
    private bool                    mAdMobInterstitialInitFlg = false;
    private bool                    mAdMobBannerTopFlg = false;
    private bool                    mAdMobBannerBottomFlg = false;
    private bool                    mAdMobRectangleFlg = false;

    public string BEAD_ID;
    public GameObject chartboostObj;

    void Update()
    {
        if( Input.GetKeyDown( KeyCode.C ) )
        {
            mImNativeAdParam2.mAdObj.Show( true );
        }
    }


    public static AdManager Instance
    {
		get {
			return instance;
		}
	}

	static System.Action<bool> fj;

    private bool    mIsAdInit = false;

    private static float mGameScreenWidth  = 0f;
    private static float mGameScreenHeight = 0f;

    // Use this for initialization
    private void Awake() 
    {
		if( null == instance )
		{
			instance = this;
			DontDestroyOnLoad( gameObject );
            Init();
		}
		else
		{
			Destroy( gameObject );
		}
	}

    private void Init()
    {
        if( mIsAdInit ){ return; }

        DontDestroyOnLoad( gameObject );

        mTopBannerInitFlg    = false;
        mBottomBannerInitFlg = false;
        mShowTextPopUpFlg    = false;

        if( IsEnglishLanguage() )
        {
            // AdMob
            Singleton<AndroidAdMobController >.instance.Init( ADMOB_AD_TOP_ID );
            Singleton<AndroidAdMobController >.instance.TagForChildDirectedTreatment( true );
            Singleton<AndroidAdMobController >.instance.Init( ADMOB_AD_BOTTOM_ID );
            Singleton<AndroidAdMobController >.instance.TagForChildDirectedTreatment( true );
            Singleton<AndroidAdMobController >.instance.Init( ADMOB_AD_RECTANGLE_ID );
            Singleton<AndroidAdMobController >.instance.TagForChildDirectedTreatment( true );
            // チャートブースト
            chartboostObj.SetActive( true );
        }
        else
        {
            // I-Mobile設定
            IMobileSdkAdsUnityPlugin.register( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID_0 );
            IMobileSdkAdsUnityPlugin.start(    I_MOBILE_SPOT_IN_ID_0 );
            
            IMobileSdkAdsUnityPlugin.register( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID_1 );
            IMobileSdkAdsUnityPlugin.start(    I_MOBILE_SPOT_IN_ID_1 );
            
            IMobileSdkAdsUnityPlugin.registerInline( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_BANNER_TOP_ID );
            IMobileSdkAdsUnityPlugin.start(          I_MOBILE_SPOT_BANNER_TOP_ID );
            
            IMobileSdkAdsUnityPlugin.registerInline( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_BANNER_BOTTOM_ID );
            IMobileSdkAdsUnityPlugin.start(          I_MOBILE_SPOT_BANNER_BOTTOM_ID );
            
            IMobileSdkAdsUnityPlugin.registerInline( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_RECTANGLE_ID );
            IMobileSdkAdsUnityPlugin.start(          I_MOBILE_RECTANGLE_ID );
        }

        IMobileSdkAdsUnityPlugin.registerFullScreen( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_TEXTPOPUP_ID );
        IMobileSdkAdsUnityPlugin.start(              I_MOBILE_TEXTPOPUP_ID );

        IMobileSdkAdsUnityPlugin.registerInline( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_NATIVE_ID_0 );
        IMobileSdkAdsUnityPlugin.start(          I_MOBILE_NATIVE_ID_0 );
        mImNativeAdParam.mImAdCallBack = delegate (IMobileNativeAdObject[] adArray)
        {
            mImNativeAdParam.mAdData = adArray[0];
            // ロードに失敗した場合null
            if( adArray[0] != null )
            { 
                // タイトル文字表示
                if( mImNativeAdParam.mAdObj.mAdTitle != null )
                {
                    mImNativeAdParam.mAdObj.mAdTitle.text = mImNativeAdParam.mAdData.AdTitle;
                }

                // 説明文表示
                if( mImNativeAdParam.mAdObj.mAdDescription != null )
                {
                    mImNativeAdParam.mAdObj.mAdDescription.text = mImNativeAdParam.mAdData.AdDescription;
                }

                // 広告画像表示
                if( mImNativeAdParam.mAdObj.mAdTex != null )
                {
                    mImNativeAdParam.mAdObj.mAdTex.texture = mImNativeAdParam.mAdData.AdImage;
                }

                // クリック時の処理設定。※タップ領域にオブジェクトを指定
                mImNativeAdParam.mAdData.setClickListener( mImNativeAdParam.mAdObj.mAdButton.gameObject );

                mImNativeAdParam.mIsAdInit = true;
            }
        };

        IMobileSdkAdsUnityPlugin.registerInline( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_NATIVE_ID_1 );
        IMobileSdkAdsUnityPlugin.start(          I_MOBILE_NATIVE_ID_1 );
        mImNativeAdParam2.mImAdCallBack = delegate (IMobileNativeAdObject[] adArray)
        {
            mImNativeAdParam2.mAdData = adArray[0];
            // ロードに失敗した場合null
            if( adArray[0] != null )
            { 
                // タイトル文字表示
                if( mImNativeAdParam2.mAdObj.mAdTitle != null )
                {
                    mImNativeAdParam2.mAdObj.mAdTitle.text = mImNativeAdParam2.mAdData.AdTitle.Length > 10 ? mImNativeAdParam2.mAdData.AdTitle.Remove( 7, mImNativeAdParam2.mAdData.AdTitle.Length - 7 ) + " ・・・" : mImNativeAdParam2.mAdData.AdTitle;    
                }

                // 説明文表示
                if( mImNativeAdParam2.mAdObj.mAdDescription != null )
                {
                    mImNativeAdParam2.mAdObj.mAdDescription.text = mImNativeAdParam2.mAdData.AdDescription;
                }

                // 広告画像表示
                if( mImNativeAdParam2.mAdObj.mAdTex != null )
                {
                    mImNativeAdParam2.mAdObj.mAdTex.texture = mImNativeAdParam2.mAdData.AdImage;
                }

                // クリック時の処理設定。※タップ領域にオブジェクトを指定
                mImNativeAdParam2.mAdData.setClickListener( mImNativeAdParam2.mAdObj.mAdButton.gameObject );
                if( mImNativeAdParam2.mAdObj.mAdTex != null )
                {
                    mImNativeAdParam2.mAdData.setClickListener( mImNativeAdParam2.mAdObj.mAdTex.gameObject );
                }

                mImNativeAdParam2.mIsAdInit = true;
            }
        };

        IMobileSdkAdsUnityPlugin.addObserver( gameObject.name );  // インタースティシャルの表示タイミングをコールバックで取得
        
        // Bead
        UnityBeadSDK bead = new UnityBeadSDK();  // UnityBeadSDK クラスをインスタンス化
        bead.initializeBead480AD(BEAD_ID);


        mIsAdInit = true;
    }

    #region "I-Mobile Function"
    public void iMobileSetPercentage( int _percentage ) 
    { 
        I_MOBILE_PERCENTAGE = _percentage;
    }

    public void ShowiMobileSpotIn( int _no = 0 )
    {
        switch( _no )
        {
        case 0:
            IMobileSdkAdsUnityPlugin.show( I_MOBILE_SPOT_IN_ID_0 );   
            break;
        case 1:
            IMobileSdkAdsUnityPlugin.show( I_MOBILE_SPOT_IN_ID_1 );   
            break;

        default:
            IMobileSdkAdsUnityPlugin.show( I_MOBILE_SPOT_IN_ID_0 );   
            break;
        }
    }

    public void ShowiMobileBanner( BANNER_POS _pos, bool _flg = true )
    {
        if( BANNER_POS.TOP == _pos )
        {
            if( !mTopBannerInitFlg )
            {
                if( _flg )
                {
                    miMobileBannerViewIdTop = IMobileSdkAdsUnityPlugin.show( I_MOBILE_SPOT_BANNER_TOP_ID, IMobileSdkAdsUnityPlugin.AdType.BIG_BANNER, IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.TOP, true );
                    mTopBannerInitFlg = true;
                }
            }
            else
            {
                IMobileSdkAdsUnityPlugin.setVisibility(miMobileBannerViewIdTop, _flg);
            }
        }
        else if( BANNER_POS.BOTTOM == _pos )
        {
            if( !mBottomBannerInitFlg )
            {
                if( _flg )
                {
                    miMobileBannerViewIdBottom = IMobileSdkAdsUnityPlugin.show( I_MOBILE_SPOT_BANNER_BOTTOM_ID, IMobileSdkAdsUnityPlugin.AdType.BIG_BANNER, IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, true );
                    mBottomBannerInitFlg = true;
                }
            }
            else
            {
                IMobileSdkAdsUnityPlugin.setVisibility( miMobileBannerViewIdBottom, _flg );
            }
        }
    }

    public void ShowiMobileRectangle(bool _flg = true)
    {
        if (miMobileRectangleShowFlg == _flg)
        {
            return;
        }

        if (!miMobileRectangleInitFlg)
        {
            miMobileRectangle = IMobileSdkAdsUnityPlugin.show(I_MOBILE_RECTANGLE_ID, IMobileSdkAdsUnityPlugin.AdType.BIG_RECTANGLE, IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, IsVerticallyLongAspectRatio(5f, 8f));
            miMobileRectangleInitFlg = true;
        }
        else
        {
            IMobileSdkAdsUnityPlugin.setVisibility(miMobileRectangle, _flg);
        }

        miMobileRectangleShowFlg = _flg;
    }

    public void ShowiMobileTextPopUp( int _no = 0 )
    {
        if( !IsAdActive() ){ return; }
        
        IMobileSdkAdsUnityPlugin.show( I_MOBILE_TEXTPOPUP_ID );   
    }

    public void ShowNativeAd( int _no, bool _flg = true )
    {
        switch( _no )
        {
        case 0:
            if( mImNativeAdParam.mIsAdInit )
            {
                mImNativeAdParam.mAdObj.Show( _flg );
            }
            break;
        case 1:
            if( mImNativeAdParam2.mIsAdInit )
            {
                mImNativeAdParam2.mAdObj.Show( _flg );
            }
            else
            {
                if( _flg )
                {
                    // タイトル文字表示
                    if( mImNativeAdParam2.mAdObj.mAdTitle != null )
                    {
                        mImNativeAdParam2.mAdObj.mAdTitle.text = mNativeHouseAdTitle[ mNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1 ];
                    }

                    // 説明文表示
                    if( mImNativeAdParam2.mAdObj.mAdDescription != null )
                    {
                        mImNativeAdParam2.mAdObj.mAdDescription.text = mNativeHouseAdDesc[ mNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1 ];
                    }

                    if( IsEnglishLanguage() )
                    {
                        // 広告画像表示
                        if( mImNativeAdParam2.mAdObj.mAdTex != null )
                        {
                            mImNativeAdParam2.mAdObj.mAdTex.texture = mNativeHouseAdEn[ mNativeHouseAdNo ];
                        }

                        mImNativeAdParam2.mAdObj.SetHouseAdClickListener( mNativeHouseAdNo );

                        mNativeHouseAdNo = ( mNativeHouseAdNo + 1 ) % mNativeHouseAdEn.Length;
                    }
                    else
                    {
                        // 広告画像表示
                        if( mImNativeAdParam2.mAdObj.mAdTex != null )
                        {
                            mImNativeAdParam2.mAdObj.mAdTex.texture = mNativeHouseAd[ mNativeHouseAdNo ];
                        }

                        mImNativeAdParam2.mAdObj.SetHouseAdClickListener( mNativeHouseAdNo );

                        mNativeHouseAdNo = ( mNativeHouseAdNo + 1 ) % mNativeHouseAd.Length;
                    }
                }
                mImNativeAdParam2.mAdObj.Show( _flg );
            }
            break;
        }
    }

    public void RefreshNativeAd( int _no )
    {
        switch( _no )
        {
        case 0:
            if( mImNativeAdParam.mAdReceiver == null )
            {
                mImNativeAdParam.mAdReceiver = IMobileSdkAdsUnityPlugin.getNativeAdData( I_MOBILE_NATIVE_ID_0, mImNativeAdParam.mImAdCallBack );
                DontDestroyOnLoad( mImNativeAdParam.mAdReceiver );
            }
            break;
        case 1:
            if( mImNativeAdParam2.mAdReceiver == null )
            {
                mImNativeAdParam2.mAdReceiver = IMobileSdkAdsUnityPlugin.getNativeAdData( I_MOBILE_NATIVE_ID_1, mImNativeAdParam2.mImAdCallBack );
                DontDestroyOnLoad( mImNativeAdParam2.mAdReceiver );
            }
            break;
        }
    }

    public bool IsShowNativeAd( int _no )
    {
        switch( _no )
        {
        case 0:
            return mImNativeAdParam.mAdObj.gameObject.activeSelf;
        case 1:
            return mImNativeAdParam2.mAdObj.gameObject.activeSelf;
        }
        return false;
    }

    public void NativeLoadStart( Action _callBack )
    {
        mImNativeAdParam2.mAdObj.LoadStart( _callBack );
    }

    private void imobileSdkAdsSpotDidReady( string value )
    {

    }

    private void imobileSdkAdsSpotDidFail( string value )
    {
        if( !mImNativeAdParam.mIsAdInit && value.IndexOf( I_MOBILE_NATIVE_ID_0 ) >= 0 )
        {
            if( mImNativeAdParam.mAdReceiver != null )
            {
                Destroy( mImNativeAdParam.mAdReceiver );
            }
            mImNativeAdParam.mAdReceiver = IMobileSdkAdsUnityPlugin.getNativeAdData( I_MOBILE_NATIVE_ID_0 , mImNativeAdParam.mImAdCallBack) ;
            DontDestroyOnLoad( mImNativeAdParam.mAdReceiver );
        }
        else if( !mImNativeAdParam2.mIsAdInit && value.IndexOf( I_MOBILE_NATIVE_ID_1 ) >= 0 )
        {
            if( mImNativeAdParam2.mAdReceiver != null )
            {
                Destroy( mImNativeAdParam2.mAdReceiver );
            }
            mImNativeAdParam2.mAdReceiver = IMobileSdkAdsUnityPlugin.getNativeAdData( I_MOBILE_NATIVE_ID_1 , mImNativeAdParam2.mImAdCallBack) ;
            DontDestroyOnLoad( mImNativeAdParam2.mAdReceiver );
        }
    }

    private void imobileSdkAdsSpotDidShow( string value )
    {
    }

    // インタースティシャル広告の表示タイミングをコールバックで取得
    // インタースティシャルspotをクリックした際に開かれたブラウザを閉じた場合は以下のように表示
    private void imobileSdkAdsSpotDidClick( string value )
    {

    }

    // インタースティシャル広告の表示タイミングをコールバックで取得
    // 広告が閉じられた場合は以下のように表示
    private void imobileSdkAdsSpotDidClose( string value )
    {
    }

    #endregion

    #region "AdMob Function"
    public void ShowAdmobInterstitial( int _no )
    {
        if( UnityEngine.Random.Range( 0, 100 ) <= I_MOBILE_PERCENTAGE )
        {
            switch( _no )
            {
            case 0: if( UnityEngine.Random.Range( 0, 100 ) >= ADMOB_AD_INTERSTITIAL_TITLE_PERCENT ){ return; } break;
            case 1: if( UnityEngine.Random.Range( 0, 100 ) >= ADMOB_AD_INTERSTITIAL_RESULT_PERCENT ){ return; } break;
            }

            if( !mAdMobInterstitialInitFlg )
            {
                Singleton<AndroidAdMobController >.instance.SetInterstisialsUnitID( ADMOB_AD_INTERSTITIAL_ID );
			    Singleton<AndroidAdMobController >.instance.StartInterstitialAd();
			    Singleton<AndroidAdMobController >.instance.ShowInterstitialAd();
                
                mAdMobInterstitialInitFlg = true;
            }
            else
            {
                Singleton<AndroidAdMobController >.instance.StartInterstitialAd();
                Singleton<AndroidAdMobController >.instance.ShowInterstitialAd();
            }
        }
    }

    public void ShowAdmobBanner( BANNER_POS _pos, bool _flg = true )
    {
		switch( _pos )
		{
		case BANNER_POS.TOP:
            if( mAdMobBannerTopFlg != _flg )
            {
                if( !mAdMobBannerTopInitFlg )
                {
                    AdmobCreateBanner( BANNER_POS.TOP, TextAnchor.UpperCenter );
                    mAdMobBannerTopInitFlg = true;
                }
                else
                {
                    if( _flg )
                    {
                        mAdMobBannerTop.Show();
                    }
                    else
                    {
                        mAdMobBannerTop.Hide();
                        mAdMobBannerTop.ShowOnLoad = false;
                    }
                }
                mAdMobBannerTopFlg = _flg;
            }
			break;
		case BANNER_POS.BOTTOM:
            if( mAdMobBannerBottomFlg != _flg )
            {
                if( !mAdMobBannerBottomInitFlg )
                {
                    AdmobCreateBanner( BANNER_POS.BOTTOM, TextAnchor.LowerCenter );
                    mAdMobBannerBottomInitFlg = true;
                }
                else
                {
                    if( _flg )
                    {
                        mAdMobBannerBottom.Show();
                    }
                    else
                    {
                        mAdMobBannerBottom.Hide();
                        mAdMobBannerBottom.ShowOnLoad = false;
                    }
                }
                mAdMobBannerBottomFlg = _flg;
            }
			break;
		}
    }

    public void ShowAdmobRectang( bool _flg = true )
    {
        if( mAdMobRectangleFlg != _flg )
        {
            if( !mAdMobRectangleInitFlg )
            {
                AdmobCreateRectangle( TextAnchor.LowerCenter );
                mAdMobRectangleInitFlg = true;
            }
            else
            {
                if( _flg )
                {
                    mAdMobRectangle.Show();
                }
                else
                {
                    mAdMobRectangle.Hide();
                    mAdMobRectangle.ShowOnLoad = false;
                }
            }
            mAdMobRectangleFlg = _flg;
        }
    }

	public void AdmobBannerRefresh( BANNER_POS _pos )
	{
		switch( _pos )
		{
		case BANNER_POS.TOP:
			if( mAdMobBannerTop != null )
			{
				mAdMobBannerTop.Refresh();
			}
			break;
		case BANNER_POS.BOTTOM:
			if( mAdMobBannerBottom != null )
			{
				mAdMobBannerBottom.Refresh();
			}
			break;
		}
	}

	public void AdmobBannerDestrouy( BANNER_POS _pos )
	{
		switch( _pos )
		{
		case BANNER_POS.TOP:
			Singleton<AndroidAdMobController >.instance.DestroyBanner( mAdMobBannerTop.id );
			mAdMobBannerTop = null;
			mAdMobBannerTopInitFlg = false;
			mAdMobBannerTopFlg = false;
			break;
		case BANNER_POS.BOTTOM:
			Singleton<AndroidAdMobController >.instance.DestroyBanner( mAdMobBannerBottom.id );
			mAdMobBannerBottom = null;
			mAdMobBannerBottomInitFlg = false;
			mAdMobBannerBottomFlg = false;
			break;
		}
	}

	public void AdmobCreateBannerCustomPos( BANNER_POS _pos, int _xPos = 320, int _yPos = 568 )
	{
		switch( _pos )
		{
		case BANNER_POS.TOP:
			mAdMobBannerTop = Singleton<AndroidAdMobController>.instance.CreateAdBanner( _xPos, _yPos, GADBannerSize.BANNER );
			break;
		case BANNER_POS.BOTTOM:
			mAdMobBannerBottom = Singleton<AndroidAdMobController>.instance.CreateAdBanner( _xPos, _yPos, GADBannerSize.BANNER );
			break;
		}
	}

	public void AdmobCreateBanner( BANNER_POS _pos, TextAnchor _setPos )
	{
		switch( _pos )
		{
		case BANNER_POS.TOP:
			mAdMobBannerTop = Singleton<AndroidAdMobController>.instance.CreateAdBanner( _setPos, GADBannerSize.BANNER );
			break;
		case BANNER_POS.BOTTOM:
			mAdMobBannerBottom = Singleton<AndroidAdMobController>.instance.CreateAdBanner( _setPos, GADBannerSize.BANNER );
			break;
		}
	}

    public void AdmobCreateRectangle(TextAnchor _setPos)
    {
        mAdMobRectangle = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_setPos, GADBannerSize.MEDIUM_RECTANGLE);
    }
    #endregion
    #region "Interface"
    public void ShowBead()
    {
        if( !IsAdActive() ) { return; }        

        UnityBeadSDK bead = new UnityBeadSDK();  // UnityBeadSDK クラスをインスタンス化
        bead.show480AD();
    }

    public void ShowBanner( BANNER_POS _pos, bool _flg )
    {
        if( !IsAdActive() ){ return; }

        if( Define.IsEnglishLanguage() ) { ShowAdmobBanner( _pos, _flg  ); }
        else                             { ShowiMobileBanner( _pos, _flg ); }
    }

    public void ShowInterstitial( int _no = 0 )
    {
        if( !IsAdActive() ){ return; }

        if( !mShowTextPopUpFlg )
        {
            ShowiMobileTextPopUp();
            mShowTextPopUpFlg = true;
            return;
        }
        if( Define.IsEnglishLanguage() ) { ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default ); }
        else                             { ShowiMobileSpotIn( _no ); }
    }

    public void ShowRectangle( bool _flg )
    {
        if( !IsAdActive() ){ return; }

        if( Define.IsEnglishLanguage() )        { ShowAdmobRectang( _flg ); }
        else                                    { ShowiMobileRectangle( _flg ); }
    }

    public void ShowShare( string _title, string _text )
    {
        #if UNITY_ANDROID
        AndroidSocialGate.StartShareIntent( _title, _text, string.Empty ); // 一般共有用
        #endif
    }

    public void ShowShareLine( string _text )
    {
        Application.OpenURL( "http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL( _text, System.Text.Encoding.UTF8 ) );
    }

    public void ShowShareTwitter( string _text )
    {
        Application.OpenURL( "http://twitter.com/intent/tweet?text=" + WWW.EscapeURL( _text + " #消しゴム落とし" ) );
    }

    public void ShowShareTwitter( string _text, string _url, string _hashtag )
    {
        Application.OpenURL( "http://twitter.com/intent/tweet?text=" + WWW.EscapeURL( _text + _url + " #" + _hashtag ) );
    }


    public void ShowReviewDialog()
    {
        if( PlayerPrefs.GetInt( "SAVE_REVIEW_FLG" + Define.REVIEW_VERSION_NO ) == 0 )
        {
            PlayerPrefs.SetInt( Define.SAVE_CHALLENGE_REVIEW_COUNT + Define.REVIEW_VERSION_NO, PlayerPrefs.GetInt(Define.SAVE_CHALLENGE_REVIEW_COUNT + Define.REVIEW_VERSION_NO ) + 1 );
            PlayerPrefs.Save();

            if( PlayerPrefs.GetInt( Define.SAVE_CHALLENGE_REVIEW_COUNT + Define.REVIEW_VERSION_NO ) == 3 || PlayerPrefs.GetInt( Define.SAVE_CHALLENGE_REVIEW_COUNT + Define.REVIEW_VERSION_NO ) % 10 == 0 )
            {
                ShowReview();
            }
        }
    }
    private void ShowReview()
    {
        string text;
        if( Define.IsEnglishLanguage() )
        {
            text = "If you enjoy playing Billiards8," + System.Environment.NewLine + "please take a moment to rate the app. Thank you for your support!";
        }
        else
        {
            text = "ビリヤード８をプレイしていただきありがとうございます！" + System.Environment.NewLine + System.Environment.NewLine + "アプリを楽しいと思っていただけましたら、評価にて☆5を付けてもらえると光栄です！";
        }
        if( Define.IsEnglishLanguage() )
        {
            DialogManager.Instance.SetLabel( "Rate Now", "No, Thanks", "Close" );
        }
        else
        {
            DialogManager.Instance.SetLabel( "今すぐ評価！", "評価しない", "Close" );
        }
        DialogManager.Instance.ShowSelectDialog(
            text,
            delegate ( bool result )
            {
                if( result )
                {
                    Application.OpenURL( "market://details?id=jp.co.dravito.lormerio.Billiards8" );
                    PlayerPrefs.SetInt( "SAVE_REVIEW_FLG" + Define.REVIEW_VERSION_NO, 1 );
                    PlayerPrefs.Save();
                }
            }
        );
    }

    private bool IsVerticallyLongAspectRatio(float width, float height)
    {
        float screenWidthDp = getDensitySize(Screen.width);
        float screenHeightDp = getDensitySize(Screen.height);

        float original = width / height;
        float device = screenWidthDp * 1.0f / screenHeightDp;
        float result = device / original;
        if (result <= 1)
        {
            return true;
        }
        return false;
    }

    private static int getDensitySize(int size)
    {
        AndroidJavaObject dm = new AndroidJavaObject("android.util.DisplayMetrics");
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject wm = activity.Call<AndroidJavaObject>("getWindowManager");
        AndroidJavaObject defaultDisplay = wm.Call<AndroidJavaObject>("getDefaultDisplay");
        defaultDisplay.Call("getMetrics", dm);
        float density = dm.Get<float>("density");
        return ((int)(size / density + 0.5f));
    }


    public static void SetGameScreenWidth( float _width ) { mGameScreenWidth  = _width; }
    public static float  GetGameScreenWidth()             { return mGameScreenWidth; }

    public static void SetGameScreenHeight( float _height ) { mGameScreenHeight = _height; }
    public static float  GetGameScreenHeight()              { return mGameScreenHeight; }

    public bool IsEnglishLanguage()
    {
        string language = Application.systemLanguage.ToString();
        return ( "Japanese" != language );
    }

    private bool IsAdActive()
    {
        return ( mIsAdInit && IsNetwork() );
    }

    private bool IsNetwork()
    {
        return true;
    }
    #endregion
}
