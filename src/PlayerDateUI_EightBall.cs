/*
 * Keeps the eight-ball HUD in step with GameMaster by polling it every frame. Update shows a
 * retire icon for each player with a penalty. In game type 0 it reads the current and next target
 * balls from LifeObj, then marks the next ball and flips the big ball icon when the current one
 * changes. It also highlights the current player's label and lights that player's foul marks.
 * NumberBallActive and the Rota coroutine carry out the icon flip, and BeforeTarget holds the icon
 * currently shown. FoulPoint is one shared set of marks that always reflects whichever player's
 * turn it is.
 */
using UnityEngine;
using System.Collections;

public class PlayerDateUI_EightBall : MonoBehaviour {
    public GameMaster GameMaster;
    /// <summary>
    /// Start and Update also use index 4: it is the CPU player's icon or label, used in place of
    /// index 1 in CPU mode.
    /// </summary>
    public GameObject[] PlayerIcon = new GameObject[4];
    public GameObject[] PlayerFont = new GameObject[4];
    public GameObject[] FoulPoint = new GameObject[3]; 

    /// <summary>
    /// Indexed by ball number minus 1, so index 0 is ball 1 and index 8 is ball 9.
    /// </summary>
    public GameObject[] NumberBall = new GameObject[9];
    public GameObject[] NextNumberBall = new GameObject[9];
    /// <summary>
    /// The NumberBall icon shown now. Update compares its name, not its reference, with the current
    /// target to decide when to flip.
    /// </summary>
    private GameObject BeforeTarget;
    [SerializeField]
    private float Speed;

    public GameObject[] RetireIcon = new GameObject[4];

    /// <summary>
    /// Starts a flip from the icon shown now to NumberBall[no] and records the new icon at once.
    /// Update's name check therefore triggers it only once per change of target.
    /// </summary>
    public void NumberBallActive(int no)
    {
        Debug.Log(no + "これが最小の数値だよ");
        StartCoroutine(Rota(BeforeTarget, NumberBall[no]));
        BeforeTarget = NumberBall[no];
    }

    void Start()
    {
        // Ball 1's icon is the starting shown icon, so the first flip starts from it.
        BeforeTarget = NumberBall[0];
        // Hides icons for unused seats. For example, with 2 players, indices 2 and 3 are hidden.
        for (int i = GameMaster.PlayerNumberPeople; i < 4; i++ )
        {
            PlayerIcon[i].SetActive(false);
        }
        if (GameMaster.CPUModeFlg) 
        {
            PlayerIcon[4].SetActive(true);
            PlayerIcon[1].SetActive(false);
        } 
    }

    /// <summary>
    /// Turns beforeobj from 0 to 90 degrees about Y, swaps to nextobj, and carries on from the
    /// reached angle to 180. Because the loops stop only after passing 90 and 180, the angle can
    /// overshoot by one frame's step.
    /// </summary>
    IEnumerator Rota(GameObject beforeobj, GameObject nextobj)
    {
        beforeobj.SetActive(true);
        float Rota_Y = 0;
        beforeobj.transform.localScale = new Vector3(1, 1, 1);
        while (Rota_Y < 90f)
        {
            Rota_Y += Time.deltaTime * Speed;
            beforeobj.transform.localRotation = Quaternion.Euler(0, Rota_Y, 0);
            yield return 0;
        }
        Debug.Log("半開店↓");
        beforeobj.SetActive(false);
        nextobj.SetActive(true);
        // Mirroring X cancels the 180-degree Y turn, so nextobj ends facing the right way round.
        nextobj.transform.localScale = new Vector3(-1, 1, 1);
        while (Rota_Y < 180f)
        {
            Rota_Y += Time.deltaTime * Speed;
            nextobj.transform.localRotation = Quaternion.Euler(0, Rota_Y, 0);
            yield return 0;
        }
    }

