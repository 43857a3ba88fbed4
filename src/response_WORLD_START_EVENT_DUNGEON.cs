/*
 * Parses the server's event-dungeon start response into a tree of response objects and turns that
 * tree into the game's DungeonStartData. The top-level constructor reads scalar tuning values,
 * then deck monsters and floors; each floor builds its enemies, each enemy its drops and AI, and
 * the AI its patterns and skills. Arrays that are missing or fail their shape test become empty
 * arrays, so the Create methods loop over Length without null checks. CreateDungeonStartData walks
 * the tree top-down, each node calling its children's Create method, and floor creation also reads
 * message master data through masterDataManager.Instance.
 */
using UnityEngine;

/// <summary>
/// パラメータ
/// </summary>
public class response_WORLD_START_EVENT_DUNGEON : responseBase {
	/// <summary>
	/// コマ追加割合
	/// </summary>
	public int fluke;
	/// <summary>
	/// コマ材質の難易度
	/// </summary>
	public int panelDiffic;
	/// <summary>
	/// リード1～3の出現割合 １は少なめ、2で通常、3で多め
	/// </summary>
	public int lead1;
	public int lead2;
	public int lead3;
	/// <summary>
	/// 出現割合変動
	/// </summary>
	public int leadDownRate;
	/// <summary>
	/// 遅延
	/// </summary>
	public int leadStopChain;
	/// <summary>
	/// 爆弾の割合
	/// </summary>
	public int bombRate;
	/// <summary>
	/// ミッションクリアに必要なターン
	/// </summary>
	public int clearBorderTurn;
	public int addExp;
	public int addMoney;
	public int addFriendDeckCost;
	/// <summary>
	/// 冒険が遅延スタートパターン（0:立ち止まりから始まるパターン 1:出ているリードがそのまま進むパターン 2:現状の出ているリードに１つ追加で子要素が出るパターン
	/// </summary>
	public int startId;
	/// <summary>
	/// 回復シードの出現割合
	/// </summary>
	public float recovery_piece_appear_rate;
	/// <summary>
	/// 攻撃アップシードの出現割合
	/// </summary>
	public float attack_up_piece_appear_rate;
	/// <summary>
	/// 回復能力のため回復量に乗算する割合
	/// </summary>
	public float recovery_piece_parameter_rate;
	/// <summary>
	/// 攻撃能力のためダメージに乗算する割合
	/// </summary>
	public float attack_up_piece_parameter_rate;
		
	/// <summary>
	/// デッキデータ
	/// deck の配列
	/// </summary>
	public response_WORLD_START_EVENT_DUNGEON_DECK_MONSTER[] deck;
	/// <summary>
	/// フロアデータ
	/// dungeonFloor の配列
	/// </summary>
	public response_WORLD_START_EVENT_DUNGEON_FLOOR[] dungeonFloor;

