/*
 * A list row that adds only touch tracking to its base. While activeCollider is true, each
 * callback records the current position (the began callback also records the start) and then
 * forwards to the base handler. While it is false, the event stops before the base sees it.
 */
using UnityEngine;

public class GUIListPartsHighScore : GUIListPart {

    private Vector2		nowPostion;
    private Vector2		beganPostion;

    public override void ShowGUI() {
		base.ShowGUI();
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos) {
		if (!activeCollider){
			return;
		}

		nowPostion		= pos;
		beganPostion	= pos;
		
		base.OnTouchBegan(touch,pos);
	}
	
    protected override void InitChild(Transform tran){
		base.InitChild(tran);

	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos) {
		if (!activeCollider){
			return;
		}
		nowPostion = pos;
		
		base.OnTouchMoved(touch,pos);
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag) {
		if (!activeCollider){
			return;
		}

		nowPostion = pos;
		
		base.OnTouchEnded(touch,pos,flag);
    }
	
	protected override void OnDestroy() {
		base.OnDestroy();
	}
}
