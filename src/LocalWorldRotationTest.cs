/*
 * Pressing A resets ParentObj's rotation while ChildObj keeps its world rotation, because the
 * child is detached during the reset.
 */
using UnityEngine;

public class LocalWorldRotationTest : MonoBehaviour {
    public GameObject ParentObj;
    public GameObject ChildObj;
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.A))
        {
            ResetRotation();
        }
	}

    /// <summary>
    /// 親にあるオブジェクトを親を回転させても子の角度がローカル座標になってから適応されるためローカル処理をしてから回転を適応させます
    /// </summary>
    public void ResetRotation()
    {
        // Setting transform.parent keeps the world pose, so re-parenting after the reset gives the
        // child a new local rotation equal to its unchanged world one.
        ChildObj.transform.parent = null;
        ParentObj.transform.rotation = Quaternion.identity;
        ChildObj.transform.parent = ParentObj.transform;
    }
}
