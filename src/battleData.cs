/*
 * Holds the parameters one battle runs on: base settings, the player party, up to three endless
 * decks, the floors, a flat list of enemies and score info. UpdateForQuest copies the loaded
 * quest's dungeon start data into these arrays, turning each deck monster, floor and floor monster
 * into its battle-side record and calling FixData on each record once its fields are set.
 * UpdatePlayerParty, and UpdateForCoop through it with deck 1, then overwrites the stats of
 * existing party slots from the user's owned monsters, so the party array must be filled first.
 * setTutorial1Data, debugData and debugPlayerMonsterData build the same arrays from fixed values
 * instead. The constructor leaves every list array empty or pre-sized, so its Length can be read
 * before any update runs.
 */
using UnityEngine;

/// <summary>
/// 全バトルで使用する共通もしくは戦闘終了後XX秒までにセーブするべきデータ管理クラス
/// 既存クラス(BattleDataLibrary)から構築しなおした新クラス
/// </summary>
public class BattleData
{
	/// <summary>バトル基本設定</summary>
	public BattleInfo battleInfo;
	
	/// <summary>プレイヤーモンスターパラメータリスト</summary>
	public BattlePlayerMonsterList[] battlePlayerMonsterLists;

	/// <summary>エンドレスプレイヤーモンスターパラメータリスト</summary>
	public BattlePlayerMonsterList[][] battlePlayerEndlessMonsterLists;

	/// <summary>フロアパラメータリスト</summary>
	public BattleFloorList[] battleFloorLists;

	/// <summary>敵モンスターパラメータリスト</summary>
	public BattleEnemyList[] battleEnemyLists;
	
	/// <summary>スコア情報</summary>
	public BattleScoreInfo battleScoreInfo;

	/// <summary>
	/// コンストラクター
	/// </summary>
	public BattleData()
	{
		// Default base settings object; UpdateForQuest later assigns its fields one by one rather
		// than replacing the object.
		this.battleInfo = new BattleInfo();

		// Zero-length arrays rather than null, so loops over Length run zero times until an update
		// method replaces them.
		this.battlePlayerMonsterLists = new BattlePlayerMonsterList[0];

		this.battleFloorLists = new BattleFloorList[0];
		this.battleEnemyLists = new BattleEnemyList[0];

		this.battleScoreInfo = new BattleScoreInfo();

		// Three deck slots, each null until UpdateForQuest(true) fills it. The endless branch
		// there writes by deck index into this fixed size, so the dungeon data must hold no more
		// than three endless decks.
		this.battlePlayerEndlessMonsterLists = new BattlePlayerMonsterList[3][];
	}


	/// <summary>
	/// クエストのダンジョンデータから設定
	/// </summary>
	public void UpdateForQuest(bool isEndless = false)
	{
		// All battle settings come from the currently loaded quest's start data, except the
		// selected dungeon and stage ids, which are read from the game manager.
		DungeonStartData dungeonStartData = masterDataManager.Instance.worldQuestData.dungeonStartData;

		//バトル基本情報を設定
		this.battleInfo.DungeonId		= GameManager.instance.SelectDungeonId;
		this.battleInfo.StageId			= GameManager.instance.SelectStageId;
		this.battleInfo.Fluke			= dungeonStartData.Fluke;
		this.battleInfo.PanelDiffic		= dungeonStartData.PanelDiffic;
		this.battleInfo.Lead1			= dungeonStartData.Lead1;
		this.battleInfo.Lead2			= dungeonStartData.Lead2;
		this.battleInfo.Lead3			= dungeonStartData.Lead3;
		this.battleInfo.LeadDownRate	= dungeonStartData.LeadDownRate;
		this.battleInfo.LeadStopChain	= dungeonStartData.LeadStopChain;
		this.battleInfo.BombRate		= dungeonStartData.BombRate;
		this.battleInfo.ClearBorderTurn	= dungeonStartData.ClearBorderTurn;
		this.battleInfo.AddExp			= dungeonStartData.AddExp;
		this.battleInfo.AddMoney		= dungeonStartData.AddMoney;
		// FloorMax is the number of floors in the start data, which matches the length of
		// battleFloorLists built below.
		this.battleInfo.FloorMax		= dungeonStartData.Floors.Length;
		this.battleInfo.RecoveryPieceAppearRate		= dungeonStartData.RecoveryPieceAppearRate;
		this.battleInfo.RecoveryPieceParameterRate	= dungeonStartData.RecoveryPieceParameterRate;
		this.battleInfo.AttackUpPieceAppearRate		= dungeonStartData.AttackUpPieceAppearRate;
		this.battleInfo.AttackUpPieceParameterRate	= dungeonStartData.AttackUpPieceParameterRate;

		//バトル基本情報のデータを整形
		this.battleInfo.FixData();

		// Normal quests rebuild battlePlayerMonsterLists; endless quests fill
		// battlePlayerEndlessMonsterLists instead. Whichever array is not rebuilt keeps its
		// previous contents.
		if(!isEndless)
		{
			//プレイヤーモンスターパラメータを設定
			DungeonDeckMonster[] dungeonDeckMonsterList = dungeonStartData.DeckMonsters;
			// One battle slot per deck monster, in deck order; an empty deck gives an empty party
			// array.
			this.battlePlayerMonsterLists = new BattlePlayerMonsterList[dungeonDeckMonsterList.Length];

			for(int counter = 0; counter < dungeonDeckMonsterList.Length; counter++)
			{
				// Party slot i comes from deck monster i, so party order follows the order of the
				// deck data.
				this.battlePlayerMonsterLists[counter] = this.CreateBattlePlayerMonsterListFromDungeonDeckMonster(dungeonDeckMonsterList[counter], counter);
			}
		}
		else
		{
			//エンドレスのプレイヤーモンスターパラメータを設定
			DungeonDeckMonster[][] dungeonDeckMonsterList = dungeonStartData.DeckEndlessMonsters;
			for(int counter = 0; counter < dungeonDeckMonsterList.Length; ++counter)
			{
				// Each endless deck gets its own array sized to that deck, so the decks may differ
				// in size.
				this.battlePlayerEndlessMonsterLists[counter] = new BattlePlayerMonsterList[dungeonDeckMonsterList[counter].Length];

				for(int counter2 = 0; counter2 < dungeonDeckMonsterList[counter].Length; ++counter2)
				{
					// The index passed is the position within the deck and restarts at 0 for each
					// deck.
					this.battlePlayerEndlessMonsterLists[counter][counter2] = this.CreateBattlePlayerMonsterListFromDungeonDeckMonster(dungeonDeckMonsterList[counter][counter2], counter2);
				}
			}
		}

		//全敵モンスターリストカウンタ
		int enemyCounter = 0;

		//フロアと敵モンスターのリストを領域確保
		DungeonFloor[] dungeonFloorList = dungeonStartData.Floors;
		// This first pass only counts the enemies across all floors, so the flat enemy array can
		// be allocated once. Example: floors holding 2, 3 and 1 monsters give 6 enemies.
		for(int counter = 0; counter < dungeonFloorList.Length; counter++)
		{
			// A floor with an empty Monsters array adds nothing here and gets no enemies in the
			// second pass.
			enemyCounter += dungeonFloorList[counter].Monsters.Length;
		}
		// Floors and enemies are rebuilt in both the normal and the endless case.
		this.battleFloorLists = new BattleFloorList[dungeonFloorList.Length];
		this.battleEnemyLists = new BattleEnemyList[enemyCounter];

		//フロアを設定する
		enemyCounter = 0;
		// The second pass reuses enemyCounter as a running write index across floors. With the 2,
		// 3, 1 example, floor 0 fills slots 0–1, floor 1 fills slots 2–4 and floor 2 fills slot 5.
		// An enemy's floor is recorded only in its Floor field, which is copied from FloorNo.
		for(int counter = 0; counter < dungeonFloorList.Length; counter++)
		{
			this.battleFloorLists[counter] = new BattleFloorList();
			this.battleFloorLists[counter].FloorId = dungeonFloorList[counter].FloorId;
			// The dungeon floor type is stored as its integer value.
			this.battleFloorLists[counter].FloorType = (int)dungeonFloorList[counter].FloorType;
			this.battleFloorLists[counter].FloorExp = dungeonFloorList[counter].Exp;
			this.battleFloorLists[counter].StartMessageIds = dungeonFloorList[counter].StartMessageIds;
			this.battleFloorLists[counter].EndMessageIds = dungeonFloorList[counter].EndMessageIds;
			this.battleFloorLists[counter].StartName = dungeonFloorList[counter].StartName;
			this.battleFloorLists[counter].StartMessage = dungeonFloorList[counter].StartMessage;
			this.battleFloorLists[counter].EndName = dungeonFloorList[counter].EndName;
			this.battleFloorLists[counter].EndMessage = dungeonFloorList[counter].EndMessage;
			// FixData runs only after every field of this floor has been copied, so it works on
			// the complete record.
			this.battleFloorLists[counter].FixData();

			//敵モンスターを設定する
			for(int counter2 = 0; counter2 < dungeonFloorList[counter].Monsters.Length; counter2++)
			{
				// Each enemy's slot in the flat list is its running index across all floors, not
				// its position within the floor.
				this.battleEnemyLists[enemyCounter] = this.CreateBattleEnemyListFromDungeonFloorMonster(dungeonFloorList[counter].Monsters[counter2], enemyCounter);
				// Incremented per monster rather than per floor, so the index never resets between
				// floors and ends equal to the array length.
				enemyCounter++;
			}
		}
	}

