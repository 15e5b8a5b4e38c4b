/*
 * Shows only the help page whose zero-based index equals HelpWindowMaster.NowPageNumber and hides
 * the rest. Start applies this once, so PageChange must be called again whenever the page number
 * changes.
 */
using UnityEngine;

public class HelpPageObjMaster : MonoBehaviour {

    public HelpPageObj[] PageObject;
    public HelpWindowMaster HelpWindowMaster;

    void Start()
    {
        PageChange();
    }


    //ヘルプ画面のページを変更
    public void PageChange()
    {
        for (int i = PageObject.Length; i > 0; i-- )
        {
            Debug.Log("PageObjLen:" + i);
            //番号が一致していたら画面を描写する
            if ((i - 1) == HelpWindowMaster.NowPageNumber)
            {
                PageObject[i - 1].PageObj.SetActive(true);
                Debug.Log("これを付ける:" + i);
            }
            else
            {
                PageObject[i - 1].PageObj.SetActive(false);
                Debug.Log("これを消す:" + i);
            }
        }
    }
}
