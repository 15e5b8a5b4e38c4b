/*
 * Fades a group of sprites and text meshes together as this object moves away from OriginPosObj,
 * using the same distance-to-alpha rule as the single-sprite scripts; Start primes the alpha so
 * the first frame is fully opaque.
 */
using UnityEngine; using System.Collections;

public class MultipleScrollAchAnim : MonoBehaviour 
{
	public tk2dSprite[] AnimSprite; 
	public TextMesh[] AnimText; 
	public GameObject OriginPosObj; 
	public int XY_Change; 
	private float Ach; 
	private float Distanse; 
	public float Percentage = 150;

	void Start () 
	{
		Ach = 1; 
		// Start measures along x whatever XY_Change is, and Update measures again each frame.
		Distanse = Vector2.Distance( new Vector2( this.transform.position.x, 0 ), new Vector2( OriginPosObj.transform.transform.position.x, 0 ) );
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

		if( AnimSprite.Length > 0 )
		{
			for( int i = AnimSprite.Length; i > 0; i-- )
			{
				AnimSprite[ i - 1 ].color = new Color( 255.0f, 255.0f, 255.0f, Ach );
			}
		}

		if( AnimText.Length > 0 )
		{
			for( int i = AnimText.Length; i > 0; i-- )
			{
				AnimText[ i - 1 ].color = new Color( 255.0f, 255.0f, 255.0f, Ach );
			}
		}

		// Ach is computed after the colors are set, so each frame shows the alpha from the frame
		// before, e.g. distance 30 with Percentage 150 shows 0.8 on the next frame.
		Ach = 1.0f - ( Distanse / Percentage ); 
	}
}
