/*
 * Moves a scroll bar handle between two anchors in step with a scrolling text.
 */
using UnityEngine;

public class ScrollBar : MonoBehaviour {
    public GameObject ScrollTextObj;
    public GameObject ScrollBarObj;
    public GameObject[] ScrollBarAnchor = new GameObject[2];
    private float ScrollBarAnchor_MaxDistance;
    public float MaxScroll = 2.7f;
    

	void Start () {
        ScrollBarObj.transform.position = new Vector3(ScrollBarObj.transform.position.x, ScrollBarAnchor[0].transform.position.y, ScrollBarAnchor[0].transform.position.z);

        ScrollBarAnchor_MaxDistance = Vector3.Distance(ScrollBarAnchor[0].transform.position, ScrollBarAnchor[1].transform.position);
	}
	
	void Update () {

        // The text's local Y is clamped to 0..MaxScroll and turned into a fraction. For example,
        // with MaxScroll 2.7, a Y of 1.35 gives 0.5, which moves the handle half the distance
        // between the anchors, downward from anchor 0.
        float Percentage = Mathf.Clamp(ScrollTextObj.transform.localPosition.y, 0, MaxScroll) / MaxScroll;
        float ScrollBarMoveDistance = ScrollBarAnchor_MaxDistance * Percentage;
        ScrollBarObj.transform.position = new Vector3(ScrollBarObj.transform.position.x, ScrollBarAnchor[0].transform.position.y - ScrollBarMoveDistance, ScrollBarObj.transform.position.z);
	}
}
