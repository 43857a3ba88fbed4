using UnityEngine;

/// <summary>
/// Holds no data of its own. A touch released less than 20 units from where it began calls
/// GUIScreenFriendSendMessage.ListPartsSelected with no arguments, and movement of 20 units or more
/// does not.
/// </summary>
public class GUIListPartsFriendSendMessage : GUIListPart {
	
	Vector2 nowPostion;
	Vector2 beganPostion;
	
	// ------------------------------------
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	
	public override void ShowGUI ()
	{
		base.ShowGUI ();
	}
	
	// ------------------------------------
	
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		// With an inactive collider, the touch is ignored entirely.
		if (activeCollider == false) {
			return;
		}
		
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan (touch, pos);
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if (activeCollider == false) {
			return;
		}
		
		nowPostion = pos;
		
		base.OnTouchMoved (touch, pos);
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		
		nowPostion = pos;
		
		base.OnTouchEnded (touch, pos, flag);
		
		// Example: a start at (0,0) and a release at (12,15) give about 19.2, so this counts as a
		// selection.
		Vector2 vec = (beganPostion - pos);
		float d = vec.magnitude;
		if( d < 20.0f ) {
			// select
			
			GUIScreenFriendSendMessage.ListPartsSelected ();
		}
	}
	
	protected void Update () {
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
