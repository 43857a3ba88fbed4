/*
 * Holds one monster's state and display in a colosseum battle view, joining its master data
 * (attribute, action skill, auto skill) to a scene object and a separate HP and skill-turn UI
 * block. The constructor finds child objects by fixed names, loads the thumbnail and fills the
 * labels; effect objects are attached later through the set methods. unitManager uses
 * Time.deltaTime, so it expects one call per frame: it lowers the shown HP toward targetHp, counts
 * the damage label up, and jitters the unit while shakeCount is positive. The damage field is
 * shared by both counters as their speed, and initPosition from setUnitPosition is the rest point
 * for the shake. At each turn end, turnEnd lowers the buff turn counters, hides icons whose time
 * ran out and lays out the rest again; setSkillIcon turns icons back on from the same counters.
 */
using UnityEngine;

public class BcUnit{

	
	/// <summary>
	/// Written and read only through the UnitState property here; the enum at the bottom gives its
	/// two values.
	/// </summary>
	private _UNIT_STATE unitState;
	private GameObject obj;
	private GameObject unitThumTex;
	private GameObject emptyFrame;
	private GameObject unitThumTexDead;
	private GameObject battleColosseumUIParent;
	private UILabel hpNumLabel;
	private UISprite hpGauge;
	private UILabel skillTurnNum;
	private UILabel skillTurnNumLabel;
	private GameObject skillInvocationLabelParent;
	private GameObject invalidLabel;
	private GameObject battleImpossibleLabel;
	private UISprite skillTurnBG;
	private GameObject unitDamageScreen;
	private GameObject unitScreen;
	private GameObject unitSacrifice;
	private GameObject skillAtkIcon;
	private GameObject skillAllIcon;
	private GameObject skillSacrificeIcon;
	private GameObject skillBerserkIcon;
	private UILabel damageLabel;
	private float damageLabelTime;
	private GameObject unitEffect;
	private GameObject unitDamageEffect;
	private GameObject unitSkillChargeEffect;
	private GameObject unitCureEffect;
	private GameObject unitAtkSkillEffect;
	private Texture thumUnitTexture;
	private GameObject unitRecoverLabel;
	private GameObject atkEffectivenessParent;
	private GameObject atkEffectiveness;


	private BattleColosseumMain battleColosseumMain;
	private int userId;
	private int monsterId;
	private monsterMasterData.MONSTER_ATTRIBUTE attribute;
	private int actionSkillId;
	private actionSkillMasterData actionSkillData;
	private int skillMaxTurnNum;
	private int autoSkillId;
	private autoSkillMasterData autoSkillData;
	private int maxHp;
	/// <summary>
	/// The HP value the display is counting down to; callers lower it through TargetHp to start an
	/// HP animation.
	/// </summary>
	private int targetHp;
	/// <summary>
	/// The HP shown right now, kept as a float so that fractional steps per frame add up; the label
	/// shows its integer part.
	/// </summary>
	private float countHp;
	/// <summary>
	/// The damage of the current hit. It sets the speed of both the HP countdown and the damage
	/// label count-up.
	/// </summary>
	private int damage;
	/// <summary>
	/// The damage figure shown right now, counted up toward damage by damageRecooverCount.
	/// </summary>
	private float damageCountup;
	private int saveDamage;
	private int actionParamUpTurn;		//スキル使用ターン数オーバーでアイコンを生成する時に使用
	/// <summary>
	/// Turn counters for active action-skill effects; turnEnd lowers each positive one by 1 and
	/// hides the matching icon when it reaches 0.
	/// </summary>
	private int actionSkillAllAttackTurn;
	private int actionSkillReleaseTurn;
	private int actionSkillBerserkTurn;

	private bool isSacrificeUsed;
	/// <summary>
	/// When true, setSkillIcon shows the sacrifice icon; nothing in this class clears it.
	/// </summary>
	private bool isSacrificePowerUp;

