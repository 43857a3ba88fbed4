/*
 * Holds one row of monster master data and works out evolution and ultimate-evolution details from
 * other master tables. Rows are built only through the two makeInstance overloads. One reads a
 * JSONObject and the other a Dictionary. Each uses camelCase keys for server data and snake_case
 * keys otherwise. The private constructor leaves every field at its default until a reader fills
 * it, and the fields are then exposed read-only. Evolution-related properties are not resolved
 * ahead of time: each read goes through masterDataManager.Instance and scans the evolution,
 * ultimate-evolution or monster table in a loop, so those tables must be loaded before such a
 * property is read.
 */
using System.Collections.Generic;

/// <summary>
/// 図鑑マスタクラス
/// </summary>
/// <description>
/// モンスターマスタテーブル(monster)のデータを保持するクラス。
/// </description>
public class monsterMasterData
{
	/// <summary>
	/// 属性
	/// </summary>
	public enum MONSTER_ATTRIBUTE
	{
		/// <summary>
		/// Attributes are numbered from 0 (none) to 6 (gray). The attribute field holds them as a
		/// plain int, so comparing it with these members needs a cast.
		/// </summary>
		ATTRIBUTE_NONE = 0,					///< なし
		ATTRIBUTE_RED,						///< 火
		ATTRIBUTE_BLUE,						///< 水
		ATTRIBUTE_GREEN,					///< 木
		ATTRIBUTE_YELLOW,					///< 光
		ATTRIBUTE_PURPLE,					///< 闇
		ATTRIBUTE_GRAY,						///< グレー
		/// <summary>
		/// Equals 7, one past the last named attribute, so it can serve as a count or an exclusive
		/// upper bound.
		/// </summary>
		ATTRIBUTE_MAX
	};

	/// <summary>
	/// 種族
	/// </summary>
	public enum MONSTER_TRIBE
	{
		/// <summary>
		/// Tribes are numbered from 0. NONE through NATURE take 0 to 7, EVOLUTION through
		/// SKILL_RATE take 8 to 12, and LIMIT and MAX take 13 and 14.
		/// </summary>
		TRIBE_NONE = 0,						///< なし		
		TRIBE_GOD,							///< 神族
		TRIBE_DEVIL,						///< 魔人
		TRIBE_HUMAN,						///< 人族
		TRIBE_BEAST,						///< 獣	
		TRIBE_IMMORTALITY,					///< 不死
		TRIBE_DRAGON,						///< 竜
		TRIBE_NATURE,						///< 物
		TRIBE_EVOLUTION,					///< 進化素材専用
		TRIBE_ENHANCE,						///< 強化素材専用
		TRIBE_SALE,							///< 売却用	
		TRIBE_SKILL,						///< スキルモンスター
		TRIBE_SKILL_RATE,					///< スキルモンスター希少度
		TRIBE_LIMIT,
		TRIBE_MAX,
		 
		/// <summary>
		/// These two aliases are assigned explicitly after TRIBE_MAX, so they add no new values and
		/// do not shift any member. They mark the span from NONE (0) to NATURE (7), which leaves
		/// the material, sale and skill tribes outside it.
		/// </summary>
		TRIBE_DECK_LOWER	= TRIBE_NONE,
		TRIBE_DECK_UPPER	= TRIBE_NATURE,
	};

	
	/// <summary>
	/// 進化種別
	/// </summary>
	public enum MONSTER_EVOLUTION_TYPE
	{
		/// <summary>
		/// The evolution_type field stores these codes as a plain int. EvolutionType returns that
		/// int without converting or checking it.
		/// </summary>
		TYPE_NONE = 0,						///< なし		
		TYPE_MATERIAL,						///< 進化素材
		TYPE_EVOLUTION,						///< 進化
		TYPE_FINAL_EVOLUTION				///< 最終進化
	};

	/// <summary>
	/// レアリティ（星の数、1から）
	/// </summary>
	public enum MONSTER_RARITY
	{
		/// <summary>
		/// Numbering starts at 1 to match a star count, so 0 names no rarity. The rare field is an
		/// unconstrained int and can hold values beyond the two named here.
		/// </summary>
		TYPE_RARE1 = 1,						///< ★1
		TYPE_RARE2,							///< ★2
	};


	/// <summary>
	/// モンスターのスケール
	/// </summary>
	public enum _MONSTER_SCALE
	{
		/// <summary>
		/// スケール-1
		/// </summary>
		SCALE_SMALL = 1,
		/// <summary>
		/// スケール-2
		/// </summary>
		SCALE_MIDDLE = 2,
		/// <summary>
		/// スケール-3
		/// </summary>
		SCALE_BIG = 3,
		/// <summary>
		/// スケール-4
		/// </summary>
		SCALE_SPECIAL_BIG = 4,
	}

	/// <summary>
	/// Zero stands for no monster. The lookup properties below likewise return 0 when nothing is
	/// found, so a result of 0 means there is no such monster.
	/// </summary>
	public const int ID_NONE = 0;				///< モンスターIDなし

