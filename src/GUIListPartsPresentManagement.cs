/*
 * Management present row. Taps on the row are ignored, and PushButton passes the row and its item
 * to GUIScreenPresentBox.
 */
using UnityEngine;

public class GUIListPartsPresentManagement : GUIListPartsPresentBase {

#region Touch

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{}

#endregion

	private void PushButton()
	{
		GUIScreenPresentBox.ListPartsPresentBoxManagement(this.gameObject, this.item);
	}
	
}
