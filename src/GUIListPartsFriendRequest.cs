/*
 * Extends the friend row with a "RejectionButton" child. ShowGUI forwards that button's began and
 * moved touches to this row. The RejectionButton and ProfileButton methods pass the row's object
 * and friend record to GUIScreenFriend.
 */
using UnityEngine;

public class GUIListPartsFriendRequest : GUIListPartsFriendBase {

	GUICollider rejectionCollider = null;
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if(rejectionCollider == null && tran.name == "RejectionButton")
		{
			// Only the first matching child is bound.
			rejectionCollider = tran.GetComponent<GUICollider>();
		}
	}
	public override void ShowGUI ()
	{
		base.ShowGUI ();
		
		if(rejectionCollider != null)
		{
			// Only the began and moved events are forwarded. OnTouchEnded is not subscribed on
			// this collider.
			rejectionCollider.onTouchBegan += (Touch touch, Vector2 pos) => {
				OnTouchBegan( touch, pos );
			};
			rejectionCollider.onTouchMoved += (Touch touch, Vector2 pos) => {
				OnTouchMoved( touch, pos );
			};
		}
	}
	
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		// Uses the protected position fields of GUIListPartsFriendBase.
		nowPostion = pos;
		
		base.OnTouchEnded (touch, pos, flag);
		
		Vector2 vec = (beganPostion - pos);
		float d = vec.magnitude;
		if( d < 20.0f ) {
		}
	}

	void RejectionButton()
	{
		Debug.Log ("RejectionButton");
		
		// Hands the row to ListPartsRequestSelected, the same screen hook used for request
		// handling.
		GUIScreenFriend.ListPartsRequestSelected (gameObject, friendStatus);
	}

	void ProfileButton()
	{
		Debug.Log ("ProfileButton");

		GUIScreenFriend.ListPartsFriendSelected (gameObject, friendStatus);
	}
	
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		// The rejection button is cleared after the base has cleared its own cached objects.
		if(rejectionCollider != null)
		{
			Util.ex2dGoClear(rejectionCollider.gameObject);
		}
	}
}