    void Update()
    {
        // Walks from the last seat to the first. Each retire icon mirrors the Penalty flag at the
        // same index, so Penalty must have at least as many entries as RetireIcon.
        for (int i = RetireIcon.Length; i > 0; i-- )
        {
            if (GameMaster.EightBallRules.Penalty[i - 1])
            {
                RetireIcon[i - 1].SetActive(true);
            }
            else 
            {
                RetireIcon[i - 1].SetActive(false);
            }
        }


        // LifeObj[1] is treated as the current target ball and LifeObj[2] as the next. The block
        // only runs for game type 0 and when a current target exists.
        if (GameMaster.LifeObj.Count > 1 &&
            GameMaster.LifeObj[1] != null &&
            GameMaster.GameTypeNumber == 0)
        {
            int nextIndex;
            // With fewer than three entries there is no next ball, so index 8 (ball 9) stands in
            // as the next one.
            if (GameMaster.LifeObj.Count >= 3)
            {
                nextIndex = GameMaster.LifeObj[2].GetComponent<BallNumberData>().BallNumber - 1;
            }
            else { nextIndex = 8; }
            int currentIndex = GameMaster.LifeObj[1].GetComponent<BallNumberData>().BallNumber - 1;
            // Shows only the next ball's marker, and none at all while the current ball is ball 9.
            // The loop stops before index 0, so NextNumberBall[0] is never changed here.
            for (int i = NextNumberBall.Length - 1; i > 0; i--)
            {
                if (nextIndex == i && currentIndex != 8)
                {
                    NextNumberBall[i].SetActive(true);
                }
                else
                {
                    NextNumberBall[i].SetActive(false);
                }
            }
            // For example, if the current ball changes from 2 to 3, the names differ, so the flip
            // starts from ball 2's icon to NumberBall[2].
            if (BeforeTarget.name != NumberBall[currentIndex].name)
            {
                NumberBallActive(currentIndex);
            }
        }
        // CurrentPlayer is 1-based. Players 1 to 4 select PlayerFont 0 to 3, and in CPU mode
        // player 2 uses PlayerFont[4].
        switch (GameMaster.CurrentPlayer)
        {
            case 1:
                PlayerFont[0].SetActive(true);
                PlayerFont[1].SetActive(false);
                PlayerFont[2].SetActive(false);
                PlayerFont[3].SetActive(false);
                PlayerFont[4].SetActive(false);
                // The switch value selects how many of the three shared marks are lit, from none
                // up to all three. Any value outside 0 to 3 leaves the marks as they were.
                switch (GameMaster.FoulCount[0] + 1)
                {
                    case 0:    //ファール0回目
                        FoulPoint[0].SetActive(false);
                        FoulPoint[1].SetActive(false);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 1:    //ファール1回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(false);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 2:    //ファール2回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(true);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 3:    //ファール3回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(true);
                        FoulPoint[2].SetActive(true);
                        break;
                }
                break;
            case 2:
                if (GameMaster.CPUModeFlg == false)
                {
                    PlayerFont[0].SetActive(false);
                    PlayerFont[1].SetActive(true);
                    PlayerFont[2].SetActive(false);
                    PlayerFont[3].SetActive(false);
                    PlayerFont[4].SetActive(false);
                }
                else 
                {
                    PlayerFont[0].SetActive(false);
                    PlayerFont[1].SetActive(false);
                    PlayerFont[2].SetActive(false);
                    PlayerFont[3].SetActive(false);
                    PlayerFont[4].SetActive(true);
                }
                switch (GameMaster.FoulCount[1] + 1)
                {
                    case 0:    //ファール0回目
                        FoulPoint[0].SetActive(false);
                        FoulPoint[1].SetActive(false);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 1:    //ファール1回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(false);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 2:    //ファール2回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(true);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 3:    //ファール3回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(true);
                        FoulPoint[2].SetActive(true);
                        break;
                }
                break;
            case 3:
                PlayerFont[0].SetActive(false);
                PlayerFont[1].SetActive(false);
                PlayerFont[2].SetActive(true);
                PlayerFont[3].SetActive(false);
                PlayerFont[4].SetActive(false);
                switch (GameMaster.FoulCount[2] + 1)
                {
                    case 0:    //ファール0回目
                        FoulPoint[0].SetActive(false);
                        FoulPoint[1].SetActive(false);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 1:    //ファール1回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(false);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 2:    //ファール2回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(true);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 3:    //ファール3回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(true);
                        FoulPoint[2].SetActive(true);
                        break;
                }
                break;
            case 4:
                PlayerFont[0].SetActive(false);
                PlayerFont[1].SetActive(false);
                PlayerFont[2].SetActive(false);
                PlayerFont[3].SetActive(true);
                PlayerFont[4].SetActive(false);
                switch (GameMaster.FoulCount[3] + 1)
                {
                    case 0:    //ファール0回目
                        FoulPoint[0].SetActive(false);
                        FoulPoint[1].SetActive(false);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 1:    //ファール1回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(false);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 2:    //ファール2回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(true);
                        FoulPoint[2].SetActive(false);
                        break;

                    case 3:    //ファール3回目
                        FoulPoint[0].SetActive(true);
                        FoulPoint[1].SetActive(true);
                        FoulPoint[2].SetActive(true);
                        break;
                }
                break;
        }


    }
}