	//
	//  マスタデータ内容
	//  
	private int							monster_id;							//モンスターID
	/// <summary>
	/// Read from the collection ID column, but nothing in this class uses it in a lookup.
	/// </summary>
	private int							monster_collection_id;				//モンスター図鑑ID
	/// <summary>
	/// Evolution neighbours are found by this value. EvolutionAfterID and EvolutionBeforeID only
	/// match rows that share it.
	/// </summary>
	private int							monster_category_id;				//モンスターカテゴリID
	/// <summary>
	/// Stays null if the name key is absent in the Dictionary overload.
	/// </summary>
	private string						monster_name;						//モンスター名
	private string						explanation;						//解説文
	/// <summary>
	/// May be null or empty. ShortExplanation then falls back to explanation.
	/// </summary>
	private string						short_explanation;					//短い解説文
	/// <summary>
	/// Position of the monster within its category's evolution line. The previous and next forms
	/// are found by stepping this value down or up by one.
	/// </summary>
	private int							evolution_step;						//進化段階
	private int							evolution_type;						//進化の種別
	private int							rare;								//レアリティ
	/// <summary>
	/// MaxLimitLevel adds max_limit_plus to this value. For example, 99 plus 11 gives a limit level
	/// of 110.
	/// </summary>
	private int							max_level;							//基礎最大レベル
	/// <summary>
	/// Only the Dictionary overload of makeInstance reads this field. Rows built from a JSONObject
	/// keep 0, so for them MaxLimitLevel equals MaxLevel.
	/// </summary>
	private int							max_limit_plus;						//限界ボーナス
	/// <summary>
	/// Holds one of the MONSTER_ATTRIBUTE codes as a raw int, with no range check on load.
	/// </summary>
	private int							attribute;							//属性
	/// <summary>
	/// Holds a MONSTER_TRIBE code as a raw int. The private TribeName property also uses it
	/// directly as the index into masterDataManager.Instance.monsterTribeName.
	/// </summary>
	private int							tribe;								//種族
	private int							auto_skill_id;						//自動発動スキルID
	private int							auto_skill_id2;						//自動発動スキルID2
	private int							action_skill_id;					//アクティブスキルID
	private int							puzzle_skill_id;					//パズルスキルID
	private int							hp;									//最低HP
	private int 						hp_max;								//理論値HP　
	/// <summary>
	/// hp_max_over, attack_max_over and magic_max_over are read only by the Dictionary overload.
	/// Rows from the JSONObject overload keep 0 in all three.
	/// </summary>
	private int							hp_max_over;						//理論値HP(加算値)
	private int							attack;								//最低攻撃力
	private int							attack_max;							//理論値攻撃力
	private int							attack_max_over;					//理論値攻撃力(加算値)
	private int							magic;								//最低回復力
	private int							magic_max;							//理論値回復力
	private int							magic_max_over;						//理論値回復力(加算値)
	private int							cost;								//コスト
	/// <summary>
	/// Loaded from the experience type column, so the key name differs from the field name.
	/// </summary>
	private int							expTableID;							//経験値テーブルID
	private int							price;								//売却金額
	private int							price_rise;							//売却金額上昇値
	/// <summary>
	/// Loaded from the fusion exp column, and expCoefficient from the fusion exp rise column.
	/// </summary>
	private int							expValue;							//合成経験値
	private int							expCoefficient;						//合成経験上昇値
	/// <summary>
	/// Loaded from the monster evolution ultimate ID column. The ultimate-evolution properties
	/// below do not read it; they search the ultimate table by material instead.
	/// </summary>
	private int							evolution_ultimate_id;				//究極進化ID
	private int							size;								//モンスターサイズ
	private int							focus_point_x;						//焦点X
	private int							focus_point_y;						//焦点Y
	/// <summary>
	/// Any nonzero value marks the monster. IsNikotamaMonster and NikotamaPartnerMonsterId both
	/// test it that way.
	/// </summary>
	private int							nikotama_flg;						//ニコ玉モンスターフラグ
	private int							auto_skill_type;					//自動発動スキルタイプ
	private int							auto_skill_type2;					//自動発動スキルタイプ2
	private int							action_skill_type;					//アクティブスキルタイプ
	private int							puzzle_skill_type;					//パズルスキルタイプ
	/// <summary>
	/// Every makeInstance branch sets this to 100 when its key is absent.
	/// </summary>
	private int							shadow_size;						//戦闘時影サイズ
	private int							shake_flg;							//揺れフラグ
	/// <summary>
	/// IsEvolutionFuture treats any nonzero value as set.
	/// </summary>
	private int							evolution_future_flg;				//進化先表示フラグ
	private int							attack_effect;						//アタックエフェクトタイプ
	private int							sound_effect;						//サウンドエフェクトタイプ


	/// <summary>
	/// コンストラクタ
	/// </summary>
	private monsterMasterData()
    {
     }

	/// <summary>
	/// モンスターIDを取得
	/// </summary>
	public int	MonsterId{				get{	return this.monster_id;	}}
	/// <summary>
	/// モンスター図鑑IDを取得
	/// </summary>
	public int	MonsterCollectionId{	get{	return this.monster_collection_id;	}}
	/// <summary>
	/// モンスターカテゴリIDを取得
	/// </summary>
	public int	MonsterCategoryId{		get{	return this.monster_category_id;	}}
	/// <summary>
	/// モンスター名を取得
	/// </summary>
	public string MonsterName{			get{	return this.monster_name;	}}

	/// <summary>
	/// 説明を取得
	/// </summary>
	public string Explanation{				get{	return this.explanation;	}}
	/// <summary>
	/// 短い説明を取得
	/// </summary>
	public string ShortExplanation
	{
		get
		{
			// An empty string counts as missing, so both null and a zero-length short text fall
			// back.
			if ( this.short_explanation != null && this.short_explanation.Length > 0 )
			{
				return this.short_explanation;
			}
			
			// explanation may itself be null, for example when the Dictionary overload found no
			// description key, so callers can still get null here.
			return this.explanation;
		}
	}

