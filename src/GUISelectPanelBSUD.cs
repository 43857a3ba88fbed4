/*
 * Scrolls a panel vertically by keeping a position value, selectLoc, that touch drags change
 * directly. Update eases that value back into range, decays the leftover speed and writes it to
 * the transform each frame. Drags are clamped to soft borders, which lie verticalMoveBorder beyond
 * minLocate and maxLocate. After release, positions outside the hard limits are pulled back.
 * Optional child buttons named ScrollPopUpBtn and ScrollPopDwBtn, found in InitChild, receive the
 * current speed and, on release, jump the panel to minLocate or maxLocate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 要素を縦に並べたパネル
/// 一部だけ表示される
/// </summary>
public class GUISelectPanelBSUD : GUICollider
{
	public bool isVertical;	//縦にスワイプするか
	private float verticalMoveBorder_;	//移動量

	protected float selectLoc;
	public bool nonUpdateScrollPos;

	//表示できるコンテンツ全体の枠
	protected Rect listViewRect;
	//リスト全体の表示枠
	private Rect listWindowViewRect;

	//表示枠
	private Rect viewRect_;

	public List<GUIListPartBS> partObjs;

	private bool touch_begin;
	private bool stillScroll = false;
	private GUIScrollPopUpBtn scrollPopUpBtn;
	private GUIScrollPopDwBtn scrollPopDwBtn;

	protected float scrollSpeed;
	protected float panelSpeed_;
	private float maxLocate_ = 1000f;
	private float minLocate_ = -1000f;

	protected float borderMaxLocate = 1000f;
	protected float borderMinLocate = -1000f;

	//スワイプ開始座標
	protected Vector2 startLoc = new Vector2(0, 0);

	//スクロール機能のオンオフ
	private bool enableScroll = true;

	//上のスタートポジション設定
	private bool bShowTop = true;

	public float verticalMoveBorder
	{
		get { return verticalMoveBorder_; }
		set
		{
			verticalMoveBorder_ = value;
			calcMoveBorder();
		}
	}

	public float maxLocate
	{
		get { return maxLocate_; }
		set
		{
			maxLocate_ = value;
			calcMoveBorder();
		}
	}
	public float minLocate
	{
		get { return minLocate_; }
		set
		{
			minLocate_ = value;
			calcMoveBorder();
		}
	}

	/// <summary>
	/// Keeps the soft borders in step with the hard limits, and the setters of verticalMoveBorder,
	/// maxLocate and minLocate all call it. With the default limits and a border of 160, the
	/// allowed drag range is -1160 to 1160.
	/// </summary>
	private void calcMoveBorder()
	{
		borderMaxLocate = maxLocate_ + verticalMoveBorder_;
		borderMinLocate = minLocate_ - verticalMoveBorder_;
	}

	public Rect ListWindowViewRect
	{
		get { return listWindowViewRect; }
		set
		{
			listWindowViewRect = value;
			viewRect_ = new Rect(listWindowViewRect.xMin, listWindowViewRect.yMin, listWindowViewRect.width, listWindowViewRect.height);
		}
	}

	/// <summary>
	/// スワイプした裏を判定する為の長方形
	/// </summary>
	public Rect viewRect
	{
		get { return viewRect_; }
	}

	public float SelectLoc
	{
		get { return selectLoc; }
		set { selectLoc = value; }
	}

	public Vector2 GetStartLoc()
	{
		return startLoc;
	}

	public bool EnableScroll
	{
		get { return enableScroll; }
		set { enableScroll = value; }
	}

	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();

		listViewRect = boundingRect;
		// Assigned through the property so the soft borders are recomputed from the default
		// limits.
		verticalMoveBorder = 160f;
	}

	protected void Start()
	{
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (!activeCollider)
		{
			return;
		}

		touch_begin = true;
		base.OnTouchBegan(touch, pos);
		startLoc = pos;
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (!activeCollider)
		{
			return;
		}

		if (!touch_begin)
		{
			return;
		}
		base.OnTouchMoved(touch, pos);


		if (Mathf.Abs(startLoc.y - pos.y) > Mathf.Abs(scrollSpeed))
		{

		}



		//スクロールの設定によって最初にMDワールドのスクロール速度の計算を止めてしまいたかった
		if (EnableScroll)
		{
			// This is the finger delta since the last event, and selectLoc moves by its negation.
			// A finger rising 5 units gives a speed of -5 and raises selectLoc by 5.
			scrollSpeed = startLoc.y - pos.y;
		}
		else
		{
			scrollSpeed = 0f;
		}
		selectLoc -= scrollSpeed;

		//移動可能箇所をはみ出さない処理
		selectLoc = Mathf.Max(Mathf.Min(selectLoc, borderMaxLocate), borderMinLocate);

		// Resetting the origin makes each move event measure only its own step, not the whole
		// drag.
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
		get { return stillScroll; }
		set { stillScroll = value; }
	}

	public bool ShowTop
	{
		get { return bShowTop; }
		set { bShowTop = value; }
	}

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
	}



	/// <summary>
	/// Gives each button the current speed, or zero once selectLoc is past that button's end. When
	/// a button's release trigger fires, the panel jumps to the matching end. StillScroll is set
	/// while either button is being dragged, so Update skips the speed decay.
	/// </summary>
	private void UpdateUpDwBtn()
	{
		if (scrollPopUpBtn != null)
		{

			if (minLocate > selectLoc)
			{
				scrollPopUpBtn.ScrollSpeed = 0;
			}
			else
			{
				scrollPopUpBtn.ScrollSpeed = GetScrollSpeed();
			}
		}
		if (scrollPopDwBtn != null)
		{


			if (maxLocate < selectLoc)
			{
				scrollPopDwBtn.ScrollSpeed = 0;
			}
			else
			{
				scrollPopDwBtn.ScrollSpeed = GetScrollSpeed();
			}
		}


		if (scrollPopUpBtn != null)
		{
			if (scrollPopUpBtn.isTouchEndedTrg())
			{
				SetScrollSpeed(0);
				selectLoc = minLocate;
				ShowGUI();
			}
		}

		if (scrollPopDwBtn != null)
		{
			if (scrollPopDwBtn.isTouchEndedTrg())
			{
				SetScrollSpeed(0);
				selectLoc = maxLocate;
				ShowGUI();
			}
		}

		if (scrollPopUpBtn != null && scrollPopUpBtn.isTouchMoving() ||
			 scrollPopDwBtn != null && scrollPopDwBtn.isTouchMoving())
		{
			StillScroll = true;
		}
		else
		{
			StillScroll = false;
		}

	}




	public float panelSpeed
	{
		get { return panelSpeed_; }
	}

	protected override void Update()
	{
		UpdateUpDwBtn();

		base.Update();

		// While dragging, panelSpeed is the drag speed. Otherwise it ends as the position before
		// this frame's easing minus the position after it.
		panelSpeed_ = scrollSpeed;
		if (!isTouchMoved)
		{
			panelSpeed_ = selectLoc;
			// バウンド機能
			if (EnableScroll)
			{
				if (selectLoc > maxLocate_)
				{
					// This mirrors the pull-back below minLocate, pushing downward instead. If the
					// panel is still at or beyond the soft border afterwards, the speed is
					// dropped.
					float t = (selectLoc - maxLocate_) / verticalMoveBorder_;
					selectLoc -= t * 40.0f + 1f;
					if (selectLoc >= borderMaxLocate)
					{
						scrollSpeed = 0.0f;
					}
				}
				else if (selectLoc < minLocate_)
				{
					// The push-up grows with the undershoot. At 80 below minLocate, t is 0.5 and
					// the step is 21 up.
					float t = (minLocate_ - selectLoc) / verticalMoveBorder_;
					selectLoc += t * 40.0f + 1f;
					if (selectLoc <= borderMinLocate)
					{
						scrollSpeed = 0.0f;
					}
				}
				// Leftover momentum keeps moving the panel after release, in the direction of the
				// last drag.
				selectLoc -= scrollSpeed;
			}
			if (!stillScroll)
			{
				/// バウンド機能
				scrollSpeed = (float)(Math.Sign(scrollSpeed) * Math.Max(Math.Abs(scrollSpeed) - (float)Math.Pow((double)Math.Abs(scrollSpeed), 1.2f) * 0.05f, 0.0f));
				if (Math.Abs(scrollSpeed) < 1.0f)
				{
					scrollSpeed = 0.0f;
				}
			}
			panelSpeed_ -= selectLoc;
		}
		Util.SetLocalY(transform, selectLoc);
	}

	/// <summary>
	/// Returns (local Y + minLocate) / height; with minLocate -1000, a local Y of 1200 and a height
	/// of 400 this gives 0.5.
	/// </summary>
	public virtual float GetVerticalScrollPer() {
		return (gameObject.transform.localPosition.y + minLocate) / height;
	}

	public virtual float GetHorizontalScrollPer() {
		return (gameObject.transform.localPosition.x + minLocate)/ width;
	}
}
