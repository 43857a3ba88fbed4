/*
 * Carries one enemy's index and HP for multiplayer sync. It is read from JSON or written to an
 * outgoing message under enemyIndex and hp, and it can be dumped to the Unity log with a
 * caller-given id.
 */
using UnityEngine;

public class APISocketMultiEnemyInfo
{
	private	const	string		KEY_INDEX					= "enemyIndex";
	private	const	string		KEY_HP						= "hp";

	public	int					enemyIndex;			// 敵のインデックス
	public	int					hp;					// 敵のHP

	// 初期値でインスタンス作成
	public APISocketMultiEnemyInfo()
	{
		enemyIndex 		= 0;
		hp 				= 0;
	}
	
	// JSONオブジェクトからインスタンス作成
	public APISocketMultiEnemyInfo(JSONObject json)
	{
		enemyIndex 	= json.GetInt(KEY_INDEX);
		hp	 		= json.GetInt(KEY_HP);
	}
	
	public void SetRequest(APISocketMessage message)
	{
		message.AddMessageParam(KEY_INDEX,			enemyIndex);
		message.AddMessageParam(KEY_HP,				hp);
	}

	/// <summary>
	/// Returns the enemyIndex key, the one SetRequest writes and the JSON constructor reads.
	/// </summary>
	public static string GetAnyKey()
	{
		return KEY_INDEX;
	}

	public void DumpLog(int id)
	{
		Debug.Log("## APISocketMultiEnemyInfo[" + id + "]" );
		Debug.Log("# enemyIndex = " + enemyIndex);
		Debug.Log("# hp = " + hp);
	}
}
