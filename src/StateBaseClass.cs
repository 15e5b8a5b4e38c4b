using UnityEngine;

/// <summary>
/// A state machine of methods: SetState picks the method that Update runs every frame.
/// mStateTime counts the seconds spent in the current state; SetState(state, true) restarts it.
/// </summary>
public class StateBaseClass : MonoBehaviour {

	public delegate void StateFunc();

	private StateFunc mStateFunc;

	protected float mStateTime;

	/// <summary>
	/// このフレームの経過時間
	/// </summary>
	protected float DELTA_TIME {
		get { return Time.deltaTime; }
	}

	public void SetState( StateFunc _state, bool _timeReset ) {
		mStateFunc = _state;
		if( _timeReset ) mStateTime = 0f;
	}

	protected void Update() {
		mStateTime += DELTA_TIME;
		if( mStateFunc != null ) mStateFunc();
	}
}
