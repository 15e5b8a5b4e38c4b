/*
 * Holds foul and rack counters for up to four players and makes player 1 current at start; its
 * per-frame switch on CurrentPlayer takes no action in any case.
 */
using UnityEngine;

public class NineBallPlayerManager : MonoBehaviour
{
	public int PlayerNumberPeople;
	public int ThisRack;
	public int CurrentPlayer;
	public int[] FoulCount = new[]{0,0,0,0};
	public int[] RackCount = new[]{0,0,0,0};

	void Start ()
	{
		CurrentPlayer = 1;
	}
	
	void Update ()
	{
		switch(CurrentPlayer)
		{
			case 1:
			break;
			case 2:
			break;
			case 3:
			break;
			case 4:
			break;
		}
	}
}