	/// <summary>
	/// No null check on json itself; scalar values are read first, then the deck and floor arrays.
	/// </summary>
	public response_WORLD_START_EVENT_DUNGEON(JSONObject json) {
		this.fluke                 = json.GetInt("fluke");
		this.panelDiffic           = json.GetInt("panelDiffic");
		this.lead1                 = json.GetInt("lead1");
		this.lead2                 = json.GetInt("lead2");
		this.lead3                 = json.GetInt("lead3");
		this.leadDownRate          = json.GetInt("leadDownRate");
		this.leadStopChain         = json.GetInt("leadStopChain");
		this.bombRate              = json.GetInt("bombRate");
		this.clearBorderTurn       = json.GetInt("clearBorderTurn");
		this.addExp                = json.GetInt("addExp");
		this.addMoney              = json.GetInt("addMoney");
		this.addFriendDeckCost     = json.GetInt("addFriendDeckCost");
		this.startId               = json.GetInt("startId");
		// The float keys are camelCase while the fields are snake_case, so renaming a field does
		// not change which key it reads.
		this.recovery_piece_appear_rate			= json.GetFloat("recoveryPieceAppearRate");
		this.attack_up_piece_appear_rate		= json.GetFloat("attackUpPieceAppearRate");
		this.recovery_piece_parameter_rate		= json.GetFloat("recoveryPieceParameterRate");
		this.attack_up_piece_parameter_rate		= json.GetFloat("attackUpPieceParameterRate");
		
		// デッキ情報をセットします。
		JSONObject deckResponse = json.GetJSONObject("deck");
		// The deck is accepted when it is a non-empty array; anything else gives an empty array,
		// never null, which keeps the copy loop in CreateDungeonStartData valid.
		if (deckResponse.IsArray && deckResponse.Count > 0) {
			// Sized to Count and filled in order; for three entries, indices 0 to 2 each wrap the
			// matching JSON element.
			this.deck = new response_WORLD_START_EVENT_DUNGEON_DECK_MONSTER[deckResponse.Count];
			for (int idx = 0; idx < deckResponse.Count; ++idx) {
				this.deck[idx] = new response_WORLD_START_EVENT_DUNGEON_DECK_MONSTER(deckResponse[idx]);
			}
		} else {
			this.deck = new response_WORLD_START_EVENT_DUNGEON_DECK_MONSTER[0];
		}
		
		// フロアデータをセットします
		JSONObject dungeonFloorJson = json.GetJSONObject( "dungeonFloor" );
		// Floors are tested with IsProperArray keyed on "floorNum", the key each floor entry
		// carries, rather than the plain IsArray test used for the deck.
		if(dungeonFloorJson.IsProperArray("floorNum"))
		{
			this.dungeonFloor			= new response_WORLD_START_EVENT_DUNGEON_FLOOR[dungeonFloorJson.Count];
			for(int i = 0;i < dungeonFloorJson.Count;i++)
			{
				this.dungeonFloor[i] 	= new response_WORLD_START_EVENT_DUNGEON_FLOOR( dungeonFloorJson[i] );
			}	
		}
		else
		{
			// Empty rather than null, so CreateDungeonStartData yields Floors of length 0 for a
			// dungeon without floor data.
			this.dungeonFloor = new response_WORLD_START_EVENT_DUNGEON_FLOOR[0];	
		}
	}

	/// <summary>
	/// DungeonStartDataデータの作成
	/// </summary>
	/// <returns>DungeonStartDataクラスのインスタンス</returns>
	public DungeonStartData CreateDungeonStartData() {
		// Scalar values are copied first under PascalCase names; the child arrays are converted
		// afterwards.
		DungeonStartData result = new DungeonStartData();
		result.Fluke				= this.fluke;
		result.PanelDiffic			= this.panelDiffic;
		result.Lead1				= this.lead1;
		result.Lead2				= this.lead2;
		result.Lead3				= this.lead3;
		result.LeadDownRate			= this.leadDownRate;
		result.LeadStopChain		= this.leadStopChain;
		result.BombRate				= this.bombRate;
		result.ClearBorderTurn		= this.clearBorderTurn;
		result.AddExp				= this.addExp;
		result.AddMoney				= this.addMoney;
		result.AddFriendDeckCost	= this.addFriendDeckCost;
		result.RecoveryPieceAppearRate	= this.recovery_piece_appear_rate;
		result.AttackUpPieceAppearRate	= this.attack_up_piece_appear_rate;
		result.RecoveryPieceParameterRate	= this.recovery_piece_parameter_rate;
		result.AttackUpPieceParameterRate	= this.attack_up_piece_parameter_rate;
		
		// デッキ情報をセットします。
		DungeonDeckMonster[] ret_deck = new DungeonDeckMonster[this.deck.Length];
		for (int idx = 0; idx < this.deck.Length; ++idx) {
			ret_deck[idx] = this.deck[idx].CreateDungeonDeckMonster();
		}
		result.DeckMonsters = ret_deck;
		
		// フロアデータをセットします。
		DungeonFloor[] ret_floors = new DungeonFloor[this.dungeonFloor.Length];
		for( int i = 0 ; i < this.dungeonFloor.Length ; i++ )
		{
			ret_floors[i] = this.dungeonFloor[i].CreateDungeonFloor();	
		}
		result.Floors = ret_floors;
				
		return result;
	}
}
/// <summary>
/// One deck monster as sent in the deck array; every key is read without a presence check.
/// </summary>
public class response_WORLD_START_EVENT_DUNGEON_DECK_MONSTER : responseBase {
	public int  monsterId;
	public int  level;
	public int  hp;
	public int  attack;
	public int  magic;
	public int[]autoSkillIds;
	public int  actionSkillId;
	public int  puzzleSkillId;
	public int  fellowFlg;
	
