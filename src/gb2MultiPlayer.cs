/*
 * Drives one multiplayer participant's slot in a battle: its name label, HP gauge, damage counter,
 * status balloon and a single leader unit that attacks enemies owned by GameBattle2. Call
 * SetPlayerData and then CreateLeaderUnit first, because most other members read UnitData without
 * checking it. Each frame, Update advances the attack sequence, lets the unit run its own manager,
 * and animates the damage counter. An attack is armed by SetAttackPool then Attack. The sequence
 * then moves through init, NormalAttack, waiting for the hit and enemy damage, fading the labels
 * and ending the turn. It rests at _SEQ_PLAYER_TURN_END, which IsEnded reports.
 */
using UnityEngine;
using System.Collections;

public class gb2MultiPlayer : MonoBehaviour
{
	[SerializeField]
	private GameBattle2 m_ScriptGameBattle2;
	[SerializeField]
	private GameObject m_LeaderUnitObj;
	[SerializeField]
	private GameObject m_UnitAttackLabelObj;
	[SerializeField]
	private GameObject m_UnitRecoverLabelObj;
	[SerializeField]
	private UILabel m_UnitDamageLabelObj;
	
	/// <summary>
	/// -1 means no damage is being shown, so damageManager's check (counter 0 &lt;= -1) fails and
	/// it does nothing until Damage stores a positive value.
	/// </summary>
	private int m_PlayerDamage = -1;
	private int m_PlayerDamageCntUp;
	public GameBattle2 ScriptGameBattle2{
		
		get { return m_ScriptGameBattle2; }
		set { m_ScriptGameBattle2 = value; }
	}
	
	private GameObject m_ThisObj;
	public GameObject ThisObj{
		
		get { return m_ThisObj; }
		set { m_ThisObj = value; }
	}

	[SerializeField]
	private GameStringsFont m_PlayerNameLabel;

	[SerializeField]
	private UISprite m_PlayerHpGauge;

	[SerializeField]
	private GameObject m_BalloonObj;

	[SerializeField]
	private GameStringsFont m_BalloonLabel;

	[SerializeField]
	private UISprite m_BalloonSprite;
	
	private LOGIN_STATUS m_LoginStatus;
	
	private int m_UserId;
	public int UserId{
		
		get { return m_UserId; }
		set { m_UserId = value; }
	}
	
	private string m_PlayerName;
	public string PlayerName{
		
		get { return m_PlayerName; }
	}

	private int m_PlayerMaxHp;
	private int m_PlayerHp;

	private gb2PlayerUnit m_UnitData;
	public gb2PlayerUnit UnitData {

		get { return m_UnitData; }
		set { m_UnitData = value; }
	}
	
	private BattlePlayerMonsterList [] m_BattlePlayerMonsterParty;
	public BattlePlayerMonsterList [] BattlePlayerMonsterParty{
		
		get { return m_BattlePlayerMonsterParty; }
		set { m_BattlePlayerMonsterParty = value; }
	}
	
	private BattlePlayerMonsterList m_BattlePlayerMonsterLeader;
	public BattlePlayerMonsterList BattlePlayerMonsterLeader{
		
		get { return m_BattlePlayerMonsterLeader; }
		set { m_BattlePlayerMonsterLeader = value; }
	}

	public int MonsterId{
		
		get { return UnitData != null ? UnitData.monsterID : 0; }
	}	
	
	private int m_MonsterLv;
	public int MonsterLv {
		
		get { return m_MonsterLv; }
		set { m_MonsterLv = value; }
	}

	private Vector3 m_DefaultWorldPosition;
	/// <summary>
	/// Captured once in Start and used as the start point of every attack projectile, so moving the
	/// object afterwards does not move where shots come from.
	/// </summary>
	private Vector3 m_WorldPosition;
	private int m_TargetEnemy;
	private int m_Attack;
	private int m_AttackPool;
	private int m_AttackIndex;
	public bool m_bCantTarget;
	public _SEQ_PLAYER_ATTACK m_seq_player_attack;
	
	private const int _UNIT_DATA_NUM = 1;
	private GameBattle2._UNIT_ATTACK_TYPE m_AttackType;