	/// <summary>
	/// Keeps the attack icon shown in setSkillIcon even when actionParamUpTurn is 0, but turnEnd
	/// still hides that icon when both the param-up and release counters are spent.
	/// </summary>
	private bool isReleaseUsed;
	private bool setSkillChargeSe = true;
	/// <summary>
	/// Resting local position captured in setUnitPosition; damageShake offsets x from it, so it
	/// stays Vector3.zero and the unit shakes around the origin if setUnitPosition has not run.
	/// </summary>
	private Vector3 initPosition;
	/// <summary>
	/// Remaining shake steps; set from outside through ShakeCount and lowered by one every second
	/// frame in damageShake.
	/// </summary>
	private int shakeCount;
	/// <summary>
	/// Flips each frame so damageShake acts on every other call only.
	/// </summary>
	private bool shakeFlg;
	private GameSoundManager._SOUND_SE unitSkillEffectSe;
	/// <summary>
	/// Position and scale correction for showing this monster in battle skill effects, read once
	/// from monster scale master data in the constructor.
	/// </summary>
	private Vector2 skillMonsterPosCorrection;
	private Vector2 skillMonsterScaleCorrection;

//*******************************************
	//コンストラクタ
	//*******************************************
	public BcUnit(BattleColosseumMain _battleColosseumMain , GameObject _obj , GameObject _uiParent , GameObject _damageLabelAnim , ColosseumLeagueBattleDetailSetupMonster _setupMonster){
		// The monster's attribute is used at the end of the constructor by colorChange to pick the
		// frame sprite.
		userId = _setupMonster.UserId;
		monsterId = _setupMonster.MonsterId;
		monsterMasterData _monsterData = masterDataManager.Instance.getMonsterMasterData(monsterId);
		attribute = (monsterMasterData.MONSTER_ATTRIBUTE)_monsterData.Attribute;

		actionSkillId = _setupMonster.ActionSkillId;
		actionSkillData = masterDataManager.Instance.getActionSkillMasterData(actionSkillId);

		autoSkillId = _setupMonster.AutoSkillId;
		autoSkillData = masterDataManager.Instance.getAutoSkillMasterData(autoSkillId);

		battleColosseumMain = _battleColosseumMain;

		obj = _obj;
		// Each child name looked up here must exist under obj, because .gameObject on a null
		// result from FindChild throws.
		emptyFrame = obj.transform.FindChild("EmptyFrame").gameObject;

		skillAtkIcon = obj.transform.FindChild("SkillAtkIcon").gameObject;
		skillAllIcon = obj.transform.FindChild("SkillAllIcon").gameObject;
		skillSacrificeIcon = obj.transform.FindChild("SkillSacrificeIcon").gameObject;
		skillBerserkIcon = obj.transform.FindChild("SkillBerserkIcon").gameObject;

		unitDamageScreen = obj.transform.FindChild("UnitDamageScreen").gameObject;
		unitScreen = obj.transform.FindChild("UnitScreen").gameObject;

		atkEffectivenessParent = obj.transform.FindChild("AtkEffectivenessParent").gameObject;
		atkEffectiveness = atkEffectivenessParent.transform.FindChild("AtkEffectiveness").gameObject;

		battleColosseumUIParent = _uiParent;

		// The HP label, gauge and skill-turn labels live under the separate UI parent, not under
		// obj, so they can be placed on their own in setUnitPosition.
		hpNumLabel = battleColosseumUIParent.transform.FindChild("HpNumLabel").GetComponent<UILabel>();
		MaxHp = _setupMonster.MaxHp;
		// targetHp and countHp start equal to MaxHp, so hpCount does nothing until TargetHp is
		// lowered.
		targetHp = MaxHp;
		countHp = MaxHp;
		hpNumLabel.text = MaxHp.ToString();

		hpGauge = battleColosseumUIParent.transform.FindChild("HpGauge").GetComponent<UISprite>();

		skillTurnNum = battleColosseumUIParent.transform.FindChild("SkillTurnNum").GetComponent<UILabel>();
		// Shows the remaining turns from the setup data; the maximum is kept separately in
		// skillMaxTurnNum.
		skillTurnNum.text = _setupMonster.RestTurn.ToString();
		skillMaxTurnNum = _setupMonster.MaxRestTurn;
		skillTurnNumLabel = battleColosseumUIParent.transform.FindChild("SkillTurnNumLabel").GetComponent<UILabel>();
		skillInvocationLabelParent = battleColosseumUIParent.transform.FindChild("SkillInvocationLabelParent").gameObject;
		invalidLabel = battleColosseumUIParent.transform.FindChild("InvalidLabel").gameObject;
		battleImpossibleLabel = battleColosseumUIParent.transform.FindChild("BattleImpossibleLabel").gameObject;

		skillTurnBG = battleColosseumUIParent.transform.FindChild("SkillTurnBG").GetComponent<UISprite>();

		// The damage label comes from a separate animation object; setUnitPosition later moves
		// that object's parent in x to line up with the unit.
		damageLabel = _damageLabelAnim.transform.FindChild("UnitDamageLabel").GetComponent<UILabel>();
		// Has to come after actionSkillId, invalidLabel and both turn labels are assigned, since
		// turnLabeView reads all of them.
		turnLabeView(true);

		unitThumTex = obj.transform.FindChild("UnitThumTex").gameObject;


		// The id is zero-padded to at least four digits: monsterId 7 gives
		// "Images/MonsterIcons/MonsterIcon_0007", while 12345 stays "MonsterIcon_12345".
		string filePath = "Images/MonsterIcons/MonsterIcon_" + string.Format ("{0:0000}", monsterId);
		thumUnitTexture = AssetManager.LoadTexture(filePath, 1, 1, TextureFormat.ARGB4444, false, false);

	    unitThumTex.GetComponent<UITexture>().mainTexture = thumUnitTexture;

		unitThumTexDead = obj.transform.FindChild("UnitThumTexDead").gameObject;
	    // The living and dead thumbnails share one texture; the dead one starts hidden.
	    unitThumTexDead.GetComponent<UITexture>().mainTexture = thumUnitTexture;
		unitThumTexDead.SetActive(false);

		// Stays null until assigned through UnitAtkSkillEffect, which is why allViewInvisible
		// checks it for null.
		unitAtkSkillEffect = null;

	    float _posCorrectionX = 0f;
	    float _posCorrectionY = 0f;
	    float _scaleCorrection = 1f;
	    masterDataManager.Instance.GetMonsterScaleForScreen(monsterId,monsterScaleMasterData.TYPE.BATTLE_SKILL,out _posCorrectionX, out _posCorrectionY, out _scaleCorrection);
	    // A zero or negative scale from master data is replaced with 1, so the correction never
	    // collapses the skill display; the same factor is used for both x and y.
	    if(_scaleCorrection <= 0f){
	    	_scaleCorrection = 1f;
		}
	    skillMonsterPosCorrection = new Vector2(_posCorrectionX,_posCorrectionY);
	    skillMonsterScaleCorrection = new Vector2(_scaleCorrection,_scaleCorrection);
		// Needs emptyFrame to be found first, which is done above.
		colorChange(attribute);

	}

