/*
 * A friend request row with approve and deny buttons. InitChild finds each button's collider by
 * name, and ShowGUI forwards their touch begin and move events into the row. ApprovalButton,
 * DenialButton and ProfileButton each pass the row's game object and friendStatus to the matching
 * friend screen handler. OnDestroy clears both button objects through Util.ex2dGoClear.
 */
using UnityEngine;

public class GUIListPartsFriendApproval : GUIListPartsFriendBase
{
	private	GUICollider		approvalCollider;
	private	GUICollider		denialCollider;

	protected override void	InitChild(Transform tran)			{	base.InitChild(tran);
		if (approvalCollider==null && tran.name=="ApprovalButton") {	approvalCollider = (GUICollider)tran.GetComponent<GUICollider>();
		} else if (denialCollider==null && tran.name=="DenialButton") {	denialCollider = (GUICollider)tran.GetComponent<GUICollider>();
		} 
	}
	public override void		ShowGUI()
	{
		base.ShowGUI();

		// Only the begin and move events are forwarded from these buttons, so a touch ending on a
		// button does not reach OnTouchEnded through these colliders.
		if (approvalCollider != null) {
			approvalCollider.onTouchBegan += (touch, pos) => { OnTouchBegan(touch, pos); };
			approvalCollider.onTouchMoved += (touch, pos) => { OnTouchMoved(touch, pos); };
		}
		if (denialCollider != null) {
			denialCollider.onTouchBegan += (touch, pos) => { OnTouchBegan(touch, pos); };
			denialCollider.onTouchMoved += (touch, pos) => { OnTouchMoved(touch, pos); };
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

	private void 			ApprovalButton()
	{
		Debug.Log("ApprovalButton");
		GUIScreenFriend.ListPartsApprovalSelected( this.gameObject , friendStatus);
	}
	private void 			DenialButton()
	{
		Debug.Log("DenialButton");
		GUIScreenFriend.ListPartsRepudiationSelected( this.gameObject ,friendStatus);
	}
	private void 			ProfileButton()
	{
		Debug.Log("ProfileButton");
		GUIScreenFriend.ListPartsFriendSelected( this.gameObject ,friendStatus);
	}
	/// <summary>
	/// Each collider is cleared on its own if it was found, so a row that lacks one button still
	/// cleans up the other.
	/// </summary>
	protected override void	OnDestroy					()			{ base.OnDestroy();
		if (approvalCollider!=null) {	Util.ex2dGoClear(approvalCollider.gameObject);
		}
		if (denialCollider!=null) {	Util.ex2dGoClear(denialCollider.gameObject);
		}
	}
}
