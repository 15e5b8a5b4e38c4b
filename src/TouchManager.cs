using UnityEngine;

/// <summary>
/// Follows the mouse (touch 0) in screen pixels: its state, the movement since the touch went
/// down, this frame's movement and the drag direction, plus small vector helpers.
/// </summary>
public class TouchManager : SingletonCustom<TouchManager> {

	public enum TOUCH_TYPE
	{
		DOWN,
		MOVE,
		UP,
	}

	/// <summary>
	/// 計算用の共有ベクトル
	/// </summary>
	public Vector3 mCalcVector3;

	private Vector3 mDownPos;
	private Vector3 mPrevPos;

	/// <summary>
	/// DOWN: pressed this frame, MOVE: held after that frame, UP: released this frame.
	/// </summary>
	public bool CheckTouchFlg( TOUCH_TYPE _type, int _no ) {
		switch( _type ) {
		case TOUCH_TYPE.DOWN: return Input.GetMouseButtonDown( _no );
		case TOUCH_TYPE.MOVE: return Input.GetMouseButton( _no ) && !Input.GetMouseButtonDown( _no );
		default: return Input.GetMouseButtonUp( _no );
		}
	}

	public bool CheckTouchUp( int _no ) {
		return Input.GetMouseButtonUp( _no );
	}

	/// <summary>
	/// タッチしてからの移動量（軸ごとの絶対値）
	/// </summary>
	public Vector2 MoveVec2Length( int _no ) {
		return new Vector2( Mathf.Abs( Input.mousePosition.x - mDownPos.x ), Mathf.Abs( Input.mousePosition.y - mDownPos.y ) );
	}

	/// <summary>
	/// このフレームの移動量
	/// </summary>
	public Vector3 GetMouseDeltaPos() {
		return Input.mousePosition - mPrevPos;
	}

	/// <summary>
	/// タッチしてからの移動方向
	/// </summary>
	public Vector3 MoveDir( int _no ) {
		return ( Input.mousePosition - mDownPos ).normalized;
	}

	public float Length( Vector3 _a, Vector3 _b ) {
		return Vector3.Distance( _a, _b );
	}

	public float Length( Vector3 _vec ) {
		return _vec.magnitude;
	}

	/// <summary>
	/// _fromから_toへの方向
	/// </summary>
	public Vector3 DirVec3( Vector3 _to, Vector3 _from ) {
		return ( _to - _from ).normalized;
	}

	void LateUpdate() {
		if( Input.GetMouseButtonDown( 0 ) ) mDownPos = Input.mousePosition;
		mPrevPos = Input.mousePosition;
	}
}
