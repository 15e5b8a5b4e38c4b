/*
 * Drags an object along up to three chosen axes between its starting position and the last anchor
 * point, then settles it onto a target once the touch ends. StateScrollCheck starts a scroll when
 * the drag passes a threshold, turns touch deltas into a decaying per-frame offset, clamps the
 * object with an overscroll margin and records which bound was reached. When the offset is slow
 * enough after release, it picks a target and hands control to StateAutoScroll, which eases the
 * object there and then switches back. The bounds, anchors, flags and overflow mask are shared by
 * both states.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScrollManager : StateBaseClass {

    /// <summary>
    /// Values other than NONE are distinct bits, so several can be OR-ed into mOverFlg; NONE on an
    /// axis means that axis is not scrolled.
    /// </summary>
    public enum SCROLL_TYPE
    {
        NONE = 0,
        UP = 2,
        DOWN = 4,
        LEFT = 8,
        RIGHT = 16,
        NEAR = 32,
        FAR = 64,
    }

    /// <summary>
    /// Vertical takes UP or DOWN, horizontal LEFT or RIGHT, depth NEAR or FAR; other values are
    /// ignored by dragging and clamping.
    /// </summary>
    public SCROLL_TYPE mScrollTypeVertical;
    public SCROLL_TYPE mScrollTypeHorizon;
    public SCROLL_TYPE mScrollTypeDepth;

    public GameObject mScrollObj;
    /// <summary>
    /// Object position when the current drag began; CheckClosestObj measures the drag distance from
    /// it.
    /// </summary>
    Vector3 mScrollObjPosBuf;
    private GameObject mEndAnchor;
    /// <summary>
    /// Bounds of the scroll range: mStartPos is the object's position at Start, and mEndAnchor sits
    /// on the last auto-scroll anchor.
    /// </summary>
    private Vector3 mStartPos;
    private Vector3 mEndPos;
    /// <summary>
    /// Both x and y must be reached before a drag starts scrolling, so a y of 0 lets a purely
    /// horizontal drag begin.
    /// </summary>
    public Vector2 EFFECTIVE_NEED_LENGTH;
    Vector3[] CalcPos;

    public bool AUTO_SCROLL_FLG;
    public float AUTO_SCROLL_SPEED;
    /// <summary>
    /// Release speed thresholds: with auto scroll on, settling starts once mAccele's length is at
    /// most 30; without it, at most 3.
    /// </summary>
    private float AUTO_SCROLL_CHECK_SPEED = 30f;
    private float STOP_SCROLL_CHECK_LENGTH = 0.1f;
    /// <summary>
    /// Drag needed on a scrolled axis before CheckClosestObj prefers the anchor facing the swipe
    /// over the nearest one.
    /// </summary>
    public float AUTO_SCROLL_NEED_LENGTH;

    private bool mAutoScrollFlg;
    /// <summary>
    /// Snap points for auto scroll; the last one also sets the end bound, so the array must not be
    /// empty when Start runs.
    /// </summary>
    public Vector3[] mAutoScrollAnchor;
    /// <summary>
    /// Working copy of the anchors with unscrolled axes set to the object's current values;
    /// CheckClosestObj sorts it in place.
    /// </summary>
    Vector3[] mAutoScrollAnchorBuf;
    private Vector3 mAutoScrollPos;

    /// <summary>
    /// Allowed distance past each bound while dragging; settling without auto scroll clamps with
    /// zero margin instead.
    /// </summary>
    public Vector3 SCROLL_OVER_LENGTH;
    Vector3 mScrollOverLength;
    bool mTouchFlg;
    /// <summary>
    /// Static, so SetAllDisableFlg blocks drag input on every ScrollManager at once.
    /// </summary>
    private static bool mAllDisableFlg = false;

    /// <summary>
    /// Per-frame translation: set from the touch delta while dragging and decayed by 0.9 every
    /// frame.
    /// </summary>
    Vector3 mAccele;

    bool mDisableFlg;
    /// <summary>
    /// mScrollFlg stays true from drag start until auto scroll finishes; mOverFlg holds the bound
    /// bits from the latest IsOutScrollArea.
    /// </summary>
    bool mScrollFlg;
    int mOverFlg;

    /// <summary>
    /// Invoked at the end of Start, so it must be assigned by then.
    /// </summary>
    public UnityAction action;

    public void Start()
    {
        // Creates the end-bound marker at the last anchor; an empty mAutoScrollAnchor throws here.
        if( mEndAnchor == null )mEndAnchor = new GameObject("EndAnchor");
        
        mEndAnchor.transform.position = mAutoScrollAnchor[mAutoScrollAnchor.Length - 1];

        if( mScrollObj == null )mScrollObj = this.gameObject;

        // The position at this moment becomes the start bound, so the object must be placed before
        // Start runs.
        mStartPos = mScrollObj.transform.position;

        if (mEndAnchor != null)
        {
            mEndPos = mEndAnchor.transform.position;
        }

        mTouchFlg = false;
        mAutoScrollFlg = false;
        
        mDisableFlg = false;
        mScrollFlg = false;

        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];

        mOverFlg = (int)SCROLL_TYPE.NONE;

        SetState( StateScrollCheck , true );

        action.Invoke();
    }

    public void StateScrollCheck()
    {
        // Disabled instances skip everything, including decay and the overflow update, so the
        // object stays put.
        if( mDisableFlg || mAllDisableFlg )return;

        if( SingletonCustom<TouchManager>.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.MOVE , 0 ) )
        {
            // A drag counts only once it passes both thresholds; mTouchFlg then stays set for as
            // long as the MOVE touch lasts, without rechecking them.
            if( !mScrollFlg )
            {
                if( SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).x >= EFFECTIVE_NEED_LENGTH.x )
                {
                    if( SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).y >= EFFECTIVE_NEED_LENGTH.y )
                    {
                        mTouchFlg = true;

                        mScrollFlg = true;
                        mScrollObjPosBuf = mScrollObj.transform.position;
                    }
                }
            }
        }
        else
        {
	        mTouchFlg = false;
        }

        // With auto scroll on, release drops all momentum, so the settle check below can pick an
        // anchor at once instead of coasting.
        if ( SingletonCustom<TouchManager>.Instance.CheckTouchUp(0) && AUTO_SCROLL_FLG )
        {
            mAutoScrollFlg = true;

            mAccele *= 0.0f;
        }

        // Each scrolled axis takes the raw mouse delta, negated for DOWN, RIGHT and NEAR; depth
        // follows vertical finger movement.
        if( mTouchFlg )
        {
            if( mScrollTypeVertical == SCROLL_TYPE.UP )
            {
                mAccele.y = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }
            else if( mScrollTypeVertical == SCROLL_TYPE.DOWN )
            {
                mAccele.y = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }

            if( mScrollTypeHorizon == SCROLL_TYPE.LEFT )
            {
                mAccele.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
            }
            else if( mScrollTypeHorizon == SCROLL_TYPE.RIGHT )
            {
                mAccele.x = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
            }

            if( mScrollTypeDepth == SCROLL_TYPE.FAR )
            {
                mAccele.z = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }
            else if( mScrollTypeDepth == SCROLL_TYPE.NEAR )
            {
                mAccele.z = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }
        }

        // Decay comes before the move, so a drag moves 90% of the delta: a 10-unit delta shifts 9,
        // and after release the offset coasts 8.1, 7.29 and so on.
        mAccele *= 0.9f;
         
        // Translate without a Space argument moves along the object's local axes.
        mScrollObj.transform.Translate( mAccele );

        // Clamped with the overscroll margin, so a drag can pass a bound by up to
        // SCROLL_OVER_LENGTH.
        mScrollObj.transform.position = CheckScrollArea(true);

        // Reaching a bound ends coasting; this frame's move has already happened, so dragging away
        // from a bound still works.
        if( IsOutScrollArea() )
        {
            mAccele *= 0f;
        }
        

        // After the finger lifts, settle once slow enough: auto scroll targets an anchor from
        // CheckClosestObj, otherwise the zero-margin clamp pulls any overscroll back to the exact
        // bound.
        if( !mTouchFlg && mScrollFlg )
        {
            if( mAutoScrollFlg )
            {
                if( SingletonCustom<TouchManager>.Instance.Length(Vector3.zero, mAccele) <= AUTO_SCROLL_CHECK_SPEED )
                {
                    mAutoScrollPos = CheckClosestObj();

                    SetState( StateAutoScroll , true );
                }
            }
            else
            {
                if( SingletonCustom<TouchManager>.Instance.Length(Vector3.zero, mAccele) <= AUTO_SCROLL_CHECK_SPEED*0.1f )
                {
                    mAutoScrollPos = CheckScrollArea(false);

                    SetState( StateAutoScroll , true );
                }
            }
        }
    }

    public void StateAutoScroll()
    {
        // Only the scrolled axes are moved toward the target; the others keep the current position.
        if( mScrollTypeVertical == SCROLL_TYPE.NONE )
        {
            mAutoScrollPos.y = mScrollObj.transform.position.y;
        }

        if( mScrollTypeHorizon == SCROLL_TYPE.NONE )
        {
            mAutoScrollPos.x = mScrollObj.transform.position.x;
        }

        if( mScrollTypeDepth == SCROLL_TYPE.NONE )
        {
            mAutoScrollPos.z = mScrollObj.transform.position.z;
        }

        // Moves a fixed fraction of the remaining gap each frame, ignoring the disable flags: with
        // AUTO_SCROLL_SPEED times DELTA_TIME at 0.2, a gap of 5 becomes 4, then 3.2; a product of
        // 1 lands in one frame, above 1 overshoots.
        mScrollObj.transform.position += ( mAutoScrollPos - mScrollObj.transform.position ) * AUTO_SCROLL_SPEED * DELTA_TIME;

        // Within 0.1 the object snaps onto the target and drag checking resumes with flags and
        // momentum cleared.
        if (SingletonCustom<TouchManager>.Instance.Length(mScrollObj.transform.position, mAutoScrollPos) <= STOP_SCROLL_CHECK_LENGTH)
        {
            mScrollObj.transform.position = mAutoScrollPos;

            mAutoScrollFlg = false;
            
            SetState( StateScrollCheck , true );

            mScrollFlg = false;
       
        	mAccele *= 0f;
        }
    }

    private bool IsOutScrollArea()
    {
        // Rebuilt each call: reaching the end anchor sets the opposite direction's bit (DOWN for
        // an UP scroll), reaching the start sets the scroll's own bit. Equality counts, and per
        // axis at most one bit is set, the end check winning.
        mOverFlg = (int)SCROLL_TYPE.NONE;

        SingletonCustom<TouchManager>.Instance.mCalcVector3 = mScrollObj.transform.position;

        // Assumes the end anchor lies beyond the start in the scroll direction, for example above
        // it for UP.
        if( mScrollTypeVertical == SCROLL_TYPE.UP )
        {
            if( mScrollObj.transform.position.y >= mEndAnchor.transform.position.y )
            {
                mOverFlg |= (int)SCROLL_TYPE.DOWN;
            }
            else
            if( mScrollObj.transform.position.y <= mStartPos.y )
            {
                mOverFlg |= (int)SCROLL_TYPE.UP;
            }
        }
        else if( mScrollTypeVertical == SCROLL_TYPE.DOWN )
        {
            if( mScrollObj.transform.position.y <= mEndAnchor.transform.position.y )
            {
                mOverFlg |= (int)SCROLL_TYPE.UP;
            }
            else
            if( mScrollObj.transform.position.y >= mStartPos.y )
            {
                mOverFlg |= (int)SCROLL_TYPE.DOWN;
            }
        }

        if( mScrollTypeHorizon == SCROLL_TYPE.LEFT )
        {
            if( mScrollObj.transform.position.x <= mEndAnchor.transform.position.x )
            {
                mOverFlg |= (int)SCROLL_TYPE.RIGHT;
            }
            else
            if( mScrollObj.transform.position.x >= mStartPos.x )
            {
                mOverFlg |= (int)SCROLL_TYPE.LEFT;
            }
        }
        else if( mScrollTypeHorizon == SCROLL_TYPE.RIGHT )
        {
            if( mScrollObj.transform.position.x >= mEndAnchor.transform.position.x )
            {
                mOverFlg |= (int)SCROLL_TYPE.LEFT;
            }
            else if( mScrollObj.transform.position.x <= mStartPos.x )
            {
                mOverFlg |= (int)SCROLL_TYPE.RIGHT;
            }
        }

        if( mScrollTypeDepth == SCROLL_TYPE.FAR )
        {
            if( mScrollObj.transform.position.z >= mEndAnchor.transform.position.z )
            {
                mOverFlg |= (int)SCROLL_TYPE.NEAR;
            }
            else
            if( mScrollObj.transform.position.z <= mStartPos.z )
            {
                mOverFlg |= (int)SCROLL_TYPE.FAR;
            }
        }
        else if( mScrollTypeDepth == SCROLL_TYPE.NEAR )
        {
            if( mScrollObj.transform.position.z <= mEndAnchor.transform.position.z )
            {
                mOverFlg |= (int)SCROLL_TYPE.FAR;
            }
            else if( mScrollObj.transform.position.z >= mStartPos.z )
            {
                mOverFlg |= (int)SCROLL_TYPE.NEAR;
            }
        }

        return mOverFlg != 0;
    }

    private Vector3 CheckScrollArea( bool _overFlg = false )
    {
        // Returns the current position with each scrolled axis clamped between the bounds widened
        // by the margin. For UP with start y 0, end y 10 and margin 2: y 13 gives 12 with the
        // margin and 10 without; y -3 gives -2 or 0.
        if(_overFlg)
        {
            mScrollOverLength = SCROLL_OVER_LENGTH;
        }
        else
        {
            mScrollOverLength.x = 0;
            mScrollOverLength.y = 0;
            mScrollOverLength.z = 0;
        }

        // Built in TouchManager's shared mCalcVector3, which CheckClosestObj also overwrites, so
        // callers use the returned value rather than reading it later.
        SingletonCustom<TouchManager>.Instance.mCalcVector3 = mScrollObj.transform.position;

        if( mScrollTypeVertical == SCROLL_TYPE.UP )
        {
            if( mScrollObj.transform.position.y > mEndAnchor.transform.position.y + mScrollOverLength.y )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mEndAnchor.transform.position.y + mScrollOverLength.y;
            }
            else
            if( mScrollObj.transform.position.y < mStartPos.y - mScrollOverLength.y )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mStartPos.y - mScrollOverLength.y;
            }
        }
        else if( mScrollTypeVertical == SCROLL_TYPE.DOWN )
        {
            if( mScrollObj.transform.position.y < mEndAnchor.transform.position.y - mScrollOverLength.y )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mEndAnchor.transform.position.y - mScrollOverLength.y;
            }
            else if( mScrollObj.transform.position.y > mStartPos.y + mScrollOverLength.y )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mStartPos.y + mScrollOverLength.y;
            }
        }

        if( mScrollTypeHorizon == SCROLL_TYPE.LEFT )
        {
            if( mScrollObj.transform.position.x < mEndAnchor.transform.position.x - mScrollOverLength.x )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mEndAnchor.transform.position.x - mScrollOverLength.x;
            }
            else
            if( mScrollObj.transform.position.x > mStartPos.x + mScrollOverLength.x )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mStartPos.x + mScrollOverLength.x;
            }
        }
        else if( mScrollTypeHorizon == SCROLL_TYPE.RIGHT )
        {
            if( mScrollObj.transform.position.x > mEndAnchor.transform.position.x + mScrollOverLength.x )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mEndAnchor.transform.position.x + mScrollOverLength.x;
            }
            else
            if( mScrollObj.transform.position.x < mStartPos.x - mScrollOverLength.x )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mStartPos.x - mScrollOverLength.x;
            }
        }

        if( mScrollTypeDepth == SCROLL_TYPE.FAR )
        {
            if( mScrollObj.transform.position.z > mEndAnchor.transform.position.z + mScrollOverLength.z )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mEndAnchor.transform.position.z + mScrollOverLength.z;
            }
            else
            if( mScrollObj.transform.position.z < mStartPos.z - mScrollOverLength.z )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mStartPos.z - mScrollOverLength.z;
            }
        }
        else if( mScrollTypeDepth == SCROLL_TYPE.NEAR )
        {
            if( mScrollObj.transform.position.z < mEndAnchor.transform.position.z - mScrollOverLength.z )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mEndAnchor.transform.position.z - mScrollOverLength.z;
            }
            else if( mScrollObj.transform.position.z > mStartPos.z + mScrollOverLength.z )
            {
                SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mStartPos.z + mScrollOverLength.z;
            }
        }

        return SingletonCustom<TouchManager>.Instance.mCalcVector3;
    }

    // 付け替えた時用に
    public void SetAutoScrollAnchor( Transform[] _checkObj )
    {
        // Replaces the snap points with the objects' current positions and moves the end bound to
        // the last one; an empty array throws on that lookup. Before Start, mEndAnchor is still
        // null, and Start then takes the end bound from these anchors.
        mAutoScrollAnchor = new Vector3[_checkObj.Length];
        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];

        for( int i = 0; i < mAutoScrollAnchor.Length; i++ )
        {
            mAutoScrollAnchor[i] = _checkObj[i].transform.position;
        }
        if( mEndAnchor != null )mEndAnchor.transform.position = mEndPos = mAutoScrollAnchor[mAutoScrollAnchor.Length - 1];
    }
    // 付け替えた時用に
    public void SetAutoScrollAnchor( Vector3[] _checkPos )
    {
        // Same as the Transform overload, but copies the given positions.
        mAutoScrollAnchor = new Vector3[_checkPos.Length];
        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];

        for( int i = 0; i < mAutoScrollAnchor.Length; i++ )
        {
            mAutoScrollAnchor[i] = _checkPos[i];
        }
        if( mEndAnchor != null )mEndAnchor.transform.position = mEndPos = mAutoScrollAnchor[mAutoScrollAnchor.Length - 1];
    }

    // 付け替えた時用に
    public void SetAutoScrollAnchor( Vector3[] _checkPos, int _num )
    {
        // Keeps the first _num positions; a _num above the array length throws during the copy,
        // and 0 throws on the last-element lookup.
        mAutoScrollAnchor = new Vector3[_num];
        mAutoScrollAnchorBuf = new Vector3[_num];

        for( int i = 0; i < mAutoScrollAnchor.Length; i++ )
        {
            mAutoScrollAnchor[i] = _checkPos[i];
        }
        if( mEndAnchor != null )mEndAnchor.transform.position = mEndPos = mAutoScrollAnchor[mAutoScrollAnchor.Length - 1];
    }

    public Vector3 CheckClosestObj()
    {
        // no starts at the first anchor and moves to any anchor at least as close, so ties go to
        // the later index; distance uses all three axes of the unflattened anchors.
        int  i, no = 0;

        for( i = 0; i < mAutoScrollAnchor.Length; i++ )
        {
            if( ( SingletonCustom<TouchManager>.Instance.Length( mAutoScrollAnchor[ no ], mScrollObj.transform.position ) ) >= ( SingletonCustom<TouchManager>.Instance.Length( mAutoScrollAnchor[ i ], mScrollObj.transform.position ) ) )
            {
                no = i;
            }

            // The copy takes the object's current value on each unscrolled axis, so the returned
            // target only moves scrolled axes.
            mAutoScrollAnchorBuf[ i ] = mAutoScrollAnchor[ i ];

            if( mScrollTypeVertical == SCROLL_TYPE.NONE )
            {
                mAutoScrollAnchorBuf[ i ].y = mScrollObj.transform.position.y;
            }

            if( mScrollTypeHorizon == SCROLL_TYPE.NONE )
            {
                mAutoScrollAnchorBuf[ i ].x = mScrollObj.transform.position.x;
            }

            if( mScrollTypeDepth == SCROLL_TYPE.NONE )
            {
                mAutoScrollAnchorBuf[ i ].z = mScrollObj.transform.position.z;
            }
        }

        {
            // The swipe pick replaces the nearest anchor only if the object moved at least
            // Length(MoveDir(0)) since the drag began and the drag reached
            // AUTO_SCROLL_NEED_LENGTH; && binds tighter than ||, so horizontal needs enough x,
            // vertical enough y, and depth alone never qualifies.
            if( ( SingletonCustom<TouchManager>.Instance.Length(mScrollObjPosBuf, mScrollObj.transform.position ) ) >= ( SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.MoveDir(0) ) ) )
            {
                if( mScrollTypeHorizon != SCROLL_TYPE.NONE && SingletonCustom<TouchManager>.Instance.MoveVec2Length( 0 ).x >= AUTO_SCROLL_NEED_LENGTH || 
                    mScrollTypeVertical != SCROLL_TYPE.NONE && SingletonCustom<TouchManager>.Instance.MoveVec2Length( 0 ).y >= AUTO_SCROLL_NEED_LENGTH )
                {
                    // Bubble sort, farthest first: a pair swaps when the earlier entry is closer
                    // to the object.
                    for( int j = 0; j < mAutoScrollAnchorBuf.Length; j++ )
                    {
                        for( int k = 0; k < mAutoScrollAnchorBuf.Length - 1; k++ )
                        {
                            if( SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchorBuf[k], mScrollObj.transform.position ) < SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchorBuf[k+1], mScrollObj.transform.position ) )
                            {
                                SingletonCustom<TouchManager>.Instance.mCalcVector3 = mAutoScrollAnchorBuf[k];
                                mAutoScrollAnchorBuf[k] = mAutoScrollAnchorBuf[k + 1];
                                mAutoScrollAnchorBuf[k + 1] = SingletonCustom<TouchManager>.Instance.mCalcVector3;
                            }
                        }
                    }

                    // Picks the entry whose DirVec3 from the object lies closest, by Length, to
                    // the negated MoveDir(0); with <=, ties go to the later, nearer entry. The
                    // first comparison uses whatever entry sorting left at index no.
                    SingletonCustom<TouchManager>.Instance.mCalcVector3 = -SingletonCustom<TouchManager>.Instance.MoveDir(0);

                    for(int j = 0; j < mAutoScrollAnchorBuf.Length; j++)
                    {
                        if( SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.mCalcVector3, SingletonCustom<TouchManager>.Instance.DirVec3(mAutoScrollAnchorBuf[j], mScrollObj.transform.position ) ) 
                            <= 
                            SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.mCalcVector3, SingletonCustom<TouchManager>.Instance.DirVec3(mAutoScrollAnchorBuf[no], mScrollObj.transform.position ) ) )
                        {
                            no = j;
                        }
                    }
                }
            }
        }

        // Without a swipe pick the buffer stays unsorted, so no still refers to the nearest
        // anchor.
        return mAutoScrollAnchorBuf[ no ];
    }

    public void Move( Vector3 _pos )
    {
        // x jumps at once; StateAutoScroll then eases the remaining scrolled axes toward _pos.
        mAutoScrollPos = _pos; 

        // Only x comes from _pos; y and z stay where the scrolled object is.
        mScrollObj.transform.position = new Vector3( _pos.x, mScrollObj.transform.position.y, mScrollObj.transform.position.z );
        SetState( StateAutoScroll , true );
    }

    public void ForcingMove( Vector3 _pos )
    {
        // Eases every scrolled axis toward _pos from wherever the object is.
        mAutoScrollPos = _pos;
        SetState( StateAutoScroll , true );
    }



    /// <summary>
    /// Blocks drag input and the overflow update for this instance only; a running auto scroll
    /// still continues.
    /// </summary>
    public void SetDisableFlg( bool _flg )
    {
        mDisableFlg = _flg;
    }

    public static void SetAllDisableFlg( bool _flg )
    {
        mAllDisableFlg = _flg;
    }
    
    /// <summary>
    /// True from the moment a drag passes the threshold until auto scroll finishes.
    /// </summary>
    public bool GetScrollFlg()
    {
        return mScrollFlg;
    }

    /// <summary>
    /// True when any bit of _flg is in the last mask; NONE always gives false.
    /// </summary>
    public bool IsOverScroll( SCROLL_TYPE _flg )
    {
        return (mOverFlg & (int)_flg) != 0;
    }

    /// <summary>
    /// Only StateScrollCheck refreshes the mask, so it keeps its last value while auto scrolling or
    /// disabled.
    /// </summary>
    public int GetOverScrollFlg()
    {
        return mOverFlg;
    }
}
