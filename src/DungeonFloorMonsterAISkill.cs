/*
 * Holds one AI skill's definition as a flat record of 24 values, two of them strings, and converts
 * it to and from a "/"-separated text record. LoadDataString pops every field by position in
 * declaration order, and GetDataString pushes them in the same order. Adding, removing or moving a
 * field therefore means editing the field list, both methods and every stored record together.
 * There is no nested data, so unlike the parent AI and monster classes nothing else is parsed from
 * inside a skill record.
 */
using System;

public class DungeonFloorMonsterAISkill : LocalBaseData
{
	private int worldEnemyAiSkillId;
	private string name;
	private string description;
	private int type;
	private int attribute;
	private int tribe;
	private int target;
	private int targetNumMin;
	private int targetNumMax;
	private int motionCountMin;
	/// <summary>
	/// The min/max pairs here are stored as two separate values, with no check that the minimum
	/// does not exceed the maximum.
	/// </summary>
	private int motionCountMax;
	private int effectiveTimeMin;
	private int effectiveTimeMax;
	private int pointMin;
	private int pointMax;
	private int puzzlePieceBefore;
	private int puzzlePieceAfter;
	/// <summary>
	/// viewFlg and detailViewFlg are public fields that also have properties, so code can write
	/// them directly without going through the setters.
	/// </summary>
	public int viewFlg;
	public int detailViewFlg;
	private int targetAttribute;
	private int multiTargetNum;
	private int multiTargetPriorityFirst;
	private int multiTargetPrioritySecond;
	private int multiTargetPriorityThird;

	public DungeonFloorMonsterAISkill()
	{
		worldEnemyAiSkillId = 0;
		name = string.Empty;
		description = string.Empty;
		type = 0;
		attribute = 0;
		tribe = 0;
		target = 0;
		targetNumMin = 0;
		targetNumMax = 0;
		motionCountMin = 0;
		motionCountMax = 0;
		effectiveTimeMin = 0;
		effectiveTimeMax = 0;
		pointMin = 0;
		pointMax = 0;
		puzzlePieceBefore = 0;
		puzzlePieceAfter = 0;
		viewFlg = 0;
		detailViewFlg = 0;
		targetAttribute = 0;
		multiTargetNum = 0;
		multiTargetPriorityFirst = 0;
		multiTargetPrioritySecond = 0;
		multiTargetPriorityThird = 0;

		// Uses "/" like DungeonFloorMonsterAIPattern; DungeonFloorMonsterAI keeps the two in
		// separate arrays, so their records are never mixed.
		SetSepVal("/");
	}

	//デバッグ用メンバ表示
	public void DumpLog(int id)
	{
	}

	public int WorldEnemyAiSkillId
	{
		get { return worldEnemyAiSkillId; }
		set { worldEnemyAiSkillId = value; }
	}
	
	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	
	public string Description
	{
		get { return description; }
		set { description = value; }
	}
	
	public int Type
	{
		get { return type; }
		set { type = value; }
	}
	
	public int Attribute
	{
		get { return attribute; }
		set { attribute = value; }
	}
	
	public int Tribe
	{
		get { return tribe; }
		set { tribe = value; }
	}
	
	public int Target
	{
		get { return target; }
		set { target = value; }
	}
	
	public int TargetNumMin
	{
		get { return targetNumMin; }
		set { targetNumMin = value; }
	}
	
	public int TargetNumMax
	{
		get { return targetNumMax; }
		set { targetNumMax = value; }
	}
	
	public int MotionCountMin
	{
		get { return motionCountMin; }
		set { motionCountMin = value; }
	}
	
	public int MotionCountMax
	{
		get { return motionCountMax; }
		set { motionCountMax = value; }
	}
	
	public int EffectiveTimeMin
	{
		get { return effectiveTimeMin; }
		set { effectiveTimeMin = value; }
	}
	
