/*
 * Drives the PvP top menu, where each button opens another battle screen; some buttons first wait
 * for a server call to succeed. Update runs a two-state loop: it counts pollingInterval down,
 * sends a status request, then waits. The success callback refreshes PVPManager and restarts the
 * countdown. The ranking and record buttons follow the same pattern, where the success callback
 * updates PVPManager before requesting the next screen, so that screen finds fresh data.
 * APIAgent.Instance.Access names its callbacks by string, so renaming those private methods breaks
 * the link.
 */
using UnityEngine;

public class GUIScreenBattleTop : GUIScreenMultiView
{
	//	ポーリング時間
	private	const	float	_POLLING_INTERVAL_TIME = 10.0f;

	//	--------------------------------
	//	イベント処理内シーケンス
	public enum	_SEQ_PVP_BATTLE_TOP
	{
		/// <summary>
		/// In _POLLING the screen counts down and sends a request. In _POLLING_WAIT nothing happens
		/// until a response callback changes the state.
		/// </summary>
		_POLLING = 0,	//	ポーリング
		_POLLING_WAIT,	//	ポーリング待ち
	};


	public static GUIScreenBattleTop instance;

	_SEQ_PVP_BATTLE_TOP					mPvpBattleTopSeq;		//	イベント処理内シーケンス
	/// <summary>
	/// Starts equal to _POLLING_INTERVAL_TIME, so the first request goes out about ten seconds
	/// after updates begin.
	/// </summary>
	float pollingInterval = 10.0f;

	//------------------------------
	//		初期化処理（一度しか呼ばれない）
	//------------------------------
	protected override void Awake()
	{
		instance = this;

		mPvpBattleTopSeq = _SEQ_PVP_BATTLE_TOP._POLLING;

		base.Awake(); 
	}

	//------------------------------
	//		基本セットアップ
	//------------------------------
	protected override void Start()
	{
		base.Start();

		// Runs once per screen instance, right after base setup, and opens the rank dialog with
		// these fixed arguments.
		BattleRankDialog02.SetRank(1, 2);
		GUIMain.ShowCommonDialog(null ,"BattleRankDialog02", true);
	}

	//-----------------------------
	//		更新処理
	//-----------------------------
	protected override void Update()
	{
		base.Update();

		switch( mPvpBattleTopSeq )
		{
		case _SEQ_PVP_BATTLE_TOP._POLLING:

			// Subtracts each frame's time. At 60 frames per second a frame removes about 0.0167,
			// so roughly 600 frames pass before the request is sent.
			pollingInterval -= Time.deltaTime;

			if( pollingInterval <= 0.0f )
			{	//	ポーリングカウント終了

				//	要求出力
				requestPvpUpdateStatus();

				// Switching to the wait state stops further requests until a callback switches it
				// back.
				mPvpBattleTopSeq = _SEQ_PVP_BATTLE_TOP._POLLING_WAIT;
			}
			break;

		case _SEQ_PVP_BATTLE_TOP._POLLING_WAIT:
			//	応答待ち
			break;
		}
	}

	//--------------------------------
	//		GUi画面が表示状態になった
	//		開始前
	//--------------------------------
	public override void ShowGUI() 
	{
		// The sub-screens opened from here show the return button, while this screen hides it.
		GUIFaceIndicator.HideReturnButton();
		base.ShowGUI();
	}

	//-------------------------------
	//	非表示時の処理
	//	破棄前
	//------------------------------- 
	public override void HideGUI(){
		base.HideGUI();
	}

	//------------------------------
	//
	//		リスナー群
	//
	//------------------------------
	//-------------------------------
	// コロシアムボタンリスナー
	//-------------------------------
	public void ToColosseum(GUICollider col){
		Debug.Log("ToColosseum");
		GUIMain.ReqScreen("UIPvPDefensePartyList", true);
	}
	//-------------------------------
	// リーグボタンリスナー
	//-------------------------------
	public void ToLeague(GUICollider col){
		Debug.Log("ToLeague");
		GUIMain.ReqScreen("UIMyLeagueInfo", true);
	}

