/*
 * While ChangeEnd is false, each frame activates only the entry of NumberOfPeopleMasterObj whose
 * index equals the saved GameTypeNumber (default 0) and deactivates the rest.
 */
using UnityEngine;

public class PeopleSelectChangeMaster : MonoBehaviour
{

    /// <summary>
    /// 選んだ人数によって切り替わるオブジェクト一覧
    /// </summary>
    public GameObject[] NumberOfPeopleMasterObj;

    /// <summary>
    /// NumberOfPeopleMasterObjをActiveするか、しないかのフラグ
    /// true:するのをやめる
    /// false:稼働中
    /// </summary>
    public bool ChangeEnd;

    void Start()
    {

    }


    void Update()
    {
        if (ChangeEnd == false)
        {
            int gameTypeNumber = PlayerPrefs.GetInt("GameTypeNumber", 0);
            // A saved value outside the array range leaves every object inactive.
            for (int i = 0; i <= NumberOfPeopleMasterObj.LongLength - 1; i++)
            {
                if (gameTypeNumber == i)
                {
                    NumberOfPeopleMasterObj[i].SetActive(true);
                }
                else
                {
                    NumberOfPeopleMasterObj[i].SetActive(false);
                }
            }
        }
    }
}
