/*
 * Sorts a list of MonsterData in place by one of nine album keys. Sort picks a comparer and stores
 * the direction in a static field that every comparer reads. Most comparers fetch each monster's
 * MonsterParameter and compare one field, breaking ties by collection number. The stat comparers
 * use level-1 HP, attack or MP, and the skill comparer reads the action skill's category and rank
 * from master data.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// モンスター図鑑の並び替えするクラス
/// </summary>
public class SortMonsterData
{
	/// <summary>
	/// ソートするタイプ
	/// </summary>
	public enum SORT_TYPE
	{
		ALBUM_NUM,			// 図鑑順
		ALBUM_ATTR,
		ALBUM_COST,
		ALBUM_RARITY,
		ALBUM_RACE,
		ALBUM_SKILL,
		ALBUM_DEFAULT_HP,	// HP順
		ALBUM_DEFAULT_ATK,	// 攻撃力順
		ALBUM_DEFAULT_MP,
	}

	/// <summary>
	/// ソートする方向
	/// </summary>
	public enum ORDER_TYPE
	{
		/// <summary>
		/// NONE is the default, but every comparer only tests for ASCENDING, so NONE sorts the same
		/// way as DESCENDING.
		/// </summary>
		NONE = 0,
		DESCENDING,		// 降順(大きい順
		ASCENDING,		// 昇順(小さい順
	}

	// 最低レベル
	private const int DEFAULT_LEVEL = 1;

	// ソート方向
	private static ORDER_TYPE	_OrderType;

	/// <summary>
	/// ソート開始
	/// </summary>
	public static void Sort(List<MonsterData> mds, SORT_TYPE type, ORDER_TYPE orderType = ORDER_TYPE.NONE)
	{
		// The comparers read this static field rather than a parameter, so it must be set before
		// mds.Sort runs, and the last call's direction applies.
		_OrderType = orderType;

		// A type outside these cases leaves the list untouched.
		switch( type )
		{
		case SORT_TYPE.ALBUM_ATTR:
			mds.Sort(CompareAccount_ALBUM_ATTR);
			break;
		case SORT_TYPE.ALBUM_RACE:
			mds.Sort(CompareAccount_ALBUM_RACE);
			break;
		case SORT_TYPE.ALBUM_NUM:
			mds.Sort(CompareAccount_ALBUM_NUM);
			break;
		case SORT_TYPE.ALBUM_SKILL:
			mds.Sort(CompareAccount_ALBUM_SKILL);
			break;
		case SORT_TYPE.ALBUM_COST:
			mds.Sort(CompareAccount_ALBUM_COST);
			break;
			// レアリティ
		case SORT_TYPE.ALBUM_RARITY:
			mds.Sort(CompareAccount_ALBUM_RARITY);
			break;
		// デフォルトHP
		case SORT_TYPE.ALBUM_DEFAULT_HP:
			mds.Sort(CompareAccount_ALBUM_DEFAULT_HP);
			break;
		// デフォルトATK
		case SORT_TYPE.ALBUM_DEFAULT_ATK:
			mds.Sort(CompareAccount_ALBUM_DEFAULT_ATK);
			break;
		// デフォルトMP
		case SORT_TYPE.ALBUM_DEFAULT_MP:
			mds.Sort(CompareAccount_ALBUM_DEFAULT_MP);
			break;
		}
	}

	/// <summary>
	/// 比較処理(図鑑順)
	/// </summary>
	private static int CompareAccount_ALBUM_NUM(MonsterData x, MonsterData y)
	{
		// Example: ascending with collection ids 5 and 12 returns -1, so 5 comes first; any other
		// order returns 1 and puts 12 first.
		MonsterParameter	monsterParamX = MonsterManager.GetMonsterParamByMID(x.monsterId);
		MonsterParameter	monsterParamY = MonsterManager.GetMonsterParamByMID(y.monsterId);

		// 昇順と降順でソート
		if(_OrderType == ORDER_TYPE.ASCENDING ) {
			if( monsterParamX.monsterCollectionId > monsterParamY.monsterCollectionId	)	{ return 1; }
			else if( monsterParamX.monsterCollectionId < monsterParamY.monsterCollectionId	)	{ return -1; }
		}
		else {
			if( monsterParamX.monsterCollectionId < monsterParamY.monsterCollectionId	)	{ return 1; }
			else if( monsterParamX.monsterCollectionId > monsterParamY.monsterCollectionId	)	{ return -1; }
		}

		// Equal collection ids return 0, and List.Sort is not stable, so such entries may end up
		// in any order.
		return 0;
	}

	/// <summary>
	/// 比較処理
	/// </summary>
	private static int CompareAccount_ALBUM_ATTR(MonsterData x, MonsterData y)
	{	
		MonsterParameter	monsterParamX = MonsterManager.GetMonsterParamByMID(x.monsterId);
		MonsterParameter	monsterParamY = MonsterManager.GetMonsterParamByMID(y.monsterId);

		// 昇順と降順でソート
		if(_OrderType == ORDER_TYPE.ASCENDING ) {
			// Ties on attribute fall back to collection-number order in the same direction; race,
			// cost and rarity below follow the same pattern.
			if( monsterParamX.attr > monsterParamY.attr	)	{ return 1; }
			else if( monsterParamX.attr < monsterParamY.attr	)	{ return -1; }
			else { return CompareAccount_ALBUM_NUM(x, y); }
		}
		else {
			if( monsterParamX.attr < monsterParamY.attr	)	{ return 1; }
			else if( monsterParamX.attr > monsterParamY.attr	)	{ return -1; }
			else { return CompareAccount_ALBUM_NUM(x, y); }
		}

	}
	
	/// <summary>
	/// 比較処理
	/// </summary>
	private static int CompareAccount_ALBUM_RACE(MonsterData x, MonsterData y)
	{
		MonsterParameter	monsterParamX = MonsterManager.GetMonsterParamByMID(x.monsterId);
		MonsterParameter	monsterParamY = MonsterManager.GetMonsterParamByMID(y.monsterId);
		
		// 昇順と降順でソート
		if(_OrderType == ORDER_TYPE.ASCENDING ) {
			if( monsterParamX.race > monsterParamY.race	)	{ return 1; }
			else if( monsterParamX.race < monsterParamY.race	)	{ return -1; }
			else { return CompareAccount_ALBUM_NUM(x, y); }
		}
		else {
			if( monsterParamX.race < monsterParamY.race)	{ return 1; }
			else if( monsterParamX.race > monsterParamY.race	)	{ return -1; }
			else { return CompareAccount_ALBUM_NUM(x, y); }
		}
	}	
	
	/// <summary>
	/// 比較処理
	/// </summary>
	private static int CompareAccount_ALBUM_SKILL(MonsterData x, MonsterData y)
	{
		// A monster whose ActionSkillId is zero or less keeps category 0 and rank 0.
		masterDataManager mdm = masterDataManager.Instance;
		
		// スキル情報
		int actionX = mdm.getMonsterMasterData( x.monsterId ).ActionSkillId;
		int actionY = mdm.getMonsterMasterData( y.monsterId ).ActionSkillId;

		actionSkillMasterData mdX = null;
		int	skillTypeX = 0;
		int rankX = 0;
		if( actionX > 0 )
		{
			mdX = mdm.getActionSkillMasterData( actionX );
			skillTypeX = mdX.CategoryId;
			rankX = mdX.Rank;
		}

		actionSkillMasterData mdY = null;
		int	skillTypeY = 0;
		int rankY = 0;
		if( actionY > 0 )
		{
			mdY = mdm.getActionSkillMasterData( actionY );
			skillTypeY = mdY.CategoryId;
			rankY = mdY.Rank;
		}

		if( skillTypeX != skillTypeY )
		{
			// 昇順と降順でソート
			if(_OrderType == ORDER_TYPE.ASCENDING )
			{
				// Here ASCENDING puts the larger category first. Example: X category 2 and Y
				// category 5 return 3, so Y sorts before X; the other branch reverses this.
				return skillTypeY - skillTypeX;
			}
			else {
				return skillTypeX - skillTypeY; 
			}
		}
		
		if( rankX != rankY )
		{
			// Rank ignores the direction and always puts the higher rank first: rankX 4 and rankY
			// 2 return -2, so X comes first.
			return rankY - rankX; 
		}

		return CompareAccount_ALBUM_NUM(x, y); 
	}
	
	/// <summary>
	/// 比較処理
	/// </summary>
	private static int CompareAccount_ALBUM_COST(MonsterData x, MonsterData y)
	{
		MonsterParameter	monsterParamX = MonsterManager.GetMonsterParamByMID(x.monsterId);
		MonsterParameter	monsterParamY = MonsterManager.GetMonsterParamByMID(y.monsterId);
		
		// 昇順と降順でソート
		if(_OrderType == ORDER_TYPE.ASCENDING ) {
			if( monsterParamX.cost > monsterParamY.cost	)	{ return 1; }
			else if( monsterParamX.cost < monsterParamY.cost	)	{ return -1; }
			else { return CompareAccount_ALBUM_NUM(x, y); }
		}
		else {
			if( monsterParamX.cost < monsterParamY.cost)	{ return 1; }
			else if( monsterParamX.cost > monsterParamY.cost	)	{ return -1; }
			else { return CompareAccount_ALBUM_NUM(x, y); }
		}
	}	


	/// <summary>
	/// 比較処理
	/// </summary>
	private static int CompareAccount_ALBUM_RARITY(MonsterData x, MonsterData y)
	{
		MonsterParameter monsterParamX = MonsterManager.GetMonsterParamByMID(x.monsterId);
		MonsterParameter monsterParamY = MonsterManager.GetMonsterParamByMID(y.monsterId);

		// 昇順と降順でソート
		if(_OrderType == ORDER_TYPE.ASCENDING ) {
			if (monsterParamX.rarity > monsterParamY.rarity) { return 1; }
			else if (monsterParamX.rarity < monsterParamY.rarity) { return -1; }
			else { return CompareAccount_ALBUM_NUM(x, y); }
		}
		else {
			if (monsterParamX.rarity < monsterParamY.rarity) { return 1; }
			else if (monsterParamX.rarity > monsterParamY.rarity) { return -1; }
			else { return CompareAccount_ALBUM_NUM(x, y); }
		}
	}

	/// <summary>
	/// 比較処理
	/// </summary>
	private static int CompareAccount_ALBUM_DEFAULT_HP(MonsterData x, MonsterData y)
	{
		// 初期値で取ります
		int hpX = MonsterManager.GetHPBy( x.monsterId, DEFAULT_LEVEL );
		int hpY = MonsterManager.GetHPBy( y.monsterId, DEFAULT_LEVEL );
		
		// 昇順と降順でソート
		if(_OrderType == ORDER_TYPE.ASCENDING ) {
			// HP is taken at level 1. Ascending returns the difference, so 900 sorts before 1200;
			// the other branch negates it. Attack and MP below work the same way.
			return hpX != hpY ? hpX - hpY : CompareAccount_ALBUM_NUM(x, y);
		}
		else {
			return hpX != hpY ? hpY - hpX : CompareAccount_ALBUM_NUM(x, y);
		}
	}
	
	/// <summary>
	/// 比較処理
	/// </summary>
	private static int CompareAccount_ALBUM_DEFAULT_ATK(MonsterData x, MonsterData y)
	{
		// 初期値で取ります
		int atkX = MonsterManager.GetAttackBy( x.monsterId, DEFAULT_LEVEL );
		int atkY = MonsterManager.GetAttackBy( y.monsterId, DEFAULT_LEVEL );
		
		// 昇順と降順でソート
		if(_OrderType == ORDER_TYPE.ASCENDING ) {
			return atkX != atkY ? atkX - atkY : CompareAccount_ALBUM_NUM(x, y);
		}
		else {
			return atkX != atkY ? atkY - atkX : CompareAccount_ALBUM_NUM(x, y);
		}
	}
	
	/// <summary>
	/// 比較処理
	/// </summary>
	private static int CompareAccount_ALBUM_DEFAULT_MP(MonsterData x, MonsterData y)
	{
		// 初期値で取ります
		int mpX = MonsterManager.GetMPBy( x.monsterId, DEFAULT_LEVEL );
		int mpY = MonsterManager.GetMPBy( y.monsterId, DEFAULT_LEVEL );
		
		// 昇順と降順でソート
		if(_OrderType == ORDER_TYPE.ASCENDING ) {
			return mpX != mpY ? mpX - mpY : CompareAccount_ALBUM_NUM(x, y);
		}
		else {
			return mpX != mpY ? mpY - mpX : CompareAccount_ALBUM_NUM(x, y);
		}
	}
}
