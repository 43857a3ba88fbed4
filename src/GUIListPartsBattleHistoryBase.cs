/*
 * Base for battle-history list rows. It keeps named child objects as they are passed to InitChild,
 * and assigning colosseumData redraws the row by building the leader's monster icon and writing
 * the player name. Touches on the created icon are routed to this row's own touch handlers. The
 * start position is kept protected so subclasses can tell a tap from a drag in OnTouchEnded.
 */
using UnityEngine;
using JsonFx.Json;

public class GUIListPartsBattleHistoryBase : GUIListPart
{
	// 対象の闘技場データ
	ColosseumData _colosseumData;
	public ColosseumData colosseumData {
		get {
			return _colosseumData;
		}
		set {
			_colosseumData = value;
			// Setting colosseumData redraws immediately, so the child lookup must already be done
			// and the value must not be null.
			ShowGUI();
		}
	}
	GameObject	monsterIcon;
		
	// ウィンドウの文字用　フォント
	exSpriteBorder	exsbWindow;		
	GameStringsFont	lvText;
	GameStringsFont	lastTimeText;
	GameStringsFont	nameTextFont;
	GameStringsFont	hpText;
	GameStringsFont	atkText;
	
	/// <summary>
	/// 子供のコンポーネント取得
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		// Each field is filled only while it is still null, so when several children share a name
		// the first one passed in wins.
		if (null == monsterIcon && "Monster" == tran.name) {
			monsterIcon = tran.gameObject;
		}
		else if (null == lvText && "Lv2" == tran.name) {
			lvText = tran.GetComponent<GameStringsFont>();
		}
		else if (null == lastTimeText && "LastTime2" == tran.name) {
			lastTimeText = tran.GetComponent<GameStringsFont>();
		}
		else if (null == nameTextFont && "UserName" == tran.name) {
			nameTextFont = tran.GetComponent<GameStringsFont>();
		}
		else if (null == hpText && "Hp2" == tran.name) {
			hpText = tran.GetComponent<GameStringsFont>();
		}
		else if (null == atkText && "Atk2" == tran.name) {
			atkText = tran.GetComponent<GameStringsFont>();
		}
	}
	/// <summary>
	/// GUIの表示
	/// </summary>
	public virtual void ShowGUI()
	{
		base.ShowGUI();
		// 最初のモンスター
		if(null != monsterIcon) {
			// リーダー
			MonsterData monsterData = MonsterManager.CreateMonsterIcon( _colosseumData.leader, monsterIcon.transform, false, true, true );
			GUICollider collider = monsterData.MonsterPrefab.GetComponent<GUICollider>();
			collider.onTouchBegan	+= (Touch touch, Vector2 pos) => { OnTouchBegan( touch, pos );};
			collider.onTouchMoved	+= (Touch touch, Vector2 pos) => { OnTouchMoved( touch, pos );};
			collider.onTouchEnded	+= (Touch touch, Vector2 pos, bool flag) => { OnTouchEnded( touch, pos, flag );};
		}
		if (null != lvText) {
		}
		if (null != lastTimeText) {
		}
		if (null != nameTextFont) {
			nameTextFont.text = _colosseumData.name;
		}
		if (null != hpText) {
		}
		if (null != atkText) {
		}
	}

	// touch
	protected Vector2	nowPostion;
	/// <summary>
	/// Protected so that derived rows can measure the tap distance in their own OnTouchEnded.
	/// </summary>
	protected Vector2	beganPostion;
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
	/// タッチ終了（当たり判定内で離された場合、flag == true）
	/// </summary>
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider){
			return;
		}
		nowPostion = pos;
		
		base.OnTouchEnded(touch, pos, flag);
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
