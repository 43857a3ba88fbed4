/*
 * Plays the knockout reveal for two parties on the colosseum result screen. The reveal runs
 * through a three-state machine that Update ticks every frame. StartAnim registers INIT, ANIM and
 * EXIT and enters INIT, which queues ANIM behind a one-second wait. ANIM runs Co_SmashAnimation;
 * when that coroutine sets m_isFinished, ANIM_OnUpdate queues EXIT, and ANIM_OnExit stops the
 * coroutine and calls Finish on both party items. SetData or SetDummyData must fill both parties
 * first, because the reveal reads their death flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUIBattleColosseumResult_Party : NGUICommonUI {
	//変数宣言
	private StateMachine<State> sm = new StateMachine<State>(false);
	
	/// <summary>
	/// Copied from sm.CurrentState in Update so the inspector can show it; nothing in this class
	/// reads it back.
	/// </summary>
	[SerializeField] private State currentState;
	
	public bool IsFinished {
		get {
			return sm.CurrentState == State.EXIT;
		}
	}
	
	// 途中でアニメを終わらせる
	public void FinishAnim()
	{
		if( sm.CurrentState == State.INIT ) {
			// Drops the move to ANIM queued by INIT_OnEnter, so the reveal does not play after the skip.
			sm.Next( State.EXIT );
			MyParty.Finish ();
			RivalParty.Finish ();
		}
		sm.SetState( State.EXIT );
	}
	
	// 演出をスキップ
	public void DoShortcut() {
		FinishAnim ();
		// Stops any iTween motion on this object and puts it back at local X 0, so a skipped slide
		// ends at its resting position.
		iTween.Stop (gameObject);
		Util.SetLocalX (this.transform, 0);
	}
	
	// アニメを最初から
	public void StartAnim()
	{
		m_isFinished = false;
		
		// Clearing first means each call to StartAnim registers the three states afresh and
		// replays from INIT.
		sm.Clear();
		sm.Add( State.INIT, INIT_OnEnter, INIT_OnUpdate, INIT_OnExit );
		sm.Add( State.ANIM, ANIM_OnEnter, ANIM_OnUpdate, ANIM_OnExit );
		// EXIT has no callbacks; reaching it is all that IsFinished reports.
		sm.Add( State.EXIT, null, null, null );
		sm.SetState( State.INIT );
	}
	
	private enum State
	{
		INIT,
		ANIM,
		EXIT,
	}
	
	#region Inspector Setting
	[SerializeField] private NGUIBattleColosseumResult_PartyItem2 MyParty;
	[SerializeField] private NGUIBattleColosseumResult_PartyItem2 RivalParty;
	#endregion
	
	public void SetDummyData () {
		MyParty.SetUserData ("プレイヤ1", 99999, 88888);
		MyParty.SetPartyData ("プレイヤ1", new int[]{ 1, 2, 3, 4, 5}, new bool[]{ false, true, false, true, false});
		RivalParty.SetUserData ("プレイヤ2", 88888, 99999);
		RivalParty.SetPartyData ("プレイヤ2", new int[]{ 6, 7, 8, 9, 10}, new bool[]{ true, true, true, true, true});
	}
	
	public void SetData (ColosseumLeagueBattleResult _result) {
		MyParty.SetData (_result.DetailOwn, _result.AfterOwnWinNum, _result.AfterOwnLoseNum);
		RivalParty.SetData (_result.DetailOpponent, _result.AfterOpponentWinNum, _result.AfterOpponentLoseNum);
	}
	
	//System methods
	void Update () {
		sm.Update();
		currentState = sm.CurrentState;
	}
	
	void INIT_OnEnter () {
		m_isFinished = false;
		m_WasShortcut = false;
		sm.Next( State.ANIM );
		sm.Wait( 1.0f );
	}
	
	void INIT_OnUpdate(){}
	void INIT_OnExit(){}
	
	void ANIM_OnEnter () {
		// Started by name so that ANIM_OnExit can stop it by the same string.
		StartCoroutine( "Co_SmashAnimation" );
	}
	
	void ANIM_OnUpdate () {
		if( m_isFinished ) {
			sm.Next( State.EXIT );
		}
	}
	
	void ANIM_OnExit () {
		StopCoroutine( "Co_SmashAnimation" );
		MyParty.Finish ();
		RivalParty.Finish ();
	}
	
	private IEnumerator Co_SmashAnimation () {
		for( int i = 0; i < 5; i++ ) {
			// A slot is knocked out on both sides when either side lost it; on the side whose flag
			// is false, Die only switches the icon to the transparent shader.
			if( MyParty.IsDead(i) || RivalParty.IsDead(i) ) {
				MyParty.Die(i, true);
				RivalParty.Die(i, true);
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_COLOSSEUM_5, false, true, 3);
				// Pauses only after a knockout, so slots where neither monster died add no delay.
				yield return StartCoroutine( Co_Wait (0.3f) );
			}
		}
		
		m_isFinished = true;
	}
	
	private IEnumerator Co_Wait (float _t) {
		// Counts _t down by frame time; for example, 0.3 s at 60 fps lasts about 18 frames.
		while( !m_WasShortcut && 0 < _t ) {
			_t -= Time.deltaTime;
			yield return 0;
		}
		m_WasShortcut = false;
	}
	
	private bool m_isFinished = false;
	/// 演出の早送りリクエストを受けたかどうか
	private bool m_WasShortcut = false;
}