	/// <summary>
	/// Coop用のデータを更新します
	/// </summary>
	public void UpdateForCoop()
	{
		// Only logs; the coop party comes from deck number 1.
		Debug.Log("* update for [COOP]");
		// プレイヤーパーティの更新
		UpdatePlayerParty(1);
	}

	/// <summary>
	/// プレイヤーパーティの更新
	/// </summary>
	/// <param name="deckNo">デッキ番号</param>
	public void UpdatePlayerParty(int deckNo)
	{
		// Looks up the user's saved party for the given deck and reads its monster ids in slot
		// order.
		userMonsterPartyData monsterPartyData = masterDataManager.Instance.userMonster.getMonsterPartyData(deckNo);
		int[] ids = monsterPartyData.GetMonsterIds();
		for(int i = 0; i < ids.Length; i ++ ) {
			// Each id is resolved against the user's owned monsters; the loop index i pairs it
			// with party slot i.
			userMonsterData monsterData = masterDataManager.Instance.userMonster.getMonsterData(ids[i]);
			// An id with no owned monster record leaves that party slot untouched, so the slot
			// keeps whatever values it held before.
			if(monsterData == null) {
				// 存在しないIDなので、スキップ
				continue;
			}
			// Slots are updated in place by index, so battlePlayerMonsterLists must already hold
			// at least as many entries as the deck has ids, for example as built by
			// UpdateForQuest.
			BattlePlayerMonsterList player = this.battlePlayerMonsterLists[i];
			player.MonsterId	= monsterData.MonsterId;
			player.Level		= monsterData.Level;
			player.Hp			= monsterData.Hp;
			player.Attack		= monsterData.Attack;
			// The owned monster's Magic stat maps to Recover, as in the deck monster copy below.
			player.Recover		= monsterData.Magic;
			// Builds a fresh two-element auto skill array from the monster's first and second auto
			// skill ids.
			player.AutoSkillIds = new int[]{monsterData.AutoSkillId, monsterData.AutoSkillId2};
			player.BattleSkillId= monsterData.ActionSkillId;
			player.PuzzleSkillId= monsterData.PuzzleSkillId;
			player.Fellow		= false; // クエストの場合はフェローである可能性がない
			// FixData runs again because the stats above replaced the ones it last processed.
			player.FixData();
		}
	}


	/// <summary>
	/// DungeonDeckMonsterからBattlePlayerMonsterListを生成する
	/// </summary>
	private BattlePlayerMonsterList CreateBattlePlayerMonsterListFromDungeonDeckMonster(DungeonDeckMonster data, int id)
	{
		// Copies one deck monster into a new battle player record and finishes it with FixData;
		// UpdateForQuest uses it for normal and endless decks alike.
		BattlePlayerMonsterList battlePlayerMonsterList = new BattlePlayerMonsterList();

		battlePlayerMonsterList.MonsterId	= data.MonsterId;
		battlePlayerMonsterList.Level		= data.Level;
		battlePlayerMonsterList.Hp			= data.Hp;
		battlePlayerMonsterList.Attack		= data.Attack;
		// Magic becomes Recover, as in UpdatePlayerParty.
		battlePlayerMonsterList.Recover		= data.Magic;
		battlePlayerMonsterList.AutoSkillIds= data.AutoSkillIds;
		battlePlayerMonsterList.BattleSkillId = data.ActionSkillId;
		battlePlayerMonsterList.PuzzleSkillId = data.PuzzleSkillId;
		// Only a flag value of exactly 1 marks a fellow; 0 or any other value gives false.
		battlePlayerMonsterList.Fellow		= data.FellowFlg == 1;
		battlePlayerMonsterList.FixData();

		return battlePlayerMonsterList;
	}


