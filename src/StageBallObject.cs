/*
 * Holds stage prefabs indexed by stage number; SettingChallengeMode instantiates one of them.
 */
using UnityEngine;

public class StageBallObject : MonoBehaviour {

    public GameObject[] StageObject = new GameObject[0];

}
