/*
 * A list row for one user in a monster-shake selection list. Assigning monsterShakeUserData stores
 * it and calls ShowGUI, which moves that user's leader monster prefab under the MonsterIcon child
 * and writes the user's name and level. A touch that ends within 20 units of where it began is
 * treated as a tap and passes the row's data to GUIScreenMonsterShakeUserSelect.ListPartsSelected.
 */
using UnityEngine;

public class GUIListPartsMonsterShakeUserSelect : GUIListPart {
	private MonsterShakeUserData		_monsterShakeUserData;

	protected GameObject	monsterIcon;
	private GameStringsFont		userNameText;
	private GameStringsFont		userLvNumText;

	private Vector2		nowPostion;
	private Vector2		beganPostion;

	public MonsterShakeUserData monsterShakeUserData {
		get {
			return _monsterShakeUserData;
		}
		set {
			_monsterShakeUserData = value;
			ShowGUI();
		}
	}

	protected override void InitChild(Transform tran){
		base.InitChild(tran);

		// Each field is set only while it is null, so the first child with a matching name is
		// kept.
		if (monsterIcon == null && tran.name == "MonsterIcon"){
			monsterIcon = tran.gameObject;
		}
		else if (userNameText == null && tran.name == "UserSelectFontUserName"){
			userNameText = tran.GetComponent<GameStringsFont>();
		}
		else if (userLvNumText == null && tran.name == "UserSelectFontLvNum"){
			userLvNumText = tran.GetComponent<GameStringsFont>();
		}
	}

	public override void ShowGUI() {
		base.ShowGUI();

        if (null != monsterIcon)
        {
            // The leader's uniqueID, as a string, is the key into
            // MonsterManager.monsterDataMonsterShakeUserList, and that entry must exist. The
            // stored prefab object itself is activated and reparented, not copied, so it leaves
            // any earlier parent and sits at MonsterIcon's origin.
            MonsterManager.monsterDataMonsterShakeUserList[_monsterShakeUserData.userLeader.uniqueID.ToString()].MonsterPrefab.SetActive(true);
            MonsterManager.monsterDataMonsterShakeUserList[_monsterShakeUserData.userLeader.uniqueID.ToString()].MonsterPrefab.transform.parent = monsterIcon.transform;
            MonsterManager.monsterDataMonsterShakeUserList[_monsterShakeUserData.userLeader.uniqueID.ToString()].MonsterPrefab.transform.localPosition = Vector3.zero;
        }

		if(null != userNameText) {
			userNameText.text = _monsterShakeUserData.userName.ToString();	
		}

		if(null != userLvNumText) {
			userLvNumText.text = _monsterShakeUserData.userLv.ToString();	
		}
	}
	
	public override void OnTouchBegan(Touch touch, Vector2 pos) {
		//----バグでこれを通っちゃうケースへの対策----
		if (!activeCollider){
			return;
		}
		// A new touch restarts both positions, so the tap test measures from this touch's start.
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
		
		// Example: a touch from (200,300) to (210,305) has length about 11.2, so the selection is
		// reported. A drag to (200,330) gives 30, and nothing is reported.
		Vector2 distance = beganPostion - pos;
		float magnitude = distance.magnitude;
		
		if (magnitude < 20)  // タッチ判定
		{
			GUIScreenMonsterShakeUserSelect.ListPartsSelected(monsterShakeUserData);
		}
	}
	
	/// <summary>
	/// Declared without override, so it hides the base class's Update instead of overriding it.
	/// </summary>
	protected void Update() {
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
		Debug.Log("OnDestroy");
	}
}