	/// <summary>
	/// DungeonFloorMonsterからBattleEnemyListを生成する
	/// </summary>
	private BattleEnemyList CreateBattleEnemyListFromDungeonFloorMonster(DungeonFloorMonster data, int id)
	{
		// Builds one enemy record from a floor monster, including its drops and AI, then runs
		// FixData once everything is set.
		BattleEnemyList battleEnemyList = new BattleEnemyList();

		battleEnemyList.MonsterId		= data.MonsterId;
		battleEnemyList.Floor			= data.FloorNo;
		battleEnemyList.Level			= data.Level;
		battleEnemyList.Hp				= data.Hp;
		battleEnemyList.Attack			= data.Attack;
		battleEnemyList.Deffence		= data.Defense;
		// InitAttackInterval becomes the first attack turn and AttackInterval the turn count for
		// later attacks.
		battleEnemyList.FirstAttackTern	= data.InitAttackInterval;
		battleEnemyList.AttackTern		= data.AttackInterval;
		// Size is copied as-is into Scale.
		battleEnemyList.Scale			= data.Size;

		//ドロップ設定
		for(int counter = 0; counter < data.Drops.Length; counter++)
		{
			// Drops with a zero or negative amount are skipped, whatever their category.
			if(data.Drops[counter].AssetNum > 0)
			{
				// Each category fills one field, so if two drops share a category the later one
				// wins. Example: money drops of 10 and then 30 leave DropGold at 30. Categories
				// other than these three are ignored.
				if(data.Drops[counter].AssetCategoryId == AssetData.CATEGORY.MONSTER)
				{
					// For a monster drop the asset value is stored as the drop monster id, not the
					// amount.
					battleEnemyList.DropMonsterId = data.Drops[counter].AssetValue;
				}
				else if(data.Drops[counter].AssetCategoryId == AssetData.CATEGORY.GAME_MONEY)
				{
					// For a money drop the amount itself becomes the drop gold.
					battleEnemyList.DropGold = data.Drops[counter].AssetNum;
				}
				else if(data.Drops[counter].AssetCategoryId == AssetData.CATEGORY.MULTI_MATERIAL)
				{
					// For a multi-material drop the asset value is stored, as with monsters.
					battleEnemyList.DropTradeItem = data.Drops[counter].AssetValue;
				}
			}
		}

		// The floor monster's AI is assigned directly, with no conversion.
		battleEnemyList.AiData = data.AI;
		battleEnemyList.FixData();

		return battleEnemyList;
	}


	/// <summary>
	/// PvpBattleFloorMonsterからBattleEnemyListを生成する
	/// </summary>
	private BattleEnemyList CreateBattleEnemyListFromPvpBattleFloorMonster(PvpBattleFloorMonster data, int id)
	{
		// Uses the same field mapping as the floor monster builder, but for PvP floor monsters: no
		// drops are set and the AI is converted, so both sources end up in one enemy record shape.
		BattleEnemyList battleEnemyList = new BattleEnemyList();
		
		battleEnemyList.MonsterId		= data.MonsterId;
		battleEnemyList.Floor			= data.FloorNo;
		battleEnemyList.Level			= 1; // PVPモンスターテーブルに依存しない(1固定)。しかし、コンバートして入れておく。
		battleEnemyList.Hp				= data.Hp;
		battleEnemyList.Attack			= data.Attack;
		battleEnemyList.Deffence		= data.Defense;
		battleEnemyList.FirstAttackTern	= data.InitAttackInterval;
		battleEnemyList.AttackTern		= data.AttackInterval;
		battleEnemyList.Scale			= data.Size;
		// CreateDungeonFloorMonsterAI turns the PvP AI into the dungeon floor monster AI form that
		// AiData holds.
		battleEnemyList.AiData			= data.AI.CreateDungeonFloorMonsterAI();
		battleEnemyList.FixData();
		
		return battleEnemyList;
	}