	public response_WORLD_START_EVENT_DUNGEON_DECK_MONSTER(JSONObject json) {
		this.monsterId     = json.GetInt("monsterId");
		this.level         = json.GetInt("level");
		this.hp            = json.GetInt("hp");
		this.attack        = json.GetInt("attack");
		this.magic         = json.GetInt("magic");
		// Skill IDs come as an int array; any shape check happens inside GetIntArray.
		this.autoSkillIds  = json.GetIntArray("autoSkillIds");
		this.actionSkillId = json.GetInt("actionSkillId");
		this.puzzleSkillId = json.GetInt("puzzleSkillId");
		this.fellowFlg     = json.GetInt("fellowFlg");
	}
	
	public DungeonDeckMonster CreateDungeonDeckMonster() {
		DungeonDeckMonster data = new DungeonDeckMonster();
		data.MonsterId     = this.monsterId    ;
		data.Level         = this.level        ;
		data.Hp            = this.hp           ;
		data.Attack        = this.attack       ;
		data.Magic         = this.magic        ;
		// Arrays are reference types, so DungeonDeckMonster receives the same int array object,
		// and a change through either side shows in both.
		data.AutoSkillIds  = this.autoSkillIds ;
		data.ActionSkillId = this.actionSkillId;
		data.PuzzleSkillId = this.puzzleSkillId;
		data.FellowFlg     = this.fellowFlg    ;
		
		return data;
	}
}
/// <summary>
/// One dungeon floor: scalar values, message texts and the enemy list.
/// </summary>
public class response_WORLD_START_EVENT_DUNGEON_FLOOR : responseBase{
	public int									floorId;
	public int									floorNum;
	public int									floorType;
	public int									exp;
	public response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER[]	enemy;
	public string								startName;
	public string								startMessage;
	public string								endName;
	public string								endMessage;

	public response_WORLD_START_EVENT_DUNGEON_FLOOR(JSONObject json)
	{
		this.floorId		= json.GetInt( "floorId" );
		this.floorNum		= json.GetInt( "floorNum" );
		this.floorType		= json.GetInt( "floorType" );
		this.exp			= json.GetInt( "exp" );
		this.startName 		= json.GetString("startName");
		this.startMessage	= json.GetString("startMessage");
		this.endName		= json.GetString("endName");
		this.endMessage		= json.GetString("endMessage");

		// Enemies need a non-null array that passes IsProperArray on "monsterId"; otherwise the
		// floor gets an empty enemy list.
		JSONObject enemyJson = json.GetJSONObject("enemy");
		if(enemyJson != null && enemyJson.IsProperArray("monsterId"))
		{
			this.enemy			= new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER[enemyJson.Count];
			for( int i = 0 ; i < enemyJson.Count ; i++ )
			{
				this.enemy[i] 	= new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER( enemyJson[i] );
			}	
		}
		else 
		{
			this.enemy = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER[0];
		}
	}
	