	/// <summary>
	/// 進化段階を取得
	/// </summary>
	public int	EvolutionStep{		get{	return this.evolution_step;	}}
	/// <summary>
	/// 進化タイプを取得
	/// </summary>
	public int	EvolutionType{		get{	return this.evolution_type;	}}
	/// <summary>
	/// レア度を取得
	/// </summary>
	public int	Rare{				get{	return this.rare;	}}
	/// <summary>
	/// 基本レベル上限を取得
	/// </summary>
	public int	MaxLevel{			get{	return this.max_level;	}}
	/// <summary>
	/// 限界ボーナスを取得
	/// </summary>
	public int	MaxLimitPlus{		get{	return this.max_limit_plus;	}}
	/// <summary>
	/// 限界レベル上限を取得
	/// </summary>
	public int	MaxLimitLevel{		get{	return this.max_level + this.max_limit_plus;	}}
	/// <summary>
	/// 属性を取得
	/// </summary>
	public int	Attribute{			get{	return this.attribute;	}}
	/// <summary>
	/// 種族を取得
	/// </summary>
	public int	Tribe{			get{	return this.tribe;	}}
	/// <summary>
	/// 種族名を取得
	/// </summary>
	private string	TribeName{			get{	return masterDataManager.Instance.monsterTribeName[this.tribe];	}}

	/// <summary>
	/// 最初から持つスキル（自動発動）IDを取得
	/// </summary>
	public int	AutoSkillId{		get{	return this.auto_skill_id;	}}
	/// <summary>
	/// 最初から持つスキル（自動発動）IDを取得2
	/// </summary>
	public int	AutoSkillId2{		get{	return this.auto_skill_id2;	}}
	/// <summary>
	/// 最初から持つスキル（アクティブ）IDを取得
	/// </summary>
	public int	ActionSkillId{		get{	return this.action_skill_id;	}}
	/// <summary>
	/// 最初から持つスキル（パズル）IDを取得
	/// </summary>
	public int	PuzzleSkillId{		get{	return this.puzzle_skill_id;	}}

	/// <summary>
	/// 最低HPを取得
	/// </summary>
	public int	Hp{					get{	return this.hp;	}}
	/// <summary>
	/// 最高HPを取得
	/// </summary>
	public int	HpMax{				get{	return this.hp_max;	}}
	/// <summary>
	/// 最高HPの加算値を取得
	/// </summary>
	public int	HpMaxOver{				get{	return this.hp_max_over;	}}
	/// <summary>
	/// 最低攻撃力を取得
	/// </summary>
	public int	Attack{				get{	return this.attack;	}}
	/// <summary>
	/// 最高攻撃力を取得
	/// </summary>
	public int	AttackMax{			get{	return this.attack_max;	}}
	/// <summary>
	/// 最高攻撃力の加算値を取得
	/// </summary>
	public int	AttackMaxOver{			get{	return this.attack_max_over;	}}
	/// <summary>
	/// 最低回復力を取得
	/// </summary>
	public int	Magic{				get{	return this.magic;	}}
	/// <summary>
	/// 最高回復力を取得
	/// </summary>
	public int	MagicMax{			get{	return this.magic_max;	}}
	/// <summary>
	/// 最高回復力の加算値を取得
	/// </summary>
	public int	MagicMaxOver{			get{	return this.magic_max_over;	}}
	/// <summary>
	/// コストを取得
	/// </summary>
	public int	Cost{				get{	return this.cost;	}}

	/// <summary>
	/// 経験値テーブルIDを取得
	/// </summary>
	public int	ExpTableID{			get{	return this.expTableID;	}}
	/// <summary>
	/// 売却金額を取得
	/// </summary>
	public int	Price{				get{	return this.price;	}}
	/// <summary>
	/// 売却金額上昇値を取得
	/// </summary>
	public int	PriceRise{			get{	return this.price_rise;	}}
	/// <summary>
	/// 合成経験値を取得
	/// </summary>
	public int	ExpValue{			get{	return this.expValue;	}}
	/// <summary>
	/// 合成経験上昇値を取得
	/// </summary>
	public int	ExpCoefficient{		get{	return this.expCoefficient;	}}

	/// <summary>
	/// 究極進化IDを取得
	/// </summary>
	public int	EvolutionUltimateId{	get{	return this.evolution_ultimate_id;	}}

	/// <summary>
	/// モンスターサイズ種別を取得
	/// </summary>
	public int	Size{					get{	return this.size;	}}

	/// <summary>
	/// 焦点Xを取得
	/// </summary>
	public int	FocusPointX{			get{	return this.focus_point_x;	}}

	/// <summary>
	/// 焦点Yを取得
	/// </summary>
	public int	FocusPointY{			get{	return this.focus_point_y;	}}

	/// <summary>
	/// ニコ玉モンスターフラグを取得
	/// </summary>
	public int	NikotamaFlg{			get{	return this.nikotama_flg;	}}

	/// <summary>
	/// 自動発動スキルタイプを取得
	/// </summary>
	public int	AutoSkillType{			get{	return this.auto_skill_type;	}}

	/// <summary>
	/// 自動発動スキルタイプを取得２
	/// </summary>
	public int	AutoSkillType2{			get{	return this.auto_skill_type2;	}}

