/*
 * One row of the league history list. The Data setter copies display values from a history item.
 * ShowGUI writes them into the name, point, rank, battle-time, leader icon and win/lose parts,
 * then registers touch handlers. A touch that ends within 40.5 units of where it began opens the
 * detail view through the parent select panel, and longer moves count as scrolling. The start
 * point is kept in a static on GUIViewColosseumLeagueHistorySelect that all rows share.
 */
using UnityEngine;

public class GUIColosseumLeagueHistoryUserInfo : GUIListPart {

	[SerializeField]
	private GameObject			goIconWin					= null;			// 勝ち負けマーク
	[SerializeField]
	private GameObject			goIconLose					= null;
	[SerializeField]
	private GameObject			goBgWin						= null;			// 背景（色）
	[SerializeField]
	private GameObject			goBgLose					= null;
	[SerializeField]
	private GameObject			goMonsterIcon				= null;			// リーダーモンスターアイコン                   
	[SerializeField]
	private GameStringsFont		gsfUserName					= null;			// プレイヤーネーム                      
	[SerializeField]
	private GUIColosseumPt		uiColosseumPt				= null;			// 移動ポイント
	[SerializeField]
	private GUIColosseumRank	uiColosseumRank				= null;			// 現在ランク
	[SerializeField]
	private GUIColosseumBattleTime uiColosseumBattleTime	= null;			// バトルタイム
	[SerializeField]
	private GUICollider			gcButton					= null;			// 子のボタン

	// 引数で変更
	private ColosseumLeagueHistoryItem	m_data					= null;			// アイテム全てのデータ
	private string						m_UserName				= "";			// ユーザー名
	private int							m_MovePointNum			= 0;			// 移動ポイント数
	private int							m_RankNum				= 0;			// ランク
	private bool						m_IsWin					= false;		// 勝ち負けフラグ
	private int							m_LeaderId				= 0;			// リーダーモンスター
	private string						m_BattleTime			= "";			// 対戦時間

	private bool						m_bChildTouch			= false;		// ラジオボタン用イベントチェック変数

	//選択監視用　タッチされた座標
	protected Vector2 nowPostion = Vector2.zero;
	//ドラッグ開始座標
	protected Vector2 beganPostion = Vector2.zero;
	
	/// <summary>
	/// 引数渡し
	/// </summary>
	public ColosseumLeagueHistoryItem Data
	{
		// Only Detail is read, not DetailOwn. If the item or its Detail is null, the old display
		// values stay while m_data still takes the new value. A non-null item with a null Detail
		// is therefore still drawn, using the stale values.
		set
		{
			m_data = value; 
			// 表示用データの設定
			if (m_data != null && m_data.Detail != null)
			{
				m_UserName		= m_data.Detail.UserName;		// ユーザー名
				// The point part receives ResultPoint and the rank part receives TargetNowRate.
				m_MovePointNum	= m_data.ResultPoint; 			// ポイント移動
				m_RankNum		= m_data.TargetNowRate;			// 現在のランク
				m_IsWin			= (m_data.MatchResult == ColosseumQuestData.MATCH_RESULT.WIN);	// 勝利フラグ
				m_LeaderId		= m_data.Detail.LeaderMonsterId;// リーダーモンスター
				m_BattleTime	= m_data.Time;					// 対戦時間
			}
			else
			{
				Debug.LogWarning("Data is Nothing!!!");
			}
		}
	}

	protected override void Update ()
	{
		base.Update ();
	}

	// Use this for initialization
	protected override void InitChild( Transform tran )
	{
		base.InitChild (tran);
	}

	public override void ShowGUI() {
		base.ShowGUI();

		// The scale is reset to 1 before drawing.
		transform.localScale = new Vector3( 1f, 1f, 1f );// ancherstyle色々対策
		
		// ProcessPressAndDrag, called next, adds handlers with +=, so each ShowGUI call adds
		// another set.
		SetUpData();

		// ラジオボタン式関数登録
		ProcessPressAndDrag();
	}
	
	private void SetUpData() {
		// Without data nothing is written, and the parts keep their previous content.
		if( m_data == null ){
			return;
		}

		// プレイヤー名設定
		if( gsfUserName != null) {
			gsfUserName.text = m_UserName;
		}
		
		// ポイント移動設定
		uiColosseumPt.SetNum( m_MovePointNum );
		
		// 現在ランク設定
		uiColosseumRank.SetNum( m_RankNum );
		
		// バトルタイム設定
		uiColosseumBattleTime.SetTime( m_BattleTime );
		
		// モンスター設定
		ChangeMonsterIcon( goMonsterIcon, m_LeaderId );
		
		// 勝った時と負けた時で表示を変える
		if( m_IsWin ){
			// 勝つ
			goIconWin.SetActive( true );
			// Win and lose marks and backgrounds are switched as pairs, so exactly one of each
			// shows.
			goIconLose.SetActive( false );
			goBgWin.SetActive( true );
			goBgLose.SetActive( false );
		} else {
			// 負け
			goIconWin.SetActive( false );
			goIconLose.SetActive( true );
			goBgWin.SetActive( false );
			goBgLose.SetActive( true );
		}
	}