	/// <summary>
	/// DungeonFloorデータの作成
	/// </summary>
	/// <returns>DungeonFloorクラスのインスタンス</returns>
	public DungeonFloor CreateDungeonFloor() {
		// floorNum is stored as FloorNo, and floorType is cast to DungeonFloor.TYPE without a
		// range check.
		DungeonFloor data = new DungeonFloor();
		data.FloorId				= this.floorId;
		data.FloorNo				= this.floorNum;
		data.FloorType				= (DungeonFloor.TYPE)this.floorType;
		data.Exp					= this.exp;
		data.StartName				= this.startName;
		data.StartMessage			= this.startMessage;
		data.EndName				= this.endName;
		data.EndMessage				= this.endMessage;
		
		// Two passes over the same IDs: the first counts, the second fills, because the arrays
		// must be sized up front. Type 1 messages go to the start list and type 2 to the end list;
		// other types, and IDs with no master record, are dropped. For IDs 10, 11, 12 with types
		// 1, 2, 1, the result is start [10, 12] and end [11].
		int[] allMessages = masterDataManager.Instance.getWorldDungeonFloorMessageIdsByWorldDungeonFloorId( floorId );
		int startMessageCount = 0;
		int endMessageCount = 0;
		for( int i = 0 ; i < allMessages.Length ; i ++ )
		{
			WorldDungeonFloorMessageMasterData msg = masterDataManager.Instance.getWorldDungeonFloorMessageMasterData( allMessages[i] );
			if( msg != null)
			{
				if ( msg.Type == 1 )
					startMessageCount ++;
				else if( msg.Type == 2 )
					endMessageCount ++;
			}
		}
		
		// Write positions into the two arrays; they end equal to the counts only if each lookup
		// returns the same record in both passes.
		int startIdx = 0;
		int endIdx = 0;
		int[] startMessageIds= new int[startMessageCount];
		int[] endMessageIds = new int[endMessageCount];
		for( int i = 0 ; i < allMessages.Length ; i ++ )
		{
			WorldDungeonFloorMessageMasterData msg = masterDataManager.Instance.getWorldDungeonFloorMessageMasterData( allMessages[i] );
			if( msg != null)
			{
				if ( msg.Type == 1 )
					startMessageIds[startIdx++] = allMessages[i];
				else if( msg.Type == 2 )
					endMessageIds[endIdx++] = allMessages[i];
			}
		}
		
		data.StartMessageIds		= startMessageIds;
		data.EndMessageIds 			= endMessageIds;
		
		// The monster response carries no floor number, so each converted monster gets FloorNo
		// from its floor right after creation.
		DungeonFloorMonster[] monsters = new DungeonFloorMonster[enemy.Length];
		for( int i = 0 ; i < enemy.Length ; i ++ )
		{
			monsters[i] = enemy[i].CreateDungeonFloorMonster();	
			monsters[i].FloorNo = this.floorNum;
		}
		data.Monsters				= monsters;

		return data;
	}

}
/// <summary>
/// One enemy on a floor, with its stats, drop list and AI.
/// </summary>
public class response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER : responseBase{
	public int									monsterId;
	public int									type;
	public int									level;
	public int									hp;
	public int									attack;
	public int									defense;
	public int									initAttackInterval;
	public int									attackInterval;
	public int									size;
	public response_ASSET_DATA[]				drops;
	public response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI	ai;

	public response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER(JSONObject json)
	{
		this.monsterId			= json.GetInt( "monsterId" );
		this.type				= json.GetInt( "type" );
		this.level				= json.GetInt( "level" );
		this.hp					= json.GetInt( "hp" );
		this.attack				= json.GetInt( "attack" );
		this.defense		 	= json.GetInt( "defense" );
		this.initAttackInterval	= json.GetInt( "initAttackInterval" );
		this.attackInterval		= json.GetInt( "attackInterval" );
		this.size				= json.GetInt( "size" );
		// Drops use the same key, assetCategoryId, that response_ASSET_DATA tests before reading
		// an entry.
		JSONObject dropsJson = json.GetJSONObject("drops");

		if(dropsJson != null && dropsJson.IsProperArray("assetCategoryId"))
		{
			this.drops			= new response_ASSET_DATA[dropsJson.Count];
			for( int i = 0; i < dropsJson.Count; i++ )
			{
				this.drops[i]	= new response_ASSET_DATA( dropsJson[i] );
			}
		}
		else 
		{
			this.drops			= new response_ASSET_DATA[0];
		}
		
		// The AI constructor turns a null object into empty pattern and skill arrays, so ai is
		// always set and CreateDungeonFloorMonster calls it without a check.
		this.ai = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI(json.GetJSONObject("ai"));
	}

