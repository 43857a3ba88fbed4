/*
 * A friend list row that adds a Profile button to the shared friend row. InitChild finds the
 * button's collider, and ShowGUI forwards its touch events into this row so touches on the button
 * still reach the row's position tracking. ProfileButton and DeleteButton pass this row's game
 * object and friendStatus to the friend screen. OnDestroy clears the button's object through
 * Util.ex2dGoClear.
 */
using UnityEngine;

public class GUIListPartsFriend : GUIListPartsFriendBase
{
	private	GUICollider		profileCollider;

	protected override void	InitChild(Transform tran)			{	base.InitChild(tran);
		if (profileCollider==null && tran.name=="Profile") {	profileCollider = (GUICollider)tran.GetComponent<GUICollider>();
		}
	}

	public override void		ShowGUI()
	{
		base.ShowGUI();

		if (profileCollider != null) {
			profileCollider.onTouchBegan += (touch, pos) => { OnTouchBegan(touch, pos); };
			profileCollider.onTouchMoved += (touch, pos) => { OnTouchMoved(touch, pos); };
			profileCollider.onTouchEnded += (touch, pos, flag) => { OnTouchEnded(touch, pos, flag); };
		}
	}
		

	public override void		OnTouchEnded(Touch touch, Vector2 pos, bool flag)		{	if (!activeCollider) {	return; }
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);

		Vector2 diffPos = beganPostion - pos;
		float distance = diffPos.magnitude;
		if( distance < 20f )
		{
		}
	}

	private void 				ProfileButton()
	{
		Debug.Log("ProfileButton");
		GUIScreenFriend.ListPartsFriendSelected( this.gameObject, friendStatus );
		// The friend request dialog is closed only if its static instance exists.
		if(null != UIFriendRequestDialogEX.s_Instance)
			UIFriendRequestDialogEX.s_Instance.ClosePanel(true);
	}

	private void DeleteButton()
	{
		// While an iTween component is attached to the row, the delete request is ignored and the
		// friend screen is not called.
		if(null != this.gameObject.GetComponent<iTween>())
		{
			return;
		}
		GUIScreenFriend.Delete(this.gameObject, friendStatus);
	}

	protected override void	OnDestroy					()			{ base.OnDestroy();
		if (profileCollider!=null) {	Util.ex2dGoClear(profileCollider.gameObject);
		}
	}
}
