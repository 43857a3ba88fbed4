/*
 * Mirrors the down button at the top of the list: it fades in while the parent GUISelectPanel's
 * scroll speed is above 0.1 and reports a short tap that the panel turns into a snap to minLocate.
 * The panel sets ScrollSpeed every frame and zeroes it once selectLoc is below minLocate. Touches
 * always go to the panel first; this button tracks its own press only at full alpha.
 */
using UnityEngine;

public class GUIScrollPopUpBtn : GUICollider
{
	Color color = new Color(1f, 1f, 1f, 0f);
	exSprite sprite;

	protected GUISelectPanel parent;

	/// <summary>
	/// Speed must exceed this, not merely be positive, before the button starts to fade in.
	/// </summary>
	float activeThreshold = 0.1f;
	float scrollSpeed  =  0f;
	public float ScrollSpeed { get{return scrollSpeed;} set{scrollSpeed=value;} }
	bool isActive = false;
	float alpha = 0f;
	/// <summary>
	/// At 0.1 per Update a full fade takes ten frames, and the button accepts presses only after it
	/// reaches alpha 1.
	/// </summary>
	float alphaSpeed = 0.1f;
	float zLocal;
	int touchEndCancelCt = 10;
	int parentMoveCancelCt = 8000000;
	int touchCt = 0;
	bool touchEndedTrg = false;
	public bool isTouchEndedTrg()
	{
		bool ended = touchEndedTrg;
		touchEndedTrg = false;
		// The trigger is cleared on every read, whether or not the button is active.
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
		
		// Hidden at start by moving it 4000 back in z until alpha rises above zero.
		Util.SetLocalZ(transform,zLocal+z_hide);
		parent = gameObject.transform.parent.gameObject.GetComponent<GUISelectPanel>();


		border = GUIFaceIndicator.GetBorderTop;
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

	bool bIsShowed =false;
	public override void ShowGUI()
	{
		base.ShowGUI();

		if(border!=null&&borderCollider!=null&&myCollider!=null)
		{
			// Placed just below the top border: the border's centre y minus half of each
			// collider's height.
			y_position = border.transform.position.y - (borderCollider.size.y/2f) - (myCollider.size.y/2f);
			y_position = y_position ;
		}

	}

	protected override void Update()
	{
		if(bIsShowed == false)
		{
			ShowGUI();
			bIsShowed = true;
		}

		base.Update();

		// A held press freezes alpha and isActive until it ends.
		if(!touch_begin)
		{
			if(scrollSpeed > activeThreshold )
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
			// An empty panel sends the button to y 10000.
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
			// Opposite test to the down button: the move is passed on only when the panel's speed
			// is less than the y distance since its last touch point.
			if(parent.GetScrollSpeed() < tpos.y )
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

		// A release with flag set and fewer than ten moves becomes the tap the panel polls.
		if(flag && touchCt < touchEndCancelCt){
			touchEndedTrg = true;
		}

		base.OnTouchEnded(touch,pos,flag);
		touch_begin = false;
	}
}