	//*******************************************
	//ゲッターセッター
	//*******************************************
	public _UNIT_STATE UnitState{
		get { return unitState; }
		set { unitState = value; }
	}

	public GameObject Obj{
		get { return obj; }
		set { obj = value; }
	}

	public GameObject UnitThumTex{
		get { return unitThumTex; }
		set { unitThumTex = value; }
	}

	public GameObject EmptyFrame{
		get { return emptyFrame; }
		set { emptyFrame = value; }
	}

	public GameObject UnitThumTexDead{
		get { return unitThumTexDead; }
		set { unitThumTexDead = value; }
	}

	public GameObject BattleColosseumUIParent{
		get { return battleColosseumUIParent; }
		set { battleColosseumUIParent = value; }
	}

	public UILabel HpNumLabel{
		get { return hpNumLabel; }
		set { hpNumLabel = value; }
	}

	public UISprite HpGauge{
		get { return hpGauge; }
		set { hpGauge = value; }
	}

	public UILabel SkillTurnNum{
		get { return skillTurnNum; }
		set { skillTurnNum = value; }
	}

	public UILabel SkillTurnNumLabel {
		get { return skillTurnNumLabel; }
		set { skillTurnNumLabel = value; }
	}

	public GameObject SkillInvocationLabelParent{
		get { return skillInvocationLabelParent; }
		set { skillInvocationLabelParent = value; }
	}

	public GameObject InvalidLabel{
		get { return invalidLabel; }
		set { invalidLabel = value; }
	}

	public GameObject BattleImpossibleLabel{
		get { return battleImpossibleLabel; }
		set { battleImpossibleLabel = value; }
	}

	public UISprite SkillTurnBG{
		get { return skillTurnBG; }
		set { skillTurnBG = value; }
	}

	public GameObject UnitDamageScreen{
		get { return unitDamageScreen; }
		set { unitDamageScreen = value; }
	}

	public GameObject UnitScreen{
		get { return unitScreen; }
		set { unitScreen = value; }
	}

	public GameObject UnitSacrifice{
		get { return unitSacrifice; }
		set { unitSacrifice = value; }
	}

	public GameObject SkillAtkIcon{
		get { return skillAtkIcon; }
		set { skillAtkIcon = value; }
	}

