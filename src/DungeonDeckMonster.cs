/*
 * Holds one deck monster's battle figures and skill ids, and turns them into a separator-delimited
 * string and back using the LocalBaseData push and pop helpers. GetDataString pushes the nine
 * fields in a fixed order and LoadDataString pops them in that same order, so the two sequences
 * must change together or loaded values land in the wrong fields. The separator comes from
 * SaveDataMgr and is set in the constructor.
 */
using UnityEngine;
using JsonFx.Json;

//----------------------------------------------------------------------------------
/*!
@brief	バトルのデッキに登録する仮数値管理
*/

public class DungeonDeckMonster : LocalBaseData
{
	
	private int monster_id;		//!<モンスターID
	private int level;			//!<レベル
	private int hp;				//!<ヘルス
	private int attack;			//!<攻撃力
	private int magic;			//!<魔法力
	private int[] auto_skill_ids;	//!<自動スキル
	private int action_skill_id;	//!<アクティブスキル
	private int puzzle_skill_id;	//!<パズルスキル
	private int fellow_flg;		//!<助っ人フラグ(0:自分のモンスター 1:助っ人のモンスター)

	public DungeonDeckMonster()
	{
		monster_id = 0;
		level = 0;
		hp = 0;
		attack = 0;
		magic = 0;
		// Starts as a one-element array holding 0, not an empty array.
		auto_skill_ids = new int[1];
		action_skill_id = 0;
		puzzle_skill_id = 0;
		fellow_flg = 0;

		// Sets the separator that the push and pop helpers use; doing it in the constructor puts
		// it in place before either serialization method runs.
		SetSepVal(SaveDataMgr.s_cSepVal);
	}

	public int MonsterId{
		get{ return monster_id; }
		set{ monster_id = value; }
	}
	public int Level{
		get{ return level; }
		set{ level = value; }
	}
	public int Hp{
		get{ return hp; }
		set{ hp = value; }
	}
	public int Attack{
		get{ return attack; }
		set{ attack = value; }
	}
	public int Magic{
		get{ return magic; }
		set{ magic = value; }
	}
	public int[] AutoSkillIds{
		get{ return auto_skill_ids; }
		set{ auto_skill_ids = value; }
	}
	public int ActionSkillId {
		get{ return action_skill_id; }
		set{ action_skill_id = value; }
	}
	public int PuzzleSkillId {
		get{ return puzzle_skill_id; }
		set{ puzzle_skill_id = value; }
	}
	public int FellowFlg{
		get{ return fellow_flg; }
		set{ fellow_flg = value; }
	}
	public void DumpLog(int id)
	{
	}

	/**
	 * サーバー、ローカルであったとき
	 * @method LoadDataString
	 * @param [string] strData 保存データ
	 * @return 失敗した時にfalse
	 */
	public override bool LoadDataString( string strData )
	{
		// Loads the string into the base class work buffer; each PopInt below reads the next value
		// in the order GetDataString wrote them.
		SetStringData( strData );
		monster_id        = PopInt();
		level             = PopInt();
		hp                = PopInt();
		attack            = PopInt();
		magic             = PopInt();
		auto_skill_ids    = PopIntArray();
		action_skill_id   = PopInt();
		puzzle_skill_id   = PopInt();
		fellow_flg        = PopInt();
		// Always returns true; the shown code does not check the input.
		return true;
	}

	public override string GetDataString()
	{
		// Clears the work buffer so values from an earlier call are not carried into this string.
		ResetWork();
		PushData( monster_id );
		PushData( level );
		PushData( hp );
		PushData( attack );
		PushData( magic );
		PushData( auto_skill_ids );
		PushData( action_skill_id );
		PushData( puzzle_skill_id );
		PushData( fellow_flg );
		// m_oStrData is the string that the PushData calls above built up.
		return m_oStrData;
	}
}
