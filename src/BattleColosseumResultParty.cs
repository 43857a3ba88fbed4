/*
 * Plays a knockout sequence over one party's monster icons. StartAnim registers three states and
 * enters INIT, and Update then steps the state machine every frame. INIT hides every knockout
 * mark, makes one hidden particle object per mark and waits two seconds before ANIM. ANIM reveals
 * one mark every 0.4 seconds with its effect and sound, then moves to EXIT. On leaving ANIM, any
 * marks not yet reached are shown without the effect. IsFinished is true once EXIT is the current
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleColosseumResultParty : MonoBehaviour
{
	[SerializeField]
	private UILabel lblName;
	[SerializeField]
	private UILabel lblLeagueName;
	[SerializeField]
	private UISprite sprLeagueIcon;

	[SerializeField]
	private List<UISprite> sprIcons = new List<UISprite>(); // モンスター
	[SerializeField]
	private List<UISprite> sprNockouts = new List<UISprite>(); // 撃破済みマーク

	private List<GameObject> goParticles = new List<GameObject>(); // 撃破エフェクト(モンスターの数分生成)

	//========================================
	// Ext
	//========================================
	private StateMachine<State> sm = new StateMachine<State>(false);

	//========================================
	// Member
	//========================================
	private bool m_isFinished;

	/// <summary>
	/// 演出が終わったかどうか
	/// </summary>
	public bool IsFinished { get { return sm.CurrentState == State.EXIT; } }

	private int m_currentId; // 現在紹介しているモンスター

	[SerializeField]
	private State currentState;

	//========================================
	// Enumrator
	//========================================
	// ステート
	private enum State
	{
		INIT, // 初期化処理
		ANIM, // アニメーション
		EXIT, // 終了
	}

	//========================================
	// Event
	//========================================
	void Update() { sm.Update(); currentState = sm.CurrentState; }

	void INIT_OnEnter()
	{
		// Destroys particles left from an earlier run, so restarting does not pile up extra
		// objects.
		Clear();

		// 撃破マークの初期化
		for( int i=0; i<sprNockouts.Count; i++ )
		{
			sprNockouts[i].enabled = false;

			// 撃破エフェクトを生成
			GameObject go = (GameObject)GameObject.Instantiate( (GameObject)Resources.Load( "Quest/ScoreEfc" ),new Vector3( 0.0f, 0.0f, 0.0f ),Quaternion.identity );
			go.SetActive( false );
			// Puts each particle one layer above this object.
			go.layer = gameObject.layer + 1;
			goParticles.Add( go );
		}

		sm.Next( State.ANIM );
		sm.Wait( 2.0f ); // 一旦全員出して見せてる時間
	}

	void INIT_OnUpdate()
	{}

	void INIT_OnExit()
	{}

	void INIT_OnPressButton()
	{}

	void ANIM_OnEnter()
	{
		m_currentId = 0;
	}

	void ANIM_OnUpdate()
	{
		// With three marks, ids 0, 1 and 2 are revealed 0.4 seconds apart. On the next update
		// m_currentId is 3, so the state moves to EXIT after a 0.5 second wait.
		if( m_currentId<sprNockouts.Count )
		{
			StartCoroutine( Co_SmashAnimation( m_currentId, true ) );
			m_currentId++;
			sm.Wait( 0.4f );
		}
		else
		{
			sm.Next( State.EXIT );
			sm.Wait( 0.5f );
		}
	}

	void ANIM_OnExit()
	{
		// 残り全部アニメーション無しで表示
		for( int i=m_currentId; i<sprNockouts.Count; i++ )
		{
			StartCoroutine( Co_SmashAnimation( i, false ) );
		}
	}

	void ANIM_OnPressButton()
	{
	}

	//========================================
	// Function
	//========================================
	public void FinishAnim() { sm.SetState( State.EXIT ); }

	public void Clear()
	{
		// エフェクト削除
		foreach (var item in goParticles)
		{
			Destroy (item);
		}

		goParticles.Clear ();
	}

	/// <summary>
	/// アニメーションを開始する ※再生中だったら止めて頭から再生
	/// </summary>
	public void StartAnim()
	{
		m_isFinished = false;
		// Drops the earlier registrations, so calling this again restarts from INIT.
		sm.Clear();
		sm.Add( State.INIT, INIT_OnEnter, INIT_OnUpdate, INIT_OnExit );
		sm.Add( State.ANIM, ANIM_OnEnter, ANIM_OnUpdate, ANIM_OnExit );
		sm.Add( State.EXIT, null, null, null );
		sm.SetState( State.INIT );
		print( "## BattleColosseumResultParty started!" );
	}

	/// <summary>
	/// View上情報をセットしてしまう
	/// </summary>
	/// <param name="_data">データ</param>
	public void SetPartyData( ColosseumLeagueOpponent _data )
	{
		lblName.text = _data.Header.UserName;
	}

	/// <summary>
	/// アニメーション用
	/// </summary>
	/// <param name="_id">何匹目か</param>
	private IEnumerator Co_SmashAnimation( int _id, bool _effect )
	{
		// 撃破エフェクトのオンオフを切り替える
		sprNockouts[_id].enabled = true;
		// goParticles is filled in step with sprNockouts during INIT, so the same _id is valid in
		// both lists.
		goParticles[_id].SetActive( _effect );
		Util.SetX( goParticles[_id].transform, sprNockouts[_id].transform.position.x );
		Util.SetY( goParticles[_id].transform, sprNockouts[_id].transform.position.y );

		// SE
		if( _effect ) GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_COLOSSEUM_5, false, false, 3 );

		// All the work happens in the first step, so the coroutine ends at once.
		yield break;
	}
}
