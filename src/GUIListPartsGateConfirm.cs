/*
 * A touchable list row that caches four named children (a sprite, a plain object and two text
 * components) when InitChild is handed them, and records where a touch starts and where it
 * currently is. Each touch callback returns early while activeCollider is false, so neither the
 * positions nor the base handler are updated then. On touch end, the distance from the start point
 * is checked against 20 units to tell a tap from a drag.
 */
using UnityEngine;

public class GUIListPartsGateConfirm : GUIListPartLR {
	public DummyGateFriendRankData	rankData;


	private exSprite		newinfo;
	private GameObject		monster;
	private GameStringsFont	username;
	private exSpriteFont	desc;


	private Vector2		nowPostion;
	private Vector2		beganPostion;


	public GUIListPartsGateConfirm(){
	}

	public void RefreshData() {
	}


    protected override void InitChild(Transform tran){
		base.InitChild(tran);

        // Children are matched by exact GameObject name. A child whose name matches none of the
        // four leaves every field as it was.
        if (tran.name == "new") {
			newinfo = tran.gameObject.GetComponent<exSprite>();
		} else if (tran.name == "monster") {
			monster = tran.gameObject;
		} else if (tran.name == "uname") {
			username = tran.gameObject.GetComponent<GameStringsFont>();
		} else if (tran.name == "desc") {
			desc = tran.gameObject.GetComponent<exSpriteFont>();
        }
	}

	public override void ShowGUI() {
		base.ShowGUI();
		RefreshData();
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}
		// Both positions are reset on each new touch, so the tap distance below is measured from
		// this touch's own start.
		nowPostion		= pos;
		beganPostion	= pos;
		
		base.OnTouchBegan(touch,pos);
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}
		nowPostion = pos;
		
		base.OnTouchMoved(touch,pos);
	}

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}

		nowPostion = pos;
		
		base.OnTouchEnded(touch,pos,flag);

        // Example: a touch that begins at (100,100) and ends at (112,109) has length 15, which is
        // under 20, so it counts as a tap. Ending at (130,100) gives 30, which does not.
        Vector2 distance = beganPostion - pos;
        float magnitude = distance.magnitude;

        if (magnitude < 20)  // タッチ判定
        {
		}
	}

	protected override void Update() {
		base.Update();
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
	}
}