	/// <summary>
	/// チュートリアル1用データを生成する
	/// </summary>
	public void setTutorial1Data()
	{
		// Stage id 0 is written back to the game manager, so later reads of SelectStageId see the
		// tutorial's value.
		GameManager.instance.SelectStageId = 0;

		// Only these battle info fields are set here; the other fields keep whatever they held
		// before.
		this.battleInfo.Fluke = 15;
		this.battleInfo.Lead1 = 40;
		this.battleInfo.Lead2 = 60;
		this.battleInfo.Lead3 = 80;
		this.battleInfo.LeadStopChain = 3;

		// Five fixed party slots; each first gets literal stats, and the loop below then replaces
		// most of them from master data.
		this.battlePlayerMonsterLists = new BattlePlayerMonsterList[5];

		this.battlePlayerMonsterLists[0] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[0].MonsterId   = 1;
		this.battlePlayerMonsterLists[0].Level		 = 1;
		this.battlePlayerMonsterLists[0].Hp			 = 470;
		this.battlePlayerMonsterLists[0].Attack		 = 310;
		this.battlePlayerMonsterLists[0].Recover	 = 80;
		this.battlePlayerMonsterLists[0].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[0].BattleSkillId = 0;
		this.battlePlayerMonsterLists[0].Fellow		 = false;

		this.battlePlayerMonsterLists[1] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[1].MonsterId   = 4;
		this.battlePlayerMonsterLists[1].Level		 = 1;
		this.battlePlayerMonsterLists[1].Hp			 = 520;
		this.battlePlayerMonsterLists[1].Attack		 = 280;
		this.battlePlayerMonsterLists[1].Recover	 = 80;
		this.battlePlayerMonsterLists[1].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[1].BattleSkillId = 0;
		this.battlePlayerMonsterLists[1].Fellow		 = false;

		this.battlePlayerMonsterLists[2] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[2].MonsterId   = 7;
		this.battlePlayerMonsterLists[2].Level		 = 1;
		this.battlePlayerMonsterLists[2].Hp			 = 460;
		this.battlePlayerMonsterLists[2].Attack		 = 300;
		this.battlePlayerMonsterLists[2].Recover	 = 80;
		this.battlePlayerMonsterLists[2].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[2].BattleSkillId = 0;
		this.battlePlayerMonsterLists[2].Fellow		 = false;

		this.battlePlayerMonsterLists[3] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[3].MonsterId   = 496;
		this.battlePlayerMonsterLists[3].Level		 = 1;
		this.battlePlayerMonsterLists[3].Hp			 = 250;
		this.battlePlayerMonsterLists[3].Attack		 = 180;
		this.battlePlayerMonsterLists[3].Recover	 = 40;
		this.battlePlayerMonsterLists[3].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[3].BattleSkillId = 56;
		this.battlePlayerMonsterLists[3].Fellow		 = false;

		this.battlePlayerMonsterLists[4] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[4].MonsterId   = 498;
		this.battlePlayerMonsterLists[4].Level		 = 1;
		this.battlePlayerMonsterLists[4].Hp			 = 250;
		this.battlePlayerMonsterLists[4].Attack		 = 110;
		this.battlePlayerMonsterLists[4].Recover	 = 60;
		this.battlePlayerMonsterLists[4].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[4].BattleSkillId = 31;
		this.battlePlayerMonsterLists[4].Fellow		 = false;
		

		// FixData runs on the literal values first; after that the slot's stats are replaced from
		// the master record for its MonsterId.
		for(int index = 0; index < this.battlePlayerMonsterLists.Length; index++) {
			this.battlePlayerMonsterLists[index].FixData();

			// 上記は直値！ 
			// 当初(Lv.1時)はオート、アクティブを持っていないが、
			// Lvが上がった時に獲得するもの(A04_TrainingGuideカテゴリ)を設定するように暫定対処
			// ※ただし、DB上は1～10を登録しているので、(0)に対処している部分がある。

			monsterMasterData mmd = masterDataManager.Instance.getMonsterMasterData( this.battlePlayerMonsterLists[index].MonsterId );
			// Level is forced to 1, and HP, attack and recover (from Magic) come from the master
			// record.
			this.battlePlayerMonsterLists[index].Level		 = 1;
			this.battlePlayerMonsterLists[index].Hp			 = mmd.Hp;
			this.battlePlayerMonsterLists[index].Attack		 = mmd.Attack;
			this.battlePlayerMonsterLists[index].Recover	 = mmd.Magic;
			this.battlePlayerMonsterLists[index].AutoSkillIds[0] = 0;		// 「0」を入れているのは、おそらく(Skill.Dat)で設定がないから？
			// Only slots 3 and 4 take their auto skill pair and action skill from master data;
			// slots 0–2 keep auto skill 0 and battle skill 0.
			if( index == 3 ) {
				this.battlePlayerMonsterLists[index].AutoSkillIds     = new int[] { mmd.AutoSkillId, mmd.AutoSkillId2 };
				this.battlePlayerMonsterLists[index].BattleSkillId    = mmd.ActionSkillId; // 56.炎パズルドロップ
			} else
			if( index == 4 ) {
				this.battlePlayerMonsterLists[index].AutoSkillIds     = new int[] { mmd.AutoSkillId, mmd.AutoSkillId2 };
				this.battlePlayerMonsterLists[index].BattleSkillId    = mmd.ActionSkillId; // 31.HP恒常回復
			}
		}
		
		// Field type, BGM, environment sound and boss BGM are fixed values rather than chosen per
		// battle.
		this.battleInfo.FieldType = 1; // 「GameManager.GetRandomField();」を毎回使用するのではなく、1(草原)に固定化
		this.battleInfo.Bgm = 2;				// BGMを固定化
		this.battleInfo.EnvironmentSound = 9;	// マップ環境音を固定化
		this.battleInfo.BossBgm = 1;
		// Four floors: the first three are type 1 and the last is type 2.
		this.battleInfo.FloorMax = 4;
		this.battleFloorLists = new BattleFloorList[this.battleInfo.FloorMax];

		this.battleFloorLists[0] = new BattleFloorList();
		this.battleFloorLists[0].FloorType = 1;
		this.battleFloorLists[1] = new BattleFloorList();
		this.battleFloorLists[1].FloorType = 1;
		this.battleFloorLists[2] = new BattleFloorList();
		this.battleFloorLists[2].FloorType = 1;
		this.battleFloorLists[3] = new BattleFloorList();
		this.battleFloorLists[3].FloorType = 2;

		// Six enemies placed by their Floor field: two on floor 1, two on floor 2, one on floor 3
		// and one on floor 4.
		this.battleEnemyLists = new BattleEnemyList[6];

		// ペット草(10)
		this.battleEnemyLists[0] = new BattleEnemyList();
		// Both floor 1 enemies have the same HP, attack, attack turns and scale and differ only in
		// MonsterId.
		this.battleEnemyLists[0].MonsterId         = 10;
		this.battleEnemyLists[0].Floor             = 1;
		this.battleEnemyLists[0].Level             = 1;
		this.battleEnemyLists[0].Hp                = 200;			
		this.battleEnemyLists[0].Attack            =  67;
		this.battleEnemyLists[0].Deffence          = 0;
		this.battleEnemyLists[0].FirstAttackTern   = 5;
		this.battleEnemyLists[0].AttackTern        = 5;
		this.battleEnemyLists[0].Scale             = 2;

		// フシー草(14)
		this.battleEnemyLists[1] = new BattleEnemyList();
		this.battleEnemyLists[1].MonsterId         = 14;
		this.battleEnemyLists[1].Floor             = 1;
		this.battleEnemyLists[1].Level             = 1;
		this.battleEnemyLists[1].Hp                = 200;			
		this.battleEnemyLists[1].Attack            =  67;
		this.battleEnemyLists[1].Deffence          = 0;
		this.battleEnemyLists[1].FirstAttackTern   = 5;
		this.battleEnemyLists[1].AttackTern        = 5;
		this.battleEnemyLists[1].Scale             = 2;

		// フユー(60)
		this.battleEnemyLists[2] = new BattleEnemyList();
		// Both floor 2 enemies also share every value except MonsterId, with a shorter first
		// attack turn and interval than floor 1.
		this.battleEnemyLists[2].MonsterId         = 60;
		this.battleEnemyLists[2].Floor             = 2;
		this.battleEnemyLists[2].Level             = 1;
		this.battleEnemyLists[2].Hp                = 300;			
		this.battleEnemyLists[2].Attack            =  77;
		this.battleEnemyLists[2].Deffence          = 0;
		this.battleEnemyLists[2].FirstAttackTern   = 3;
		this.battleEnemyLists[2].AttackTern        = 2;
		this.battleEnemyLists[2].Scale             = 2;										// 小さくはならない。0:ラージ、1:ノーマル、2:スモール

		// ペット草
		this.battleEnemyLists[3] = new BattleEnemyList();
		this.battleEnemyLists[3].MonsterId         = 62;
		this.battleEnemyLists[3].Floor             = 2;
		this.battleEnemyLists[3].Level             = 1;
		this.battleEnemyLists[3].Hp                = 300;			
		this.battleEnemyLists[3].Attack            =  77;
		this.battleEnemyLists[3].Deffence          = 0;
		this.battleEnemyLists[3].FirstAttackTern   = 3;
		this.battleEnemyLists[3].AttackTern        = 2;
		this.battleEnemyLists[3].Scale             = 2;

		// スパイシーモンキー
		this.battleEnemyLists[4] = new BattleEnemyList();
		// The floor 3 enemy has first attack turn 1 and a later interval of 6.
		this.battleEnemyLists[4].MonsterId         = 92;
		this.battleEnemyLists[4].Floor             = 3;
		this.battleEnemyLists[4].Level             = 1;
		this.battleEnemyLists[4].Hp                = 1200;			
		this.battleEnemyLists[4].Attack            =   400;
		this.battleEnemyLists[4].Deffence          =     0;
		this.battleEnemyLists[4].FirstAttackTern   =     1;
		this.battleEnemyLists[4].AttackTern        =     6;
		this.battleEnemyLists[4].Scale             =     2;
		
		// 悪魔の写し身
		this.battleEnemyLists[5] = new BattleEnemyList();
		// The floor 4 enemy has the largest HP and attack in this setup, and its Scale of 3
		// differs from the others' 2.
		this.battleEnemyLists[5].MonsterId         = 100;
		this.battleEnemyLists[5].Floor             = 4;
		this.battleEnemyLists[5].Level             = 1;
		this.battleEnemyLists[5].Hp                = 2300;			
		this.battleEnemyLists[5].Attack            =  450;
		this.battleEnemyLists[5].Deffence          = 0;
		this.battleEnemyLists[5].FirstAttackTern   = 1;
		this.battleEnemyLists[5].AttackTern        = 2;
		this.battleEnemyLists[5].Scale             = 3;								// 大きくせず、大デザインを使用。0:ラージ、1:ノーマル、2:スモール

		// FixData runs once per enemy after every field is set; the floor records get no FixData
		// call here.
		for(int index = 0; index < this.battleEnemyLists.Length; index++) {
			this.battleEnemyLists[index].FixData();
		}
	}


