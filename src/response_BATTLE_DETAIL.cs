/*
 * Turns the JSON parts of a colosseum league battle record (setup, per-turn actions and finish)
 * into the client's ColosseumLeagueBattleDetail model in two passes. Each constructor reads one
 * JSON object into fields and builds its child parsers, then each Create copies those fields into
 * a fresh model object and calls Create on its children, so the tree of parsers mirrors the tree
 * of models. response_BATTLE_DETAIL is the root: it is built from three separate JSON objects plus
 * a turn count, and its Create is the single entry point that walks setup, every turn and finish
 * in that order. Missing lists become empty arrays and missing sub-objects mostly get
 * default-constructed parsers, so the Create calls rarely need null checks; only setup and finish
 * at the root can stay null. JSON keys speak of user and targetUser, while the model side calls
 * them Own and Opponent.
 */
using System;
using UnityEngine;

/** 
 * バトル情報レスポンス。

 */
public class response_BATTLE_DETAIL : responseBase
{
	/// <summary>
	/// A null setup or finish stays null and is skipped in Create, so the built model leaves those
	/// members unset.
	/// </summary>
	private response_BATTLE_DETAIL_SETUP setup;
	/// <summary>
	/// One entry per element of the turn JSON, in the same order; Create keeps that order, so model
	/// Turns[i] always comes from turns[i].
	/// </summary>
	private response_BATTLE_DETAIL_TURN[] turns;
	private response_BATTLE_DETAIL_FINISH finish;

	/**
	 * @param jsonBattleSetup バトル情報・全体
	 * @param jsonBattleTurn バトル情報・ターン

	 * @param jsonBattleFinish バトル情報・終了

	 */
	public response_BATTLE_DETAIL(JSONObject jsonBattleSetup, JSONObject jsonBattleTurn, JSONObject jsonBattleFinish, int turn)
	{
		// バトルセットアップ
		if (null == jsonBattleSetup) {
			// A missing part is only logged; construction carries on, so the other two parts can
			// still be parsed and built.
			Debug.LogError("jsonBattleSetup none!!!");
			this.setup = null;
		} else {
			setup = new response_BATTLE_DETAIL_SETUP (jsonBattleSetup);
		}

		// バトルターン
		if (null == jsonBattleTurn) {
			Debug.LogError("jsonBattleTurn none!!!");
			// A missing turn list becomes an empty array, so Create can always loop over turns
			// without a null check.
			this.turns = new response_BATTLE_DETAIL_TURN[0];
		} else {
			// Count is used as the array length and each element is then read by integer index, so
			// the turn JSON is expected to be an array; for example three elements give turns[0],
			// turns[1] and turns[2].
			int turnCount = jsonBattleTurn.Count;
			this.turns = new response_BATTLE_DETAIL_TURN[turnCount];
			for (int i = 0; i < turns.Length; i++) {
				// The element is handed to the turn constructor as it is, and that constructor
				// calls GetJSONObject on it directly.
				turns [i] = new response_BATTLE_DETAIL_TURN (jsonBattleTurn [i]);
			}
		}

		// バトルファイナル
		if (null == jsonBattleFinish) {
			// When the finish part is absent, the turn argument is not stored anywhere.
			Debug.LogError("jsonBattleFinish none!!!");
			this.finish = null;
		} else {
			// The finish JSON carries no turn count, so the caller's turn value is stored
			// alongside it.
			this.finish = new response_BATTLE_DETAIL_FINISH (jsonBattleFinish,turn);
		}
	}


	/**
	 * バトル情報作成処理.
	 * @returns battleInfo バトル情報
	 */
	public ColosseumLeagueBattleDetail Create()
	{

		// バトルデータ作成
		ColosseumLeagueBattleDetail battleData = new ColosseumLeagueBattleDetail();

		// バトルセットアップ


		if (setup != null) {
			// When setup was null at construction, the model's Setup keeps whatever the
			// ColosseumLeagueBattleDetail constructor gave it.
			battleData.Setup = setup.Create ();
		}

		// ターン情報
		battleData.Turns = new ColosseumLeagueBattleDetailTurn[turns.Length];
		// Turns always gets an array with the same length as the parsed turns, so a missing turn
		// list yields an empty, non-null array.
		for (int i = 0; i < turns.Length; i++) {
			battleData.Turns[i] = turns[i].Create ();
		}

		// バトルファイナル
		if (finish != null) {
			battleData.Finish = finish.Create ();
		}
		return (battleData);
	}
}



/** 
 * 戦闘終了情報
 * @param json バトルファイナル情報

 * @return バトルファイナル情報
 */


public class response_BATTLE_DETAIL_FINISH : responseBase
{
	/// <summary>
	/// Both sides use the same user parser: user feeds Own and target_user feeds Opponent in
	/// Create.
	/// </summary>
	public response_BATTLE_DETAIL_FINISH_USER user;
	public response_BATTLE_DETAIL_FINISH_USER target_user;
	/// <summary>
	/// Ranks and league-point values are copied through unchanged; nothing here checks their range
	/// or sign.
	/// </summary>
	public int user_rank;
	public int user_win_league_point;
	public int user_lose_league_point;
	public int target_user_rank;
	public int target_user_win_league_point;
	public int target_user_lose_league_point;
	/// <summary>
	/// Comes from the root constructor's argument rather than from the finish JSON.
	/// </summary>
	public int turn;

