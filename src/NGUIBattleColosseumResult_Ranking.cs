/*
 * Shows a colosseum rank before and after a battle on two GUIColosseumRank widgets and runs a
 * short state machine around them. StartAnim registers INIT and EXIT and enters INIT, and Update
 * ticks the machine each frame. INIT moves to EXIT once DoShortcut has been called, and FinishAnim
 * jumps to EXIT directly. IsFinished is true exactly while the machine is in EXIT.
 */
using UnityEngine;

public class NGUIBattleColosseumResult_Ranking : NGUICommonUI
{
	[SerializeField]
	private GUIColosseumRank colosseumRank_Before;	//素ランク
	[SerializeField]
	private GUIColosseumRank colosseumRank_After;	//素ランク

	private enum State
	{
		INIT,
		ANIM,
		EXIT,
	}
	
	[SerializeField]
	private State currentState;
	
	StateMachine<State> sm = new StateMachine<State>();
	
	private bool m_isFinished;
	
	void Update()
	{
		sm.Update();
		// Copies the machine's state into the serialized field each frame.
		currentState = sm.CurrentState;
	}

	protected virtual void OnOpenedWindow()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_WORLD_RANK_IN,false,false,3);
	}

	/// シーケンスを終了させたかどうか
	public bool IsFinished
	{
		get{
			return (sm.CurrentState == State.EXIT);
		}
	}
	
	/// 簡便シーケンス終了
	public void FinishAnim()
	{
		sm.SetState( State.EXIT );
	}
	
	bool m_WasShortcut;								//スキップをタップしたか？
	/// ショートカットをさせる
	public void DoShortcut()
	{
		m_WasShortcut = true;						//スキップを有効にする
	}
	
	/// シーケンスを開始させる
	public void StartAnim()
	{
		m_isFinished = false;
		
		sm.Clear();
		sm.Add(State.INIT, INIT_OnEnter, INIT_OnUpdate, INIT_OnExit);
		sm.Add(State.EXIT);
		
		sm.SetState( State.INIT );
	}
	
	public void SetData( ColosseumLeagueBattleResult _result )
	{
//		コロレースの変数名が特に統一されていない。なので、以下もゆきあたりばったりで編集しないように。
		colosseumRank_Before.SetNum( _result.DetailOwn.Detail.BeforeRate );
		//1.before = 0, after = 1, 0のはずの差分が１…
		colosseumRank_After.SetNum(    _result.DetailOwn.Detail.BeforeRate,
		                                    _result.DetailOwn.Detail.AfterRate,
		                                    isReward: false );
	}
	
	/// ダミーデータを作成する
	public void SetDummyData()
	{
		colosseumRank_Before.SetNum( 100000 );
		colosseumRank_After.SetNum( 99999 );
	}
	
	//======== シーケンス ===============
	
	private void INIT_OnEnter()
	{
		sm.Wait( 0.2f );
	}
	private void INIT_OnUpdate()
	{
		//タップしたら終了
		if( m_WasShortcut ){
			sm.Next( State.EXIT );	
		}
	}
	private void INIT_OnExit()
	{
	}

	private void INIT_OnPressButton()
	{
	}
}