	/// <summary>
	/// DungeonFloorMonsterデータの作成
	/// </summary>
	/// <returns>DungeonFloorMonsterクラスのインスタンス</returns>
	public DungeonFloorMonster CreateDungeonFloorMonster() {
		// Drops convert in order through response_ASSET_DATA.CreateAssetData, where the category
		// is cast to its enum.
		AssetData[] DropData = new AssetData[drops.Length];
		for (int idx = 0; idx < drops.Length; ++idx) {
			DropData[idx] = drops[idx].CreateAssetData();
		}
		
		DungeonFloorMonster data = new DungeonFloorMonster();
		data.MonsterId          = this.monsterId;
		data.Type				= this.type;
		data.Level              = this.level;
		data.Hp                 = this.hp;
		data.Attack             = this.attack;
		data.Defense            = this.defense;
		data.InitAttackInterval = this.initAttackInterval;
		data.AttackInterval     = this.attackInterval;
		data.Size               = this.size;
		data.Drops              = DropData;
		data.AI					= this.ai.CreateDungeonFloorMonsterAI();
		
		return data;
	}
}
/// <summary>
/// An enemy's AI: a list of patterns and a list of skills, both read from the same object.
/// </summary>
public class response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI : responseBase
{
	public response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN[] pattern;
	public response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL[] skill;

	public response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI(JSONObject json)
	{
		// With no AI object both lists become empty arrays and the reads below are skipped.
		if (json == null) {
			this.pattern = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN[0];
			this.skill = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL[0];
			return;
		}

		JSONObject ai_pattern = json.GetJSONObject("pattern");
		// Patterns and skills are both shape-checked on worldEnemyAiSkillId, the key that entries
		// of each kind carry.
		if(ai_pattern != null && ai_pattern.IsProperArray("worldEnemyAiSkillId"))
		{
			this.pattern = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN[ai_pattern.Count];
			for (int i = 0; i < ai_pattern.Count; i++) {
				this.pattern[i] = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN(ai_pattern[i]);
			}
		}
		else
		{
			this.pattern = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN[0];
		}
		
		JSONObject ai_skill = json.GetJSONObject("skill");
		if(ai_skill != null && ai_skill.IsProperArray("worldEnemyAiSkillId"))
		{
			this.skill = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL[ai_skill.Count];
			for (int i = 0; i < ai_skill.Count; i++) {
				this.skill[i] = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL(ai_skill[i]);
			}
		}
		else
		{
			this.skill = new response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL[0];
		}        
	}
	
	/// <summary>
	/// Converts patterns and then skills, each list one-to-one and in order; empty lists give empty
	/// arrays.
	/// </summary>
	public DungeonFloorMonsterAI CreateDungeonFloorMonsterAI()
	{
		DungeonFloorMonsterAIPattern[] pattern = new DungeonFloorMonsterAIPattern[this.pattern.Length];
		for (int i = 0; i < this.pattern.Length; i++) {
			pattern[i] = this.pattern[i].CreateDungeonFloorMonsterAIPattern();
		}

		DungeonFloorMonsterAISkill[] skill = new DungeonFloorMonsterAISkill[this.skill.Length];
		for (int i = 0; i < this.skill.Length; i++) {
			skill[i] = this.skill[i].CreateDungeonFloorMonsterAISkill();
		}
		
		DungeonFloorMonsterAI data = new DungeonFloorMonsterAI();
		data.Patterns = pattern;
		data.Skills = skill;
		
		return data;
	}
}
/// <summary>
/// One AI pattern row; it carries the worldEnemyAiSkillId that a skill entry also carries.
/// </summary>
public class response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN : responseBase
{
	public int firstFlg;
	public int type;
	public int minHpRange;
	public int maxHpRange;
	public int priority;
	public int rate;
	public int worldEnemyAiSkillId;

	/// <summary>
	/// No null check; entries come only from an array that already passed the shape test in the AI
	/// constructor.
	/// </summary>
	public response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN(JSONObject json)
	{
		this.firstFlg = json.GetInt("firstFlg");
		this.type = json.GetInt("type");
		this.minHpRange = json.GetInt("minHpRange");
		this.maxHpRange = json.GetInt("maxHpRange");
		this.priority = json.GetInt("priority");
		this.rate = json.GetInt("rate");
		this.worldEnemyAiSkillId = json.GetInt("worldEnemyAiSkillId");
	}
	
