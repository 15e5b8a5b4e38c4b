/*
 * Turns on the hole objects chosen by a bit mask: each of bits 0 to 5 activates SelectHoleObj at
 * the same index and logs a label.
 */
using UnityEngine;

public class SelectHole : MonoBehaviour
{
    public GameObject[] SelectHoleObj = new GameObject[6];

    public LayerMask a;

	public void Init (int holeMask)
	{
	    // Only activates; clear bits leave objects as they are, and bits above 5 are ignored. Mask
	    // 5 turns on entries 0 and 2.
	    if ((holeMask & (1 << 0)) != 0)
	    {
	        SelectHoleObj[0].SetActive(true);
            Debug.Log("左おく");
	    }
	    if ((holeMask & (1 << 1)) != 0)
	    {
	        SelectHoleObj[1].SetActive(true);
            Debug.Log("左");
	    }
	    if ((holeMask & (1 << 2)) != 0)
	    {
	        SelectHoleObj[2].SetActive(true);
            Debug.Log("左まえ");
	    }
	    if ((holeMask & (1 << 3)) != 0)
	    {
	        SelectHoleObj[3].SetActive(true);
            Debug.Log("右おく");
        }
	    if ((holeMask & (1 << 4)) != 0)
	    {
	        SelectHoleObj[4].SetActive(true);
            Debug.Log("右");
	    }
	    if ((holeMask & (1 << 5)) != 0)
	    {
	        SelectHoleObj[5].SetActive(true);
            Debug.Log("右まえ");
	    }
	}
}