	public GameObject SkillAllIcon{
		get { return skillAllIcon; }
		set { skillAllIcon = value; }
	}

	public GameObject SkillSacrificeIcon{
		get{ return skillSacrificeIcon; }
		set{ skillSacrificeIcon = value; }
	}

	public GameObject SkillBerserkIcon{
		get { return skillBerserkIcon; }
		set { skillBerserkIcon = value; }
	}

	public UILabel DamageLabel{
		get { return damageLabel; }
		set { damageLabel = value; }
	}

	public float DamageLabelTime{
		get { return damageLabelTime; }
		set { damageLabelTime = value; }
	}

	public GameObject UnitEffect{
		get { return unitEffect; }
		set { unitEffect = value; }
	}

	public GameObject UnitDamageEffect{
		get { return unitDamageEffect; }
		set { unitDamageEffect = value; }
	}

	public GameObject UnitSkillChargeEffect{
		get { return unitSkillChargeEffect; }
		set { unitSkillChargeEffect = value; }
	}

	public GameObject UnitCureEffect{
		get { return unitCureEffect; }
		set { unitCureEffect = value; }
	}

	public GameObject UnitAtkSkillEffect{
		get { return unitAtkSkillEffect; }
		set { unitAtkSkillEffect = value; }
	}

	public Texture ThumUnitTexture{
		get { return thumUnitTexture; }
		set { thumUnitTexture = value; }
	}

	public GameObject UnitRecoverLabel{
		get { return unitRecoverLabel; }
		set { unitRecoverLabel = value; }
	}

	public GameObject AtkEffectivenessParent{
		get { return atkEffectivenessParent; }
		set { atkEffectivenessParent = value; }
	}
	
	public GameObject AtkEffectiveness{
		get { return atkEffectiveness; }
		set { atkEffectiveness = value; }
	}

	public int UserId{
		get{ return userId; }
		set{ userId = value; }
	}

	public int MonsterId{
		get{ return monsterId; }
		set{ monsterId = value; }
	}

	public monsterMasterData.MONSTER_ATTRIBUTE Attribute{
		get{ return attribute; }
		set{ attribute = value; }
	}

	public int ActionSkillId{
		get{ return actionSkillId; }
		set{ actionSkillId = value; }
	}

	public actionSkillMasterData ActionSkillData{
		get{ return actionSkillData; }
		set{ actionSkillData = value; }
	}

	public int SkillMaxTurnNum{
		get{ return skillMaxTurnNum; }
		set{ skillMaxTurnNum = value; }
	}

	public int AutoSkillId{
		get{ return autoSkillId; }
		set{ autoSkillId = value; }
	}

	public autoSkillMasterData AutoSkillData{
		get{ return autoSkillData; }
		set{ autoSkillData = value; }
	}

	/// <summary>
	/// Setting MaxHp after construction does not change targetHp, countHp or the label.
	/// </summary>
	public int MaxHp{
		get{ return maxHp; }
		set{ maxHp = value; }
	}

	public int TargetHp{
		get{ return targetHp; }
		set{ targetHp = value; }
	}

	public float CountHp{
		get{ return countHp; }
		set{ countHp = value; }
	}

	public int Damage{
		get{ return damage; }
		set{ damage = value; }
	}

	public float DamageCountup{
		get{ return damageCountup; }
		set{ damageCountup = value; }
	}
	public int SaveDamage{
		get{ return saveDamage; }
		set{ saveDamage = value; }
	}

	public int ActionParamUpTurn{
		get{ return actionParamUpTurn; }
		set{ actionParamUpTurn = value; }
	}

	public int ActionSkillAllAttackTurn{
		get{ return actionSkillAllAttackTurn; }
		set{ actionSkillAllAttackTurn = value; }
	}

	public int ActionSkillReleaseTurn{
		get{ return actionSkillReleaseTurn; }
		set{ actionSkillReleaseTurn = value; }
	}

	public int ActionSkillBerserkTurn{
		get{ return actionSkillBerserkTurn; }
		set{ actionSkillBerserkTurn = value; }
	}

	public bool IsSacrificeUsed{
		get{ return isSacrificeUsed; }
		set{ isSacrificeUsed = value; }
	}

	public bool IsSacrificePowerUp{
		get{ return isSacrificePowerUp; }
		set{ isSacrificePowerUp = value; }
	}

	public bool IsReleaseUsed{
		get{ return isReleaseUsed; }
		set{ isReleaseUsed = value; }
	}