	/// <summary>
	/// Plain copy; minHpRange and maxHpRange are passed on without a check on their order.
	/// </summary>
	public DungeonFloorMonsterAIPattern CreateDungeonFloorMonsterAIPattern()
	{
		DungeonFloorMonsterAIPattern data = new DungeonFloorMonsterAIPattern();
		data.FirstFlg = this.firstFlg;
		data.Type = this.type;
		data.MinHpRange = this.minHpRange;
		data.MaxHpRange = this.maxHpRange;
		data.Priority = this.priority;
		data.Rate = this.rate;
		data.WorldEnemyAiSkillId = this.worldEnemyAiSkillId;
		
		return data;
	}
}public class response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL : responseBase
{
	/// <summary>
	/// Same field set as response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_SKILL, and both
	/// build DungeonFloorMonsterAISkill.
	/// </summary>
	public int worldEnemyAiSkillId;
	public string name;
	public string description;
	public int type;
	public int attribute;
	public int tribe;
	public int target;
	public int targetNumMin;
	public int targetNumMax;
	public int motionCountMin;
	public int motionCountMax;
	public int effectiveTimeMin;
	public int effectiveTimeMax;
	public int pointMin;
	public int pointMax;
	public int puzzlePieceBefore;
	public int puzzlePieceAfter;
	public int viewFlg;
	public int detailViewFlg;
	
	/// <summary>
	/// Every key is read unconditionally; entries reach here only after the skill array passed its
	/// shape test.
	/// </summary>
	public response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL(JSONObject json)
	{
		this.worldEnemyAiSkillId = json.GetInt("worldEnemyAiSkillId");
		this.name = json.GetString("name");
		this.description = json.GetString("description");
		this.type = json.GetInt("type");
		this.attribute = json.GetInt("attribute");
		this.tribe = json.GetInt("tribe");
		this.target = json.GetInt("target");
		this.targetNumMin = json.GetInt("targetNumMin");
		this.targetNumMax = json.GetInt("targetNumMax");
		this.motionCountMin = json.GetInt("motionCountMin");
		this.motionCountMax = json.GetInt("motionCountMax");
		this.effectiveTimeMin = json.GetInt("effectiveTimeMin");
		this.effectiveTimeMax = json.GetInt("effectiveTimeMax");
		this.pointMin = json.GetInt("pointMin");
		this.pointMax = json.GetInt("pointMax");
		this.puzzlePieceBefore = json.GetInt("puzzlePieceBefore");
		this.puzzlePieceAfter = json.GetInt("puzzlePieceAfter");
		this.viewFlg = json.GetInt("viewFlg");
		this.detailViewFlg = json.GetInt("detailViewFlg");
	}
	
	/// <summary>
	/// DungeonFloorMonsterAISkillデータの作成
	/// </summary>
	/// <returns>ダンジョンフロアモンスターAISkillクラスのインスタンス</returns>
	public DungeonFloorMonsterAISkill CreateDungeonFloorMonsterAISkill()
	{
		// Field-for-field copy; the two string fields hand over the same string instances.
		DungeonFloorMonsterAISkill data = new DungeonFloorMonsterAISkill();
		data.WorldEnemyAiSkillId = this.worldEnemyAiSkillId;
		data.Name = this.name;
		data.Description = this.description;
		data.Type = this.type;
		data.Attribute = this.attribute;
		data.Tribe = this.tribe;
		data.Target = this.target;
		data.TargetNumMin = this.targetNumMin;
		data.TargetNumMax = this.targetNumMax;
		data.MotionCountMin = this.motionCountMin;
		data.MotionCountMax = this.motionCountMax;
		data.EffectiveTimeMin = this.effectiveTimeMin;
		data.EffectiveTimeMax = this.effectiveTimeMax;
		data.PointMin = this.pointMin;
		data.PointMax = this.pointMax;
		data.PuzzlePieceBefore = this.puzzlePieceBefore;
		data.PuzzlePieceAfter = this.puzzlePieceAfter;
		data.ViewFlg = this.viewFlg;
		data.DetailViewFlg = this.detailViewFlg;
		
		return data;
	}
}
