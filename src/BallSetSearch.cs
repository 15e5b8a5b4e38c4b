/*
 * Finds a placement spot by moving DummyHit through the SetPos transforms in order until its
 * InstallationOkFlg turns true. The result goes to PosLog and SearchEnd is set. Pressing A starts
 * the coroutine by name. If no spot succeeds, the search falls back to the first spot.
 */
using UnityEngine;
using System.Collections;

public class BallSetSearch : MonoBehaviour {

    /// <summary>
    /// Index of the SetPos entry being tried; kept between runs so a resumed search continues from
    /// it.
    /// </summary>
    int SpotIndex;

    bool Error;

    public Vector3 PosLog;

    public bool SearchEnd;

    public DummyHit DummyHit;

    /// <summary>
    /// Array order is the order spots are tried; entry 0 is also the fallback result.
    /// </summary>
    [SerializeField]
    private Transform[] SetPos = new Transform[122];

    void Start () { 

    }

    void Update () {
        SetPosSearch();

        if (Input.GetKeyDown(KeyCode.A))
        {
            StartCoroutine("SetPosSearch");
        }
    }

    public IEnumerator SetPosSearch()
    {
        // A fresh search starts only when DummyHit is inactive; otherwise the loop resumes at the
        // current SpotIndex.
        if (!DummyHit.gameObject.activeInHierarchy)
        {
            SearchEnd = false;
            Error = false;
            SpotIndex = 0;

            DummyHit.gameObject.transform.position = SetPos[0].position;
            PosLog = SetPos[0].position;
            DummyHit.InstallationOkFlg = false;
            DummyHit.gameObject.SetActive(true);
        }

        while (DummyHit.InstallationOkFlg == false)
        {
            DummyHit.gameObject.transform.position = SetPos[SpotIndex].position;

            // Waits before rechecking the flag so DummyHit has time to report at the new spot.
            yield return new WaitForSeconds(0.01f);

            if (DummyHit.InstallationOkFlg == false)
            {
                // Failing at the last index, e.g. 121 of 122, ends the loop with Error instead of
                // indexing past the array.
                if (SpotIndex == SetPos.Length - 1)
                {
                    Error = true;
                    break;
                }
                SpotIndex++;
            }
            yield return 0;
        }

        // Both branches hide DummyHit and set SearchEnd; only the PosLog source differs.
        if (Error)
        {
            PosLog = SetPos[0].position;
            DummyHit.gameObject.SetActive(false);
            SearchEnd = true;
        }
        else
        {
            PosLog = SetPos[SpotIndex].position;
            DummyHit.gameObject.SetActive(false);
            SearchEnd = true;
        }       
    }
}
