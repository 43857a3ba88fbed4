/*
 * Carries one player action in multiplayer battle: monster, puzzle/action/auto category, target,
 * attack, recovery, critical flag and a free string map. An instance is built zeroed or from
 * received JSON, and SetRequest writes the same keys into an outgoing APISocketMessage. The two
 * directions mirror each other's keys, so the key constants must stay the same on both sides. The
 * attribute map is sent as JSON text but read back as a JSON object.
 */
using UnityEngine;
using System.Collections.Generic;

public class APISocketMultiCommand
{
	public enum CATEGORY_TYPE
	{
		PUZZLE	= 0,
		ACTION,
		AUTO,
	}

	/// <summary>
	/// The sentinel -1 marks an action aimed at every target; only SetTargetAll writes it and
	/// IsTargetAll tests it, so real indices must stay non-negative.
	/// </summary>
	private	const	int			TARGET_ALL					= -1;			// 全タゲ

	public const	string		KEY_MONSTER_ID				= "monsterId";
	public const	string		KEY_CATEGORY_TYPE			= "categoryType";
	public const	string		KEY_CATEGORY_ID				= "categoryId";
	public const	string		KEY_TARGET_INDEX			= "targetIndex";
	public const	string		KEY_ATTACK					= "attack";
	public const	string		KEY_RECOVERY				= "recovery";
	public const	string		KEY_IS_CRITICAL				= "isCritical";
	public const	string		KEY_ATTRIBUTE				= "attribute";

	public	int					monsterId;			// モンスターコード
	public	CATEGORY_TYPE		categoryType;		// パズル/アクション
	public	int					categoryId;			// スキルか
	public	int					targetIndex;		// 自分の位置
	public	int					attack;				// 攻撃
	public	int					recovery;			// 回復
	public	bool				isCritical;			// クリティカルかどうか
	public	Dictionary<string, string> attribute;	// 各パズルで特殊な情報を渡したい場合はここに入れる
	
	// 初期値でインスタンス作成
	public APISocketMultiCommand()
	{
		monsterId 			= 0;
		categoryType 		= CATEGORY_TYPE.PUZZLE;
		categoryId 			= 0;
		targetIndex 		= 0;
		attack 				= 0;
		recovery			= 0;
		isCritical			= false;
		attribute 			= new Dictionary<string, string>();
	}
	
	// JSONオブジェクトからインスタンス作成
	public APISocketMultiCommand(JSONObject json)
	{
		monsterId 		= json.GetInt(KEY_MONSTER_ID);
		categoryType	= (CATEGORY_TYPE)json.GetInt(KEY_CATEGORY_TYPE);
		categoryId		= json.GetInt(KEY_CATEGORY_ID);
		targetIndex 	= json.GetInt(KEY_TARGET_INDEX);
		attack		 	= json.GetInt(KEY_ATTACK);
		recovery 		= json.GetInt(KEY_RECOVERY);
		// The flag travels as an integer, so any nonzero value, such as 1 or 5, reads as true, and
		// SetRequest writes back only 1 or 0.
		isCritical 		= json.GetInt(KEY_IS_CRITICAL) != 0 ? true : false;

		JSONObject jsonAttribute = json.GetJSONObject(KEY_ATTRIBUTE);
		// An attribute field whose text form is "[null]" gives an empty map, so later code can
		// read attribute without a null check. Any other value is turned into a string-to-string
		// dictionary.
		if(jsonAttribute.ToString() == null || jsonAttribute.ToString() == "[null]")
		{
			attribute = new Dictionary<string, string>();
		}
		else
		{
			Debug.Log("jsonAttribute : " + jsonAttribute.ToString());
			attribute	 	= jsonAttribute.ToDictionary();
		}
	}
	
	// 全タゲにする
	public void SetTargetAll()
	{
		targetIndex 	= TARGET_ALL;
	}

	public bool IsTargetAll()
	{
		return ( targetIndex == TARGET_ALL );
	}

	public void SetRequest(APISocketMessage message)
	{
		message.AddMessageParam(KEY_MONSTER_ID, 			monsterId);
		message.AddMessageParam(KEY_CATEGORY_TYPE, 			(int)categoryType);
		message.AddMessageParam(KEY_CATEGORY_ID, 			categoryId);
		message.AddMessageParam(KEY_TARGET_INDEX,		 	targetIndex);
		message.AddMessageParam(KEY_ATTACK,			 		attack);
		message.AddMessageParam(KEY_RECOVERY,		 		recovery);
		message.AddMessageParam(KEY_IS_CRITICAL,		 	isCritical ? 1 : 0);
		JSONObject obj 										= new JSONObject(attribute);
		string attribute_str 								= obj.ToString();
		// When the map serializes to the text "null", an empty list is sent in place of that text;
		// otherwise the serialized JSON goes out as a single string parameter.
		if(attribute_str == "null")
		{
			message.AddMessageParam(KEY_ATTRIBUTE,		 	new List<object>());
		}
		else
		{
			message.AddMessageParam(KEY_ATTRIBUTE,		 	attribute_str);
		}
	}

	public void DumpLog(int id)
	{
		Debug.Log("## APISocketMultiCommand[" + id + "]");
		Debug.Log("# monsterId = " + monsterId);
		Debug.Log("# categoryType = " + categoryType);
		Debug.Log("# categoryId = " + categoryId);
		Debug.Log("# targetIndex = " + targetIndex);
		Debug.Log("# attack = " + attack);
		Debug.Log("# recovery = " + recovery);
		Debug.Log("# isCritical = " + isCritical);
		// A null or empty map prints as "{}", and only a non-empty map is serialized for the log.
		if (attribute != null && attribute.Count > 0)
		{		
			JSONObject obj 									= new JSONObject(attribute);
			Debug.Log("# attribute = " + obj.ToString());
		}
		else
		{
			Debug.Log("attribute = {}");
		}
	}
}
