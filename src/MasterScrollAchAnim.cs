/*
 * Fades TargetSprite according to how far MasterObject has moved from OriginPosObj, so one
 * object's offset can drive another object's sprite. XY_Change picks the x axis (0), the z axis
 * (1) or the x–z plane (2).
 */
using UnityEngine; using System.Collections;

public class MasterScrollAchAnim : MonoBehaviour 
{
	public tk2dSprite TargetSprite; 
	public GameObject MasterObject; 
	public GameObject OriginPosObj; 
	public int XY_Change; 
	private float Ach; 
	private float Distanse; 
	public float Percentage = 150;

	void Update () 
	{
		switch(XY_Change)
		{
			case 0:
				Distanse = Vector2.Distance( new Vector2( MasterObject.transform.position.x, 0 ), new Vector2( OriginPosObj.transform.transform.position.x, 0 ) );
				break;

			case 1:
				Distanse = Vector2.Distance( new Vector2( 0, MasterObject.transform.position.z ), new Vector2( 0, OriginPosObj.transform.transform.position.z ) );
				break;

			case 2:
				Distanse = Vector2.Distance( new Vector2( MasterObject.transform.position.x, MasterObject.transform.position.z ), new Vector2( OriginPosObj.transform.transform.position.x, OriginPosObj.transform.transform.position.z ) );
				break;
		}

		TargetSprite.color = new Color( 255.0f, 255.0f, 255.0f, Ach );
		// Alpha is 1 at the origin and 0.5 at distance 75 with the default Percentage of 150, and
		// drops below zero past 150; the color is set on the next frame.
		Ach = 1.0f - Distanse/Percentage; 
	}
	
}
