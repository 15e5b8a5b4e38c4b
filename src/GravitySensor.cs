/*
 * Each frame, wakes the ball's rigidbody while it is below tespos_Y, clears the manager's LifeFlg
 * once it drops under DeadPos, then plays "pocketIn" once when it enters a low bounded region.
 */
using UnityEngine;

public class GravitySensor : MonoBehaviour
{
		public int HitCunt;
    public RaycastHit[] GroundHit = new RaycastHit[5];

    private void Start()
    {
       manager = GetComponent<BallManager>();
    }

    private void Update()
    {
        if (transform.localPosition.y < tespos_Y)
        {
            // This passes only while localPosition.y exceeds DeadPos + 10, e.g. above -104 with
            // the default -114.
            if(transform.localPosition.y + -10f > DeadPos)
            {
               rigidbody.WakeUp();
            }
        }
        if(transform.position.y < DeadPos && manager.LifeFlg)
        {
          manager.LifeFlg = false;
          // Arms the sound once per fall; the flag is cleared after playing.
          SEShotAuthority = true;
        }
        if(SEShotAuthority == true)
        {
          if(transform.position.y < -318f && transform.position.x > -437f && transform.position.x < 437f && transform.position.z > -773f && transform.position.z < 773f)
          {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("pocketIn");
            SEShotAuthority = false;
          }
        }
        // HitCunt is reset to zero at the end of every frame.
        HitCunt = 0;
    }

    public float DeadPos = -114f;
    public float tespos_Y = 35f;

    private BallManager manager;
    private bool SEShotAuthority;
}
