/*
 * Implements a horizontally scrolling panel whose x position is driven by selectLoc. Touch drags
 * move selectLoc within bounce borders. Update springs it back past the minimum or maximum, then
 * either coasts with deceleration or snaps to slots spaced GetUsePitch apart, and writes it to
 * local x. Arrow buttons found among the children queue steps in MoveCt, and UpdateMoveLR turns
 * each step into a snap target. Any touch on the panel clears the queued steps. GetUsePitch casts
 * the instance to GUISelectPanelPartsLR, so every instance must be one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUISelectPanelLR : GUICollider
{
	/// <summary>
	/// Distance selectLoc may overshoot past minLocate or maxLocate while dragging; every setter
	/// here reruns calcMoveBorder.
	/// </summary>
	private float horizonMoveBorder_;
	public float horizonMoveBorder{
		get{return horizonMoveBorder_;}
		set{
			horizonMoveBorder_ = value;
			calcMoveBorder();
		}
	}
	public GameObject listViewParts;
	/// <summary>
	/// Target local x of the panel; Update writes it to the transform each frame.
	/// </summary>
	protected float selectLoc;
	public bool nonUpdateScrollPos;
	/// <summary> /// 親となるScreenListView /// </summary>
	protected GUIScreenListViewLR parent;
	/// <summary> /// 見た目上の範囲 /// </summary>
	protected Rect listViewRect;
	/// <summary> /// ビルドした部分  /// </summary>
	public List<GUIListPartLR> partObjs;
	///<summary>
	///ビルドした部分特定の部分を抜かしたもの
	///</summary>
	public List<GUIListPartLR> outPartObjs;
	/// <summary> /// タッチを継続しているか /// </summary>
	private bool touch_begin;

	private GameObject goMoveLeft;
	private GameObject goMoveRight;
	private GUICollider csMoveLeft;
	private GUICollider csMoveRight;
	private float orgLocalMoveLeftY;
	private float orgLocalMoveRightY;
	private Rect viewRect_;

	/// <summary> /// 止まってもスクロールし続けるか /// </summary>
	private bool stillScroll;

	private int panelMode;

	private GUIScrollPopUpBtn scrollPopUpBtn;
	private GUIScrollPopDwBtn scrollPopDwBtn;

	/// <summary>
	/// Pending arrow steps: positive steps move selectLoc to a higher slot, negative to a lower
	/// one; UpdateMoveLR takes one step per frame while not adjusting.
	/// </summary>
	protected int MoveCt;
	/// <summary> /// スライドSE再生用 /// </summary>
	private float seDelay;
	private float seTimeDelay;

	private float maxLocate_ = 1000;
	private float minLocate_ = -1000;
	/// <summary>
	/// バウンド時の最大・最小つまみ位置
	/// </summary>
	protected float borderMaxLocate = 1000;
	protected float borderMinLocate = -1000;


	/// /// 動かし始めの位置 /// 
	protected Vector2 startLoc = new Vector2(0,0);

	public bool isLREnabled = true;

	/// <summary> /// スクロール速度 /// </summary>
	private float scrollSpeed;
	protected float arrowOffestX = 280;
	[SerializeField]
	private bool enableScroll = true;

	private bool bLeaderExDeck = true;

	private bool bShowTop = true;

	/// <summary> /// buttonオフセット値 /// </summary>
	private float _upBtnOfs = 145;
	private float _topPartsBorderOfs = 22;
	/// <summary> /// scrollbar /// </summary>
	private float _scrollBarOfs = 126;

	/// <summary> /// スライド速度 /// </summary>
	private float panelSpeed_;

	/// <summary> /// タッチを離しても作業中か /// </summary>
	protected bool isAdjusting;
	private bool freeScrollMode = true;
	private float adjustLoc;

	public float maxLocate{
		get{return maxLocate_;}
		set{maxLocate_ = value;calcMoveBorder();}
	}
	public float minLocate{
		get{return minLocate_;}
		set{minLocate_ = value;calcMoveBorder();}
	}
	/// <summary>
	/// Example: with minLocate -1000, maxLocate 1000 and a border of 160, drags are clamped to
	/// -1160..1160.
	/// </summary>
	private void calcMoveBorder(){
		borderMaxLocate = maxLocate_ + horizonMoveBorder_;
		borderMinLocate = minLocate_ - horizonMoveBorder_;
	}
	
	public GameObject GetOnePart(int idx)
	{
		return partObjs[idx].gameObject;
	}
	public Vector2 GetStartLoc(){
		return startLoc;
	}

	public bool EnableScroll 
	{
		get{ return enableScroll;}
		set{ enableScroll = value; }
	}
	
	/// <summary> /// タッチしたか /// </summary>
	public bool IsTouchingDown()
	{
		return touch_begin;
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		listViewRect = boundingRect;
		
		// Set through the property so the bounce borders are recomputed from the default ±1000
		// range.
		horizonMoveBorder = 160;

		_upBtnOfs = 145.0f;
		_topPartsBorderOfs = 22.0f;
		_scrollBarOfs = 126.0f;

		// Any touch phase on the panel stops easing toward a slot and drops queued arrow steps, so
		// the finger takes over.
		onTouchBegan += (Touch touch, Vector2 pos)=>{ 
				isAdjusting = false;
				CancelMoveLR();
		};
		onTouchMoved += (Touch touch, Vector2 pos) => {
				isAdjusting = false;
				// 移動中の位置補正、スライド値キャンセル
				CancelMoveLR();
		};
		onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
				isAdjusting = false;
				CancelMoveLR();
		};
	}

	public void SetParentListView(GameObject go){
		parent = go.GetComponent<GUIScreenListViewLR>();
		if(parent != null){
			Debug.Log("parent not null");
			Vector3 vec = parent.gameObject.transform.position;
			// Parent's view rect shifted by the parent's position, giving the rect in world
			// coordinates.
			viewRect_ = new Rect(parent.listViewRect.xMin+vec.x,parent.listViewRect.yMin+vec.y,parent.listViewRect.width,parent.listViewRect.height);
		}

	}
	// Use this for initialization
	protected void Start ()
	{
		if(parent != null){
			Vector3 vec = parent.gameObject.transform.position;
			viewRect_ = new Rect(parent.listViewRect.xMin+vec.x,parent.listViewRect.yMin+vec.y,parent.listViewRect.width,parent.listViewRect.height);
		}
	}

	public Rect viewRect
	{
		get { return viewRect_; }
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (!activeCollider)
			return;

		touch_begin = true;
		base.OnTouchBegan(touch, pos);

		this.startLoc = pos;
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (!activeCollider)
			return;
		// Moves only count after a began on this panel; OnTouchEnded clears the flag.
		if (!touch_begin)return;


		base.OnTouchMoved(touch, pos);
		
		// スクロールスピードの計算
		if(EnableScroll){
			// Speed is the finger's x change since the last event: startLoc.x 100 to pos.x 90
			// gives 10, so selectLoc drops by 10 and the panel follows the finger. The value stays
			// after release and Update uses it as inertia.
			scrollSpeed = this.startLoc.x - pos.x;
		}else{scrollSpeed = 0;}
		
		// 移動
		
		selectLoc -= scrollSpeed;

		// Clamps to the bounce borders, not to minLocate/maxLocate, so a drag can overshoot and
		// spring back.
		selectLoc = Mathf.Max(Mathf.Min(selectLoc, borderMaxLocate),borderMinLocate);
		
		// 開始場所の再設定
		startLoc = pos;

	}

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded(touch, pos, flag);
		touch_begin = false;
	}

	public void SetScrollSpeed(float spd)
	{
		scrollSpeed = spd;
	}

	public float GetScrollSpeed()
	{
		return scrollSpeed;
	}

	public bool StillScroll
	{
		get{ return stillScroll; }
		set{ stillScroll = value; }
	}

	public int PanelMode
	{
		get{ return panelMode; }
		set{ panelMode = value; }
	}

	public bool LeaderExDeck
	{
		get{ return bLeaderExDeck; }
		set{ bLeaderExDeck = value; }
	}

	public bool ShowTop
	{
		get{ return bShowTop; }
		set{ bShowTop = value; }
	}

	public float upBtnOfs
	{
		get{ return _upBtnOfs; }
		set{ _upBtnOfs = value; }
	}

	public float topPartsBorderOfs
	{
		get{ return _topPartsBorderOfs; }
		set{ _topPartsBorderOfs = value; }
	}

	public float scrollBarOfs
	{
		get{ return _scrollBarOfs; }
		set{ _scrollBarOfs = value; }
	}

	public bool FreeScrollMode
	{
		get{ return freeScrollMode; }
		set{ freeScrollMode = value; }
	}

	/// <summary> /// 子オブジェクトからスクロールボタン・矢印を取得 /// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if (scrollPopUpBtn == null && tran.name == "ScrollPopUpBtn")
		{
			scrollPopUpBtn = tran.gameObject.GetComponent<GUIScrollPopUpBtn>();
		}
		else if (scrollPopDwBtn == null && tran.name == "ScrollPopDwBtn")
		{
			scrollPopDwBtn = tran.gameObject.GetComponent<GUIScrollPopDwBtn>();
		}
		else if (goMoveLeft == null && tran.name == "MoveLeftBtn")
		{
			goMoveLeft = tran.gameObject;
			if (goMoveLeft != null)
			{
				orgLocalMoveLeftY = goMoveLeft.transform.localPosition.y;
				csMoveLeft = goMoveLeft.GetComponent<GUICollider>();
				if (csMoveLeft != null)
				{
					// Tapping an arrow queues one step instead of moving directly.
					csMoveLeft.onTouchBegan += (Touch touch, Vector2 pos) => {
						OnTouchMoveLeft();
					};
				}
			}
		}
		else if (goMoveRight == null && tran.name == "MoveRightBtn")
		{
			goMoveRight = tran.gameObject;
			if (goMoveRight != null)
			{
				orgLocalMoveRightY = goMoveRight.transform.localPosition.y;
				csMoveRight = goMoveRight.GetComponent<GUICollider>();
				if (csMoveRight != null)
				{
					csMoveRight.onTouchBegan += (Touch touch, Vector2 pos) => {
						OnTouchMoveRight();
					};
				}
			}
		}
	}

	/// <summary> /// 左矢印タッチ /// </summary>
	protected virtual void OnTouchMoveLeft()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL, false, false, 3);
		MoveCt++;
	}

	/// <summary> /// 右矢印タッチ /// </summary>
	protected virtual void OnTouchMoveRight()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL, false, false, 3);
		MoveCt--;
	}

	/// <summary> /// 矢印による移動をキャンセル /// </summary>
	private void CancelMoveLR()
	{
		MoveCt = 0;
	}

	/// <summary>
	/// Slot spacing is the part collider width plus horizontalMargin, e.g. 200 + 20 = 220; the
	/// value in pitch is not what is returned.
	/// </summary>
	public float GetUsePitch(){
		float pitch = 10;
		float uspitch = 10;
		float pitch2;
		GUISelectPanelPartsLR scc = (GUISelectPanelPartsLR)this;
		pitch =  (maxLocate - minLocate ) / (partObjs.Count-1);

		uspitch = scc.selectCollider.width + scc.horizontalMargin;
		pitch2 = uspitch;
		
		return pitch2;
	}
	
	public void SetSelectedIndex(int _index)
	{
		// Example: minLocate -1000, pitch 220, index 2 gives -560.
		selectLoc = minLocate_ + GetUsePitch() * _index;
	}
	public void SetSelectedIndexRev(int _index)
	{
		// Mirrors the index: with 5 parts, index 0 maps to slot 4, i.e. -1000 + 880 = -120.
		selectLoc = minLocate_ + GetUsePitch() * (partObjs.Count-(_index + 1 ));
	}

	/// <summary>
	/// Returns the slot nearest selectLoc; the strict comparison keeps the lower index on ties, and
	/// an empty list returns 0.
	/// </summary>
	public int GetSelectedIdx()
    {
		int ret = 0;
		float pastMin = 10000f;
		float dist = 0;
		for (int i = 0; i < partObjs.Count; i++)
		{
			dist = Math.Abs(minLocate_ + GetUsePitch() * i - selectLoc);
			if (pastMin > dist) {
				ret = i;
				pastMin = dist;
			}
		}
		return ret;
	}

	public float GetLocationByIdx(int idx){
		float ret = minLocate +GetUsePitch() * idx;
		return ret;
	}

	public int GetSelectedIdxRev()
    {
		int ret = GetSelectedIdx();
		ret = partObjs.Count - 1 - ret;
		return ret;
	}

	/// <summary> /// SE再生 /// </summary>
	private void PlaySlideSE (float speed)
    {
		// Speed is scaled by 1/10, and seDelay is drained by it until it resets to 3.
		speed = Mathf.Abs(speed) / 10f;
		if (speed > 0) {
			if (seDelay <= 0) {
				// すこし遅延して鳴らす
				seDelay = 1.0f * 3f;
				seTimeDelay -= Time.deltaTime;
				if (seTimeDelay <= 0) {
					seTimeDelay = 0.03f;
				}
			} else {
				seDelay -= speed;
			}
		} else {

		}
    }
	
	public float GetLocationByIdxRev(int idx){
		float ret = minLocate +GetUsePitch() * (partObjs.Count-1 - idx);
		return ret;
	}

	public float panelSpeed{
		get{ return panelSpeed_; }
	}

	/// <summary>
	/// While dragging, panelSpeed_ holds the drag speed; otherwise it ends up as the position
	/// change this frame.
	/// </summary>
	protected override void Update()
	{

		base.Update();
		panelSpeed_ = scrollSpeed;

		if (!isTouchMoved)
		{
			panelSpeed_ = selectLoc;
			// 跳ね返り
			if(selectLoc > maxLocate_){
				// Spring-back grows with overshoot: maxLocate 1000, border 160 and selectLoc 1080
				// give pow 0.5, a 21 step back, and 1059. The +1 keeps tiny overshoots moving.
				float pow = (selectLoc-maxLocate_)/ horizonMoveBorder_;
				selectLoc -= (pow*40f + 1);
				if(selectLoc >= borderMaxLocate){
					// At the outer border, inertia is stopped so the spring alone returns the
					// panel.
					scrollSpeed = 0;
				}
			}else
			if(selectLoc < minLocate_){
				float pow = (selectLoc-minLocate_)/ horizonMoveBorder_;
				// Mirror case: selectLoc -1080 gives pow -0.5, so it moves up by 21 to -1059.
				selectLoc -=  (pow*40f - 1);
				if(selectLoc <= borderMinLocate){
					scrollSpeed = 0;
				}
			}


			int itemSize = partObjs.Count;
			float usePitch = GetUsePitch();
			// Snapping starts only below a fifth of a slot per frame; above gapArea it snaps in
			// the direction of motion, below it to the nearest slot.
			float onePartVal = usePitch / 5f;
			float gapArea = 2.2f; // 座標の誤差をここで指定
			float offsetArea = 1.0f;
			float breakingForce = 2.0f;
			if (FreeScrollMode)
			{
				
				// 選択状態
				selectLoc -= scrollSpeed;

				if (!stillScroll)
				{
					// 減速
					scrollSpeed = Math.Sign(scrollSpeed) * (Math.Max(Math.Abs(scrollSpeed) - (float)Math.Pow(Math.Abs(scrollSpeed), 120.0f/100.0f) * 0.05f, 0));
					if (Math.Abs(scrollSpeed) < offsetArea)scrollSpeed = 0;
				}
			}
			else
			{
				// forward is the direction selectLoc moves this frame, since selectLoc -=
				// scrollSpeed.
				float forward = -scrollSpeed;
				float forwardAbs = Math.Abs(forward);

				if (!isAdjusting)
				{
					selectLoc -= scrollSpeed;
					
					if (!stillScroll)
					{
						if (scrollSpeed > 0)
						{
							// Snap mode brakes linearly by 2 per frame and never flips the sign.
							scrollSpeed -= breakingForce;
							if (scrollSpeed < 0)scrollSpeed = 0;
						}
						else if (scrollSpeed < 0)
						{
							scrollSpeed += breakingForce;
							if (scrollSpeed > 0)scrollSpeed = 0;
						}
					}
					
					// Snapping is considered only inside the real range and once slow enough.
					if (selectLoc <= maxLocate_ && selectLoc >= minLocate_ && forwardAbs < onePartVal)
					{
						if (forwardAbs > gapArea)
						{
							if (forward > 0)
							{
								// minLocateに近い値から、+GetUsePitch()
								for (var c = 0; c < itemSize; c++)
								{
									// Moving up, take the first slot above: min -1000, pitch 220,
									// selectLoc -900 targets -780.
									if (minLocate_ + usePitch * c > selectLoc)
									{
										isAdjusting = true;
										adjustLoc = minLocate_ + usePitch * c;
										break;
									}
								}
							}
							else
							{
								// 値が減少する方向に処理を分ける
								for (var c = itemSize - 1; c >= 0; c--)
								{
									// Moving down, take the first slot below, searching from the
									// top.
									if (minLocate_ + usePitch * c < selectLoc)
									{
										isAdjusting = true;
										adjustLoc = minLocate_ + usePitch * c;
										break;
									}
								}
							}
						}
						else
						{
							// 最小距離を調べて、補正かける
							int pc = 0;
							float pastMin = 10000f;
							float dist = 0;
							for (var c = 0; c < itemSize; c++)
							{
								dist = Math.Abs(minLocate_ + usePitch * c - selectLoc);
								if (pastMin > dist)
								{
									pc = c;
									pastMin = dist;
								}
							}
							adjustLoc = minLocate_ + usePitch * pc;
							// Only starts easing when not already exactly on the slot.
							if (selectLoc != adjustLoc)isAdjusting = true;
						}
					}
				}
				else
				{
					// Eases a fifth of the remaining gap per frame: 100 away becomes 80.
					selectLoc += (adjustLoc - selectLoc)/5;

					float changeNum = 0.0f;
					// Arrow steps accept an 8-unit gap before landing, so repeated taps chain
					// quickly; otherwise 0.5.
					if (MoveCt == 0)
					{
						changeNum = 0.5f;
					}
					else
					{
						changeNum = 8f;
					}

					if (Math.Abs(adjustLoc - selectLoc) < changeNum)
					{
						selectLoc = adjustLoc;
						scrollSpeed = 0;
						isAdjusting = false;
					}
					else if (forwardAbs >= onePartVal)
					{
						isAdjusting = false;
					}
					
				}
			}



			panelSpeed_ -= selectLoc;
		}

		// NaN is never written to the transform; the sound receives this frame's displacement
		// before it is applied.
		if(isLREnabled && !float.IsNaN(selectLoc)){
			PlaySlideSE(transform.localPosition.x - selectLoc);
			Util.SetLocalX(transform, selectLoc);
		}
		UpdateMoveLR();
	}

	public virtual float GetVerticalScrollPer()
	{
		return (gameObject.transform.localPosition.y + minLocate)/ height;
	}
	public virtual float GetHorizontalScrollPer()
	{
        return (gameObject.transform.localPosition.x + minLocate) / width;
    }

    /// <summary>
    /// Order of parts is read from their y: if part 1 is below part 0 the forward index is used,
    /// otherwise the reversed one. Arrows at an end are hidden, and both are hidden with one or no
    /// parts.
    /// </summary>
    private void UpdateMoveLR()
	{
		int itemCount = partObjs.Count;
		float itemPitch = GetUsePitch();
		bool direction=true;
		int idx = 0;
		bool flagMoveLeft = false;
		bool flagMoveRight = false;
		
		if (partObjs.Count > 1)
		{
			float y1 = partObjs[0].gameObject.transform.localPosition.y;
			float y2 = partObjs[1].gameObject.transform.localPosition.y;
			if (y2 < y1)
			{
				direction = false;
				idx = GetSelectedIdx();
				if (idx == 0) // 左端
				{
					flagMoveRight = true;
				}
				else if (idx == partObjs.Count - 1) // 右端
				{
					flagMoveLeft = true;
				}
			}
			else
			{
				direction = true;
				idx = GetSelectedIdxRev();
				if (idx == 0) // 左端
				{
					flagMoveLeft = true;
				}
				else if (idx == partObjs.Count - 1) // 右端
				{
					flagMoveRight = true;
				}
			}
		}
		else
		{
			flagMoveRight = true;
			flagMoveLeft = true;
		}

		// 矢印表示調整
		if (goMoveLeft != null)
		{
			Util.SetX(goMoveLeft.transform, -arrowOffestX);
			if (!flagMoveLeft)
			{
				Util.SetLocalY(goMoveLeft.transform, orgLocalMoveLeftY);
			}
			else // 端では矢印を画面外へ
			{
				// Hidden by moving far above the view; the saved y restores it.
				Util.SetLocalY(goMoveLeft.transform, 40000);
			}
		}
		if (goMoveRight != null)
		{
			Util.SetX(goMoveRight.transform, arrowOffestX);
			if (!flagMoveRight)
			{
				Util.SetLocalY(goMoveRight.transform, orgLocalMoveRightY);
			}
			else // 端では矢印を画面外へ
			{
				Util.SetLocalY(goMoveRight.transform, 40000);
			}
		}
		
		// 矢印による移動
		if (!isAdjusting)
		{
			float onePartVal = GetUsePitch() / 10;
			if (MoveCt > 0)
			{
				if(selectLoc < minLocate){
					selectLoc = minLocate;
				}
				// At the top, further up steps are dropped.
				if(selectLoc > maxLocate)
				{
					selectLoc = maxLocate;
					CancelMoveLR();
					return;
				}
				else
				{
					for (var c = 0; c < itemCount; c++)
					{
						if (minLocate_ + itemPitch * c > selectLoc + onePartVal)
						{
							isAdjusting = true;
							adjustLoc = minLocate_ + itemPitch * c;
							break;
						}
					}
				}
				MoveCt--;
			}
			
			if (MoveCt < 0)
			{
				// At the bottom, further down steps are dropped.
				if(selectLoc < minLocate){
					selectLoc = minLocate;
					CancelMoveLR();
					return;
				}
				if(selectLoc > maxLocate){
					selectLoc = maxLocate;
				}
				{
					for (var c = itemCount-1; c >= 0; c--)
					{
						if (minLocate_ + itemPitch * c < selectLoc - onePartVal)
						{
							isAdjusting = true;
							adjustLoc = minLocate_ + itemPitch * c;
							break;
						}
					}
				}
				MoveCt++;
			}
			
		}

	}
}
