/*
 * Present-box dialog row. Taps on the row itself do nothing. PushButton greys and disables the
 * receive button, then hands this row and its item to GUIViewPresentBox. ErrorGetPresentOne turns
 * the button white and enables it again.
 */
using UnityEngine;

public class GUIListPartsPresentBoxDialog : GUIListPartsPresentBase {

#region Touch

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{}

#endregion

	private void PushButton()
	{
		RecieveButton.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		RecieveButtonCollider.activeCollider = false;
		T_RECIEVE.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		GUIViewPresentBox.ListPartsPresentBoxManagement(this.gameObject, this.item);
	}

	private void ErrorGetPresentOne()
	{
		RecieveButton.color = new Color(1f, 1f, 1f, 1f);
		RecieveButtonCollider.activeCollider = true;
		T_RECIEVE.color = new Color(1f, 1f, 1f, 1f);
	}
	
}