	/// <summary>
	/// The user and targetUser sub-objects are passed on even when null, because the user parser
	/// checks for null and then yields an empty monster list.
	/// </summary>
	public response_BATTLE_DETAIL_FINISH(JSONObject json,int _turn){
		JSONObject userObject = json.GetJSONObject ("user");
		this.user = new response_BATTLE_DETAIL_FINISH_USER (userObject);
		JSONObject targetUserObject = json.GetJSONObject ("targetUser");
		this.target_user = new response_BATTLE_DETAIL_FINISH_USER (targetUserObject);
		this.user_rank = json.GetInt ("userRank");
		this.user_win_league_point  = json.GetInt ("userWinLeaguePoint");
		this.user_lose_league_point = json.GetInt ("userLoseLeaguePoint");
		this.target_user_rank = json.GetInt ("targetUserRank");
		this.target_user_win_league_point = json.GetInt ("targetUserWinLeaguePoint");
		this.target_user_lose_league_point = json.GetInt ("targetUserLoseLeaguePoint");
		this.turn = _turn;

	}

	/** 
	 * 戦闘終了作成処理
	 * バトルファイナル情報
	 */
	public ColosseumLeagueBattleDetailFinish Create(){

		// No branching: Own and Opponent come from the two user parsers, and the six integers plus
		// turn are copied one to one under the Own/Opponent names.
		ColosseumLeagueBattleDetailFinish finish = new ColosseumLeagueBattleDetailFinish ();
		finish.Own = user.Create ();
		finish.Opponent = target_user.Create ();
		finish.OwnRank = user_rank;
		finish.OwnWinLeaguePoint = user_win_league_point;
		finish.OwnLoseLeaguePoint = user_lose_league_point;
		finish.OpponentRank = target_user_rank;
		finish.OpponentWinLeaguePoint = target_user_win_league_point;
		finish.OpponentLoseLeaguePoint = target_user_lose_league_point;
		finish.Turn = turn;
		return (finish);
	}
}


/** 
 * 戦闘終了プレイヤー情報
 * @param json バトルファイナルユーザ情報

 * バトルファイナルユーザ情報
 */
public class response_BATTLE_DETAIL_FINISH_USER : responseBase
{
	/// <summary>
	/// Never null after construction, so Create can size the Monsters array from it without a
	/// check.
	/// </summary>
	private response_BATTLE_DETAIL_FINISH_USER_ITEM[] items;

	public response_BATTLE_DETAIL_FINISH_USER(JSONObject json){
		// IsProperArray is checked with a key name rather than an index, and the count comes from
		// json.Count. Any other shape gives an empty monster list.
		if ( json!=null && json.IsProperArray ("userId")) {
			this.items =  new response_BATTLE_DETAIL_FINISH_USER_ITEM[json.Count];
			for (int i = 0; i < this.items.Length; i++) {
				// Elements are read by integer index; for example a Count of 3 reads json[0],
				// json[1] and json[2].
				this.items[i] = new response_BATTLE_DETAIL_FINISH_USER_ITEM(json[i]);
			}
		} else {
			this.items = new response_BATTLE_DETAIL_FINISH_USER_ITEM[0];
		}
	}

	/** 
	 * 戦闘終了作成処理. 
	 * バトルファイナルユーザ情報
	 */
	public ColosseumLeagueBattleDetailFinishUser Create(){
		ColosseumLeagueBattleDetailFinishUser user = new ColosseumLeagueBattleDetailFinishUser ();
		// Monsters always has the same length as items, so an empty items array yields an empty,
		// not null, Monsters array.
		user.Monsters = new ColosseumLeagueBattleDetailFinishUserMonster[this.items.Length];
		for (int i = 0; i < user.Monsters.Length; i++) {
			user.Monsters [i] = this.items [i].Create ();
		}
		return (user);
	}
}


/** 
 * 戦闘終了プレイヤー情報アイテム
 * @param json バトルユーザ情報モンスター

 * バトルユーザ情報モンスター
 */
public class response_BATTLE_DETAIL_FINISH_USER_ITEM : responseBase
{

	private int action_skill_charge_time;
	private int hp;
	private int position;
	private int user_id;

	public response_BATTLE_DETAIL_FINISH_USER_ITEM(JSONObject json){
		// GetInt is used for every field, so the result for a missing key depends on the
		// JSONObject wrapper.
		this.action_skill_charge_time  = json.GetInt ("actionSkillChargeTime");
		this.hp  = json.GetInt ("hp");
		this.position  = json.GetInt ("position");
		this.user_id  = json.GetInt ("userId");
	}

	/** 
	 * 戦闘終了アイテム作成処理. 
	 * バトルファイナルユーザ情報アイテム
	 */
	public ColosseumLeagueBattleDetailFinishUserMonster Create(){
		// Fields are renamed on the way out: action_skill_charge_time becomes RestTurn and
		// position becomes MonsterIndex, while hp and user_id keep their meaning.
		return new ColosseumLeagueBattleDetailFinishUserMonster{
			RestTurn = this.action_skill_charge_time,
			Hp = this.hp,
			MonsterIndex = this.position,
			UserId = this.user_id
		};
	}
}


/** 
 * 戦闘開始情報
 * バトル情報・全体
 * @param json バトルセットアップ情報
 * @return バトルセットアップ情報
 */
public class response_BATTLE_DETAIL_SETUP : responseBase
{
	/// <summary>
	/// Supplies the environment values and the two user ids that tag every monster entry; it is
	/// never null after construction.
	/// </summary>
	private response_BATTLE_DETAIL_SETUP_COMMON common;
	/// <summary>
	/// users hold the own side's monsters and target_users the opponent's; both arrays are never
	/// null, only possibly empty.
	/// </summary>
	private response_BATTLE_DETAIL_SETUP_USER[] users;
	private response_BATTLE_DETAIL_SETUP_USER[] target_users;

	/// <summary>
	/// Never null after construction: it is either parsed or built with every value zero.
	/// </summary>
	private response_BATTLE_DETAIL_SETUP_CONFIG config;

