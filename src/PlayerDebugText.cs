/*
 * Each frame rewrites a GUIText with the player count, the racks needed to win, the current
 * player, and the foul and rack-win counts for all four player slots.
 */
using UnityEngine;

public class PlayerDebugText : MonoBehaviour {
	public GUIText Text;
	public GameMaster GameMaster;
	
	// Update is called once per frame
	void Update () {
		Text.text = "最大人数："+GameMaster.PlayerNumberPeople+"人\n今回のラック数："+GameMaster.ThisRack+"勝先取\n現在プレイするプレイヤー："+GameMaster.CurrentPlayer+"P\n各プレイヤーのファール数:\n1P："+GameMaster.FoulCount[0]+"\n2P："+GameMaster.FoulCount[1]+"\n3P："+GameMaster.FoulCount[2]+"\n4P："+GameMaster.FoulCount[3]+"\n各プレイヤーの勝利数:\n1P："+GameMaster.RackCount[0]+"\n2P："+GameMaster.RackCount[1]+"\n3P："+GameMaster.RackCount[2]+"\n4P："+GameMaster.RackCount[3]+"\n";
	}
}