	float totalDamageDrawWait = 0;
	float moveWait = 0;
	/// <summary>
	/// Used both as a delay in seconds for label fades and return moves, and as a y offset for the
	/// projectile's end point.
	/// </summary>
	const float ATTACK_INTERVAL = 0.2f;
	float attackEndWait = 0;	

	public enum LOGIN_STATUS {
		
		LOGOUT,	// ログアウト
		LOGIN,	// ログイン中
	}

	public enum _SEQ_PLAYER_ATTACK
	{
		_SEQ_PLAYER_ATTACK_INIT,
		_SEQ_PLAYER_ATTACK,
		_SEQ_PLAYER_ATTACK_EFFECT,

		_SEQ_PLAYER_ATTACK_ENEMY_DAMAGE,
		_SEQ_PLAYER_ATTACK_ENEMY_DEAD_CHECK,
		_SEQ_PLAYER_ATTACK_ENEMY_MESSAGE,
		_SEQ_PLAYER_ATTACK_ENEMY_DEAD_END,
		_SEQ_PLAYER_ATTACK_ENEMY_MOVE,
		_SEQ_PLAYER_ATTACK_END_WAIT,
		_SEQ_PLAYER_ATTACK_END,
		_SEQ_PLAYER_TURN_END,
	}
	
	public enum BALLOON_TYPE
	{
		NONE = 0,
		CHAT = 1,
		ACTIONSKILL = 2,
		LOGOUT = 3,
		LOGIN = 4,
		DEAD = 5
	}
	
	bool m_CreateFlag;

	/// <summary>
	/// Starting at _SEQ_PLAYER_ATTACK_END means the first Update runs the END branch once: it stops
	/// the unit effect, calls TurnEnd and settles at TURN_END. CreateLeaderUnit must therefore have
	/// run before that frame.
	/// </summary>
	public void Start()
	{
		m_DefaultWorldPosition = gameObject.transform.position;
		m_WorldPosition = gameObject.transform.position;
		m_bCantTarget = false;
		m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END;
		m_LoginStatus = LOGIN_STATUS.LOGIN;
	}
	
	/// <summary>
	/// The order matters. The attack sequence reads the unit state that the same frame's
	/// UnitData.manager call may then change, and the damage counter runs last.
	/// </summary>
	private void Update()
	{
		userPlayerAttackMain(m_AttackType);
		playerUnitManager();
		damageManager();
	}
	
	public void SetPlayerData(int UserId , string Name , int Hp)
	{
		m_UserId = UserId;

		m_PlayerName = Name;
		
		// Names over 9 characters become their first 8 plus an ellipsis. A 12-character name shows
		// 8 characters and "…", while a 9-character name is shown whole.
		if(Name.Length > 9)
		{
			m_PlayerNameLabel.text = Name.Substring(0,8) + "…";
		}
		else
		{
			m_PlayerNameLabel.text = Name;
		}

		// Both current and max HP start at the given value, so the gauge starts full.
		m_PlayerMaxHp = m_PlayerHp = Hp;
		m_PlayerHpGauge.fillAmount = 1.0f;
	}
	
