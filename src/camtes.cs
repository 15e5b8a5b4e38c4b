/*
 * While the left mouse button is held, classifies the drag from the press point to the pointer as
 * mainly vertical or horizontal, then rotates CamPos about its x axis or CamRote about its y axis
 * by twice the normalised component on frames when the pointer moved.
 */
using UnityEngine;

public class camtes : MonoBehaviour {
	public bool PlayerPointOfView;
	public GameObject CamPos;
	public GameMaster GameMaster;
	public int TouchState;
	public Vector2 TouchStartPos;
	public Vector3 swaipPosA;
	public Vector3 swaipPosB;
	public GameObject CamRote;
	public GameObject Campos;
	public Vector2 Vec;
	Vector3 oldPos;
	public GameObject focusObj;
	public bool YSwipe;
	public bool XSwipe;
	public int SwipeState;
	Vector3 focus=Vector3.zero;

	void Start () {

	}

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			// Direction is always measured from this press point, not from the previous frame.
			swaipPosA = Input.mousePosition;
		}else if(Input.GetMouseButton(0)){
			float distance = Vector2.Distance(swaipPosB,swaipPosA);
			if(swaipPosB != Input.mousePosition){
			swaipPosB = Input.mousePosition;
			// A drag of (30, 40) normalises to (0.6, 0.8); y is larger, so YSwipe is set and
			// CamPos turns 1.6 degrees about x that frame.
			Vec = new Vector2(swaipPosB.x-swaipPosA.x,swaipPosB.y-swaipPosA.y).normalized;
			// A component of exactly zero matches no branch, so both flags keep their previous
			// values.
			if(Vec.x > 0 && Vec.y > 0){
				Debug.Log ("第1象限");
				if(Vec.x > Vec.y){
					YSwipe = false;
					XSwipe = true;
				}else{
					YSwipe = true;
					XSwipe = false;
				}
			}else if(Vec.x < 0 && Vec.y > 0){
				Debug.Log ("第2象限");
				if(Vec.x*-1 > Vec.y){
					YSwipe = false;
					XSwipe = true;
				}else{
					YSwipe = true;
					XSwipe = false;
				}
			}else if(Vec.x < 0 && Vec.y < 0){
				Debug.Log ("第3象限");
				if(Vec.x*-1 > Vec.y*-1){
					YSwipe = false;
					XSwipe = true;
				}else{
					YSwipe = true;
					XSwipe = false;
				}
			}else if(Vec.x > 0 && Vec.y < 0){
				Debug.Log ("第4象限");
				if(Vec.x > Vec.y*-1){
					YSwipe = false;
					XSwipe = true;
				}else{
					YSwipe = true;
					XSwipe = false;
				}
			}
			}else{
				// A stationary pointer clears both flags, so the camera rotates only on frames
				// with movement.
				YSwipe = false;
				XSwipe = false;
			}

			if(YSwipe ){
			CamPos.transform.Rotate(Vec.y*2,0,0);
			}else if(XSwipe){
			CamRote.transform.Rotate(0,Vec.x*2,0);
			}
		}else if(Input.GetMouseButtonUp(0)){

		}
	}
}
