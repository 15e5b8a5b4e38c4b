/*
 * Drives the title screen. While TitleState is 0, the public Switch flag is applied to every menu
 * button each frame. SelectWindowMoveUpDown retargets the select window and back-button movers: 0
 * sends both to their end positions and 1 returns both to their start positions.
 */
using UnityEngine;

public class NewTitleMaster : MonoBehaviour
{ 
	private int TitleState;
	public Splitemove SelectWindowMove;
	public GameObject TitleButtonStartPos;
	public GameObject TitleButtonEndPos;
	public Splitemove BuckButtonMove;
	public GameObject BuckButtonStartPos;
	public GameObject BuckButtonEndPos;
	public bool Switch;
	public tk2dButton[] MenuButton = new tk2dButton[6]; 
	
	void Start ()
	{
	}
	
	void Update ()
	{
		switch(TitleState){
		case 0:
			MenuButtonSwitch(Switch);
			break;
		case 1:
			break;
		}
	}
	
	public void SelectWindowMoveUpDown(int WindowMoveControl)
	{
		switch(WindowMoveControl)
		{
		  case 0:
			SelectWindowMove.target = TitleButtonEndPos;

			BuckButtonMove.target = BuckButtonEndPos;
			BuckButtonMove.enabled = true;
			break;
		  case 1:
			SelectWindowMove.target = TitleButtonStartPos;
			
			BuckButtonMove.target = BuckButtonStartPos;
			// On return the back-button mover is disabled as well as retargeted.
			BuckButtonMove.enabled = false;
			break;
		}
	}
	
	public void MenuButtonSwitch(bool Switch)
	{
		for(int i=MenuButton.Length; i>0; i--){
			MenuButton[i-1].enabled = Switch;
		}
	}
}
