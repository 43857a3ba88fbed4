/*
 * A read-only record of one puzzle skill's master data: name, short and long text, type, the
 * attribute and count of pieces it clears, the turns it lasts, and its effect, target, amount and
 * a time value in seconds. Only the two makeInstance overloads assign the fields, one reading a
 * JSONObject and one a Dictionary. Both server and local data use the same camelCase keys, apart
 * from one extra fallback key for the short description in local dictionaries. The class declares
 * no constructor, so an instance created directly has zeros and nulls in every field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class puzzleSkillMasterData {

	/// <summary>
	/// パズルスキルID
	/// </summary>
	private int skillID;

	/// <summary>
	/// パズルスキルID
	/// </summary>
	public int SkillID {
		get { return skillID; }
	}


	/// <summary>
	/// パズルスキル名
	/// </summary>
	private string skillName;

	/// <summary>
	/// パズルスキル名
	/// </summary>
	public string SkillName {
		get { return skillName; }
	}


	/// <summary>
	/// パズルスキル短文説明
	/// </summary>
	private string shortDescription;

	/// <summary>
	/// パズルスキル短文説明
	/// </summary>
	public string ShortDescription {
		get { return shortDescription; }
	}

	/// <summary>
	/// パズルスキル説明文
	/// </summary>
	private string skillDescription;

	/// <summary>
	/// パズルスキル説明文
	/// </summary>
	public string SkillDescription {
		get { return skillDescription; }
	}

	/// <summary>
	/// パズルスキル種別
	/// </summary>
	private int skillType;

	/// <summary>
	/// パズルスキル種別
	/// </summary>
	public int SkillType {
		get { return skillType; }
	}

	/// <summary>
	/// パズルスキル消去属性
	/// </summary>
	private int puzzleAttribute;

	/// <summary>
	/// パズルスキル消去属性
	/// </summary>
	public int PuzzleAttribute {
		get { return puzzleAttribute; }
	}

	/// <summary>
	/// パズルスキル消去個数
	/// </summary>
	private int puzzleNum;

	/// <summary>
	/// パズルスキル消去個数
	/// </summary>
	public int PuzzleNum {
		get { return puzzleNum; }
	}

	/// <summary>
	/// パズルスキル有効ターン数
	/// </summary>
	private int effectiveTurn;

	/// <summary>
	/// パズルスキル有効ターン数
	/// </summary>
	public int EffectiveTurn {
		get { return effectiveTurn; }
	}

	/// <summary>
	/// パズルスキル効果
	/// </summary>
	private int effect;

	/// <summary>
	/// パズルスキル効果
	/// </summary>
	public int Effect {
		get { return effect; }
	}

	/// <summary>
	/// パズルスキル効果対象属性
	/// </summary>
	private int attribute;

	/// <summary>
	/// パズルスキル効果対象属性
	/// </summary>
	public int Attribute {
		get { return attribute; }
	}

	/// <summary>
	/// パズルスキル効果対象種族
	/// </summary>
	private int tribe;

	/// <summary>
	/// パズルスキル効果対象種族
	/// </summary>
	public int Tribe {
		get { return tribe; }
	}

	/// <summary>
	/// パズルスキル効果対象
	/// </summary>
	private int target;

	/// <summary>
	/// パズルスキル効果対象
	/// </summary>
	public int Target {
		get { return target; }
	}

	/// <summary>
	/// パズルスキル効果量
	/// </summary>
	private int point;

	/// <summary>
	/// パズルスキル効果量
	/// </summary>
	public int Point {
		get { return point; }
	}

	/// <summary>
	/// タイムライン引き延ばし時間(秒)
	/// </summary>
	private float second;

	/// <summary>
	/// タイムライン引き延ばし時間(秒)
	/// </summary>
	public float Second {
		get { return second; }
	}

	/// <summary>
	/// Both branches read identical keys with identical getters, so isFromServer does not change
	/// the result of this overload. All fields are integers except the names and descriptions,
	/// which are strings, and second, which is read with GetFloat.
	/// </summary>
	public static puzzleSkillMasterData makeInstance(JSONObject json, bool isFromServer, int i) {
		puzzleSkillMasterData result = new puzzleSkillMasterData();
		if(isFromServer) {
			result.skillID          = json.GetInt("monsterPuzzleSkillId");
			result.puzzleAttribute  = json.GetInt("puzzleAttribute");
			result.puzzleNum        = json.GetInt("puzzleNum");
			result.effectiveTurn    = json.GetInt("effectiveTurn");
			result.skillName        = json.GetString("name");
			result.shortDescription = json.GetString("simpleDescription");
			result.skillDescription = json.GetString("description");
			result.skillType        = json.GetInt("type");
			result.effect           = json.GetInt("effect");
			result.attribute        = json.GetInt("attribute");
			result.tribe            = json.GetInt("tribe");
			result.target           = json.GetInt("target");
			result.point            = json.GetInt("point");
			// second is the only fractional value; the matching Dictionary path reads it with
			// Convert.ToSingle.
			result.second           = json.GetFloat("second");
		}
		else {
			result.skillID          = json.GetInt("monsterPuzzleSkillId");
			result.puzzleAttribute  = json.GetInt("puzzleAttribute");
			result.puzzleNum        = json.GetInt("puzzleNum");
			result.effectiveTurn    = json.GetInt("effectiveTurn");
			result.skillName        = json.GetString("name");
			result.shortDescription = json.GetString("simpleDescription");
			result.skillDescription = json.GetString("description");
			result.skillType        = json.GetInt("type");
			result.effect           = json.GetInt("effect");
			result.attribute        = json.GetInt("attribute");
			result.tribe            = json.GetInt("tribe");
			result.target           = json.GetInt("target");
			result.point            = json.GetInt("point");
			result.second           = json.GetFloat("second");
		}
		// The long description is the only text passed through AdjustReturnKeyWord, after
		// whichever branch ran. The name and short description are stored exactly as read, so text
		// that needs the same handling must go through this call too.
		result.skillDescription = Misc.AdjustReturnKeyWord( result.skillDescription );
		return result;
	}

	/// <summary>
	/// Every key is optional in this overload: a missing key leaves its field at the default, which
	/// is 0 for numbers, 0f for second and null for strings. The description is still passed to
	/// AdjustReturnKeyWord at the end even when it was never set.
	/// </summary>
	public static puzzleSkillMasterData makeInstance(Dictionary<string,object> json, bool isFromServer, int i) {
		puzzleSkillMasterData result = new puzzleSkillMasterData();
		if(isFromServer) {
			object tempObj;
			if(json.TryGetValue("monsterPuzzleSkillId",out tempObj)){
				result.skillID          = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("puzzleAttribute",out tempObj)){
				result.puzzleAttribute  = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("puzzleNum",out tempObj)){
				result.puzzleNum        = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("effectiveTurn",out tempObj)){
				result.effectiveTurn    = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("name",out tempObj)){
				// Convert.ToString turns any boxed value into text, so a number stored under name
				// becomes its digit string, and a null value becomes an empty string.
				result.skillName        = Convert.ToString(tempObj);
			}
			if(json.TryGetValue("simpleDescription",out tempObj)){
				result.shortDescription = Convert.ToString(tempObj);
			}
			if(json.TryGetValue("description",out tempObj)){
				result.skillDescription = Convert.ToString(tempObj);
			}
			if(json.TryGetValue("type",out tempObj)){
				result.skillType        = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("effect",out tempObj)){
				result.effect           = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("attribute",out tempObj)){
				result.attribute        = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("tribe",out tempObj)){
				result.tribe            = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("target",out tempObj)){
				result.target           = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("point",out tempObj)){
				result.point            = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("second",out tempObj)){
				// Convert.ToSingle narrows the double that JSON parsers usually produce, so a
				// value of 1.5 becomes 1.5f and very precise values lose digits.
				result.second           = Convert.ToSingle(tempObj);
			}
		}
		else {
			object tempObj;
			// The local branch reads the same keys as the server branch. The only difference is
			// the extra fallback for the short description below.
			if(json.TryGetValue("monsterPuzzleSkillId",out tempObj)){
				result.skillID          = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("puzzleAttribute",out tempObj)){
				result.puzzleAttribute  = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("puzzleNum",out tempObj)){
				result.puzzleNum        = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("effectiveTurn",out tempObj)){
				result.effectiveTurn    = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("name",out tempObj)){
				result.skillName        = Convert.ToString(tempObj);
			}
			// Local data names the short description simpleDescription like the server; the older
			// simple_description key is still read when present.
			if(json.TryGetValue("simpleDescription",out tempObj) || json.TryGetValue("simple_description",out tempObj)){
				result.shortDescription = Convert.ToString(tempObj);
			}
			if(json.TryGetValue("description",out tempObj)){
				result.skillDescription = Convert.ToString(tempObj);
			}
			if(json.TryGetValue("type",out tempObj)){
				result.skillType        = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("effect",out tempObj)){
				result.effect           = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("attribute",out tempObj)){
				result.attribute        = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("tribe",out tempObj)){
				result.tribe            = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("target",out tempObj)){
				result.target           = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("point",out tempObj)){
				result.point            = Convert.ToInt32(tempObj);
			}
			if(json.TryGetValue("second",out tempObj)){
				result.second           = Convert.ToSingle(tempObj);
			}
		}
		// Applied after both branches, as in the JSONObject overload, so both load paths give the
		// same description text.
		result.skillDescription = Misc.AdjustReturnKeyWord( result.skillDescription );
		return result;
	}

	public void DumpLog (int i) {
	}
}