	/// <summary>
	/// Rank and win/loss counts are read at the top level of the setup JSON, not from common, and
	/// are merged into the environment model in Create.
	/// </summary>
	private int user_rank;
	private int user_attack_win_count;
	private int user_attack_lose_count;
	private int target_user_rank;
	private int target_user_win_count;
	private int target_user_lose_count;

	public response_BATTLE_DETAIL_SETUP(JSONObject json){
		JSONObject commonObject = json.GetJSONObject ("common");
		// Without maxTurn the default constructor is used, so MaxTurn is 0, and user_id and
		// target_user_id are 0 for the monster entries built below.
		if (commonObject != null && commonObject.HasField ("maxTurn")) {
			this.common = new response_BATTLE_DETAIL_SETUP_COMMON (commonObject);
		} else {
			this.common = new response_BATTLE_DETAIL_SETUP_COMMON ();
		}
		JSONObject configObject = json.GetJSONObject ("config");
		// actionEndWaitTime acts as the marker for a usable config; without it every timing value
		// is 0.
		if (configObject != null && configObject.HasField ("actionEndWaitTime")) {
			this.config = new response_BATTLE_DETAIL_SETUP_CONFIG (configObject);

		} else {
			this.config = new response_BATTLE_DETAIL_SETUP_CONFIG ();
		}
		JSONObject userObject = json.GetJSONObject ("user");
		// The own block is treated as a monster array only when IsProperArray with "monsterId"
		// passes; otherwise users stays empty and Create leaves MonstersOwn unset.
		if (userObject!=null && userObject.IsProperArray ("monsterId")) {
			// Count gives the number of monsters, and each one is read by index; a three-monster
			// party yields users[0], users[1] and users[2].
			int userCount = userObject.Count;
			this.users = new response_BATTLE_DETAIL_SETUP_USER[userCount];
			for (int i = 0; i < users.Length; i++) {
				// Monster entries take their owner id from the common block, so the common block
				// must be parsed before them.
				this.users[i] = new response_BATTLE_DETAIL_SETUP_USER(userObject[i],this.common.user_id);
			}
		} else {
			this.users = new response_BATTLE_DETAIL_SETUP_USER[0];
		}
		JSONObject targetUserObject = json.GetJSONObject ("targetUser");
		// Same array test as the own side, and these entries get target_user_id from the common
		// block as their owner id.
		if (targetUserObject!=null && targetUserObject.IsProperArray ("monsterId")) {
			int targetUserCount = targetUserObject.Count;
			this.target_users = new response_BATTLE_DETAIL_SETUP_USER[targetUserCount];
			for (int i = 0; i < this.target_users.Length; i++) {

				this.target_users[i] = new response_BATTLE_DETAIL_SETUP_USER(targetUserObject[i],this.common.target_user_id);
			}
		} else {
			// Only a missing opponent side is logged; a missing own side silently becomes empty.
			Debug.LogError("targetUser None!!!");
			this.target_users = new response_BATTLE_DETAIL_SETUP_USER[0];
		}

		// These six values are read independently of the blocks above, so their position in the
		// constructor does not matter.
		this.user_rank 						= json.GetInt ("userRank");
		this.user_attack_win_count 			= json.GetInt ("userAttackWinCount");
		this.user_attack_lose_count		 	= json.GetInt ("userAttackLoseCount");
		this.target_user_rank 				= json.GetInt ("targetUserRank");
		this.target_user_win_count 			= json.GetInt ("targetUserWinCount");
		this.target_user_lose_count 		= json.GetInt ("targetUserLoseCount");

	}


	/**
	 * バトルセットアップ作成処理.
	 * @returns setup バトルセットアップ
	 */
	public ColosseumLeagueBattleDetailSetup Create()
	{
		// Environment is built from common first and then overwritten field by field, so these six
		// values always come from the top-level setup JSON and never from common.
		ColosseumLeagueBattleDetailSetup env = new ColosseumLeagueBattleDetailSetup ();
		env.Environment = common.Create();
		env.Environment.OwnRank = user_rank;
		env.Environment.OwnAttackWinCount = user_attack_win_count;
		env.Environment.OwnAttackLoseCount = user_attack_lose_count;
		env.Environment.OpponentRank = target_user_rank;
		env.Environment.OpponentWinCount = target_user_win_count;
		env.Environment.OpponentLoseCount = target_user_lose_count;

		// 自分側のモンスター情報群
		if (users.Length > 0) {
			env.MonstersOwn = new ColosseumLeagueBattleDetailSetupMonster[users.Length];
			for (int i = 0; i < users.Length; i++) {
				env.MonstersOwn [i] = users [i].Create ();
			}
		}

		// 相手側のモンスター情報群
		if (target_users.Length > 0) {
			// Mirrors the own side, including leaving MonstersOpponent unassigned when the
			// opponent array is empty.
			env.MonstersOpponent = new ColosseumLeagueBattleDetailSetupMonster[target_users.Length];
			for (int i = 0; i < target_users.Length; i++) {
				env.MonstersOpponent [i] = target_users [i].Create ();
			}
		}
		// ゲーム設定情報
		env.Config = config.Create();

		return env;
	}
}



/** 
 * 戦闘開始情報コモン
 * バトルセットアップ情報コモン
 *@param json バトルセットアップ情報コモン
 * @return バトルセットアップ情報コモン
 */
public class response_BATTLE_DETAIL_SETUP_COMMON : responseBase
{
	/// <summary>
	/// max_turn is private and only leaves through Create; the ids and nicknames are public because
	/// the setup parser reads user_id and target_user_id directly.
	/// </summary>
	private int max_turn;
	public int user_id;
	public int user_leader_monster_id;
	public string user_nick_name;
	public int target_user_id;
	public int target_leader_monster_id;
	public string target_nick_name;

