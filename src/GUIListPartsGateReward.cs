/*
 * A list row showing one reward entry. Assigning rewardData stores the entry, then RefreshData
 * switches the row between a cleared look and a locked look and copies the entry's message and
 * clear-info texts, and then ShowGUI runs. InitChild caches six named children and hides each of
 * the four sprites as it is found, so neither look shows before data arrives. The touch callbacks
 * keep the start and current positions only while activeCollider is true.
 */
using UnityEngine;

public class GUIListPartsGateReward : GUIListPart {

	private exSprite		bgpanel1;
	private exSprite		bgpanel2;
	private exSprite		clear;
	private exSprite		rlock;
	private exSpriteFont	message;
	private exSpriteFont	desc;

	private DummyGateRewardData	_rewardData;
	public DummyGateRewardData	rewardData {
		get {
			return _rewardData;
		}
		set {
			// The field is set before RefreshData because RefreshData reads _rewardData, not the
			// incoming value. RefreshData uses all six cached children directly, so they must
			// already have been found.
			_rewardData = value;
			RefreshData();
			ShowGUI();
		}
	}

	public override void ShowGUI() {
		base.ShowGUI();
    }

	private Vector2		nowPostion;
	private Vector2		beganPostion;
	
	public override void OnTouchBegan(Touch touch, Vector2 pos) {
		if (!activeCollider){
			return;
		}

		// A new touch restarts both positions at the touch point.
		nowPostion		= pos;
		beganPostion	= pos;
		
		base.OnTouchBegan(touch,pos);
	}

	private void RefreshData() {
		// Each branch turns on its own pair of children and hides the other pair, whatever was
		// left by InitChild or an earlier assignment.
		if(_rewardData.clear) {
			bgpanel1.gameObject.SetActive(true);
			clear.gameObject.SetActive(true);
			bgpanel2.gameObject.SetActive(false);
			rlock.gameObject.SetActive(false);
		}
		else {
			bgpanel2.gameObject.SetActive(true);
			rlock.gameObject.SetActive(true);
			bgpanel1.gameObject.SetActive(false);
			clear.gameObject.SetActive(false);
		}

		//攻略メッセージ
		message.text = _rewardData.message;
		//クリア情報
		desc.text = _rewardData.ClearInfo;
	}
	
    protected override void InitChild(Transform tran){
		base.InitChild(tran);

		// Each field is taken only while it is still null, so a second child with the same name
		// does not replace the first one found. The child named "lock" is stored in rlock.
		if(bgpanel1==null && tran.name=="bgpanel1") {
			bgpanel1 = tran.GetComponent<exSprite>();
			bgpanel1.gameObject.SetActive(false);
		}
		else if(bgpanel2==null && tran.name=="bgpanel2") {
			bgpanel2 = tran.GetComponent<exSprite>();
			bgpanel2.gameObject.SetActive(false);
		}
		else if(clear==null && tran.name=="clear") {
			clear = tran.GetComponent<exSprite>();
			clear.gameObject.SetActive(false);
		}
		else if(rlock==null && tran.name=="lock") {
			rlock = tran.GetComponent<exSprite>();
			rlock.gameObject.SetActive(false);
		}
		else if(message==null && tran.name=="message") {
			message = tran.GetComponent<exSpriteFont>();
		}
		else if(desc==null && tran.name=="desc") {
			desc = tran.GetComponent<exSpriteFont>();
		}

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