	public Vector3 InitPosition{
		get{ return initPosition; }
		set{ initPosition = value; }
	}

	public int ShakeCount{
		get{ return shakeCount; }
		set{ shakeCount = value; }
	}
	
	public bool SetSkillChargeSe{
		get{ return setSkillChargeSe; }
		set{ setSkillChargeSe = value; }
	}

	public GameSoundManager._SOUND_SE UnitSkillEffectSe{
		get{ return unitSkillEffectSe; }
		set{ unitSkillEffectSe = value; }
	}

	public Vector2 SkillMonsterPosCorrection{
		get { return skillMonsterPosCorrection; }
		set { skillMonsterPosCorrection = value; }
	}

	public Vector2 SkillMonsterScaleCorrection{
		get { return skillMonsterScaleCorrection; }
		set { skillMonsterScaleCorrection = value; }
	}

	//*******************************************
	//ユニットポジションを描画時に初期化
	//*******************************************
	public void setUnitPosition(Vector2 unitPos , Vector2 unitUiPos){
		// The unit object sits at z 0 and its UI block at z -10, so the UI is drawn in front.
		obj.transform.localPosition = new Vector3(unitPos.x , unitPos.y , 0);
		battleColosseumUIParent.transform.localPosition = new Vector3(unitUiPos.x, unitUiPos.y, -10);
		// Saved after placement so damageShake offsets from this point and brings the unit back to
		// it when the shake ends.
		initPosition = obj.transform.localPosition;
		// Only x is matched, so the damage label pops up over the unit while keeping its own y.
		Util.SetLocalX(damageLabel.transform.parent,unitPos.x);
	}

	//*******************************************
	//エフェクトオブジェクトをセット
	//*******************************************
	public void setUnitEffect(GameObject _unitEffect){
		unitEffect = _unitEffect;
		// Moved under the unit and reset to its origin at unit scale, so the effect follows the
		// unit; it starts hidden with an emission rate of 10.
		unitEffect.transform.parent = obj.transform;
		unitEffect.transform.localPosition = Vector3.zero;
		unitEffect.transform.localScale = Vector3.one;
		unitEffect.particleSystem.emissionRate = 10.0f;
		unitEffect.SetActive(false);
	}

	//*******************************************
	//エフェクトオブジェクトをセット
	//*******************************************
	public void setUnitDamageEffect(GameObject _unitDamageEffect){
		// Unlike the other effect setters this one does not change the parent, so the zeroed
		// position is relative to whatever parent the object already has.
		unitDamageEffect = _unitDamageEffect;
		unitDamageEffect.transform.localPosition = Vector3.zero;
		unitDamageEffect.transform.localScale = Vector3.one;
		unitDamageEffect.SetActive(false);
	}

	//*******************************************
	//スキルエフェクトオブジェクトをセット
	//*******************************************
	public void setUnitSkillChargeEffect(GameObject _unitSkillChargeEffect	 , Color _color){
		unitSkillChargeEffect = _unitSkillChargeEffect;
		// Moved under the unit, reset and hidden; then both named particle children are tinted
		// with the given color, and both names must exist.
		unitSkillChargeEffect.transform.parent = obj.transform;
		unitSkillChargeEffect.transform.localPosition = Vector3.zero;
		unitSkillChargeEffect.transform.localScale = Vector3.one;
		unitSkillChargeEffect.SetActive(false);
		unitSkillChargeEffect.transform.FindChild("spark_square_lp").particleSystem.startColor = _color;
		unitSkillChargeEffect.transform.FindChild("spark_square_start").particleSystem.startColor = _color;
	}
	
	//*******************************************
	//回復数値のオブジェクトをセット
	//*******************************************
	public void setUnitRecoverLabel(GameObject _unitRecoverLabel){
		// Kept hidden until another part of the program turns it on.
		unitRecoverLabel = _unitRecoverLabel;
		unitRecoverLabel.SetActive(false);
	}

	//*******************************************
	//色の変更
	//*******************************************
	public void colorChange(monsterMasterData.MONSTER_ATTRIBUTE _attribute){
		// Attributes other than the five listed leave the frame sprite as it is.
		switch(_attribute){
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
				emptyFrame.GetComponent<UISprite>().spriteName = "quest_Thumbs_waku_blue";
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
				emptyFrame.GetComponent<UISprite>().spriteName = "quest_Thumbs_waku_red";
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
				emptyFrame.GetComponent<UISprite>().spriteName = "quest_Thumbs_waku_green";
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
				emptyFrame.GetComponent<UISprite>().spriteName = "quest_Thumbs_waku_yellow";
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
				emptyFrame.GetComponent<UISprite>().spriteName = "quest_Thumbs_waku_purple";
				break;
		}
	}