	/// <summary>
	/// Called only once maxTurn is known to exist; the other six keys are read without presence
	/// checks of their own.
	/// </summary>
	public response_BATTLE_DETAIL_SETUP_COMMON(JSONObject json){
		this.max_turn 						= json.GetInt ("maxTurn");
		this.user_id 						= json.GetInt ("userId");
		this.user_leader_monster_id 		= json.GetInt ("userLeaderMonsterId");
		this.user_nick_name					= json.GetString ("userNickname");
		this.target_user_id 				= json.GetInt ("targetUserId");
		this.target_leader_monster_id 		= json.GetInt ("targetUserLeaderMonsterId");
		this.target_nick_name				= json.GetString ("targetUserNickname");
	}


	/// <summary>
	/// Fallback when the common block or its maxTurn key is missing; the nicknames keep the C#
	/// default of null.
	/// </summary>
	public response_BATTLE_DETAIL_SETUP_COMMON(){
		this.max_turn = 0;
	}

	/**
	 * バトル共通情報作成処理. 
	 * バトルセットアップ情報環境設定
	 */
	public ColosseumLeagueBattleDetailSetupEnvironment Create(){
		// The two user ids are not copied into the environment; they reach the model only through
		// the monster entries built by the setup parser.
		return new ColosseumLeagueBattleDetailSetupEnvironment {
			MaxTurn = max_turn,
			OwnLeaderMonsterId = user_leader_monster_id,
			OwnNickName = user_nick_name,
			OpponentLeaderMonsterId = target_leader_monster_id,
			OpponentNickName = target_nick_name
		};
	}
}


/** 
 * 戦闘開始情報ユーザ
 * バトルセットアップ情報ユーザ
 *  @param json バトルセットアップ情報ユーザ
 * @return バトルセットアップ情報ユーザ
 */
public class response_BATTLE_DETAIL_SETUP_USER : responseBase
{
	/// <summary>
	/// One instance describes one monster on one side; position later becomes MonsterIndex.
	/// </summary>
	private int action_skill_id;
	private int monster_id;
	private int position;
	private int user_monster_id;
	private int user_id;
	private int auto_skill_id;
	private int action_skill_charge_time;
	private int action_skill_initial_charge_time;
	private int max_hp;

	/// <summary>
	/// _user_id is the owner id taken from the common block rather than from this JSON, so every
	/// monster of one side shares it.
	/// </summary>
	public response_BATTLE_DETAIL_SETUP_USER(JSONObject json,int _user_id){
		this.action_skill_id 						= json.GetInt ("actionSkillId");
		this.monster_id 							= json.GetInt ("monsterId");
		this.position 								= json.GetInt ("position");
		this.user_id 								= _user_id;
		this.user_monster_id 						= json.GetInt ("userMonsterId");
		this.auto_skill_id 							= json.GetInt ("autoSkillId");
		this.action_skill_charge_time 				= json.GetInt ("actionSkillChargeTime");
		this.action_skill_initial_charge_time 	 	= json.GetInt ("actionSkillInitialChargeTime");
		this.max_hp 								= json.GetInt ("maxHp");
	}

	public response_BATTLE_DETAIL_SETUP_USER(){
		this.action_skill_id = 0;
		this.monster_id = 0;
		this.position = 0;
		this.user_monster_id = 0;
		this.auto_skill_id = 0;
		this.action_skill_id = 0;
		this.max_hp = 0;
	}

	/**
	 * バトルユーザー情報作成処理. 
	 * バトルセットアップ情報モンスター情報
	 */
	public ColosseumLeagueBattleDetailSetupMonster Create(){
		// action_skill_charge_time maps to RestTurn and action_skill_initial_charge_time to
		// MaxRestTurn, so the model receives both the current and the starting charge value.
		return new ColosseumLeagueBattleDetailSetupMonster {
			UserId = user_id,
			MonsterIndex = position,
			MonsterId = monster_id,
			MaxHp = max_hp,
			ActionSkillId = action_skill_id,
			AutoSkillId = auto_skill_id,
			RestTurn = action_skill_charge_time,
			MaxRestTurn = action_skill_initial_charge_time
		};
	}
}


/** 戦闘開始情報コンフィグ
 * バトルセットアップ情報コンフィグ
 *
 * 本来ならJsonキー名はインターフェースで使って大文字、小文字の変換させなければなりませんが、
 * サーバー側のコンフィグの項目は（new config）で追加とか変更される可能性がありますから、
 * 一旦クライアント側に変数名をサーバー側のkeyと合わせてもらいます。
 */
public class response_BATTLE_DETAIL_SETUP_CONFIG :responseBase
{
	/// <summary>
	/// Field names match the server's JSON keys and the model's member names exactly; a new timing
	/// value has to be added as a field, in both constructors and in Create to reach the model.
	/// </summary>
	private float actionEndWaitTime;
	private float atkEffectMoveTime;
	private float addAtkCounterTime;
	private float attackParticleDelayTime;
	private float battleEndWaitTime;
	private float damageEffectViewTime;
	private float turnChangeWaitTime;
	private float turnEndActionWaitTime;
	private float skillNameFadeinTime;
	private float skillNameFadeoutTime;
	private float skillNameViewTime;
	private float turnEndActionBeforeWaitTime;
	private float unitAtkEndMoveTime;
	private float unitAtkStartMoveTime;
	private float unitAtkWaitTime;
	private float timeScaleFast;

