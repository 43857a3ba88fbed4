/*
 * Tracks one player-versus-player battle: LocalPvpBattleInfo records whether a normal or revenge
 * battle is running, who the rival is, and the result and reward numbers set afterwards.
 * LocalPvpBattleLog and LocalPvpDeckInfo are plain holders for a stored battle record and a
 * party-and-floor layout, and LocalPvpMgr supplies the matching-type enum. Each battle id is taken
 * from a freshly made LocalBaseData. Callers start a battle, set its result and reward, and call
 * Reset, or ResetBattle and ResetResult, before the next battle.
 */
using JsonFx.Json;
using UnityEngine;



/// <summary>
/// The matching type is set only by the constructor and SetMachingType, and Reset leaves it
/// unchanged.
/// </summary>
public class LocalPvpBattleInfo
{
	// -------------------------------------------------------メンバ

	// 状態
	LocalPvpMgr.MATCHING_TYPE	m_eMachingType;
	bool						m_bIsBattle;
	bool						m_bIsRevengeBattle;
	int							m_nRivalUserId;
	int							m_nRevengeBattleId;
	int							m_nBattleId;

	// 結果用
	bool						m_bIsBattleWin;
	int							m_nDeltaBP;
	int							m_nDeltaLeague;
	int							m_nAddDP;
	int							m_nAddMana;

	// -------------------------------------------------------プロパティ

	public int					BattleId			{ get { return m_nBattleId; } }
	public int					RevengeId			{ get { return m_nRevengeBattleId; } }
	public int					RivalUserId			{ get { return m_nRivalUserId; } }
	/// <summary>
	/// Only AUTO matching counts as a battle-point battle; the two friend modes do not.
	/// </summary>
	public bool					IsBpMoveBattle		{ get { return (m_eMachingType == LocalPvpMgr.MATCHING_TYPE.AUTO); } }
	public bool					IsBattleWin			{ get { return m_bIsBattleWin; } }
	public int					DeltaBP				{ get { return m_nDeltaBP; } }
	public int					DeltaLeague			{ get { return m_nDeltaLeague; } }
	public int					AddDP				{ get { return m_nAddDP; } }
	public int					AddMana				{ get { return m_nAddMana; } }

	// -------------------------------------------------------パブリック

	public LocalPvpBattleInfo()
	{
		m_eMachingType = LocalPvpMgr.MATCHING_TYPE.AUTO;
		this.Reset( );
	}

	public void SetMachingType( LocalPvpMgr.MATCHING_TYPE type )
	{
		m_eMachingType = type;
	}

	public void Reset()
	{
		this.ResetBattle();
		this.ResetResult();
	}

	public void ResetBattle()
	{
		m_bIsBattle = false;
		m_bIsRevengeBattle = false;
		m_nRivalUserId = 0;
		m_nRevengeBattleId = 0;
		m_nBattleId = 0;
	}

	public void ResetResult()
	{
		m_bIsBattleWin = false;
		m_nDeltaBP = 0;
		m_nDeltaLeague = 0;
		m_nAddDP = 0;
		m_nAddMana = 0;
	}

	public bool IsBattle()
	{
		return m_bIsBattle;
	}

	/// <summary>
	/// Both the normal and revenge checks are false while no battle is running.
	/// </summary>
	public bool IsNormalBattle()
	{
		return (m_bIsBattle && !m_bIsRevengeBattle);
	}

	public bool IsRevengeBattle()
	{
		return (m_bIsBattle && m_bIsRevengeBattle);
	}

	public int StartNormalBattle( int rivalUserId )
	{
		m_bIsBattle = true;
		m_bIsRevengeBattle = false;
		m_nRivalUserId = rivalUserId;
		// A new LocalBaseData is made only to take its m_nId, so battle ids come from the same id
		// source as other local data.
		m_nBattleId = (new LocalBaseData()).m_nId;
		return m_nBattleId;
	}

	/// <summary>
	/// This sets the win flag and the BP and league deltas but leaves AddDP alone. Starting a
	/// battle does not clear the results, so values from the previous battle remain until
	/// ResetResult runs.
	/// </summary>
	public void SetNormalBattleResult( bool isWin, int deltaBP, int deltaLeague )
	{
		m_bIsBattleWin= isWin;
		m_nDeltaBP = deltaBP;
		m_nDeltaLeague = deltaLeague;
	}

	public int StartRevengeBattle( int revengeId, int userId )
	{
		m_bIsBattle = true;
		m_bIsRevengeBattle = true;
		// StartNormalBattle does not clear this id, so RevengeId keeps a previous revenge id until
		// ResetBattle runs.
		m_nRevengeBattleId = revengeId;
		m_nRivalUserId = userId;
		m_nBattleId = (new LocalBaseData()).m_nId;
		return m_nBattleId;
	}

	public void SetRevengeBattleResult( bool isWin, int deltaDP )
	{
		m_bIsBattleWin= isWin;
		// A revenge result sets only the win flag and DP, leaving the BP and league deltas as they
		// were.
		m_nAddDP = deltaDP;
	}

	public void SetReward( int addMana )
	{
		m_nAddMana = addMana;
	}
}



public class LocalPvpBattleLog
{
	public int              m_nUserId;                  // プレイヤーのユーザーID
	public string           m_oStrName;                 // プレイヤーの名前
	public string           m_oStrDate;                 // 保存日付
	public int              m_nBattlePoint;             // バトルポイント？
	public int              m_nBattleResultPoint;       // リーグランクポイント？
	public int              m_nBattleFloor;             // バトルを行うフロア
	public int[][]          m_naaFloorMonsterMasterIds; // 各フロアの敵
	public int[]            m_naPartyMonsterMasterIds;  // 各フロアに使用するパーティ

	public LocalPvpBattleLog()
	{
		m_nUserId = 0;
		m_oStrName = string.Empty;
		m_oStrDate = string.Empty;
		m_nBattlePoint = 0;
		m_nBattleResultPoint = 0;
		m_nBattleFloor = 0;
		// Arrays start empty rather than null, so readers can take Length without a null check.
		m_naaFloorMonsterMasterIds = new int[0][];
		m_naPartyMonsterMasterIds = new int[0];
	}

	public void DumpLog()
	{
	}
}



public class LocalPvpDeckInfo
{
	public int              m_nPartyNo;
	public int[][]          m_naaFloor;

	public LocalPvpDeckInfo()
	{
		this.m_nPartyNo = 0;
		this.m_naaFloor = new int[0][];
	}

	public void SetPartyNo( int no )
	{
		this.m_nPartyNo = no;
	}

	public void SetFloor( int[][] aaFloor )
	{
		// Stores what Misc.DuplicateData returns instead of keeping the caller's array.
		this.m_naaFloor = Misc.DuplicateData( aaFloor );
	}

	public void DumpLog()
	{
	}
}



public class LocalPvpMgr
{
	public enum MATCHING_TYPE
	{
		AUTO,      // BP移動戦/復讐戦
		SHAKE,     // フレンド対戦
		ID_SEARCH, // フレンドIDを使用したフレンド対戦
	}

	public LocalPvpMgr()
	{
	}
}
