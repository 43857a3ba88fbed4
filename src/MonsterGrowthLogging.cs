/*
 * Two log items each hold one monster id and its master record; Reset clears both, and Set fills
 * them from a user monster via the master data manager.
 */
using UnityEngine;

public class LocalMonsterEvolutionLogItem
{
	public int m_nMonsterId;
	public monsterMasterData m_oMonsterMaster;

	public LocalMonsterEvolutionLogItem()
	{
		Reset();
	}

	public void Reset()
	{
		m_nMonsterId = 0;
		m_oMonsterMaster = null;
	}

	public void Set( userMonsterData data )
	{
		m_nMonsterId = data.MonsterId;
		// The lookup uses the id stored just above, so that assignment must come first.
		m_oMonsterMaster = masterDataManager.Instance.getMonsterMasterData( m_nMonsterId );
	}

	public void DumpLog( string label )
	{
	}
}

public class LocalMonsterFusionLogItem
{
	public int m_nMonsterId;
	public monsterMasterData m_oMonsterMaster;

	public LocalMonsterFusionLogItem()
	{
		Reset();
	}

	public void Reset()
	{
		m_nMonsterId = 0;
		m_oMonsterMaster = null;
	}

	public void Set( userMonsterData data )
	{
		m_nMonsterId = data.MonsterId;
		// Same order as the evolution item.
		m_oMonsterMaster = masterDataManager.Instance.getMonsterMasterData( m_nMonsterId );
	}

	public void DumpLog( string label )
	{
	}
}
