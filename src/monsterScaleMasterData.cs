/*
 * A read-only display placement record for one monster in one screen context: an integer scale and
 * an x/y offset. It is built only through two makeInstance overloads, one reading a JSONObject and
 * one a Dictionary. The server data uses camelCase keys and local data uses snake_case keys, while
 * type is spelled the same in both. The values are stored as fixed-point integers, and the
 * f-prefixed properties turn them into floats for use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class monsterScaleMasterData{
	/// <summary>
	/// The values count up from NONE = 0, so each member's number matches the type written beside
	/// it. Inserting or reordering a member would shift every later value, and the stored Type int
	/// would then match a different member.
	/// </summary>
	public enum TYPE
	{
		NONE = 0,
		GACHA_ANIM,     //ガチャ演出       (type = 1)
		SHAKE_RESULT,   //シャッフル演出結果 (type = 2)
		ALBUM,          //アルバム			(type = 3)
		DETAIL,         //詳細				(type = 4)
		ENHANCE,        //強化				(type = 5)
		EVOLUTION,      //進化				(type = 6)
		SHAKE_GET,      //シャッフル演出獲得演出(type = 7)
		SHAKE_ANIM,     //シャッフル演出     (type = 8)
		ENHANCE_ANIM,   //強化演出          (type = 9)
		EVOLUTION_ANIM, //進化演出          (type = 10)
		BATTLE_APPEAR,  //バトル登場演出       (type = 11)
		MATERIAL_EVOLUTION,			//進化素材		(type = 12)
		MATERIAL_NOT_EVOLUTION,		//進化素材外	(type = 13)
		PROFILE,		//マイデータ		(type = 14)
		BATTLE_SKILL,	//バトルスキル演出		(type = 15)
	};
	private int monster_scale_id;
	private int monster_id;
	private int type;
	private int size_rate;
	private int position_x;
	private int position_y;

	private monsterScaleMasterData () {}

	public int MonsterScaleId {
		get { return monster_scale_id; }
	}

	public int MonsterID {
		get { return monster_id; }
	}
	
	public int Type {
		get { return type; }
	}
	
	public int sizeRate {
		get { return size_rate; }
	}
	
	public int PositionX {
		get { return position_x; }
	}
	
	public int PositionY {
		get { return position_y; }
	}

	//Float用途
	public float fScale {
		// size_rate is in ten-thousandths: 10000 gives 1.0, 15000 gives 1.5 and 2500 gives 0.25.
		get { return (float)size_rate/10000f; }
	}
	
	public float fPositionX {
		// Positions are in hundredths: 250 gives 2.5 and -50 gives -0.5. The same scaling applies
		// to fPositionY.
		get { return (float)position_x/100f; }
	}
	
	public float fPositionY {
		get { return (float)position_y/100f; }
	}

	/// <summary>
	/// The two branches differ only in the spelling of the keys they read; the field mapping is the
	/// same.
	/// </summary>
	public static monsterScaleMasterData makeInstance(JSONObject json, bool isFromServer, int i) {
		monsterScaleMasterData result = new monsterScaleMasterData ();
		if(isFromServer)
		{
			result.monster_scale_id   = json.GetInt("monsterScaleId");
			result.monster_id         = json.GetInt("monsterId");
			result.type               = json.GetInt("type");
			result.size_rate          = json.GetInt("sizeRate");
			result.position_x         = json.GetInt("positionX");
			result.position_y         = json.GetInt("positionY");
		}
		else
		{
			result.monster_scale_id   = json.GetInt("monster_scale_id");
			result.monster_id         = json.GetInt("monster_id");
			result.type               = json.GetInt("type");
			result.size_rate          = json.GetInt("size_rate");
			result.position_x         = json.GetInt("position_x");
			result.position_y         = json.GetInt("position_y");
		}
		return result;
	}
	/// <summary>
	/// Each key is optional here: a missing key leaves its field at 0 instead of failing.
	/// Convert.ToInt32 accepts the boxed long, double or numeric string values a JSON parser may
	/// produce. A double is rounded to the nearest even integer at halves, so 2.5 becomes 2 and 3.5
	/// becomes 4.
	/// </summary>
	public static monsterScaleMasterData makeInstance(Dictionary<string,object> json, bool isFromServer, int i) {
		monsterScaleMasterData result = new monsterScaleMasterData ();
		if(isFromServer)
		{
			object tempObj;
			if(json.TryGetValue("monsterScaleId",out tempObj)){
				result.monster_scale_id   = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("monsterId",out tempObj)){
				result.monster_id         = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("type",out tempObj)){
				result.type               = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("sizeRate",out tempObj)){
				result.size_rate          = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("positionX",out tempObj)){
				result.position_x         = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("positionY",out tempObj)){
				result.position_y         = Convert.ToInt32(tempObj);
			}

		}
		else
		{
			// The local branch reads the same six fields under their snake_case names.
			object tempObj;
			if(json.TryGetValue("monster_scale_id",out tempObj)){
				result.monster_scale_id   = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("monster_id",out tempObj)){
				result.monster_id         = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("type",out tempObj)){
				result.type               = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("size_rate",out tempObj)){
				result.size_rate          = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("position_x",out tempObj)){
				result.position_x         = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("position_y",out tempObj)){
				result.position_y         = Convert.ToInt32(tempObj);
			}
		}
		return result;
	}

	public void DumpLog (int i) {
	}
}
