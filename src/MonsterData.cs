/*
 * Holds the state of one owned monster and mirrors most of its values onto an on-screen icon
 * component, `GUIListPartMonster`, taken from the prefab assigned through `MonsterPrefab`.
 * Assigning the prefab only fetches that component and pushes nothing, so values take effect on
 * the icon only when set after the prefab is attached. `MonsterParameter` builds static
 * per-species data from the master data manager and classifies how the species evolves.
 * `MonsterParty` sums master-data costs over a list of `MonsterData` and compares the sum with the
 * user's party cost cap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//--------------------------.-
//		Monsterデータ関連
//----------------.-

[System.Serializable]
public class MonsterData
{
    /// <summary>
    /// Plain public field with no backing property, so it never reaches the icon.
    /// </summary>
    public int uniqueID;			// CSV読み込み用
	

	///////////////////////////////////////////////////
	///     プロパティ
	
	private int monsterId_ = -1;			// モンスターID
	/// <summary>
	/// Unlike most numeric properties below, the id is only stored and is never forwarded to the
	/// icon.
	/// </summary>
	public int monsterId
	{
		get { return this.monsterId_; }
		set { this.monsterId_ = value; }
	}
	
	private int exp_ = -1;				// 経験値
	public int exp
	{
		get { return this.exp_; }
		set { this.exp_ = value; }
	}
	
	private int level_ = -1;				// レベル
	public int level
	{
		get { return this.level_; }
		// Stores the value first, then copies it to the attached icon if there is one; a level set
		// before `MonsterPrefab` is assigned stays only here.
		set {
			this.level_ = value;
			if( this.partMonster != null )
				this.partMonster.level = value;
		}
	}
	
	private int hp_ = -1;					// HP
	public int hp
	{
		set {
			this.hp_ = value;
			if( this.partMonster != null )
				this.partMonster.hp = value;
		}		
		get { return this.hp_; }
	}
	
	private int mp_ = -1;					// MP
	public int mp
	{
		set {
			this.mp_ = value;
			if( this.partMonster != null )
				this.partMonster.mp = value;
		}		
		get { return this.mp_; }
	}
	
	private int price_ = -1;				// 換金
	public int price
	{
		set {
			this.price_ = value;
			if( this.partMonster != null )
				this.partMonster.price = value;
		}		
		get { return this.price_; }
	}
	
	/// <summary>
	/// Has no initializer, so it starts at 0 while the other numeric fields start at -1.
	/// </summary>
	private int plus_;					// 拡張度
	public int plus
	{
		set {
			this.plus_ = value;
			if( this.partMonster != null )
				this.partMonster.plus = value;
		}		
		get { return this.plus_; }
	}
	
	private int cost_ = -1;				// コスト
	public int cost
	{
		set {
			this.cost_ = value;
			if( this.partMonster != null )
				this.partMonster.cost = value;
		}				
		get { return this.cost_; }
	}
	
	private int attack_ = -1;				// 攻撃力
	public int attack
	{
		get { return this.attack_; }
		set {
			this.attack_ = value;
			if( this.partMonster != null )
				this.partMonster.attack = value;
		}
	}
	
	private int skillType_ = -1;			// スキル
	public int skillType
	{
		// Forwards to the icon's `skill` member, not to a member named `skillType`.
		set {
			this.skillType_ = value;
			if( this.partMonster != null )
				this.partMonster.skill = value;
		}		
		get { return this.skillType_; }
	}
	
	private int attr_ = -1;				// 属性
	public int attr
	{
		// Only stored; no icon update happens, so the equality check has no visible effect.
		set {
			if( value != this.attr_ )
			{
				this.attr_ = value;
			}
		}		
		get { return this.attr_; }
	}
	
	private int rarity_ = -1;				// レアリティ
	public int rarity 
	{
		set {
			this.rarity_ = value;
			if( this.partMonster != null )
				this.partMonster.rarity = value;
		}		
		get { return this.rarity_; }
	}
	
	private int race_ = -1;				// しゅぞく
	public int race 
	{
		set {
			this.race_ = value;
			if( this.partMonster != null )
				this.partMonster.race = value;
		}		
		get { return this.race_; }
	}
	
	private bool dimmedMonster_;
	public bool dimmedMonster
	{
		// Unlike the flags below, this setter calls `SetDimmed` on every assignment, even when the
		// value is unchanged.
		set {
			
			if( value == true )
			{
				dimmedMonster_ = true;
				if( this.partMonster != null )
					this.partMonster.SetDimmed( true );
			}
			else if( value == false )
			{
				dimmedMonster_ = false;
				if( this.partMonster != null )
					this.partMonster.SetDimmed( false );
			}
		}		
		get { return this.dimmedMonster_; }
	}
	
	private bool newMonster_;			// NEW
	public bool newMonster
	{
		// Forwards only when the value changes. If the icon is attached after this flag was set,
		// assigning the same value again will not push it to the icon. Every change-guarded flag
		// below works the same way.
		set {
			if( value != this.newMonster_ )
			{
				this.newMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.newMonster = value;
			}
		}		
		get { return this.newMonster_; }
	}
	
	private bool sameSkill_;			// 同じスキルか
	public bool sameSkill
	{
		set {
			if( value != this.sameSkill_ )
			{
				this.sameSkill_ = value;
				if( this.partMonster != null )
					this.partMonster.sameSkill = value;
			}
		}		
		get { return this.sameSkill_; }
	}
	
	private bool recoverSkill_;			// かいふく
	public bool recoverSkill
	{
		set {
			if( value != this.recoverSkill_ )
			{
				this.recoverSkill_ = value;
				if( this.partMonster != null )
					this.partMonster.recoverSkill = value;
			}
		}		
		get { return this.recoverSkill_; }
	}
	
	private bool trgSkillEvolve_;			// 特技進化
	public bool trgSkillEvolve
	{
		set {
			if( value != this.trgSkillEvolve_ )
			{
				this.trgSkillEvolve_ = value;
				if( this.partMonster != null )
					this.partMonster.trgSkillEvolve = value;
			}
		}		
		get { return this.trgSkillEvolve_; }
	}
	
	private bool evolveMax_;				// 進化MAX
	public bool evolveMax
	{
		set {
			if( value != this.evolveMax_ )
			{
				this.evolveMax_ = value;
				if( this.partMonster != null )
					this.partMonster.evolveMax = value;
			}
		}		
		get { return this.evolveMax_; }
	}
	
	
	private bool enhanceMax_;				// ビルドMAX
	public bool enhanceMax
	{
		set {
			if( value != this.enhanceMax_ )
			{
				this.enhanceMax_ = value;
				if( this.partMonster != null )
					this.partMonster.enhanceMax = value;
			}
		}		
		get { return this.enhanceMax_; }
	}
	
	private bool nikotamaDisable_;			// ニコタマ無効化
	public bool nikotamaDisable
	{
		set {
			if( value != this.nikotamaDisable_ )
			{
				this.nikotamaDisable_ = value;
				if( this.partMonster != null )
					this.partMonster.nikotamaDisable = value;
			}
		}		
		get { return this.nikotamaDisable_; }
	}
	
	// 闘技場用
	private bool colosseumMonster_;			// 闘技場用モンスター
	/// <summary>
	/// Change-guarded but never forwarded, so the icon has no copy of this flag.
	/// </summary>
	public bool colosseumMonster
	{
		set {
			if( value != this.colosseumMonster_ )
			{
				this.colosseumMonster_ = value;
			}
		}		
		get { return this.colosseumMonster_; }
	}
	
	// 数字
	private int numberSelect_ = -1;		// 数字
	/// <summary>
	/// Starts at -1, so the first assignment of any other value is forwarded to the icon.
	/// </summary>
	public int numberSelect
	{
		set {
			if( value != this.numberSelect_ )
			{
				this.numberSelect_ = value;
				if( this.partMonster != null )
					this.partMonster.numberSelect = value;
			}
		}		
		get { return this.numberSelect_; }
	}

	private bool lockMonster_;					// Lock
	public bool lockMonster
	{
		set {
			if( value != this.lockMonster_ )
			{
				this.lockMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.lockMonster = value;
			}
		}		
		get { return this.lockMonster_; }
	}
	
	private bool sellMonster_;					// Sell
	public bool sellMonster
	{
		set {
			if( value != this.sellMonster_ )
			{
				this.sellMonster_ = value;
				if( this.partMonster != null )
				    this.partMonster.sellMonster = value;
			}
		}		
		get { return this.sellMonster_; }
	}
	
	private bool mplusMonster_;					// M+
	public bool mplusMonster
	{
		set {
			if( value != this.mplusMonster_ )
			{
				this.mplusMonster_ = value;
				if( this.partMonster != null )
				    this.partMonster.mplusMonster = value;
			}
		}		
		get { return this.mplusMonster_; }
	}
	
	private bool favoriteMonster_;				// Favorite
	public bool favoriteMonster
	{
		set {
			if( value != this.favoriteMonster_ )
			{
				this.favoriteMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.favoriteMonster = value;
			}
		}		
		get { return this.favoriteMonster_; }
	}

	private bool inuseMonster_;					// 使用中
	public bool inuseMonster
	{
		set {
			if( value != this.inuseMonster_ )
			{
				this.inuseMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.inuseMonster = value;
			}
		}		
		get { return this.inuseMonster_; }
	}
	
	private bool useMonster_;					// 使用済
	public bool useMonster
	{
		set {
			if( value != this.useMonster_ )
			{
				this.useMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.useMonster = value;
			}
		}		
		get { return this.useMonster_; }
	}
	
	private bool inPartyMonster_;				// パーティー内
	public bool inPartyMonster
	{
		set {
			if( value != this.inPartyMonster_ )
			{
				this.inPartyMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.inPartyMonster = value;
			}
		}		
		get { return this.inPartyMonster_; }
	}
	
	private int recover_ = -1;							// かいふく役
	/// <summary>
	/// From here through `healingSkillType`, the values are plain stored fields with no icon
	/// forwarding.
	/// </summary>
	public int recover
	{
		set { this.recover_ = value; }		
		get { return this.recover_; }
	}

	private int autoSkillId_ = -1;						// 必ず発動するか
	public int autoSkillId
	{
		set { this.autoSkillId_ = value; }		
		get { return this.autoSkillId_; }
	}
	
	private int autoSkillId2_ = -1;						// 計画の先読みとか
	public int autoSkillId2
	{
		set { this.autoSkillId2_ = value; }		
		get { return this.autoSkillId2_; }
	}
	
	private int puzzleSkillId_ = -1;						// パズルスキルID
	public int puzzleSkillId
	{
		set { this.puzzleSkillId_ = value; }		
		get { return this.puzzleSkillId_; }
	}
	
	private int skillId_ = -1;							// スキルID
	public int skillId
	{
		set { skillId_ = value; }
		get { return skillId_; }
	}
	
	private int skillPoint_ = -1;							// スキルポイント
	public int skillPoint
	{
		set { skillPoint_ = value; }
		get { return skillPoint_; }
	}
	
	private int skillLv_ = -1;							// スキルレベル
	public int skillLv
	{
		set { skillLv_ = value; }
		get { return skillLv_; }
	}
	/// <summary>
	/// Initialized explicitly to false, which is the same as the bool default.
	/// </summary>
	private bool lvMax_ = false;							// レベルMax
	public bool lvMax
	{
		set { lvMax_ = value; }
		get { return lvMax_; }
	}

	private bool isNikotama_ = false;						// ニコタマ対象モンスター
	public bool isNikotama
	{
		set { isNikotama_ = value; }
		get { return isNikotama_; }
	}
	private bool isEvolutionFuture_ = false;			// 進化先MAXフラグ
	public bool isEvolutionFuture
	{
		set { isEvolutionFuture_ = value; }
		get { return isEvolutionFuture_; }
	}
	
	private int autoSkillType_ = -1;						// 自動発動スキルタイプ
	public int autoSkillType
	{
		set { autoSkillType_ = value; }
		get { return autoSkillType_; }
	}
	
	private int actionSkillType_ = -1;						// 能動スキルタイプ
	public int actionSkillType
	{
		set { actionSkillType_ = value; }
		get { return actionSkillType_; }
	}
	
	private int healingSkillType_ = -1;						// 回復スキルタイプ
	public int healingSkillType
	{
		set { healingSkillType_ = value; }
		get { return healingSkillType_; }
	}
	
	/////////////
	private bool partyMonster_;					// 初期または選択したパーティーに登録されているか？
	/// <summary>
	/// The party membership flags are each mirrored to the icon under the same member name, and
	/// only on change.
	/// </summary>
	public bool partyMonster
	{
		set {
			if( value != this.partyMonster_ )
			{
				this.partyMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.partyMonster = value;
			}
		}		
		get { return this.partyMonster_; }
	}
	
	
	private bool partyEndlessMonster_;			// 初期または選択したパーティーに登録されているか？
	public bool partyEndlessMonster
	{
		set {
			if( value != this.partyEndlessMonster_ )
			{
				this.partyEndlessMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.partyEndlessMonster = value;
			}
		}		
		get { return this.partyEndlessMonster_; }
	}
	
	private bool partyAtackMonster_;			// 初期または選択した攻撃パーティーに登録されているか？
	public bool partyAtackMonster
	{
		set {
			if( value != this.partyAtackMonster_ )
			{
				this.partyAtackMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.partyAtackMonster = value;
			}
		}		
		get { return this.partyAtackMonster_; }
	}
	
	private bool partyDefenceMonster_;			// 初期または選択した守備パーティーに登録されているか？
	public bool partyDefenceMonster
	{
		set {
			if( value != this.partyDefenceMonster_ )
			{
				this.partyDefenceMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.partyDefenceMonster = value;
			}
		}		
		get { return this.partyDefenceMonster_; }
	}
	
	/// <summary>
	/// The explicit `false` matches the default of the other party flags.
	/// </summary>
	private bool partyColossMonster_=false;		// 初期または選択した戦闘パーティーに登録されているか？
	public bool partyColossMonster
	{
		set {
			if( value != this.partyColossMonster_ )
			{
				this.partyColossMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.partyColossMonster = value;
			}
		}		
		get { return this.partyColossMonster_; }
	}
	
	/////////////
	private int sortTemp0_ = -1;			// モンスター詳細一覧のソート用
	/// <summary>
	/// Stored only; nothing in this class reads it.
	/// </summary>
	public int sortTemp0
	{
		set { this.sortTemp0_ = value; }
		get { return this.sortTemp0_; }
	}
	
	private bool evolutionMaterialMonster_;		// 進化素材一覧登録素材か
	public bool evolutionMaterialMonster
	{
		set {
			if( value != this.evolutionMaterialMonster_ )
			{
				this.evolutionMaterialMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.evolutionMaterialMonster = value;
			}
		}		
		get { return this.evolutionMaterialMonster_; }
	}
	
	private bool skillMaterialMonster_;		// 特技進化素材一覧登録素材か
	public bool skillMaterialMonster
	{
		set {
			if( value != this.skillMaterialMonster_ )
			{
				this.skillMaterialMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.skillMaterialMonster = value;
			}
		}		
		get { return this.skillMaterialMonster_; }
	}
	
	private bool tribeEvolutionMaterialMonster_;		// 種族がマテリアルモンスターか
	public bool tribeEvolutionMaterialMonster
	{
		set {
			if( value != this.tribeEvolutionMaterialMonster_ )
			{
				this.tribeEvolutionMaterialMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.tribeEvolutionMaterialMonster = value;
			}
		}		
		get { return this.tribeEvolutionMaterialMonster_; }
	}
	
	private bool confirmationMaterialMonster_;	// 確認用素材(弱点)か
	public bool confirmationMaterialMonster
	{
		set {
			if( value != this.confirmationMaterialMonster_ )
			{
				this.confirmationMaterialMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.confirmationMaterialMonster = value;
			}
		}		
		get { return this.confirmationMaterialMonster_; }
	}
	
	private bool evolutionMonster_;				// 進化先候補
	public bool evolutionMonster
	{
		set {
			if( value != this.evolutionMonster_ )
			{
				this.evolutionMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.evolutionMonster = value;
			}
		}		
		get { return this.evolutionMonster_; }
	}
	/// <summary>
	/// Plain stored count with no icon forwarding.
	/// </summary>
	private int numNeed_ = -1;					// 必要数
	public int numNeed
	{
		set { this.numNeed_ = value; }		
		get { return this.numNeed_; }
	}
	
	private bool intendMonster_;				// 意図スキル該当
	public bool intendMonster
	{
		set {
			if( value != this.intendMonster_ )
			{
				this.intendMonster_ = value;
				if( this.partMonster != null )
					this.partMonster.intendMonster = value;
			}
		}		
		get { return this.intendMonster_; }
	}

	/// <summary>
	/// Only the prefab reference is serialized. `partMonster_` is private and lacks
	/// `SerializeField`, so Unity does not persist it, and after loading it stays null until the
	/// `MonsterPrefab` setter runs.
	/// </summary>
	[SerializeField] GameObject MonsterPrefab_ = null;	// Monsterアイコン用プレハブ
	GUIListPartMonster partMonster_ = null;				// MonsterパーツのOBJ
	
	public GameObject MonsterPrefab {
		get { return MonsterPrefab_; }
		set { 
			MonsterPrefab_ = value as GameObject;
			if( MonsterPrefab_ != null )
			{
				// `GetComponent` yields null when the prefab has no `GUIListPartMonster`. In that
				// case every forwarding setter skips the icon.
				partMonster_ = MonsterPrefab_.GetComponent<GUIListPartMonster>();
			}
		}
	}
	
	/// <summary>
	/// Clears the component reference first, so later setters stop forwarding. It then detaches the
	/// object from its parent and destroys it at once. Afterwards Unity's overloaded `!=` treats
	/// the destroyed object as null, so a second call does nothing.
	/// </summary>
	public void DestroyMonsterPrefab()
	{
		if( MonsterPrefab_ != null )
		{
			partMonster_ = null;
			MonsterPrefab_.transform.parent = null;
			GameObject.DestroyImmediate( MonsterPrefab_ );
		}
	}
	
	/// <summary>
	/// Read-only outside this class; it changes only through the `MonsterPrefab` setter or
	/// `DestroyMonsterPrefab`.
	/// </summary>
	public GUIListPartMonster partMonster {
		get { return this.partMonster_; }
	}
	
	/// <summary>
	/// Defaults to true, and the status below defaults to 2; neither is forwarded to the icon.
	/// </summary>
	private bool isEncounted_ = true;				// 発見済み
	public bool isEncounted
	{
		set {
				this.isEncounted_ = value;
			}		
		get { return this.isEncounted_; }
	}
	private int encountedStatus_ = 2;		// 発見状態
	public int encountedStatus {
		set {
			if( this.encountedStatus_ != value ) {
				this.encountedStatus_ = value;
			}
		}		
		get { return this.encountedStatus_; }
	}
	
	/// <summary>
	/// No initializer, so it is 0 until assigned.
	/// </summary>
	private int CollectionId_;		// 図鑑用ID
	public int CollectionId {
		set { this.CollectionId_ = value; }		
		get { return this.CollectionId_; }
	}
	
	/// <summary>
	/// Requires an attached icon, because `partMonster` is dereferenced without the null check the
	/// setters use. For example, HP sets `showHP` true and `showCOST` false, Cost does the reverse,
	/// and any other value hides both.
	/// </summary>
	public void SetICONInformation( MonsterICONInformation info ) {
		
		if( info == MonsterICONInformation.HP ) {
			this.partMonster.showHP = true;
			this.partMonster.showCOST = false;
		}
		else if( info == MonsterICONInformation.Cost ) {
			this.partMonster.showHP = false;
			this.partMonster.showCOST = true;
		}
		else {
			this.partMonster.showHP = false;
			this.partMonster.showCOST = false;
		}
	}
}

//----------------------------------------------------
//	モンスター用パラメータ
//----------------------------------------------------
[System.Serializable]
public class MonsterParameter
{
	public int id;											// モンスターID
	public string name;									// 名前
	public int illustrationID;							// イラストID
	public int attr;										// 属性
	public int race;										// しゅぞく
	public int cost;										// コスト
	public int rarity;									// レアリティ
	public int level_max;								// レベル Max
	public bool  isNikotama;							// ニコタマ対象モンスター
	public bool isEvolutionFuture;				// 進化先MAXフラグ
	public monsterMasterData.MONSTER_EVOLUTION_TYPE evolutionType;		// 進化形態
	public int evolutionId1;							// 素材ID1
	public int evolutionId2;							// 素材ID2
	public int evolutionId3;							// 素材ID3
	public int evolutionId4;							// 素材ID4
	public int evolutionId5;							// 素材ID5
	public int evolutionNum1;							// 素材数1
	public int evolutionNum2;							// 素材数2
	public int evolutionNum3;							// 素材数3
	public int evolutionNum4;							// 素材数4
	public int evolutionNum5;							// 素材数5
	public int evolutionAfterId;						// 進化の後のモンスターID
	public int evolutionBeforeId;						// 進化前のモンスター
	public string monsterExplain;				// モンスターの説明文
	public int monsterCollectionId;					// モンスター収集図鑑用
	/// <summary>
	/// Always stores the id, but queries the master data only for ids above 0. When the lookup
	/// returns null, every other field keeps its default (null strings, 0, false).
	/// </summary>
	public MonsterParameter( int _id )
	{
		this.id = _id;
		
		if( _id > 0 )
		{
			//モンスターマスターデータ検索
			monsterMasterData mmData = masterDataManager.Instance.getMonsterMasterData( _id );
		
			if( mmData != null )
			{
				this.name  = mmData.MonsterName;
				this.attr  = mmData.Attribute;
				this.race  = mmData.Tribe;
				this.cost  = mmData.Cost;
				this.rarity= mmData.Rare;
				this.level_max = mmData.MaxLevel;
				this.isNikotama = mmData.IsNikotamaMonster;
				this.isEvolutionFuture = mmData.IsEvolutionFuture;
				// Resets the type and target before the branches, so a species matching none of
				// them ends as TYPE_NONE with target 0.
				this.evolutionType = monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_NONE;
				this.evolutionAfterId = 0;
				// Fusion takes precedence over normal evolution. For example, with FusionAfterID 5
				// and EvolutionAfterID 3, the result is TYPE_FINAL_EVOLUTION with
				// `evolutionAfterId` 5 and a single material whose count is 1.
				if( mmData.FusionAfterID > 0 )	// 最終進化
				{
					this.evolutionType = monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_FINAL_EVOLUTION;
					this.evolutionAfterId = mmData.FusionAfterID;
					this.evolutionId1 = mmData.EvolutionFusionMaterialID;
					this.evolutionNum1 = 1;
				}
				else if( mmData.EvolutionAfterID > 0 )		// 進化可能モンスター
				{
					// Copies all five material slots and counts as they appear in the master data,
					// including slots that hold 0.
					this.evolutionType = monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_EVOLUTION;
					this.evolutionAfterId = mmData.EvolutionAfterID;
					
					this.evolutionId1  = mmData.EvolutionMaterial1ID;
					this.evolutionId2  = mmData.EvolutionMaterial2ID;
					this.evolutionId3  = mmData.EvolutionMaterial3ID;
					this.evolutionId4  = mmData.EvolutionMaterial4ID;
					this.evolutionId5  = mmData.EvolutionMaterial5ID;
					
					this.evolutionNum1 = mmData.EvolutionMaterial1Num;
					this.evolutionNum2 = mmData.EvolutionMaterial2Num;
					this.evolutionNum3 = mmData.EvolutionMaterial3Num;
					this.evolutionNum4 = mmData.EvolutionMaterial4Num;
					this.evolutionNum5 = mmData.EvolutionMaterial5Num;
				}
				else if( mmData.Tribe == 8 )			// モンスター屋用
				{
					this.evolutionType = monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_MATERIAL;
				}
				// Assigned after the branches, so it applies whichever type was chosen.
				this.evolutionBeforeId = mmData.EvolutionBeforeID;
				this.monsterExplain		= mmData.Explanation;
				this.monsterCollectionId = mmData.MonsterCollectionId;
			}
		}
	}
}

[System.Serializable]
public class MonsterParty
{
		public List<MonsterData> monsterData;
		
		/// <summary>
		/// Sums the master-data cost of each entry by looking up its `monsterId`. Null entries and
		/// entries whose lookup returns null add nothing. For example, entries costing 10 and 15
		/// plus one null entry give 25. A null list gives 0.
		/// </summary>
		public int totalCost 
		{
			get {
				if( this.monsterData == null )
					return 0;
			
				int cost = 0;
				this.monsterData.ForEach( 
							x => {
								MonsterParameter monsterParam = null;
								if( x != null )
									monsterParam = MonsterManager.GetMonsterParamByMID( x.monsterId );
				
								if( monsterParam != null )
									cost += monsterParam.cost;
				} );
			
				return cost;
			}
		}
		
		/// <summary>
		/// Counts non-null entries only, so a list of [a, null, b] gives 2 and a null list gives 0.
		/// </summary>
		public int total 
		{
			get {
				int total = 0;
				if( this.monsterData == null )
					return total;
			
				this.monsterData.ForEach( 
								x => { 
									if( x != null )
										total++;
								} );
	
				return total;
			}
		}
		
		public int maxCost 
		{
			get {
				// Read from user data on every access rather than cached, so it follows any change
				// to the cap.
				return masterDataManager.Instance.userDataInfo.PartyCostMax;
			}
		}
	
		public bool CheckCostOverMax()
		{
			// Uses a strict comparison, so a party exactly at the cap passes. For example, a total
			// of 30 against a cap of 30 returns false; a total of 31 returns true.
			return this.totalCost > this.maxCost;
		}	
}

/// <summary>
/// Plain holder for another user's id, name, level and leader monster. Unlike the classes above, it
/// is not marked Serializable.
/// </summary>
public class MonsterShakeUserData
{
	public int uniqueID;
	public MonsterData userLeader;
	public string userName;
	public int userLv;
}
