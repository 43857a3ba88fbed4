/*
 * Scrolls a panel vertically with the same drag, bounce and decay rules as GUISelectPanelBSUD. It
 * adds three things: a scroll sound while dragging, switching list parts on and off by screen
 * height, and scroll positions remembered per parent object name in a static dictionary. Those
 * saved positions outlive the instance. A caller can ask InitScrollPos whether to lay out from
 * scratch or resume, call SaveScrollPos before leaving, and call ResetScrollPos to force a fresh
 * start next time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 要素を縦に並べたパネル
/// 一部だけ表示される
/// </summary>
public class GUISelectPanelBSUD2 : GUICollider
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

	public List<GUIListPart> partObjs;
	public List<GUIListPart> partObjs2;
	private bool useOnOff = false;
	private bool touch_begin;
	private bool stillScroll = false;
	public GUIScrollPopUpBtn scrollPopUpBtn;
	public GUIScrollPopDwBtn scrollPopDwBtn;

	private float scrollSpeed;
	private float panelSpeed_;
	
	//画面内に置いておく位置
	private float maxLocate_ = 1000f;
	private float minLocate_ = -1000f;
	protected float borderMaxLocate = 1000f;
	protected float borderMinLocate = -1000f;
	
	//スワイプ開始座標
	protected Vector2 startLoc = new Vector2(0, 0);

	//スクロール機能のオンオフ
	private bool enableScroll = true;

	//初期位置を変更するのに使うっぽい
	private bool bShowTop = true;

	/// <summary>
	/// Static, so entries are shared by every panel instance and outlive any single one. The key is
	/// the parent GameObject's name, so panels under parents with the same name share one entry.
	/// </summary>
	private static Dictionary<string, ScrollPosData2> scrollPosDTS = new Dictionary<string, ScrollPosData2>();

	public float verticalMoveBorder {
		get { return verticalMoveBorder_;}
		set {
			verticalMoveBorder_ = value;
			calcMoveBorder();
		}
	}

	public float maxLocate{
		get { return maxLocate_; }
		set{
			maxLocate_ = value;
			calcMoveBorder();
		}
	}
	public float minLocate{
		get { return minLocate_;}
		set{
			minLocate_ = value;
			calcMoveBorder();
		}
	}
	
	private void calcMoveBorder(){
		borderMaxLocate = maxLocate_ + verticalMoveBorder_;
		borderMinLocate = minLocate_ - verticalMoveBorder_;
	}

	public Rect ListWindowViewRect{
		get {return listWindowViewRect;}
		set{
			listWindowViewRect = value;
			viewRect_ = new Rect(listWindowViewRect.xMin, listWindowViewRect.yMin, listWindowViewRect.width, listWindowViewRect.height);
		}
	}

	/// <summary>
	/// スワイプした裏を判定する為の長方形
	/// </summary>
	public Rect viewRect{
		get {return viewRect_;}
	}

	public float SelectLoc{
		get { return selectLoc;}
		set { selectLoc = value;}
	}

	public bool UseOnOff{
		get {return useOnOff;}
		set{useOnOff = value;}
	}
	

	public Vector2 GetStartLoc(){
		return startLoc;
	}

	public bool EnableScroll {		
		get { return enableScroll; }
		set { enableScroll = value; }
	}
	
	// Use this for initialization
	override protected void Awake () {
		base.Awake ();

		listViewRect = base.boundingRect;
		verticalMoveBorder = 160f;
	}
	
	protected void Start () {
	}

	public override void OnTouchBegan (Touch touch, Vector2 pos){
		if ( !activeCollider ) {
			return;
		}
		touch_begin = true;
		base.OnTouchBegan(touch, pos);
		startLoc = pos;
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos){
		if ( !activeCollider ) {
			return;
		}
		if ( !touch_begin ) {
			return;
		}
		base.OnTouchMoved(touch, pos);

		//スクロールの設定によって最初にMDワールドのスクロール速度の計算を止めてしまいたかった
		if (EnableScroll) {
			// The sound plays only when this step is larger in size than scrollSpeed, and not
			// while GUIMain.runingInEffect is set. scrollSpeed holds the previous step unless
			// Update has decayed it since.
			if ((Mathf.Abs(startLoc.y - pos.y) > Mathf.Abs(scrollSpeed)))
			{
				if (GUIMain.runingInEffect == false)
				{
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL, false, false, 3);
				}
			}
			scrollSpeed = startLoc.y - pos.y;

				

		} else {
			scrollSpeed = 0f;
		}
		selectLoc -= scrollSpeed;

		//移動可能箇所をはみ出さない処理
		selectLoc = Mathf.Max(Mathf.Min(selectLoc, borderMaxLocate), borderMinLocate);

		startLoc = pos;
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag){
		base.OnTouchEnded(touch, pos, flag);
		touch_begin = false;
	}

	public void SetScrollSpeed(float spd){
		scrollSpeed = spd;
	}

	public float GetScrollSpeed(){
		return scrollSpeed;
	}

	public bool StillScroll{
		get { return stillScroll;}
		set { stillScroll = value;}
	}

	public bool ShowTop {
		get {return bShowTop;}
		set {bShowTop = value;}
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if (scrollPopUpBtn == null && tran.name == "ScrollPopUpBtn"){
			scrollPopUpBtn = tran.gameObject.GetComponent<GUIScrollPopUpBtn>();

		} else if (scrollPopDwBtn == null && tran.name == "ScrollPopDwBtn"){
			scrollPopDwBtn = tran.gameObject.GetComponent<GUIScrollPopDwBtn>();
		}
	}



	/// <summary>
	/// Runs first in Update so StillScroll is current when the decay step reads it. A button
	/// release jumps selectLoc straight to minLocate or maxLocate with zero speed.
	/// </summary>
	private void UpdateUpDwBtn(){
		if (scrollPopUpBtn != null) {

			if (minLocate > selectLoc) {
				scrollPopUpBtn.ScrollSpeed = 0;
			} else {
				scrollPopUpBtn.ScrollSpeed = GetScrollSpeed();
			}
		}
		if (scrollPopDwBtn != null) {


			if (maxLocate < selectLoc) {
				scrollPopDwBtn.ScrollSpeed = 0;
			} else {
				scrollPopDwBtn.ScrollSpeed = GetScrollSpeed();
			}
		}


		if (scrollPopUpBtn != null) {
			if (scrollPopUpBtn.isTouchEndedTrg()) {
				SetScrollSpeed(0);
				selectLoc = minLocate;
				ShowGUI();
			}
		}

		if (scrollPopDwBtn != null) {
			if (scrollPopDwBtn.isTouchEndedTrg()) {
				SetScrollSpeed (0);
				selectLoc = maxLocate;
				ShowGUI();
			}
		}

		if ( scrollPopUpBtn!=null && scrollPopUpBtn.isTouchMoving() ||
		     scrollPopDwBtn!=null && scrollPopDwBtn.isTouchMoving() ) {
			StillScroll = true;
		} else {
			StillScroll = false;
		}
	}
		



	public float panelSpeed{
		get { return panelSpeed_;}
	}
	override protected void Update () {
		UpdateUpDwBtn();

		base.Update();

		// While dragging, panelSpeed is the drag speed; otherwise it is the position before easing
		// minus the position after it.
		panelSpeed_ = scrollSpeed;
		if(isTouchMoved == false){
			panelSpeed_ = selectLoc;
			// バウンド機能
			if (EnableScroll) {
				if(selectLoc > maxLocate_){
					// At 80 past maxLocate with a border of 160, a is 0.5 and selectLoc steps 21
					// back. Below minLocate, the same step goes up.
					float a = (selectLoc - maxLocate_) / verticalMoveBorder_;
					selectLoc -= a * 40 + 1;
					if (selectLoc >= borderMaxLocate){
						scrollSpeed = 0;
					}
				}else if(selectLoc < minLocate_){
					float a = (minLocate_ - selectLoc) / verticalMoveBorder_;
					selectLoc += a * 40 + 1;
					if (selectLoc <= borderMinLocate){
						scrollSpeed = 0;
					}
				}
				selectLoc -= scrollSpeed;
			}
			if (stillScroll == false) {
				// バウンド機能
				scrollSpeed = (float)(Math.Sign(scrollSpeed) * Math.Max(Math.Abs(scrollSpeed) - (float)Math.Pow(Math.Abs(scrollSpeed), 1.2f) * 0.05f, 0));
				if(Math.Abs(scrollSpeed) < 1f)scrollSpeed = 0;
			}
			panelSpeed_ -= selectLoc;
		}
		Util.SetLocalY(this.transform, selectLoc);
		// Visibility switching runs after the position is applied, so it checks this frame's
		// positions.
		if (UseOnOff) {
			UpdateActive ();

		}
	}
	/// <summary>
	/// Checks world positions, not local ones. A part counts as on screen only when its Y is
	/// strictly between -568 and 568, and every other part is switched off. Only partObjs2 is read,
	/// not partObjs.
	/// </summary>
	public void UpdateActive()
	{
		for(int i=0;i<partObjs2.Count;i++)
		{
			var partObj = partObjs2[i];
			var tran = partObj.gameObject.transform;
			Vector3 pos = tran.position;
			
			if (Y_MIN < pos.y && pos.y < Y_MAX) {
				partObj.Active (true);
			} else {
				//描画が止まるのが問題
				partObj.Active (false);
			}
		}
	}

	private const float Y_MAX = 568;
	private const float Y_MIN = -568;

	public virtual float GetVerticalScrollPer() {
		return (gameObject.transform.localPosition.y + minLocate) / height;
	}

	public virtual float GetHorizontalScrollPer() {
		return (gameObject.transform.localPosition.x + minLocate)/ width;
	}

	/// <summary>
	/// Returns true when the caller should place the panel at its start position, and false after
	/// restoring the saved SelectLoc. The first call for a parent name creates the entry and
	/// returns true. Later calls return false until ResetScrollPos clears the flag. An empty parent
	/// name stores nothing and always returns true.
	/// </summary>
	public bool InitScrollPos() {
		bool init_flag;
		string parent_name = string.Empty;
		parent_name = gameObject.transform.parent.gameObject.name;

		if (parent_name != string.Empty) {
			if (scrollPosDTS.ContainsKey (parent_name)) {
				var data = scrollPosDTS [parent_name];
				if (data.initLocation_done == false) {
					init_flag = true;
					// ScrollPosData2 is a class, so changing data changes the stored entry
					// directly.
					data.initLocation_done = true;
				} else {
					init_flag = false;
					this.SelectLoc = data.SelectLoc_bak;
				}
			} else {
				var data = new ScrollPosData2 ();
				scrollPosDTS.Add (parent_name, data);
				init_flag = true;

				data.initLocation_done = true;
			}
		} else {
			init_flag = true;
		}
		return init_flag;
	}
	
	public void SaveScrollPos() {
		string parent_name = string.Empty;
		parent_name = gameObject.transform.parent.gameObject.name;
		
		if (parent_name != string.Empty)
		{
			// Nothing is saved for a parent that InitScrollPos has not registered.
			if (scrollPosDTS.ContainsKey(parent_name))
			{
				var data = scrollPosDTS[parent_name];
				
				data.SelectLoc_bak = this.SelectLoc;
			}
		}
	}
	
	public void ResetScrollPos() {
		string parent_name = string.Empty;
		parent_name = gameObject.transform.parent.gameObject.name;
		if (parent_name != string.Empty) {
			if (scrollPosDTS.ContainsKey (parent_name)) {
				var data = scrollPosDTS [parent_name];
				// The saved value stays, but the next InitScrollPos returns true without restoring
				// it.
				data.initLocation_done = false;
			}
		}
	}

	public class ScrollPosData2
	{
		public bool initLocation_done = false;
		public float SelectLoc_bak = 0;
	}
}
