/*
 * Each frame, copies this object's tk2dSprite alpha onto the listed child sprites and text meshes,
 * keeping their own RGB, so the children fade with it.
 */
using UnityEngine;

public class FirstStartHelpAchAnim : MonoBehaviour
{
	tk2dSprite MySprite;

	float ParentAch;
	/// <summary>
	/// Last alpha sent to the children; it starts at 0, so a parent already at alpha 0 triggers no
	/// first copy.
	/// </summary>
	float ChildrenAch;

	public tk2dSprite[] ChildrenSprite;
	public TextMesh[] ChildrenTextMesh;
	
	// Use this for initialization
	void Start ()
	{
	
		MySprite = gameObject.GetComponent<tk2dSprite>();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		ParentAch = MySprite.color.a;
		
		// Writes only when the alpha changes, e.g. from 1 to 0.5.
		if ( ParentAch != ChildrenAch )
		{
			ChildrenAch = ParentAch;
			
			if ( ChildrenSprite.Length != 0 )
			{
				for ( int j = ChildrenSprite.Length - 1; j >= 0; j-- )
				{
					// A new Color is built because Color is a struct and the color property
					// returns a copy.
					ChildrenSprite[j].color = new Color( ChildrenSprite[j].color.r , ChildrenSprite[j].color.g , ChildrenSprite[j].color.b , ChildrenAch );
				}
			}
			
			if ( ChildrenTextMesh.Length > 0 )
			{
				for ( int i = ChildrenTextMesh.Length - 1; i >= 0 ; i-- )
				{
					Debug.Log("入ってる");
					Debug.Log("ChildrenTextMeshLen:" + i );
					ChildrenTextMesh[i].color = new Color( ChildrenTextMesh[i].color.r , ChildrenTextMesh[i].color.g , ChildrenTextMesh[i].color.b , ChildrenAch );
				}
			}
			
		}
		
	}
}
