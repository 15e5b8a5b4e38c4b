/*
 * Each frame, moves this trail-rendering object onto the ball while the ball is alive and not
 * stopped, so the TrailRenderer draws its path; otherwise the object stays where it is.
 */
using UnityEngine;

public class LocusEffectsMaster : MonoBehaviour
{
	public BallManager BallManager;
	private TrailRenderer MyTrailRenderer;
	
	void Start ()
	{
		try{
			 MyTrailRenderer = gameObject.GetComponent<TrailRenderer>();
		}catch{
			 Debug.LogWarning("ボール軌跡エフェクトマスターオブジェクト内にトレイルレンダラーが入ってません。機能を停止させます");
			 gameObject.SetActive(false);
		}
	}
	
	void Update ()
	{
		if(!BallManager.StopBall && BallManager.LifeFlg){
			transform.position = new Vector3(BallManager.gameObject.transform.position.x, BallManager.gameObject.transform.position.y, BallManager.gameObject.transform.position.z);
		}else{
		}
	}
}
