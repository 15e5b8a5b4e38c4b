/*
 * Shows its mesh at the position of the second LifeObj entry only in game type 0 while a shot is
 * allowed, and hides it otherwise.
 */
using UnityEngine;

public class MaercerPos : MonoBehaviour
{
	public GameMaster GameMaster;
	public SpriteRenderer MaercerRenderer;
	private MeshRenderer Rend;
	
	void Start()
	{
		Rend = gameObject.GetComponent<MeshRenderer>();
	}
	
	void Update()
	{
		if(GameMaster.LifeObj.Count > 1 && GameMaster.LifeObj[1] != null && GameMaster.GameTypeNumber == 0 && GameMaster.ShotFlg){
			Rend.enabled = true;
			transform.position = GameMaster.LifeObj[1].transform.position;
		}else{
			Rend.enabled = false;
		}
	}
}