	public void CreateLeaderUnit(BattlePlayerMonsterList _battlePlayerMonsterLeader)
	{
		// Only the first call builds the unit; later calls return at once, even with a different
		// leader.
		if (m_CreateFlag)
		{
			return;
		}
		m_CreateFlag = true;
		
		m_LeaderUnitObj.SetActive(true);
		UnitData = new gb2PlayerUnit(
			_battlePlayerMonsterLeader, 
			m_LeaderUnitObj, 
			m_UnitAttackLabelObj, 
			ScriptGameBattle2);
		
		BattlePlayerMonsterLeader = _battlePlayerMonsterLeader;
		
		UnitData.setUnitRecoverLabelObj (m_UnitRecoverLabelObj);
		
		Color attributeColor;
		attributeColor = new Color ();
		// The attribute picks which particle prefab from unitEffectArray is cloned as the unit's
		// aura. Only the five listed attributes set an effect here.
		switch (UnitData.attribute) {
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
			UnitData.setUnitEffect ((GameObject) Instantiate (ScriptGameBattle2.unitEffectArray [(int)GameBattle2._UNIT_EFFECT_PARTICLE._UNIT_EFFECT_AQUA]));
			attributeColor = Util.convertColor ((float)66, (float)183, (float)231, 255);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
			UnitData.setUnitEffect ((GameObject) Instantiate (ScriptGameBattle2.unitEffectArray [(int)GameBattle2._UNIT_EFFECT_PARTICLE._UNIT_EFFECT_FIRE]));
			attributeColor = Util.convertColor ((float)255, (float)103, (float)103, 255);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
			UnitData.setUnitEffect ((GameObject) Instantiate (ScriptGameBattle2.unitEffectArray [(int)GameBattle2._UNIT_EFFECT_PARTICLE._UNIT_EFFECT_WOOD]));
			attributeColor = Util.convertColor ((float)66, (float)231, (float)67, 255);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
			UnitData.setUnitEffect ((GameObject) Instantiate (ScriptGameBattle2.unitEffectArray [(int)GameBattle2._UNIT_EFFECT_PARTICLE._UNIT_EFFECT_THUNDER]));
			attributeColor = Util.convertColor ((float)231, (float)226, (float)66, 255);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
			UnitData.setUnitEffect ((GameObject) Instantiate (ScriptGameBattle2.unitEffectArray [(int)GameBattle2._UNIT_EFFECT_PARTICLE._UNIT_EFFECT_DARK]));
			attributeColor = Util.convertColor ((float)209, (float)103, (float)255, 255);
			break;
		} 

		// Shrinks the aura particles. Emission rate is raised to 150 during an attack and set back
		// to 10 at its end.
		UnitData.unitEffect.particleSystem.startSize = 0.2f;	
		
		UnitData.unitSkillEffectSe = GameSoundManager._SOUND_SE._SOUND_SE_NONE;	// スキルSE
		// A skill sound is looked up only when an action skill exists (id above 0); otherwise the
		// SE stays NONE.
		if (UnitData.skillData.actionSkillId > 0) {
			UnitData.unitSkillEffectSe = SkillManager.setUnitSkillSe (UnitData.skillData.actionSkillId, UnitData.skillData.actionSkillData.SoundEffect);
		}
		UnitData.totalAttack = 0;
		UnitData.attackLabel.setAttackDamage (0, false);
		MonsterLv = _battlePlayerMonsterLeader.Level;	
	}
	
	public void SetTargetEnemy(int EnemyId)
	{
		m_TargetEnemy = EnemyId;
	}
	
	public void SetAttackType(GameBattle2._UNIT_ATTACK_TYPE Type)
	{
		m_AttackType = Type;
	}

	/// <summary>
	/// The pool is what the next Attack call will spend. The label is set to 0 and then to the pool
	/// value, and the unit's totalAttack is kept equal to the pool.
	/// </summary>
	public void SetAttackPool(int Attack)
	{
		m_AttackPool = Attack;
		UnitData.totalAttack = m_AttackPool;
		UnitData.attackLabel.setAttackDamage (0, false);
		UnitData.attackLabel.setAttackDamage (m_AttackPool, false);
	}

	public int GetAttackPool()
	{
		return m_AttackPool;
	}

	/// <summary>
	/// Does nothing when the pool is 0 or less. Otherwise it moves the pool into m_Attack and
	/// empties the pool, so a second call without a new SetAttackPool is ignored.
	/// </summary>
	public void Attack(int index)
	{
		if(m_AttackPool > 0)
		{
			m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_INIT;
			m_Attack = m_AttackPool;
			m_AttackPool = 0;
			m_AttackIndex = index;
		}
	}

	/// <summary>
	/// Non-positive values are ignored. Healing goes through SetHp, so it cannot exceed max HP, but
	/// the recover label shows the full requested amount.
	/// </summary>
	public void Recover(int _recover)
	{
		if(_recover > 0)
		{
			SetHp(m_PlayerHp + _recover);
			UnitData.setUnitRecoverLabelPoint (_recover);
		}
	}
	
