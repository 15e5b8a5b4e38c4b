/*
 * Every frame, places this object next to DummySetBall, raised by Correction, pushed away from
 * zero on x and pulled toward zero on z.
 */
using UnityEngine;

public class BallSetButtonMove : MonoBehaviour {

    public GameObject DummySetBall;

    public float Correction;

    public float Speed = 9f;

    void Start () {

    }

    void Update () {
        // Example: with the ball at x=2, z=3 and Correction=0.5, the result is x=2.5, y+0.5,
        // z=2.5; x=0 counts as negative, giving x=-0.5.
        gameObject.transform.position = new Vector3(DummySetBall.transform.position.x + (Correction * (DummySetBall.transform.position.x > 0 ? 1 : -1)),
            DummySetBall.transform.position.y + Correction,
            DummySetBall.transform.position.z + (Correction * (DummySetBall.transform.position.z > 0 ? -1 : 1)));
    }
}