	/// <summary>
	/// Called only once actionEndWaitTime is known to exist; the other fifteen keys are read
	/// without presence checks.
	/// </summary>
	public response_BATTLE_DETAIL_SETUP_CONFIG(JSONObject json){
		this.actionEndWaitTime 					= json.GetFloat("actionEndWaitTime");
		this.atkEffectMoveTime 					= json.GetFloat("atkEffectMoveTime");
		this.addAtkCounterTime 					= json.GetFloat("addAtkCounterTime");
		this.attackParticleDelayTime 			= json.GetFloat("attackParticleDelayTime");
		this.battleEndWaitTime 					= json.GetFloat("battleEndWaitTime");
		this.damageEffectViewTime 				= json.GetFloat("damageEffectViewTime");
		this.skillNameFadeinTime 				= json.GetFloat("skillNameFadeinTime");
		this.skillNameFadeoutTime 				= json.GetFloat("skillNameFadeoutTime");
		this.skillNameViewTime 					= json.GetFloat("skillNameViewTime");
		this.turnChangeWaitTime 				= json.GetFloat("turnChangeWaitTime");
		this.turnEndActionBeforeWaitTime 		= json.GetFloat("turnEndActionBeforeWaitTime");
		this.turnEndActionWaitTime 				= json.GetFloat("turnEndActionWaitTime");
		this.unitAtkEndMoveTime 				= json.GetFloat("unitAtkEndMoveTime");
		this.unitAtkStartMoveTime 				= json.GetFloat("unitAtkStartMoveTime");
		this.unitAtkWaitTime 					= json.GetFloat("unitAtkWaitTime");
		this.timeScaleFast 						= json.GetFloat("timeScaleFast");

	}

	public response_BATTLE_DETAIL_SETUP_CONFIG(){
		this.actionEndWaitTime = 0;
		this.atkEffectMoveTime = 0;
		this.addAtkCounterTime = 0;
		this.attackParticleDelayTime = 0;
		this.battleEndWaitTime = 0;
		this.damageEffectViewTime = 0;
		this.skillNameFadeinTime = 0;
		this.skillNameFadeoutTime = 0;
		this.skillNameViewTime = 0;
		this.turnChangeWaitTime = 0;
		this.turnEndActionBeforeWaitTime = 0;
		this.turnEndActionWaitTime = 0;
		this.unitAtkEndMoveTime = 0;
		this.unitAtkStartMoveTime = 0;
		this.unitAtkWaitTime = 0;
		this.timeScaleFast = 0;
	}

	/**
	 * バトルコンフィグ作成処理.
	 * @returns config バトルコンフィグ
	 */
	public ColosseumLeagueBattleDetailSetupConfig Create()
	{
		// A plain field-for-field copy with no scaling or validation, so zero or negative values
		// from the server reach the model unchanged.
		return new ColosseumLeagueBattleDetailSetupConfig {
			actionEndWaitTime = actionEndWaitTime,
			atkEffectMoveTime = atkEffectMoveTime,
			addAtkCounterTime = addAtkCounterTime,
			attackParticleDelayTime=attackParticleDelayTime,
			battleEndWaitTime = battleEndWaitTime,
			damageEffectViewTime = damageEffectViewTime,
			skillNameFadeinTime = skillNameFadeinTime,
			skillNameFadeoutTime = skillNameFadeoutTime,
			skillNameViewTime = skillNameViewTime,
			turnChangeWaitTime = turnChangeWaitTime,
			turnEndActionBeforeWaitTime = turnEndActionBeforeWaitTime,
			turnEndActionWaitTime = turnEndActionWaitTime,
			unitAtkEndMoveTime = unitAtkEndMoveTime,
			unitAtkStartMoveTime = unitAtkStartMoveTime,
			unitAtkWaitTime = unitAtkWaitTime,
			timeScaleFast = timeScaleFast,
		};
	}
}


/** 
 * バトルターン情報
 * UserAでのJSON名変更。
 * @param json バトルターン情報
 */
public class response_BATTLE_DETAIL_TURN : responseBase
{
	/// <summary>
	/// Public, and never null after construction, so Create can size its action arrays from them
	/// directly.
	/// </summary>
	public response_BATTLE_DETAIL_TURN_ACTION[] firsts;
	public response_BATTLE_DETAIL_TURN_ACTION[] posts;
	/// <summary>
	/// Never null either: it is parsed when the end block exists and default-constructed otherwise.
	/// </summary>
	public response_BATTLE_DETAIL_TURN_END end;

	public response_BATTLE_DETAIL_TURN(JSONObject json){
		// Each turn has two acting units, first and post, plus a turn-end state. A missing or
		// empty list becomes an empty array.
		JSONObject firstObject = json.GetJSONObject ("first");
		// Both the null check and Count > 0 lead to the same empty array, so an absent list and an
		// empty list look alike afterwards.
		if (firstObject != null && firstObject.Count>0) {
			this.firsts = new response_BATTLE_DETAIL_TURN_ACTION[firstObject.Count];
			for (int i = 0; i < this.firsts.Length; i++) {
				this.firsts[i] = new response_BATTLE_DETAIL_TURN_ACTION(firstObject[i]);
			}
		} else {
			this.firsts = new response_BATTLE_DETAIL_TURN_ACTION[0];
		}
		JSONObject postObject = json.GetJSONObject ("post");
		if (postObject != null && postObject.Count>0) {
			this.posts = new response_BATTLE_DETAIL_TURN_ACTION[postObject.Count];
			for (int i = 0; i < this.posts.Length; i++) {
				this.posts[i] = new response_BATTLE_DETAIL_TURN_ACTION(postObject[i]);
			}
		} else {
			this.posts = new response_BATTLE_DETAIL_TURN_ACTION[0];
		}
		JSONObject endObject = json.GetJSONObject ("end");
		if (endObject != null) {
			this.end = new response_BATTLE_DETAIL_TURN_END (endObject);
		} else {
			// The default turn end has empty monster lists and default auto-skill objects, so
			// Create never sees null for them.
			this.end = new response_BATTLE_DETAIL_TURN_END ();
		}

	}


