/*
 * Pairs a request id with its parameter object. Both values stay settable after construction.
 */
using UnityEngine;

public class APIAccessReserve
{
	private int					m_nId;
	private APIAccessParameter	m_oParam;
	
	public APIAccessReserve( int id, APIAccessParameter param )
	{
		m_nId		= id;
		m_oParam	= param;
	}
	
	public int AccessId
	{
		get {return m_nId;}
		set {m_nId=value;}
	}
	public APIAccessParameter AccessParam
	{
		get {return m_oParam;}
		set {m_oParam=value;}
	}
}
