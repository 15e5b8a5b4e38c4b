using UnityEngine;

/// <summary>
/// The strike-point window: it slides up over the table (MoveChange) to choose where the cue
/// strikes the cue ball. The choice is MasterGyroType (see BallShot.ShotType: 0 normal, 1 to 8
/// spins, 9 jump), which BallShot reads when the shot fires. WindowPosState is 0 while the window
/// is down and 1 while it is up.
/// </summary>
public class BallControlUIMaster : MonoBehaviour {

	public int MasterGyroType;

	public int WindowPosState;

	public Splitemove WindowMove;			//ウインドウ
	public GameObject WindowDownPos;		//ウインドウを下げた位置
	public GameObject WindowUpPos;			//ウインドウを上げた位置

	public GameObject GyroMarker;			//撞点マーカー
	public GameObject[] GyroPos = new GameObject[10];	//撞点ごとのマーカー位置

	void Start () {
		// The title stores 0 here each time it starts.
		MasterGyroType = PlayerPrefs.GetInt ("MasterGyroType", 0);
		GyroSetting (MasterGyroType);
	}

	/// <summary>
	/// 撞点を設定する
	/// </summary>
	public void GyroSetting(int _type){
		MasterGyroType = _type;
		if (GyroMarker != null && _type < GyroPos.Length && GyroPos[_type] != null) {
			GyroMarker.transform.position = GyroPos[_type].transform.position;
		}
	}

	/// <summary>
	/// 撞点を戻して、ウインドウを下げる
	/// </summary>
	public void GyroReset(int _type){
		GyroSetting (_type);
		if (WindowPosState == 1) {
			MoveChange ();
		}
	}

	/// <summary>
	/// ジャンプショットを設定する（_seはタップ音を鳴らすか、_jumpはジャンプするか）
	/// </summary>
	public void JumpSetting(int _type, bool _se, bool _jump){
		if (_se) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		}
		GyroSetting (_jump ? _type : 0);
	}

	/// <summary>
	/// ウインドウを上げ下げする
	/// </summary>
	public void MoveChange(){
		WindowPosState = WindowPosState == 0 ? 1 : 0;
		if (WindowMove != null) {
			WindowMove.target = WindowPosState == 1 ? WindowUpPos : WindowDownPos;
		}
	}
}
