/*
 * Holds local state for a cooperative quest: a quest record that moves from READY to QUEST, and a
 * team of four user-id slots where 0 marks an empty slot and slot 0 holds the host.
 */
using UnityEngine;

public class LocalCoopMgr
{
}

public class LocalCoopQuestData : LocalBaseData
{
	public enum STATUS {READY, QUEST, };
	public STATUS m_eStatus;
	public CoopQuestMasterData m_oMaster;

	public LocalCoopQuestData(CoopQuestMasterData master)
	{
		m_eStatus = STATUS.READY;
		m_oMaster = master;
		return;
	}

	public void StartQuest()
	{
		m_eStatus = STATUS.QUEST;
		return;
	}

	public bool IsStarted()
	{
		if ( m_eStatus == STATUS.QUEST ) return true;
		return false;
	}

	public void DumpLog()
	{
		return;
	}
}

public class LocalCoopTeamData : LocalBaseData
{
	private const int MAX_MEMBER = 4;
	public int[] m_naUserId;
	public int m_nQuestId;

	public LocalCoopTeamData(int questId, int hostUserId)
	{
		m_nQuestId = questId;
		m_naUserId = new int[MAX_MEMBER];
		for ( int i=0; i<m_naUserId.Length; i++ ) {
			m_naUserId[i] = 0;
		}
		// The host always starts in slot 0.
		m_naUserId[0] = hostUserId;
	}

	public bool AddMember(int userId)
	{
		// Rejects an id already present, then fills the first empty slot and returns false when
		// all four are taken.
		for ( int i=0; i<m_naUserId.Length; i++ ) {
			if ( m_naUserId[i] == userId ) {
				return false;
			}
		}
		for ( int i=0; i<m_naUserId.Length; i++ ) {
			if ( m_naUserId[i] == 0 ) {
				m_naUserId[i] = userId;
				return true;
			}
		}
		return false;
	}

	public bool RemoveMember(int userId)
	{
		int nTarget;
		for ( nTarget=0; nTarget<m_naUserId.Length; nTarget++ ) {
			if ( m_naUserId[nTarget] == userId ) break;
		}
		// A match in slot 0, the host, returns true without removing anything.
		if ( nTarget == 0 ) {
			return true;
		}
		if ( nTarget >= m_naUserId.Length ) {
			return false;
		}
		nTarget++;
		for ( ; nTarget<m_naUserId.Length; nTarget++ ) {
			// Later members shift down one slot: removing 20 from [10, 20, 30, 0] gives [10, 30,
			// 0, 0].
			m_naUserId[nTarget-1] = m_naUserId[nTarget];
		}
		m_naUserId[m_naUserId.Length-1] = 0;
		return true;
	}

	public int GetMemberMax()
	{
		return MAX_MEMBER;
	}

	public int GetMemberNumber()
	{
		int nCount = 0;
		for ( int i=0; i<m_naUserId.Length; i++ ) {
			// Counts only positive ids, so empty slots are not counted.
			if ( m_naUserId[i] > 0 ) {
				nCount++;
			}
		}
		return nCount;
	}

	public void DumpLog()
	{
		return;
	}
}
