/*
 * Carries one damage entry against an enemy, the enemy index and the amount. It is read from JSON
 * or written to an outgoing message under the same two keys.
 */
using UnityEngine;

public class APISocketMultiDamage
{
	private	const	string		KEY_INDEX					= "enemyIndex";
	private	const	string		KEY_DAMAGE					= "damage";
	public	int					index;		// 敵の位置
	public	int					damage;		// ダメージ数

	// 初期値でインスタンス作成
	public APISocketMultiDamage()
	{
		index 		= 0;
		damage		= 0;
	}
	
	// JSONオブジェクトからインスタンス作成
	public APISocketMultiDamage(JSONObject json)
	{
		index		= json.GetInt(KEY_INDEX);
		damage 		= json.GetInt(KEY_DAMAGE);
	}
	
	public void SetRequest(APISocketMessage message)
	{
		message.AddMessageParam(KEY_INDEX,			index);
		message.AddMessageParam(KEY_DAMAGE,			damage);
	}

	/// <summary>
	/// Exposes the enemyIndex key name, the same key that SetRequest writes and the JSON
	/// constructor reads.
	/// </summary>
	public static string GetAnyKey()
	{
		return KEY_INDEX;
	}

	public void DumpLog()
	{
		Debug.Log("## APISocketMultiDamage");
		Debug.Log("# index = " + index);
		Debug.Log("# damage = " + damage);
	}
}
