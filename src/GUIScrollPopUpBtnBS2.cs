/*
 * A pop-up button fades in while its parent panel scrolls faster than activeThreshold and fades
 * out otherwise. While fully transparent it is pushed back in z. Every touch is first handed to
 * the parent GUISelectPanelBSPartsUD2. The button handles a touch itself only once it is fully
 * faded in, and a short tap sets a one-shot flag that isTouchEndedTrg reads. On its first Update
 * it calls ShowGUI once to work out its y position from the parent's list view.
 */
using UnityEngine;

public class GUIScrollPopUpBtnBS2 : GUICollider {
	
	private exSprite		sprite;
	protected	GUISelectPanelBSPartsUD2	parent;
	
	private		float	scrollSpeed;
	private		float	activeThreshold = 0.1f;
	private		bool	isActive = false;
	private		float	alpha;
	private		float	alphaSpeed = 0.1f;
	private		float	zLocal;
	private		int		touchCt;
	private		int		touchEndCancelCt = 10;
	/// <summary>
	/// Moved events go to the parent only while touchCt is below this cap of 800*10000 = 8,000,000.
	/// </summary>
	private		int		parentMoveCancelCt = 800*10000;
	private		float	z_hide = 4000.0f;
	private		bool	touchEndedTrg;
	private		bool	touch_begin;
	private		Vector2	beginLoc = new Vector2(0,0);
	
	private		float	y_position;
	
	
	private		Color	color = new Color(1.0f,1.0f,1.0f,0.0f);
	
	GameObject border;
	BoxCollider borderCollider;
	BoxCollider myCollider;
	
	//リスト.1回だけShowGUIするようにする場合はtrue.
	private bool bIsShowed = false;
	
//----プロパティ-------------

	public float ScrollSpeed
	{
		get
		{
			return scrollSpeed;
		}
		set
		{
			scrollSpeed	= value;
		}
	}
	
	/// <summary>
	/// Reading clears the flag, so each tap is reported at most once. A tap is never reported while
	/// inactive.
	/// </summary>
	public bool isTouchEndedTrg(){
		bool ended = touchEndedTrg;
		touchEndedTrg = false;
		if( isActive ){
			return ended;
		}else{
			return false;
		}
	}
	public bool isTouchMoving(){
		if( isActive ){
			return	touch_begin;
		}else{
			return	false;
		}
	}
	
//----------------

	protected override void Awake()
	{
		base.Awake();
		
		sprite = gameObject.GetComponent<exSprite>();
		sprite.color = color;
		
		zLocal = transform.localPosition.z;
		// Starts hidden behind the view until alpha rises above 0 in Update.
		Util.SetLocalZ(transform, zLocal + z_hide);
		
		GameObject ui = this.gameObject.transform.parent.gameObject;
		parent = ui.GetComponent<GUISelectPanelBSPartsUD2>();
		
		border = GUIFaceIndicator.GetBorderTop;
		if (border != null) {
			borderCollider = border.GetComponent<BoxCollider> ();
			if (borderCollider != null) {
				myCollider = gameObject.gameObject.GetComponent<BoxCollider> ();
			}
		}
		
		bIsShowed = false;
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
			
		if (border != null && borderCollider != null && myCollider != null) {
			// Puts the button half its collider height plus 8 below the top of the view; e.g. yMax
			// 300 and height 40 give 300-20-8 = 272. Without the border colliders y_position stays
			// 0.
			y_position = parent.ListWindowViewRect.yMax;
			y_position = y_position - myCollider.size.y/2;
			
			y_position -= 8;
		}
	}
	
	protected override void Update()
	{
		if (!bIsShowed) {
			ShowGUI();
			bIsShowed = true;
		}
		
		base.Update();
		
		// Alpha is frozen while pressed. At 0.1 per frame a fade takes about 10 frames. isActive
		// turns true only at full alpha but turns false as soon as speed drops.
		if( !touch_begin )
		{
			if( scrollSpeed > activeThreshold )
			{
				if( alpha < 1 ){
					alpha += alphaSpeed;
				}
				if( alpha >= 1 )
				{
					isActive = true;
					alpha	= 1;
				}
			}
			else
			{
				isActive = false;
				if( alpha > 0 ){
					alpha -= alphaSpeed;
				}
				
				if( alpha <= 0 )
				{
					alpha	= 0;
				}
			}
		}
		
		
		if( alpha > 0 ){
			Util.SetLocalZ(transform, zLocal);
		}else{
			Util.SetLocalZ(transform, zLocal + z_hide);
		}
		
		color.a = alpha;
		sprite.color = color;
		
		if(parent.partsCount >0){
			Util.SetY(transform, y_position);
		}else{
			Util.SetY(transform, 10000);//	パーツがないときはポップアップを表示しない。
		}
		
	}
	
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (!activeCollider) {
			return;
		}
		
		
		if( parent != null )
		{
			parent.OnTouchBegan(touch, pos);
		}
		
		// The parent still gets the touch when this button is inactive.
		if( !isActive )
		{
			return;
		}
		
		touchCt = 0;
		
		touch_begin = true;
		
		base.OnTouchBegan(touch, pos);//GUICollider.cs
		
		beginLoc = pos;
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (!activeCollider) {
			return;
		}

		if( parent != null )
		{
			Vector2 vel = parent.GetStartLoc() - pos;
			
			// Forwards only when the vertical offset from the parent's start location exceeds its
			// scroll speed.
			if( parent.GetScrollSpeed() < vel.y && touchCt < parentMoveCancelCt ){
				parent.OnTouchMoved(touch, pos);
			}
		}
		
		
		if( !isActive )
		{
			return;
		}
		
		if (!touch_begin) {
			return;
		}
		
		touchCt++;
		
		base.OnTouchMoved(touch, pos);
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if (!activeCollider) {
			return;
		}
		
		if (parent != null) {
			parent.OnTouchEnded(touch, pos, flag);
		}
		
		if( !isActive )
		{
			return;
		}
		
		// Counts as a tap only if fewer than 10 moves happened since the touch began.
		if( flag && touchCt < touchEndCancelCt ){
			touchEndedTrg = true;
		}
		
		base.OnTouchEnded(touch, pos, flag);
		
		touch_begin = false;
	}
}
