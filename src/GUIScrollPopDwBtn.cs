/*
 * Shows a button near the bottom border of its parent GUISelectPanel that fades in while the
 * panel's scroll speed is below -0.1, and reports a short tap on it. The panel writes ScrollSpeed
 * and polls isTouchEndedTrg and isTouchMoving each frame. The button passes every touch to the
 * panel first, then tracks its own press only once it is fully visible.
 */
using UnityEngine;

public class GUIScrollPopDwBtn : GUICollider
{
	Color color = new Color(1f, 1f, 1f, 0f);
	exSprite sprite;

	protected GUISelectPanel parent;

	/// <summary>
	/// Speed must fall below this, not merely below zero, so a slow drift of -0.1 or more fades the
	/// button out.
	/// </summary>
	float activeThreshold = -0.1f;
	float scrollSpeed  =  0f;
	public float ScrollSpeed { get{return scrollSpeed;} set{scrollSpeed=value;} }
	bool isActive = false;
	float alpha = 0f;
	/// <summary>
	/// Alpha moves 0.1 per Update, so fading from 0 to 1 takes ten frames; isActive turns on only
	/// at full alpha, but turns off on the first frame of a fade-out.
	/// </summary>
	float alphaSpeed = 0.1f;
	float zLocal;
	/// <summary>
	/// A release counts as a tap only if fewer than this many move events came in since the press.
	/// </summary>
	int touchEndCancelCt = 10;
	int parentMoveCancelCt = 8000000;
	int touchCt = 0;
	bool touchEndedTrg = false;
	public bool isTouchEndedTrg()
	{
		// Reading clears the trigger even while inactive, so an old tap cannot fire on a later
		// call.
		bool ended = touchEndedTrg;
		touchEndedTrg = false;
		if (isActive) return ended;
		return false;
	}

	bool touch_begin = false;
	public bool isTouchMoving()
	{
		if (isActive) return touch_begin;
		return false;
	}


	float z_hide = 4000f;
	public float y_offset = 0f;
	float y_position = 0f;

	GameObject border;
	BoxCollider borderCollider;
	BoxCollider myCollider;


	Vector2 beginLoc = new Vector2(0f,0f);

	protected override void Awake()
	{
		base.Awake();
		sprite = gameObject.GetComponent<exSprite>();
		sprite.color = color;
		zLocal = transform.localPosition.z;
		
		// While hidden the button is pushed 4000 back in z; Update puts it back at zLocal whenever
		// alpha is above zero.
		Util.SetLocalZ(transform,zLocal+z_hide);
		parent = gameObject.transform.parent.gameObject.GetComponent<GUISelectPanel>();


		border = GUIFace.GetBorderBottom;
		if(border!=null)
		{
			borderCollider = border.GetComponent<BoxCollider>();
			if(borderCollider!=null)
			{
				myCollider = gameObject.GetComponent<BoxCollider>();
			}
		}

		bIsShowed = false;
		
	}

	bool bIsShowed;
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		if(border!=null&&borderCollider!=null&&myCollider!=null)
		{
			// Places the button just above the bottom border: the border's centre y plus half of
			// each collider's height. It runs on the first Update, not in Awake.
			y_position = border.transform.position.y + (borderCollider.size.y/2f) + (myCollider.size.y/2f);
			y_position = y_position ;
			
		}

	}

	protected override void Update()
	{
		if(bIsShowed==false)
		{
			ShowGUI();
			bIsShowed = true;
		}

		base.Update();

		// While pressed the fade is frozen, so the button neither fades nor turns inactive under
		// the finger.
		if(!touch_begin)
		{
			if(scrollSpeed < activeThreshold )
			{
				if(alpha<1)alpha+=alphaSpeed;
				if(alpha>=1)
				{
					isActive=true;
					alpha = 1;
				}
			}else{
				isActive=false;
				if(alpha>0)alpha-=alphaSpeed;
				if(alpha<=0)alpha=0;
			}
		}


		if(alpha>0)
		{
			Util.SetLocalZ(transform, zLocal);
		}
		else{
			Util.SetLocalZ(transform,zLocal+z_hide);
		}

		color.a = alpha;
		sprite.color = color;

		if(parent.partsCount>0)
		{
			Util.SetY(transform, y_position + y_offset);
		}
		else
		{
			// With no parts in the panel the button is parked at y 10000, away from its border
			// position.
			Util.SetY(transform, 10000f);
		}
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (activeCollider == false) return;
		
		if(parent!=null)
		{
			parent.OnTouchBegan(touch,pos);
		}
		
		if(!isActive)return;
		touchCt = 0;
		touch_begin = true;
		base.OnTouchBegan(touch,pos);
		beginLoc = pos;
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (activeCollider == false) return;
		
		if(parent!=null)
		{
			Vector2 tpos = parent.GetStartLoc() - pos;
			// The move goes to the panel only when the panel's current speed is greater than the y
			// distance from its last touch point to this one.
			if(parent.GetScrollSpeed() > tpos.y )
			{
				if(touchCt<parentMoveCancelCt)
					parent.OnTouchMoved(touch,pos);
			}
		}
		
		if(!isActive)return;
		if(!touch_begin)return;
		touchCt ++;
		base.OnTouchMoved(touch,pos);
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos , bool flag)
	{
		if (activeCollider == false) return;
		
		if(parent!=null)
		{
			parent.OnTouchEnded(touch,pos,flag);
		}
		
		if(!isActive)return;

		// Only a release with flag set and fewer than ten moves raises the trigger that the panel
		// polls.
		if(flag && touchCt < touchEndCancelCt){
			touchEndedTrg = true;
		}

		base.OnTouchEnded(touch,pos,flag);
		touch_begin = false;

	}
}
