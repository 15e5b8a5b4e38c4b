using UnityEngine;

/// <summary>
/// Hides this object's renderer once Splitemove has arrived at a target other than ActivObj and
/// shows it in all other cases; names are compared, not references. The object stays active, so
/// this check keeps running while it is hidden.
/// </summary>
public class MoveObjSetActivChek : MonoBehaviour
{
	
	public Splitemove Splitemove;
	public GameObject ActivObj;
	
	void  Update()
	{
		if(!(Splitemove.target.name == this.ActivObj.name) && Splitemove.ArrivalFlg == true)
		{
			this.renderer.enabled = false;
		}else{
			this.renderer.enabled = true;
		}
	}
}