	/// <summary>
	/// デバッグ用バトルパラメータを生成する
	/// </summary>
	public void battleDebugData(int debugStageId)
	{
		// Fills floors and enemies first, then the player party; neither step reads what the other
		// writes.
		this.debugData(debugStageId);
		this.debugPlayerMonsterData();
	}


	/// <summary>
	/// デバッグ用バトルパラメータを生成する
	/// </summary>
	public void debugData(int debugStageId)
	{
		// Writes the given stage id back to the game manager, as setTutorial1Data does with 0.
		GameManager.instance.SelectStageId = debugStageId;
		
		// The dungeon id is fixed for debug battles.
		this.battleInfo.DungeonId = 36;

		//バトルの基本情報を設定
		this.battleInfo.Fluke = 0;
		this.battleInfo.PanelDiffic = 0;
		this.battleInfo.Lead1 = 0;
		this.battleInfo.Lead2 = 0;
		this.battleInfo.Lead3 = 0;
		this.battleInfo.LeadDownRate = 0;
		this.battleInfo.LeadStopChain = 0;
		this.battleInfo.BombRate = 0;
		// Every rate and lead value above is zeroed; only the clear border turn (5) and the floor
		// count (4) are non-zero.
		this.battleInfo.ClearBorderTurn = 5;
		this.battleInfo.AddExp = 0;
		this.battleInfo.AddMoney = 0;
		this.battleInfo.FloorMax = 4;
		// battleInfo.FixData runs after the values are set, as in UpdateForQuest.
		this.battleInfo.FixData();

		// 27 enemies are built against 4 floor records.
		this.battleFloorLists = new BattleFloorList[this.battleInfo.FloorMax];
		this.battleEnemyLists = new BattleEnemyList[27];

		// Every floor starts as type 1 with 100 floor exp; index 2 is then changed to type 3 with
		// two start messages, and index 3 to type 5.
		for(int counter = 0; counter < this.battleFloorLists.Length; counter++)
		{
			this.battleFloorLists[counter] = new BattleFloorList();
			this.battleFloorLists[counter].FloorType = 1;
			if(counter == 2)
			{
				this.battleFloorLists[counter].FloorType = 3;
				// Start messages are set here as message objects, while UpdateForQuest fills
				// message ids and name and text fields instead.
				BattleFloorMessage[] battleFloorMessage = new BattleFloorMessage[2];
				battleFloorMessage[0] = new BattleFloorMessage();
				battleFloorMessage[1] = new BattleFloorMessage();
				battleFloorMessage[0].Message = "aaaaaaaaaaaaaaaa";
				battleFloorMessage[1].Message = "bbbbbbbbbbbbbbbbb";
				this.battleFloorLists[counter].StartMessages = battleFloorMessage;
			}
			if(counter == 3)
			{
				this.battleFloorLists[counter].FloorType = 5;
			}

			this.battleFloorLists[counter].FloorExp = 100;
		}


		// Debug enemies use Floor values from 1 to 10. FirstAttackTern and Scale are not set for
		// them, so they keep whatever the BattleEnemyList constructor gives them.
		this.battleEnemyLists[0] = new BattleEnemyList();
		this.battleEnemyLists[0].MonsterId = 8;
		this.battleEnemyLists[0].Floor = 1;
		this.battleEnemyLists[0].Level = 1;
		this.battleEnemyLists[0].Hp = 350;
		this.battleEnemyLists[0].Attack = 300;
		this.battleEnemyLists[0].Deffence = 0;
		this.battleEnemyLists[0].StateDef = 0;
		this.battleEnemyLists[0].AttackTern = 2;
		this.battleEnemyLists[0].DropMonsterId = 0;
		// This is the only debug enemy with a gold drop; every other one drops its own monster id
		// and no gold.
		this.battleEnemyLists[0].DropGold = 1;
		
		this.battleEnemyLists[1] = new BattleEnemyList();
		this.battleEnemyLists[1].MonsterId = 1;
		this.battleEnemyLists[1].Floor = 1;
		this.battleEnemyLists[1].Level = 1;
		this.battleEnemyLists[1].Hp = 700;
		this.battleEnemyLists[1].Attack = 500;
		this.battleEnemyLists[1].Deffence = 0;
		this.battleEnemyLists[1].StateDef = 0;
		this.battleEnemyLists[1].AttackTern = 1;
		this.battleEnemyLists[1].DropMonsterId = 1;
		this.battleEnemyLists[1].DropGold = 0;
		
		this.battleEnemyLists[2] = new BattleEnemyList();
		this.battleEnemyLists[2].MonsterId = 9;
		this.battleEnemyLists[2].Floor = 1;
		this.battleEnemyLists[2].Level = 1;
		this.battleEnemyLists[2].Hp = 8000;
		this.battleEnemyLists[2].Attack = 450;
		this.battleEnemyLists[2].Deffence = 0;
		this.battleEnemyLists[2].StateDef = 0;
		this.battleEnemyLists[2].AttackTern = 2;
		this.battleEnemyLists[2].DropMonsterId = 9;
		this.battleEnemyLists[2].DropGold = 0;
		
		this.battleEnemyLists[3] = new BattleEnemyList();
		this.battleEnemyLists[3].MonsterId = 9;
		this.battleEnemyLists[3].Floor = 2;
		this.battleEnemyLists[3].Level = 1;
		this.battleEnemyLists[3].Hp = 8000;
		this.battleEnemyLists[3].Attack = 450;
		this.battleEnemyLists[3].Deffence = 0;
		this.battleEnemyLists[3].StateDef = 0;
		this.battleEnemyLists[3].AttackTern = 2;
		this.battleEnemyLists[3].DropMonsterId = 9;
		this.battleEnemyLists[3].DropGold = 0;
		
		this.battleEnemyLists[4] = new BattleEnemyList();
		this.battleEnemyLists[4].MonsterId = 2;
		this.battleEnemyLists[4].Floor = 3;
		this.battleEnemyLists[4].Level = 1;
		this.battleEnemyLists[4].Hp = 23000;
		this.battleEnemyLists[4].Attack = 950;
		this.battleEnemyLists[4].Deffence = 0;
		this.battleEnemyLists[4].StateDef = 0;
		this.battleEnemyLists[4].AttackTern = 3;
		this.battleEnemyLists[4].DropMonsterId = 2;
		this.battleEnemyLists[4].DropGold = 0;
		
		this.battleEnemyLists[5] = new BattleEnemyList();
		this.battleEnemyLists[5].MonsterId = 11;
		this.battleEnemyLists[5].Floor = 4;
		this.battleEnemyLists[5].Level = 1;
		this.battleEnemyLists[5].Hp = 30000;
		this.battleEnemyLists[5].Attack = 600;
		this.battleEnemyLists[5].Deffence = 0;
		this.battleEnemyLists[5].StateDef = 0;
		this.battleEnemyLists[5].AttackTern = 1;
		this.battleEnemyLists[5].DropMonsterId = 11;
		this.battleEnemyLists[5].DropGold = 0;


		this.battleEnemyLists[6] = new BattleEnemyList();
		this.battleEnemyLists[6].MonsterId = 1;
		this.battleEnemyLists[6].Floor = 5;
		this.battleEnemyLists[6].Level = 1;
		this.battleEnemyLists[6].Hp = 7000;
		this.battleEnemyLists[6].Attack = 500;
		this.battleEnemyLists[6].Deffence = 0;
		this.battleEnemyLists[6].StateDef = 0;
		this.battleEnemyLists[6].AttackTern = 1;
		this.battleEnemyLists[6].DropMonsterId = 1;
		this.battleEnemyLists[6].DropGold = 0;
		
		this.battleEnemyLists[7] = new BattleEnemyList();
		this.battleEnemyLists[7].MonsterId = 20;
		this.battleEnemyLists[7].Floor = 5;
		this.battleEnemyLists[7].Level = 1;
		this.battleEnemyLists[7].Hp = 16000;
		this.battleEnemyLists[7].Attack = 900;
		this.battleEnemyLists[7].Deffence = 0;
		this.battleEnemyLists[7].StateDef = 0;
		this.battleEnemyLists[7].AttackTern = 2;
		this.battleEnemyLists[7].DropMonsterId = 20;
		this.battleEnemyLists[7].DropGold = 0;
		
		// Enemies 8 to 13 are six identical copies of monster 8 on floor 6.
		this.battleEnemyLists[8] = new BattleEnemyList();
		this.battleEnemyLists[8].MonsterId = 8;
		this.battleEnemyLists[8].Floor = 6;
		this.battleEnemyLists[8].Level = 1;
		this.battleEnemyLists[8].Hp = 3500;
		this.battleEnemyLists[8].Attack = 300;
		this.battleEnemyLists[8].Deffence = 0;
		this.battleEnemyLists[8].StateDef = 0;
		this.battleEnemyLists[8].AttackTern = 2;
		this.battleEnemyLists[8].DropMonsterId = 8;
		this.battleEnemyLists[8].DropGold = 0;
		
		this.battleEnemyLists[9] = new BattleEnemyList();
		this.battleEnemyLists[9].MonsterId = 8;
		this.battleEnemyLists[9].Floor = 6;
		this.battleEnemyLists[9].Level = 1;
		this.battleEnemyLists[9].Hp = 3500;
		this.battleEnemyLists[9].Attack = 300;
		this.battleEnemyLists[9].Deffence = 0;
		this.battleEnemyLists[9].StateDef = 0;
		this.battleEnemyLists[9].AttackTern = 2;
		this.battleEnemyLists[9].DropMonsterId = 8;
		this.battleEnemyLists[9].DropGold = 0;
		
		this.battleEnemyLists[10] = new BattleEnemyList();
		this.battleEnemyLists[10].MonsterId = 8;
		this.battleEnemyLists[10].Floor = 6;
		this.battleEnemyLists[10].Level = 1;
		this.battleEnemyLists[10].Hp = 3500;
		this.battleEnemyLists[10].Attack = 300;
		this.battleEnemyLists[10].Deffence = 0;
		this.battleEnemyLists[10].StateDef = 0;
		this.battleEnemyLists[10].AttackTern = 2;
		this.battleEnemyLists[10].DropMonsterId = 8;
		this.battleEnemyLists[10].DropGold = 0;
		
		this.battleEnemyLists[11] = new BattleEnemyList();
		this.battleEnemyLists[11].MonsterId = 8;
		this.battleEnemyLists[11].Floor = 6;
		this.battleEnemyLists[11].Level = 1;
		this.battleEnemyLists[11].Hp = 3500;
		this.battleEnemyLists[11].Attack = 300;
		this.battleEnemyLists[11].Deffence = 0;
		this.battleEnemyLists[11].StateDef = 0;
		this.battleEnemyLists[11].AttackTern = 2;
		this.battleEnemyLists[11].DropMonsterId = 8;
		this.battleEnemyLists[11].DropGold = 0;
		
		this.battleEnemyLists[12] = new BattleEnemyList();
		this.battleEnemyLists[12].MonsterId = 8;
		this.battleEnemyLists[12].Floor = 6;
		this.battleEnemyLists[12].Level = 1;
		this.battleEnemyLists[12].Hp = 3500;
		this.battleEnemyLists[12].Attack = 300;
		this.battleEnemyLists[12].Deffence = 0;
		this.battleEnemyLists[12].StateDef = 0;
		this.battleEnemyLists[12].AttackTern = 2;
		this.battleEnemyLists[12].DropMonsterId = 8;
		this.battleEnemyLists[12].DropGold = 0;
		
		this.battleEnemyLists[13] = new BattleEnemyList();
		this.battleEnemyLists[13].MonsterId = 8;
		this.battleEnemyLists[13].Floor = 6;
		this.battleEnemyLists[13].Level = 1;
		this.battleEnemyLists[13].Hp = 3500;
		this.battleEnemyLists[13].Attack = 300;
		this.battleEnemyLists[13].Deffence = 0;
		this.battleEnemyLists[13].StateDef = 0;
		this.battleEnemyLists[13].AttackTern = 2;
		this.battleEnemyLists[13].DropMonsterId = 8;
		this.battleEnemyLists[13].DropGold = 0;
		
		this.battleEnemyLists[14] = new BattleEnemyList();
		this.battleEnemyLists[14].MonsterId = 2;
		this.battleEnemyLists[14].Floor = 7;
		this.battleEnemyLists[14].Level = 1;
		this.battleEnemyLists[14].Hp = 23000;
		this.battleEnemyLists[14].Attack = 950;
		this.battleEnemyLists[14].Deffence = 0;
		this.battleEnemyLists[14].StateDef = 0;
		this.battleEnemyLists[14].AttackTern = 3;
		this.battleEnemyLists[14].DropMonsterId = 2;
		this.battleEnemyLists[14].DropGold = 0;
		
		this.battleEnemyLists[15] = new BattleEnemyList();
		this.battleEnemyLists[15].MonsterId = 11;
		this.battleEnemyLists[15].Floor = 7;
		this.battleEnemyLists[15].Level = 1;
		this.battleEnemyLists[15].Hp = 30000;
		this.battleEnemyLists[15].Attack = 600;
		this.battleEnemyLists[15].Deffence = 0;
		this.battleEnemyLists[15].StateDef = 0;
		this.battleEnemyLists[15].AttackTern = 1;
		this.battleEnemyLists[15].DropMonsterId = 11;
		this.battleEnemyLists[15].DropGold = 0;
		
		this.battleEnemyLists[16] = new BattleEnemyList();
		this.battleEnemyLists[16].MonsterId = 20;
		this.battleEnemyLists[16].Floor = 8;
		this.battleEnemyLists[16].Level = 1;
		this.battleEnemyLists[16].Hp = 16000;
		this.battleEnemyLists[16].Attack = 900;
		this.battleEnemyLists[16].Deffence = 0;
		this.battleEnemyLists[16].StateDef = 0;
		this.battleEnemyLists[16].AttackTern = 2;
		this.battleEnemyLists[16].DropMonsterId = 20;
		this.battleEnemyLists[16].DropGold = 0;
		
		this.battleEnemyLists[17] = new BattleEnemyList();
		this.battleEnemyLists[17].MonsterId = 20;
		this.battleEnemyLists[17].Floor = 8;
		this.battleEnemyLists[17].Level = 1;
		this.battleEnemyLists[17].Hp = 16000;
		this.battleEnemyLists[17].Attack = 900;
		this.battleEnemyLists[17].Deffence = 0;
		this.battleEnemyLists[17].StateDef = 0;
		this.battleEnemyLists[17].AttackTern = 2;
		this.battleEnemyLists[17].DropMonsterId = 20;
		this.battleEnemyLists[17].DropGold = 0;
		
		this.battleEnemyLists[18] = new BattleEnemyList();
		this.battleEnemyLists[18].MonsterId = 11;
		this.battleEnemyLists[18].Floor = 9;
		this.battleEnemyLists[18].Level = 1;
		this.battleEnemyLists[18].Hp = 30000;
		this.battleEnemyLists[18].Attack = 600;
		this.battleEnemyLists[18].Deffence = 0;
		this.battleEnemyLists[18].StateDef = 0;
		this.battleEnemyLists[18].AttackTern = 1;
		this.battleEnemyLists[18].DropMonsterId = 11;
		this.battleEnemyLists[18].DropGold = 0;
		
		this.battleEnemyLists[19] = new BattleEnemyList();
		this.battleEnemyLists[19].MonsterId = 2;
		this.battleEnemyLists[19].Floor = 9;
		this.battleEnemyLists[19].Level = 1;
		this.battleEnemyLists[19].Hp = 23000;
		this.battleEnemyLists[19].Attack = 950;
		this.battleEnemyLists[19].Deffence = 0;
		this.battleEnemyLists[19].StateDef = 0;
		this.battleEnemyLists[19].AttackTern = 3;
		this.battleEnemyLists[19].DropMonsterId = 2;
		this.battleEnemyLists[19].DropGold = 0;
		
		this.battleEnemyLists[20] = new BattleEnemyList();
		this.battleEnemyLists[20].MonsterId = 11;
		this.battleEnemyLists[20].Floor = 9;
		this.battleEnemyLists[20].Level = 1;
		this.battleEnemyLists[20].Hp = 30000;
		this.battleEnemyLists[20].Attack = 600;
		this.battleEnemyLists[20].Deffence = 0;
		this.battleEnemyLists[20].StateDef = 0;
		this.battleEnemyLists[20].AttackTern = 1;
		this.battleEnemyLists[20].DropMonsterId = 11;
		this.battleEnemyLists[20].DropGold = 0;
		
		// Floor 10 holds six enemies (21 to 26), the only ones in this set with non-zero defence.
		this.battleEnemyLists[21] = new BattleEnemyList();
		this.battleEnemyLists[21].MonsterId = 22;
		this.battleEnemyLists[21].Floor = 10;
		this.battleEnemyLists[21].Level = 1;
		this.battleEnemyLists[21].Hp = 80000;
		this.battleEnemyLists[21].Attack = 1500;
		this.battleEnemyLists[21].Deffence = 200;
		this.battleEnemyLists[21].StateDef = 0;
		this.battleEnemyLists[21].AttackTern = 2;
		this.battleEnemyLists[21].DropMonsterId = 22;
		this.battleEnemyLists[21].DropGold = 0;
		
		this.battleEnemyLists[22] = new BattleEnemyList();
		this.battleEnemyLists[22].MonsterId = 23;
		this.battleEnemyLists[22].Floor = 10;
		this.battleEnemyLists[22].Level = 1;
		this.battleEnemyLists[22].Hp = 80000;
		this.battleEnemyLists[22].Attack = 1800;
		this.battleEnemyLists[22].Deffence = 250;
		this.battleEnemyLists[22].StateDef = 0;
		this.battleEnemyLists[22].AttackTern = 2;
		this.battleEnemyLists[22].DropMonsterId = 23;
		this.battleEnemyLists[22].DropGold = 0;
		
		this.battleEnemyLists[23] = new BattleEnemyList();
		this.battleEnemyLists[23].MonsterId = 12;
		this.battleEnemyLists[23].Floor = 10;
		this.battleEnemyLists[23].Level = 1;
		this.battleEnemyLists[23].Hp = 40000;
		this.battleEnemyLists[23].Attack = 1300;
		this.battleEnemyLists[23].Deffence = 300;
		this.battleEnemyLists[23].StateDef = 0;
		this.battleEnemyLists[23].AttackTern = 1;
		this.battleEnemyLists[23].DropMonsterId = 12;
		this.battleEnemyLists[23].DropGold = 0;
		
		this.battleEnemyLists[24] = new BattleEnemyList();
		this.battleEnemyLists[24].MonsterId = 12;
		this.battleEnemyLists[24].Floor = 10;
		this.battleEnemyLists[24].Level = 1;
		this.battleEnemyLists[24].Hp = 40000;
		this.battleEnemyLists[24].Attack = 1300;
		this.battleEnemyLists[24].Deffence = 300;
		this.battleEnemyLists[24].StateDef = 0;
		this.battleEnemyLists[24].AttackTern = 1;
		this.battleEnemyLists[24].DropMonsterId = 12;
		this.battleEnemyLists[24].DropGold = 0;
		
		this.battleEnemyLists[25] = new BattleEnemyList();
		this.battleEnemyLists[25].MonsterId = 7;
		this.battleEnemyLists[25].Floor = 10;
		this.battleEnemyLists[25].Level = 1;
		this.battleEnemyLists[25].Hp = 80000;
		this.battleEnemyLists[25].Attack = 1600;
		this.battleEnemyLists[25].Deffence = 400;
		this.battleEnemyLists[25].StateDef = 0;
		this.battleEnemyLists[25].AttackTern = 1;
		this.battleEnemyLists[25].DropMonsterId = 7;
		this.battleEnemyLists[25].DropGold = 0;
		
		this.battleEnemyLists[26] = new BattleEnemyList();
		this.battleEnemyLists[26].MonsterId = 3;
		this.battleEnemyLists[26].Floor = 10;
		this.battleEnemyLists[26].Level = 1;
		this.battleEnemyLists[26].Hp = 80000;
		this.battleEnemyLists[26].Attack = 3000;
		this.battleEnemyLists[26].Deffence = 400;
		this.battleEnemyLists[26].StateDef = 0;
		this.battleEnemyLists[26].AttackTern = 3;
		this.battleEnemyLists[26].DropMonsterId = 3;
		this.battleEnemyLists[26].DropGold = 0;
		

		// Enemies get FixData only after all 27 are built; the floor records get none here.
		for(int counter = 0; counter < this.battleEnemyLists.Length; counter++)
		{
			this.battleEnemyLists[counter].FixData();
		}
	}


