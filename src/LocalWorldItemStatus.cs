/*
 * Tracks a world item's progress state, its new and open-notice flags, and its high score, and
 * serializes these through the LocalBaseData push/pop helpers. The enum values are ordered LOCKED
 * < OPEN < CLEAR, and the state checks and SetStatus rely on that order.
 */
using UnityEngine;

/// <summary>
/// ローカル保存用 ワールドアイテムのステータス.
/// </summary>
public class LocalWorldItemStatus : LocalBaseData
{
	/// <summary>
	/// ステータス.
	/// </summary>
	public enum STATUS
	{
		LOCKED = 0,
		OPEN,
		CLEAR,
	}
	
	//
	//
	//
	public LocalWorldItemStatus( int id, int reqId )
	{
		m_nTargetId = id;
		m_nReqTargetId = reqId;
		m_nStatus = STATUS.LOCKED;
		m_bIsNew = false;
		m_bIsOpenNotice = false;
		m_nHighScore = 0;
	}
	
	//
	//
	//
	public bool IsLocked()
	{
		// Uses comparisons rather than equality, so a cleared item also counts as open.
		return ( STATUS.LOCKED >= m_nStatus );
	}
	
	//
	//
	//
	public bool IsOpen()
	{
		return ( STATUS.OPEN <= m_nStatus );
	}
	
	//
	//
	//
	public bool IsClear()
	{
		return ( STATUS.CLEAR <= m_nStatus );
	}
	
	//
	//
	//
	public bool IsNew()
	{
		return m_bIsNew;
	}
	
	//
	//
	//
	public bool SetStatus( STATUS status )
	{
		// Status only moves forward, and a lower or equal status returns false. The flags are
		// raised only when the new status is exactly OPEN, so jumping straight from LOCKED to
		// CLEAR leaves them unset.
		if ( m_nStatus < status )
		{
			m_nStatus = status;
			
			if ( STATUS.OPEN == m_nStatus )
			{
				m_bIsNew = true;
				m_bIsOpenNotice = true;
			}
			
			return true;
		}
		
		return false;
	}
	
	//
	//
	//
	public void SetNew()
	{
		m_bIsNew = true;
	}

	public void SetNewOff()
	{
		m_bIsNew = false;
	}

	public void SetOpenNoticeOff()
	{
		m_bIsOpenNotice = false;
	}
	
	//
	//
	//
	public bool UpdateScore( int score )
	{
		// Keeps the maximum score and returns true only when the score strictly improves.
		if ( score > m_nHighScore )
		{
			m_nHighScore = score;
			return true;
		}
		
		return false;
	}
	
	//
	//
	//
	public void DumpLog()
	{
	}
	
	//
	//
	//
	public override bool LoadDataString( string strData )
	{
		SetStringData( strData );
		
		// The read order must match the write order in GetDataString, field for field.
		m_nId				= PopInt();
		m_nTargetId			= PopInt();
		m_nReqTargetId		= PopInt();
		m_nStatus			= (STATUS)PopInt();
		m_bIsNew			= PopBool();
		m_bIsOpenNotice 	= PopBool();
		m_nHighScore		= PopInt();
		
		ResetWork();
		
		return true;
	}
	
	//
	//
	//
	public override string GetDataString()
	{
		ResetWork();
		
		PushData( m_nId );
		PushData( m_nTargetId );
		PushData( m_nReqTargetId );
		PushData( (int)m_nStatus );
		PushData( m_bIsNew );
		PushData( m_bIsOpenNotice );
		PushData( m_nHighScore );
		
		return m_oStrData;
	}
	
	//
	//
	//
	public int		m_nTargetId;
	public int		m_nReqTargetId;
	public STATUS	m_nStatus;
	public bool		m_bIsNew;
	public bool		m_bIsOpenNotice;
	public int		m_nHighScore;
}
