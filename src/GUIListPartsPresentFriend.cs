/*
 * Friend present row. A touch that ends less than 20 units from where it began sends the item to
 * GUIScreenPresentBox.ListPartsPresentBoxFriend.
 */
using UnityEngine;

public class GUIListPartsPresentFriend : GUIListPartsPresentBase {
	
#region Touch

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(activeCollider == false)
			return;
		
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
		
		Vector2 vec = beganPostion - pos;
		float dis = vec.magnitude;
		if(dis < 20f)
		{
			GUIScreenPresentBox.ListPartsPresentBoxFriend(item);
		}
	}
	
#endregion
}