	//*******************************************
	//マネージャー処理
	//*******************************************
	public void unitManager(){
		// Runs the three per-frame animations in turn; each one checks its own state and does
		// nothing when idle.
		hpCount();
		damageRecooverCount();
		damageShake();

	}

	//*******************************************
	//HPのカウントダウン
	//*******************************************
	private void hpCount(){
		// With skip-all active the countdown stops, leaving countHp and the label as they are.
		if(battleColosseumMain.IsAllSkip == true){
			return;
		}
		if(targetHp < (int)countHp){
			// The step scales with frame time, so the full damage drains in about one third of a
			// second: damage 300 at deltaTime 0.02 gives 300 × 0.02 × 3 = 18 per frame, about 17
			// frames.
			float _amari = damage * Time.deltaTime * 3;
			countHp -= _amari;

			// Clamps an overshoot so the shown value stops exactly on targetHp.
			if(targetHp > (int)countHp){
				countHp = targetHp;
			}
			hpNumLabel.text = ((int)countHp).ToString();

			// Once the target is reached the normal HP font comes back, unless HP has reached 0 or
			// below.
			if(targetHp >= (int)countHp){
				hpNumLabel.font = battleColosseumMain.PlayerHpFont;
				if(countHp <= 0){	//赤字にしたかったので＾＾
					hpNumLabel.font = battleColosseumMain.PlayerHpDamageFont;
				}
			}
		}else{
			// When no countdown is running, the label text is parsed so a zero or negative HP
			// shown by other means also gets the damage font.
			if(int.Parse(hpNumLabel.text) <= 0 && hpNumLabel.font != battleColosseumMain.PlayerHpDamageFont){
				Debug.Log("# hpNumLabel PlayerHpDamageFont");
				hpNumLabel.font = battleColosseumMain.PlayerHpDamageFont;
			}
		}
	}

	//*******************************************
	//ダメージ回復のカウント
	//*******************************************
	private void damageRecooverCount(){
		// Counting only runs while damageCountup is below damage, so a new count-up starts only
		// after DamageCountup is set lower, for example back to 0.
		if(damage > (int)damageCountup){
			// Same speed as hpCount, so the damage figure and the HP drop finish at about the same
			// time.
			float _amari = damage * Time.deltaTime * 3;
			damageCountup += _amari;
			// Clamps an overshoot so the label ends exactly on the damage value.
			if(damage < (int)damageCountup){
				damageCountup = damage;
			}
			damageLabel.text = ((int)damageCountup).ToString();
		}
	}

	//*******************************************
	//ダメージの振動
	//*******************************************
	private void damageShake(){
		// Halves the shake speed: position changes happen only on calls where the flag has just
		// turned true.
		shakeFlg = !shakeFlg;

		if(shakeFlg != true){
			return;
		}

		if(shakeCount > 0){
			shakeCount--;

			// The offset changes side and shrinks with each step: shakeCount 4 moves x to init−3,
			// init+2, init−1, then init+0, ending at the rest position.
			if(shakeCount%2 == 0){
				obj.transform.localPosition = new Vector3(initPosition.x + (shakeCount * 1.0f) , obj.transform.localPosition.y , obj.transform.localPosition.z);
			}else{
				obj.transform.localPosition = new Vector3(initPosition.x + (shakeCount * -1.0f) , obj.transform.localPosition.y , obj.transform.localPosition.z);
			}
		}

		// Once the shake is over, the damage overlay is hidden on each acting call.
		if(shakeCount <= 0){
			unitDamageScreen.SetActive(false);
		}


	}

