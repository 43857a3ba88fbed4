/*
 * Runs the client side of a multiplayer battle. It registers socket handlers, builds a display
 * card for each other participant, and keeps per-phase handshake state that the battle loop polls.
 * Each Send_ method transmits one phase message and marks that phase SYNC. Its success_ handler
 * opens a waiting dialog on a WAITING reply. On COMPLETE it copies the server's hp, attack and
 * enemy data into members and enemies, marks the phase COMPLETE and clears the pending send.
 * Initialize must run first because it loads the settings and timer widgets that later code reads,
 * and MultiPlayUpdate is meant to be called every frame to tick the puzzle, auto-ready and
 * wait-message timers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the other participants, the battle-life and timer UI, the dead mask and the shared
/// dialogs. It exposes Sync_ queries and timing flags that GameBattle2 checks before moving the
/// battle forward.
/// </summary>
public class gb2MultiPlayMain : MonoBehaviour
{
	//----------------------------------------------
	// Private Class
	//----------------------------------------------
	private class MultiPlayAttackData
	{
		/// <summary>
		/// A null m_MultiPlayer marks the local player's own entry, which
		/// MultiPlayerAttackTurnBuildAndAttack builds from UnitData rather than from a member card.
		/// </summary>
		private gb2MultiPlayer	m_MultiPlayer;
		private int				m_TotalAttack;
		public	MultiPlayAttackData(gb2MultiPlayer _mp, int _attack)
		{
			m_MultiPlayer	= _mp;
			m_TotalAttack	= _attack;
		}
		public	gb2MultiPlayer	GetMultiPlayer(){ return m_MultiPlayer; }
		public	int				GetTotalAttack(){ return m_TotalAttack; }
	};

	// 同期処理の状態区切り
	private enum SYNC_STATUS
	{
		/// <summary>
		/// COMPLETE is the initial value of every phase field, so a Sync_ query returns true until
		/// its Send_ method has run once.
		/// </summary>
		COMPLETE,	// 完了
		SYNC,		// 同期処理中
	}

	//----------------------------------------------
	// 定数
	//----------------------------------------------
	private const int	SPRITE_BATTLE_LIFE_MAX	= 3;		// 画像で表現されているライフの最大数
	/// <summary>
	/// Loaded into m_RestTurnCount by PlayerDead. With a value of 1, a single DecrementRestTurn
	/// call makes IsPlayerRevival report true.
	/// </summary>
	private const int	REST_TURN_COUNT			= 1;		// 復帰までに必要なターン数

	/// <summary>
	/// Seconds that SetSyncWaitMessageTimer(true) must stay in effect before MultiPlayUpdate shows
	/// m_SyncWaitMessageObj.
	/// </summary>
	private const float	SYNC_WAIT_MESSAGE_TIME	= 3.0f;		// 同期処理中メッセージを出すまでの時間

	/// <summary>
	/// Used twice: as the socket idle timeout set in Initialize, and as the seconds before
	/// MultiPlayUpdate presses the ready button on the player's behalf.
	/// </summary>
	private const float TIME_AUTO_READY_NUM = 10f;	// 自動Ready送信までの時間


	//----------------------------------------------
	// Member Variable
	//----------------------------------------------
	// UnityEditorアサイン
	[SerializeField]	GameObject		m_MultiPlayerDataParentObj;
	/// <summary>
	/// Receives every participant's data in InitializeResult and runs the result sequence in
	/// StartResult.
	/// </summary>
	[SerializeField]	gb2MultiPlayQuestScore		m_ResultScript;
	/// <summary>
	/// Set by success_MULTI_RESULT only when the local send reported a clear. Otherwise it keeps
	/// its previous value, null if never set.
	/// </summary>
	private				DungeonResultData			m_ResultData;
	/// <summary>
	/// Must contain a "BaseLife" child with a "Count" child. MultiPlayGUIInit clones that child
	/// once per life and then hides it.
	/// </summary>
	[SerializeField]	GameObject		m_BattleLifeObj;
	/// <summary>
	/// Must contain TimeGage, TimeText and TimeBg children, looked up by name in MultiPlayGUIInit.
	/// </summary>
	[SerializeField]	GameObject		m_SyncTimeObj;
	/// <summary>
	/// Shown by the APISocketMultiBattle timeout callback. Any call to SetSyncWaitMessageTimer
	/// closes it again while it is active.
	/// </summary>
	[SerializeField]	GameObject		m_SyncRetryDialogObj;
	/// <summary>
	/// Shown by PlayerDead unless no battle lives remain, and hidden by PlayerRevival.
	/// </summary>
	[SerializeField]	GameObject		m_SyncDeadDialogObj;
	/// <summary>
	/// May be left unassigned. Every use checks it for null first.
	/// </summary>
	[SerializeField]	GameObject		m_SyncWaitMessageObj;
	/// <summary>
	/// Needs a UITexture component whose color alpha controls how dark the overlay is.
	/// </summary>
	[SerializeField]	GameObject		m_DeadMaskObj;
	/// <summary>
	/// Handed to member cards when they revive or log in. m_DeadShader is handed over when they die
	/// or log out.
	/// </summary>
	[SerializeField]	Shader			m_DefaultShader;
	[SerializeField]	Shader			m_DeadShader;
	/// <summary>
	/// One MessageWindow is shared by the disconnect, retire, game-over, host-lost and
	/// no-star-piece dialogs. Only OpenConnectTimeOutDialog refuses to overwrite it while it is
	/// already showing.
	/// </summary>
	[SerializeField]	GameObject		m_MessageWindowObj;
	/// <summary>
	/// One SyncMessageWindow is shared by the reconnect-wait and continue-wait messages, so closing
	/// either one closes whatever it shows.
	/// </summary>
	[SerializeField]	GameObject		m_SyncMessageWindowObj;

	// スクリプト
	private	GameBattle2					m_ScriptGameBattle2;

	/// <summary>
	/// Only the other participants. The local player is skipped in Initialize and is handled
	/// through APIAgent and GameBattle2 instead.
	/// </summary>
	private	List<gb2MultiPlayer>		m_MultiPlayMemberList;	// 参加メンバー情報

	/// <summary>
	/// Exit does nothing unless Initialize has set this.
	/// </summary>
	private bool						m_APISocketEntry;		// 通信を行ったか
	/// <summary>
	/// Set just before this client closes the connection itself, so the close callback can tell
	/// that case from a drop.
	/// </summary>
	private bool						m_SelfDisconnectFlag;	// 自分が切断した場合のフラグ

	/// <summary>
	/// One field per handshake phase. Its Send_ method sets it to SYNC and its success_ handler
	/// sets it back to COMPLETE once the server replies COMPLETE. The fields are serialized so they
	/// can be watched in the Inspector.
	/// </summary>
	[SerializeField]	SYNC_STATUS			m_Sync_MULTI_READY				= SYNC_STATUS.COMPLETE;
	[SerializeField]	SYNC_STATUS			m_Sync_MULTI_ENTER_FLOOR		= SYNC_STATUS.COMPLETE;
	[SerializeField]	SYNC_STATUS			m_Sync_MULTI_START_TURN			= SYNC_STATUS.COMPLETE;
	[SerializeField]	SYNC_STATUS			m_Sync_MULTI_FINISH_PUZZLE		= SYNC_STATUS.COMPLETE;
	[SerializeField]	SYNC_STATUS			m_Sync_MULTI_FINISH_PLAYER		= SYNC_STATUS.COMPLETE;
	[SerializeField]	SYNC_STATUS			m_Sync_MULTI_START_ENEMY		= SYNC_STATUS.COMPLETE;
	[SerializeField]	SYNC_STATUS			m_Sync_MULTI_FINISH_TURN		= SYNC_STATUS.COMPLETE;
	[SerializeField]	SYNC_STATUS			m_Sync_MULTI_RESULT				= SYNC_STATUS.COMPLETE;

	/// <summary>
	/// Loaded from master data in Initialize. It supplies battleLifeNum and puzzleMoveTime, which
	/// several methods read and which must be set before use.
	/// </summary>
	private	MultiDungeonSetting			m_MultiPlaySetting = null;

	/// <summary>
	/// Counts down in UpdatePuzzle while m_PuzzleTimeCountStartFlag is set. ResetTimer refills it
	/// to puzzleMoveTime.
	/// </summary>
	private	float						m_MultiPuzzleTime	= 0.0f;			// 残り時間
	/// <summary>
	/// Holds the "Count" child of each cloned life icon. SetBattleLife shows index i when i is less
	/// than m_BattleLife.
	/// </summary>
	private	GameObject[]				m_MultiBattleLifes	= null;			// バトルライフ

	private	int							m_BattleLife;						// 残りバトルライフ
	private	bool						m_DeadFlag			= false;		// プレイヤー戦闘不能フラグ
	/// <summary>
	/// Set by PlayerDead and sent once as the local deadFlg in the next Send_MULTI_START_TURN,
	/// which then clears it.
	/// </summary>
	private	bool						m_DeadSendFlag		= false;		// プレイヤー戦闘不能送信フラグ
	private	int							m_RestTurnCount		= 0;			// 戦闘不能からの復帰にかかるターン数

	private UISprite					m_MultiTimeGage;
	private UILabel						m_MultiTimeText;
	private UISprite					m_MultiTimeBg;

	/// <summary>
	/// Becomes true when the local player's turn comes up in the attack sequence, or at once when
	/// the local player has no attack power.
	/// </summary>
	private	bool						m_IsPlayerAttackTiming		= false;	// プレイヤー攻撃が出来るタイミングか

	/// <summary>
	/// Cleared when the attack coroutine starts and set once every queued attack has been played or
	/// when none exist.
	/// </summary>
	public	bool						m_bSendMultiStartEnemyOk	= false;

	private	bool						m_SyncWaitMessageActive	= false;	// 通信メッセージ表示フラグ
	/// <summary>
	/// Reset to zero whenever m_SyncWaitMessageActive changes, so the delay always runs from the
	/// most recent switch.
	/// </summary>
	private	float						m_SyncTimer				= 0.0f;		// 通信メッセージ表示までの時間

	private	float						m_AutoReadyGoTimer		= 0.0f;		// 自動Ready送信までの時間
	/// <summary>
	/// Armed by StartAutoReadyGo and cleared by Send_MULTI_READY or when the timer fires.
	/// m_ReadyBtnPushCallback is the action it invokes.
	/// </summary>
	private	bool						m_AutoReadyGoFlag		= false;	// Ready自動送信開始フラグ
	private System.Action				m_ReadyBtnPushCallback	= null;

	private	bool						m_QuestClearFlag			= false;	// クリア成功したか

	/// <summary>
	/// While true, UpdatePuzzle counts m_MultiPuzzleTime down and hides the puzzle mask. While
	/// false the mask is shown.
	/// </summary>
	private	bool						m_PuzzleTimeCountStartFlag	= false;	// Puzzle時間計測フラグ

	/// <summary>
	/// Invoked by success_MULTI_CONTINUE when the server reports that the party continues.
	/// </summary>
	private	System.Action				m_ContinueCallback	= null;			// Continu時に使用するコールバック

	/// <summary>
	/// Set by the OK button of the retire and game-over dialogs. The battle flow reads it through
	/// IsReturnLobby.
	/// </summary>
	private	bool						m_IsReturnLobby	= false;				// 通信エラーやガチャなどの理由でロビーにもどる場合


	//----------------------------------------------
	// Property
	//----------------------------------------------
	public	GameBattle2 ScriptGameBattle2 { set{ m_ScriptGameBattle2 = value; } get{ return m_ScriptGameBattle2; } }
	public	List<gb2MultiPlayer> MultiPlayMemberList { get{ return m_MultiPlayMemberList; } }


	//----------------------------------------------
	// 初期化
	//----------------------------------------------
	public void Initialize()
	{
		// 通信設定
		m_APISocketEntry			= true;
		// SYSTEM_CLOSE_USER, MULTI_END, MULTI_COMMAND and MULTI_DAMAGED are registered on
		// APISocket. The phase messages are registered on APISocketMultiBattle further down.
		APISocket.Instance.Connect();
		// The idle timeout matches the auto-ready delay.
		APISocket.Instance.IdolingTimeout = TIME_AUTO_READY_NUM;
		APISocket.Instance.Entry(APISocketId.SYSTEM_CLOSE_USER,		success_SYSTEM_CLOSE_USER, errorSocket);
		APISocket.Instance.Entry(APISocketId.MULTI_END,				success_MULTI_END, errorSocket);
		APISocket.Instance.Entry(APISocketId.MULTI_COMMAND,			success_MULTI_COMMAND, errorSocket);
		APISocket.Instance.Entry(APISocketId.MULTI_DAMAGED,			success_MULTI_DAMAGED, errorSocket);

		// 通信クラス初期化
		APISocketMultiBattle.Instance.ClearConnectionState();
		APISocketMultiBattle.Instance.ConnectionState(APISocketMultiBattle.CONNECTION.CONNECT);
		// Close, timeout, connect-timeout and reconnect callbacks. A successful reconnect sends
		// MULTI_RETURN_ROOM so the server re-admits this client.
		APISocketMultiBattle.Instance.SetClose(closeSocket);
		APISocketMultiBattle.Instance.SetTimeOutCallback(OpenTimeOutDialog);
		APISocketMultiBattle.Instance.SetConnectTimeOutCallback(OpenConnectTimeOutDialog);
		APISocketMultiBattle.Instance.SetReconnectSuccessCallback(ReconnectSuccess);

		APISocketMultiBattle.Instance.Entry(APISocketId.MULTI_RETURN_ROOM,		success_MULTI_RETURN_ROOM, errorSocket);
		APISocketMultiBattle.Instance.Entry(APISocketId.MULTI_READY,				success_MULTI_READY, errorSocket);
		APISocketMultiBattle.Instance.Entry(APISocketId.MULTI_START_TURN,			success_MULTI_START_TURN, errorSocket);
		APISocketMultiBattle.Instance.Entry(APISocketId.MULTI_FINISH_PUZZLE,		success_MULTI_FINISH_PUZZLE, errorSocket);
		APISocketMultiBattle.Instance.Entry(APISocketId.MULTI_START_ENEMY,		success_MULTI_START_ENEMY, errorSocket);
		APISocketMultiBattle.Instance.Entry(APISocketId.MULTI_RESULT,				success_MULTI_RESULT, errorSocket);
		APISocketMultiBattle.Instance.Entry(APISocketId.MULTI_CONTINUE,			success_MULTI_CONTINUE, errorSocket);

		// Must be loaded before MultiPlayGUIInit and before m_BattleLife is read below, since both
		// depend on it.
		m_MultiPlaySetting	= masterDataManager.Instance.worldQuestData.multiInfo.setting;

		// 参加メンバー情報初期化
		List<APISocketMultiUser>	tmpMultiUserList	= masterDataManager.Instance.worldQuestData.multiUserList;
		if( tmpMultiUserList != null )
		{
			m_MultiPlayMemberList	= new List<gb2MultiPlayer>();

			int i = 0;
			for( int j=0; j<tmpMultiUserList.Count; j++ )
			{
				int userId	= tmpMultiUserList[j].userId;
				// The local user is left out, so the member list holds only the others.
				if( userId == APIAgent.Instance.userId ){ continue; }

				GameObject multiPlayerDataObj	= Instantiate(Resources.Load("Battle/Prefabs/MultiPlayerData")) as GameObject;
				multiPlayerDataObj.transform.parent			= m_MultiPlayerDataParentObj.transform;
				// Cards are spaced 210 units apart using the count before Add. The first card sits
				// at x 0, the second at 210 and the third at 420.
				multiPlayerDataObj.transform.localPosition	= new Vector3(210.0f * m_MultiPlayMemberList.Count, 0.0f, 0.0f);
				multiPlayerDataObj.transform.localScale		= Vector3.one;
				multiPlayerDataObj.SetActive(true);

				gb2MultiPlayer	multiPlayer					= multiPlayerDataObj.GetComponent<gb2MultiPlayer>();
				multiPlayer.ThisObj							= multiPlayerDataObj;
				multiPlayer.ScriptGameBattle2				= ScriptGameBattle2;
				multiPlayer.SetPlayerData(userId, tmpMultiUserList[j].nickname, tmpMultiUserList[j].hp);
				foreach( BattlePlayerMonsterList p in tmpMultiUserList[j].deckList )
				{
					// The leader is the first deck entry whose MonsterId matches leaderMonsterId.
					// If no entry matches, no leader unit is created.
					if( p.MonsterId == tmpMultiUserList[j].leaderMonsterId )
					{
						multiPlayer.CreateLeaderUnit(p);
						break;
					}
				}
				multiPlayer.BattlePlayerMonsterParty		= tmpMultiUserList[j].deckList;
				m_MultiPlayMemberList.Add(multiPlayer);
				i++;
			}
		}

		m_SelfDisconnectFlag= false;
		m_MultiPuzzleTime	= 0.0f;
		// The starting lives come from the settings until the first MULTI_START_TURN reply
		// overrides them through SetBattleLife.
		m_BattleLife		= m_MultiPlaySetting.battleLifeNum;
		m_AutoReadyGoFlag	= false;
		m_AutoReadyGoTimer	= 0.0f;
		m_PuzzleTimeCountStartFlag	= false;
		m_DeadSendFlag		= false;
		m_IsReturnLobby		= false;

		// Must run before SetPuzzleTimer because it looks up the timer widgets that method writes
		// to.
		MultiPlayGUIInit();			// UI初期化
		// With a time of 0 the label is blank and the gauge is empty.
		SetPuzzleTimer(m_MultiPuzzleTime);
	}

	public void Exit()
	{
		if( m_APISocketEntry == false )
		{
			return;
		}

		// Unregisters through APISocket.Exit every id that Initialize entered on either socket.
		APISocketMultiBattle.Instance.ClearConnectionState();
		APISocket.Instance.Exit(APISocketId.SYSTEM_CLOSE_USER);
		APISocket.Instance.Exit(APISocketId.MULTI_END);
		APISocket.Instance.Exit(APISocketId.MULTI_COMMAND);
		APISocket.Instance.Exit(APISocketId.MULTI_DAMAGED);
		APISocket.Instance.Exit(APISocketId.MULTI_RETURN_ROOM);
		APISocket.Instance.Exit(APISocketId.MULTI_READY);
		APISocket.Instance.Exit(APISocketId.MULTI_START_TURN);
		APISocket.Instance.Exit(APISocketId.MULTI_FINISH_PUZZLE);
		APISocket.Instance.Exit(APISocketId.MULTI_START_ENEMY);
		APISocket.Instance.Exit(APISocketId.MULTI_RESULT);
		APISocket.Instance.Exit(APISocketId.MULTI_CONTINUE);
	}

	public	void SelfDestroy()
	{
		// Hands teardown to the result screen script.
		m_ResultScript.SelfDestroy();
	}

	/// <summary>
	/// 自分が切断する場合の処理
	/// </summary>
	public void SelfSocketDisconnect()
	{
		// The flag is raised before Disconnect so the close callback already sees it when it
		// fires.
		m_SelfDisconnectFlag	= true;
		APISocketMultiBattle.Instance.Disconnect();
	}


//----------------------------------------------
// UI初期化
//----------------------------------------------
	/// <summary>
	/// Battle Life UI
	/// </summary>
	private	void MultiPlayGUIInit()
	{
		// Clones the BaseLife template once per battle life, using the setting's count.
		GameObject	lifeBaseObj		= m_BattleLifeObj.transform.FindChild("BaseLife").gameObject;
		m_MultiBattleLifes			= new GameObject[m_MultiPlaySetting.battleLifeNum];
		for( int i = 0; i < m_MultiPlaySetting.battleLifeNum; i++ )
		{
			GameObject	lifeObj		= Instantiate(lifeBaseObj) as GameObject;
			lifeObj.transform.parent		= lifeBaseObj.transform.parent;
			// Each clone sits 36 units to the right of the previous one. The first sits at the
			// template's position and the third 72 units further right.
			lifeObj.transform.localPosition	= lifeBaseObj.transform.localPosition + new Vector3( i * 36, 0.0f, 0.0f );
			lifeObj.transform.localScale	= lifeBaseObj.transform.localScale;
			lifeObj.name					= lifeBaseObj.name + "_" + (i + 1);

			GameObject	lifeCountObj	= lifeObj.transform.FindChild("Count").gameObject;
			// Sprite names run "life1", "life2", "life3" and are capped by Mathf.Min. With 5
			// lives, icons 3, 4 and 5 all use "life3".
			lifeCountObj.GetComponent<UISprite>().spriteName	= "life" + Mathf.Min( i + 1, SPRITE_BATTLE_LIFE_MAX );
			// Stores the Count child rather than the clone root, so SetBattleLife toggles only the
			// count sprite.
			m_MultiBattleLifes[i]		= lifeCountObj;
		}

		m_MultiTimeGage				= m_SyncTimeObj.transform.FindChild("TimeGage").GetComponent<UISprite>();
		m_MultiTimeText				= m_SyncTimeObj.transform.FindChild("TimeText").GetComponent<UILabel>();
		m_MultiTimeBg				= m_SyncTimeObj.transform.FindChild("TimeBg").GetComponent<UISprite>();

		// The template is hidden after cloning so that only the clones are visible.
		lifeBaseObj.SetActive(false);
	}


//----------------------------------------------
// 通信関連
//----------------------------------------------
	/********************************************
	* API
	********************************************/
	/* 接続切断処理 */
	private	void success_SYSTEM_CLOSE_USER( object obj )
	{
		APISocketCallbackSystemCloseUser	result	= obj as APISocketCallbackSystemCloseUser;
		Debug.Log("gb2MultiPlayMain // SYSTEM_CLOSE_USER : " + result.userId + " / type : " + result.type);
		// The dropped user's card is drawn with the dead shader through UserLogout.
		UserLogout( result.userId );
	}

	/* 戦闘終了 */
	private	void success_MULTI_END( object obj )
	{
		Debug.Log("gb2MultiPlayMain // success_MULTI_END");

		// The dialog's OK button goes through ButtonSyncMessageWindow, which retires the quest.
		OpenHostCloseReturnLobbyDialog();
	}

	/* キャラクター操作情報送信 */
	public	void Send_MULTI_COMMAND( List<APISocketParameterMultiCommandList> commandList )
	{
		// Commands are dropped without sending when APISocket reports no connection.
		if( APISocket.Instance.IsConnected == false )
		{
			return;
		}

		APISocketParameterMultiCommand	param	= new APISocketParameterMultiCommand();
		param.userId	= APIAgent.Instance.userId;
		// Copies the caller's list into an array of the same length for the message parameter.
		param.lists		= new APISocketParameterMultiCommandList[commandList.Count];
		for( int i=0; i<param.lists.Length; i++ )
		{
			param.lists[i]	= commandList[i];
		}

		APISocket.Instance.Send(APISocketId.MULTI_COMMAND, param);
	}

	private	void success_MULTI_COMMAND( object obj )
	{
		APISocketCallbackMultiCommand	result	= obj as APISocketCallbackMultiCommand;

		// Sums attack and recovery over every command in the message. For example, commands with
		// attack 100 and 50 and recovery 0 and 30 add 150 to the sender's pool and heal 30.
		int totalAttack	= 0;
		int	totalRecover= 0;
		int nowActionId	= -1;
		foreach( APISocketMultiCommand p in result.commands )
		{
			totalAttack	+= p.attack;
			totalRecover+= p.recovery;
			if( p.categoryType == APISocketMultiCommand.CATEGORY_TYPE.ACTION )
			{
				// If several ACTION commands arrive, the last one's id is the one shown.
				nowActionId	= p.categoryId;
			}
		}
		SetMultiPlayerAttack( result.userId, totalAttack );
		SetMultiPlayerRecover( result.userId, totalRecover );
		// -1 means the message held no ACTION command, so the balloon is left unchanged.
		if( nowActionId != -1 )
		{
			SetMultiPlayerActionSkill( result.userId, nowActionId );
		}
	}

	// 被ダメージ通知
	public	void Send_MULTI_DAMAGED(int damage)
	{
		// Like Send_MULTI_COMMAND, this sends nothing while APISocket is disconnected.
		if( APISocket.Instance.IsConnected == false )
		{
			return;
		}

		APISocketParameterMultiDamaged	param	= new APISocketParameterMultiDamaged();
		param.damaged	= new APISocketMultiDamagedByEnemy();
		param.damaged.damage	= damage;
		APISocket.Instance.Send(APISocketId.MULTI_DAMAGED, param);
	}

	private	void success_MULTI_DAMAGED( object obj )
	{
		APISocketCallbackMultiDamaged	result	= obj as APISocketCallbackMultiDamaged;
		// Applies the reported damage to the matching member. Zero damage and the local user's own
		// id are ignored in SetMultiPlayerDamage.
		SetMultiPlayerDamage( result.damaged.userId, result.damaged.damage );
	}

	// 再入室通知
	private	void Send_MULTI_RETURN_ROOM()
	{
		APISocketParameterMultiReturnRoom	param	= new APISocketParameterMultiReturnRoom();
		// Sent through SendSimple and not tracked by a sync field. The reply is handled by
		// success_MULTI_RETURN_ROOM.
		APISocketMultiBattle.Instance.SendSimple(APISocketId.MULTI_RETURN_ROOM, param, false, true);
	}

	private	void success_MULTI_RETURN_ROOM( object obj )
	{
		APISocketCallbackMultiReturnRoom	result	= obj as APISocketCallbackMultiReturnRoom;
		Debug.Log("gb2MultiPlayMain // success_MULTI_RETURN_ROOM : " + result.userId);

		// A reply naming the local user answers this client's own reconnect. Any other id means
		// another participant has come back.
		if( result.userId == APIAgent.Instance.userId )
		{
			// The pending send is cleared first, whether or not the reconnect succeeded.
			APISocketMultiBattle.Instance.ClearSendParamter();

			if( result.isReconnected == true )
			{
				APISocketMultiBattle.Instance.ReconnectOk();
			}
			else
			{
				// A refused reconnect shows the generic disconnect dialog, whose OK button retires
				// the quest.
				OpenConnectTimeOutDialog();
			}
		}
		else
		{
			// The returning member's card is redrawn with the default shader.
			UserLogin( result.userId );
		}
	}

	/* READY通知 */
	public	void Send_MULTI_READY()
	{
		APISocketParameterMultiReady	param	= new APISocketParameterMultiReady();
		param.userId	= APIAgent.Instance.userId;
		// Sends the current hp. The COMPLETE reply returns each user's hp, which becomes that
		// member's max hp.
		param.hp		= m_ScriptGameBattle2.GetPlayerHp();
		APISocketMultiBattle.Instance.Send(APISocketId.MULTI_READY, param, false, true);
		m_Sync_MULTI_READY	= SYNC_STATUS.SYNC;
		SetSyncWaitMessageTimer(true);

		// 自動Ready予約解除
		m_AutoReadyGoFlag	= false;
	}

	private	void success_MULTI_READY( object obj )
	{
		APISocketCallbackMultiReady	result	= obj as APISocketCallbackMultiReady;
		Debug.Log("success_MULTI_READY // status : " + result.status);

		// The same pattern repeats in each phase handler: WAITING opens the waiting dialog and
		// returns, keeping the phase SYNC. Any other status closes the dialog, and only COMPLETE
		// advances the phase.
		if( result.status == APISocketMultiCommon.SYNC_STATUS.WAITING )
		{
			OpenReconnectWaitingDialog();
			return;
		}
		else
		{
			CloseReconnectWaitingDialog();
		}

		if( result.status == APISocketMultiCommon.SYNC_STATUS.COMPLETE )
		{
			foreach( APISocketCallbackMultiReadyUserList p in result.userList )
			{
				foreach( gb2MultiPlayer q in m_MultiPlayMemberList )
				{
					// Members are matched by user id. Users in the reply with no local card are
					// ignored.
					if( q.UserId == p.userId )
					{
						q.SetMaxHp(p.hp);
						break;
					}
				}
			}

			m_Sync_MULTI_READY	= SYNC_STATUS.COMPLETE;

			// 同期処理解除
			APISocketMultiBattle.Instance.ClearSendParamter();
			SetSyncWaitMessageTimer(false);
		}
	}

	public	bool Sync_MULTI_READY()
	{
		return( m_Sync_MULTI_READY == SYNC_STATUS.COMPLETE );
	}

	public	void Send_MULTI_START_TURN()
	{
		APISocketParameterMultiStartTurn	param	= new APISocketParameterMultiStartTurn();
		param.userId			= APIAgent.Instance.userId;
		param.info				= new APISocketParameterMultiStartTurnInfo();
		// The local player takes slot 0 and members are shifted up by one. With two other members,
		// playerNum is 3 and players[1] holds member[0].
		int playerNum			= 1+m_MultiPlayMemberList.Count;
		param.info.players		= new APISocketParameterMultiStartTurnInfoPlayer[playerNum];
		{
			for( int i = 0; i < playerNum; i++ )
			{

				APISocketParameterMultiStartTurnInfoPlayer	param2	= new APISocketParameterMultiStartTurnInfoPlayer();
				if( i == 0 )
				{
					param2.userId	= APIAgent.Instance.userId;
					param2.hp		= ScriptGameBattle2.GetPlayerHp();
					// Only the local slot carries a dead flag. Member slots are sent as false and
					// the server's reply gives their real state.
					param2.deadFlg	= m_DeadSendFlag;
				}
				else
				{
					param2.userId	= m_MultiPlayMemberList[i-1].UserId;
					param2.hp		= m_MultiPlayMemberList[i-1].GetHp();
					param2.deadFlg	= false;
				}
				param.info.players[i]	= param2;
			}
		}
		// Cleared right after packing, so a death is reported in one turn message.
		m_DeadSendFlag = false;

		// For each enemy, adds up the onceDamage entries keyed by the local user id, so each
		// client reports only the damage it dealt itself.
		param.info.damages	= new APISocketMultiDamage[ScriptGameBattle2.EnemyList.Count];
		{
			int i = 0;
			foreach( gb2Enemy p in ScriptGameBattle2.EnemyList )
			{
				APISocketMultiDamage	tmpDamage	= new APISocketMultiDamage();
				tmpDamage.index		= p.indexInFloorEnemyList;

				// ターン送信対象であるAPIAgentのuseridからの与ダメージを送信する
				int tmpTotalDamage			= 0;
				foreach( KeyValuePair<int, gb2Enemy.HateCalculate> kvp in p.targetUserHateCalcList )
				{
					if( kvp.Key == APIAgent.Instance.userId )
					{
						tmpTotalDamage			+= kvp.Value.onceDamage;
					}
				}

				tmpDamage.damage	= tmpTotalDamage;
				param.info.damages[i++]	= tmpDamage;
			}
		}

		// Sends each enemy's floor index and current attack countdown.
		param.info.enemys		= new APISocketParameterMultiStartTurnInfoEnemy[ScriptGameBattle2.EnemyList.Count];
		{
			int i = 0;
			foreach( gb2Enemy p in ScriptGameBattle2.EnemyList )
			{
				APISocketParameterMultiStartTurnInfoEnemy	param2	= new APISocketParameterMultiStartTurnInfoEnemy();
				param2.index	= p.indexInFloorEnemyList;
				param2.turn		= p.attackTurn;
				param.info.enemys[i++]	= param2;
			}
		}

		APISocketMultiBattle.Instance.Send(APISocketId.MULTI_START_TURN, param, false, true);
		// The phase stays SYNC until success_MULTI_START_TURN receives COMPLETE.
		m_Sync_MULTI_START_TURN	= SYNC_STATUS.SYNC;
		SetSyncWaitMessageTimer(true);
	}

	private	void success_MULTI_START_TURN( object obj )
	{
		APISocketCallbackMultiStartTurn	result	= obj as APISocketCallbackMultiStartTurn;

		if( result.status == APISocketMultiCommon.SYNC_STATUS.WAITING )
		{
			OpenReconnectWaitingDialog();
			return;
		}
		else
		{
			CloseReconnectWaitingDialog();
		}

		if( result.status == APISocketMultiCommon.SYNC_STATUS.COMPLETE )
		{
			m_Sync_MULTI_START_TURN		= SYNC_STATUS.COMPLETE;

			// 同期処理解除
			APISocketMultiBattle.Instance.ClearSendParamter();
			SetSyncWaitMessageTimer(false);

			// 再入室できなかったメンバーはログアウト処理
			foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
			{
				bool entryFlg	= false;
				foreach( int userId in result.activeUserIds )
				{
					if( p.UserId == userId )
					{
						entryFlg	= true;
						break;
					}
				}
				if( entryFlg == false )
				{
					UserLogout(p.UserId);
				}
			}

			// プレイヤー情報
			foreach( APISocketCallbackMultiStartTurnInfoPlayer p in result.info.players )
			{
				foreach( gb2MultiPlayer q in m_MultiPlayMemberList )
				{
					if( q.UserId == p.userId )
					{
						q.SetHp(p.hp);
						// A dead flag kills the card. Otherwise the card is revived only when it
						// has hp left and is logged in, so a logged-out member with hp stays
						// greyed out.
						if( p.deadFlg == true )
						{
							q.UserDead(m_DeadShader);
						}
						else if( q.GetHp() > 0 && q.GetLoginStatus() == gb2MultiPlayer.LOGIN_STATUS.LOGIN )
						{
							q.UserRevival(m_DefaultShader);
						}
						// Passing add=false skips the early return for zero, so the attack pool is
						// reset to 0 at the start of each turn.
						SetMultiPlayerAttack( q.UserId, 0, false );
						break;
					}
				}
			}

			// エネミー情報
			foreach( APISocketCallbackMultiStartTurnInfoEnemy p in result.info.enemys )
			{
				foreach( gb2Enemy q in ScriptGameBattle2.EnemyList )
				{
					// Enemies are matched by floor index. The server's hp and turn overwrite the
					// local ones, and the damage counters are cleared so the next report starts
					// from zero.
					if( q.indexInFloorEnemyList == p.index )
					{
						q.setHp(p.hp);
						q.setAttackTurn(p.turn);
						q.ClearOnceDamage();
						q.ClearTotalDamage();
						break;
					}
				}
			}

			// バトルライフ
			SetBattleLife(result.info.battleLife);
		}
	}

	public	bool Sync_MULTI_START_TURN()
	{
		return( m_Sync_MULTI_START_TURN == SYNC_STATUS.COMPLETE );
	}

	public	void Send_MULTI_FINISH_PUZZLE()
	{
		APISocketParameterMultiFinishPuzzle	param	= new APISocketParameterMultiFinishPuzzle();
		param.userId	= APIAgent.Instance.userId;
		APISocketMultiBattle.Instance.Send(APISocketId.MULTI_FINISH_PUZZLE, param, false, true);
		m_Sync_MULTI_FINISH_PUZZLE	= SYNC_STATUS.SYNC;
		SetSyncWaitMessageTimer(true);

		// 経過時間処理は止めよう
		m_PuzzleTimeCountStartFlag	= false;
	}

	private	void success_MULTI_FINISH_PUZZLE( object obj )
	{
		APISocketCallbackMultiFinishPuzzle	result	= obj as APISocketCallbackMultiFinishPuzzle;

		if( result.status == APISocketMultiCommon.SYNC_STATUS.WAITING )
		{
			OpenReconnectWaitingDialog();
			return;
		}
		else
		{
			CloseReconnectWaitingDialog();
		}

		if( result.status == APISocketMultiCommon.SYNC_STATUS.COMPLETE )
		{
			m_Sync_MULTI_FINISH_PUZZLE	= SYNC_STATUS.COMPLETE;

			// 同期処理解除
			APISocketMultiBattle.Instance.ClearSendParamter();
			SetSyncWaitMessageTimer(false);

			// 攻撃力代入
			foreach( APISocketCallbackMultiFinishPuzzleAttackList p in result.attackInfo.attackList )
			{
				foreach( gb2MultiPlayer q in m_MultiPlayMemberList )
				{
					if( q.UserId == p.userId )
					{
						// With add=false the server's attack total replaces each member's pool
						// instead of adding to it.
						SetMultiPlayerAttack( q.UserId, p.attack, false );
					}
				}
			}

			// The attack playback starts only after COMPLETE, so every pool holds the server's
			// values.
			StartCoroutine(MultiPlayerAttackTurnBuildAndAttack());
		}
	}

	public	bool Sync_MULTI_FINISH_PUZZLE()
	{
		return( m_Sync_MULTI_FINISH_PUZZLE == SYNC_STATUS.COMPLETE );
	}

	// エネミーターン開始送信
	public	void	Send_MULTI_START_ENEMY()
	{
		APISocketParameterMultiStartEnemy	param	= new APISocketParameterMultiStartEnemy();
		param.enemyAttackInfo	= new List<APISocketMultiEnemyAttackInfo>();
		param.damageList		= new List<APISocketParameterMultiStartEnemyDamage>();
		foreach( gb2Enemy p in ScriptGameBattle2.EnemyList )
		{
			APISocketMultiEnemyAttackInfo	info	= new APISocketMultiEnemyAttackInfo();

			info.enemyIndex	= p.indexInFloorEnemyList;

			// 自分の情報をセット
			p.SetMultiPlayerInfo(APIAgent.Instance.userId, ScriptGameBattle2.GetPlayerHp(), ScriptGameBattle2.GetPlayerHp() <= 0 );

			// multiの情報をセット
			foreach( gb2MultiPlayer m in MultiPlayMemberList )
			{
				p.SetMultiPlayerInfo( m.UserId, m.GetHp(), m.m_bCantTarget);
			}
			
			info.targetUserIds	= p.GetTargetUserIdsForMulti();
			// The enemy's AI lottery results are sent so the server can return a shared version in
			// its reply.
			info.actionIndex	= p.aiActionIndex;
			info.targetNum		= p.aiLotTargetNum;
			info.motionNum		= p.aiLotMotionNum;
			info.timeNum		= p.aiLotTimeNum;
			info.pointNum		= p.aiLotPointNum;

			param.enemyAttackInfo.Add(info);

			APISocketParameterMultiStartEnemyDamage	param2	= new APISocketParameterMultiStartEnemyDamage();
			param2.enemyIndex	= p.indexInFloorEnemyList;

			// ターン送信対象であるAPIAgentのuseridからの与ダメージを送信する
			int tmpTotalDamage			= 0;
			// Uses the same per-user damage sum as Send_MULTI_START_TURN.
			foreach( KeyValuePair<int, gb2Enemy.HateCalculate> kvp in p.targetUserHateCalcList )
			{
				if( kvp.Key == APIAgent.Instance.userId )
				{
					tmpTotalDamage			+= kvp.Value.onceDamage;
				}
			}
			param2.damage		= tmpTotalDamage;
			param.damageList.Add(param2);
		}

		APISocketMultiBattle.Instance.Send(APISocketId.MULTI_START_ENEMY, param, false, true);
		m_Sync_MULTI_START_ENEMY	= SYNC_STATUS.SYNC;
		SetSyncWaitMessageTimer(true);
	}

	private	void success_MULTI_START_ENEMY( object obj )
	{
		APISocketCallbackMultiStartEnemy	result	= obj as APISocketCallbackMultiStartEnemy;

		if( result.status == APISocketMultiCommon.SYNC_STATUS.WAITING )
		{
			OpenReconnectWaitingDialog();
			return;
		}
		else
		{
			CloseReconnectWaitingDialog();
		}

		if( result.status == APISocketMultiCommon.SYNC_STATUS.COMPLETE )
		{
			foreach( APISocketCallbackMultiStartEnemyList p in result.enemyList )
			{
				foreach( gb2Enemy q in ScriptGameBattle2.EnemyList )
				{
					if( q.indexInFloorEnemyList == p.enemyIndex )
					{
						// The server's hp replaces the local one and the damage counters are
						// cleared.
						q.setHp(p.hp);
						q.ClearOnceDamage();
						q.ClearTotalDamage();
						break;
					}
				}
			}

			// エネルギードレインなどの影響でエネミーの行動が変わる可能性がある
			foreach( APISocketMultiEnemyAttackInfo p in result.enemyAttackInfo )
			{
				// A linear search turns the floor index into a position in EnemyList. Entries with
				// no match are skipped.
				int tmpIndexInFloor			= p.enemyIndex;
				int tmpIndexInFloorEnemyList= -1;
				for( int i = 0; i < m_ScriptGameBattle2.EnemyList.Count; i++ )
				{
					if( m_ScriptGameBattle2.EnemyList[i].indexInFloorEnemyList == tmpIndexInFloor )
					{
						tmpIndexInFloorEnemyList	= i;
						break;
					}
				}

				if( tmpIndexInFloorEnemyList != -1 )
				{
					// actEnemy is set for each matched enemy in turn, so after the loop it holds
					// the last one matched.
					m_ScriptGameBattle2.actEnemy										= tmpIndexInFloorEnemyList;
					// The server's target list and lottery values replace the ones this client
					// computed.
					m_ScriptGameBattle2.EnemyList[tmpIndexInFloorEnemyList].targetUserIds	= p.targetUserIds;
					m_ScriptGameBattle2.EnemyList[tmpIndexInFloorEnemyList].aiActionIndex	= p.actionIndex;
					m_ScriptGameBattle2.EnemyList[tmpIndexInFloorEnemyList].aiLotTargetNum	= p.targetNum;
					m_ScriptGameBattle2.EnemyList[tmpIndexInFloorEnemyList].aiLotMotionNum	= p.motionNum;
					m_ScriptGameBattle2.EnemyList[tmpIndexInFloorEnemyList].aiLotTimeNum	= p.timeNum;
					m_ScriptGameBattle2.EnemyList[tmpIndexInFloorEnemyList].aiLotPointNum	= p.pointNum;
				}
			}

			m_Sync_MULTI_START_ENEMY	= SYNC_STATUS.COMPLETE;

			// 同期処理解除
			APISocketMultiBattle.Instance.ClearSendParamter();
			SetSyncWaitMessageTimer(false);
		}
	}

	public	bool Sync_MULTI_START_ENEMY()
	{
		return( m_Sync_MULTI_START_ENEMY == SYNC_STATUS.COMPLETE );
	}

	// クリア情報送信
	public	void	Send_MULTI_RESULT(bool Clear, int maxChainCount)
	{
		APISocketParameterMultiResult	param	= new APISocketParameterMultiResult();

		// Remembered so success_MULTI_RESULT builds the result screen only after a clear.
		m_QuestClearFlag	= Clear;

		if( Clear == true )
		{
			param.clear	= 1;
		}
		else
		{
			param.clear	= 0;
		}
		param.collectionMonsterList	= new int[1];
		param.collectionMonsterList[0]	= 1;	// 確保
		param.chain					= maxChainCount;
		APISocketMultiBattle.Instance.Send(APISocketId.MULTI_RESULT, param, false, true);
		m_Sync_MULTI_RESULT	= SYNC_STATUS.SYNC;
		SetSyncWaitMessageTimer(true);
	}

	private	void success_MULTI_RESULT( object obj )
	{
		Debug.Log("success_MULTI_RESULT");
		APISocketCallbackMultiResult	result	= obj as APISocketCallbackMultiResult;

		if( result.status == APISocketMultiCommon.SYNC_STATUS.WAITING )
		{
			OpenReconnectWaitingDialog();
			return;
		}
		else
		{
			CloseReconnectWaitingDialog();
		}

		if( result.status == APISocketMultiCommon.SYNC_STATUS.COMPLETE )
		{
			m_Sync_MULTI_RESULT	= SYNC_STATUS.COMPLETE;

			// 同期処理解除
			APISocketMultiBattle.Instance.ClearSendParamter();
			SetSyncWaitMessageTimer(false);

			// On a failed quest no result data or participant list is built.
			if( m_QuestClearFlag == true )
			{
				m_ResultData	= result.result;

				APISocketCallbackMultiResultMulti	multiResult	= result.multi;

				// 初期化
				InitializeResult(multiResult.firstClearUserId, multiResult.firstClear.rewards, multiResult.noContinueClear.rewards, 
								 multiResult.users, multiResult.dungeonLevelUpMessage, multiResult.continueCount);

			}

			// リザルト受信後は接続を切る
			SelfSocketDisconnect();
		}
	}

	public	bool Sync_MULTI_RESULT()
	{
		return( m_Sync_MULTI_RESULT == SYNC_STATUS.COMPLETE );
	}

	/// <summary>
	/// Continue確認通知
	/// </summary>
	public	void Send_MULTI_CONTINUE(bool Continue, int ContinueCount)
	{
		APISocketParameterMultiContinue	param	= new APISocketParameterMultiContinue();
		param.isContinue	= Continue;
		param.continueCount	= ContinueCount;

		// No sync field is set for this phase, so nothing can poll it. Only the wait message timer
		// tracks it.
		APISocketMultiBattle.Instance.Send(APISocketId.MULTI_CONTINUE, param, false, true);

		SetSyncWaitMessageTimer(true);
	}

	private	void success_MULTI_CONTINUE( object obj )
	{
		Debug.Log("success_MULTI_CONTINUE");
		APISocketCallbackMultiContinue	result	= obj as APISocketCallbackMultiContinue;

		// 同期処理解除
		APISocketMultiBattle.Instance.ClearSendParamter();
		SetSyncWaitMessageTimer(false);

		CloseContinueSelectWaitingDialog();
		if( result.isContinue == true )
		{
			// ホストは、continueCount加算
			if( APISocketMultiCommon.IsHost() == true )
			{
				APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_CONTINUE, this, "resultContinueConnectSuccess", "resultContinueConnectError");
			}

			// The battle flow's continue handling runs on every client, host or not.
			if( m_ContinueCallback != null )
			{
				m_ContinueCallback();
			}
		}
		else
		{
			// Declining to continue ends the quest and shows the game-over dialog, whose OK button
			// sets m_IsReturnLobby.
			ScriptGameBattle2.GameOverQuest();
			OpenGameOverDialog();
		}
	}


	/********************************************
	* Callback
	********************************************/
	/* 切断時に呼ばれる */
	private void closeSocket()
	{
		Debug.Log("closeSocket");
		if( APISocket.Instance.IsConnected == true || m_SelfDisconnectFlag == true )
		{
			return;
		}
	}

	private	void ReconnectSuccess()
	{
		// After the socket reconnects, the server is asked to return this client to the room.
		Send_MULTI_RETURN_ROOM();
	}

	/* コネクトエラー時に呼ばれる */
	private void errorSocket( APISocketError err )
	{
		Debug.Log("errorSocket");
		// The error is shown and then the connection state is cleared.
		OpenConnectTimeOutDialog(err);
		APISocketMultiBattle.Instance.ClearConnectionState();
	}




	/********************************************
	* Dialog
	********************************************/
	private	void OpenTimeOutDialog()
	{
		// Opens the retry dialog. Its Yes and No buttons call ButtonSyncRetryYes and
		// ButtonSyncRetryNo.
		m_ScriptGameBattle2.windowFadeinAnim(m_SyncRetryDialogObj);
	}

	private	void CloseSyncRetryDialog(bool SndOk)
	{
		// Closes the dialog with an OK or cancel sound depending on SndOk.
		m_ScriptGameBattle2.windowFadeOutAnim(m_SyncRetryDialogObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		if( SndOk == true )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3 );
		}
		else
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3 );
		}
	}

	// Buttonイベント
	private	void ButtonSyncRetryYes()
	{
		CloseSyncRetryDialog(true);
		// Closes the dialog and asks APISocketMultiBattle to retry the send.
		APISocketMultiBattle.Instance.Retry(true);
	}

	private	void ButtonSyncRetryNo()
	{
		CloseSyncRetryDialog(false);

		// Declining the retry retires the quest.
		ScriptGameBattle2.RetireQuest();
	}

	private	void CloseSyncDialog()
	{

	}

	private	void OpenConnectTimeOutDialog( APISocketError err = null )
	{
		MessageWindow	script	= m_MessageWindowObj.GetComponent<MessageWindow>();
		// If the window is already showing, this call returns without changing it, so the first
		// message stays. A null err gives a plain disconnect text, while maintenance, closed-event
		// and other errors each get their own text, the last including the error code.
		if( m_MessageWindowObj.activeSelf == false )
		{
			if( err == null )
			{
				script.SetWindowMessage("通知", "サーバーから切断されました。");
			}
			else if( err.isMaintenance == true )
			{
				script.SetWindowMessage("メンテナンス", "メンテナンスのため\nサーバーから切断されました。");
			}
			else if( err.isClose == true )
			{
				script.SetWindowMessage("非開催", "非開催状態のため\nサーバーから切断されました。");
			}
			else
			{
				script.SetWindowMessage("通知", err.errorCode + "\nサーバーから切断されました。");
			}

			// OK leads to ButtonSyncMessageWindow, which retires the quest.
			script.SetButtonMessage("OK", ButtonSyncMessageWindow);
			m_ScriptGameBattle2.windowFadeinAnim(m_MessageWindowObj);
		}
	}

	private	void ButtonSyncMessageWindow()
	{
		m_ScriptGameBattle2.windowFadeOutAnim(m_MessageWindowObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3 );

		ScriptGameBattle2.RetireQuest();
	}

	public	void SetSyncWaitMessageTimer(bool Active)
	{
		// Hiding takes effect at once, but showing is left to MultiPlayUpdate after
		// SYNC_WAIT_MESSAGE_TIME.
		if( Active == false && m_SyncWaitMessageObj != null )
		{
			m_SyncWaitMessageObj.SetActive(Active);
		}

		// The delay restarts only when the state changes, so repeated true calls do not push the
		// message back.
		if( m_SyncWaitMessageActive != Active )
		{
			m_SyncWaitMessageActive	= Active;
			m_SyncTimer				= 0.0f;
		}

		// Any call also closes an open retry dialog with the OK sound.
		if( m_SyncRetryDialogObj.activeSelf == true )
		{
			CloseSyncRetryDialog(true);
		}
	}

	/********************************************
	* Login,Logout
	********************************************/
	private	void UserLogin( int UserId )
	{
		Debug.Log("gb2MultiPlayMain // UserLogin : " + UserId);
		// The loop does not stop at the first match, so every card with this id is updated.
		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			if( p.UserId == UserId )
			{
				p.UserLogin(m_DefaultShader);
			}
		}
	}

	private	void UserLogout( int UserId )
	{
		Debug.Log("gb2MultiPlayMain // UserLogout : " + UserId);
		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			if( p.UserId == UserId )
			{
				p.UserLogout(m_DeadShader);
			}
		}
	}


