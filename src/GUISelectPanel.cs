/*
 * Vertical scroll panel that moves itself by writing selectLoc to its local y every frame. Drags
 * shift selectLoc by each event's y delta, clamped to an overscroll band beyond minLocate and
 * maxLocate. When no drag is moving, Update pulls selectLoc back inside the limits, keeps applying
 * the last delta as momentum and decays it. Each frame starts by passing the speed to the optional
 * up and down pop buttons found by InitChild and snapping to a limit when one reports a tap. A
 * static table keyed by the parent list view's name lets a later panel restore a saved position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GUISelectPanel : GUICollider
{

	public bool isVertical = false;
	private float verticalMoveBorder_ = 0f;
	/// <summary>
	/// Setting this or either limit property recomputes the overscroll band through calcMoveBorder.
	/// </summary>
	public float verticalMoveBorder
	{
		get
		{
			return verticalMoveBorder_;
		}
		set
		{
			verticalMoveBorder_ = value;
			calcMoveBorder();
		}
	}

	public GameObject listViewParts;

	private float maxLocate_ = 1000f;
	private float minLocate_ = -1000f;

	public float maxLocate
	{
		get
		{
			return maxLocate_;
		}
		set
		{
			maxLocate_ = value;
			calcMoveBorder();
		}
	}

	public float minLocate
	{
		get
		{
			return minLocate_;
		}
		set
		{
			minLocate_ = value;
			calcMoveBorder();
		}
	}

	protected float borderMaxLocate = 1000f;
	protected float borderMinLocate = -1000f;

	//移動限界を算出
	void calcMoveBorder()
	{
		// Example: maxLocate 1000 and a border of 160 let drags reach 1160, and the minimum side
		// mirrors to -1160.
		borderMaxLocate = maxLocate_ + verticalMoveBorder_; 
		borderMinLocate = minLocate_ - verticalMoveBorder_; 
	}

	protected float selectLoc = 0f;
	public float SelectLoc{get{return selectLoc;} set{selectLoc= value;}}
	
	public bool nonUpdateScrollPos= false;
	
	protected GUIScreenListView parent;
	protected GUICommonListView parent2;
	protected Rect listViewRect;
	
	/// <summary>
	/// The pop buttons move themselves away when this is zero.
	/// </summary>
	public int partsCount = 0;
	public List<GUIListPart> partObjs;
	public List<GUIListPart> outPartObjs;
	public List<GUIListPart> partObjs2;

	bool useOnOff = false;
	public bool UseOnOff{get{return useOnOff;}set{useOnOff=value;}}

	bool touch_begin = false;
	protected Vector2 startLoc = new Vector2(0f,0f);

	public Vector2 GetStartLoc()
	{
		return startLoc;
	}

	bool enableScroll = true;
	//スクロールの可否フラグ
	public bool EnableScroll{get{return enableScroll;}set{enableScroll=value;}}

	/// <summary>
	/// Static, so entries outlive every panel instance and are shared by all panels whose parent
	/// has the same name.
	/// </summary>
	private static Dictionary<string ,ScrollPosData > scrollPosDTS = new  Dictionary<string ,ScrollPosData >();

	protected override void Awake()
	{
		base.Awake();
		listViewRect = boundingRect;
		Debug.Log("listViewRect : "+listViewRect);
		// Goes through the property so the band is recomputed to 160 beyond each limit.
		verticalMoveBorder = 160f;

		_upBtnOfs = 145f;
		_topPartsBorderOfs = 22f;
		_scrollBarOfs = 126f;
	}
	
	public void SetParentListView(GameObject go)
	{
		parent = go.GetComponent<GUIScreenListView>();
		if(parent!=null)
		{
			Vector3 p = parent.gameObject.transform.position;
			// View rect in world space: the parent's listViewRect shifted by the parent's world
			// position.
			viewRect_ = new Rect(parent.listViewRect.xMin+p.x,parent.listViewRect.yMin+p.y,parent.listViewRect.width,parent.listViewRect.height);
		}
	}

	public void SetParentListView2(GameObject go)
	{
		parent2 = go.GetComponent<GUICommonListView>();
		if(parent2!=null)
		{
			Vector3 p = parent2.gameObject.transform.position;
			viewRect_ = new Rect(parent2.listViewRect.xMin+p.x,parent2.listViewRect.yMin+p.y,parent2.listViewRect.width,parent2.listViewRect.height);
		
		}
	}

	protected void Start()
	{
		// Only the first parent is handled here; a rect set through SetParentListView2 stays as
		// that call left it.
		if(parent!=null)
		{
			Vector3 p = parent.gameObject.transform.position;
			viewRect_ = new Rect(parent.listViewRect.xMin+p.x,parent.listViewRect.yMin+p.y,parent.listViewRect.width,parent.listViewRect.height);
		}
		
	}

	private Rect viewRect_;
	public Rect viewRect{get{return viewRect_;}}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (activeCollider == false) return;
		
		touch_begin = true;
		
		base.OnTouchBegan(touch,pos);

		//touch Point
		startLoc = pos;
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (activeCollider == false) return;
		
		if(!touch_begin)return;
		
		base.OnTouchMoved(touch,pos);

		if(EnableScroll)
		{
			// Plays the scroll sound when this event's delta is larger than the previous one,
			// unless an effect is running.
			if(Mathf.Abs(startLoc.y - pos.y)>Mathf.Abs(scrollSpeed) && !GUIMain.runingInEffect){
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL,false,false,GameSoundManager.SE_ch._SOUND_CH_BACKGROUND);
			}
			// Speed is the y delta per touch event, not a rate over time; after release, Update
			// reuses it as momentum.
			scrollSpeed = startLoc.y - pos.y;
		}
		else{
			scrollSpeed = 0;
		}

		// Example: startLoc.y 300 and pos.y 280 give a speed of 20, so selectLoc drops by 20,
		// clamped to the overscroll band.
		selectLoc -= scrollSpeed;
		selectLoc = Mathf.Max( Mathf.Min(selectLoc,borderMaxLocate) , borderMinLocate);		

		// Resetting startLoc makes the next delta relative to this event.
		startLoc = pos;
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos,bool flag)
	{
		base.OnTouchEnded(touch,pos,flag);
		touch_begin = false;
	}
	
	float scrollSpeed = 0f;
	//スクロールスピードのセット
	public void SetScrollSpeed(float spd)
	{
		scrollSpeed = spd;
	}
	//スクロールスピードのゲット
	public float GetScrollSpeed()
	{
		return scrollSpeed;
	}

	bool stillScroll = false;
	public bool StillScroll {get{ return stillScroll; } set{ stillScroll = value; }}

	public enum eMode { NORMAL = 0, USER = 1 }
	int panelMode = 0;
	public int PanelMode{get{return panelMode;}set{panelMode =value;}}

	bool bLeaderExDeck = true;
	public bool LeaderExDeck{get{return bLeaderExDeck;}set{bLeaderExDeck =value;}}
	bool bShowTop = true;
	public bool ShowTop{get{return bShowTop;}set{bShowTop =value;}}

	private float _upBtnOfs = 145f;
	public float upBtnOfs{get{return _upBtnOfs;}set{_upBtnOfs=value;}}
	private float _topPartsBorderOfs = 22f;
	public float topPartsBorderOfs{get{return _topPartsBorderOfs;}set{_topPartsBorderOfs=value;}}
	private float _scrollBarOfs = 126f;
	public float scrollBarOfs{get{return _scrollBarOfs;}set{_scrollBarOfs=value;}}

	private GUIScrollPopUpBtn scrollPopUpBtn_ = null;
	public GUIScrollPopUpBtn scrollPopUpBtn{get{return scrollPopUpBtn_;}}
	private GUIScrollPopDwBtn scrollPopDwBtn_ = null;
	public GUIScrollPopDwBtn scrollPopDwBtn{get{return scrollPopDwBtn_;}}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
		// Only the first child with each name is taken, and both buttons start at zero scale.
		if(scrollPopUpBtn_ == null && tran.name == "ScrollPopUpBtn")
		{
			scrollPopUpBtn_ = tran.gameObject.GetComponent<GUIScrollPopUpBtn>();
			scrollPopUpBtn_.transform.localScale = Vector3.zero;
		}
		else if(scrollPopDwBtn_ == null && tran.name == "ScrollPopDwBtn")
		{
			scrollPopDwBtn_ = tran.gameObject.GetComponent<GUIScrollPopDwBtn>();
			scrollPopDwBtn_.transform.localScale = Vector3.zero;
		}
	}

	private void UpdateUpDwBtn()
	{
		// 汎用項目リスト
		// 回収、売る、リストボタン
		if (scrollPopUpBtn_ != null)
		{
			// Below the top limit the up button gets zero speed and fades out; otherwise it
			// follows the panel's speed. The down button does the same beyond maxLocate.
			if (minLocate > selectLoc)
				scrollPopUpBtn_.ScrollSpeed = 0f;
			else
				scrollPopUpBtn_.ScrollSpeed = GetScrollSpeed();
		}
		if (scrollPopDwBtn_ != null)
		{
			if (maxLocate < selectLoc)
				scrollPopDwBtn_.ScrollSpeed = 0f;
			else
				scrollPopDwBtn_.ScrollSpeed = GetScrollSpeed();
		}
		
		// A tap stops momentum and snaps to the matching limit; each poll also clears that
		// button's trigger.
		if (scrollPopUpBtn_ != null && scrollPopUpBtn_.isTouchEndedTrg())
		{
			SetScrollSpeed(0f);
			selectLoc = minLocate;
			ShowGUI();
		}
		if (scrollPopDwBtn_ != null && scrollPopDwBtn_.isTouchEndedTrg())
		{
			SetScrollSpeed(0f);
			selectLoc = maxLocate;
			ShowGUI();
		}
		
		// While either button is held, StillScroll stops Update from decaying the speed.
		if ((scrollPopUpBtn_ != null && scrollPopUpBtn_.isTouchMoving()) || 
		    (scrollPopDwBtn_ != null && scrollPopDwBtn_.isTouchMoving()))
		{
			StillScroll = true;
		}
		else
		{
			StillScroll = false;
		}
	}

	protected float panelSpeed_= 0f;
	public float panelSpeed{get{return panelSpeed_;}}
	protected override void Update()
	{
		// Button state is handled first, so a tap's snap and StillScroll apply in this same frame.
		UpdateUpDwBtn();
		base.Update();
		panelSpeed_ = scrollSpeed;
		if (isTouchMoved == false)
		{
			// panelSpeed_ starts as the old selectLoc and has the new one subtracted at the end,
			// leaving this frame's movement; during a drag it is just scrollSpeed.
			panelSpeed_ = selectLoc;

			if (EnableScroll)
			{
				if (selectLoc > maxLocate_)
				{
					// Rubber band whose pull grows with overshoot: 80 past the limit on a 160 band
					// gives a rate of 0.5 and a step of 21 per frame. Speed is zeroed if selectLoc
					// is at or beyond the band edge.
					float RateInScrollView = (selectLoc - maxLocate_) / verticalMoveBorder_;
					selectLoc -= (RateInScrollView * 40f + 1f);
					if (selectLoc >= borderMaxLocate)
						scrollSpeed = 0f;
				}
				else if (selectLoc < minLocate_)
				{
					float RateInScrollView = (minLocate_ - selectLoc) / verticalMoveBorder_;
					selectLoc += (RateInScrollView * 40f + 1f);
					if (selectLoc <= borderMinLocate)
						scrollSpeed = 0f;
				}
				
				// Remaining speed is applied as momentum, in the same direction a drag moves.
				selectLoc -= scrollSpeed;
			}

			if (!stillScroll)
			{
				// Decay takes away 5% of |speed|^1.2 each frame, so a speed of 10 loses about 0.79
				// and becomes about 9.21; anything under 1 stops.
				scrollSpeed = System.Math.Sign(scrollSpeed) * System.Math.Max( System.Math.Abs(scrollSpeed) -(float)System.Math.Pow(System.Math.Abs(scrollSpeed),1.2f)*0.05f , 0f);
				if (System.Math.Abs(scrollSpeed) < 1f)
					scrollSpeed = 0f;
			}
			panelSpeed_ -= (selectLoc);
		}
		
		Util.SetLocalY(transform, selectLoc);
		
		
		if(UseOnOff)UpdateActive();
	}

	void UpdateActive()
	{
		for(int i=0;i<partObjs2.Count;i++)
		{
			GUIListPart obj = partObjs2[i];
			
			Transform t = obj.gameObject.transform;
			Vector3 p = t.position;

			// A part stays active only while its world y is strictly between -568 and 568.
			if(Y_MIN<p.y&&p.y<Y_MAX)
			{
				obj.Active(true);
			}
			else
			{
				obj.Active(false);
			}
		}
	}
	
	float Y_MAX = 320f+248f;
	float Y_MIN = -568f;
	
	public virtual float GetVerticalScrollPer()
	{
		return (gameObject.transform.localPosition.y + minLocate)/height;
	}

	public virtual float GetHorizontalScrollPer()
	{
		return (gameObject.transform.localPosition.x + minLocate)/width;
	}

	//-------------------------------
	// 次回起動時のスクロール位置の初期化チェック
	public bool InitScrollPos()
	{
		bool retFlg;
		string panelName_ = string.Empty;
		// When both parents are set, the first one's name is used.
		if(parent!=null)
		{panelName_ = parent.gameObject.name;}
		else if(parent2!=null)
		{panelName_ = parent2.gameObject.name;}
		
		if(panelName_ != string.Empty)
		{
			if(	scrollPosDTS.ContainsKey(panelName_) ) 
			{
				ScrollPosData scrData = scrollPosDTS[panelName_];
				
				if(scrData.initLocation_done == false)
				{
					retFlg = true;
					scrData.initLocation_done = true;
				}
				else
				{
					retFlg = false;
					SelectLoc = scrData.SelectLoc_bak;
				}
			}
			else
			{
				// A first visit creates the entry already marked done, so the next call restores
				// instead.
				ScrollPosData scrData = new ScrollPosData();
				scrollPosDTS.Add(panelName_, scrData);
				retFlg = true;
				scrData.initLocation_done = true;
			}
		}
		else
		{
			retFlg = true;
		}
		return retFlg;
	}
	//-------------------------------
	// 次回起動時のスクロール位置の保存
	public void SaveScrollPos()
	{
		string panelName_ = string.Empty;
		if(parent!=null)
		{panelName_ = parent.gameObject.name;}
		else if(parent2!=null)
		{panelName_ = parent2.gameObject.name;}

		// Saves only when InitScrollPos has already made an entry for this name.
		if(panelName_ != string.Empty && 
		   scrollPosDTS.ContainsKey(panelName_) )
		{
			ScrollPosData scrData = scrollPosDTS[panelName_];
			scrData.SelectLoc_bak = SelectLoc;
		}
	}
	//-------------------------------
	// 次回起動時のスクロール位置リセット
	public void ResetScrollPos()
	{
		string panelName_ = string.Empty;
		if(parent!=null)
		{panelName_ = parent.gameObject.name;}
		else if(parent2!=null)
		{panelName_ = parent2.gameObject.name;}
	
		if(panelName_ != string.Empty &&
		   scrollPosDTS.ContainsKey(panelName_) )
		{
			ScrollPosData scrData = scrollPosDTS[panelName_];
			// Keeps the saved value but makes the next InitScrollPos report a fresh start without
			// restoring it.
			scrData.initLocation_done = false;
		}
	}

	public class ScrollPosData
	{
		public bool initLocation_done = false;
		public float SelectLoc_bak = 0f;
	}
}
