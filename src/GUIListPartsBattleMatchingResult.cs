/*
 * Shows one opponent on the matching-result list. Assigning colosseumData fills the monster and
 * attribute icons from the last entry in stairDataList, plus battle points, name and the stair
 * count as the rank. Child slots are gathered by name in InitChild. Touches on the created monster
 * icons are forwarded to this row, where a release close to the start passes the data to
 * GUIScreenBattleMatchingResult.ListPartsEnemy.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class GUIListPartsBattleMatchingResult : GUIListPart
{
	// 対象の闘技場データ
	ColosseumData _colosseumData;
	public ColosseumData colosseumData {
		get {
			return _colosseumData;
		}
		set {
			_colosseumData = value;
			ShowGUI();
		}
	}
	List<GameObject>	goMonsterIconList;
	List<exSprite>		exspAttriList;
	
	// ウィンドウの文字用　フォント
	GameStringsFont		gsfBattlePt;
	GameStringsFont		gsfUserName;
	GameStringsFont		gsfHierarchy;

	// touch
	private Vector2	nowPostion;
	private Vector2	beganPostion;

	/// <summary>
	/// 子供のコンポーネント取得
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if (null == goMonsterIconList) {
			goMonsterIconList = new List<GameObject>();
		}
		if (null == exspAttriList) {
			exspAttriList = new List<exSprite>();
		}
		if ("Monster1" == tran.name || "Monster2" == tran.name || "Monster3" == tran.name) {
			// Slots are appended in the order the children arrive, not by the digit in their
			// names, so list index i is whichever matching child came i-th. These two lists do not
			// skip repeated names.
			goMonsterIconList.Add(tran.gameObject);
		}
		else if ("Attri1" == tran.name || "Attri2" == tran.name || "Attri3" == tran.name) {
			exspAttriList.Add(tran.GetComponent<exSprite>());
		}
		else if (null == gsfBattlePt && "BattlePt2" == tran.name) {
			gsfBattlePt = tran.GetComponent<GameStringsFont>();
		}
		else if (null == gsfUserName && "UserName" == tran.name) {
			gsfUserName = tran.GetComponent<GameStringsFont>();
		}
		else if (null == gsfHierarchy && "Hierarchy2" == tran.name) {
			gsfHierarchy = tran.GetComponent<GameStringsFont>();
		}
	}
	/// <summary>
	/// GUIの表示
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		//----------------------------------
		// モンスターアイコンの作成
		//----------------------------------
		if (null != goMonsterIconList) {
			// リストラストの情報を取得する
			int stairCount = _colosseumData.stairDataList.Count - 1;
			for (int i = 0; i < _colosseumData.stairDataList[ stairCount ].stairMonsterList.Count; ++i) {
				MonsterData monsterData = _colosseumData.stairDataList[ stairCount ].stairMonsterList[ i ];
				MonsterData monsterClone = MonsterManager.CreateMonsterIcon( monsterData, goMonsterIconList[ i ].transform, false, true, true );
				GUICollider collider = monsterClone.MonsterPrefab.GetComponent<GUICollider>();
				// 当たり判定の追加
				collider.onTouchBegan	+= (Touch touch, Vector2 pos) => { OnTouchBegan( touch, pos );};
				collider.onTouchMoved	+= (Touch touch, Vector2 pos) => { OnTouchMoved( touch, pos );};
				collider.onTouchEnded	+= (Touch touch, Vector2 pos, bool flag) => { OnTouchEnded( touch, pos, flag );};
			}
		}
		
		//----------------------------------
		// 属性アイコンの表示
		//----------------------------------
		
		string[] AttributeImageName = new string[]{
			"CommonUI01_1_zokusei_fire",	// 火属性
			"CommonUI01_1_zokusei_ki",		// 木属性
			"CommonUI01_1_zokusei_yami",	// 闇属性
			"CommonUI01_1_zokusei_yami",
			"CommonUI01_1_zokusei_yami",
			"CommonUI01_1_zokusei_yami",
			"CommonUI01_1_zokusei_yami",
			"CommonUI01_1_zokusei_yami",
		};
		// 属性アイコン
		if (null != exspAttriList) {
			int stairCount = _colosseumData.stairDataList.Count - 1;
			for (int i = 0; i < exspAttriList.Count; ++i) {
				// 存在しているか確認
				if (i < _colosseumData.stairDataList[ stairCount ].attributeList.Count) {
					exspAttriList[i].gameObject.SetActive(true);
					// The attribute value indexes the name table directly: 0 is fire, 1 is wood, 2
					// is dark, and 3 to 7 reuse the dark image. Values outside 0 to 7 have no
					// entry.
					int attributeIndex = _colosseumData.stairDataList[ stairCount ].attributeList[ i ];
					Ex2DUtil.ChangeSpriteExSprite(exspAttriList[i], AttributeImageName[ attributeIndex ]);
				}
				else {
					exspAttriList[i].gameObject.SetActive(false);
				}
			}
		}
		
		// バトルポイント
		if (null != gsfBattlePt) {
			gsfBattlePt.text = _colosseumData.battlePoint.ToString();

		}

		// プレイヤー名称
		if (null != gsfUserName) {
			gsfUserName.text = _colosseumData.name;
		}

		// 順位
		if (null != gsfHierarchy) {
			// The rank text is the number of stairs, so 4 stairs shows "4".
			gsfHierarchy.text = _colosseumData.stairDataList.Count.ToString();
		}
	}
	/// <summary>
	/// タッチ開始
	/// </summary>
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider){
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan(touch, pos);
	}
	/// <summary>
	/// タッチ移動
	/// </summary>
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(!activeCollider){
			return;
		}
		nowPostion = pos;
		
		base.OnTouchMoved(touch, pos);
	}
	/// <summary>
	/// タッチ終了（当たり判定内で離された場合、flag == true）
	/// </summary>
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider){
			return;
		}
		nowPostion = pos;
		
		base.OnTouchEnded(touch, pos, flag);
		Vector2 dist = beganPostion - pos;
		float dis = dist.magnitude;
		// A release less than 20 units from the start counts as a tap. Because the monster icons
		// forward their touches here, tapping an icon also selects the row.
		if(dis < 20.0f ){
			// 毎回判定をする
			GUIScreenBattleMatchingResult.ListPartsEnemy( colosseumData );
		}
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	protected void Update()
	{
	}
	
	/// <summary>
	/// 解放時
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