	/// <summary>
	/// アクティブスキルタイプを取得
	/// </summary>
	public int	ActionSkillType{		get{	return this.action_skill_type;	}}

	/// <summary>
	/// パズルスキルタイプを取得
	/// </summary>
	public int	PuzzleSkillType{		get{	return this.puzzle_skill_type;	}}

	/// <summary>
	/// 戦闘時影サイズを取得
	/// </summary>
	public int	ShadowSize{				get{	return this.shadow_size;	}}

	/// <summary>
	/// 揺れフラグを取得
	/// </summary>
	public int	ShakeFlg{				get{	return this.shake_flg;	}}

	/// <summary>
	/// 進化先表示フラグを取得
	/// </summary>
	public int	EvolutionFutureFlg{		get{	return this.evolution_future_flg;	}}

	/// <summary>
	/// アタックエフェクトタイプを取得
	/// </summary>
	public int	AttackEffect{			get{	return this.attack_effect;	}}

	/// <summary>
	/// サウンドエフェクトタイプを取得
	/// </summary>
	public int	SoundEffect{			get{	return this.sound_effect;	}}

	//
	//  専用
	//
	/// <summary>
	/// ニコ玉モンスターか
	/// </summary>
	public bool	IsNikotamaMonster
	{
		get
		{ 
			// Any nonzero flag counts, negative values included. Only 0 gives false.
			if(this.nikotama_flg != 0)
			{
				return true; 
			}
			return false;
		}
	}

	/// <summary>
	/// ニコ玉材料のモンスターID
	/// </summary>
	public int	NikotamaPartnerMonsterId
	{
		get
		{
			// The partner comes from the ultimate-evolution table through
			// EvolutionFusionMaterialID. A flagged monster with no ultimate entry still gets 0.
			if(this.nikotama_flg != 0){
				return this.EvolutionFusionMaterialID;
			}
			// Unflagged monsters return 0 without scanning any table.
			return 0;
		}
	}

	/// <summary>
	/// 進化先表示フラグが立っているか
	/// </summary>
	public bool IsEvolutionFuture
	{
		get
		{
			// Uses the same nonzero test as IsNikotamaMonster, written as a negated equality.
			return !(this.evolution_future_flg == 0);
		}
	}
	/// <summary>
	/// 進化後モンスターのID
	/// </summary>
	public int EvolutionAfterID
	{
		get
		{
		// Only the existence of the evolution entry is checked; its contents are not used. Without
		// an entry the result is 0, even if a next-step monster exists in the category.
		evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			if (data != null)
			{
				int categoryID = this.monster_category_id;
				// Looks one step higher in the same category. For a monster in category 12 at step
				// 2, the scan looks for a category 12 row at step 3.
				int evolutionStep = this.evolution_step + 1;
				Dictionary<int, monsterMasterData> monsterMasterDataList = masterDataManager.Instance.monsterMasterDataList;
				// Scans every monster row. If several rows share the category and step, the first
				// one met in dictionary enumeration order wins, and Dictionary does not promise a
				// particular order.
				foreach (KeyValuePair<int, monsterMasterData> entry in monsterMasterDataList)
				{
					if ((entry.Value.monster_category_id == categoryID) && (entry.Value.evolution_step == evolutionStep))
					{
						return entry.Value.monster_id;
					}
				}
			}
			// Returned both when there is no evolution entry and when no next-step row exists, so
			// callers cannot tell these cases apart.
			return 0;
		}
	}

