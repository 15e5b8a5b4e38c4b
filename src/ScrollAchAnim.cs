/*
 * Fades TargetSprite as this object moves away from OriginPosObj, keeping the sprite's own RGB and
 * changing only its alpha. XY_Change picks the x axis, the z axis or the x–z plane.
 */
using UnityEngine; using System.Collections;

public class ScrollAchAnim : MonoBehaviour 
{
	public tk2dSprite TargetSprite; 
	public GameObject OriginPosObj; 
	public int XY_Change; 
	private float Ach; 
	private float Distanse; 
	public float Percentage = 150;

	void Start () 
	{

	}
	
	void Update () 
	{
		switch(XY_Change)
		{
			case 0:
				Distanse = Vector2.Distance( new Vector2( this.transform.position.x, 0 ), new Vector2( OriginPosObj.transform.transform.position.x, 0 ) );
				break;

			case 1:
				Distanse = Vector2.Distance( new Vector2( 0, this.transform.position.z ), new Vector2( 0, OriginPosObj.transform.transform.position.z ) );
				break;

			case 2:
				Distanse = Vector2.Distance( new Vector2( this.transform.position.x, this.transform.position.z ), new Vector2( OriginPosObj.transform.transform.position.x, OriginPosObj.transform.transform.position.z ) );
				break;
		}

		TargetSprite.color = new Color( TargetSprite.color.r, TargetSprite.color.g, TargetSprite.color.b, Ach );
		// Ach starts at 0, so the first frame is transparent; e.g. distance 30 with Percentage 150
		// gives 0.8.
		Ach = 1.0f - Distanse/Percentage; 
	}
}
