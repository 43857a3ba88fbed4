/*
 * Holds one player unit's skill state for a battle: its auto skills resolved from master data, a
 * puzzle skill copied into an auto-skill-shaped record, an action skill with its charge, and many
 * buff fields. The constructor resets every buff and looks up all three skill kinds through
 * masterDataManager.Instance. clearTernEnd resets the turn-scoped auto skill buffs and immunity
 * flags, and puzzleSkillTurnEnd counts the puzzle skill's turns down. ToResumeStruct and
 * FromResumeStruct copy only the action skill buffs, the puzzle skill turn count and the revival
 * fields to and from a serializable snapshot, so restoring assumes the object was first built by
 * the constructor with the same skill ids.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One auto skill slot: the id as passed to the owning constructor plus its master record, which
/// stays null when the lookup finds nothing.
/// </summary>
public class gb2PlayerUnitAutoSkillData {
	public int id;
	public autoSkillMasterData data;
	public bool first;
	public bool beforePuzzleCompleted;
	public bool enemyDeadCompleted;


	/// <summary>
	/// Sets nothing, so id is 0, data is null and all three flags are false until the owner fills
	/// them in.
	/// </summary>
	public gb2PlayerUnitAutoSkillData() {
	}

}

/// <summary>
/// One entry of autoTargetDefenseList, defaulting to attribute and tribe -1 and a defensePoint of
/// 100; the list is emptied by the constructor and by every clearTernEnd, so entries last only
/// until the next turn-end clear.
/// </summary>
public class AutoTargetDefenseData {
	public int attribute = -1;
	public int tribe     = -1;
	public int defensePoint = 100;
}

public class gb2PlayerUnitSkillData {

	// オートスキル情報
	public List<gb2PlayerUnitAutoSkillData> autoSkillDataList = new List<gb2PlayerUnitAutoSkillData>();
	/// <summary>
	/// These three ids copy the first three entries of the constructor's array whether or not their
	/// master lookup succeeded; a fourth or later id still goes into autoSkillDataList but has no
	/// field here.
	/// </summary>
	public int passiveSkill1Id;					// 恒常スキル(オートスキル)1つ目のID(なしは0)
	public int passiveSkill2Id;					// 恒常スキル2つ目のID
	public int passiveSkill3Id;					// 恒常スキル3つ目のID
	
	// 消しパネルスキル情報
	public int               puzzleSkillId;
	/// <summary>
	/// Null when the puzzle skill id has no master record, while puzzleSkillAutoSkillData below is
	/// never null after construction.
	/// </summary>
	public puzzleSkillMasterData puzzleSkillData = null;
	public autoSkillMasterData	 puzzleSkillAutoSkillData = null;	// 消しパネルスキルデータ
	/// <summary>
	/// Set to 0 by the constructor, lowered by one in each puzzleSkillTurnEnd call and overwritten
	/// by FromResumeStruct.
	/// </summary>
	public int  			    puzzleSkillEffectiveTurn;	// 消しパネルスキルの有効ターン

	// アクションスキル情報
	public int actionSkillId;
	public int actionSkillLevel;
	/// <summary>
	/// Starts equal to actionSkillChargeBase (the master ChargeTime); stays 0 when the action skill
	/// has no master record. It is saved in the resume snapshot, but actionSkillChargeBase is not.
	/// </summary>
	public int actionSkillCharge;
	public int actionSkillChargeBase;
	public int actionSkillLevelPoint;
	public int actionSkillLevelEffectiveTime;
	public actionSkillMasterData actionSkillData = null;
	/// <summary>
	/// Not assigned anywhere in this class.
	/// </summary>
	public GameObject activeObj;		// アクションスキルのアイコン（ActiveSkillIconController を持つ）

	// アクションスキルバフ変化
	public int actionSkillAtkUp;				// ユニットゲームパラメータの攻撃力変化値
	public int actionSkillAtkUpTurn;			// アクションスキルによる攻撃力変化ターン数
	public int actionSkillDefUp;				// ユニットゲームパラメータの防御力変化値
	public int actionSkillDefAttribute;			// 変換する属性情報
	public int actionSkillDefUpTurn;			// アクションスキルによる防御力変化ターン数
	public int actionSkillMagUp;				// ユニットゲームパラメータの魔力変化値
	public int actionSkillMagUpTurn;			// アクションスキルによる魔力力変化ターン数
	public bool actionSkillAllAttack;			// ユニットゲームパラメータの通常全体攻撃状態フラグ
	public int actionSkillAllAttackTurn;		// アクションスキルによる説得全体攻撃ターン数
	public bool actionSkillRelease;				// ユニットゲームパラメータの支援解放状態フラグ
	public int  actionSkillReleaseAtk;			// 支援解放ステータスUP攻撃力
	public int  actionSkillReleaseDef;			// 支援解放ステータスUP防御力
	public int  actionSkillReleaseMag;			// 支援解放ステータスUP魔力
	public bool actionSkillSacrifice;			// ユニットゲームパラメータの命の誓い状態フラグ
	public int actionSkillSacrificeAtk;			// アクションスキルで命の誓い時の攻撃力
	public int actionSkillSacrificeMag;			// アクションスキルで命の誓い時の魔力
	public int actionSkillSacrificeTurn;		// アクションスキルで命の誓い時の有効ターン数
	public bool actionSkillBerserk;				// ユニットゲームパラメータの狂化状態フラグ
	public int actionSkillBerserkAtk;			// アクションスキルで狂化状態時の攻撃力
	public int actionSkillBerserkMag;			// アクションスキルで狂化状態時の魔力
	public int actionSkillBerserkTurn;			// アクションスキルで狂化状態時の有効ターン数
	public bool actionSkillBerserkChance;		// アクションスキルで狂化状態時のチャンスマスフラグ
	public int actionSkillUseNum;				// アクションスキル使用回数
	public int actionSkillAttack;				// 固定ダメージアクションスキル
	public int actionSkillAttackRecover;		// スキルの回復箇所情報
	public int actionSkillAttackAddTurn;		// 固定ダメージスキルによる攻撃ターン変化
	public int actionSkillAttackAttribute;		// アクションスキル属性
	public int actionSkillAttackTribe;			// アクションスキル部族
	public bool actionSkillAttackAll;			// 固定ダメージスキル全体攻撃終了

	// オートスキルバフ変化(ターン経過後は初期化する)
	//	（ステータスアップ）
	public int autoParamHp;						// オートスキルHP増加
	public int autoParamAtk;					// オートスキル攻撃力発動
	public int autoParamMag;					// オートスキル魔力発動
	public int autoParamAtkUp;					// オートスキル総攻撃力増加※直接ダメージ時はここに
	//	（直接攻撃）
	public int autoCriticalUp;					// オートスキルクリティカルアップ(%時)
	public int autoNoEggAttack;					// オートスキルNo.999攻撃
	/// <summary>
	/// -1 is the reset value written by both the constructor and clearTernEnd.
	/// </summary>
	public int autoCounterTarget;				// オートスキルカウンター対象属性(なしの時は-1)
	public int autoMagicCounterTarget;			// オートスキルカウンター対象魔力発動属性(なしの時は-1)
	public int autoCounterAttack;				// オートスキルカウンター攻撃力
	public bool autoMagicCounter;				// オートスキル魔力カウンター
	public List<AutoTargetDefenseData>	   autoTargetDefenseList = new List<AutoTargetDefenseData>();	// オートスキル防御力アップ
	/// <summary>
	/// Both defense points reset to 100, the same value as a new AutoTargetDefenseData's
	/// defensePoint.
	/// </summary>
	public int autoDefensePoint1;				// オートスキル防御力アップ基礎値
	public int autoDefensePoint2;				// オートスキル防御力アップ適用値
	/// <summary>
	/// Resets to 100 rather than 0 in both the constructor and clearTernEnd.
	/// </summary>
	public int autoAddAttackPoint;				// オートスキル攻撃力アップ値
	public int autoAddAttackDamage;				// オートスキル攻撃回数によるダメージアップ
	public int autoRecoverPoint;				// オートスキル攻撃力回復値
	public int autoAllAttack;					// オートスキル全体攻撃(なしの時は-1)
	public monsterMasterData.MONSTER_ATTRIBUTE autoChangeAttackAttribute;	// オートスキル属性変換
	public int autoBomCallLot;				// ユニットに付与されている爆弾みみ出現率
	public int autoBomCallAttribute;			// ユニットに付与されている爆弾みみ属性
	public int autoRevivalPoint;				// 殻になった時の復活時の回復率
	public int autoRevivalNum;					// 殻になった時の復活回数
	public bool autoRevival;					// 生存フラグ
	/// <summary>
	/// All four arrays hold 7 slots, and the reset loops in the constructor and clearTernEnd
	/// hard-code 7, so changing the size means changing those loops too.
	/// </summary>
	public int[] autoRecoverEgg = new int[7];					// 属性に応じた割合回復(オートスキル)
	public int[] autoDeleteEgg = new int[7];						// 属性に応じた卵消去処理(オートスキル)
	public int[] autoRecoverBom = new int[7];					// 属性に応じた割合回復(爆弾消ししたとき)(オートスキル)
	public int[] autoDeleteBom = new int[7];					// 属性に応じた卵消去処理(爆弾消ししたとき)(オートスキル)
	public monsterMasterData.MONSTER_ATTRIBUTE autoAnotherAttackAttribute;	// オートスキル特殊攻撃属性
	public float autoAnotherAttackRaito;								// オートスキル特殊攻撃倍率

	/// <summary>
	/// The drain and continuity fields below are set by the constructor but left untouched by
	/// clearTernEnd.
	/// </summary>
	public int drainTouchDamage;								// 固定タッチ吸収スキルによるダメージ
	public float draintTouchPoint;								// タッチ吸収適正率
	public bool autoPenetration;				// 貫通系

	// 状態異常無効化フラグ管理
	public bool autoSkillBindDefense;			// バインドしない
	public bool autoSkillSilenceDefense;		// 沈黙しない
	public bool autoSkillAllBadStatusDefense;	// 全状態異常にならない
	public bool autoSkillPoiznDefense;			// 毒にならない

	//連続タッチ情報
	public int continuityAttackDamage = 0; //連続タッチによるダメージ

	// パズルクエスト用パラメータ
	public int continuityMaxAttackNum;		// 最大攻撃回数
	public int continuityAttackNumCount;	// 攻撃回数

	/// <summary>
	/// Resets every buff, then builds one auto skill slot per id, and looks up the action and
	/// puzzle skills; a null id array gives an empty slot list and passive ids of 0.
	/// </summary>
	public gb2PlayerUnitSkillData(int[] _autoSkillIds, int _actionSKillId, int _actionSkillLevel, int _puzzleSkillId) {

		// オートスキルバフ変化の初期化
		puzzleSkillEffectiveTurn = 0;
		autoParamHp = 0;							
		autoParamAtk = 0;							
		autoParamMag = 0;							
		autoParamAtkUp = 0;							
		autoNoEggAttack = 0;							
		autoCounterTarget = -1;						
		autoMagicCounterTarget = -1;						
		autoCounterAttack = 0;					
		autoMagicCounter = false;					
		autoCriticalUp = 0;							
		autoAddAttackPoint = 100;					
		autoAddAttackDamage = 0;					
		autoRecoverPoint = 0;							
		autoAllAttack = -1;
		autoPenetration = false;					
		autoTargetDefenseList.Clear();
		autoDefensePoint1 = 100;					
		autoDefensePoint2 = 100;					
		autoChangeAttackAttribute = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE;	
		autoBomCallLot = 0;							
		autoBomCallAttribute = 0;
		autoRevivalPoint = 0;
		autoRevivalNum = 0;
		autoRevival = false;
		drainTouchDamage = 0;						
		draintTouchPoint = 0;						
		continuityMaxAttackNum = 0;					
		continuityAttackNumCount = 0;				
		// Clears each array slot by hand; the arrays were created zeroed by their initializers.
		for(int i=0; i<7; i++) {
			autoRecoverEgg[i] = 0;
			autoDeleteEgg[i] = 0; 
			autoRecoverBom[i] = 0;
			autoDeleteBom[i] = 0; 
		}
		autoAnotherAttackAttribute = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE;			
		autoAnotherAttackRaito = 0;					

		// アクションスキルバフ変化の初期化
		actionSkillAttack = 0;						
		actionSkillAttackRecover = 0;				
		actionSkillAttackAttribute = 0;				
		actionSkillAttackTribe = 0;					

		actionSkillAtkUp = 0;						
		actionSkillAtkUpTurn = 0;					
		actionSkillDefUp = 0;						
		actionSkillDefAttribute = 0;				
		actionSkillDefUpTurn = 0;					
		actionSkillMagUp = 0;						
		actionSkillMagUpTurn = 0;					
		actionSkillAllAttack = false;				
		actionSkillAllAttackTurn = 0;				
		actionSkillRelease = false;					
		actionSkillReleaseAtk = 0;					
		actionSkillReleaseDef = 0;					
		actionSkillReleaseMag = 0;					
		actionSkillSacrifice = false;				
		actionSkillSacrificeAtk = 0;				
		actionSkillSacrificeMag = 0;				
		actionSkillSacrificeTurn = 0;				
		actionSkillBerserk = false;					
		actionSkillBerserkAtk = 0;					
		actionSkillBerserkMag = 0;					
		actionSkillBerserkTurn = 0;					
		actionSkillBerserkChance = false;			

		actionSkillUseNum = 0;						

		// オートスキル情報
		if(_autoSkillIds != null) {
			for(int i=0; i<_autoSkillIds.Length; i++) {
				gb2PlayerUnitAutoSkillData tempAutoSkillData = new gb2PlayerUnitAutoSkillData();
				tempAutoSkillData.id   = _autoSkillIds[i];
				tempAutoSkillData.data = null;
				tempAutoSkillData.first = false;
				// May be null for an unknown id; such slots stay in the list and are skipped by
				// GetAutoSkillDataFromId.
				tempAutoSkillData.data = masterDataManager.Instance.getAutoSkillMasterData(tempAutoSkillData.id);
				tempAutoSkillData.beforePuzzleCompleted = false;
				autoSkillDataList.Add(tempAutoSkillData);
			}
		}
		// Example: ids {12, 40} give passiveSkill1Id 12, passiveSkill2Id 40 and passiveSkill3Id 0.
		passiveSkill1Id = (_autoSkillIds != null && _autoSkillIds.Length > 0) ? _autoSkillIds[0] : 0;
		passiveSkill2Id = (_autoSkillIds != null && _autoSkillIds.Length > 1) ? _autoSkillIds[1] : 0;
		passiveSkill3Id = (_autoSkillIds != null && _autoSkillIds.Length > 2) ? _autoSkillIds[2] : 0;

		actionSkillId   = _actionSKillId;
		actionSkillLevel= _actionSkillLevel;
		actionSkillData = null;
		actionSkillCharge = 0;
		// When this lookup returns null, actionSkillLevelPoint, actionSkillLevelEffectiveTime and
		// actionSkillChargeBase keep their default of 0 and actionSkillCharge stays 0.
		actionSkillData = masterDataManager.Instance.getActionSkillMasterData(actionSkillId);
		if(actionSkillData != null) {
			actionSkillLevelPoint = actionSkillData.Point;
			actionSkillLevelEffectiveTime = actionSkillData.EffectiveTime;
			// Chained assignment: a ChargeTime of 5 sets both actionSkillChargeBase and
			// actionSkillCharge to 5.
			actionSkillChargeBase = actionSkillCharge = actionSkillData.ChargeTime;
		}

		puzzleSkillId  = _puzzleSkillId;
		// Created before the lookup so the record exists even when the puzzle skill is unknown;
		// only then are its fields left at their defaults.
		puzzleSkillAutoSkillData = new autoSkillMasterData();	// 消しパネルスキルデータを作成
		puzzleSkillData = masterDataManager.Instance.getPuzzleSkillMasterData(puzzleSkillId);
		if(puzzleSkillData != null) {
			// 消しパネルスキルデータを作成
			puzzleSkillAutoSkillData.SkillName = puzzleSkillData.SkillName;
			puzzleSkillAutoSkillData.Effect = puzzleSkillData.Effect;
			puzzleSkillAutoSkillData.Attribute = puzzleSkillData.Attribute;	
			puzzleSkillAutoSkillData.Point = puzzleSkillData.Point;			
			puzzleSkillAutoSkillData.Second = puzzleSkillData.Second;			
			puzzleSkillAutoSkillData.SkillType = puzzleSkillData.SkillType;		
			puzzleSkillAutoSkillData.Target = puzzleSkillData.Target;			
			puzzleSkillAutoSkillData.Tribe = puzzleSkillData.Tribe;			
		}
	}

	/// <summary>
	/// Casts the effect enum to int and defers to the int overload, so both overloads search by
	/// effect and not by skill id.
	/// </summary>
	public gb2PlayerUnitAutoSkillData GetAutoSkillDataFromId(masterDataManager.AUTO_SKILL_EFFECT _autoSkillId) {
		return GetAutoSkillDataFromId((int)_autoSkillId);
	}

	/// <summary>
	/// Linear search over the slots comparing data.Effect with the argument, skipping slots with no
	/// master record; returns the first match or null if none matches.
	/// </summary>
	public gb2PlayerUnitAutoSkillData GetAutoSkillDataFromId(int _autoSkillId) {
		for(int i=0; i<autoSkillDataList.Count; i++) {
			if(autoSkillDataList[i].data == null) {
				continue;
			}
			if(autoSkillDataList[i].data.Effect == _autoSkillId) {
				return autoSkillDataList[i];
			}
		}
		return null;
	}


	/// <summary>
	/// Resets the auto skill buffs to the same values the constructor uses and clears the immunity
	/// flags. Action skill buffs, revival fields, drain and continuity values and the skill ids and
	/// master data are kept.
	/// </summary>
	public void clearTernEnd() {
		autoParamAtkUp = 0;
		autoBomCallLot = 0;							
		autoBomCallAttribute = 0;
		autoAnotherAttackAttribute = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE;			
		autoAnotherAttackRaito = 0;					

		autoParamHp = 0;							
		autoParamAtk = 0;							
		autoParamMag = 0;							
		autoParamAtkUp = 0;							
		autoNoEggAttack = 0;							
		autoCounterTarget = -1;						
		autoMagicCounterTarget = -1;						
		autoCounterAttack = 0;					
		autoMagicCounter = false;					
		autoAddAttackPoint = 100;					
		autoAddAttackDamage = 0;					
		autoRecoverPoint = 0;							
		autoCriticalUp = 0;
		autoAllAttack = -1;
		autoPenetration = false;					
		// Drops every per-target defense entry added during the turn.
		autoTargetDefenseList.Clear();
		autoDefensePoint1 = 100;					
		autoDefensePoint2 = 100;					
		autoChangeAttackAttribute = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE;	
		for (int i = 0; i < 7; i++) {
			autoRecoverEgg[i] = 0;			
			autoDeleteEgg[i] = 0;
			autoRecoverBom[i] = 0;
			autoDeleteBom[i] = 0;
		}		

		// 無効化をクリア
		autoSkillBindDefense = false;
		autoSkillSilenceDefense = false;
		autoSkillAllBadStatusDefense = false;
		autoSkillPoiznDefense = false;
	}

	/// <summary>
	/// No lower bound: calling this at 0 makes the count -1 and keeps going down.
	/// </summary>
	public void puzzleSkillTurnEnd() {
		puzzleSkillEffectiveTurn--;
	}

	/// <summary>
	/// Overwrites only the fields the snapshot carries; auto skill buffs, skill ids, master data
	/// and actionSkillChargeBase keep whatever the constructor set. Called after construction, it
	/// replaces the constructor's charge with the saved one.
	/// </summary>
	public void FromResumeStruct(ResumeStruct resumeData)
	{
		puzzleSkillEffectiveTurn	= resumeData.puzzleSkillEffectiveTurn;
		actionSkillCharge			= resumeData.actionSkillCharge;
		actionSkillAtkUp			= resumeData.actionSkillAtkUp;
		actionSkillAtkUpTurn		= resumeData.actionSkillAtkUpTurn;
		actionSkillDefUp			= resumeData.actionSkillDefUp;
		actionSkillDefAttribute		= resumeData.actionSkillDefAttribute;
		actionSkillDefUpTurn		= resumeData.actionSkillDefUpTurn;
		actionSkillMagUp			= resumeData.actionSkillMagUp;
		actionSkillMagUpTurn		= resumeData.actionSkillMagUpTurn;
		actionSkillAllAttack		= resumeData.actionSkillAllAttack;
		actionSkillAllAttackTurn	= resumeData.actionSkillAllAttackTurn;
		actionSkillRelease			= resumeData.actionSkillRelease;
		actionSkillReleaseAtk		= resumeData.actionSkillReleaseAtk;
		actionSkillReleaseDef		= resumeData.actionSkillReleaseDef;
		actionSkillReleaseMag		= resumeData.actionSkillReleaseMag;
		actionSkillSacrifice		= resumeData.actionSkillSacrifice;
		actionSkillSacrificeAtk		= resumeData.actionSkillSacrificeAtk;
		actionSkillSacrificeMag		= resumeData.actionSkillSacrificeMag;
		actionSkillSacrificeTurn	= resumeData.actionSkillSacrificeTurn;
		actionSkillBerserk			= resumeData.actionSkillBerserk;
		actionSkillBerserkAtk		= resumeData.actionSkillBerserkAtk;
		actionSkillBerserkMag		= resumeData.actionSkillBerserkMag;
		actionSkillBerserkTurn		= resumeData.actionSkillBerserkTurn;
		actionSkillBerserkChance	= resumeData.actionSkillBerserkChance;
		actionSkillUseNum			= resumeData.actionSkillUseNum;
		autoRevivalPoint			= resumeData.autoRevivalPoint;
		autoRevivalNum				= resumeData.autoRevivalNum;
		autoRevival					= resumeData.autoRevival;
	}

	/// <summary>
	/// Builds a new snapshot holding the same field set that FromResumeStruct reads back, so a
	/// round trip restores those fields unchanged.
	/// </summary>
	public ResumeStruct ToResumeStruct()
	{
		return new ResumeStruct() {
		puzzleSkillEffectiveTurn	= puzzleSkillEffectiveTurn,
		actionSkillCharge			= actionSkillCharge,
		actionSkillAtkUp			= actionSkillAtkUp,
		actionSkillAtkUpTurn		= actionSkillAtkUpTurn,
		actionSkillDefUp			= actionSkillDefUp,
		actionSkillDefAttribute		= actionSkillDefAttribute,
		actionSkillDefUpTurn		= actionSkillDefUpTurn,
		actionSkillMagUp			= actionSkillMagUp,
		actionSkillMagUpTurn		= actionSkillMagUpTurn,
		actionSkillAllAttack		= actionSkillAllAttack,
		actionSkillAllAttackTurn	= actionSkillAllAttackTurn,
		actionSkillRelease			= actionSkillRelease,
		actionSkillReleaseAtk		= actionSkillReleaseAtk,
		actionSkillReleaseDef		= actionSkillReleaseDef,
		actionSkillReleaseMag		= actionSkillReleaseMag,
		actionSkillSacrifice		= actionSkillSacrifice,
		actionSkillSacrificeAtk		= actionSkillSacrificeAtk,
		actionSkillSacrificeMag		= actionSkillSacrificeMag,
		actionSkillSacrificeTurn	= actionSkillSacrificeTurn,
		actionSkillBerserk			= actionSkillBerserk,
		actionSkillBerserkAtk		= actionSkillBerserkAtk,
		actionSkillBerserkMag		= actionSkillBerserkMag,
		actionSkillBerserkTurn		= actionSkillBerserkTurn,
		actionSkillBerserkChance	= actionSkillBerserkChance,
		actionSkillUseNum			= actionSkillUseNum,
		autoRevivalPoint			= autoRevivalPoint,
		autoRevivalNum				= autoRevivalNum,
		autoRevival					= autoRevival,
		};
	}

	/// <summary>
	/// Marked Serializable so Unity and .NET serializers can include it; a field added here must
	/// also be copied in both ToResumeStruct and FromResumeStruct or it will not survive a save and
	/// restore.
	/// </summary>
	[System.Serializable]
	public class ResumeStruct
	{
		public int puzzleSkillEffectiveTurn;
		public int actionSkillCharge;
		public int actionSkillAtkUp;
		public int actionSkillAtkUpTurn;
		public int actionSkillDefUp;
		public int actionSkillDefAttribute;
		public int actionSkillDefUpTurn;
		public int actionSkillMagUp;
		public int actionSkillMagUpTurn;
		public bool actionSkillAllAttack;
		public int actionSkillAllAttackTurn;
		public bool actionSkillRelease;
		public int actionSkillReleaseAtk;
		public int actionSkillReleaseDef;
		public int actionSkillReleaseMag;
		public bool actionSkillSacrifice;
		public int actionSkillSacrificeAtk;
		public int actionSkillSacrificeMag;
		public int actionSkillSacrificeTurn;
		public bool actionSkillBerserk;
		public int actionSkillBerserkAtk;
		public int actionSkillBerserkMag;
		public int actionSkillBerserkTurn;
		public bool actionSkillBerserkChance;
		public int actionSkillUseNum;
		public int autoRevivalPoint;
		public int autoRevivalNum;
		public bool autoRevival;
	}
}
