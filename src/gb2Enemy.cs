/*
 * Holds one enemy's battle values and the scene objects that show it, and plays one animation
 * state at a time. Callers switch the state through setAttack, setActionName, setDamageShake,
 * setMove or setDeadEffect. manager(), called every frame, moves that animation forward and goes
 * back to WAIT through endAnime. The green HP bar is set at once on every HP change, while the red
 * bar drains after it through hpGaugeAnim. lotPattern picks an AI action into aiActionIndex, and
 * getAttackLot and the getAction* methods read that skill, answering 0 or null when none is
 * chosen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵１体分（GameBattle2 の enemyList、gb2MultiPlayMain / gb2MultiPlayer も読む）。
/// Built by GameBattle2.setEnemy from the floor's BattleEnemyList with its texture object. It keeps
/// the enemy's HP, attack turn and AI lot (the skill chosen each turn from its AI patterns and the
/// numbers drawn for it), the damage taken this turn (also per user in multiplay), and its gauge,
/// label and effect objects. manager() runs the state: appearance, damage, attack and move
/// animations return to WAIT, a death goes DEAD -> ITEM_DROP (GameBattle2 then collects the drops
/// and sets NONE, after which the enemy is removed) or straight to NONE when it drops nothing.
/// </summary>
public class gb2Enemy
{
	/// <summary>
	/// manager() plays only APPEARANCE, APPEARANCE_HP_ANIM, ACTION_NAME, ATTACK, DAMAGE, MOVE and
	/// DEAD; WAIT, NONE and ITEM_DROP stay as they are until a caller changes them.
	/// </summary>
	public enum _ENEMY_STATE
	{
		_ENEMY_STATE_NONE = 0,				// 消去待ち
		_ENEMY_STATE_WAIT,					// 待機
		_ENEMY_STATE_APPEARANCE,			// 出現
		_ENEMY_STATE_APPEARANCE_HP_ANIM,	// 出現時のHPゲージ
		_ENEMY_STATE_ACTION_NAME,			// 行動名の表示
		_ENEMY_STATE_ATTACK,				// 攻撃
		_ENEMY_STATE_DAMAGE,				// 被ダメージ
		_ENEMY_STATE_MOVE,					// 位置移動
		_ENEMY_STATE_DEAD,					// 死亡演出
		_ENEMY_STATE_ITEM_DROP,				// ドロップ中
	}

	/// <summary>
	/// 行動時の発光
	/// </summary>
	public enum _ENEMY_LIGHT_STATE
	{
		_INIT = 0,
	}

	/// <summary>
	/// マルチプレイ：ユーザーごとのヘイト計算用
	/// </summary>
	public class HateCalculate
	{
		/// <summary>
		/// ClearOnceDamage sets onceDamage to 0 each turn while totalDamage keeps adding up; only
		/// onceDamage and cantTarget decide the targets here.
		/// </summary>
		public int onceDamage;		// このターンに与えたダメージ
		public int totalDamage;		// 合計ダメージ
		public int hp;				// ユーザーのHP
		public bool cantTarget;		// 攻撃対象にできない（死亡など）
	}

	/// <summary>
	/// 中断復帰用データ
	/// </summary>
	[System.Serializable]
	public class ResumeStruct
	{
		/// <summary>
		/// FromResumeStruct clamps hp against the enemy's own maxHp, so it needs an enemy already
		/// built by the constructor; state and the per-turn lot are not stored.
		/// </summary>
		public int indexInFloorEnemyList;
		public int hp;
		public int attackTurn;
		public int badStatusBindTern;
		public int badStatusParalysisTern;
		public int aiAtkUpPoint;
		public int aiAtkTern;
		public int aiDefUpPoint;
		public int aiDefTern;
		public int aiBarrierAttackPoint;
		public int aiBarrierAttackTern;
		public int aiBarrierSkillPoint;
		public int aiBarrierSkillTern;
		public int aiChargePoint;
		public bool aiFirstAttackCheck;
	}

	/// <summary>
	/// Move length in frames used when setMove gets 0 or less.
	/// </summary>
	private const float _MOVE_FRAME_DEFAULT = 10f;
	/// <summary>
	/// Seconds taken by the appearance, HP gauge, action name, attack and death animations.
	/// </summary>
	private const float _ANIME_TIME = 0.3f;

	// 基本情報
	public BattleEnemyList battleEnemyList;
	public DungeonFloorMonsterAI aiData;
	public int enemyId;
	public monsterMasterData.MONSTER_ATTRIBUTE attribute;
	public monsterMasterData.MONSTER_TRIBE tribe;
	public int mScale;
	public int hp;
	public int maxHp;
	public int hpGauge;							// ゲージに表示中のHP
	/// <summary>
	/// The label shows attackTurn clamped at 0; attackTurnMax keeps the data's AttackTern.
	/// </summary>
	public int attackTurn;
	public int attackTurnMax;
	public int indexInFloorEnemyList;
	public bool bossFlg;
	public bool bossMessageFlg;
	public bool death;
	public _ENEMY_STATE state = _ENEMY_STATE._ENEMY_STATE_WAIT;
	public _ENEMY_LIGHT_STATE EnemyLightState = _ENEMY_LIGHT_STATE._INIT;

	// 表示
	public GameObject obj;
	public GameObject bossFrame;
	public GameObject notBasePositionObj;		// 敵の中心（ドロップの出る位置）
	public GameObject hpGaugeObj;
	public GameObject enemyHpBar;
	public GameObject enemyHpBarRed;
	public GameObject enemyHpFrame;
	public GameObject typeBg;
	public GameObject enemyShadow;
	public GameObject attackTargetObj;
	public GameObject enemyAttackTurnLabel;
	public UILabel totalDamageLabel;
	public UILabel totalRecoverLabel;
	public GameObject bossDeadAnime;
	public float bossDeleteEffectVal;
	public Vector3 baseLocalScale;
	/// <summary>
	/// World position at creation or after a finished move; damage shakes do not change it.
	/// </summary>
	public Vector3 defaultWorldPosition;
	public bool attackTarget;
	public bool isAttackTargetMove;

	// ダメージ
	public int totalDamage;
	public int simulateDamage;					// マルチ：攻撃前に見積もったダメージ
	public int attackDamageCount;
	public int attackDamageWeakCount;
	public int attackDamageStrongCount;
	public int attackDamageCriticalCount;
	public int badStatusBindTern;
	public int badStatusParalysisTern;

	// ドロップ
	public List<gb2EnemyDropData> dropList = new List<gb2EnemyDropData>();
	public int dropMonster;
	public int dropGold;
	public int dropTradeItem;

	// AI（このターンの行動）
	public int aiActionIndex = -1;				// aiData.Skills の添字
	/// <summary>
	/// getAttackLot draws the aiLot* values from the chosen skill's ranges, both ends included.
	/// </summary>
	public int aiLotTargetNum;
	public int aiLotMotionNum;
	public int aiLotTimeNum;
	public int aiLotPointNum;
	public int aiAttackNum;
	public int aiBlockNum;
	public int aiBlockType;
	public bool aiBlockSpecial;
	public int aiBlockLife;
	public int aiEggChangeType;
	public int aiChargePoint;
	public bool aiFirstAttackCheck;
	public int aiAtkUpPoint;
	public int aiAtkTern;
	public int aiDefUpPoint;
	public int aiDefTern;
	public int aiBarrierAttackPoint;
	public int aiBarrierAttackTern;
	public int aiBarrierSkillPoint;
	public int aiBarrierSkillTern;
	/// <summary>
	/// calcTernAttack and calcTernDefense work these out again each time, and setTernAttack can set
	/// the attack directly.
	/// </summary>
	private int ternAttack;
	private int ternDefense;
	private bool actFirstAttack;

	// マルチプレイ
	public int[] targetUserIds;
	/// <summary>
	/// Keyed by user id; getHate adds entries for ids that were not given to the constructor.
	/// </summary>
	public Dictionary<int, HateCalculate> targetUserHateCalcList = new Dictionary<int, HateCalculate>();
	/// <summary>
	/// GetDamageViewTotalDamage returns totalDamage for any attack index not found here.
	/// </summary>
	private Dictionary<int, int> damageViewTotalDamage = new Dictionary<int, int>();

	/// <summary>
	/// animeTime counts seconds in the current timed animation; moveFrame counts frames in a move.
	/// </summary>
	private float animeTime;
	private Vector3 moveFrom;
	private Vector3 moveTo;
	private int moveFrame;
	private int moveFrameMax;
	private int shakeCount;
	private float hpGaugeRed = 1.0f;			// 赤ゲージ（遅れて減る）

	public gb2Enemy(float _x, float _y, float _w, float _h, BattleEnemyList _data, GameObject _obj, GameObject _bossFrame,
		Texture _texture, GameBattle2 _gameBattle, bool _front, List<int> _userIds)
	{
		battleEnemyList = _data;
		aiData = _data.AiData;
		enemyId = _data.MonsterId;
		attribute = (monsterMasterData.MONSTER_ATTRIBUTE)_data.Attribute;
		tribe = (monsterMasterData.MONSTER_TRIBE)_data.Tribe;
		mScale = _data.Scale;
		// Starts at full HP, so the green bar, the gauge value and the red bar (1.0) all start
		// full.
		hp = maxHp = hpGauge = _data.Hp;
		attackTurnMax = _data.AttackTern;
		// A positive FirstAttackTern replaces only the starting count, e.g. AttackTern 3 with
		// FirstAttackTern 1 starts attackTurn at 1.
		attackTurn = (_data.FirstAttackTern > 0) ? _data.FirstAttackTern : _data.AttackTern;
		dropMonster = _data.DropMonsterId;
		dropGold = _data.DropGold;
		dropTradeItem = _data.DropTradeItem;

		obj = _obj;
		// 敵の位置(_x,_y)は敵パネル上の位置
		Transform panel = findEnemyPanel(_gameBattle);
		// Assigning transform.parent keeps world scale, so the local scale is saved and put back.
		if (panel != null)
		{
			Vector3 scale = obj.transform.localScale;
			obj.transform.parent = panel;
			obj.transform.localScale = scale;
		}
		// Set after reparenting so (_x,_y) is relative to the panel, or to obj's current parent
		// when no panel is found.
		obj.transform.localPosition = new Vector3(_x, _y, 0.0f);
		// Base scale that the attack pulse multiplies and then restores exactly.
		baseLocalScale = obj.transform.localScale;
		UITexture tex = obj.GetComponent<UITexture>();
		if (tex != null)
		{
			tex.mainTexture = _texture;
			tex.width = (int)_w;
			tex.height = (int)_h;
		}
		Transform center = obj.transform.FindChild("notBasePosition");
		// Uses obj itself when the prefab has no notBasePosition child.
		notBasePositionObj = (center != null) ? center.gameObject : obj;
		// Read after positioning so it holds the spawn point in world space.
		defaultWorldPosition = obj.transform.position;

		bossFrame = _bossFrame;
		if (bossFrame != null)
		{
			bossFrame.transform.parent = obj.transform;
			bossFrame.transform.localPosition = Vector3.zero;
			// The boss frame moves with the enemy but starts hidden.
			bossFrame.SetActive(false);
		}

		if (_userIds != null)
		{
			// Every user starts with a zeroed HateCalculate, so everyone can be targeted until
			// SetMultiPlayerInfo says otherwise.
			targetUserIds = _userIds.ToArray();
			foreach (int id in _userIds)
			{
				targetUserHateCalcList[id] = new HateCalculate();
			}
		}
		state = _ENEMY_STATE._ENEMY_STATE_WAIT;
	}

	//-------------------------------------------------------------------------
	// 毎フレーム

	public void manager()
	{
		switch (state)
		{
		case _ENEMY_STATE._ENEMY_STATE_APPEARANCE:
			animeTime += Time.deltaTime;
			// Fades from 0 to 1 over _ANIME_TIME; at 0.15 seconds the alpha is 0.5.
			setAlpha(Mathf.Clamp01(animeTime / _ANIME_TIME));
			if (animeTime >= _ANIME_TIME)
			{
				endAnime();
			}
			break;
		case _ENEMY_STATE._ENEMY_STATE_APPEARANCE_HP_ANIM:
			animeTime += Time.deltaTime;
			// Both HP bars grow to the HP rate while the frame grows to full, so an enemy at half
			// HP ends with bars at 0.5 and the frame at 1.
			setFill(enemyHpBar, Mathf.Clamp01(animeTime / _ANIME_TIME) * hpRate());
			setFill(enemyHpBarRed, Mathf.Clamp01(animeTime / _ANIME_TIME) * hpRate());
			setFill(enemyHpFrame, Mathf.Clamp01(animeTime / _ANIME_TIME));
			if (animeTime >= _ANIME_TIME)
			{
				// Brings the red bar level with HP so hpGaugeAnim starts from the current value.
				hpGaugeRed = hpRate();
				endAnime();
			}
			break;
		case _ENEMY_STATE._ENEMY_STATE_ACTION_NAME:
		case _ENEMY_STATE._ENEMY_STATE_ATTACK:
			// ACTION_NAME uses the same scale pulse and timing as an attack.
			animeTime += Time.deltaTime;
			if (animeTime >= _ANIME_TIME)
			{
				// The scale is set back to exactly the base so no sine rounding is left over.
				obj.transform.localScale = baseLocalScale;
				endAnime();
			}
			else
			{
				// 攻撃時は少し大きくなって戻る
				float s = 1.0f + 0.2f * Mathf.Sin(animeTime / _ANIME_TIME * Mathf.PI);
				// The scale peaks at 1.2 times the base halfway through (0.15 seconds) and is 1 at
				// both ends.
				obj.transform.localScale = baseLocalScale * s;
			}
			break;
		case _ENEMY_STATE._ENEMY_STATE_DAMAGE:
			if (shakeCount > 0)
			{
				// Counted in frames, with x offsets around moveTo that flip sign and shrink:
				// starting from 4 they are -3, +2, -1, 0, and one more frame snaps back and ends
				// the shake.
				shakeCount--;
				Vector3 pos = obj.transform.localPosition;
				obj.transform.localPosition = new Vector3(moveTo.x + ((shakeCount % 2 == 0) ? shakeCount : -shakeCount), pos.y, pos.z);
			}
			else
			{
				obj.transform.localPosition = moveTo;
				endAnime();
			}
			break;
		case _ENEMY_STATE._ENEMY_STATE_MOVE:
			// Counted in frames, not seconds: with 10 frames the enemy moves 10% of the way each
			// frame, whatever the frame rate.
			moveFrame++;
			if (moveFrame >= moveFrameMax)
			{
				obj.transform.localPosition = moveTo;
				// The new spot becomes the enemy's default world position.
				defaultWorldPosition = obj.transform.position;
				endAnime();
			}
			else
			{
				obj.transform.localPosition = Vector3.Lerp(moveFrom, moveTo, (float)moveFrame / moveFrameMax);
			}
			break;
		case _ENEMY_STATE._ENEMY_STATE_DEAD:
			animeTime += Time.deltaTime;
			setAlpha(1.0f - Mathf.Clamp01(animeTime / _ANIME_TIME));
			if (animeTime >= _ANIME_TIME)
			{
				// When the fade ends every part of the enemy is hidden; obj is deactivated, not
				// destroyed.
				if (hpGaugeObj != null) hpGaugeObj.SetActive(false);
				if (enemyShadow != null) enemyShadow.SetActive(false);
				if (attackTargetObj != null) attackTargetObj.SetActive(false);
				if (enemyAttackTurnLabel != null) enemyAttackTurnLabel.SetActive(false);
				obj.SetActive(false);
				// setDeadEffect filled dropList, so an enemy with no drops goes straight to NONE.
				state = (dropList.Count > 0) ? _ENEMY_STATE._ENEMY_STATE_ITEM_DROP : _ENEMY_STATE._ENEMY_STATE_NONE;
			}
			break;
		}
	}

	// 赤ゲージを実HPまで減らしていく
	public void hpGaugeAnim()
	{
		if (checkHpGaugeStop())
		{
			return;
		}
		// Drains 0.5 of a full bar per second but never below the real HP rate, e.g. from 1.0 down
		// to 0.4 takes 1.2 seconds.
		hpGaugeRed = Mathf.Max(hpRate(), hpGaugeRed - Time.deltaTime * 0.5f);
		setFill(enemyHpBarRed, hpGaugeRed);
	}

	// ゲージの演出が止まっているか
	public bool checkHpGaugeStop()
	{
		// Also true when the red bar is below the HP rate, which is why hpRecover and revival
		// raise it.
		return hpGaugeRed <= hpRate();
	}

	//-------------------------------------------------------------------------
	// HP・ダメージ

	/// <summary>
	/// ダメージでHPがなくなったか
	/// </summary>
	public bool damageHit()
	{
		// death keeps an enemy already put into its death state from being reported again;
		// setDeadEffect sets death and hp to 0.
		return !death && hp <= 0;
	}

	public void setHpGaugeDamage(int _damage)
	{
		// HP does not go below 0; death and the red bar are left for damageHit and hpGaugeAnim.
		hp = Mathf.Max(0, hp - _damage);
		hpGauge = hp;
		setFill(enemyHpBar, hpRate());
	}

	public void setHp(int _hp)
	{
		// Clamps to 0..maxHp, so healing past full stops at maxHp.
		hp = Mathf.Clamp(_hp, 0, maxHp);
		hpGauge = hp;
		setFill(enemyHpBar, hpRate());
	}

	public void hpRecover(int _recover)
	{
		setHp(hp + _recover);
		// The label shows the amount asked for, not the amount left after clamping.
		hpGaugeRed = Mathf.Max(hpGaugeRed, hpRate());
		if (totalRecoverLabel != null)
		{
			totalRecoverLabel.text = "+" + _recover.ToString();
			totalRecoverLabel.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// HPを_hpで生き返らせる
	/// </summary>
	public void revival(int _hp)
	{
		// death is cleared first so damageHit can report this enemy again.
		death = false;
		setHp(_hp);
		hpGaugeRed = hpRate();
		setFill(enemyHpBarRed, hpGaugeRed);
	}

	public void setDamageEffect()
	{
		// Shakes only from WAIT or during a shake, so attack, move and death animations are not
		// cut off.
		if (state == _ENEMY_STATE._ENEMY_STATE_WAIT || state == _ENEMY_STATE._ENEMY_STATE_DAMAGE)
		{
			setDamageShake(4);
		}
	}

	public void setDamageShake(int _count)
	{
		// The rest position is taken only when a shake starts, so a shake started again still
		// centres on the first spot.
		if (state != _ENEMY_STATE._ENEMY_STATE_DAMAGE)
		{
			moveTo = obj.transform.localPosition;
		}
		shakeCount = _count;
		state = _ENEMY_STATE._ENEMY_STATE_DAMAGE;
	}

	/// <summary>
	/// 与えた合計ダメージを表示する
	/// </summary>
	public void totalDamageUpdate()
	{
		if (totalDamageLabel != null)
		{
			totalDamageLabel.text = totalDamage.ToString();
			// The label stays hidden while the total is 0.
			totalDamageLabel.gameObject.SetActive(totalDamage > 0);
		}
	}

	/// <summary>
	/// マルチ：他のプレイヤーの与えたダメージを表示する
	/// </summary>
	public void damageUpdate(int _damage, monsterMasterData.MONSTER_ATTRIBUTE _attribute, GameObject _labelObj)
	{
		if (_labelObj == null)
		{
			return;
		}
		// The label is placed at the enemy's spot as a sibling of obj and destroyed after one
		// second.
		_labelObj.transform.parent = obj.transform.parent;
		_labelObj.transform.localPosition = obj.transform.localPosition;
		_labelObj.transform.localScale = Vector3.one;
		UILabel label = _labelObj.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			label.text = _damage.ToString();
		}
		Object.Destroy(_labelObj, 1.0f);
	}

	public void setDeadEffect()
	{
		death = true;
		hp = 0;
		animeTime = 0.0f;
		// Drops are built here, and manager() reads how many there are when the fade ends.
		createDropList();
		state = _ENEMY_STATE._ENEMY_STATE_DEAD;
	}

	//-------------------------------------------------------------------------
	// マルチプレイ

	public void SetMultiPlayerDamage(int _userId, int _damage)
	{
		// An unknown user id gets an entry the first time it is used.
		HateCalculate hate = getHate(_userId);
		hate.onceDamage += _damage;
		hate.totalDamage += _damage;
	}

	public void SetMultiPlayerInfo(int _userId, int _hp, bool _cantTarget)
	{
		HateCalculate hate = getHate(_userId);
		hate.hp = _hp;
		hate.cantTarget = _cantTarget;
	}

	/// <summary>
	/// 狙えるユーザーのうち、このターンに多くダメージを与えた順に aiLotTargetNum 人
	/// </summary>
	public int[] GetTargetUserIdsForMulti()
	{
		List<KeyValuePair<int, HateCalculate>> list = new List<KeyValuePair<int, HateCalculate>>();
		foreach (KeyValuePair<int, HateCalculate> kvp in targetUserHateCalcList)
		{
			if (!kvp.Value.cantTarget)
			{
				list.Add(kvp);
			}
		}
		// Sorted by onceDamage from high to low; List.Sort is not stable, so tied users have no
		// fixed order.
		list.Sort((a, b) => b.Value.onceDamage.CompareTo(a.Value.onceDamage));
		// At least one id is asked for, even when aiLotTargetNum is 0: users with 500, 200 and 0
		// damage and a lot of 2 give the first two; with no users that can be targeted the result
		// is empty.
		int num = Mathf.Clamp(aiLotTargetNum, 1, Mathf.Max(1, list.Count));
		List<int> ids = new List<int>();
		for (int i = 0; i < list.Count && ids.Count < num; i++)
		{
			ids.Add(list[i].Key);
		}
		// The result also replaces targetUserIds.
		targetUserIds = ids.ToArray();
		return targetUserIds;
	}

	public void ClearOnceDamage()
	{
		foreach (HateCalculate hate in targetUserHateCalcList.Values)
		{
			hate.onceDamage = 0;
		}
		// simulateDamage is also per turn and is reset together with onceDamage.
		simulateDamage = 0;
	}

	public void ClearTotalDamage()
	{
		totalDamage = 0;
		damageViewTotalDamage.Clear();
		totalDamageUpdate();
	}

	/// <summary>
	/// 攻撃番号ごとに表示する合計ダメージ
	/// </summary>
	public int GetDamageViewTotalDamage(int _attackIndex)
	{
		int damage;
		return damageViewTotalDamage.TryGetValue(_attackIndex, out damage) ? damage : totalDamage;
	}

	//-------------------------------------------------------------------------
	// 攻撃ターン

	public void updateAttackTurn()
	{
		if (enemyAttackTurnLabel == null)
		{
			return;
		}
		UILabel label = enemyAttackTurnLabel.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			label.text = Mathf.Max(0, attackTurn).ToString();
		}
	}

	public void addAttackTurn(int _turn)
	{
		// Adds without clamping; only the label clamps at 0.
		attackTurn += _turn;
		updateAttackTurn();
	}

	public void setAttackTurn(int _turn)
	{
		attackTurn = _turn;
		updateAttackTurn();
	}

	/// <summary>
	/// 攻撃する（_notTarget なら演出だけで自分は狙われていない）
	/// </summary>
	public void setAttack(bool _notTarget)
	{
		animeTime = 0.0f;
		// Starts the attack pulse; manager() goes back to WAIT after _ANIME_TIME.
		state = _ENEMY_STATE._ENEMY_STATE_ATTACK;
	}

	public void setTernAttack(int _attack)
	{
		ternAttack = _attack;
	}

	public int getTernAttack()
	{
		return ternAttack;
	}

	public int getTernDefense()
	{
		return ternDefense;
	}

	/// <summary>
	/// このターンの攻撃力（攻撃アップ中なら上乗せ）
	/// </summary>
	public void calcTernAttack()
	{
		ternAttack = battleEnemyList.Attack;
		if (aiAtkTern > 0)
		{
			// Integer percent bonus while aiAtkTern is positive: attack 150 with 20 points gives
			// 150 + 30 = 180, with any fraction dropped.
			ternAttack += ternAttack * aiAtkUpPoint / 100;
		}
	}

	/// <summary>
	/// このターンの防御力（防御アップ中なら上乗せ）
	/// </summary>
	public void calcTernDefense()
	{
		ternDefense = battleEnemyList.Deffence;
		if (aiDefTern > 0)
		{
			// Same rule as attack: defence 99 with 10 points gives 99 + 9 = 108.
			ternDefense += ternDefense * aiDefUpPoint / 100;
		}
	}

	//-------------------------------------------------------------------------
	// AI

	/// <summary>
	/// 先制攻撃の抽選（FirstFlg のパターンから）
	/// </summary>
	public void setFirstAttackLotList()
	{
		// Draws only from patterns with FirstFlg 1; a successful draw also changes aiActionIndex.
		actFirstAttack = lotPattern(true);
	}

	public bool getActFirstAttack()
	{
		return actFirstAttack;
	}

	/// <summary>
	/// このターンの行動を AI パターンから抽選する
	/// </summary>
	public void setAiPatternLotList()
	{
		if (!lotPattern(false))
		{
			// Clears the action when nothing could be drawn, so getActionSkill returns null and
			// the getAction* methods answer 0.
			aiActionIndex = -1;
		}
	}

	/// <summary>
	/// 抽選した行動の数値（対象数・回数・効果ターン・威力）を決める。ブロック化はブロックの数を超えない
	/// </summary>
	public void getAttackLot(int _blockNum)
	{
		DungeonFloorMonsterAISkill skill = getActionSkill();
		if (skill == null)
		{
			// With no chosen skill every lot value is 0.
			aiLotTargetNum = aiLotMotionNum = aiLotTimeNum = aiLotPointNum = 0;
			return;
		}
		// Random.Range on ints leaves out the maximum, hence the +1; Max keeps the range valid
		// when max is below min, e.g. min 2 and max 1 always gives 2.
		aiLotTargetNum = UnityEngine.Random.Range(skill.TargetNumMin, Mathf.Max(skill.TargetNumMin, skill.TargetNumMax) + 1);
		aiLotMotionNum = UnityEngine.Random.Range(skill.MotionCountMin, Mathf.Max(skill.MotionCountMin, skill.MotionCountMax) + 1);
		aiLotTimeNum = UnityEngine.Random.Range(skill.EffectiveTimeMin, Mathf.Max(skill.EffectiveTimeMin, skill.EffectiveTimeMax) + 1);
		aiLotPointNum = UnityEngine.Random.Range(skill.PointMin, Mathf.Max(skill.PointMin, skill.PointMax) + 1);
		aiBlockNum = _blockNum;
	}

	public int getActionType()			{ DungeonFloorMonsterAISkill s = getActionSkill(); return (s != null) ? s.Type : 0; }
	public int getActionTarget()		{ DungeonFloorMonsterAISkill s = getActionSkill(); return (s != null) ? s.Target : 0; }
	public int getActionAttribute()		{ DungeonFloorMonsterAISkill s = getActionSkill(); return (s != null) ? s.Attribute : 0; }
	public int getActionTribe()			{ DungeonFloorMonsterAISkill s = getActionSkill(); return (s != null) ? s.Tribe : 0; }
	public int getActionTargetAttribute()	{ DungeonFloorMonsterAISkill s = getActionSkill(); return (s != null) ? s.TargetAttribute : 0; }
	public int getActionPuzzlePieceBefore()	{ DungeonFloorMonsterAISkill s = getActionSkill(); return (s != null) ? s.PuzzlePieceBefore : 0; }
	public int getActionPuzzlePieceAfter()	{ DungeonFloorMonsterAISkill s = getActionSkill(); return (s != null) ? s.PuzzlePieceAfter : 0; }

	/// <summary>
	/// 行動名を出すか
	/// </summary>
	public bool checkActionName()
	{
		DungeonFloorMonsterAISkill skill = getActionSkill();
		// Needs ViewFlg 1 and a name that is not empty.
		return skill != null && skill.ViewFlg == 1 && !string.IsNullOrEmpty(skill.Name);
	}

	/// <summary>
	/// 行動名を出す（名前を返す）
	/// </summary>
	public string setActionName()
	{
		DungeonFloorMonsterAISkill skill = getActionSkill();
		animeTime = 0.0f;
		// Enters ACTION_NAME even when no skill is chosen, and then returns an empty name.
		state = _ENEMY_STATE._ENEMY_STATE_ACTION_NAME;
		return (skill != null) ? skill.Name : string.Empty;
	}

	/// <summary>
	/// エンドレスダンジョン：捕獲できる状態か確かめる（HPが尽きていれば捕獲済みとして倒す）
	/// </summary>
	public void checkCatchableState(int _catchableIndex, int _attackNum)
	{
		// Only an enemy at 0 HP that is not already dead is put into the death state.
		if (!death && hp <= 0)
		{
			setDeadEffect();
		}
	}

	//-------------------------------------------------------------------------
	// 表示部品

	public void setHpGauge(GameObject _gauge, float _offsetY = 0.0f)
	{
		hpGaugeObj = _gauge;
		// The gauge is a sibling of obj, placed _offsetY below it, and starts hidden.
		_gauge.transform.parent = obj.transform.parent;
		_gauge.transform.localScale = Vector3.one;
		_gauge.transform.localPosition = obj.transform.localPosition + new Vector3(0.0f, -_offsetY, 0.0f);
		enemyHpBar = findChild(_gauge, "enemyHpBar");
		enemyHpBarRed = findChild(_gauge, "enemyHpBarRed");
		enemyHpFrame = findChild(_gauge, "enemyHpFrame");
		typeBg = findChild(_gauge, "typeBg");
		enemyAttackTurnLabel = findChild(_gauge, "enemyAttackTurnLabel");
		_gauge.SetActive(false);
		// The turn label is filled now because enemyAttackTurnLabel was only just found.
		updateAttackTurn();
	}

	public void setTotalDamage(GameObject _labelObj)
	{
		totalDamageLabel = attachLabel(_labelObj);
	}

	public void setTotalRecover(GameObject _labelObj)
	{
		totalRecoverLabel = attachLabel(_labelObj);
	}

	public void setEnemyShadow(GameObject _shadow, int _scale)
	{
		enemyShadow = _shadow;
		_shadow.transform.parent = obj.transform.parent;
		_shadow.transform.localPosition = obj.transform.localPosition;
		// _scale is a percentage: 150 gives 1.5, and 0 or less gives 1.
		_shadow.transform.localScale = Vector3.one * ((_scale > 0) ? _scale / 100.0f : 1.0f);
		_shadow.SetActive(false);
	}

	public void setEnemyTarget(GameObject _target)
	{
		attackTargetObj = _target;
		// The lock-on marker is a child of obj, so it moves, scales and hides with the enemy.
		_target.transform.parent = obj.transform;
		_target.transform.localPosition = Vector3.zero;
		_target.SetActive(false);
	}

	/// <summary>
	/// 攻撃対象（ロックオン）の切り替え
	/// </summary>
	public void changeTarget(bool _target)
	{
		attackTarget = _target;
		if (!_target)
		{
			isAttackTargetMove = false;
		}
		if (attackTargetObj != null)
		{
			attackTargetObj.SetActive(_target);
		}
	}

	public void setEnemyAttackDefIcon()
	{
		// The barrier icon, found by name inside the gauge, shows while its turn count is
		// positive.
		setIcon("attackDefIcon", aiBarrierAttackTern > 0);
	}

	public void setEnemySkillDefIcon()
	{
		setIcon("skillDefIcon", aiBarrierSkillTern > 0);
	}

	/// <summary>
	/// (_x,_y)へ_frameフレームで移動する
	/// </summary>
	public void setMove(float _x, float _y, int _frame, int _fieldType)
	{
		moveFrom = obj.transform.localPosition;
		// The current z is kept.
		moveTo = new Vector3(_x, _y, moveFrom.z);
		moveFrame = 0;
		// A _frame of 0 or less uses 10 frames.
		moveFrameMax = (_frame > 0) ? _frame : (int)_MOVE_FRAME_DEFAULT;
		state = _ENEMY_STATE._ENEMY_STATE_MOVE;
	}

	public Vector3 getLocalPos()
	{
		return obj.transform.localPosition;
	}

	public Vector3 getWorldPos()
	{
		return obj.transform.position;
	}

	public ResumeStruct ToResumeStruct()
	{
		ResumeStruct data = new ResumeStruct();
		data.indexInFloorEnemyList = indexInFloorEnemyList;
		data.hp = hp;
		data.attackTurn = attackTurn;
		data.badStatusBindTern = badStatusBindTern;
		data.badStatusParalysisTern = badStatusParalysisTern;
		data.aiAtkUpPoint = aiAtkUpPoint;
		data.aiAtkTern = aiAtkTern;
		data.aiDefUpPoint = aiDefUpPoint;
		data.aiDefTern = aiDefTern;
		data.aiBarrierAttackPoint = aiBarrierAttackPoint;
		data.aiBarrierAttackTern = aiBarrierAttackTern;
		data.aiBarrierSkillPoint = aiBarrierSkillPoint;
		data.aiBarrierSkillTern = aiBarrierSkillTern;
		data.aiChargePoint = aiChargePoint;
		data.aiFirstAttackCheck = aiFirstAttackCheck;
		return data;
	}

	public void FromResumeStruct(ResumeStruct _data)
	{
		if (_data == null)
		{
			return;
		}
		indexInFloorEnemyList = _data.indexInFloorEnemyList;
		// setHp clamps against the current maxHp and updates the bar; the red bar is then matched
		// so no drain plays.
		setHp(_data.hp);
		hpGaugeRed = hpRate();
		// setAttackTurn also updates the label.
		setAttackTurn(_data.attackTurn);
		badStatusBindTern = _data.badStatusBindTern;
		badStatusParalysisTern = _data.badStatusParalysisTern;
		aiAtkUpPoint = _data.aiAtkUpPoint;
		aiAtkTern = _data.aiAtkTern;
		aiDefUpPoint = _data.aiDefUpPoint;
		aiDefTern = _data.aiDefTern;
		aiBarrierAttackPoint = _data.aiBarrierAttackPoint;
		aiBarrierAttackTern = _data.aiBarrierAttackTern;
		aiBarrierSkillPoint = _data.aiBarrierSkillPoint;
		aiBarrierSkillTern = _data.aiBarrierSkillTern;
		aiChargePoint = _data.aiChargePoint;
		aiFirstAttackCheck = _data.aiFirstAttackCheck;
	}

	//-------------------------------------------------------------------------

	DungeonFloorMonsterAISkill getActionSkill()
	{
		// Any missing data or an index outside Skills gives null; -1 means no action.
		if (aiData == null || aiData.Skills == null || aiActionIndex < 0 || aiActionIndex >= aiData.Skills.Length)
		{
			return null;
		}
		return aiData.Skills[aiActionIndex];
	}

	// HPの範囲に合うパターンから、優先度の高いものを確率(Rate)で抽選し、そのスキルを行動にする
	bool lotPattern(bool _first)
	{
		if (aiData == null || aiData.Patterns == null || aiData.Skills == null)
		{
			return false;
		}
		// HP as a whole percentage with the fraction dropped: 333 of 1000 gives 33.
		int hpPercent = (maxHp > 0) ? hp * 100 / maxHp : 0;
		List<DungeonFloorMonsterAIPattern> candidates = new List<DungeonFloorMonsterAIPattern>();
		int priority = int.MinValue;
		foreach (DungeonFloorMonsterAIPattern p in aiData.Patterns)
		{
			// First-attack draws and normal draws use separate sets of patterns.
			if ((p.FirstFlg == 1) != _first) continue;
			// MinHpRange is included; a MaxHpRange of 0 or less means there is no upper limit.
			if (hpPercent < p.MinHpRange || (p.MaxHpRange > 0 && hpPercent > p.MaxHpRange)) continue;
			// Only patterns with the highest priority seen so far are kept; a higher priority
			// clears the earlier ones.
			if (p.Priority > priority)
			{
				priority = p.Priority;
				candidates.Clear();
			}
			if (p.Priority == priority)
			{
				candidates.Add(p);
			}
		}
		int rateMax = 0;
		// Negative rates count as 0.
		foreach (DungeonFloorMonsterAIPattern p in candidates) rateMax += Mathf.Max(0, p.Rate);
		if (candidates.Count == 0 || rateMax <= 0)
		{
			return false;
		}
		// Weighted draw: with rates 30 and 70, a lot of 0-29 picks the first pattern and 30-99 the
		// second.
		int lot = UnityEngine.Random.Range(0, rateMax);
		foreach (DungeonFloorMonsterAIPattern p in candidates)
		{
			lot -= Mathf.Max(0, p.Rate);
			if (lot < 0)
			{
				// The pattern names its skill by WorldEnemyAiSkillId; if Skills has no such skill
				// the draw fails and aiActionIndex stays as it was.
				for (int i = 0; i < aiData.Skills.Length; i++)
				{
					if (aiData.Skills[i].WorldEnemyAiSkillId == p.WorldEnemyAiSkillId)
					{
						aiActionIndex = i;
						return true;
					}
				}
				return false;
			}
		}
		return false;
	}

	// 倒した時のドロップを作る
	void createDropList()
	{
		// Built again from empty, with one entry per positive drop value: monster first, then
		// gold, then trade item.
		dropList.Clear();
		if (dropMonster > 0)
		{
			gb2EnemyDropData drop = new gb2EnemyDropData();
			drop.itemType = gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_MONSTER;
			drop.monsterId = dropMonster;
			// Without master data the monster's attribute, rarity and name keep their defaults.
			monsterMasterData master = masterDataManager.Instance.getMonsterMasterData(dropMonster);
			if (master != null)
			{
				drop.monsterAtribute = (int)master.Attribute;
				drop.monsterRare = master.Rare;
				drop.monsterName = master.MonsterName;
			}
			dropList.Add(drop);
		}
		if (dropGold > 0)
		{
			gb2EnemyDropData drop = new gb2EnemyDropData();
			drop.itemType = gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_GOLD;
			drop.goldNum = dropGold;
			dropList.Add(drop);
		}
		if (dropTradeItem > 0)
		{
			gb2EnemyDropData drop = new gb2EnemyDropData();
			drop.itemType = gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_TRADE_ITEM;
			drop.tradeItemId = dropTradeItem;
			dropList.Add(drop);
		}
	}

	HateCalculate getHate(int _userId)
	{
		HateCalculate hate;
		if (!targetUserHateCalcList.TryGetValue(_userId, out hate))
		{
			hate = new HateCalculate();
			targetUserHateCalcList[_userId] = hate;
		}
		return hate;
	}

	void endAnime()
	{
		// Every timed animation ends here, which also resets the timer for the next one.
		animeTime = 0.0f;
		state = _ENEMY_STATE._ENEMY_STATE_WAIT;
	}

	float hpRate()
	{
		// Gives 0 when maxHp is 0 or less, so there is no division by zero.
		return (maxHp > 0) ? (float)hp / maxHp : 0.0f;
	}

	void setAlpha(float _alpha)
	{
		UITexture tex = obj.GetComponent<UITexture>();
		if (tex != null)
		{
			tex.alpha = _alpha;
		}
	}

	static void setFill(GameObject _bar, float _rate)
	{
		// Works only on objects with a UISprite; any other object is skipped.
		if (_bar != null && _bar.GetComponent<UISprite>() != null)
		{
			_bar.GetComponent<UISprite>().fillAmount = _rate;
		}
	}

	void setIcon(string _name, bool _active)
	{
		if (hpGaugeObj == null) return;
		GameObject icon = findChild(hpGaugeObj, _name);
		if (icon != null) icon.SetActive(_active);
	}

	UILabel attachLabel(GameObject _labelObj)
	{
		if (_labelObj == null)
		{
			return null;
		}
		// Labels sit beside obj at its position and start hidden.
		_labelObj.transform.parent = obj.transform.parent;
		_labelObj.transform.localPosition = obj.transform.localPosition;
		_labelObj.transform.localScale = Vector3.one;
		_labelObj.SetActive(false);
		return _labelObj.GetComponentInChildren<UILabel>();
	}

	// GameBattle2 の敵パネル（名前が enemyPanel の子）。なければパズル以外の部分のルート
	static Transform findEnemyPanel(GameBattle2 _gameBattle)
	{
		if (_gameBattle == null)
		{
			return null;
		}
		// Searches every child, inactive ones included, and the name match ignores case.
		foreach (Transform t in _gameBattle.GetComponentsInChildren<Transform>(true))
		{
			if (string.Equals(t.name, "enemyPanel", System.StringComparison.OrdinalIgnoreCase))
			{
				return t;
			}
		}
		return (_gameBattle.GamePanel != null) ? _gameBattle.GamePanel.transform : null;
	}

	static GameObject findChild(GameObject _root, string _name)
	{
		// Checks _root itself and inactive children too, and returns the first name match in
		// hierarchy order.
		foreach (Transform t in _root.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == _name)
			{
				return t.gameObject;
			}
		}
		Transform child = _root.transform.Find(_name);
		return (child != null) ? child.gameObject : null;
	}
}