	//*******************************************
	//ターン終了時の処理
	//*******************************************
	public void turnEnd(){
		// Records whether the attack icon must stay, meaning a param-up or release counter still
		// has turns after this decrement.
		bool bFlg = false;
		// For example, actionParamUpTurn 1 drops to 0, leaves bFlg false and so hides the attack
		// icon at the end of this turn.
		if(actionParamUpTurn>0){
			actionParamUpTurn--;
			if(actionParamUpTurn>0){
				bFlg = true;
			}
		}

		if(actionSkillReleaseTurn>0){
			actionSkillReleaseTurn--;
			if(actionSkillReleaseTurn>0){
				bFlg = true;
			}
		}

		// The all-attack and berserk icons depend only on their own counters and are hidden the
		// turn those counters reach 0.
		if(actionSkillAllAttackTurn>0){
			actionSkillAllAttackTurn--;
			if(actionSkillAllAttackTurn<=0){
				skillAllIcon.SetActive(false);

			}
		}
		if(actionSkillBerserkTurn>0){
			actionSkillBerserkTurn--;
			if(actionSkillBerserkTurn<=0){
				skillBerserkIcon.SetActive(false);
			}
		}

		if(bFlg == false){
			skillAtkIcon.SetActive(false);
		}

		// Closes the gaps left by icons hidden above.
		setSkillIconPosition();
	}

	//*******************************************
	//スキルアイコンの座標を整える
	//*******************************************
	public void setSkillIconPosition(){
		// Visible icons are packed left to right in a fixed order, 17 units apart: the first at x
		// −17, then 0, then 17.
		int count = 0;
		float iconSpace = 17f;

		if(skillSacrificeIcon.activeSelf == true){
			Util.SetLocalX(skillSacrificeIcon.transform,-17 + (iconSpace * count));
			count++;
		}

		if(skillAtkIcon.activeSelf == true){
			Util.SetLocalX(skillAtkIcon.transform,-17 + (iconSpace * count));
			count++;
		}

		if(skillAllIcon.activeSelf == true){
			Util.SetLocalX(skillAllIcon.transform,-17 + (iconSpace * count));
			count++;
		}

		if(skillBerserkIcon.activeSelf == true){
			// If three icons are already in the row, the berserk icon goes back to x −17 with y
			// set to 0; the other branch leaves y unchanged.
			if(count >= 3){
				Util.SetLocalX(skillBerserkIcon.transform,-17);
				Util.SetLocalY(skillBerserkIcon.transform,0);

			}else{
				Util.SetLocalX(skillBerserkIcon.transform,-17 + (iconSpace * count));
			}
			count++;
		}
	}

	//*******************************************
	//存在しているダメージアイコンを取得する
	//*******************************************
	public void setSkillIcon(){
		// Only turns icons on and never off, and does not lay them out; setSkillIconPosition has
		// to run afterwards to place them.
		if(isSacrificePowerUp == true){
			skillSacrificeIcon.SetActive(true);
		}
		
		if(actionParamUpTurn>0 || isReleaseUsed == true){
			skillAtkIcon.SetActive(true);
		}
		
		if(actionSkillAllAttackTurn>0){
			skillAllIcon.SetActive(true);
		}

		if(actionSkillBerserkTurn>0){
			skillBerserkIcon.SetActive(true);
		}
	}


	//*******************************************
	//ダメージの数字をフォント変更
	//*******************************************
	public void damageFontChage(ColosseumLeagueBattleDetailTurnTarget.ATTR attr){
		// Shows the damage label and replays its parent's animation, then sets font and color by
		// hit attribute; colors are given as 0–255 channel values.
		damageLabel.gameObject.SetActive(true);
		damageLabel.transform.parent.gameObject.SetActive(true);
		damageLabel.transform.parent.animation.Play();
		if(attr == ColosseumLeagueBattleDetailTurnTarget.ATTR.CRITICAL){
			damageLabel.color = Util.convertColor(255f , 255f , 255f , 255f);
			damageLabel.font = battleColosseumMain.CriticalFont;

			atkEffectivenessParent.SetActive(true);
			atkEffectivenessParent.animation.Play();
			atkEffectiveness.SetActive(true);
			// The critical and strong cases also show the effectiveness sprite, make it
			// pixel-perfect and then halve its scale.
			atkEffectiveness.GetComponent<UISprite>().spriteName = "battlecolosseum_critical_";
            atkEffectiveness.GetComponent<UISprite>().MakePixelPerfect();
            atkEffectiveness.transform.localScale = new Vector3(atkEffectiveness.transform.localScale.x / 2, atkEffectiveness.transform.localScale.y / 2, atkEffectiveness.transform.localScale.z / 2);

		}else if(attr == ColosseumLeagueBattleDetailTurnTarget.ATTR.STRONG){
			damageLabel.font = battleColosseumMain.NomalFont;
			damageLabel.GetComponent<UILabel>().color = Util.convertColor(255f , 51f , 51f , 255f);

			atkEffectivenessParent.SetActive(true);
			atkEffectivenessParent.animation.Play();
			atkEffectiveness.SetActive(true);
			atkEffectiveness.GetComponent<UISprite>().spriteName = "battlecolosseum_hit";
            atkEffectiveness.GetComponent<UISprite>().MakePixelPerfect();
            atkEffectiveness.transform.localScale = new Vector3(atkEffectiveness.transform.localScale.x / 2, atkEffectiveness.transform.localScale.y / 2, atkEffectiveness.transform.localScale.z / 2);

		}else if(attr == ColosseumLeagueBattleDetailTurnTarget.ATTR.WEAK){
			damageLabel.font = battleColosseumMain.NomalFont;
			damageLabel.GetComponent<UILabel>().color = Util.convertColor(51f , 153f , 255f , 255f);
		}else{
			damageLabel.font = battleColosseumMain.NomalFont;
			damageLabel.GetComponent<UILabel>().color = Util.convertColor(255f , 255f , 255f , 255f);
		}
	}

