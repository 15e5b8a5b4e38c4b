/*
 * Keeps one billing object alive across scene loads and grants shop points for purchases. Awake
 * keeps the first instance and destroys later duplicates; ShowBillingWindow finds the SKU's
 * settings, starts a purchase, and on success adds that SKU's points to a total saved in
 * PlayerPrefs.
 */
using UnityEngine;

// メインコードだとUpdateが重いのでそこから参照できるマネージャーを複製
public class BillingManager : MonoBehaviour {
    private static BillingManager instance_ = null;
    public static BillingManager instance
    {
        get
        {
            return instance_;
        }
    }

    [System.Serializable]
    public class BillingSetting
    {
        public string SKU;
        public int GetPoint;
    }
    public BillingSetting[] mBillingSettings;

    public string base64EncodedPublicKey;
    public string PointPrefsKey;

    public int ShopPoint
    {
        get
        {
            // Reads 0 until a value has been saved under the key.
            return PlayerPrefs.GetInt( PointPrefsKey, 0 );
        }
        set
        {
            PlayerPrefs.SetInt( PointPrefsKey, value );
        }
    }

    void Awake()
    {
        //これが実質Startメソッドです
        if (null == instance)
        {
            instance_ = this;
            DontDestroyOnLoad(gameObject);   // ロードしてもオブジェクトを削除しない

        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ShowBillingWindow( string _sku ){
        // Only the first matching SKU is bought; an unknown SKU starts nothing.
        for( int i=0; i<mBillingSettings.Length; ++i ){
            if( mBillingSettings[i].SKU == _sku ){
                int point = mBillingSettings[i].GetPoint;
                // Only a paid purchase adds the SKU's points.
                Singleton<InAppBilling>.instance.purchase( _sku, delegate( BillingResult result ){
                    // Adds to the stored total, so 250 plus a 100-point SKU gives 350.
                    if( result.isSuccess ){ ShopPoint += point; }
                } );
                return;
            }
        }
    }
}
