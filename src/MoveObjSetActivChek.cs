using UnityEngine;

/// <summary>
/// Hides this object once Splitemove has arrived at a target other than ActivObj and shows it in
/// all other cases; names are compared, not references.
/// </summary>
public class MoveObjSetActivChek : MonoBehaviour
{
	
	public Splitemove Splitemove;
	public GameObject ActivObj;
	
	void  Update()
	{
		if(!(Splitemove.target.name == this.ActivObj.name) && Splitemove.ArrivalFlg == true)
		{
			this.gameObject.SetActive(false);
		}else{
			this.gameObject.SetActive(true);
		}
	}
}