	/// <summary>
	/// デバッグ用プレイヤーモンスターパラメータを生成する
	/// </summary>
	public void debugPlayerMonsterData()
	{
		// Six party slots, all with HP 1000 and recover 50; attack varies from slot to slot.
		this.battlePlayerMonsterLists = new BattlePlayerMonsterList[6];

		this.battlePlayerMonsterLists[0] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[0].MonsterId   = 11;
		this.battlePlayerMonsterLists[0].Level		 = 1;
		this.battlePlayerMonsterLists[0].Hp			 = 1000;
		this.battlePlayerMonsterLists[0].Attack		 = 1000;
		this.battlePlayerMonsterLists[0].Recover	 = 50;
		this.battlePlayerMonsterLists[0].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[0].BattleSkillId = 0;
		this.battlePlayerMonsterLists[0].Fellow		 = false;

		this.battlePlayerMonsterLists[1] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[1].MonsterId   = 2;
		this.battlePlayerMonsterLists[1].Level		 = 1;
		this.battlePlayerMonsterLists[1].Hp			 = 1000;
		this.battlePlayerMonsterLists[1].Attack		 = 1500;
		this.battlePlayerMonsterLists[1].Recover	 = 50;
		this.battlePlayerMonsterLists[1].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[1].BattleSkillId = 0;
		this.battlePlayerMonsterLists[1].Fellow		 = false;

		this.battlePlayerMonsterLists[2] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[2].MonsterId   = 5;
		this.battlePlayerMonsterLists[2].Level		 = 1;
		this.battlePlayerMonsterLists[2].Hp			 = 1000;
		this.battlePlayerMonsterLists[2].Attack		 = 2000;
		this.battlePlayerMonsterLists[2].Recover	 = 50;
		this.battlePlayerMonsterLists[2].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[2].BattleSkillId = 0;
		this.battlePlayerMonsterLists[2].Fellow		 = false;

		this.battlePlayerMonsterLists[3] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[3].MonsterId   = 3;
		this.battlePlayerMonsterLists[3].Level		 = 1;
		this.battlePlayerMonsterLists[3].Hp			 = 1000;
		this.battlePlayerMonsterLists[3].Attack		 = 2500;
		this.battlePlayerMonsterLists[3].Recover	 = 50;
		this.battlePlayerMonsterLists[3].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[3].BattleSkillId = 0;
		this.battlePlayerMonsterLists[3].Fellow		 = false;

		this.battlePlayerMonsterLists[4] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[4].MonsterId   = 8;
		this.battlePlayerMonsterLists[4].Level		 = 1;
		this.battlePlayerMonsterLists[4].Hp			 = 1000;
		this.battlePlayerMonsterLists[4].Attack		 = 1000;
		this.battlePlayerMonsterLists[4].Recover	 = 50;
		this.battlePlayerMonsterLists[4].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[4].BattleSkillId = 0;
		this.battlePlayerMonsterLists[4].Fellow		 = false;

		this.battlePlayerMonsterLists[5] = new BattlePlayerMonsterList();
		this.battlePlayerMonsterLists[5].MonsterId   = 1;
		this.battlePlayerMonsterLists[5].Level		 = 1;
		this.battlePlayerMonsterLists[5].Hp			 = 1000;
		this.battlePlayerMonsterLists[5].Attack		 = 1500;
		this.battlePlayerMonsterLists[5].Recover	 = 50;
		this.battlePlayerMonsterLists[5].AutoSkillIds[0] = 0;
		this.battlePlayerMonsterLists[5].BattleSkillId = 0;
		// Only this last slot is marked as a fellow.
		this.battlePlayerMonsterLists[5].Fellow		 = true;

		// FixData runs on each slot only after all six are filled.
		for(int counter = 0; counter < this.battlePlayerMonsterLists.Length; counter++)
		{
			this.battlePlayerMonsterLists[counter].FixData();
		}

	}
}