	/** 
	 * バトルターン情報作成処理. 
	 * バトルターン情報
	 */
	public ColosseumLeagueBattleDetailTurn Create(){
		// Each action list is wrapped in its own TurnUnit, so First and Post are always set even
		// when that unit has no actions.
		ColosseumLeagueBattleDetailTurn turn = new ColosseumLeagueBattleDetailTurn ();
		ColosseumLeagueBattleDetailTurnUnit first = new ColosseumLeagueBattleDetailTurnUnit ();
		ColosseumLeagueBattleDetailTurnAction[] firstActions = new ColosseumLeagueBattleDetailTurnAction[this.firsts.Length];
		for (int i = 0; i < firstActions.Length; i++) {
			firstActions [i] = this.firsts [i].Create ();
		}
		first.Actions = firstActions;
		turn.First = first;
		ColosseumLeagueBattleDetailTurnUnit post = new ColosseumLeagueBattleDetailTurnUnit();
		ColosseumLeagueBattleDetailTurnAction[] postActions = new ColosseumLeagueBattleDetailTurnAction[this.posts.Length];
		for (int i = 0; i < postActions.Length; i++) {
			postActions [i] = this.posts [i].Create ();
		}
		post.Actions = postActions;
		turn.Post = post;
		// End is built last, from the parsed or the default turn end.
		turn.End = this.end.Create ();
		return (turn);
	}
}


/** 
 * 戦闘ターン情報アクション
 * バトルターン情報アクションUnitA情報

 * @param json バトルターン情報アクションUserA情報
 * @returns action バトルターン情報アクションUserA情報
 */
public class response_BATTLE_DETAIL_TURN_ACTION : responseBase
{
	private int action_skill_charge_time;
	private int action_skill_effect;
	private int action_skill_effective_time;
	private int action_skill_id;
	private int action_skill_initial_charge_time;
	private string action_skill_name;
	private int action_skill_point;
	private int action_skill_target;
	/*
	 * 2回目のダメージがあるか
	 * 0:No
	 * 1:Yes
	 */
	private int second_effect_flg;
	private int auto_skill_id;
	private int auto_skill_id2;
	private int attack;
	private int action_type;
	private int attribute;
	private int position;
	private int magic;
	private int monster_id;
	private string monster_name;
	private int user_id;
	private int user_monster_id;
	/// <summary>
	/// targets and auto_skills are never null after construction, which lets Create size the model
	/// arrays from them without checks.
	/// </summary>
	private response_BATTLE_DETAIL_TURN_ACTION_TARGET[] targets;
	/// <summary>
	/// Decides which side acted; Create maps it to PlayerType.
	/// </summary>
	private int turn_unit_type;

	private response_BATTLE_DETAIL_TURN_ACTION_AUTO_SKILL[] auto_skills;
	private int auto_skill_effect;
	private int auto_skill_effect2;

	public response_BATTLE_DETAIL_TURN_ACTION(JSONObject json){
		this.action_skill_charge_time = json.GetInt ("actionSkillChargeTime");
		this.action_skill_effect = json.GetInt ("actionSkillEffect");
		this.action_skill_effective_time = json.GetInt ("actionSkillEffectiveTime");
		this.action_skill_id = json.GetInt ("actionSkillId");
		this.action_skill_initial_charge_time = json.GetInt ("actionSkillInitialChargeTime");
		this.action_skill_name = json.GetString ("actionSkillName");
		this.action_skill_point = json.GetInt ("actionSkillPoint");
		this.action_skill_target = json.GetInt ("actionSkillTarget");
		this.second_effect_flg = json.GetInt ("secondEffectFlg");
		this.auto_skill_effect = json.GetInt ("autoSkillEffect");
		this.auto_skill_effect2 = json.GetInt ("autoSkillEffect2");
		this.attack = json.GetInt ("attack");
		this.action_type = json.GetInt ("actionType");
		this.attribute = json.GetInt ("attribute");
		this.position = json.GetInt ("position");
		this.magic = json.GetInt ("magic");
		this.monster_id = json.GetInt ("monsterId");
		this.monster_name = json.GetString ("monsterName");
		this.user_id = json.GetInt ("userId");
		this.user_monster_id = json.GetInt ("userMonsterId");
		JSONObject targetsObjects = json.GetJSONObject ("target");
		// A missing or empty target list yields no targets, and Create then assigns an empty
		// Targets array rather than leaving it unset.
		if (targetsObjects != null && targetsObjects.Count>0) {
			this.targets = new response_BATTLE_DETAIL_TURN_ACTION_TARGET[targetsObjects.Count];
			for (int i = 0; i < this.targets.Length; i++) {
				targets [i] = new response_BATTLE_DETAIL_TURN_ACTION_TARGET (targetsObjects [i]);
			}
		} else {
			this.targets = new response_BATTLE_DETAIL_TURN_ACTION_TARGET[0];
		}
		this.turn_unit_type = json.GetInt ("turnUnitType");
		this.auto_skill_id = json.GetInt ("autoSkillId");
		this.auto_skill_id2 = json.GetInt ("autoSkillId2");
		JSONObject barrierObjects = json.GetJSONObject ("barrierAutoSkill");
		// The barrier auto skill is a single object, not an array, so at most one entry is built,
		// and only when it contains autoSkillId.
		if (barrierObjects != null && barrierObjects.HasField("autoSkillId")) {
			this.auto_skills = new response_BATTLE_DETAIL_TURN_ACTION_AUTO_SKILL[1];
			for (int i = 0; i < this.auto_skills.Length; i++) {
				auto_skills[i] = new response_BATTLE_DETAIL_TURN_ACTION_AUTO_SKILL(barrierObjects);
			}
		} else {
			this.auto_skills = new response_BATTLE_DETAIL_TURN_ACTION_AUTO_SKILL[0];
		}
	}


