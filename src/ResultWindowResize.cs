/*
 * Animates this object's scale frame by frame: ResizeState picks open (1) or close (2), AnimState
 * tracks the grow-then-shrink phase, and AminEnd is raised when the animation settles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultWindowResize : MonoBehaviour
{
	public int ResizeState;
	public int AnimState;
	public bool AminEnd;

	// Update is called once per frame
	void Update ()
	{
		switch (ResizeState) {
		case 0://何もなし
			// Returning to idle resets the phase, so the next open or close starts by growing.
			AnimState = 0;
			break;
		case 1://Open

			switch(AnimState)
			{
			case 0:
				transform.localScale += new Vector3(0.1f,0.1f,0);

				// Steps are per frame, not per second: from scale 0, about twelve 0.1 steps reach
				// the 1.2 peak.
				if(transform.localScale.x >= 1.2f)
				if(transform.localScale.y >= 1.2f)
				{
					transform.localScale = new Vector3(1.2f,1.2f,1.2f);
					AnimState = 1;
				}
				break;

			case 1:
				transform.localScale -= new Vector3(0.02f,0.02f,0);
				if(transform.localScale.x <= 1)
				if(transform.localScale.y <= 1){
					transform.localScale = new Vector3(1,1,1);
					AminEnd = true;
					ResizeState = 0;
				}
				break;
			}
			break;
		case 2://Close
			switch(AnimState)
			{
				case 0:
					transform.localScale += new Vector3(0.02f,0.02f,0);
					
					if(transform.localScale.x >= 1.2f)
						if(transform.localScale.y >= 1.2f)
					{
						transform.localScale = new Vector3(1.2f,1.2f,1);
						AnimState = 1;
					}
					break;
					
				case 1:
					transform.localScale -= new Vector3(0.1f,0.1f,0);
					if(transform.localScale.x <= 0)
						if(transform.localScale.y <= 0){
						transform.localScale = new Vector3(0,0,0);
						AminEnd = true;
						ResizeState = 0;
					}
					break;
			}
			break;
		}
	}
}