	//*******************************************
	//飛んでるオブジェクトを全部オフにするメソッド
	//*******************************************
	public void allViewInvisible(){
		// Hides the effects, icons and overlays so a unit can be reset between displays; the HP
		// and turn labels, the thumbnails and the recover label are not touched here.
		if(unitDamageScreen != null)	unitDamageScreen.SetActive(false);
		if(unitScreen != null)			unitScreen.SetActive(false);
		if(skillAtkIcon != null)		skillAtkIcon.SetActive(false);
		if(skillAllIcon != null)		skillAllIcon.SetActive(false);
		if(skillSacrificeIcon != null)	skillSacrificeIcon.SetActive(false);
		if(skillBerserkIcon != null)	skillBerserkIcon.SetActive(false);
		if(damageLabel.gameObject != null)  damageLabel.gameObject.SetActive(false);

		if(unitEffect != null)				unitEffect.SetActive(false);
		if(unitDamageEffect != null)		unitDamageEffect.SetActive(false);
		if(unitSkillChargeEffect != null)	unitSkillChargeEffect.SetActive(false);
		if(unitAtkSkillEffect != null)		unitAtkSkillEffect.SetActive(false);
		if(atkEffectivenessParent != null)		atkEffectivenessParent.SetActive(false);
	}

	//*******************************************
	//ターンの色を変更する
	//*******************************************
	public void turnLabelColorChange(bool isDead){
		// Dead units get grey turn text (144,144,144); living ones get orange-yellow (255,195,0).
		if(isDead == true){
			skillTurnNum.color = Util.convertColor(144f, 144f, 144f, 255f);
			skillTurnNumLabel.color = Util.convertColor(144f, 144f, 144f, 255f);
		}else{
			skillTurnNum.color = Util.convertColor(255f, 195f, 0f, 255f);
			skillTurnNumLabel.color = Util.convertColor(255f, 195f, 0f, 255f);
		}
	}

	//*******************************************
	//ターンを表示、非表示
	//*******************************************
	public void turnLabeView(bool visible){
		if(visible == true){
			// An actionSkillId of 0 means there is no action skill, so the invalid label is shown
			// instead of the turn count.
			if (actionSkillId == 0){
				invalidLabel.SetActive(true);
				skillTurnNum.gameObject.SetActive(false);
				skillTurnNumLabel.gameObject.SetActive(false);
			}else{
				// This branch does not hide invalidLabel, so it keeps whatever state it already
				// had.
				skillTurnNum.gameObject.SetActive(true);
				skillTurnNumLabel.gameObject.SetActive(true);
			}
		}else{
			skillTurnNum.gameObject.SetActive(false);
			skillTurnNumLabel.gameObject.SetActive(false);

			invalidLabel.SetActive(false);
		}
	}

	//*******************************************
	//ユニットのアイコンの色を変える
	//*******************************************
	public void unitThumChange(bool isDead, Shader shader){
		// Both branches set the passed shader, so the caller's choice of shader alone decides how
		// the thumbnail looks.
		if(isDead == true){
			unitThumTex.GetComponent<UITexture>().shader = shader;
		}else{
			unitThumTex.GetComponent<UITexture>().shader = shader;

		}
	}

	//*******************************************
	//Unit状態;
	//*******************************************
	public enum _UNIT_STATE{
		_UNIT_STATE_NORMAL,		//通常状態
		_UNIT_STATE_ATTACK,		//攻撃状態

	};
}
