/*
 * Shows one party as a titled row of monster icons. InitChild collects the title text and the
 * Monster0 to Monster4 slots by name into a five-entry list. ShowGUI writes the 1-based party
 * number and builds each member's icon in the matching slot, forwarding that icon's touches to
 * this row. Setting MonsterParty or Index does not redraw, so both must be set before ShowGUI is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// パーティーのモンスター
/// </summary>
public class GUIListPartsBattleMatchingParty : GUIListPartLR
{
	MonsterParty	_monsterParty;
	int				_index;
	public MonsterParty MonsterParty {
		get {
			return _monsterParty;
		}
		set {
			_monsterParty = value;
		}
	}
	public int Index {
		get {
			return _index;
		}
		set {
			_index = value;
		}
	}
	
	// ウィンドウの文字用　フォント
	GameStringsFont gsfTitleFont;

	List<GameObject> monsterList;
	
	/// <summary>
	///コンポーネントの取得
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
	}
	/// <summary>
	/// 子供のコンポーネント取得
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if (null == monsterList) {
			monsterList = new List<GameObject>();
			// Five null placeholders let each MonsterN child be stored at index N whatever order
			// the children arrive in. An entry that is still null means that slot was not found.
			monsterList.Add(null);
			monsterList.Add(null);
			monsterList.Add(null);
			monsterList.Add(null);
			monsterList.Add(null);
		}

		if (null == gsfTitleFont && "TitleFont" == tran.name) {
			gsfTitleFont = tran.GetComponent<GameStringsFont>();
		}
		else if (null == monsterList[0] && "Monster0" == tran.name) {
			monsterList[0] = tran.gameObject;
		} 
		else if (null == monsterList[1] && "Monster1" == tran.name) {
			monsterList[1] = tran.gameObject;
		} 
		else if (null == monsterList[2] && "Monster2" == tran.name) {
			monsterList[2] = tran.gameObject;
		} 
		else if (null == monsterList[3] && "Monster3" == tran.name) {
			monsterList[3] = tran.gameObject;
		} 
		else if (null == monsterList[4] && "Monster4" == tran.name) {
			monsterList[4] = tran.gameObject;
		}
	}
	/// <summary>
	/// GUIの表示
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		if (null != gsfTitleFont) {
			// Index is 0-based, so index 0 is titled パーティー1 and index 2 is titled パーティー3.
			gsfTitleFont.text = "パーティー" + ( _index + 1 );
		}
		// 5つのモンスター
		for (int i = 0; i < _monsterParty.monsterData.Count; ++i) {
			// Member i is placed in monsterList[i], so a party may hold at most five members and
			// every slot used must have been found.
			MonsterData monsterData = MonsterManager.CreateMonsterIcon( _monsterParty.monsterData[i], monsterList[i].transform, false, true, true );
			GUICollider collider = monsterData.MonsterPrefab.GetComponent<GUICollider>();
			// An icon created without a GUICollider gets no touch forwarding, but the loop still
			// moves on to the next member.
			if ( collider != null ) {
				collider.onTouchBegan	+= (Touch touch, Vector2 pos) => { OnTouchBegan( touch, pos );};
				collider.onTouchMoved	+= (Touch touch, Vector2 pos) => { OnTouchMoved( touch, pos );};
				collider.onTouchEnded	+= (Touch touch, Vector2 pos, bool flag) => { OnTouchEnded( touch, pos, flag );};
			}
		}
	}
	// touch
	private Vector2	nowPostion;
	private Vector2	beganPostion;
	/// <summary>
	/// タッチ開始
	/// </summary>
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan(touch, pos);
	}
	/// <summary>
	/// タッチ移動
	/// </summary>
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		
		base.OnTouchMoved(touch, pos);
	}
	/// <summary>
	/// タッチ終了（当たり判定内で離された場合、flag == true）
	/// </summary>
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		
		base.OnTouchEnded(touch, pos, flag);
		Vector2 dist = beganPostion - pos;
		float dis = dist.magnitude;
		if(dis < 20.0f )
		{
		}
	}
	/// <summary>
	/// 更新
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}
	/// <summary>
	/// 解放時
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
