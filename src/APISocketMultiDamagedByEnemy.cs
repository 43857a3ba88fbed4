/*
 * Carries the damage an enemy attack deals to one user, as a user id and an amount. It is read
 * from JSON or written into an outgoing message under the keys userId and damage.
 */
using UnityEngine;

public class APISocketMultiDamagedByEnemy
{
	private	const	string		KEY_USER_ID					= "userId";
	private	const	string		KEY_DAMAGE					= "damage";

	public	int					userId;				// 攻撃アクションを受ける対象のユーザーID
	public	int					damage;				// 攻撃アクションのダメージ数

	// 初期値でインスタンス作成
	public APISocketMultiDamagedByEnemy()
	{
		userId 		= 0;
		damage		= 0;
	}
	
	// JSONオブジェクトからインスタンス作成
	public APISocketMultiDamagedByEnemy(JSONObject json)
	{
		userId 		= json.GetInt(KEY_USER_ID);
		damage 		= json.GetInt(KEY_DAMAGE);
	}
	
	/// <summary>
	/// Writes the same two keys the JSON constructor reads, so one side's output can be parsed by
	/// the other.
	/// </summary>
	public void SetRequest(APISocketMessage message)
	{
		message.AddMessageParam(KEY_USER_ID,		userId);
		message.AddMessageParam(KEY_DAMAGE,			damage);
	}

	public void DumpLog()
	{
		Debug.Log("## APISocketMultiDamagedByEnemy");
		Debug.Log("# userId = " + userId);
		Debug.Log("# damage = " + damage);
	}
}