//----------------------------------------------
// 更新
//----------------------------------------------
	public	void MultiPlayUpdate()
	{
		// Advances the puzzle countdown before the timers below.
		UpdatePuzzle();

		// 放置している場合は一定時間で自動決定
		if( m_AutoReadyGoFlag == true )
		{
			m_AutoReadyGoTimer	+= Time.deltaTime;
			if( m_AutoReadyGoTimer >= TIME_AUTO_READY_NUM )
			{
				// The callback runs once and then the flag is cleared. StartAutoReadyGo must have
				// supplied the callback.
				m_ReadyBtnPushCallback();
				m_AutoReadyGoFlag	= false;
			}
		}

		if( m_SyncWaitMessageActive == true )
		{
			m_SyncTimer		+= Time.deltaTime;
			// For example, three seconds after a Send_ call the "waiting" message appears if no
			// reply has arrived.
			if( m_SyncTimer >= SYNC_WAIT_MESSAGE_TIME && m_SyncWaitMessageObj != null )
			{
				m_SyncWaitMessageObj.SetActive(true);
			}
		}
		
	}


	// 与えた攻撃力は貯めておく
	public	void	SetMultiPlayerAttack( int userId, int attack, bool add = true )
	{
		// When adding, zero or negative amounts return early and leave the pool untouched.
		if( add == true && attack <= 0 )
		{
			return;
		}

		// The local player's attack comes from UnitData, so its own id is ignored here.
		if( userId == APIAgent.Instance.userId )
		{
			return;
		}

		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			if( userId == p.UserId )
			{
				// 攻撃対象と攻撃タイプを渡しておく
				int	attackTarget	= 0;
				// Every pooled attack is aimed at target 0 with the normal attack type.
				p.SetTargetEnemy( attackTarget );
				p.SetAttackType( GameBattle2._UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NORMAL );

				// 攻撃力を溜める
				if( add == true )
				{
					// Adds to the pool. A pool of 120 receiving 80 becomes 200.
					p.SetAttackPool( p.GetAttackPool() + attack );
				}
				else
				{
					// Replaces the pool. This is how turn start resets it and how the
					// puzzle-finish reply sets it to the server's total.
					p.SetAttackPool( attack );
				}

				break;
			}
		}
	}

	// 回復を送る
	public	void	SetMultiPlayerRecover( int userId, int recover )
	{
		// Zero or negative recovery and the local user's id are ignored.
		if( recover <= 0 )
		{
			return;
		}

		if( userId == APIAgent.Instance.userId )
		{
			return;
		}

		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			if( userId == p.UserId )
			{
				// 回復力を反映する
				p.Recover(recover);

				break;
			}
		}
	}

	// マルチプレイヤーの行動名を送る
	public void	SetMultiPlayerActionSkill( int userId, int actionSkillId )
	{
		if( userId == APIAgent.Instance.userId )
		{
			return;
		}

		actionSkillMasterData	actionSkillMaster	= masterDataManager.Instance.getActionSkillMasterData(actionSkillId);
		// An unknown skill id leaves the balloon unchanged.
		if( actionSkillMaster == null )
		{
			return;
		}

		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			if( userId == p.UserId )
			{
				// バルーンに表示する行動情報を送る
				p.SetBalloonInfo( gb2MultiPlayer.BALLOON_TYPE.ACTIONSKILL, actionSkillMaster.SkillName );
				break;
			}
		}
	}

	// ダメージを送る
	public	void	SetMultiPlayerDamage( int userId, int damage )
	{
		// Zero or negative damage and the local user's id are ignored.
		if( damage <= 0 )
		{
			return;
		}

		if( userId == APIAgent.Instance.userId )
		{
			return;
		}

		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			if( userId == p.UserId )
			{
				// ダメージを受ける処理
				p.Damage(damage);

				break;
			}
		}
	}

	public	void	TurnStart()
	{
		// Puzzle時間切れ防止
		m_PuzzleTimeCountStartFlag	= false;
	}

	public	void	UpdatePuzzle()
	{
		if( m_PuzzleTimeCountStartFlag == true )
		{
			// The puzzle mask is hidden while the countdown runs and shown at alpha 0.5 otherwise.
			ScriptGameBattle2.puzzlePanelMaskInvisible();
			if( m_MultiPuzzleTime > 0.0f )
			{
				float	oldTimer	= m_MultiPuzzleTime;
				m_MultiPuzzleTime	-= Time.deltaTime;
				// The time is clamped at zero and EndMultiPuzzleSelectTime fires on the crossing
				// frame. For example, 0.01 left with a delta of 0.016 gives -0.006, which is set
				// to 0 and triggers the call once; later frames skip the block because the time is
				// no longer above zero.
				if( m_MultiPuzzleTime < 0.0f )
				{
					m_MultiPuzzleTime	= 0.0f;
					if( oldTimer > 0.0f )
					{
						m_ScriptGameBattle2.EndMultiPuzzleSelectTime();
					}
				}
			}
		}
		else
		{
			ScriptGameBattle2.puzzlePanelMaskVisible(0.5f);
		}

		// The widgets are refreshed every frame, counting or not.
		SetPuzzleTimer(m_MultiPuzzleTime);
	}

	public	void StartPuzzleTimer()
	{
		// A second call while counting is ignored, so it cannot refill the time.
		if( m_PuzzleTimeCountStartFlag == false )
		{
			m_PuzzleTimeCountStartFlag	= true;
			ResetTimer();
		}
	}

	public	void	ResetTimer()
	{
		m_MultiPuzzleTime	= m_MultiPlaySetting.puzzleMoveTime;
	}

	// 自分の攻撃タイミングを待つ
	public bool WaitPlayerAttackTimer()
	{
		// True while puzzle time remains.
		if( m_MultiPuzzleTime > 0.0f )
		{
			return true;
		}

		return false;
	}

	public IEnumerator MultiPlayerAttackTurnBuildAndAttack()
	{
	     List<MultiPlayAttackData>	MultiPlayAttackList	= new List<MultiPlayAttackData>();

		// プレイヤーターンを開始できるかどうか
		m_IsPlayerAttackTiming	= false;
		m_bSendMultiStartEnemyOk	= false;

		// 自分の攻撃情報
		int totalAttack	= 0;
		// The local attack is the sum of totalAttack over all local units.
		for( int i=0; i<m_ScriptGameBattle2.UnitData.Length; i++ )
		{
			totalAttack	+= m_ScriptGameBattle2.UnitData[i].totalAttack;
		}

		if( totalAttack > 0 )
		{
			MultiPlayAttackData		meData	= new MultiPlayAttackData( null, totalAttack );
			MultiPlayAttackList.Add(meData);
		}
		else
		{
			m_IsPlayerAttackTiming	= true;	// 攻撃パワーない場合は即開始
		}

		// 他プレイヤーの攻撃情報
		for( int i=0; i<m_MultiPlayMemberList.Count; i++ )
		{
			// Only members with a positive pool and hp above zero attack.
			if( m_MultiPlayMemberList[i].GetAttackPool() > 0 && m_MultiPlayMemberList[i].GetHp() > 0 )
			{
				MultiPlayAttackList.Add( new MultiPlayAttackData( m_MultiPlayMemberList[i], m_MultiPlayMemberList[i].GetAttackPool() ) );
			}
		}

		// 攻撃力なたった場合は即終了
		if( MultiPlayAttackList.Count <= 0 )
		{
			m_IsPlayerAttackTiming	= true;
			m_bSendMultiStartEnemyOk	= true;
			yield break;
		}

		// 攻撃力リストをソートして、攻撃力が低いキャラからイベントを発行する
		MultiPlayAttackList.Sort(MultiPlayerAttackSort);

		// 攻撃開始
		int	index	= 0;
		for( int i=0; i<MultiPlayAttackList.Count; i++ )
		{
			float tmpWait	= 0.8f;
			if( MultiPlayAttackList[i].GetMultiPlayer() != null )
			{
				MultiPlayAttackList[i].GetMultiPlayer().Attack(index);
				// index counts only member attacks, so the local entry does not take a slot.
				index++;
			}
			else
			{
				m_IsPlayerAttackTiming	= true;	// 自分以外の攻撃が終了したら攻撃開始
				tmpWait	= 1.2f;
			}
			yield return	new WaitForSeconds(tmpWait);
		}

		// プレイヤーの攻撃終了
		m_bSendMultiStartEnemyOk	= true;
		yield break;	

	}

	private int		MultiPlayerAttackSort(MultiPlayAttackData x, MultiPlayAttackData y)
	{
		// The difference gives an ascending order. A very large gap between totals could overflow
		// int.
		return	x.GetTotalAttack() - y.GetTotalAttack();
	}

	// 自分の攻撃が反映できるかどうか
	public bool IsPlayerAttackTiming()
	{
		return	m_IsPlayerAttackTiming;
	}

	public	void MultiPlayerTurnEnd()
	{
		// プレイヤーの状態異常回復タイミング
		for( int i=0; i<m_MultiPlayMemberList.Count; i++ )
		{
			// Each member card runs its own end-of-turn step.
			m_MultiPlayMemberList[i].TurnEnd();
		}
	}

	// バトルライフの管理
	private void SetBattleLife(int _battleLife)
	{
		m_BattleLife	= _battleLife;

		for( int i = 0; i < m_MultiBattleLifes.Length; i++ )
		{
			// i <= life-1 is the same as i < life. With 2 lives out of 3, icons 0 and 1 show and
			// icon 2 hides.
			if( i <= m_BattleLife - 1 )
			{
				m_MultiBattleLifes[i].SetActive(true);
			}
			else
			{
				m_MultiBattleLifes[i].SetActive(false);
			}
		}

		Debug.Log("SetBattleLife : " + m_BattleLife);
	}

	public void PlayerDead()
	{
		// Guarded, so repeated calls have no effect until PlayerRevival clears m_DeadFlag.
		if( m_DeadFlag == false )
		{
			m_DeadFlag			= true;
			m_DeadSendFlag		= true;
			m_RestTurnCount		= REST_TURN_COUNT;
			// The dead dialog is skipped when no lives remain and the game-over flow takes over.
			if( IsGameOver() == false )
			{
				m_SyncDeadDialogObj.SetActive(true);
			}

			DeadMaskEnable(true, 0.5f);
		}
	}

	public void PlayerRevival()
	{
		// m_RestTurnCount is left as it is. Only DecrementRestTurn lowers it.
		m_DeadFlag	= false;
		m_SyncDeadDialogObj.SetActive(false);
		DeadMaskEnable(false, 0.5f);
	}

	public bool IsPlayerDead()
	{
		return m_DeadFlag;
	}

	public bool IsPlayerRevival()
	{
		bool ret	= true;
		// True once the rest count has reached zero.
		if( m_RestTurnCount > 0 )
		{
			ret = false;
		}
		return ret;
	}

	public bool IsGameOver()
	{
		// Zero or fewer lives counts as game over.
		if( m_BattleLife > 0 )
		{
			return false;
		}

		return true;
	}

	public void DecrementRestTurn()
	{
		// Floored at zero, so extra calls are harmless.
		m_RestTurnCount	= Mathf.Max(0, m_RestTurnCount - 1);
	}

	public	void DeadMaskEnable(bool Active, float Alpha = 0.5f)
	{
		// Shows or hides the mask and sets its black tint to the given alpha.
		m_DeadMaskObj.SetActive(Active);
		m_DeadMaskObj.GetComponent<UITexture>().color	= new Color(0.0f, 0.0f, 0.0f, Alpha);
	}

	public	void StartDeadMaskFadeout(float FadeTime, System.Action Callback = null)
	{
		// Runs the fade as a coroutine on this component.
		StartCoroutine(DeadMaskFadeout(FadeTime, Callback));
	}

	public	IEnumerator DeadMaskFadeout(float FadeTime, System.Action Callback = null)
	{
		float	fadeOutStart	= 0.5f;
		float 	fadeOutEnd		= 0.0f;
		float	timer			= 0.0f;

		UITexture	fade	= m_DeadMaskObj.GetComponent<UITexture>();

		while(true)
		{
			// 経過時間割合を計算
			float	rate	= timer / FadeTime;
			// lerp処理
			float	alpha	= (fadeOutStart + (fadeOutEnd - fadeOutStart) * rate);
			fade.color = new Color( 0.0f, 0.0f, 0.0f, alpha );

			// The end check comes after the color is applied, so the callback runs after the last
			// frame is drawn.
			if( timer >= FadeTime )
			{
				// 完了後処理
				if( Callback != null )
				{
					Callback();
				}
				break;
			}

			timer	+= Time.deltaTime;
			yield return 0;
		}
		yield break;
	}

	// idリストを作成
	public	List<int>	GetUserIds()
	{
		List<int>	ids	= new List<int>();
		// The local id comes first, then members in list order, the same order as the players
		// array in Send_MULTI_START_TURN.
		ids.Add( APIAgent.Instance.userId );	// 自分のを追加

		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			ids.Add( p.UserId );
		}

		return ids;
	}

	public	gb2MultiPlayer	GetMultiPlayerByUserId( int _id )
	{
		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			if( p.UserId == _id )
			{
				return p;
			}
		}
		// Returns null when no member has the given id.
		return	null;
	}

	public	void	InitializeResult(int FirstClearUserId, AssetData[] FirstClearRewards, AssetData[] NoContinueClearRewards, APISocketCallbackMultiResultMultiUser[] MultiUsers, string DungeonLevelUpMessage, int ContinueCount)
	{
		// Builds one result entry per user in the server's list. The local user uses UnitData[0]
		// and the master party with no leader and a friend status of -1. Members are matched by
		// id, and users without a card are skipped.
		foreach( APISocketCallbackMultiResultMultiUser p in MultiUsers )
		{
			Debug.Log("一緒にプレイしたユーザーID : " + p.userId);

			// リザルト画面で相手を表示するためにプレイヤー情報を作成する
			if( p.userId == APIAgent.Instance.userId )
			{
				// 自分
				userData	myUserData		= masterDataManager.Instance.userDataInfo;

				gb2PlayerUnit	myPlayerUnit	= m_ScriptGameBattle2.UnitData[0];

				// 編成情報
				BattlePlayerMonsterList[]	party	= masterDataManager.Instance.battleData.battlePlayerMonsterLists;
				m_ResultScript.CreateUserData( myPlayerUnit, null, party, p.userId, myUserData.Name, p.level, p.totalDamage, p.profileMessage, -1, true, p.dungeonLevel );
			}
			else
			{
				// Multiプレイヤー
				foreach( gb2MultiPlayer q in MultiPlayMemberList )
				{
					if( p.userId == q.UserId )
					{
						// 編成情報
						m_ResultScript.CreateUserData( q.UnitData, q.BattlePlayerMonsterLeader, q.BattlePlayerMonsterParty, p.userId, q.PlayerName, p.level, p.totalDamage, p.profileMessage, (int)p.friendStatus, false, p.dungeonLevel );
						break;
					}
				}
			}
		}

		// 初回クリアならリザルトに教える
		Debug.Log("FirstClear UserId : " + FirstClearUserId);
		// First-clear rewards appear only when the server names the local user.
		if( FirstClearUserId == APIAgent.Instance.userId )
		{
			m_ResultScript.SetFirstClearRewards(FirstClearRewards);
		}

		// コンティニューしないでクリアしたなら報酬付与
		m_ResultScript.SetNoContinueClear(NoContinueClearRewards, ContinueCount);

		// ランクアップをしたか
		if( string.IsNullOrEmpty(DungeonLevelUpMessage) == false )
		{
			// single playと命名規則合わせておいて
			m_ResultScript.SetMultiRankup( true, DungeonLevelUpMessage );
		}
	}

	public	void	SetActiveResult(bool Active)
	{
		// Shows or hides the whole result screen object.
		m_ResultScript.gameObject.SetActive(Active);
	}

	public	void	StartResult(System.Action endCallback = null)
	{
		// リザルト処理
		m_ResultScript.StartSequence(endCallback);
	}

	public	DungeonResultData GetDungeonResultData()
	{
		return m_ResultData;
	}

	/// <summary>
	/// 放置してしまった人を決定させるタイマー
	/// </summary>
	/// <param name="BtnPushCallback">Button push callback.</param>
	public	void	StartAutoReadyGo(System.Action BtnPushCallback)
	{
		// Arms the timer that MultiPlayUpdate checks.
		m_ReadyBtnPushCallback	= BtnPushCallback;
		m_AutoReadyGoFlag		= true;
	}

	/// <summary>
	/// Set Puzzle Time
	/// </summary>
	/// <param name="Time">Time.</param>
	private void SetPuzzleTimer(float Time)
	{
		if( Time <= 0.0f )
		{
			m_MultiTimeText.text	= string.Empty;
		}
		else
		{
			// Rounded up, so 4.2 seconds shows "5". Zero or less shows nothing.
			m_MultiTimeText.text	= Mathf.CeilToInt(Time).ToString();
		}
		// The gauge shows the fraction left and the background the complement. With a
		// puzzleMoveTime of 10 and 2.5 seconds left, these are 0.25 and 0.75.
		m_MultiTimeGage.fillAmount	= Time / m_MultiPlaySetting.puzzleMoveTime;
		m_MultiTimeBg.fillAmount	= 1.0f -  Time / m_MultiPlaySetting.puzzleMoveTime;
	}

	public	void	OpenRetireDialog()
	{
		MessageWindow	script	= m_MessageWindowObj.GetComponent<MessageWindow>();
		script.SetWindowMessage(string.Empty, "リタイアしました。\nロビーへ戻ります。");
		// The OK button only sets m_IsReturnLobby. The caller leaves by polling IsReturnLobby.
		script.SetButtonMessage("OK", (()=>{m_IsReturnLobby = true;}));
		ScriptGameBattle2.windowFadeinAnim(m_MessageWindowObj);
	}

	public	void	OpenGameOverDialog()
	{
		MessageWindow	script	= m_MessageWindowObj.GetComponent<MessageWindow>();
		script.SetWindowMessage("クエスト失敗", "バトルライフがなくなりました。\nロビーへ戻ります。");
		script.SetButtonMessage("OK", (()=>{m_IsReturnLobby = true;}));
		ScriptGameBattle2.windowFadeinAnim(m_MessageWindowObj);
	}

	private	void	OpenHostCloseReturnLobbyDialog()
	{
		MessageWindow	script	= m_MessageWindowObj.GetComponent<MessageWindow>();
		script.SetWindowMessage(string.Empty, "ホストとの接続が切れました。\nロビーへ戻ります。");
		// Unlike the retire dialog, OK goes through ButtonSyncMessageWindow and retires the quest.
		script.SetButtonMessage("OK", ButtonSyncMessageWindow);
		ScriptGameBattle2.windowFadeinAnim(m_MessageWindowObj);
	}

	public	void	OpenContinueNothingStarPieceDialog(System.Action Callback)
	{
		MessageWindow	script	= m_MessageWindowObj.GetComponent<MessageWindow>();
		script.SetWindowMessage(string.Empty, "スターピースを所持していなかったので\nコンティニューできません");
		// OK runs the caller's callback.
		script.SetButtonMessage("OK", Callback);
		ScriptGameBattle2.windowFadeinAnim(m_MessageWindowObj);
	}

	public	void	OpenContinueSelectWaitingDialog()
	{
		// Uses the shared sync window, so a later reconnect-wait open sees it as active and does
		// not replace its text.
		SyncMessageWindow	script	= m_SyncMessageWindowObj.GetComponent<SyncMessageWindow>();
		script.SetWindowMessage("ホストがコンティニューを\n選択しています。少々お待ちください");
		ScriptGameBattle2.windowFadeinAnim(m_SyncMessageWindowObj);
	}

	public	void	CloseContinueSelectWaitingDialog()
	{
		// Does nothing when the shared window is already hidden.
		if( m_SyncMessageWindowObj.activeSelf == false )
		{
			return;
		}

		ScriptGameBattle2.windowFadeOutAnim(m_SyncMessageWindowObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
	}

	public	void	SetContinueCallback( System.Action Callback )
	{
		// Stored for success_MULTI_CONTINUE to invoke.
		m_ContinueCallback		= Callback;
	}

	public	bool	IsReturnLobby()
	{
		return m_IsReturnLobby;
	}

	public	void	ContinueAllPlayerHealHp()
	{
		foreach( gb2MultiPlayer p in m_MultiPlayMemberList )
		{
			// Logged-out members are not healed.
			if( p.GetLoginStatus() == gb2MultiPlayer.LOGIN_STATUS.LOGIN )
			{
				p.SetHp( p.GetMaxHp() );
			}
		}
	}

	// web通信
	// 成功
	private	void resultContinueConnectSuccess()
	{

	}

	// 失敗
	private	void resultContinueConnectError()
	{
		// Reissues the same continue request with the same callbacks, so a failure is followed by
		// another attempt.
		APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_CONTINUE, this, "resultContinueConnectSuccess", "resultContinueConnectError");
	}

	// マルチプレイの設定情報を取得
	public	MultiDungeonSetting	GetMultiPlaySetting()
	{
		// Null until Initialize has run.
		return m_MultiPlaySetting;
	}

	// 同期メッセージ
	public	void	OpenReconnectWaitingDialog()
	{
		// Does nothing if the shared window is already showing, so the text from the earlier open
		// stays.
		if( m_SyncMessageWindowObj.activeSelf == true )
		{
			return;
		}

		SyncMessageWindow	script	= m_SyncMessageWindowObj.GetComponent<SyncMessageWindow>();
		script.SetWindowMessage("他ユーザーの通信確認中です\n少々お待ちください");

		ScriptGameBattle2.windowFadeinAnim(m_SyncMessageWindowObj);
	}

	public	void	CloseReconnectWaitingDialog()
	{
		// Closes the shared window whatever message it shows, including the continue-wait message.
		if( m_SyncMessageWindowObj.activeSelf == false )
		{
			return;
		}

		ScriptGameBattle2.windowFadeOutAnim(m_SyncMessageWindowObj, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
	}
}
