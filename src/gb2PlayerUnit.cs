/*
 * Holds one battle unit's state and on-screen parts. The constructor copies stats from a
 * BattlePlayerMonsterList, finds the frame's named child objects, builds the skill data and then
 * clears the per-turn counts through clearParam. During a turn, callers fill the puzzle counts and
 * set the coefficient. The getters combine base stats with skillData bonuses, and turnEnd clears
 * the counts, hides the attack label and counts the bad statuses down. Given effects are
 * reparented under the frame, bad-status effects load from Resources on first use, and
 * ToResumeStruct/FromResumeStruct carry skill data and bad-status turns across a resume.
 */
using UnityEngine;

/// <summary>
/// パーティのユニット１体分（GameBattle2 と gb2MultiPlayer が使う）。
/// Built from the unit's BattlePlayerMonsterList with its scene object (the unit frame, whose
/// children are found by name) and its attack label object. It holds the unit's base status,
/// the per-turn puzzle counts (attackPzl, recoverPzl ...), the bad status turns, the effects
/// GameBattle2 hands it, and its skills (skillData); manager() runs its light fade once a frame.
/// </summary>
public class gb2PlayerUnit
{
	public enum _UNIT_STATE
	{
		_UNIT_STATE_NORMAL = 0,			// 待機
		_UNIT_STATE_MOVE,				// 位置移動中
		_UNIT_STATE_ATTACK,				// 攻撃中
		_UNIT_STATE_LIGHT_FADE_OUT,		// 攻撃後の光を消している
	}

	/// <summary>
	/// 属性相性による攻撃の効き
	/// </summary>
	public enum _UNIT_ATTACK_COEFFICIENT
	{
		_UNIT_ATTACK_COEFFICIENT_NORMAL = 0,
		_UNIT_ATTACK_COEFFICIENT_STRONG,	// 効果抜群
		_UNIT_ATTACK_COEFFICIENT_WEAK,		// いまひとつ
	}

	/// <summary>
	/// 状態異常攻撃（縛り・沈黙・毒）を受けた状態
	/// </summary>
	public enum _SP_ATK_RECEIVED_STATE
	{
		_NOT_RECIEVED = 0,		// 受けていない
		_FIRST_ATTACK,			// 初めて受けた
		_TURN_NOW,				// このターンに受けた
		_OVERLAID,				// 重ねて受けた
	}

	/// <summary>
	/// 攻撃力ラベル（ユニットの上に出る数字）
	/// </summary>
	public class AttackLabel
	{
		public AttackLabelObject UnitAttackLabel;
		public Vector3 UnitAttackLabelDefPos;
		private UILabel label;

		/// <summary>
		/// The wrapper is created even when _obj is null, so setAttackDamage can check
		/// UnitAttackLabel.gameObject itself instead of the wrapper.
		/// </summary>
		public AttackLabel(GameObject _obj)
		{
			UnitAttackLabel = new AttackLabelObject(_obj);
			if (_obj != null)
			{
				UnitAttackLabelDefPos = _obj.transform.localPosition;
				label = _obj.GetComponentInChildren<UILabel>();
			}
		}