	public ColosseumLeagueBattleDetailTurnAction Create()
	{
		// Each action is built from scratch per call, so calling Create twice gives two
		// independent models.
		ColosseumLeagueBattleDetailTurnAction action = new ColosseumLeagueBattleDetailTurnAction ();
		// A turnUnitType of 0 means the player's own side; any other value is treated as the
		// opponent.
		action.PlayerType = turn_unit_type == 0 ? ColosseumLeagueBattleSideType.OWN : ColosseumLeagueBattleSideType.OPPONENT;
		// action_type goes through GetTypeFromActionType; for example 3 becomes ATTACK_SKILL and
		// an unlisted 7 becomes END.
		action.Type = GetTypeFromActionType (action_type);
		action.SkillId = action_skill_id;
		action.AutoSkillId = auto_skill_id;
		action.AutoSkillId2 = auto_skill_id2;
		action.UserId = user_id;
		action.MonsterIndex = position;
		action.Targets = new ColosseumLeagueBattleDetailTurnTarget[targets.Length];
		for (int i = 0; i < targets.Length; i++) {
			action.Targets [i] = targets [i].Create ();
		}
		// AutoSkills holds either zero or one entry, depending on whether a barrier auto skill
		// with autoSkillId was present.
		action.AutoSkills = new ColosseumLeagueBattleDetailTurnActionAutoSkill[auto_skills.Length];
		for (int i = 0; i < auto_skills.Length; i++) {
			action.AutoSkills [i] = auto_skills [i].Create ();
		}

		action.ActionSkillEffect = action_skill_effect;
		action.ActionSkillEffectiveTime = action_skill_effective_time;
		// Any value other than 0 counts as a second hit.
		action.secondEffectFlg = second_effect_flg == 0 ? false : true;
		action.AutoSkillEffect = auto_skill_effect;
		action.AutoSkillEffect2 = auto_skill_effect2;

		return(action);
	}

	/** 
	 * 行動のタイプを、クライアント内のenumへ
	 * @param action_type 行動タイプ
	 * ACT_TYPE_NONE = 0
	 * ACT_TYPE_ATTACK = 1
	 * ACT_TYPE_DEFENCE = 2
	 * ACT_TYPE_ATTACK_SKILL = 3
	 * ACT_TYPE_DEFENCE_SKILL = 4
	 * @return クライアント内のEnum
	 */
	private ColosseumLeagueBattleDetailTurnActionType GetTypeFromActionType(int action_type){
		// Codes 1 to 4 map one to one onto the client enum; NONE is folded into END together with
		// every value not listed.
		switch (action_type) {
		case 1 :
			return(ColosseumLeagueBattleDetailTurnActionType.ATTACK);
		case 2 :
			return(ColosseumLeagueBattleDetailTurnActionType.DEFENCE);
		case 3 :
			return(ColosseumLeagueBattleDetailTurnActionType.ATTACK_SKILL);
		case 4 :
			return(ColosseumLeagueBattleDetailTurnActionType.DEFENCE_SKILL);
		// Type 0 and any unknown value map to END.
		default :
			return(ColosseumLeagueBattleDetailTurnActionType.END);
		}
	}
}


/** 
 * 戦闘ターン情報アクションターゲット情報

 * @param json バトルターン情報アクションターゲット
 */
public class response_BATTLE_DETAIL_TURN_ACTION_TARGET : responseBase
{
	/// <summary>
	/// One hit on one monster, holding HP and charge time both before and after the action.
	/// </summary>
	private int after_hp;
	private int attribute;
	private int auto_skill_effect;
	private int auto_skill_id;
	private string auto_skill_name;
	private int auto_skill_point;
	private int before_hp;
	private int damage;
	private int position;
	private int initial_hp;
	private int is_alive;
	private int monster_id;
	private string monster_name;
	private int user_id;
	private int user_monster_id;
	private int effect_attribute;
	private int before_action_skill_charge_time;
	private int after_action_skill_charge_time;

	/// <summary>
	/// Every key is read without a presence check.
	/// </summary>
	public response_BATTLE_DETAIL_TURN_ACTION_TARGET(JSONObject json){
		this.after_hp 							= json.GetInt("afterHp");
		this.attribute 							= json.GetInt("attribute");
		this.auto_skill_effect 					= json.GetInt("autoSkillEffect");
		this.auto_skill_id 						= json.GetInt("autoSkillId");
		this.auto_skill_name 					= json.GetString("autoSkillName");
		this.auto_skill_point 					= json.GetInt("autoSkillPoint");
		this.before_hp 							= json.GetInt("beforeHp");
		this.damage 							= json.GetInt("damage");
		this.position 							= json.GetInt("position");
		this.initial_hp 						= json.GetInt("initialHp");
		this.is_alive 							= json.GetInt("isAlive");
		this.monster_id 						= json.GetInt("monsterId");
		this.monster_name 						= json.GetString("monsterName");
		this.user_id 							= json.GetInt("userId");
		// This key is snake_case, unlike the camelCase keys around it.
		this.user_monster_id 					= json.GetInt("user_monster_id");
		this.effect_attribute 					= json.GetInt("effectAttribute");
		this.before_action_skill_charge_time 	= json.GetInt("beforeActionSkillChargeTime");
		this.after_action_skill_charge_time 	= json.GetInt("afterActionSkillChargeTime");
	}

	/** 
	 * 戦闘ターン情報アクションターゲット作成処理. 
	 * バトルターン情報アクションターゲット
	 */
	public ColosseumLeagueBattleDetailTurnTarget Create()
	{
		// damage becomes Param and effect_attribute becomes Attr; the HP and charge-time pairs are
		// copied as they are, so beforeHp 120 and afterHp 90 give HpBefore 120 and HpAfter 90 with
		// nothing recomputed from damage.
		return new ColosseumLeagueBattleDetailTurnTarget {
			Param = damage,
			Attr = effect_attribute,
			HpBefore = before_hp,
			HpAfter = after_hp,
			RestTurnBefore = before_action_skill_charge_time,
			RestTurnAfter = after_action_skill_charge_time,
			UserId = user_id,
			MonsterIndex = position
		};
	}
}


