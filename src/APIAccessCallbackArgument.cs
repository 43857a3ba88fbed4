/*
 * Payload that APIAccessBase.CallbackForClient sends to a client callback: an id and an optional
 * request result.
 */
using UnityEngine;

public class APIAccessCallbackArgument : Object {
	//API実行後の引数として送信するデータ
	public int				m_nId;		//0=通常オンライン/1=情報取得オンライン
	public APIRequestResult m_oResult;	//API通信後の結果
	
	public APIAccessCallbackArgument( int id, APIRequestResult result )
	{
		m_nId = id;
		m_oResult = result;
	}
	
}