	/// <summary>
	/// 進化前モンスターのマスターID
	/// </summary>
	public int EvolutionBeforeID
	{
		get
		{

			// Unlike EvolutionAfterID, no evolution-master check comes first, so any monster with
			// a lower-step row in its category gets an ID.
			int categoryID = this.monster_category_id;
			// A monster at step 1 looks for step 0, and one at step 0 looks for step -1, which
			// normally finds nothing and gives 0.
			int evolutionStep = this.evolution_step- 1;
			Dictionary<int, monsterMasterData> monsterMasterDataList = masterDataManager.Instance.monsterMasterDataList;
			foreach (KeyValuePair<int, monsterMasterData> entry in monsterMasterDataList)
			{
				// Because the category and step are the only criteria, the monster itself can
				// never match: its step differs by one.
				if ((entry.Value.monster_category_id == categoryID) && (entry.Value.evolution_step == evolutionStep))
				{
					return entry.Value.monster_id;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材１のモンスターID
	/// </summary>
	public int	EvolutionMaterial1ID
	{
		get
		{
			// Every material getter runs its own full GetEvolutionMaster scan. Reading all five
			// IDs and all five counts therefore costs ten scans of the evolution list.
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			if(data != null ){
				return data.Material1ID;
			}
			// With no evolution entry the result is 0, the same as ID_NONE.
			return 0;
		}
	}

	/// <summary>
	/// 進化素材２のモンスターID
	/// </summary>
	public int	EvolutionMaterial2ID
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			if(data != null )
			{
				// Taken straight from the row. A 0 here means the slot is empty.
				return data.Material2ID;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材３のモンスターID
	/// </summary>
	public int	EvolutionMaterial3ID
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			if(data != null )
			{
				return data.Material3ID;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材４のモンスターID
	/// </summary>
	public int	EvolutionMaterial4ID
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			if(data != null )
			{
				return data.Material4ID;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材５のモンスターID
	/// </summary>
	public int	EvolutionMaterial5ID
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			if(data != null )
			{
				return data.Material5ID;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材１に必要なモンスターの数
	/// </summary>
	public int	EvolutionMaterial1Num
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			// The count is reported only when the slot holds a positive material ID. With an ID of
			// 0 or below, the count is forced to 0 even if the row stores one.
			if(data != null && data.Material1ID > 0 ){
				return data.Material1Num;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材２に必要なモンスターの数
	/// </summary>
	public int	EvolutionMaterial2Num
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			// Same guard as for slot 1: an empty second slot gives a count of 0 whatever
			// Material2Num holds.
			if(data != null && data.Material2ID > 0 ){
				return data.Material2Num;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材３に必要なモンスターの数
	/// </summary>
	public int	EvolutionMaterial3Num
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			// Same guard for the third slot, so callers can total the counts over all five slots
			// without checking the IDs first.
			if(data != null && data.Material3ID > 0 )
			{
				return data.Material3Num;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材４に必要なモンスターの数
	/// </summary>
	public int	EvolutionMaterial4Num
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			// Same guard for the fourth slot. A negative material ID is also treated as empty.
			if(data != null && data.Material4ID > 0 ){
				return data.Material4Num;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化素材５に必要なモンスターの数
	/// </summary>
	public int	EvolutionMaterial5Num
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			// Same guard for the fifth slot. The result is 0 when there is no evolution entry at
			// all.
			if(data != null && data.Material5ID > 0 )
			{
				return data.Material5Num;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化に必要な進化代金(レベル1のとき)
	/// </summary>
	public int	EvolutionPrice_Lv1
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			if(data != null ){
				// The level-1 and max-level prices come from separate columns of the same
				// evolution row. Nothing here interpolates between them for levels in between.
				return data.NeedMoney;
			}
			return 0;
		}
	}

	/// <summary>
	/// 進化に必要な進化代金(レベルMAXのとき)
	/// </summary>
	public int	EvolutionPrice_LvMax
	{
		get
		{
			evolutionMasterData data = monsterMasterData.GetEvolutionMaster(this.monster_id);
			if(data != null )
			{
				// Read from the max-level price column of the row, with no relation to the level-1
				// figure checked.
				return data.NeedMoney_LvMax;
			}
			return 0;
		}
	}

	/// <summary>
	/// 究極進化後のモンスターID
	/// </summary>
	public int	FusionAfterID
	{
		get
		{
			// Found through the material columns. This monster must be Material1 or Material2 of
			// an ultimate entry, and that entry's MonsterID is the result.
			evolutionUltimateMasterData data = monsterMasterData.GetEvolutionUltimateMaster(this.monster_id);
			if(data != null ){
				return data.MonsterID;
			}
			return 0;
		}
	}

	/// <summary>
	/// 究極進化に必要な材料のモンスターID
	/// </summary>
	public int	EvolutionFusionMaterialID
	{
		get
		{
			evolutionUltimateMasterData data = monsterMasterData.GetEvolutionUltimateMaster(this.monster_id);
			if(data != null )
			{
				// Returns the other material of the pair. With Material1ID 100 and Material2ID
				// 200, monster 100 gets 200 and monster 200 gets 100.
				if(data.Material1ID == this.monster_id)
				{
					// If both materials are this same monster, this branch returns its own ID.
					return data.Material2ID;
				}
				else
				{
					// Reached when this monster matched as Material2ID in
					// GetEvolutionUltimateMaster.
					return data.Material1ID;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// 究極進化に必要な合成代金(レベル1のとき)
	/// </summary>
	public int	EvolutionFusionPrice_Lv1
	{
		get
		{
			// Uses the same material-based lookup as FusionAfterID, so the price belongs to the
			// first ultimate entry that uses this monster as either material.
			evolutionUltimateMasterData data = monsterMasterData.GetEvolutionUltimateMaster(this.monster_id);
			if(data != null ){
				return data.NeedMoney;
			}
			return 0;
		}
	}

	/// <summary>
	/// 究極進化に必要な合成代金(レベルMAXのとき)
	/// </summary>
	public int	EvolutionFusionPrice_LvMax
	{
		get
		{
			// Reads the max-level column of that same entry. It gives 0 when the monster is not a
			// material of any ultimate entry.
			evolutionUltimateMasterData data = monsterMasterData.GetEvolutionUltimateMaster(this.monster_id);
			if(data != null )
			{
				return data.NeedMoney_LvMax;
			}
			return 0;
		}
	}

	/// <summary>
	/// インスタンスを生成する
	/// </summary>
	/// <return>			生成したインスタンス</return>
	/// <param name="json">	JSONのデータ一行分</param>
	public static monsterMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		// The constructor is private, so these factories are the only way a row is built. The
		// trailing int parameter does not affect the result.
		monsterMasterData data = new monsterMasterData();

		// Server rows use camelCase keys and other rows use snake_case keys. Both branches assign
		// the same set of fields.
		if(isFromServer){
			data.monster_id						=json.GetInt("monsterId");
			data.monster_collection_id			=json.GetInt("monsterCollectionId");
			data.monster_category_id			=json.GetInt("monsterCategoryId");
			data.monster_name					=json.GetString("monsterName");
			data.explanation					=json.GetString("monsterDescription");
			data.short_explanation				=json.GetString("monsterSimpleDescription");
			data.evolution_step					=json.GetInt("evolutionStep");
			data.evolution_type					=json.GetInt("evolutionType");
			data.rare							=json.GetInt("rare");
			// Neither branch here reads maxLimitPlus or the three MaxOver values. Those fields
			// keep 0 for rows built by this overload.
			data.max_level						=json.GetInt("maxLevel");
			data.attribute						=json.GetInt("attribute");
			data.tribe							=json.GetInt("tribe");
			data.auto_skill_id					=json.GetInt("autoSkillId");	
			data.auto_skill_id2					=json.GetInt("autoSkillId2");	
			data.action_skill_id				=json.GetInt("actionSkillId");
			data.puzzle_skill_id				=json.GetInt("puzzleSkillId");
			data.hp								=json.GetInt("hp");
			data.hp_max							=json.GetInt("hpMax");
			data.attack							=json.GetInt("attack");
			data.attack_max						=json.GetInt("attackMax");
			data.magic							=json.GetInt("magic");
			data.magic_max						=json.GetInt("magicMax");
			data.cost							=json.GetInt("cost");
			data.expTableID						=json.GetInt("experienceType");
			data.price							=json.GetInt("price");
			data.price_rise						=json.GetInt("priceRise");
			data.expValue						=json.GetInt("fusionExp");
			data.expCoefficient					=json.GetInt("fusionExpRise");
			data.evolution_ultimate_id			=json.GetInt("monsterEvolutionUltimateId");
			data.size							=json.GetInt("size");
			data.focus_point_x					=json.GetInt("focusPointX");
			data.focus_point_y					=json.GetInt("focusPointY");
			// Loaded the same way as the other ints, so a missing flag leaves the monster
			// unflagged only if GetInt yields 0 for absent keys.
			data.nikotama_flg					=json.GetInt("nikotamaFlg");	//ニコ玉モンスターフラグ
			data.auto_skill_type				=json.GetInt("autoSkillType");
			data.auto_skill_type2				=json.GetInt("autoSkillType2");
			data.action_skill_type				=json.GetInt("actionSkillType");
			data.puzzle_skill_type				=json.GetInt("puzzleSkillType");
			data.shadow_size					=json.GetInt("shadowSize", 100);			// shadowSizeフィールドが無いときは100(%)を使う
			data.shake_flg						=json.GetInt("shakeFlg");
			data.evolution_future_flg			=json.GetInt("evolutionFutureFlg");
			data.attack_effect					=json.GetInt("attackEffect");
			data.sound_effect					=json.GetInt("soundEffect");
		}
		else{
			data.monster_id						=json.GetInt( "monster_id");
			data.monster_collection_id			=json.GetInt( "monster_collection_id");
			data.monster_category_id			=json.GetInt( "monster_category_id");
			data.monster_name					=json.GetString("monster_name");
			data.explanation					=json.GetString("monster_description");
			data.short_explanation				=json.GetString("monster_simple_description");
			data.evolution_step					=json.GetInt( "evolution_step");
			data.evolution_type					=json.GetInt( "evolution_type");
			data.rare							=json.GetInt( "rare");
			data.max_level						=json.GetInt( "max_level");
			data.attribute						=json.GetInt( "attribute");
			data.tribe							=json.GetInt( "tribe");
			data.auto_skill_id					=json.GetInt( "auto_skill_id");	
			data.auto_skill_id2					=json.GetInt( "auto_skill_id2");
			data.action_skill_id				=json.GetInt( "action_skill_id");
			data.puzzle_skill_id				=json.GetInt( "puzzle_skill_id");
			data.hp								=json.GetInt( "hp");
			data.hp_max							=json.GetInt( "hp_max");
			data.attack							=json.GetInt( "attack");
			data.attack_max						=json.GetInt( "attack_max");
			data.magic							=json.GetInt( "magic");
			data.magic_max						=json.GetInt( "magic_max");
			data.cost							=json.GetInt( "cost");
			data.expTableID						=json.GetInt( "experience_type");
			data.price							=json.GetInt( "price");
			data.price_rise						=json.GetInt( "price_rise");
			data.expValue						=json.GetInt( "fusion_exp");
			data.expCoefficient					=json.GetInt( "fusion_exp_rise");
			data.evolution_ultimate_id			=json.GetInt( "monster_evolution_ultimate_id");
			data.size							=json.GetInt( "size");
			data.focus_point_x					=json.GetInt( "focus_point_x");
			data.focus_point_y					=json.GetInt( "focus_point_y");
			data.nikotama_flg					=json.GetInt( "nikotama_flg");	//ニコ玉モンスターフラグ
			data.auto_skill_type				=json.GetInt( "auto_skill_type");
			data.auto_skill_type2				=json.GetInt( "auto_skill_type2");
			data.action_skill_type				=json.GetInt( "action_skill_type");
			data.puzzle_skill_type				=json.GetInt( "puzzle_skill_type");
			data.shadow_size					=json.GetInt( "shadow_size", 100);			// shadow_sizeフィールドが無いときは100(%)を使う
			data.shake_flg						=json.GetInt( "shake_flg");
			data.evolution_future_flg			=json.GetInt( "evolution_future_flg");
			data.attack_effect					=json.GetInt( "attack_effect");
			data.sound_effect					=json.GetInt( "sound_effect");
		}

		// In this overload the return-code adjustment is applied only to non-server rows. The
		// Dictionary overload applies it to both.
		if(!isFromServer){
			data.explanation		= Misc.AdjustDuplicatedReturnCode(data.explanation);
			data.short_explanation	= Misc.AdjustDuplicatedReturnCode(data.short_explanation);
		}

		return data;
	}

	/// <summary>
	/// インスタンスを生成する
	/// </summary>
	/// <return>					生成したインスタンス</return>
	/// <param name="json">			JSONのデータ一行分</param>
	public static monsterMasterData makeInstance(Dictionary<string, object> json, bool isFromServer, int i)
	{
		// Fields whose keys are absent keep their defaults, 0 for ints and null for strings,
		// except shadow_size, which falls back to 100.
		monsterMasterData data = new monsterMasterData();
		
		// The key naming matches the JSONObject overload: camelCase keys for server rows,
		// snake_case keys otherwise.
		if(isFromServer){
			object val;
			// Convert.ToInt32 accepts any boxed numeric type and numeric strings. Doubles are
			// rounded, and values outside the int range throw OverflowException.
			if ( json.TryGetValue("monsterId", out val) ){ data.monster_id				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("monsterCollectionId", out val) ){ data.monster_collection_id	= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("monsterCategoryId", out val) ){ data.monster_category_id	= System.Convert.ToInt32(val); }
			// Server text arrives as objects and goes through Convert.ToString, so a null value
			// gives null or an empty string rather than an exception.
			if ( json.TryGetValue("monsterName", out val) ){ data.monster_name				= System.Convert.ToString(val); }
			if ( json.TryGetValue("monsterDescription", out val) ){ data.explanation			= System.Convert.ToString(val); }
			if ( json.TryGetValue("monsterSimpleDescription", out val) ){ data.short_explanation	= System.Convert.ToString(val); }
			if ( json.TryGetValue("evolutionStep", out val) ){ data.evolution_step				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("evolutionType", out val) ){ data.evolution_type				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("rare", out val) ){ data.rare									= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("maxLevel", out val) ){ data.max_level						= System.Convert.ToInt32(val); }
			// This overload also reads maxLimitPlus and the three MaxOver values, which the
			// JSONObject overload never reads.
			if ( json.TryGetValue("maxLimitPlus", out val) ){ data.max_limit_plus				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attribute", out val) ){ data.attribute						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("tribe", out val) ){ data.tribe								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("autoSkillId", out val) ){ data.auto_skill_id					= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("autoSkillId2", out val) ){ data.auto_skill_id2				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("actionSkillId", out val) ){ data.action_skill_id				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("puzzleSkillId", out val) ){ data.puzzle_skill_id				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("hp", out val) ){ data.hp										= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("hpMax", out val) ){ data.hp_max								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("hpMaxOver", out val) ) { data.hp_max_over					= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attack", out val) ){ data.attack								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attackMax", out val) ){ data.attack_max						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attackMaxOver", out val) ) { data.attack_max_over			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("magic", out val) ){ data.magic								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("magicMax", out val) ){ data.magic_max						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("magicMaxOver", out val) ) { data.magic_max_over				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("cost", out val) ){ data.cost									= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("experienceType", out val) ){ data.expTableID					= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("price", out val) ){ data.price								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("priceRise", out val) ){ data.price_rise						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("fusionExp", out val) ){ data.expValue						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("fusionExpRise", out val) ){ data.expCoefficient				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("monsterEvolutionUltimateId", out val) ){ data.evolution_ultimate_id	= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("size", out val) ){ data.size									= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("focusPointX", out val) ){ data.focus_point_x					= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("focusPointY", out val) ){ data.focus_point_y					= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("nikotamaFlg", out val) ){ data.nikotama_flg					= System.Convert.ToInt32(val); }	//ニコ玉モンスターフラグ
			if ( json.TryGetValue("autoSkillType", out val)) { data.auto_skill_type				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("autoSkillType2", out val)) { data.auto_skill_type2			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("actionSkillType", out val) ) { data.action_skill_type		= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("puzzleSkillType", out val) ) { data.puzzle_skill_type		= System.Convert.ToInt32(val); }
			// shadowSize is the one key with an explicit fallback here: 100 when it is absent.
			if ( json.TryGetValue("shadowSize", out val) ) { data.shadow_size					= System.Convert.ToInt32(val); }
			else { data.shadow_size = 100; }
			if ( json.TryGetValue("shakeFlg", out val) ) { data.shake_flg						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("evolutionFutureFlg", out val) ) { data.evolution_future_flg	= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attackEffect", out val) ) { data.attack_effect				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("soundEffect", out val) ) { data.sound_effect					= System.Convert.ToInt32(val); }
		}
		else{
			object val;
			if ( json.TryGetValue("monster_id", out val) ){ data.monster_id				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("monster_collection_id", out val) ){ data.monster_collection_id	= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("monster_category_id", out val) ){ data.monster_category_id	= System.Convert.ToInt32(val); }
			// In local data, text columns arrive as byte arrays and are decoded as UTF-8. Any
			// other type makes the cast throw InvalidCastException, and a null value makes
			// GetString throw ArgumentNullException.
			if ( json.TryGetValue("monster_name", out val) ){ data.monster_name				= System.Text.Encoding.UTF8.GetString((byte[])val); }
			if ( json.TryGetValue("monster_description", out val) ){ data.explanation			= System.Text.Encoding.UTF8.GetString((byte[])val); }
			if ( json.TryGetValue("monster_simple_description", out val) ){ data.short_explanation	= System.Text.Encoding.UTF8.GetString((byte[])val); }
			if ( json.TryGetValue("evolution_step", out val) ){ data.evolution_step				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("evolution_type", out val) ){ data.evolution_type				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("rare", out val) ){ data.rare									= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("max_level", out val) ){ data.max_level						= System.Convert.ToInt32(val); }
			// Same optional limit-bonus field as the server branch. A local row without it gets a
			// MaxLimitLevel equal to MaxLevel.
			if ( json.TryGetValue("max_limit_plus", out val) ){ data.max_limit_plus				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attribute", out val) ){ data.attribute						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("tribe", out val) ){ data.tribe								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("auto_skill_id", out val) ){ data.auto_skill_id				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("auto_skill_id2", out val) ){ data.auto_skill_id2				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("action_skill_id", out val) ){ data.action_skill_id			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("puzzle_skill_id", out val) ){ data.puzzle_skill_id			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("hp", out val) ){ data.hp										= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("hp_max", out val) ){ data.hp_max								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("hp_max_over", out val) ) { data.hp_max_over					= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attack", out val) ){ data.attack								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attack_max", out val) ){ data.attack_max						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attack_max_over", out val) ) { data.attack_max_over			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("magic", out val) ){ data.magic								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("magic_max", out val) ){ data.magic_max						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("magic_max_over", out val) ) { data.magic_max_over			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("cost", out val) ){ data.cost									= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("experience_type", out val) ){ data.expTableID				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("price", out val) ){ data.price								= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("price_rise", out val) ){ data.price_rise						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("fusion_exp", out val) ){ data.expValue						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("fusion_exp_rise", out val) ){ data.expCoefficient			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("monster_evolution_ultimate_id", out val) ){ data.evolution_ultimate_id	= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("size", out val) ){ data.size									= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("focus_point_x", out val) ){ data.focus_point_x				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("focus_point_y", out val) ){ data.focus_point_y				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("nikotama_flg", out val) ){ data.nikotama_flg					= System.Convert.ToInt32(val); }		//ニコ玉モンスターフラグ
			if ( json.TryGetValue("auto_skill_type", out val)) { data.auto_skill_type			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("auto_skill_type2", out val)) { data.auto_skill_type2			= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("action_skill_type", out val) ) { data.action_skill_type		= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("puzzle_skill_type", out val) ) { data.puzzle_skill_type		= System.Convert.ToInt32(val); }
			// The local branch uses the same fallback of 100 as the server branch, so every row
			// has a nonzero shadow size unless the data stores 0 explicitly.
			if ( json.TryGetValue("shadow_size", out val) ) { data.shadow_size					= System.Convert.ToInt32(val); }
			else { data.shadow_size = 100; }
			if ( json.TryGetValue("shake_flg", out val) ) { data.shake_flg						= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("evolution_future_flg", out val) ) { data.evolution_future_flg = System.Convert.ToInt32(val); }
			if ( json.TryGetValue("attack_effect", out val) ) { data.attack_effect				= System.Convert.ToInt32(val); }
			if ( json.TryGetValue("sound_effect", out val) ) { data.sound_effect				= System.Convert.ToInt32(val); }
		}

		// Applied to both server and local rows, after all fields are read. The input may be null
		// when the description keys were absent.
		data.explanation		= Misc.AdjustDuplicatedReturnCode(data.explanation);
		data.short_explanation	= Misc.AdjustDuplicatedReturnCode(data.short_explanation);

		return data;
	}

	public void DumpLog(int i){
	}

	/// <summary>
	/// 進化マスタデータを返す
	/// </summary>
	/// <param name="monsterId">		モンスターのマスタID</param>
	private static evolutionMasterData GetEvolutionMaster(int monsterId)
	{
		// Scans the list and returns the first row whose MonsterID matches. Later duplicates are
		// never seen, and null means this monster has no evolution entry.
		List<evolutionMasterData> evolutionMasterDataList = masterDataManager.Instance.evolutionMasterDataList;

		foreach(evolutionMasterData evolutionMasterData in evolutionMasterDataList)
		{
			if(evolutionMasterData.MonsterID == monsterId)
			{
				return evolutionMasterData;
			}
		}
		
		// Callers treat null as no evolution and fall back to 0.
		return null;
	}

	/// <summary>
	/// 究極進化マスタデータを返す
	/// </summary>
	/// <param name="monsterId">		モンスターのマスタID</param>
	private static evolutionUltimateMasterData GetEvolutionUltimateMaster(int monsterId)
	{
		// Matches on either material column rather than on the resulting MonsterID. The lookup
		// therefore finds the ultimate evolution that uses this monster, not the one that produces
		// it.
		List<evolutionUltimateMasterData> evolutionUltimateMasterDataList = masterDataManager.Instance.evolutionUltimateMasterDataList;

		foreach(evolutionUltimateMasterData evolutionUltimateMasterData in evolutionUltimateMasterDataList)
		{
			// Material1 is checked before Material2 within each row. The first row in list order
			// that matches either column wins.
			if(evolutionUltimateMasterData.Material1ID == monsterId)
			{
				return evolutionUltimateMasterData;
			}
			if(evolutionUltimateMasterData.Material2ID == monsterId)
			{
				return evolutionUltimateMasterData;
			}
		}
		
		// A null result makes every ultimate-evolution property return 0.
		return null;
	}

	/// <summary>
	///このスキルモンスターの種族が進化素材かどうか
	/// </summary>
	public static bool isSkillEvolutionMaterial(MONSTER_TRIBE tribe)
	{
		// Only TRIBE_SKILL (11) gives true. TRIBE_SKILL_RATE (12) and every other tribe give
		// false.
		return (tribe == MONSTER_TRIBE.TRIBE_SKILL) ? true : false;
	}

}
