/*
 * Draws one row of the defense history list. InitChild finds the row's child objects by exact name
 * as each child is visited. Assigning Data stores the item and redraws via ShowGUI, which sets the
 * monster icon, the time, the win or lose icon and the description. The touch handlers record the
 * start point and only log when the finger moved less than 20 units.
 */
using UnityEngine;

//コロシアム勝敗履歴　詳細モーダルのリスト
public class GUIColosseumLeagueTopListParts : GUIListPart {

	//データ
	ColosseumInfoNoticeLeagueItem _data;

	protected GameObject monsterIcon;

	//履歴
	private GameStringsFont V_DATE;
	private GameStringsFont V_DESC;
	private GameObject goWIN;
	private GameObject goLOSE;

	protected Vector2	nowPostion;		//現在の位置
	protected Vector2	beganPostion;	//開始位置

	public ColosseumInfoNoticeLeagueItem Data {
		get {
			return _data;
		}
		set {
			_data = value;
			// Redrawing here needs the InitChild lookups done first, or the missing parts are
			// skipped.
			ShowGUI();
		}
	}

	protected override void InitChild(Transform tran){
		base.InitChild(tran);

		// A child whose name does not match exactly leaves its field null, and ShowGUI then skips
		// that element.
		if (tran.name == "monsterIcon") {
			monsterIcon = tran.gameObject;
		}
		//文字列
		if (tran.name == "V_DATE") {
			V_DATE = tran.GetComponent<GameStringsFont>();
		}
		if (tran.name == "V_DESC") {
			V_DESC = tran.GetComponent<GameStringsFont>();
		}
		//Win/Lose
		if(tran.name == "Icon_Win") {
			goWIN = tran.gameObject;
		}
		if(tran.name == "Icon_Lose") {
			goLOSE = tran.gameObject;
		}
	}

	public virtual void ShowGUI()
	{
		base.ShowGUI();
		if( Data == null ) {
			// With no data, the row keeps only what base.ShowGUI set.
			return;
		}

		if (null != monsterIcon) {
			MonsterManager.SetMonsterIconTexture(monsterIcon.renderer.material, Data.LeaderMonsterId);
		}

		//時間設定
		if( V_DATE != null ) {
			V_DATE.text =  Data.Time;
		}

		// Only Result 1 counts as a successful defense. Any other value shows the lose icon and
		// the failure text.
		bool isWIn = false;
		//勝敗
		if (Data.Result == 1) {
			isWIn = true;
		}
		if (goWIN != null && goLOSE != null) {
			// Both icons are hidden first, so exactly one ends up visible.
			goWIN.SetActive(false);
			goLOSE.SetActive(false);
			if(isWIn) {
				goWIN.SetActive(true);
			}else {
				goLOSE.SetActive(true);
			}
		}

		if( V_DESC != null ) {
			if (isWIn) {
				V_DESC.text = Data.UserName + "\n" + "から攻撃。防御成功!";
			}
			else {
				V_DESC.text = Data.UserName + "\n" + "から攻撃。防御失敗!";
			}
		}
	}

	public override void OnTouchBegan( Touch touch, Vector2 pos )
	{
		// With the collider inactive, the start point is not recorded either.
		if( !this.activeCollider ) return;

		nowPostion = pos;
		beganPostion = pos;
		Debug.Log("touchStart");
		base.OnTouchBegan( touch, pos );
		Debug.Log("touchEnd");
	}

	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		if( !this.activeCollider ) return;

		nowPostion = pos;
		base.OnTouchEnded( touch, pos, flag );
		// 押した距離判定、移動量を判定し一定以下（=ただタッチしただけ）ならログを出す
		Vector2 dis = beganPostion - pos;
		// A movement under 20 counts as a plain tap rather than a drag. It is measured in the same
		// coordinate space as the pos values passed to both handlers.
		float disNum = dis.magnitude;
		if ( disNum < 20f ){
			Debug.Log("GUILIstPartsProfile::OnTouchEnded()");
		}
	}

	// Update is called once per frame
	protected void Update () {

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

}//class