	public int EffectiveTimeMax
	{
		get { return effectiveTimeMax; }
		set { effectiveTimeMax = value; }
	}
	
	public int PointMin
	{
		get { return pointMin; }
		set { pointMin = value; }
	}
	
	public int PointMax
	{
		get { return pointMax; }
		set { pointMax = value; }
	}
	
	public int PuzzlePieceBefore
	{
		get { return puzzlePieceBefore; }
		set { puzzlePieceBefore = value; }
	}
	
	public int PuzzlePieceAfter
	{
		get { return puzzlePieceAfter; }
		set { puzzlePieceAfter = value; }
	}
	
	public int ViewFlg
	{
		get { return viewFlg; }
		set { viewFlg = value; }
	}
	
	public int DetailViewFlg
	{
		get { return detailViewFlg; }
		set { detailViewFlg = value; }
	}
	
	public int TargetAttribute
	{
		get { return targetAttribute; }
		set { targetAttribute = value; }
	}
	
	public int MultiTargetNum
	{
		get { return multiTargetNum; }
		set { multiTargetNum = value; }
	}
	
	public int MultiTargetPriorityFirst
	{
		get { return multiTargetPriorityFirst; }
		set { multiTargetPriorityFirst = value; }
	}
	
	public int MultiTargetPrioritySecond
	{
		get { return multiTargetPrioritySecond; }
		set { multiTargetPrioritySecond = value; }
	}
	
	public int MultiTargetPriorityThird
	{
		get { return multiTargetPriorityThird; }
		set { multiTargetPriorityThird = value; }
	}

	/// <summary>
	/// Every slot is read by position rather than by name, so a record written with a different
	/// field order would load with values shifted into the wrong fields.
	/// </summary>
	public override bool LoadDataString(string strData)
	{
		SetStringData(strData);
		
		//先頭から取り出し位置を指定して取り出し
		worldEnemyAiSkillId = PopInt();
		// name and description are the only strings and sit second and third; a change to their
		// place here must be mirrored in GetDataString.
		name = PopString();
		description = PopString();
		type = PopInt();
		attribute = PopInt();
		tribe = PopInt();
		target = PopInt();
		targetNumMin = PopInt();
		targetNumMax = PopInt();
		motionCountMin = PopInt();
		motionCountMax = PopInt();
		effectiveTimeMin = PopInt();
		effectiveTimeMax = PopInt();
		pointMin = PopInt();
		pointMax = PopInt();
		puzzlePieceBefore = PopInt();
		puzzlePieceAfter = PopInt();
		// The public flag fields are loaded like the rest, so a load overwrites any value set
		// directly on them.
		viewFlg = PopInt();
		detailViewFlg = PopInt();
		targetAttribute = PopInt();
		multiTargetNum = PopInt();
		multiTargetPriorityFirst = PopInt();
		multiTargetPrioritySecond = PopInt();
		multiTargetPriorityThird = PopInt();
		
		return true;
	}
	
	public override string GetDataString()
	{
		//ワーク初期化
		ResetWork();
		
		// Same order as LoadDataString: the id, the two strings, then the 21 remaining ints.
		PushData(worldEnemyAiSkillId);
		PushData(name);
		PushData(description);
		PushData(type);
		PushData(attribute);
		PushData(tribe);
		PushData(target);
		PushData(targetNumMin);
		PushData(targetNumMax);
		PushData(motionCountMin);
		PushData(motionCountMax);
		PushData(effectiveTimeMin);
		PushData(effectiveTimeMax);
		PushData(pointMin);
		PushData(pointMax);
		PushData(puzzlePieceBefore);
		PushData(puzzlePieceAfter);
		PushData(viewFlg);
		PushData(detailViewFlg);
		PushData(targetAttribute);
		PushData(multiTargetNum);
		PushData(multiTargetPriorityFirst);
		PushData(multiTargetPrioritySecond);
		PushData(multiTargetPriorityThird);
		
		return m_oStrData;
	}
}
