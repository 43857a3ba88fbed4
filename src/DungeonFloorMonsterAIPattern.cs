/*
 * Holds one AI pattern as seven ints and converts it to and from a "/"-separated record, reading
 * and writing the fields in the same order. It has no nested data, so a record is just the seven
 * values in sequence. The HP range, priority and rate are stored as given, with no check that the
 * minimum is below the maximum.
 */
using System;

public class DungeonFloorMonsterAIPattern : LocalBaseData
{
	private int firstFlg;
	private int type;
	private int minHpRange;
	private int maxHpRange;
	private int priority;
	private int rate;
	/// <summary>
	/// Has the same name as the id field of DungeonFloorMonsterAISkill, but here it is kept only as
	/// a plain int.
	/// </summary>
	private int worldEnemyAiSkillId;

	public DungeonFloorMonsterAIPattern()
	{
		firstFlg = 0;
		type = 0;
		minHpRange = 0;
		maxHpRange = 0;
		priority = 0;
		rate = 0;
		worldEnemyAiSkillId = 0;
		
		SetSepVal("/");
	}

	public int FirstFlg
	{
		get { return firstFlg; }
		set { firstFlg = value; }
	}

	public int Type
	{
		get { return type; }
		set { type = value; }
	}

	public int MinHpRange
	{
		get { return minHpRange; }
		set { minHpRange = value; }
	}

	public int MaxHpRange
	{
		get { return maxHpRange; }
		set { maxHpRange = value; }
	}

	public int Priority
	{
		get { return priority; }
		set { priority = value; }
	}

	public int Rate
	{
		get { return rate; }
		set { rate = value; }
	}

	public int WorldEnemyAiSkillId
	{
		get { return worldEnemyAiSkillId; }
		set { worldEnemyAiSkillId = value; }
	}

	//デバッグ用メンバ表示
	public void DumpLog(int id)
	{
	}

	public override bool LoadDataString(string strData)
	{
		SetStringData(strData);

		//先頭から取り出し位置を指定して取り出し
		firstFlg = PopInt();
		type = PopInt();
		minHpRange = PopInt();
		maxHpRange = PopInt();
		priority = PopInt();
		rate = PopInt();
		worldEnemyAiSkillId = PopInt();

		return true;
	}

	public override string GetDataString()
	{
		//ワーク初期化
		ResetWork();

		PushData(firstFlg);
		PushData(type);
		PushData(minHpRange);
		PushData(maxHpRange);
		PushData(priority);
		PushData(rate);
		PushData(worldEnemyAiSkillId);

		return m_oStrData;
	}
}
