/*
 * Holds one enemy's index, HP and turn count, read from a JSON object under the keys enemyIndex,
 * hp and turn. It also offers a zeroed default and a dump of all three values to the Unity log,
 * tagged with a caller-given id.
 */
using UnityEngine;

public class APISocketCallbackMultiStartTurnInfoEnemy
{
	public const string KEY_INDEX = "enemyIndex";
	public const string KEY_HP = "hp";
	public const string KEY_TURN = "turn";

	public int	index;
	public int	hp;
	public int	turn;

	// 初期値でインスタンス作成
	public APISocketCallbackMultiStartTurnInfoEnemy()
	{
		index 			= 0;
		hp 				= 0;
		turn 			= 0;
	}

	// JSONオブジェクトからインスタンス作成
	public APISocketCallbackMultiStartTurnInfoEnemy(JSONObject json)
	{
		index 		= json.GetInt(KEY_INDEX);
		hp	 		= json.GetInt(KEY_HP);
		turn 		= json.GetInt(KEY_TURN);
	}

	public void DumpLog(int id)
	{
		Debug.Log("## APISocketCallbackMultiStartTurnInfoEnemy[" + id + "]");
		Debug.Log("# index = " + index);
		Debug.Log("# hp = " + hp);
		Debug.Log("# turn = " + turn);
	}
}
