/*
 * Animates a bounce on the object's scale each frame: shrinks x and y, snaps to 0.8, then grows
 * back to 1 and sets AminEnd.
 */
using UnityEngine;

public class ClearTextResize : MonoBehaviour {

	public int ResizeState;
	public bool AminEnd;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
			// Any state other than 0 or 1, such as the final 2, leaves the scale unchanged.
			switch (ResizeState)
			{
			
				case 0:
					//resize
					transform.localScale -= new Vector3 (0.2F,0.2F,0);
					
					if(transform.localScale.x <= 0.6f)
						if(transform.localScale.y <= 0.6f)
						{
							transform.localScale = new Vector3(0.8f,0.8f,0.8f);
							ResizeState = 1;
						}
				break;
				
				case 1:
					//resize
					transform.localScale += new Vector3(0.05f,0.05f,0.05f);
					
					if(transform.localScale.x >= 1)
						if(transform.localScale.y >= 1)
						{
							transform.localScale = new Vector3(1f,1f,1f);
							AminEnd = true;
							ResizeState = 2;
						}
				break;
			}
	
	}
}
