/*
 * Controls the shot ball's physics after a swipe. BallTouchManager calls ShotInitialVelocity and
 * then AxisRotation with the same distance, and both read the shot type from
 * BallControlUIMaster.MasterGyroType. Each Update retunes the wall material's friction and the
 * ball's physic material for that type, pulls a jump shot down until it touches the floor, and
 * samples the ball's speed until it strikes another ball. OnCollisionEnter records floor, frame
 * and wall contacts. On a ball contact it calls CollisionChangeParameter, which compares the speed
 * sampled before the hit with the speed after it to decide how much to damp the shot ball.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class BallShot : MonoBehaviour 
{
	public  float ballRightSpeed=50;

	public BallManager BallManager;

	private Vector3 VecLog;

	/// <summary>
	/// Set by CollisionChangeParameter on the first ball contact. While it is true, Update stops
	/// sampling ballVelocity and VecLog, so both keep their pre-hit values until
	/// GameMaster.ShotChanceFlg, or a missing GameMaster, clears it.
	/// </summary>
	[SerializeField]private bool ShotBallHit = false;

	private int cnt;

	public GameMaster GameMaster;

	public BallControlUIMaster BallControlUIMaster;

	/// <summary>
	/// Speed sampled every frame before a ball hit, as the reference for CollisionChangeParameter.
	/// </summary>
	private float ballVelocity = 0;

	/// <summary>
	/// BallControlUIMaster.MasterGyroType is cast straight to this enum, so its integer values must
	/// match these.
	/// </summary>
	public enum ShotType
	{
		NORMAL_SHOT   = 0,
		R_CENTER_SHOT = 1,
		L_CENTER_SHOT = 2,
		PUSH_SHOT     = 3,
		BACK_SHOT     = 4,
		L_UP_SHOT     = 5,
		R_UP_SHOT     = 6,
		L_DOWN_SHOT   = 7,
		R_DOWN_SHOT   = 8,
		JUMP_SHOT     = 9,
	}

	public ShotType shotType;

	private float ballBendStrength = 1;

	private float ballDecreaseSpeed = 27f;

	public bool WallHit = false;

	private Vector3 ballVec=Vector3.zero;

	public Vector3 dir = Vector3.zero;

	public Camera BallCam;

	private Vector3 ShotVecLog;

	/// <summary>
	/// Lets the 0.9 damping on a jump shot's first floor landing run once per shot;
	/// ShotInitialVelocity resets it.
	/// </summary>
	private bool FloorHitRunOnce;

	private bool frameTouch;

	//床接触
	private bool FloorHit;

	private SphereCollider myColider;

	public PhysicMaterial NormalBallMaterial;

	public PhysicMaterial JumpBallMaterial;

	/// <summary>
	/// Counts Wall contacts for side and diagonal shots, capped at 2 and reset with each shot;
	/// reaching 2 restores the normal wall friction.
	/// </summary>
	private int WallHitCnt;

	public PhysicMaterial WallPhysicMaterial;

	public float NomalDynamicFriction = 0.05f;

	public float SideRoteDynamicFriction = 0.5f;

	void Start () 
	{
		FloorHit = false;
		BallManager = GetComponent<BallManager> ();
		myColider = GetComponent<SphereCollider> ();
	}

	void Update () 
	{
		// Side and diagonal shots keep the higher SideRoteDynamicFriction on the wall material for
		// their first two cushion contacts, then fall back to NomalDynamicFriction; every other
		// type uses the normal value.
		switch (shotType)
		{
			case ShotType.R_CENTER_SHOT :  
			case ShotType.L_CENTER_SHOT : 
			case ShotType.L_UP_SHOT : 
			case ShotType.R_UP_SHOT : 
			case ShotType.L_DOWN_SHOT : 
			case ShotType.R_DOWN_SHOT : 
				if (WallHitCnt >= 2) 
				{
					WallPhysicMaterial.dynamicFriction = NomalDynamicFriction;
				} 
				else 
				{
					WallPhysicMaterial.dynamicFriction = SideRoteDynamicFriction;
				}
				break;
			case ShotType.NORMAL_SHOT :
			case ShotType.PUSH_SHOT :
			case ShotType.BACK_SHOT :	
			case ShotType.JUMP_SHOT :
				WallPhysicMaterial.dynamicFriction = NomalDynamicFriction;
				break;
		}
		if (shotType == ShotType.JUMP_SHOT)
		{
			// Until a "Yuka" contact sets FloorHit, a jump shot loses 50 units of vertical speed
			// every frame on top of gravity, so the extra pull depends on frame rate.
			if (FloorHit == false)
				rigidbody.velocity = new Vector3 (rigidbody.velocity.x, rigidbody.velocity.y - 50f, rigidbody.velocity.z);
			
			// Inside the rectangle |x| < 374, |z| < 712 the ball uses the normal material, and
			// outside it keeps the jump material; on the first frame inside after landing, all
			// three velocity components are scaled by 0.9 once.
			if (transform.position.x > -374f && transform.position.x < 374)
			{
				if (transform.position.z > -712f && transform.position.z < 712)
				{
					if (FloorHitRunOnce == false && FloorHit == true)
					{
						rigidbody.velocity = new Vector3 (rigidbody.velocity.x*0.9f, rigidbody.velocity.y*0.9f, rigidbody.velocity.z*0.9f);
						FloorHitRunOnce = true;
						Debug.Log ("力は緩めた");
					}
					else
					{
						Debug.Log ("力は緩めていない");
					}
					collider.material = NormalBallMaterial;
				}
				else
				{
					collider.material = JumpBallMaterial;
				}
			}
			else
			{
				collider.material = JumpBallMaterial;
			}
		}
		else
		{
			// A non-jump shot reverts to the normal material every frame.
			collider.material = NormalBallMaterial;
		}
		//JUMP時のスケール
		JumpScale ();		

		if (ShotBallHit == false)
		{
			ballVelocity = rigidbody.velocity.magnitude;
		}
		//ボールをSootした時にフラグを初期化する
		if(GameMaster != null)
		{
			// While the game master offers a new shot chance, the hit flag and cnt reset each
			// frame, so the next shot samples its speed again.
			if(GameMaster.ShotChanceFlg)
			{
				cnt=0;
				ShotBallHit=false;
			}
		}
		// Without a GameMaster the hit flag clears every frame, so each ball contact compares
		// against the speed sampled in the frame before it.
		if(GameMaster==null)
		{
			ShotBallHit=false;
		}

		if (ShotBallHit == false)
		{
			// VecLog follows BallManager.diff only until the first ball hit, then holds its last
			// value.
			VecLog = BallManager.diff;
		}
	}

	/// <summary>
	/// Sets the launch velocity directly rather than adding force: horizontal speed is Distance
	/// times a per-type factor along Vec, which the caller passes as a unit vector. Example: a
	/// normal shot with Distance 100 and Vec (0, 1) gets 15.4 × 100 × 1.14 = 1755.6 along z. Only
	/// JUMP_SHOT keeps the default factor 10.5, because every other type has its own branch.
	/// </summary>
	public void ShotInitialVelocity (Vector2 Vec, float Distance)
	{
		// Reset so each new side shot gets the higher wall friction again.
		WallHitCnt = 0;
		shotType = (ShotType)BallControlUIMaster.MasterGyroType;
		ballVec=new Vector3(Vec.x,0,Vec.y).normalized;
		Vector3 FVec = new Vector3 (10.5f *(Distance * 1f )* Vec.x, 0 , 10.5f * ( Distance * 1f )* Vec.y);
		if (shotType == ShotType.NORMAL_SHOT)
		{
			FVec = new Vector3 (15.4f *(Distance * 1.14f) * Vec.x, 0 , 15.4f * ( Distance * 1.14f) * Vec.y);
			Debug.Log("ノーマル" + 12f * Distance);
		}
		else if (shotType == ShotType.PUSH_SHOT || shotType == ShotType.R_CENTER_SHOT ||shotType == ShotType.L_CENTER_SHOT) 
		{
			FVec = new Vector3 (12.1f *Distance *1.2f * Vec.x, 0 ,12.1f * Distance*1.2f* Vec.y);
			Debug.Log("前・右・左" + 11.457f * Distance);
		}
		else if(shotType == ShotType.L_UP_SHOT || shotType == ShotType.R_UP_SHOT)
		{
			FVec = new Vector3 (11.9394f *Distance *1.2f * Vec.x, 0 ,11.9394f * Distance*1.2f* Vec.y);
			Debug.Log("右前・左前" + 10.854f*Distance);
		}
		else if(shotType == ShotType.L_DOWN_SHOT || shotType == ShotType.R_DOWN_SHOT)
		{
			FVec = new Vector3 (9.9495f *Distance *1.2f * Vec.x, 0 , 9.9495f * Distance*1.2f* Vec.y);
			Debug.Log("右後・左後" + 9.045f * Distance);
		}
		else if (shotType == ShotType.BACK_SHOT) 
		{
			FVec = new Vector3 (9.2862f *Distance *0.9f * Vec.x, 0 , 9.2862f * Distance*0.9f* Vec.y);
			Debug.Log("後" + 8.442f * Distance);
		}

		// A jump shot also gets an upward component that depends on gravity and is clamped. With
		// gravity.y at -900, Distance 100 gives 1350, clamped to 800; otherwise it gives 4000,
		// clamped to 850. Its floor and frame flags reset here so Update pulls it down again.
		if (shotType == ShotType.JUMP_SHOT)
		{
			FloorHitRunOnce = false;
			frameTouch = false;
			FloorHit = false;
			if (Physics.gravity.y == -900f)
			{
				FVec.y = Distance * 13.5f;
			}
			else
			{
				FVec.y = Distance * 40;
			}
			FVec.x /= 1f;
			FVec.z /= 1f;
			if (Physics.gravity.y == -900f)
			{
				FVec.y = Mathf.Clamp (FVec.y, 200 , 800 );
			}
			else
			{
				FVec.y = Mathf.Clamp (FVec.y, 200 , 850 );
			}
		}

		// Waking the rigidbody makes a sleeping ball respond to the velocity assigned next.
		rigidbody.WakeUp ();
		rigidbody.velocity = FVec;
		BallManager.StopBall = false;
	}


	void OnCollisionEnter (Collision collision) 
	{
		// Floor and frame contacts are recorded only for jump shots.
		if (shotType == ShotType.JUMP_SHOT)
		{
			if (collision.gameObject.tag == "Frame_Corner" || collision.gameObject.tag == "Frame_Center" || collision.gameObject.tag == "Frame")
			{
				frameTouch = true;
			}
			if (collision.gameObject.tag == "Yuka")
			{
				FloorHit = true;
			}
		}

		// Wall contacts are counted only for side and diagonal shots, which feed the friction
		// switch in Update.
		if(collision.gameObject.tag=="Wall")
		{
			
			Debug.Log ("クッションにHit");
			switch (shotType)
			{
				case ShotType.R_CENTER_SHOT :  
				case ShotType.L_CENTER_SHOT : 
				case ShotType.L_UP_SHOT : 
				case ShotType.R_UP_SHOT : 
				case ShotType.L_DOWN_SHOT : 
				case ShotType.R_DOWN_SHOT : 
					if (WallHitCnt < 2)
					{
						WallHitCnt++;
					}

					break;
			}
		}

		// On striking another ball, the shot ball's vertical speed is zeroed first, then
		// CollisionChangeParameter adjusts both balls.
		if (collision.gameObject.tag == "Ball")
		{
			Debug.Log ("ボールと接触");

			rigidbody.velocity=new Vector3(rigidbody.velocity.x,0,rigidbody.velocity.z);

			CollisionChangeParameter (collision.gameObject);
		}
	}

	/// <summary>
	/// Adds spin as an acceleration torque, so the ball's mass does not matter. The axis is a
	/// camera-local direction turned into world space by BallCam, scaled by RotForceVal × Distance.
	/// Example: R_CENTER_SHOT with Distance 100 spins about the camera's down axis with 65.26 × 100
	/// = 6526, and L_CENTER_SHOT uses the up axis. In the "challenge" scene, side and diagonal
	/// shots drop to 53 and PUSH_SHOT to 35, while BACK_SHOT stays at 100.
	/// </summary>
	public void AxisRotation (float Distance)
	{
		float RotForceVal = 40f;
		shotType = (ShotType)BallControlUIMaster.MasterGyroType;
		switch (shotType)
		{
			//右
			case ShotType.R_CENTER_SHOT :   
				Debug.Log("右設定");
				ShotVecLog = BallCam.transform.TransformDirection(new Vector3(0,-0.5f,0).normalized);
				RotForceVal = 65.26f;
				if (Application.loadedLevelName == "challenge")
				{
					RotForceVal = 53;
				}

				break;
			case ShotType.R_UP_SHOT :   
				ShotVecLog = BallCam.transform.TransformDirection(new Vector3(0.5f,-1f,0).normalized);
				RotForceVal = 65.26f;
				if (Application.loadedLevelName == "challenge")
				{
					RotForceVal = 53;
				}

				break;
			case ShotType.R_DOWN_SHOT :   
				ShotVecLog = BallCam.transform.TransformDirection(new Vector3(-1f,-0.5f,0).normalized);
				RotForceVal = 80;
				if (Application.loadedLevelName == "challenge")
				{
					RotForceVal = 53;
				}

				break;

			//左
			case ShotType.L_CENTER_SHOT :   
				ShotVecLog = BallCam.transform.TransformDirection(new Vector3(0,1,0).normalized);
				RotForceVal = 65.26f;
				if (Application.loadedLevelName == "challenge")
				{
					RotForceVal = 53;
				}

				break;
			case ShotType.L_UP_SHOT :   
				ShotVecLog = BallCam.transform.TransformDirection(new Vector3(0.5f,1f,0).normalized);
				RotForceVal = 65.26f;
				if (Application.loadedLevelName == "challenge")
				{
					RotForceVal = 53;
				}

				break;
			case ShotType.L_DOWN_SHOT :   
				ShotVecLog = BallCam.transform.TransformDirection(new Vector3(-1f,0.5f,0).normalized);
				RotForceVal = 80;
				if (Application.loadedLevelName == "challenge")
				{
					RotForceVal = 53;
				}

				break;
			case ShotType.BACK_SHOT :
				Debug.Log("後ろ設定");
				ShotVecLog = BallCam.transform.TransformDirection(Vector3.left);
				Debug.Log ("後ろを引いた時の生のDistance:" + Distance);
				RotForceVal = 100;
				if (Application.loadedLevelName == "challenge")
				{
					RotForceVal = 100;
				}
		
				break;
			case ShotType.PUSH_SHOT :
				Debug.Log("前設定");
				ShotVecLog = BallCam.transform.TransformDirection(new Vector3(Vector3.right.x*1f, Vector3.right.y * 1f, Vector3.right.z * 1f));
				RotForceVal = 36.9f;
				if (Application.loadedLevelName == "challenge")
				{
					RotForceVal = 35;
				}
		

				break;

			case ShotType.JUMP_SHOT:
				Debug.Log("ジャンプ設定");
				ShotVecLog = BallCam.transform.TransformDirection(Vector3.left);
				RotForceVal = 30;
				break;

			// Transforming Vector3.zero gives a zero axis, so a normal shot gets no torque
			// whatever RotForceVal is.
			case ShotType.NORMAL_SHOT :
				ShotVecLog = BallCam.transform.TransformDirection(Vector3.zero);
				RotForceVal = 40;
				break;


		}
		rigidbody.AddTorque(ShotVecLog * RotForceVal * Distance, ForceMode.Acceleration);
	}


	/// <summary>
	/// Pushes the struck ball downward at -100 vertical speed, then damps the shot ball by type. A
	/// back reaction fires when the shot ball lost more than half its sampled speed. With
	/// ballVelocity 400 and 150 after the hit, diff 250 &gt; 200 and a normal shot drops to 15; at
	/// 300 after, diff 100 fails and it keeps 0.9, giving 270.
	/// </summary>
	public void CollisionChangeParameter (GameObject HitObj)
	{
		HitObj.rigidbody.velocity = new Vector3(HitObj.rigidbody.velocity.x ,-100f , HitObj.rigidbody.velocity.z);
		switch (shotType)
		{
			case ShotType.NORMAL_SHOT :
				ShotBallHit = true;
				float diff = ballVelocity - rigidbody.velocity.magnitude;
				if (diff > ballVelocity / 2)
				{
					rigidbody.velocity = rigidbody.velocity * 0.1f;
					Debug.Log ("バック発動");
				}
				else
				{
					Debug.Log ("バック不発");
					rigidbody.velocity = rigidbody.velocity*0.9f;
				}
				break;

			case ShotType.R_CENTER_SHOT :
			case ShotType.L_CENTER_SHOT :
				ShotBallHit = true;
				diff = ballVelocity - rigidbody.velocity.magnitude;
				if (diff > ballVelocity / 2)
				{
					rigidbody.velocity = rigidbody.velocity * 0.6f;
					Debug.Log ("バック発動");
				}
				else
				{
					Debug.Log ("バック不発");
					rigidbody.velocity = rigidbody.velocity*0.9f;
				}
				break;

			case ShotType.L_UP_SHOT :
			case ShotType.R_UP_SHOT :
				ShotBallHit = true;
				diff = ballVelocity - rigidbody.velocity.magnitude;
				if (diff > ballVelocity / 2)
				{
					rigidbody.velocity = rigidbody.velocity * 0.125f;
					Debug.Log ("バック発動");
				}
				else
				{
					Debug.Log ("バック不発");
					rigidbody.velocity = rigidbody.velocity * 0.9f;
				}
				break;

			// Down-diagonal shots apply 0.9 after either branch, so a back reaction leaves 0.5 ×
			// 0.9 = 0.45 of the speed.
			case ShotType.L_DOWN_SHOT :
			case ShotType.R_DOWN_SHOT :
				ShotBallHit = true;
				diff = ballVelocity - rigidbody.velocity.magnitude;
				if (diff > ballVelocity / 2)
				{
					rigidbody.velocity = rigidbody.velocity * 0.5f;
					Debug.Log ("バック発動");
				}
				else
				{
					Debug.Log ("バック不発");
				}
				rigidbody.velocity = rigidbody.velocity * 0.9f;
				break;


			// A jump shot's back reaction nearly stops the ball, keeping 0.0005 of its speed.
			case ShotType.JUMP_SHOT:
				ShotBallHit = true;
				diff = ballVelocity - rigidbody.velocity.magnitude;
				if (diff > ballVelocity / 2)
				{
					rigidbody.velocity = rigidbody.velocity * 0.0005f;
					Debug.Log ("ジャンプバック発動");
				}
				else
				{
					Debug.Log ("バック不発");
					rigidbody.velocity = rigidbody.velocity*0.9f;
				}

				break;

			case ShotType.BACK_SHOT:
				ShotBallHit = true;
				diff = ballVelocity - rigidbody.velocity.magnitude;
				if (diff > ballVelocity / 2)
				{
					rigidbody.velocity = rigidbody.velocity * 0.8f;
					Debug.Log ("バック発動");
				}
				else
				{
					Debug.Log ("バック不発");
					rigidbody.velocity = rigidbody.velocity*0.9f;
				}
				break;

			case ShotType.PUSH_SHOT:
				ShotBallHit = true;
				diff = ballVelocity - rigidbody.velocity.magnitude;
				if (diff > ballVelocity / 2)
				{
					rigidbody.velocity = rigidbody.velocity * 0.1f;
					Debug.Log ("バック発動");
				}
				else
				{
					Debug.Log ("バック不発");
					rigidbody.velocity = rigidbody.velocity*0.9f;
				}
				break;
		}

	}

	/// <summary>
	/// Called every frame from Update, so the sphere collider radius is forced back to 25 whatever
	/// the inspector sets.
	/// </summary>
	public void JumpScale ()
	{
		myColider.radius = 25f;
	}
}