	/// <summary>
	/// Non-positive values are ignored. Storing the damage starts damageManager's count-up on the
	/// shown label.
	/// </summary>
	public void Damage(int _damage)
	{
		if (_damage > 0) {
			SetHp (m_PlayerHp - _damage);
			m_PlayerDamage = _damage;
			m_UnitDamageLabelObj.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// Clamps to the range 0 to max. With max 1000, setting 1200 gives 1000 and a fill of 1.0;
	/// setting -50 gives 0 and a fill of 0.
	/// </summary>
	public void SetHp(int Hp)
	{
		m_PlayerHp = Hp;
		
		if(m_PlayerHp > m_PlayerMaxHp)
		{
			m_PlayerHp = m_PlayerMaxHp;
		}
		else if(m_PlayerHp < 0)
		{
			m_PlayerHp = 0;
		}

		m_PlayerHpGauge.fillAmount = (float)m_PlayerHp / (float)m_PlayerMaxHp;
	}
	
	/// <summary>
	/// Setting a new max also refills HP to that max.
	/// </summary>
	public void SetMaxHp(int Hp)
	{
		m_PlayerMaxHp = Hp;
		
		SetHp(Hp);
	}

	public int GetHp()
	{
		return m_PlayerHp;
	}

	public int GetMaxHp()
	{
		return m_PlayerMaxHp;
	}

	public bool IsEnded()
	{
		if(m_seq_player_attack == _SEQ_PLAYER_ATTACK._SEQ_PLAYER_TURN_END)
		{
			return true;
		}
		return false;
	}

	public void TurnEnd()
	{
		if (UnitData != null) {
			UnitData.turnEnd ();
		}
	}



	/* プレイヤーのユニットの攻撃 */
	private void userPlayerAttackMain (GameBattle2._UNIT_ATTACK_TYPE _type)
	{		
		// The sequence advances at most one state per frame, and some states wait on unit or enemy
		// state before moving on. TURN_END does nothing until Attack sets INIT again.
		switch (m_seq_player_attack) {
			
		// Raising the thumbnail and egg-light depths draws the attacking unit above the others for
		// the duration of the attack.
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_INIT:
			// アタックしているモンスターだけ前に
			UnitData.unitThumTex.GetComponent<UITexture> ().depth = 10;
			UnitData.eggLightSprite.depth = 11;
			
			UnitData.unitEffect.SetActive (true);
			UnitData.unitEffect.particleSystem.emissionRate = 150;
			
			m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK;
			break;
			
			
		// NormalAttack runs exactly once per armed attack, because the state moves on straight
		// after.
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK:
			// 攻撃処理
			NormalAttack ();
			m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_EFFECT;
			break;
			
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_EFFECT:
			// Waits until the unit leaves the ATTACK state, which userEnemyHitDamage does when the
			// delayed hit lands. If NormalAttack returned early, the state may never have been
			// ATTACK, and this passes immediately.
			if (checkUnitState (gb2PlayerUnit._UNIT_STATE._UNIT_STATE_ATTACK) == 0) {
				totalDamageDrawWait = 0;
				// Each enemy that took damage from this attack index gets a total-damage display
				// coroutine. The 0.3 s wait is set only if at least one did.
				for(int i=0; i<ScriptGameBattle2.EnemyList.Count; i++){
					if(ScriptGameBattle2.EnemyList[i].GetDamageViewTotalDamage (m_AttackIndex) > 0){
						totalDamageDrawWait = 0.3f;
						StartCoroutine(ScriptGameBattle2.enemyTotalDamageUpdate (i,  0.3f, m_AttackIndex));
					}
				}
				m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DAMAGE;
			}
			break;
		
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DAMAGE:
			totalDamageDrawWait -= Time.deltaTime;
			// After the 0.3 s display wait, it keeps waiting while any enemy is still in its
			// DAMAGE state.
			if(totalDamageDrawWait <= 0f){
				// 敵一体分のダメージ処理がすべて終わらないと次の敵の死亡チェック
				if(ScriptGameBattle2.checkEnemyState (gb2Enemy._ENEMY_STATE._ENEMY_STATE_DAMAGE) == 0){
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_CHECK;
				}
			}
			break;
		
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_CHECK:
			// The return move and label fade both use ATTACK_INTERVAL as a delay, so the unit
			// slides back as the centre label fades.
			if (UnitData.attackLabel.UnitAttackLabel.gameObject.activeSelf){
				iTween.Stop(UnitData.obj);
				// 上スライドしながらさっきとは逆に戻る
				iTween.MoveTo(UnitData.obj, iTween.Hash("y", UnitData.dPosition.y, "time", 0.15f, "delay", ATTACK_INTERVAL, "islocal", true, "easetype", iTween.EaseType.linear));
				// effectの中央削除
				UnitData.attackLabel.UnitAttackLabel.GetComponent<SpriteAnimCont> ().Delay = ATTACK_INTERVAL;
				UnitData.attackLabel.UnitAttackLabel.GetComponent<SpriteAnimCont> ().fadeOutStart ();
			}
			// effectivenessの削除
			if (UnitData.atkEffectiveness.activeSelf) {
				UnitData.atkEffectiveness.GetComponent<SpriteAnimCont> ().Delay = ATTACK_INTERVAL;
				UnitData.atkEffectiveness.GetComponent<SpriteAnimCont> ().fadeOutStart ();
			}
			moveWait = 0.15f;
			m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END;
			break;
			
		// Emission goes back to 10 before the effect is stopped and hidden. TurnEnd is called only
		// here, once per attack.
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END:
			UnitData.unitEffect.particleSystem.emissionRate = 10;	// エミッション数を通常に戻す
			UnitData.unitEffect.particleSystem.Stop ();
			UnitData.unitEffect.SetActive (false);
			TurnEnd ();
			m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_TURN_END;
			break;
			
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_TURN_END:
			
			break;
		}
	}
	
	private void NormalAttack()
	{	
		// No enemies means no target, no state change and no effect.
		if(ScriptGameBattle2.EnemyList.Count <= 0) return;
		
		// 攻撃先のチェックをする（アタックの時にも使うので）
		int TargetEnemyTemp = -1;
		int Attack = 0;
		float AnimeWaitTime = 0.0f;
		bool bAttack = false;

		// アクティブスキル利用中は攻撃を行わない
		if (UnitData.skillData.actionSkillSacrifice) {
			return;
		}
		// バインド中
		if(UnitData.badStatusBindTern > 0){
			return;
		}
		// 元々攻撃している敵がいればこれだけを攻撃するようにさせる。そうして倒せなければ次の敵に当たる
		int eNo = m_TargetEnemy;
		// TargetEnemyTemp is still -1 here, so without a target set by SetTargetEnemy, eNo stays
		// -1 and nothing is attacked.
		if(eNo == -1) {
			eNo = TargetEnemyTemp;
		}
		// 敵いるかいないか判定した後にリストの初めを攻撃
		if(eNo != -1)
		{
			// An all-attack adds m_Attack to every enemy's simulated damage. drainTouchDamage then
			// grows per enemy: 3 enemies at 100 attack add 300.
			if( UnitData.skillData.autoAllAttack > 0 || UnitData.skillData.actionSkillAllAttack )
			{
				// 全体攻撃スキルの場合
				for(int enemyIndex = 0;enemyIndex < ScriptGameBattle2.EnemyList.Count; enemyIndex ++)
				{
					Attack = m_Attack;
					ScriptGameBattle2.EnemyList[enemyIndex].simulateDamage += Attack;
					ScriptGameBattle2.EnemyList[enemyIndex].attackDamageCount ++;
					UnitData.skillData.drainTouchDamage += Attack;
					bAttack = true;
				}
			}
			else 
			{
				// A single-target attack replaces drainTouchDamage with this attack's value
				// instead of adding to it.
				Attack = m_Attack;
				if( GetAttackEnemyTargetIsAliveSimulate( eNo ) )
				{
					ScriptGameBattle2.EnemyList[eNo].simulateDamage += Attack;
					ScriptGameBattle2.EnemyList[eNo].attackDamageCount ++;
					UnitData.skillData.drainTouchDamage = Attack;
					bAttack = true;
				}
			}

			if (bAttack) 
			{
				// One effect coroutine is started for enemy eNo even on an all-attack. The delayed
				// hit through userEnemyHitDamage calls setEnemyDamage only for that index.
				StartCoroutine( userAttackEffect( eNo, AnimeWaitTime, GameBattle2._UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NORMAL, UnitData.attribute ) );
				AnimeWaitTime += ATTACK_INTERVAL;
				UnitData.ternAttackFlg = true;
				// Setting ATTACK is what makes the EFFECT stage wait for the hit.
				UnitData.state = gb2PlayerUnit._UNIT_STATE._UNIT_STATE_ATTACK;
				TargetEnemyTemp = eNo;
			}
		}
	}
	
	/// <summary>
	/// Returns false only when the index is past the end of the enemy list. It reads no enemy
	/// health or state.
	/// </summary>
	public bool GetAttackEnemyTargetIsAliveSimulate( int TargetEnemy )
	{
		bool ret = true;
		if(TargetEnemy >= ScriptGameBattle2.EnemyList.Count)
		{
			ret = false;
		}
		return ret;
	}
	

	/* ユニットの攻撃時のエフェクト等 */
	private void unitAttackTargetParticle(
		Vector3 StartPos, 
		Vector3 TargetPos, 
		float _waitTime, 
		monsterMasterData.MONSTER_ATTRIBUTE _attribute) {
		// An attribute outside the five cases logs an error and leaves the projectile null for the
		// tween below.
		GameObject wAttacklight = null;
		switch (_attribute) {
		default:
			Debug.LogError ("[gb2MultiPlayer] non suport attribute! -> " + _attribute);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
			wAttacklight = (GameObject)Instantiate (
					ScriptGameBattle2.effectObj [(int)GameBattle2._EFFECT._EFFECT_ATTACK_FIRE],
					StartPos, 
					Quaternion.identity);
			GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_FIRE, false, false, 3);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
			wAttacklight = (GameObject)Instantiate (
					ScriptGameBattle2.effectObj [(int)GameBattle2._EFFECT._EFFECT_ATTACK_WATER],
					StartPos, 
					Quaternion.identity);
			GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_WATER, false, false, 3);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
			wAttacklight = (GameObject)Instantiate (
					ScriptGameBattle2.effectObj [(int)GameBattle2._EFFECT._EFFECT_ATTACK_LIGHT],
					StartPos, 
					Quaternion.identity);
			GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_THUNDER, false, false, 3);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
			wAttacklight = (GameObject)Instantiate (
					ScriptGameBattle2.effectObj [(int)GameBattle2._EFFECT._EFFECT_ATTACK_WIND],
					StartPos, 
					Quaternion.identity);
			GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_LIGHT, false, false, 3);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
			wAttacklight = (GameObject)Instantiate (
					ScriptGameBattle2.effectObj [(int)GameBattle2._EFFECT._EFFECT_ATTACK_DARK],
					StartPos, 
					Quaternion.identity);
			GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_DARK, false, false, 3);
			break;
		}
		Vector3 start_pos = new Vector3 ();
		// The projectile flies from above the midpoint to just below the target. With start (0,0)
		// and target (2,4), the path runs from (1, 2.5, 0) to (2, 3.8, 0).
		float center_x = (StartPos.x + TargetPos.x) / 2.0f;
		float center_y = (StartPos.y + TargetPos.y) / 2.0f;
		start_pos.Set (center_x, center_y + 0.5f, 0);
		Vector3[] path = new Vector3[2];
		path [0] = start_pos;
		path [1].Set (TargetPos.x, TargetPos.y - ATTACK_INTERVAL, 0);
		
		// The flight time is the same _waitTime that userAttackEffectFinish waits before applying
		// the hit.
		iTween.MoveTo (wAttacklight, iTween.Hash (
			"path", path,
			"time", _waitTime,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		
		// 突き刺す感覚　移動-->静止-->移動
		iTween.MoveTo (UnitData.obj, iTween.Hash (
			"y", UnitData.dPosition.y + 25, 
			"time", 0.1f, 
			"islocal", true, 
			"easetype", iTween.EaseType.linear));
		// The second move starts after the first one's 0.1 s, so the unit jumps up 25, then
		// settles at +10 for the stab effect.
		iTween.MoveTo (UnitData.obj, iTween.Hash (
			"y", UnitData.dPosition.y + 10, 
			"time", 0.1f, 
			"delay",0.1f, 
			"islocal", true, 
			"easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// NormalAttack passes a wait of 0, so the projectile launches on the next frame.
	/// </summary>
	private IEnumerator userAttackEffect(int _enemy, float _animeWaitTime, GameBattle2._UNIT_ATTACK_TYPE _attackType, monsterMasterData.MONSTER_ATTRIBUTE _attribute) {
		yield return new WaitForSeconds(_animeWaitTime);
		// Flight time in seconds, reused as the delay before the hit is applied.
		float _waitTime = 0.45f;	// 流れる時間で着弾
		
		monsterMasterData.MONSTER_ATTRIBUTE attribute = _attribute;
		Vector3 start_pos = m_WorldPosition;
		Vector3 target_pos = (Vector3)ScriptGameBattle2.EnemyList[_enemy].getWorldPos ();
		unitAttackTargetParticle(start_pos, target_pos, _waitTime, attribute);

		StartCoroutine(userAttackEffectFinish(_enemy, _waitTime, _attackType, attribute));
	}
	
	/// <summary>
	/// Applying the damage after the same delay as the projectile's flight makes the hit coincide
	/// with its arrival.
	/// </summary>
	private IEnumerator userAttackEffectFinish(int _enemy, float _waitTime, GameBattle2._UNIT_ATTACK_TYPE _attackType, monsterMasterData.MONSTER_ATTRIBUTE _attribute) {
		yield return new WaitForSeconds(_waitTime);
		userEnemyHitDamage(_enemy, _attackType, _attribute);
	}
	
	private void userEnemyHitDamage(int _enemyIndex, GameBattle2._UNIT_ATTACK_TYPE _attackType, monsterMasterData.MONSTER_ATTRIBUTE _attribute)
	{
		int enemyId = _enemyIndex;
		// m_Attack is read when the hit lands, not when the attack started, so it reflects any
		// later change made before then.
		int Attack = m_Attack;
		int CriticalType = 0;
		float AttributeAttackRate = 1.0f;
		bool isAllAttackTelop = false;
		bool isCriticalTelop = false;
		gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT _var_by_skill = gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_NORMAL;

		
		// ダメージセット
		ScriptGameBattle2.setEnemyDamage(-1, enemyId, Attack, _attribute, true);
		
		GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._PLAYER__NOMAL_ATTACK_1, false, false, 3);
		
		// ユニット リアクション 復帰
		UnitData.powerChargeAlpha = 0.0f;
		UnitData.powerChargeCount = 0.0f;
		// Leaving the ATTACK state is what releases the EFFECT stage of userPlayerAttackMain.
		UnitData.state = gb2PlayerUnit._UNIT_STATE._UNIT_STATE_LIGHT_FADE_OUT;
	}

	public Vector2 getWorldPos()
	{
		// The leader object's position is converted to a Vector2, dropping z.
		return m_LeaderUnitObj.transform.position;
	}

	// ユニットの状態取得
	public int checkUnitState (gb2PlayerUnit._UNIT_STATE _state)
	{
		// With a single unit the result is only ever 0 or 1. Callers test it against 0.
		int count = 0;
		
		if (UnitData.state == _state) {
			count ++;
		}
		
		return count;
	}



	/*
	 * 	ユニット更新
	 */
	private void playerUnitManager(){
		
		// The unit's own per-frame logic runs only once CreateLeaderUnit has built it.
		if( UnitData != null ){
			UnitData.manager();
		}
	}
	
	// ダメージマネージャー
	private void damageManager()
	{
		if(m_PlayerDamageCntUp <= m_PlayerDamage)
		{
			// The counter climbs by twice the damage per second, so it reaches the total in about
			// half a second. For example, 100 damage at 60 fps (deltaTime about 0.0167) adds
			// 3.33 rounded up to 4 per frame. Every step is rounded up, so any frame with time passing adds at least 1.
			m_PlayerDamageCntUp += Mathf.CeilToInt((float)m_PlayerDamage * (Time.deltaTime * 2.0f));

			// The counter is clamped to the exact damage, so the label ends on the true value. A
			// reset to the idle sentinel is then scheduled.
			if(m_PlayerDamageCntUp >= m_PlayerDamage)
			{
				m_PlayerDamageCntUp = m_PlayerDamage;
				StartCoroutine(initDamageCntUp(0.51f));
			}

			m_UnitDamageLabelObj.text = "-" + m_PlayerDamageCntUp.ToString();	// 数字カウントアップ
		}
	}

	// 数値初期化
	private IEnumerator initDamageCntUp(float _delay)
	{
		// After about half a second the counter returns to 0 and the sentinel to -1, which stops
		// damageManager and hides the label.
		yield return new WaitForSeconds(_delay);
		m_PlayerDamageCntUp = 0;
		m_PlayerDamage = -1;
		m_UnitDamageLabelObj.gameObject.SetActive(false);
	}

	public void SetBalloonInfo (BALLOON_TYPE type , string text)
	{
		// CHAT and NONE keep an empty sprite name, so only the text is shown.
		string sprite = string.Empty;
		
		switch(type){
		case BALLOON_TYPE.CHAT:
			break;
		case BALLOON_TYPE.ACTIONSKILL:
			sprite = "Actionskilll";
			break;
		case BALLOON_TYPE.LOGOUT:
			sprite = "MemberLogout";
			break;
		case BALLOON_TYPE.LOGIN:
			sprite = "MemberLogin";
			break;
		case BALLOON_TYPE.DEAD:
			sprite = "MemberSwoon";
			break;
		default:
			break;
		}
		
		if(m_BalloonSprite.spriteName != sprite){
			m_BalloonSprite.spriteName = sprite;
		}
		
		// Uses the same truncation as the player name: more than 9 characters gives 8 plus an
		// ellipsis.
		if( text.Length > 9 ){
			m_BalloonLabel.text = text.Substring( 0, 8 ) + "…";
		}
		else{
			m_BalloonLabel.text = text;
		}

		// Stopping by name works because ViewBalloon is always started by name. Removing any
		// iTween on the balloon cancels an unfinished scale-in, so a new message restarts the full
		// pop-in and display time.
		StopCoroutine("ViewBalloon");
		var t = m_BalloonObj.GetComponent<iTween>();
		if(null != t){
			DestroyImmediate(t);
		}

		StartCoroutine("ViewBalloon");
	}
	
	private IEnumerator ViewBalloon()
	{
		// The balloon pops in over 0.2 s and hides 2.2 s after the start, unless a newer
		// SetBalloonInfo call restarts it.
		m_BalloonObj.SetActive(true);
		
		// サイズの修正
		m_BalloonObj.transform.localScale = Vector3.zero;
		iTween.ScaleTo (m_BalloonObj, iTween.Hash(
			"x", 1f,
			"y", 1f,
			"z", 1f,
			"time", 0.2f,
			"easetype", iTween.EaseType.easeOutBack));
		
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(2f);
		
		m_BalloonObj.SetActive(false);
	}
	
	public void UserLogout (Shader _shader)
	{
		// The status check makes repeated logouts do nothing, so the balloon and shader change
		// happen once per transition. m_bCantTarget is raised until the next login.
		if(m_LoginStatus == LOGIN_STATUS.LOGIN){
			SetBalloonInfo( BALLOON_TYPE.LOGOUT , string.Empty );
			m_UnitData.unitThumTex.GetComponent<UITexture>().shader = _shader;
			m_bCantTarget = true;
			m_LoginStatus = LOGIN_STATUS.LOGOUT;
		}
	}

	public void UserLogin (Shader _shader)
	{	
		// This mirrors UserLogout: it only acts on a logged-out player and clears m_bCantTarget.
		if(m_LoginStatus == LOGIN_STATUS.LOGOUT){
			SetBalloonInfo( BALLOON_TYPE.LOGIN , string.Empty );
			m_UnitData.unitThumTex.GetComponent<UITexture>().shader = _shader;
			m_bCantTarget = false;
			m_LoginStatus = LOGIN_STATUS.LOGIN;
		}
	}

	public LOGIN_STATUS GetLoginStatus ()
	{
		return m_LoginStatus;
	}
	
	public void UserDead (Shader _shader)
	{
		// Dying changes only the shader and balloon. Login status and m_bCantTarget stay as they
		// were.
		m_UnitData.unitThumTex.GetComponent<UITexture>().shader = _shader;
		SetBalloonInfo (BALLOON_TYPE.DEAD, string.Empty);
	}
	
	public void UserRevival (Shader _shader)
	{
		// Only the shader is restored; no balloon is shown and no status changes.
		m_UnitData.unitThumTex.GetComponent<UITexture>().shader = _shader;		
	}
}
