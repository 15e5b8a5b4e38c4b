/*
 * Turns a mouse drag into a shot. A press that raycasts onto a non-"UI" object arms the gesture,
 * holding records the start point and then tracks the drag, and releasing starts a short timer.
 * Once WaitTime has passed, a drag longer than NotShotMaxDistance fires
 * BallShot.ShotInitialVelocity and AxisRotation and plays the shot sound; every path then resets
 * the gesture state. GameMaster or ChallengeMaster can veto a drag through their ShotFlg.
 */
using UnityEngine;
 
public class BallTouchManager : MonoBehaviour
{
	
	//タッチポイント位置保存用
	private Vector3[] mTouchPntPrev;
	
	//タッチした座標と差分のポイント位置保存用
	private Vector3[ , ] mTouchPnt;
	private Vector3[] mTouchDeltaPnt;

    public GameObject HitObjectLog;
	
	/// <summary>
	/// 0 means idle, 1 pressed on a non-UI object, 2 start point recorded and drag being tracked.
	/// </summary>
	public int TouchState;
	public Vector2 StartPos;
	public Vector2 swaipPos;
	public Vector2 Vec;
	public bool TouchFlg;

	public BallShot Shot;

	public float Distance;
    public float NotShotDistance;

	public float MaxDistance=150;
    public float NotShotMaxDistance = 100;

	public GameMaster GameMaster;
	public ChallengeMaster ChallengeMaster;

	public LayerMask Mask;

	public float Rad;
	
	public Camera myCamera;
	
	public float MinDistance;

	private Ray mRay;
	private RaycastHit mHitObj;
	
	public GameObject ArrowIcon;

    public GameObject LineManager;
	
	private float ShotRangeDistance;
	private float ShotDistancePercentage;

	public bool TouchDownFlg;
	public bool UITouch;

	public int ShotNumber;

	public bool RealLaunchTiming;

	private bool ShotBool;

	private float WaitTimer;
	private float WaitTime=0.05f;

	private bool missTouch=false;

	public GuidManager GuidManager;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{

		// Uses Distance from earlier frames; Clamp01 keeps the volume fraction within 0 to 1.
		ShotRangeDistance = Distance - MinDistance;
		
		ShotDistancePercentage = Mathf.Clamp01(ShotRangeDistance / MaxDistance);
		
        if (Input.GetMouseButtonDown(0))
        {
			TouchDownFlg = true;
            mRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(mRay, out mHitObj, Mathf.Infinity, Mask))
            {
				if (mHitObj.transform.gameObject.tag == "UI")
				{
					UITouch = true;
					TouchState = 0;
					TouchFlg = false;
					ArrowIcon.renderer.enabled = false;
                    LineManager.SetActive(false);
				}
				else
				{
					// TouchFlg stops repeated presses from advancing TouchState before the reset.
					if (TouchFlg == false)
					{
						TouchState=TouchState + 1;
						TouchFlg = true;
					}
				}


			}
	
        }
        
        
        
        if (Input.GetMouseButton(0))
        {
			
			// A drag while either master refuses shots sets missTouch; the next release clears it
			// and fires nothing.
			if (GameMaster != null)
			{
				if (GameMaster.ShotFlg == false)
				{
					missTouch = true;
					return;
				}
			}

			if (ChallengeMaster != null)
			{
				if (ChallengeMaster.ShotFlg == false)
				{
					missTouch = true;
					return;
				}
			}

			if (missTouch)
			{
				return;
			}
            if (UITouch == false)
			{

				switch (TouchState)
				{
					case 1 :
						StartPos = Input.mousePosition;
						TouchState = TouchState + 1;
						break;
					
					case 2 :
						swaipPos = Input.mousePosition;
						// Vec points opposite the drag, so pulling back shoots forward.
						Vec = (swaipPos - StartPos).normalized*-1;
                    
                        NotShotDistance = Vector2.Distance(swaipPos, StartPos);
                        // The first NotShotMaxDistance pixels are a dead zone. With the default
                        // 100 and MaxDistance 150, a 180-pixel drag gives 80 + 10.5 = 90.5, and a
                        // 300-pixel drag is capped at 150.
                        if (NotShotDistance >= NotShotMaxDistance)
                        {
                            LineManager.SetActive(true);
                            Distance = Vector2.Distance(swaipPos, StartPos) - NotShotMaxDistance;
                            Distance = Mathf.Min(Distance+10.5f, MaxDistance);
                        }
                        else
                        {
                            Distance = 0;
                            LineManager.SetActive(false);
                        }

						// Angle in degrees, measured from the screen's up axis and positive toward
						// the right.
						Rad=Mathf.Atan2(swaipPos.x - StartPos.x, swaipPos.y - StartPos.y) * (180 / Mathf.PI);
                    
						break;
				}
			}

        }
		else if(Input.GetMouseButtonUp(0))
		{
			if (ShotBool == false)
			{
				if (missTouch)
				{
					missTouch = false;
					return;
				}
				ShotBool = true;
			}
        }

		if (ShotBool)
		{
			WaitTimer += Time.deltaTime;

			if (WaitTimer >= WaitTime)
			{
				// RealLaunchTiming is only ever set true in this class, so no later shot fires
				// from here while it stays true.
				if (UITouch == false && RealLaunchTiming == false && NotShotDistance >= NotShotMaxDistance)
				{
					Debug.Log ("ショット開始");
					RealLaunchTiming = true;
					TouchDownFlg = false;
					
					// Both calls get the same value: the drag distance less MinDistance × 0.8.
					Shot.ShotInitialVelocity (Vec, Distance - (MinDistance * 0.8f));
					Shot.AxisRotation (Distance - (MinDistance * 0.8f));
					
					SeVolumeSet ();
					audio.PlayOneShot (audio.clip);
					
					ShotNumber ++;
					
					ArrowIcon.renderer.enabled = false;
					LineManager.SetActive(false);
					if (ChallengeMaster != null)
					{
						ChallengeMaster.ShotFlg = false;
					}
				}
				// The reset runs whether or not a shot fired, ready for the next press.
				NotShotDistance = 0;
				UITouch = false;
				TouchFlg = false;
				TouchState = 0;
				WaitTimer = 0;
				ShotBool = false;
			}
		}
    }

	/// <summary>
	/// Volume scales with drag strength and the stored "SeVolume" preference (default 1); e.g. a
	/// 0.6 fraction at full preference gives 0.6.
	/// </summary>
	public void SeVolumeSet ()
	{
		audio.volume = 1 * ShotDistancePercentage * PlayerPrefs.GetFloat ("SeVolume", 1);
	}
}
