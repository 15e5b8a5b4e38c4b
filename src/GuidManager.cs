/*
 * Each frame draws the guide from the shot ball to where a ray along this object's forward
 * direction first hits; with no hit, the end point stays where it was.
 */
using UnityEngine;

public class GuidManager : MonoBehaviour
{
    public LineRenderer guidLine;
    public BallTouchManager TouchManager;
    public GameObject ShotBall;

    public RaycastHit raycastHit;

    public Vector3 hitPos;

    public Vector3 LineVec;

    void Update()
    {
        guidLine.SetPosition(0, ShotBall.transform.position);


        if (Physics.Raycast(ShotBall.transform.position, this.transform.forward, out raycastHit, Mathf.Infinity))
        {
            hitPos = raycastHit.point;
            guidLine.SetPosition(1, hitPos);
        }
    }

}
