/*
 * Runs a simple state machine keyed by values of T, each key mapped to enter, update and exit
 * callbacks. States are registered with Add. SetState switches at once, calling the old state's
 * exit and then the new state's enter. Next reserves a switch that the next Update applies once
 * any wait set by Wait has run out. Update does nothing while paused or before any state is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateMachine<T>
{
	private	string			m_StateName;
	private	State			m_CurrentState;
	private	T				m_CurrentStateName;
	private	float			m_WaitTime;
	private	bool			m_IsPaused;
	private	T				m_nextState;
	private	bool			m_EnableNext;
	private	bool			m_IsInitialized;

	private	bool			m_IsEnableLog;

	public	StateMachine( bool _isEnableLog = false )
	{
		m_IsEnableLog	= _isEnableLog;
	}

	// 状態定義テーブル
	private	Dictionary<T, State> m_StateTable = new Dictionary<T, State>();

	// 定義済みステート
	private class State
	{
		private readonly Action m_EnterAct;
		private readonly Action m_UpdateAct;
		private readonly Action m_ExitAct;

		public State( Action enterAct = null, Action updateAct = null, Action exitAct = null )
		{
			// Missing callbacks become empty actions, so Enter, Update and Exit can be called
			// without null checks.
			m_EnterAct = enterAct ?? (() => {});
			m_UpdateAct = updateAct ?? (() => {});
			m_ExitAct = exitAct ?? (() => {});
		}

		public void Enter()
		{
			m_EnterAct();
		}

		public void Update()
		{
			m_UpdateAct();
		}

		public void Exit()
		{
			m_ExitAct();
		}
	}

	// 本来は完全にカプセル化できればよいが、遷移字の状態で特別な挙動（アニメ遷移中など）を
	// 入れる場合もあるかもしれないので、参照だけ保持しておく。
	public T CurrentState
	{
		get { return m_CurrentStateName; }
	}

	// ポーズフラグ取得
	public bool IsPaused
	{
		get { return m_IsPaused; }
	}

	// ステート登録
	public void Add( T _state, Action enterAct = null, Action updateAct = null, Action exitAct = null )
	{
		// Dictionary.Add throws on a duplicate key, so each state can be registered only once
		// until Clear.
		m_StateTable.Add( _state, new State( enterAct, updateAct, exitAct ) );
		m_StateName	= _state.GetType().Name;

		_print( "Add : ", _name( enterAct ), _name( updateAct ), _name( exitAct ) );
	}

	private	void	_print( params object[] _obj )
	{
	}

	private	string	_name( T _state )
	{
		return string.Empty;
	}

	private	string	_name( Action _act )
	{
		return string.Empty;
	}

	// ステートセット
	public void SetState( T _state )
	{
		// 同じ状態を発行されても無視する。でも、初期化時はOKとする。
		if( m_CurrentStateName != null && _state.Equals( m_CurrentStateName ) && m_IsInitialized )
		{
			_print( "### Error: SetState = ", _state );
			return;
		}

		_print( "SetState = ", _state );

		// 既に設定されていたら終了処理を行う
		if( m_CurrentState != null )
		{
			// The old state exits before the new one enters; if _state was never added, the lookup
			// below throws after this exit has already run.
			m_CurrentState.Exit(); // 終了処理
		}

		// もし次の設定と今の設定が一緒ならば、nextはリセットしておく。
		// これが無いと親が順番にステートを１つづつ増やしていくような場合に、
		// 親からセットステートされる値と SetNext() された値がぶつかって
		// SetNext()が勝っていまい、親が１つ次を進める時に実際のステートは
		// 進まない状態がおこる。
		if( _state.Equals( m_nextState ) && m_EnableNext )
		{
			m_EnableNext	= false;
		}
		
		m_CurrentState = m_StateTable[_state]; // 次の状態をセット
		// Enter runs before the stored name changes, so CurrentState still returns the previous
		// key inside the enter callback.
		m_CurrentState.Enter(); // 初期化処理
		m_CurrentStateName	= _state; // ステート名も保管
		m_IsInitialized = true;
	}

	// ステートマシーンのアップデート
	public void Update()
	{
		// ポーズ中なら一切動かない
		if( m_IsPaused || m_CurrentState == null )
		{
			return;
		}

		// エントリーウェイトが設定していたら下げる。
		// 下がりきるまではステートの更新は呼ばれない。
		if( 0f <= m_WaitTime )
		{
			m_WaitTime	-= Time.deltaTime;
			return;
		}

		// 次のステートの予約があって、ウェイトが無かったら、次のステートに現在の
		// ステートを書き換えてしまう。ネクスト＝次に実行するステートではなく、結果として
		// 次に変更される予定のステート。
		if( m_EnableNext && m_nextState != null )
		{
			// The reserved state is applied through SetState, so its enter runs, and then its
			// update is called in this same frame.
			SetState( m_nextState );
			m_nextState		= default( T );
			m_EnableNext	= false;
		}

		m_CurrentState.Update(); // ステートごとの更新処理を呼ぶ
	}

	// 全ステートを消去
	public void Clear()
	{
		_print( "Clear." );

		// Exit is not called on the cleared state, and CurrentState keeps its old key; Update then
		// does nothing until SetState runs again.
		m_StateTable.Clear();
		m_CurrentState = null;
	}

	// ウェイトを設定する。
	// SetState()はウェイトを無視するので気をつけてください。
	public void Wait( float _time = 0.0f )
	{
		_print( "Wait : ", _time );

		m_WaitTime	= _time;
	}

	// 全ステートのUpdateを停止する
	public void Pause()
	{
		_print( "Pause : " );

		m_IsPaused	= true;
	}

	// 全ステートのUpdateを再開する
	public void Resume()
	{
		_print( "Resume : " );

		m_IsPaused	= false;
	}

	// 次に設定する値を予約する。
	public void Next( T _state )
	{
		// 同じ状態を発行されても無視する。でも、初期化時はOKとする。
		if( m_CurrentStateName != null && _state.Equals( m_CurrentStateName ) && m_IsInitialized )
		{
			_print( "### Error: Next = ", _state );
			return;
		}

		_print( "Next = ", _state );

		// A later Next replaces an earlier one, so only the last reservation before the next
		// Update takes effect.
		m_nextState		= _state;
		m_EnableNext	= true;
	}
}