	/// <summary>
	/// モンスターアイコン画像の変更
	/// </summary>
	private void ChangeMonsterIcon(GameObject obj, int monster_id) {
		exSprite icon = obj.GetComponent<exSprite>();
		// The icon is sized only when an exSprite and a texture exist, to 90% of the texture, so
		// 100×100 gives 90×90.
		if(icon != null) {
			Texture tex = MonsterManager.SetMonsterIconTexture(obj.renderer.material, monster_id);
			if(tex != null){
				icon.width = (tex.width * 0.9f);
				icon.height = (tex.height * 0.9f);
			}
		}
	}

	/// <summary>
	/// 詳細表示
	/// </summary>
	void ShowDetail(){
		// お相手一覧ビューが親にいるかチェック
		GUIColosseumLeagueHistorySelectPanel colo = this.parent.GetComponent<GUIColosseumLeagueHistorySelectPanel>();
		// Detail opens only when the parent has a GUIColosseumLeagueHistorySelectPanel. The item
		// is registered as the selected user before the view is shown.
		if( colo != null ){
			// ユーザー情報を引き出して設定
			masterDataManager.Instance.colosseumQuestData.leagueHistory.ColosseumUserSelectSet( m_data );
			// シーン変更→遷移先
			colo.GUIViewColosseumHistory.ShowDetail( m_data );
		}
	}

	/// <summary>
	/// ラジオボタン式押下処理
	/// </summary>
	private void ProcessPressAndDrag(){
		this.onTouchBegan += (Touch touch, Vector2 pos )=> {
			// Every row writes the same static field, so it holds the start of the latest touch on
			// any row.
			GUIViewColosseumLeagueHistorySelect.s_vThumbnailDragin = pos;
		};
		
		this.onTouchMoved += (Touch touch, Vector2 pos)=> {
		};
		
		this.onTouchEnded += (Touch touch, Vector2 pos, bool flag)=> {
			// A start at (100,200) and an end at (130,220) gives about 36.1, so the detail opens.
			// An end at (100,250) gives 50, so the touch counts as a scroll.
			if( ( GUIViewColosseumLeagueHistorySelect.s_vThumbnailDragin - pos ).magnitude <= 40.5f  )	// 移動量による判定
			{
				Debug.Log( "ProcessPressAndDrag::ShowDetail!!" );
				ShowDetail();
			}
		};
	}
		
	/// <summary>
	/// タッチ開始時のイベント（メニュー選択開始時イベント）
	/// </summary>
	public override void OnTouchBegan(Touch touch, Vector2 pos ) {
		// With the collider inactive, the touch is ignored and the base handler is not called.
		if( ! activeCollider ){
			return;
		}

		nowPostion = pos;
		// Both fields start at the same point, so the end test measures the total movement of this
		// touch.
		beganPostion = pos; 	//スクロール相殺用に移動後の距離を合わせる
		
		////////////スクロール中の移動アクションを遮断する仕組み/////////////
		// 内部のパーツを操作中かどうか
		Debug.Log("touchStart");
		base.OnTouchBegan(touch, pos);
		Debug.Log("touchEnd");
		m_bChildTouch = false;
	}

	/// <summary>
	/// タップ終了時のイベント
	/// </summary>
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag) {
		if(! activeCollider) {
			return;
		}
		
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);

		Vector2 v = beganPostion - pos;
		float magnitude = v.magnitude;

		// Under 20 units only a log is written; opening the detail is handled by the 40.5 test in
		// the registered handler.
		if(magnitude < 20.0f ) {
			Debug.Log("GUILIstPartsProfile::OnTouchEnded()");
		}
	}

	/// <summary>
	/// 破棄関数
	/// </summary>
	private void OnDestroy() {
		base.OnDestroy ();
		// Each referenced object is cleared only if assigned; uiColosseumBattleTime is not in this
		// list.
		if( goIconWin != null ) 		Util.ex2dGoClear( goIconWin.gameObject );
		if( goIconLose != null ) 		Util.ex2dGoClear( goIconLose.gameObject );
		if( goBgWin != null ) 			Util.ex2dGoClear( goBgWin.gameObject );
		if( goBgLose != null ) 			Util.ex2dGoClear( goBgLose.gameObject );
		if( goMonsterIcon != null ) 	Util.ex2dGoClear( goMonsterIcon.gameObject );
		if( gsfUserName != null ) 		Util.ex2dGoClear( gsfUserName.gameObject );
		if( uiColosseumPt != null ) 	Util.ex2dGoClear( uiColosseumPt.gameObject );
		if( uiColosseumRank != null )	Util.ex2dGoClear( uiColosseumRank.gameObject );
		if( gcButton != null ) 			Util.ex2dGoClear( gcButton.gameObject );
	}
}