/** 
 * 戦闘ターン情報アクションアクションスキル情報反射バリア情報
 * 
 * @param json バトルターン情報アクションアクションスキル情報反射バリア情報
 */
public class response_BATTLE_DETAIL_TURN_ACTION_AUTO_SKILL : responseBase
{
	/// <summary>
	/// Built from the barrierAutoSkill object of an action; both ids pass to the model unchanged.
	/// </summary>
	private int auto_skill_id;
	private int user_id;

	/// <summary>
	/// The caller has already confirmed autoSkillId exists; userId is read without such a check.
	/// </summary>
	public response_BATTLE_DETAIL_TURN_ACTION_AUTO_SKILL(JSONObject json){
		this.auto_skill_id = json.GetInt ("autoSkillId");
		this.user_id = json.GetInt ("userId");
	}

	public ColosseumLeagueBattleDetailTurnActionAutoSkill Create()
	{
		return new ColosseumLeagueBattleDetailTurnActionAutoSkill {
			AutoSkillId = auto_skill_id,
			UserId = user_id
		};

	}
} 


/** 
 * 戦闘ターン情報アクションターンエンド情報
 * @param json バトルターン情報アクションターンエンド情報
 * @returns バトルターン情報アクションターンエンド情報
 */
public class response_BATTLE_DETAIL_TURN_END : responseBase
{
	/// <summary>
	/// All four members are non-null after either constructor, which Create depends on because it
	/// calls into each of them.
	/// </summary>
	private response_BATTLE_DETAIL_TURN_END_USER[] users;
	private response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL user_auto_skill;
	private response_BATTLE_DETAIL_TURN_END_USER[] target_users;
	private response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL target_user_auto_skill;

	public response_BATTLE_DETAIL_TURN_END(JSONObject json){
		JSONObject userObject = json.GetJSONObject ("user");
		// Count is taken only when the object exists, so a missing user block gives zero and falls
		// into the empty-array branch.
		int userCount = userObject != null ? userObject.Count : 0;
		if (userObject != null && userCount>0) {
			this.users = new response_BATTLE_DETAIL_TURN_END_USER[userCount];
			for (int i = 0; i < this.users.Length; i++) {
				// Each element is read by index and handed to the
				// response_BATTLE_DETAIL_TURN_END_USER constructor.
				users [i] = new response_BATTLE_DETAIL_TURN_END_USER (userObject [i]);
			}
		} else {
			this.users = new response_BATTLE_DETAIL_TURN_END_USER[0];
		}
		JSONObject userAutoSkillObject = json.GetJSONObject ("userAutoSkill");
		// A missing auto-skill object falls back to the default auto-skill object, so Create
		// never sees null for userAutoSkill or targetUserAutoSkill.
		if (userAutoSkillObject != null) {
			this.user_auto_skill = new response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL (userAutoSkillObject);
		} else {
			this.user_auto_skill = new response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL ();
		}
		JSONObject targetUserObject = json.GetJSONObject ("targetUser");
		// Same handling as the own side: a missing or empty targetUser block yields an empty
		// array.
		int targetUserCount = targetUserObject != null ? targetUserObject.Count : 0;
		if (targetUserObject !=null && targetUserCount > 0) {
			this.target_users = new response_BATTLE_DETAIL_TURN_END_USER[targetUserCount];
			for (int i = 0; i < this.target_users.Length; i++) {
				this.target_users [i] = new response_BATTLE_DETAIL_TURN_END_USER (targetUserObject [i]);
			}
		} else {
			this.target_users = new response_BATTLE_DETAIL_TURN_END_USER[0];
		}
		JSONObject targetUserAutoSkillObject = json.GetJSONObject ("targetUserAutoSkill");
		if (targetUserAutoSkillObject != null) {
			this.target_user_auto_skill = new response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL (targetUserAutoSkillObject);
		} else {
			this.target_user_auto_skill = new response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL ();
		}

	}

	/// <summary>
	/// Used by the turn parser when a turn has no end block; both sides get empty monster lists and
	/// the parameterless auto-skill parser.
	/// </summary>
	public response_BATTLE_DETAIL_TURN_END(){
		this.users = new response_BATTLE_DETAIL_TURN_END_USER[0];
		this.user_auto_skill = new response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL ();
		this.target_users = new response_BATTLE_DETAIL_TURN_END_USER[0];
		this.target_user_auto_skill = new response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL ();
	}


	/** 
	 * 戦闘ターン情報アクションターンエンド情報作成処理. 
	 * 
	 */
	public ColosseumLeagueBattleDetailTurnEnd Create(){
		// The own side is filled first, then the opponent side, each getting a MonsterList with
		// the same length as the parsed array plus one AutoSkill.
		ColosseumLeagueBattleDetailTurnEnd end = new ColosseumLeagueBattleDetailTurnEnd();
		// This relies on the TurnEnd model creating its User and TargetUser members itself, since
		// none are assigned here.
		end.User.MonsterList = new ColosseumLeagueBattleDetailTurnEndMonster[users.Length];
		for (int i = 0; i < users.Length; i++) {
			end.User.MonsterList[i] = users [i].Create ();
		}
		end.User.AutoSkill = user_auto_skill.Create ();
		// Mirrors the own side, so an empty target_users still yields an empty, non-null
		// MonsterList.
		end.TargetUser.MonsterList = new ColosseumLeagueBattleDetailTurnEndMonster[target_users.Length];
		for (int i = 0; i < target_users.Length; i++) {
			end.TargetUser.MonsterList[i] = target_users [i].Create ();
		}
		end.TargetUser.AutoSkill = target_user_auto_skill.Create ();
		return (end);
	}
}