		/// <summary>
		/// 攻撃力を表示する（0以下なら消す）
		/// </summary>
		public void setAttackDamage(int _damage, bool _anime)
		{
			if (UnitAttackLabel.gameObject == null)
			{
				return;
			}
			if (_damage <= 0)
			{
				UnitAttackLabel.SetActive(false);
				return;
			}
			// With no UILabel under the object the text is left as it was, but the object is still
			// shown below.
			if (label != null)
			{
				label.text = _damage.ToString();
			}
			UnitAttackLabel.SetActive(true);
			// The pop starts at 1.5 times the local scale and shrinks back to one over 0.2 seconds
			// through iTween.
			if (_anime)
			{
				UnitAttackLabel.transform.localScale = Vector3.one * 1.5f;
				iTween.ScaleTo(UnitAttackLabel.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f, "islocal", true));
			}
		}
	}

	/// <summary>
	/// 攻撃力ラベルのオブジェクト（表示順も持つ）
	/// </summary>
	public class AttackLabelObject
	{
		public GameObject gameObject;

		public AttackLabelObject(GameObject _obj)
		{
			gameObject = _obj;
		}

		/// <summary>
		/// Reads through gameObject with no null check, so this needs a non-null object.
		/// </summary>
		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public int depth
		{
			set
			{
				// GetComponentsInChildren without true skips inactive children, so widgets under
				// hidden children keep their old depth.
				foreach (UIWidget w in gameObject.GetComponentsInChildren<UIWidget>())
				{
					w.depth = value;
				}
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SetActive(bool _active)
		{
			gameObject.SetActive(_active);
		}
	}

	/// <summary>
	/// 中断復帰用データ
	/// </summary>
	[System.Serializable]
	public class ResumeStruct
	{
		public gb2PlayerUnitSkillData.ResumeStruct skillData;
		public int badStatusBindTern;
		public int badStatusSilenceTern;
		public int badStatusPoisnTern;
		public int poisnDamage;
	}

	// 基本情報
	public BattlePlayerMonsterList battlePlayerMonsterItem;
	public int monsterID;
	public monsterMasterData.MONSTER_ATTRIBUTE attribute;
	public monsterMasterData.MONSTER_TRIBE tribe;
	public int baseHp;
	public int baseAttack;
	public int baseMagic;
	public int criticalLot;							// クリティカル率
	public gb2PlayerUnitSkillData skillData;
	/// <summary>
	/// Set back to normal only by manager once the light fade ends; other states are set by
	/// callers.
	/// </summary>
	public _UNIT_STATE state = _UNIT_STATE._UNIT_STATE_NORMAL;
	public _UNIT_ATTACK_COEFFICIENT unitAttackCoefficient = _UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_NORMAL;
	public bool tutorialFlg = false;

	// 表示
	public GameObject obj;							// ユニット枠
	public AttackLabel attackLabel;
	public Texture thumUnitTexture;					// ユニット画像
	public GameObject unitThumTex;
	public GameObject unitScreen;					// 光る幕
	public GameObject unitDamageScreen;				// ダメージ時の赤い幕
	public GameObject emptyFrame;
	public GameObject unitSacrifice;
	public GameObject atkEffectiveness;
	public UISprite eggLightSprite;
	public GameObject unitChargeEffectChild;
	public GameObject unitEffect;
	public GameObject unitChargeEffect;
	public GameObject unitSkillChargeEffect;
	public GameObject attackPlusChargeEffect;
	public GameObject unitDamageEffect;
	public GameObject unitAtkSkillEffect;
	public GameObject unitRecoverLabelObj;
	private GameObject bindEffect;
	private GameObject silenceEffect;
	private GameObject poisnEffect;
	public GameSoundManager._SOUND_SE unitSkillEffectSe = GameSoundManager._SOUND_SE._SOUND_SE_NONE;
	public Vector2 skillMonsterPosCorrection = Vector2.zero;
	public Vector2 skillMonsterScaleCorrection = Vector2.one;

	// 位置
	public Vector3 dPosition;						// 待機位置
	public Vector3 nPosition;
	public Vector3 basePosition;
	public Vector3 defaultWorldPosition;
	public int shakeCount;

	// パズル・攻撃
	public float attackPzl;							// 消した自属性の卵
	public float anotherAttackPzl;					// 消したもう一つの属性の卵
	public int enhancePzl;							// 消した強化卵
	public int recoverPzl;							// 消した回復卵
	public int totalAttack;
	public int recover;
	public bool critical;
	public bool ternAttackFlg;
	public bool enemySkillHit;
	/// <summary>
	/// Multiplies the summed attack in getAttackPower; clearParam puts it back to 1 every turn.
	/// </summary>
	public float attackCoefficient = 1.0f;
	public float powerChargeCount;
	public float powerChargeAlpha;
	public bool powerChargeFadeFlg;
	public bool setSkillChargeSe;

	// 状態異常
	public int badStatusBindTern;
	public int badStatusSilenceTern;
	public int badStatusPoisnTern;
	public int poisnDamage;
	public _SP_ATK_RECEIVED_STATE BindReceivedState = _SP_ATK_RECEIVED_STATE._NOT_RECIEVED;
	public _SP_ATK_RECEIVED_STATE SilenceReceivedState = _SP_ATK_RECEIVED_STATE._NOT_RECIEVED;
	public _SP_ATK_RECEIVED_STATE PoisnReceivedState = _SP_ATK_RECEIVED_STATE._NOT_RECIEVED;

	// エンドレスダンジョン：ターンごとに決まった色の卵を作る
	public int[] eggConstantSkills = new int[3];	// 卵の恒常スキル3つのコード（51〜55が色：青・赤・緑・黄・紫、0以下はなし）
	public bool createEggConstant1;
	public monsterMasterData.MONSTER_ATTRIBUTE createEggConstant1Color;
	public bool createEggConstant2;
	public monsterMasterData.MONSTER_ATTRIBUTE createEggConstant2Color;
	public bool createEggConstant3;
	public monsterMasterData.MONSTER_ATTRIBUTE createEggConstant3Color;

	public gb2PlayerUnit(BattlePlayerMonsterList _data, GameObject _obj, GameObject _attackLabelObj, GameBattle2 _gameBattle)
	{
		battlePlayerMonsterItem = _data;
		obj = _obj;
		attackLabel = new AttackLabel(_attackLabelObj);

		monsterID = _data.MonsterId;
		attribute = (monsterMasterData.MONSTER_ATTRIBUTE)_data.Attribute;
		tribe = (monsterMasterData.MONSTER_TRIBE)_data.Tribe;
		baseHp = _data.Hp;
		baseAttack = _data.Attack;
		baseMagic = _data.Recover;
		// skillData must exist before anything reads the getters or the charge methods, since all
		// of them use it without a null check.
		skillData = new gb2PlayerUnitSkillData(_data.AutoSkillIds, _data.BattleSkillId, _data.BattleSkillLv, _data.PuzzleSkillId);

		// findChild walks obj, so every child lookup and the position copy are skipped when no
		// frame is given, and those fields stay null or zero.
		if (obj != null)
		{
			unitThumTex = findChild("unitThumTex");
			unitScreen = findChild("unitScreen");
			unitDamageScreen = findChild("unitDamageScreen");
			emptyFrame = findChild("emptyFrame");
			unitSacrifice = findChild("unitSacrifice");
			atkEffectiveness = findChild("atkEffectiveness");
			unitChargeEffectChild = findChild("unitChargeEffectChild");
			GameObject light = findChild("eggLightSprite");
			eggLightSprite = (light != null) ? light.GetComponent<UISprite>() : null;
			// The idle, current and base positions all start at the frame's local position when
			// the unit is built.
			dPosition = nPosition = basePosition = obj.transform.localPosition;
			defaultWorldPosition = obj.transform.position;
		}
		// The texture is fetched even without a frame; it is only assigned when a thumbnail child
		// with a UITexture exists.
		thumUnitTexture = MonsterManager.SetMonsterTexture(null, monsterID);
		if (unitThumTex != null && unitThumTex.GetComponent<UITexture>() != null)
		{
			unitThumTex.GetComponent<UITexture>().mainTexture = thumUnitTexture;
		}
		// Run last so the coefficient, the counts and the charge fade flags begin in their
		// turn-start values.
		clearParam();
	}

	/// <summary>
	/// 毎フレームの更新：攻撃後の光を消して待機に戻る
	/// </summary>
	public void manager()
	{
		if (state != _UNIT_STATE._UNIT_STATE_LIGHT_FADE_OUT)
		{
			return;
		}
		// Alpha falls by 2 per second, so a fully lit sprite (alpha 1) reaches 0 after 0.5
		// seconds. The frame that reaches 0 still returns, and the next frame hides the sprite.
		if (eggLightSprite != null && eggLightSprite.alpha > 0.0f)
		{
			eggLightSprite.alpha = Mathf.Max(0.0f, eggLightSprite.alpha - Time.deltaTime * 2.0f);
			return;
		}
		// With no sprite, the first call in the fade-out state goes straight back to normal.
		if (eggLightSprite != null)
		{
			eggLightSprite.gameObject.SetActive(false);
		}
		powerChargeFadeFlg = false;
		state = _UNIT_STATE._UNIT_STATE_NORMAL;
	}

	//-------------------------------------------------------------------------
	// ステータス

	public int getHp()
	{
		// Never below 1: for example, baseHp 100 with autoParamHp -150 gives 1.
		return Mathf.Max(1, baseHp + skillData.autoParamHp);
	}

	public int getAttackPower()
	{
		// The release, sacrifice and berserk bonuses count only while their flags are set.
		int atk = baseAttack + skillData.autoParamAtk + skillData.actionSkillAtkUp;
		if (skillData.actionSkillRelease) atk += skillData.actionSkillReleaseAtk;
		if (skillData.actionSkillSacrifice) atk += skillData.actionSkillSacrificeAtk;
		if (skillData.actionSkillBerserk) atk += skillData.actionSkillBerserkAtk;
		// The coefficient is applied after every bonus and the result is cut toward zero, then
		// floored at 1. For example, 101 at 0.5 gives 50, and 120 at 1.5 gives 180.
		return Mathf.Max(1, (int)(atk * attackCoefficient));
	}

	public int getMagic()
	{
		int mag = baseMagic + skillData.autoParamMag + skillData.actionSkillMagUp;
		if (skillData.actionSkillRelease) mag += skillData.actionSkillReleaseMag;
		if (skillData.actionSkillSacrifice) mag += skillData.actionSkillSacrificeMag;
		if (skillData.actionSkillBerserk) mag += skillData.actionSkillBerserkMag;
		// Magic takes no coefficient and is floored at 0 rather than 1.
		return Mathf.Max(0, mag);
	}

	/// <summary>
	/// 属性相性の倍率を設定する（1より大きいと抜群、小さいといまひとつ）
	/// </summary>
	public void setAttackCoefficient(float _coefficient)
	{
		// Exactly 1.0 counts as normal; any value above or below it picks strong or weak.
		attackCoefficient = _coefficient;
		if (_coefficient > 1.0f)
		{
			unitAttackCoefficient = _UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_STRONG;
		}
		else if (_coefficient < 1.0f)
		{
			unitAttackCoefficient = _UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_WEAK;
		}
		else
		{
			unitAttackCoefficient = _UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_NORMAL;
		}
	}

	public Vector3 getLocalPos()
	{
		// Both position getters need a non-null frame.
		return obj.transform.localPosition;
	}

	public Vector3 getWorldPos()
	{
		return obj.transform.position;
	}

	//-------------------------------------------------------------------------
	// ターン

	/// <summary>
	/// パズルで数えた値を初期化する
	/// </summary>
	public void clearParam()
	{
		// Per-turn values only. Bad-status turns, skill charge and positions are kept.
		attackPzl = 0;
		anotherAttackPzl = 0;
		enhancePzl = 0;
		recoverPzl = 0;
		totalAttack = 0;
		recover = 0;
		critical = false;
		ternAttackFlg = false;
		enemySkillHit = false;
		attackCoefficient = 1.0f;
		unitAttackCoefficient = _UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_NORMAL;
		powerChargeCount = 0;
		powerChargeAlpha = 0;
		powerChargeFadeFlg = false;
	}

	/// <summary>
	/// ターン終了：数えた値を消し、状態異常のターンを進める
	/// </summary>
	public void turnEnd()
	{
		// The order is: clear the counts, hide the label (a damage of 0 hides it), then count the
		// bad statuses down.
		clearParam();
		if (attackLabel != null)
		{
			attackLabel.setAttackDamage(0, false);
		}
		recoverStatus();
	}

	/// <summary>
	/// 状態異常のターンを1つ進め、切れたものは演出を消す
	/// </summary>
	public void recoverStatus()
	{
		// The && stops the decrement when a count is already 0 or less, so only a count of 1
		// reaches 0 and ends the status. For example, 2 becomes 1 and keeps the effect.
		if (badStatusBindTern > 0 && --badStatusBindTern == 0)
		{
			bindEffectDestroy();
			BindReceivedState = _SP_ATK_RECEIVED_STATE._NOT_RECIEVED;
		}
		if (badStatusSilenceTern > 0 && --badStatusSilenceTern == 0)
		{
			silenceEffectDestroy();
			SilenceReceivedState = _SP_ATK_RECEIVED_STATE._NOT_RECIEVED;
		}
		if (badStatusPoisnTern > 0 && --badStatusPoisnTern == 0)
		{
			// Poison's effect is only hidden and kept for reuse, unlike bind and silence, whose
			// effects are destroyed.
			poisnDamage = 0;
			setEffectActive(poisnEffect, false);
			PoisnReceivedState = _SP_ATK_RECEIVED_STATE._NOT_RECIEVED;
		}
	}

	/// <summary>
	/// 生贄スキル中かどうかで表示を切り替える
	/// </summary>
	public void checkSacrifice()
	{
		if (unitSacrifice != null)
		{
			unitSacrifice.SetActive(skillData.actionSkillSacrifice);
		}
	}

	//-------------------------------------------------------------------------
	// スキル

	/// <summary>
	/// アクションスキルのチャージを進める（0で発動可能）
	/// </summary>
	public void skillCharge(int _num)
	{
		// Does nothing with no action skill or once the charge is already 0, so the charge-ready
		// flag is raised only once.
		if (skillData.actionSkillId <= 0 || skillData.actionSkillCharge <= 0)
		{
			return;
		}
		skillData.actionSkillCharge -= _num;
		// Clamped at 0: a charge of 3 with _num 5 goes to -2, then to 0, and the sound flag is
		// set.
		if (skillData.actionSkillCharge <= 0)
		{
			skillData.actionSkillCharge = 0;
			setSkillChargeSe = true;
		}
	}

	/// <summary>
	/// スキルを使ったのでチャージを最初からにする
	/// </summary>
	public void clearSkillCharge()
	{
		// Refills to the full charge and turns off the ready flag and its effect.
		skillData.actionSkillCharge = skillData.actionSkillChargeBase;
		setSkillChargeSe = false;
		setEffectActive(unitSkillChargeEffect, false);
	}

	/// <summary>
	/// 敵のスキルでチャージを戻す（最大はチャージ時間）
	/// </summary>
	public void downSkillDataParam(int _num)
	{
		// Capped at the base charge: a base of 5 with charge 4 and _num 3 gives 5. If the charge
		// stays 0, the ready flag and effect are left on.
		skillData.actionSkillCharge = Mathf.Min(skillData.actionSkillChargeBase, skillData.actionSkillCharge + _num);
		if (skillData.actionSkillCharge > 0)
		{
			setSkillChargeSe = false;
			setEffectActive(unitSkillChargeEffect, false);
		}
	}

	//-------------------------------------------------------------------------
	// 演出

	public void setUnitEffect(GameObject _effect)
	{
		// This effect is reparented but keeps its active state as given.
		unitEffect = attachEffect(_effect);
	}

	public void setUnitChargeEffect(GameObject _effect, Color _color)
	{
		unitChargeEffect = attachEffect(_effect);
		setParticleColor(unitChargeEffect, _color);
		// The charge effects start hidden after being recolored.
		setEffectActive(unitChargeEffect, false);
	}

	public void setUnitSkillChargeEffect(GameObject _effect, Color _color)
	{
		unitSkillChargeEffect = attachEffect(_effect);
		setParticleColor(unitSkillChargeEffect, _color);
		setEffectActive(unitSkillChargeEffect, false);
	}

	public void setAttackPlusChargeEffect(GameObject _effect, Color _color)
	{
		attackPlusChargeEffect = attachEffect(_effect);
		setParticleColor(attackPlusChargeEffect, _color);
		setEffectActive(attackPlusChargeEffect, false);
	}

	public void setUnitDamageEffect(GameObject _effect)
	{
		// The damage effect is stored as given and not reparented under the frame.
		unitDamageEffect = _effect;
		setEffectActive(unitDamageEffect, false);
	}

	public void setUnitRecoverLabelObj(GameObject _obj)
	{
		unitRecoverLabelObj = _obj;
	}

	/// <summary>
	/// 回復量を表示する
	/// </summary>
	public void setUnitRecoverLabelPoint(int _point)
	{
		if (unitRecoverLabelObj == null)
		{
			return;
		}
		UILabel label = unitRecoverLabelObj.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			// The text is written even for 0 or less, but the object is shown only for a positive
			// point.
			label.text = "+" + _point.ToString();
		}
		unitRecoverLabelObj.SetActive(_point > 0);
	}

	/// <summary>
	/// 属性に合わせて光の色を変える
	/// </summary>
	public void colorChange(monsterMasterData.MONSTER_ATTRIBUTE _attribute)
	{
		// Changes the unit's attribute field too, not just the light color.
		attribute = _attribute;
		if (eggLightSprite != null)
		{
			eggLightSprite.color = attributeColor(_attribute);
		}
	}

	public void bindEffectOn(bool _on)
	{
		// The path names a Resources prefab that is created the first time the effect is turned
		// on.
		bindEffect = statusEffect(bindEffect, "Quest/Effect/BindEffect", _on);
	}

	public void bindEffectDestroy()
	{
		// Destroying and nulling the field makes the next bindEffectOn(true) create a new
		// instance.
		destroyEffect(ref bindEffect);
	}

	public void silenceEffectOn(bool _on)
	{
		silenceEffect = statusEffect(silenceEffect, "Quest/Effect/SilenceEffect", _on);
	}

	public void silenceEffectDestroy()
	{
		destroyEffect(ref silenceEffect);
	}

	public void poisnEffectOn(bool _on)
	{
		poisnEffect = statusEffect(poisnEffect, "Quest/Effect/PoisonEffect", _on);
	}

	public ResumeStruct ToResumeStruct()
	{
		ResumeStruct data = new ResumeStruct();
		data.skillData = skillData.ToResumeStruct();
		data.badStatusBindTern = badStatusBindTern;
		data.badStatusSilenceTern = badStatusSilenceTern;
		data.badStatusPoisnTern = badStatusPoisnTern;
		data.poisnDamage = poisnDamage;
		return data;
	}

	public void FromResumeStruct(ResumeStruct _data)
	{
		// A null struct leaves the unit as it is; a null skill-data part leaves the skill data as
		// it is.
		if (_data == null)
		{
			return;
		}
		if (_data.skillData != null)
		{
			skillData.FromResumeStruct(_data.skillData);
		}
		badStatusBindTern = _data.badStatusBindTern;
		badStatusSilenceTern = _data.badStatusSilenceTern;
		badStatusPoisnTern = _data.badStatusPoisnTern;
		poisnDamage = _data.poisnDamage;
		// Effects are only turned on for positive turns. A saved 0 leaves any current effect
		// untouched, and the received states are not restored.
		if (badStatusBindTern > 0) bindEffectOn(true);
		if (badStatusSilenceTern > 0) silenceEffectOn(true);
		if (badStatusPoisnTern > 0) poisnEffectOn(true);
	}

	//-------------------------------------------------------------------------

	// ユニット枠の子を名前で探す (孫まで。無ければ直下の子として Find で探す: 空の部品は探された子を空で答える)
	GameObject findChild(string _name)
	{
		// Passing true includes inactive objects, and the search covers the frame itself and
		// children at every depth, so the first match in hierarchy order wins.
		foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == _name)
			{
				return t.gameObject;
			}
		}
		Transform child = obj.transform.Find(_name);
		return (child != null) ? child.gameObject : null;
	}

	// 演出をユニット枠の子にする
	GameObject attachEffect(GameObject _effect)
	{
		if (_effect != null && obj != null)
		{
			// Setting transform.parent keeps the world scale and changes the local scale, so the
			// effect's own local scale is saved and put back. The position is zeroed onto the
			// frame.
			Vector3 scale = _effect.transform.localScale;
			_effect.transform.parent = obj.transform;
			_effect.transform.localPosition = Vector3.zero;
			_effect.transform.localScale = scale;
		}
		return _effect;
	}

	static void setEffectActive(GameObject _effect, bool _active)
	{
		if (_effect != null)
		{
			_effect.SetActive(_active);
		}
	}

	static void setParticleColor(GameObject _effect, Color _color)
	{
		if (_effect != null && _effect.GetComponent<ParticleSystem>() != null)
		{
			// startColor affects particles emitted from now on, not ones already alive.
			_effect.GetComponent<ParticleSystem>().startColor = _color;
		}
	}

	GameObject statusEffect(GameObject _effect, string _path, bool _on)
	{
		// Instantiates only when none exists and it is being turned on. Turning off a missing
		// effect creates nothing, and a failed load leaves null, which setEffectActive ignores.
		if (_effect == null && _on)
		{
			Object prefab = Resources.Load(_path);
			if (prefab != null)
			{
				_effect = attachEffect((GameObject)Object.Instantiate(prefab));
			}
		}
		setEffectActive(_effect, _on);
		return _effect;
	}

	/// <summary>
	/// Taken by ref so the caller's field is nulled. Object.Destroy itself takes effect at the end
	/// of the frame.
	/// </summary>
	static void destroyEffect(ref GameObject _effect)
	{
		if (_effect != null)
		{
			Object.Destroy(_effect);
			_effect = null;
		}
	}

	static Color attributeColor(monsterMasterData.MONSTER_ATTRIBUTE _attribute)
	{
		switch (_attribute)
		{
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:	return Util.convertColor(66f, 183f, 231f, 255f);
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:		return Util.convertColor(255f, 103f, 103f, 255f);
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:	return Util.convertColor(66f, 231f, 67f, 255f);
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:	return Util.convertColor(231f, 226f, 66f, 255f);
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:	return Util.convertColor(209f, 103f, 255f, 255f);
		}
		// Any attribute without a case gets white.
		return Color.white;
	}
}
