/*
 * Holds everything for one request in public fields: access object, id, client component, callback
 * names and parameters. Stash overwrites all six at once.
 */
using UnityEngine;

public class APIAccessStash
{
	public	APIAccess			m_access;
	public	int					m_id;
	public	Component			m_client;
	public	string				m_strSuccessCB;
	public	string				m_strErrorCB;
	public	APIAccessParameter	m_param;
	
	public APIAccessStash()
	{
		m_access		= null;	// APIに渡すアクセスクラス.
		m_id			= 0;
		m_client 		= null;
		// Callback names start as empty strings, while the object fields start as null.
		m_strSuccessCB	= string.Empty;
		m_strErrorCB	= string.Empty;
		m_param			= null;
		
	}
	
	public void Stash( APIAccess access, int id, Component client, string strSuccessCB, string strErrorCB, APIAccessParameter param )
	{
		m_access		= access;
		m_id			= id;
		m_client		= client;
		m_strSuccessCB	= strSuccessCB;
		m_strErrorCB	= strErrorCB;
		m_param			= param;
	}

}