	//-------------------------------
	// リーベンジコールボタンリスナー
	//-------------------------------
	public void ToRevengeCall(GUICollider col){
		Debug.Log("ToRevengeCall");
		GUIMain.ReqScreen("UIBattleRevengeCall", true);
	}
	//-------------------------------
	// マッチングボタンリスナー
	//-------------------------------
	public void ToMatching(GUICollider col){
		Debug.Log("ToMatching");
		GUIMain.ReqScreen("UIBattleMatching", true);
	}
	//-------------------------------
	// ランキングボタンリスナー
	//-------------------------------
	public void ToRanking(GUICollider col){
		Debug.Log( "ToRanking" );
		riquestRankingData();
	}
	//-------------------------------
	// 戦歴ボタンリスナー
	//-------------------------------
	public void ToRecord(GUICollider col){
		Debug.Log("ToRecord");
		requestPvpGetLogList();
	}

	//------------------------------
	//
	//		【 ポーリング 】
	//
	//------------------------------
	//-----------------------------
	// PVP_API呼び出し
	//-----------------------------
	private void requestPvpUpdateStatus()
	{
		// The callback names must match methods on this object. Passing null sends no extra
		// parameters.
		APIAgent.Instance.Access(	1
									,this
									,"pvpUpdateStatusSuccess"
									,"pvpUpdateStatusError"
									,null
									,false		//	メンテナンスモードを抜けるかどうか
									,false		//	詳細エラー指定
									);
	}

	//-----------------------------
	// PVP_API成功時コールバック
	//-----------------------------
	private void pvpUpdateStatusSuccess()
	{
		//	ユーザーデータを更新設定
		PVPManager.pvpStatusUpData();

		// This is the only path that resets the countdown and returns to _POLLING. The error
		// callback leaves the sequence in _POLLING_WAIT.
		pollingInterval = _POLLING_INTERVAL_TIME;
		mPvpBattleTopSeq = _SEQ_PVP_BATTLE_TOP._POLLING;
	}

	//-----------------------------
	// PVP_API失敗時コールバック
	//-----------------------------
	private void pvpUpdateStatusError()
	{
	}

	//------------------------------
	//
	//		【 戦歴 】
	//
	//------------------------------
	//-----------------------------
	// PVP_API呼び出し
	//-----------------------------
	private void requestPvpGetLogList()
	{
		APIAgent.Instance.Access(	1
									,this
									,"pvpGetLogListSuccess"
									,"pvpGetLogListError"
									,null
									,false		//	メンテナンスモードを抜けるかどうか
									,false		//	詳細エラー指定
									);
	}

	//-----------------------------
	// PVP_API成功時コールバック
	//-----------------------------
	private void pvpGetLogListSuccess()
	{
		//	ユーザーデータを更新設定
		PVPManager.pvpLogListUpData();

		// The history screen is requested only after the log list is stored, so it reads the
		// updated data.
		GUIMain.ReqScreen("UIBattleHistory", true);
	}

	//-----------------------------
	// PVP_API失敗時コールバック
	//-----------------------------
	private void pvpGetLogListError()
	{
	}

	//------------------------------
	//
	//		【 ランキング 】
	//
	//------------------------------

	/// ランキング
	private void riquestRankingData() {

		// Same request shape as the other calls; only the callback names differ.
		APIAgent.Instance.Access(	1
									,this
									,"pvpGetRankingSuccess" 
									,"pvpGetRankingError"
									,null
									,false		//	メンテナンスモードを抜けるかどうか
									,false		//	詳細エラー指定
									);
	}

	/// 成功
	private void pvpGetRankingSuccess() {
		// Ranking data is stored in PVPManager before UIBattleRanking is requested, because that
		// screen's tabs read PVPManager.allRankingList and friendRankingList.
		MonoBehaviour.print("call pvpGetRankingSuccess");
		//	ユーザーデータを更新設定
		PVPManager.pvpRankingUpData();

		//	要求出力
		GUIMain.ReqScreen("UIBattleRanking", true);
	}
	
	/// エラー
	private void pvpGetRankingError() {
		MonoBehaviour.print("call pvpGetRankingError");
	}
}
