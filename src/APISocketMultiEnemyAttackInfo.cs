/*
 * Describes one enemy action for multiplayer sync: which enemy acted, the user ids it targets, and
 * indices that pick the action, parameters, motion, hit count and point. SetRequest writes every
 * field under the same keys the JSON constructor reads, so a host can send an instance and the
 * other side can rebuild it. DumpLog prints the fields, and the target list is flattened to text.
 */
using UnityEngine;

public class APISocketMultiEnemyAttackInfo
{
	private	const	string		KEY_INDEX					= "enemyIndex";
	private	const	string		KEY_USER_ID					= "targetUserIds";
	private	const	string		KEY_ACTION					= "actionIndex";
	private	const	string		KEY_TARGET					= "targetNum";
	private	const	string		KEY_MOTION					= "motionNum";
	private	const	string		KEY_TIME					= "timeNum";
	private	const	string		KEY_POINT					= "pointNum";
	public	int					enemyIndex;			// 今行動を起こした敵のインデックス
	public	int[]				targetUserIds;		// 攻撃対象となったユーザーのIDリスト
	public	int					actionIndex;		// 敵のアクション
	public	int					targetNum;			// 攻撃対象のリストに対応する攻撃用パラメータリストのインデックス
	public	int					motionNum;			// 攻撃に対応するモーションインデックス
	public	int					timeNum;			// 連続攻撃の回数
	public	int					pointNum;			// バフデバフ、行動予告に対応するポイントインデックス

	// 初期値でインスタンス作成
	public APISocketMultiEnemyAttackInfo()
	{
		enemyIndex 		= 0;
		// The default uses an empty array rather than null, so DumpLog's loop over targetUserIds
		// works on a fresh instance.
		targetUserIds	= new int[0];	
		actionIndex		= 0;
		targetNum		= 0;
		motionNum		= 0;
		timeNum			= 0;
		pointNum		= 0;
	}
	
	// JSONオブジェクトからインスタンス作成
	public APISocketMultiEnemyAttackInfo(JSONObject json)
	{
		enemyIndex 		= json.GetInt(KEY_INDEX);
		// The targets arrive as a JSON integer array under targetUserIds, unlike the other fields,
		// which are single integers.
		targetUserIds	= json.GetIntArray(KEY_USER_ID);
		actionIndex		= json.GetInt(KEY_ACTION);
		targetNum		= json.GetInt(KEY_TARGET);
		motionNum		= json.GetInt(KEY_MOTION);
		timeNum			= json.GetInt(KEY_TIME);
		pointNum		= json.GetInt(KEY_POINT);
	}
	
	public void SetRequest(APISocketMessage message)
	{
		message.AddMessageParam(KEY_INDEX,			enemyIndex);
		// The whole id array is passed as one parameter, matching the array that GetIntArray reads
		// on the receiving side.
		message.AddMessageParam(KEY_USER_ID,		targetUserIds);
		message.AddMessageParam(KEY_ACTION,			actionIndex);
		message.AddMessageParam(KEY_TARGET,			targetNum);
		message.AddMessageParam(KEY_MOTION,			motionNum);
		message.AddMessageParam(KEY_TIME,			timeNum);
		message.AddMessageParam(KEY_POINT,			pointNum);
	}

	public static string GetAnyKey()
	{
		return KEY_INDEX;
	}

	public void DumpLog(int id)
	{
		Debug.Log("## APISocketMultiEnemyAttackInfo");

		Debug.Log("# enemyIndex = " + enemyIndex);
		// Each id is followed by a comma, so targets 5 and 7 print as "[5,7,]" and an empty list
		// prints as "[]".
		string str = "[";
		foreach(int x in targetUserIds)
		{
			str += (x+",");
		}
		str += "]";
		Debug.Log("# targetUserIds = " + str);
		Debug.Log("# actionIndex = " + actionIndex);
		Debug.Log("# targetNum = " + targetNum);
		Debug.Log("# motionNum = " + motionNum);
		Debug.Log("# timeNum = " + timeNum);
		Debug.Log("# pointNum = " + pointNum);
	}
}
