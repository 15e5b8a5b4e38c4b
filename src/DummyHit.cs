/*
 * Decides each frame whether this object may be placed where it stands. InstallationOkFlg goes
 * false when the object overlaps any ball taken from GameMaster.BallObj, or, with AICollider on,
 * when it lies outside the rectangle |x| < 313, |z| < 646.
 */
using UnityEngine;

public class DummyHit : MonoBehaviour 
{
	public bool InstallationOkFlg;

	private GameObject[] ball=new GameObject[15];
	
	public bool AICollider;

	public bool EightBallSet;
	public bool StartActive;

	public GameMaster GameMaster;

	void Start () 
	{
		// Without EightBallSet it copies the 15 balls at BallObj indices 1 to 15; with it, all 16
		// from index 0.
		if (EightBallSet == false)
		{
			ball = new GameObject[15];
			for (int k = 14; k >= 0; k--)
			{
				ball[k] = GameMaster.BallObj[k+1];
			}
		}
		else
		{
			ball = new GameObject[16];
			for (int k = 15; k >= 0; k--)
			{
				ball[k] = GameMaster.BallObj[k];
			}
		}
		gameObject.SetActive (StartActive);
	}

	// Update is called once per frame
	void Update () 
	{
		bool blocked = false;

		if (AICollider == true)
		{
			if (gameObject.transform.position.x < 313 && gameObject.transform.position.x > -313 && gameObject.transform.position.z < 646 && gameObject.transform.position.z > -646)
			{
				blocked = false;
			}
			else
			{
				blocked = true;
			}
		}

		for (int i = 0; i <= ball.Length - 1; i++)
		{
			// Compares squared distance with the squared sum of radii, avoiding a square root, and
			// touching counts as blocked. Example: radii 25 and 25 give 2500, so centres 40 apart
			// (1600) block.
			if ((
				(gameObject.transform.position.x - ball [i].transform.position.x) * (gameObject.transform.position.x - ball [i].transform.position.x) +
				(gameObject.transform.position.y - ball [i].transform.position.y) * (gameObject.transform.position.y - ball [i].transform.position.y)+
				(gameObject.transform.position.z - ball [i].transform.position.z) * (gameObject.transform.position.z - ball [i].transform.position.z))
				<= (ball [i].GetComponent<SphereCollider>().radius + GetComponent<SphereCollider>().radius) * (ball [i].GetComponent<SphereCollider>().radius + GetComponent<SphereCollider>().radius))
			{
				blocked = true;
				Debug.Log ("ボール同士がHit");
			}
		}
		
		
		if (blocked)
		{
			InstallationOkFlg = false;
		}
		else
		{
			InstallationOkFlg = true;
		}
	}
}
