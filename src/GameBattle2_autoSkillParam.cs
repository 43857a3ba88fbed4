/*
 * Runs the player's side of a battle turn: applying enemy damage and healing to the player's
 * shared HP, and driving the HP bar, heart and label tweens that show these changes. It also holds
 * coroutine helpers that switch objects or effect slots after a delay, plus attribute matching and
 * the attack multiplier between unit and enemy attributes. Passive ("auto") skills are evaluated
 * here. SetAutoSkillsTurnStart clears per-turn values and then calls setAutoSkillParam, which
 * rolls each unit's skills and passes the results to _setAutoSkillParam; setAutoSkillParamRecover
 * runs after it. Revival has its own pair of calls: checkAutoSkillRevival flags the units, then
 * getAutoSkillRevivalRecover spends one use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;


public partial class GameBattle2 : MonoBehaviour {

	/// <summary>
	/// プレイヤーダメージ処理
	/// </summary>
	private void playerDamage( int _enemy, int _damage )
	{
		// Damage starts from the raw value; skill mitigation may reduce it below zero, which is
		// then treated as healing the enemy.
		int work = _damage;
		
		// A negative result means defence skills more than cancelled the hit. That surplus is
		// logged as enemy recovery and the player takes 0.
		work = getSkillDefenseDamage(_enemy, work);	// スキルによる軽減
		if(work < 0)
		{
			resultLogEnemyDamageRecover = work;
			work = 0;
		}
		
		// Holds this hit's damage after mitigation and clamping, not a running sum.
		playerDamageTotal = work;

		if( playerData.hp > 0 )
		{
			// The result log counts only HP actually lost. For example, with hp 30 and work 50 it
			// adds 50 and then removes 20, so 30 is logged. Nothing is logged once the player is
			// already at 0.
			resultLogPlayerDamage += work;
			if( playerData.hp < work )
			{
				resultLogPlayerDamage -= (work - playerData.hp);
			}
		}

		// HPを減らす
		playerData.hp -= work;

		// Unlike the result log, this running total keeps the full mitigated damage, including
		// overkill.
		playerDamageCount += work;		// 累積ダメージ

		// 負の数になったらダメ
		if( playerData.hp <= 0 )
		{
			// HP is floored at 0 before the survival rules run. The tutorial modes and the konjou
			// flag each raise it back to 1, so the player cannot die there.
			playerData.hp = 0;
			// チュートリアルの時は0にならないように
			if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 ||
			     GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2) {
				playerData.hp = 1;
			}
			// 根性スキルで生存時
			if (bAutoSkillKonjou) {
				playerData.hp = 1;
			}
        }
		// The bar fill ratio is taken from the HP after clamping.
		playerData.hpTargetValue = ( ( float ) playerData.hp / ( float ) playerData.maxHp );

		playerData.damage = work;

		// HPバーを減らす
		unitHpBarUisp.fillAmount = playerData.hpTargetValue;
		// The white bar is set to the same ratio as the main bar.
		unitHpBarWhiteUisp.fillAmount = playerData.hpTargetValue;

		// HPバーの色を変える
		if( playerData.hpTargetValue <= 0.25f )
		{
			// At 25% or less the red warning animation replaces the yellow one.
			hpSSAnimRedParent.SetActive( true );
			hpSSAnimYellowParent.SetActive(false);
		}
		else if( playerData.hpTargetValue <= 0.5f )
		{
			// Between 25% and 50% only yellow is switched on; red is not switched off on this
			// path.
			hpSSAnimYellowParent.SetActive( true );
		}

		// The HP number switches to the damage font, grows to 1.3x in 0.2s, then returns to 1.0x
		// after a 0.65s delay. The bar parent does the same on y with 2.0x.
		playerCurrentHpNum.font = playerHpDamageFont;
 		iTween.ScaleTo( playerCurrentHpNum.gameObject,
						iTween.Hash( "x", 1.3f,
									"y", 1.3f,
									"time", 0.2f,
									"islocal", true,
									"easetype", iTween.EaseType.linear ) );
		iTween.ScaleTo( playerCurrentHpNum.gameObject,
						iTween.Hash( "x", 1.0f,
									"y", 1.0f,
									"time", 0.30f,
									"delay", 0.65f,
									"islocal", true,
									"easetype", iTween.EaseType.linear ) );
		iTween.ScaleTo( HpBarParent ,
						iTween.Hash( "y", 2.0f,
									"time", 0.20f,
									"islocal", true,
									"easetype", iTween.EaseType.linear ) );
		iTween.ScaleTo( HpBarParent ,
						iTween.Hash( "y", 1.0f,
									"time", 0.30f,
									"delay", 0.65f,
									"islocal", true,
									"easetype", iTween.EaseType.linear ) );
		// Marks the HP state as damage so other code can tell which change happened last.
		playerData.playerHpState = _PLAYER_HP_STATE._DMAGE;

		// マルチプレイならダメージを送信する
		if( m_IsMultiPlay )
		{
			// In multiplayer the value sent is the mitigated, clamped damage, not the raw input.
			m_MultiPlayMain.Send_MULTI_DAMAGED( work ); 
		}
	}
	
	/// <summary>
	/// プレイヤー回復されるか
	/// </summary>
	private bool checkPlayerRecover()
	{
		// True only while HP is below max, so callers can skip healing at full HP.
		if ( playerData.hp >= playerData.maxHp ) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// プレイヤー回復
	/// </summary>
	private bool playerRecover( int _recover, bool isCureEffectView = true )
	{
		// Zero or negative healing is rejected before any log, UI or state changes.
		if( _recover <= 0 ) return false;

		// 満タンだったら何もしない
		if ( playerData.hp >= playerData.maxHp ) {
			return false;
		}

		// As with damage, only effective healing is logged. With hp 90, max 100 and recover 30,
		// the log adds 30 and then removes 20, giving 10.
		resultLogPlayerRecover += _recover;
		if ( playerData.hp + _recover >= playerData.maxHp ) {
			resultLogPlayerRecover -= (playerData.hp + _recover) - playerData.maxHp;
		}

		// 初期化
		uIHpRecoveryLabel.GetComponent<UILabel>().text = "0";
		// The recovery counters and red bar are reset, so hpRecoveryValue below equals this call's
		// amount and not a sum over calls.
		hpRecoveryValue = 0f; 
		hpRecoveryValueCountUp = 0f;
		unitHpBarRedUisp.fillAmount = 0f;
		// The old ratio is saved as the present value before hpTargetValue is recomputed, so the
		// bar can move from old to new. Swapping these two steps would lose the starting point.
		playerData.hpPresentValue = playerData.hpTargetValue;

		
		playerData.playerHpState = _PLAYER_HP_STATE._RECOVER;
		// playerData.recover keeps the requested amount, not the capped one.
		playerData.recover = _recover;
		

		//HP回復
		playerData.hp += _recover;

		// 最大値は超えさせない
		if ( playerData.hp > playerData.maxHp ) {
			playerData.hp = playerData.maxHp;
		}

		// beforeHp records HP after the cap.
		beforeHp = playerData.hp;
		playerData.hpTargetValue = ( ( float ) playerData.hp / ( float ) playerData.maxHp ) ;

		Debug.Log("## playerData.hpTargetValue = " + playerData.hpTargetValue);

		//HPバーの色に合わせてハートブレイクのアニメを消す
		if( playerData.hpTargetValue > 0.5f )
		{
			// Above 50% both warning animations are hidden; between 25% and 50% only yellow stays.
			// At 25% or below they are left as they are.
			hpSSAnimRedParent.SetActive( false );
			hpSSAnimYellowParent.SetActive(false);
		}
		else if( playerData.hpTargetValue > 0.25f )
		{
			hpSSAnimRedParent.SetActive( false );
			hpSSAnimYellowParent.SetActive(true);
		}
		
		
		hpRecoveryValue += _recover;
		uIHpRecoveryLabelParent.SetActive( true );
		uIHpRecoveryLabel.SetActive(true);

		// The bar pulses to 2x on y and back, and the heart scales to 3x and back. Stopping the
		// heart's running tweens first keeps repeated heals from stacking.
		iTween.ScaleTo( HpBarParent,
						iTween.Hash("y", 2f,
									"time", 0.2f,
									"islocal", true,
									"easetype", iTween.EaseType.linear));
		iTween.ScaleTo( HpBarParent,
						iTween.Hash("y", 1f,
									"time", 0.3f,
									"delay", 0.65f,
									"islocal", true,
									"easetype", iTween.EaseType.linear));
		iTween.Stop( HeartSpriteParent );
		iTween.ScaleTo( HeartSpriteParent,
						iTween.Hash("x", 3f,
									"y", 3f,
									"time", 0.2f,
									"islocal", true,
									"easetype", iTween.EaseType.linear));
		iTween.ScaleTo( HeartSpriteParent,
						iTween.Hash("x", 1f,
									"y", 1f,
									"time", 0.3f,
									"delay", 0.65f,
									"islocal", true,
									"easetype", iTween.EaseType.linear));
		// The cure effect and label fade only start if the cure effect is not already active. A
		// heal during a running effect updates values but does not restart the animation.
		if( cureEffect.activeSelf == false )
		{
			// The string "UnitLightStart" is this file's method name, so renaming that method
			// needs the same change here.
			if( isCureEffectView == true ) cureEffect.GetComponent<CureEffectMove>().MoveStart( gameObject, "UnitLightStart" );
			uIHpRecoveryLabel.GetComponent<SpriteAnimCont>().Reset();
			uIHpRecoveryLabel.GetComponent<SpriteAnimCont>().fadeOutStart();
		}
		
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LIFE_RECOVER, false, false, 3 );

		// マルチプレイならコマンドデータ(回復)を送信する
		if( m_IsMultiPlay )
		{
			// A single command carrying the requested recovery amount is sent to the other
			// players.
			List<APISocketParameterMultiCommandList> command_list = new List<APISocketParameterMultiCommandList>();
			APISocketParameterMultiCommandList add_command = new APISocketParameterMultiCommandList();
			add_command.command.recovery = _recover;			// 回復
			command_list.Add( add_command );
			m_MultiPlayMain.Send_MULTI_COMMAND( command_list ); 
		}
		
		// True means HP actually changed.
		return true;
	}

	/// <summary>
	/// Lights every unit: each unit's screen sprite gets the colour from
	/// Util.convertColor(255,255,255,0), is activated, and starts its light animation.
	/// </summary>
	private void UnitLightStart()
	{
		Debug.Log("### UnitLightStart ");
		foreach (gb2PlayerUnit gb2_unit in unitData) {
			gb2_unit.unitScreen.GetComponent<UISprite>().color = Util.convertColor( 255, 255, 255, 0 ); // 白255、背景0
			gb2_unit.unitScreen.SetActive(true);
			gb2_unit.unitScreen.GetComponent<UnitLightAnim>().animStart();
		}
	}

	/// <summary>
	/// ディレイアクション
	/// </summary>
	private IEnumerator delayUpdateAttackLabel( float _delay, int _unitIndex ){
		// totalAttack is read after the wait, so the label shows the value at that moment, not the
		// one when the coroutine started.
		yield return new WaitForSeconds(_delay);
		unitData[_unitIndex].attackLabel.setAttackDamage( unitData[_unitIndex].totalAttack, false );
	}
	
	/// <summary>
	/// ディレイアクション
	/// </summary>
	private IEnumerator delaySetUnitAtkLabelDepth( float _delay, int _unitIndex ){
		yield return new WaitForSeconds(_delay);
		// The label is reset to depth 0. The unit slides back to 10 units above its default y over
		// bombDeleteEffectWait seconds, but only if it is not already there.
		unitData[_unitIndex].attackLabel.UnitAttackLabel.depth = 0;
		if( unitData[_unitIndex].dPosition.y+10f != unitData[_unitIndex].getLocalPos().y )
		{
			iTween.MoveTo( unitData[_unitIndex].obj,
						   iTween.Hash( "y", (float)(unitData[_unitIndex].dPosition.y + 10f),
						"time", bombDeleteEffectWait,
						"islocal", true,
						"easetype", iTween.EaseType.linear) );
		}

		// Rewinds the charge effect animation so its next use starts from the first frame.
		unitData[ _unitIndex ].unitChargeEffectChild.GetComponent<UISpriteAnimation>().ResetToBeginning();
	}

	/// <summary>
	/// 時間差でActiveを設定.
	/// </summary>
	public IEnumerator setActiveDelay( float _delay, GameObject obj, bool isActive ){
		// The null check covers objects destroyed during the wait, since Unity makes destroyed
		// objects compare equal to null.
		yield return new WaitForSeconds( _delay );
		if ( obj != null ) {
			obj.SetActive( isActive );
		}
	}
	
	/// <summary>
	/// 時間差でActiveを設定.(スキルによる画面エフェクト)
	/// </summary>
	private IEnumerator setDelayActiveSkill( float _delay, GameObject obj, bool isActive ){
		yield return new WaitForSeconds( _delay );
		// Besides the null check, the change only happens if isAttackJudge is still true when the
		// delay ends. This lets a finished attack cancel pending screen effects.
		if ( (obj != null) && ( isAttackJudge ) ) {
		obj.SetActive( isActive );
		}
	}

	/// <summary>
	/// 時間差でエフェクトのActiveを設定.
	/// </summary>
	private IEnumerator setActiveDelayEffect( float _delay, int effectIndex ){
		yield return new WaitForSeconds( _delay );
		// Returns the effect slot to the pool: it is hidden, parked far off-screen and marked
		// free, so later code can reuse the slot.
		effectData[ effectIndex ].effectObj.SetActive( false );
		effectData[ effectIndex ].effectObj.transform.position = new Vector3( 10000f, 10000f, 0f );
		effectData[ effectIndex ].effectState = _EFFECT_STATE._EFFECT_STATE_NONE;
	}
	
	/// <summary>
	/// 時間差でオブジェクトの色を決める.
	/// </summary>
	private IEnumerator setColorChangeDelay( float _delay, GameObject _obj, Color _col ){
		yield return new WaitForSeconds(_delay);
		// Requires a UISprite on _obj; it is not null-checked like setActiveDelay.
		_obj.GetComponent<UISprite>().color = _col;
	}
	
	/// <summary>
	/// ラインボムエフェクトアニメーション
	/// animType -> 0:横 1:縦
	/// </summary>
	private void lineBombEffectAnim( int animType, Vector3 localPos, gb2Puzzle._PZL_TYPE pzlType, string animName ){
		// A new copy of the prefab is made on each call, placed on the egg panel at scale 1; it is
		// destroyed 0.5s after its animation starts.
		GameObject tmpEffect = (GameObject)Instantiate( lineBombEffect );
		tmpEffect.transform.parent = eggPanel.transform;
		tmpEffect.transform.localScale = new Vector3( 1f, 1f, 1f );
		tmpEffect.transform.localPosition = localPos;
		
		// A vertical line is the horizontal effect turned 90 degrees about z.
		if ( animType == _ANIM_TYPE_VERTICAL ) tmpEffect.transform.eulerAngles = new Vector3( 0.0f, 0.0f, 90f);
		
		UISprite tmpEffectSp = tmpEffect.transform.FindChild( "LineBombEffect" ).GetComponent<UISprite>();

		// Each of the five egg colours picks a matching sprite; any other type keeps the prefab's
		// sprite.
		switch ( pzlType ){
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED:
			tmpEffectSp.spriteName = "egg_red2_01";
			break;
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE:
			tmpEffectSp.spriteName = "egg_blue2_01";
			break;
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW:
			tmpEffectSp.spriteName = "egg_yellow2_01";
			break;
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN:
			tmpEffectSp.spriteName = "egg_green2_01";
			break;
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE:
			tmpEffectSp.spriteName = "egg_parple2_01";
			break;
		}

		
		tmpEffect.animation.Play( animName );
		Destroy(tmpEffect, 0.5f);		
	}
	
	/// <summary>
	/// マップの移動が終わったとき
	/// </summary>
	public void mapMoveEnd(){
		// Clears the long-walk flag and returns the map controller to its idle state.
		mapController.longWalk = false;
		mapController.state = gb2MapController._MAP_STATE._MAP_STATE_NONE;
	}

	public void maskFadeinStart(){
		// The front mask goes through ActiveFrontMask. The enemy masks get alpha 0 before they are
		// activated, so they appear transparent and do not flash at full opacity.
		ActiveFrontMask( true, 0f );
		
		enemyBackMask.GetComponent<UITexture>().alpha = 0f;
		enemyFrontMask.GetComponent<UITexture>().alpha = 0f;
		
		enemyBackMask.SetActive(true);
		enemyFrontMask.SetActive(true);
	}	

	public void powerChargeLight( int _unit ){
		// Does nothing after game end, or while this unit's fade flag is still set. Setting the
		// flag below makes later calls no-ops until something clears it.
		if( !( mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_GAME_END || unitData[ _unit ].powerChargeFadeFlg ) ){
			unitData[ _unit ].powerChargeCount++;  // 光るエッグの数だけ足していく
			// Only the first counted egg sets the glow alpha to 0.5.
			if( unitData[ _unit ].powerChargeCount == 1f ) unitData[ _unit ].powerChargeAlpha = 0.5f;

			unitData[ _unit ].powerChargeFadeFlg = true;
			unitData[ _unit ].eggLightSprite.gameObject.SetActive(true);
			unitData[ _unit ].eggLightSprite.alpha = 1f;

			// From the second egg on, emission grows by 30 per call while it is below 130. The
			// check happens before adding, so 100 becomes 130 and then growth stops.
			if( unitData[ _unit ].powerChargeCount > 1f &&  // 130を超えない
			    unitData[ _unit ].unitEffect.particleSystem.emissionRate < 130f )
				unitData[ _unit ].unitEffect.particleSystem.emissionRate += 30f; //数値可変
		}
	}

	/// <summary>
	/// 属性の判断
	/// </summary>
	private bool equalAttribute( gb2Puzzle._PZL_TYPE _pzlType, monsterMasterData.MONSTER_ATTRIBUTE _monsterAttribute )
	{
		// An egg type matches a monster attribute only for the same one of the five colours; any
		// other pair, including NONE, is false.
		if( _pzlType == gb2Puzzle._PZL_TYPE._PZL_TYPE_RED && 
		    _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED )
		{
			return true;
		}
		else if( _pzlType == gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE &&
		         _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE)
		{
			return true;
		}
		else if( _pzlType == gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN &&
		         _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN)
		{
			return true;
		}
		else if( _pzlType == gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW &&
		         _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW)
		{
			return true;
		}
		else if( _pzlType == gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE &&
		         _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// モンスターの属性から、そのタイルタイプを返す
	/// </summary>
	private gb2Puzzle._PZL_TYPE getMonsterAttributeEggType( monsterMasterData.MONSTER_ATTRIBUTE _monsterAttribute )
	{
		// Maps each of the five colour attributes to its egg type; any other attribute gives
		// _PZL_TYPE_NONE.
		if( _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED )
		{
			return gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
		}
		else if( _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE )
		{
			return gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
		}
		else if( _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN )
		{
			return gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
		}
		else if( _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW )
		{
			return gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
		}
		else if( _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE )
		{
			return gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
		}
		
		return gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
	}

	/// <summary>
	/// ユニットとモンスターの属性から、相性の係数を返す
	/// </summary>
	private float getAttributeCoefficient( monsterMasterData.MONSTER_ATTRIBUTE _unitAttribute,
	                                       monsterMasterData.MONSTER_ATTRIBUTE _monsterAttribute )
	{
		// Advantage pairs are the cycle red>green>blue>red, plus yellow and purple each strong
		// against the other. These give 1.5; every other pair, including the reverse ones, gives 1
		// with no reduction.
		if( (_unitAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED &&
		     _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN) ||
		    (_unitAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE &&
		     _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED) ||
		    (_unitAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN &&
		     _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE) ||
		    (_unitAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW &&
		     _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE) ||
		    (_unitAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE &&
		     _monsterAttribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW) )
		{				
			return 1.5f;
		}

		return 1f;
	}
	
	/// <summary>
	/// 自動スキルの復活チェック
	/// </summary>
	private bool checkAutoSkillRevival() {
		bool res = false;

		// Units under bind or silence are skipped without touching their autoRevival flag, so it
		// keeps its previous value. Every other unit is reset and flagged again only if it has
		// uses left.
		for (int i = 0; i < unitData.Length; ++i) {
			if (unitData[i].badStatusBindTern > 0) continue;
			if (unitData[i].badStatusSilenceTern > 0) continue;

			unitData[i].skillData.autoRevival = false;
			if (unitData[i].skillData.autoRevivalNum > 0) {
				unitData[i].skillData.autoRevival = true;
				res = true;
			}
		}

		// True if at least one unit checked this time has a revival use left.
		return res;
	}
	

	/// <summary>
	/// 自動スキルの復活HP取得
	/// </summary>
	private int getAutoSkillRevivalRecover() {
		// Picks the flagged unit with the largest revival point. The strict comparison keeps the
		// lowest index on ties. Only that unit loses a use; if no point is above 0, nothing is
		// spent and 0 is returned.
		int res = 0;
		int resIndex = -1;

		for (int i = 0; i < unitData.Length; ++i) {
			if (unitData[i].skillData.autoRevival) {
				if (unitData[i].skillData.autoRevivalPoint > res) {
					res = unitData[i].skillData.autoRevivalPoint;
					resIndex = i;
				}
			}
		}
		// Depends on the autoRevival flags set by checkAutoSkillRevival, so that must run first.
		if (resIndex >= 0) {
			unitData[resIndex].skillData.autoRevivalNum--; // 回数を消費
		}

		return res;
	}
	
	/// <summary>
	/// 自動スキルデータセット（開始時）
	/// </summary>
	private void setAutoSkillFirst() {
		//チュートリアルの時はスキルを使えないようにする
		if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 )return;

		// Each unit's skill list is rolled once at battle start. Random.Range(0,100) gives 0 to
		// 99, so a Rate of 30 succeeds 30% of the time, Rate 100 or more always succeeds, and Rate
		// 0 or less counts as always on.
		for (int i = 0; i < unitData.Length; i++) {
			for (int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++) {
				autoSkillMasterData data = unitData[i].skillData.autoSkillDataList[j].data;
				if (data == null) continue;
				
				bool res;
				if (data.Rate > 0) {
					int rate = UnityEngine.Random.Range(0, 100);
					res = (rate < data.Rate);
				}
				else {
					res = true;
				}
				_setAutoSkillFirst(i, data, res);
			}
		}
	}

	/// <summary>
	/// 自動スキルデータセット処理（開始時）
	/// </summary>
	private void _setAutoSkillFirst(int _unitIndex, autoSkillMasterData _data, bool _use) {
		// Effect 11 zeroes actionSkillCharge. Effect 21 stores the revival heal amount and the use
		// count, taken from Second truncated to int.
		if (_data == null) return;
		
		// パズル移動速度減少
		// 25%超過ターン数の初期化
		if (_data.Effect == 11) {
			unitData[_unitIndex].skillData.actionSkillCharge = 0;
		}
		
		// 自動復活
		if (_data.Effect == 21) {
			unitData[_unitIndex].skillData.autoRevivalPoint = _data.Point;	// 回復量
			unitData[_unitIndex].skillData.autoRevivalNum = (int)(_data.Second);				// 回数
		}
	}
	
	/// <summary>
	/// 自動スキルの設定(ターン開始時）
	/// </summary>
	private void SetAutoSkillsTurnStart(int _stageNo) {

		// 初期化
		clearGameBattleParam();					// バトル共通パラメーターの初期化
		// Everything is cleared before it is rebuilt. Several effects below add with +=, so
		// without the reset they would build up from turn to turn.
		for (int i = 0; i < unitData.Length; ++i) {
			unitData[i].clearParam();
		}
		
		// 自動スキル
		setAutoSkillParam(_stageNo);			// ターン開始時にセット必要なスキル

		// 自動スキル（上昇効果のみ）
		setAutoSkillAddAttack();				// 攻撃力増加
		// These three calls run after setAutoSkillParam, followed by the per-turn lotteries.
		setAutoSkillDefense();					// HP防御
		setAutoSkillHitDamage();
		// 自動スキル（抽選）
		lotAutoSkillDamageDefense();			// ダメージ防御抽選
		checkAutoSkillInstantDeathGuard();		// 即死防御抽選
		checkAutoSkillKonjou();					// 根性判定
		checkAutoSkillRefresh();				// リフレッシュ
		
		checkAutoSkillBossKiller();				// ボスキラー抽選
		lotAutoSkillBlockDefense();				// ブロック防御
		lotAutoSkillBadStatusDefense();			// 状態異常防御
	}
	
	/// <summary>
	/// 自動スキルセット
	/// </summary>
	private void setAutoSkillParam( int _stageNo ){
		// チュートリアルの時はスキルを使えないようにする
		if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 ) return;

		// ユニット毎
		for (int i = 0; i < unitData.Length; ++i) {
			// 必殺チャージ中は効果なし.
			if (unitData[i].skillData.actionSkillSacrifice) continue;
			// 縛り
			if (unitData[i].badStatusBindTern > 0) continue;
			// 沈黙
			if (unitData[i].badStatusSilenceTern > 0) continue;
			
			// スキルが効果が発動するまでを計算 且つ、スキル適応の決定
			for (int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++) {
				// A fresh roll is made for each skill every turn, by the same rule as
				// setAutoSkillFirst.
				autoSkillMasterData data = unitData[i].skillData.autoSkillDataList[j].data;
				if(data == null) continue;
				
				bool res;
				if(data.Rate > 0)
				{
					int rate = UnityEngine.Random.Range(0, 100);
					res = (rate < data.Rate);
				}
				else
				{
					res = true;
				}
				// 自動スキル効果適応処理
				_setAutoSkillParam( i, data, res, _stageNo );
			}

			// パズルスキルによる自動スキル
			if (unitData[i].skillData.puzzleSkillEffectiveTurn > 0) {
				// While a puzzle skill is still in effect, the auto skill it grants is applied
				// each turn with a forced success.
				_setAutoSkillParam( i, unitData[i].skillData.puzzleSkillAutoSkillData, true, _stageNo );
			}
		}

		// The recovery pass rolls every skill again, separately from the rolls made above.
		setAutoSkillParamRecover();
	}
	
	/// <summary>
	/// 自動スキルデータセット処理
	/// </summary>
	private void _setAutoSkillParam(int _unitIndex, autoSkillMasterData _data, bool _use, int _stageNo) {
		// Integer HP percent: hp 45 of 120 gives 4500/120 = 37. A max of 0 or less counts as 100%.
		if (_data == null) return;
		
		// 自分のHPを%
		int myHpPer;
		if(playerData.maxHp <= 0)
		{
			myHpPer = 100;
		}
		else
		{
			// Among the branches below, only effect 3 checks _use; the others apply whether or not
			// the roll succeeded.
			myHpPer = (playerData.hp * 100) / playerData.maxHp;
		}

		// 攻撃力UP(全体)
		if (_data.Effect == 1) {
			autoSkillEnhanceAll(_data, _unitIndex);
		}
		// 攻撃力UP or n%(n1*n2%)
		if (_data.Effect == 44) {
			int cnt = getAutoSkillEnhanceTargetCount(_data);
			// Effects 44 to 47 multiply the bonus part of Point by a count. With Point 120 and
			// count 3, val is 100+20*3 = 160; a count of 0 gives 100, which is no bonus.
			int val = 100 + (_data.Point - 100) * cnt;
			autoSkillEnhanceAll(_data, _unitIndex, val);
		}
		// 攻撃力UP orHP-n%*(n1*n2%)
		if (_data.Effect == 45) {
			int cnt = getAutoSkillEnhanceTargetCount(_data);
			int val = 100 + (_data.Point - 100) * cnt;
			autoSkillEnhanceAll(_data, _unitIndex, val);
		}
		// 攻撃力UP or n%(n1 * 属性種類数%)
		if (_data.Effect == 46) {
			int cnt = getAttributeVarietyCount();
			int val = 100 + (_data.Point - 100) * cnt;
			
			autoSkillEnhanceAll(_data, _unitIndex, val);
		}
		// 攻撃力UP or n%(n1 * 種族種類数%)
		if (_data.Effect == 47) {
			int cnt = getTribeVarietyCount();
			int val = 100 + (_data.Point - 100) * cnt;
			
			autoSkillEnhanceAll(_data, _unitIndex, val);
		}

		// 攻撃力UP
		if (_data.Effect == 3 && _use) {
			// Target codes used throughout: 3 is every unit, 4 is this unit, and 5 is the units at
			// index-1 and index+1 that exist, not this unit. Effect 3 handles only 4 and 5.
			if (_data.Target == 4) {
				unitData[_unitIndex].skillData.autoAllAttack += _data.Point;
			}
			else if (_data.Target == 5) {
				if (_unitIndex - 1 >= 0) {
					unitData[_unitIndex - 1].skillData.autoAllAttack += _data.Point;
				}
				if (_unitIndex + 1 < unitData.Length) {
					unitData[_unitIndex + 1].skillData.autoAllAttack += _data.Point;
				}
			}
		}
		
		// 貫通
		if (_data.Effect == 4) {
			if (_data.Target == 4) {
				unitData[_unitIndex].skillData.autoPenetration = true;
			}
			else if (_data.Target == 5) {
				if (_unitIndex - 1 >= 0) {
					unitData[_unitIndex - 1].skillData.autoPenetration = true;
				}
				if (_unitIndex + 1 < unitData.Length) {
					unitData[_unitIndex + 1].skillData.autoPenetration = true;
				}
			}
		}
		
		// 卵出やすい
		if (_data.Effect == 8) {
			// Attribute 1 to 5 selects slot 0 to 4. A slot only ever drops to the smallest Point
			// among the skills, so the order of skills does not matter.
			if (_data.Attribute == 1) {
				if (eggAppearUp[0] > _data.Point) eggAppearUp[0] = _data.Point;
			}
			if (_data.Attribute == 2) {
				if (eggAppearUp[1] > _data.Point) eggAppearUp[1] = _data.Point;
			}
			if (_data.Attribute == 3) {
				if (eggAppearUp[2] > _data.Point) eggAppearUp[2] = _data.Point;
			}
			if (_data.Attribute == 4) {
				if (eggAppearUp[3] > _data.Point) eggAppearUp[3] = _data.Point;
			}
			if (_data.Attribute == 5) {
				if (eggAppearUp[4] > _data.Point) eggAppearUp[4] = _data.Point;
			}
		}

		// パズル移動速度減少
		if (_data.Effect == 11) {
			// Effect 11 does the same enhancement as a matched effect 30.
			autoSkillEnhance2(_data, _unitIndex);
		}

		// パズルドロップ速度減少
		if (_data.Effect == 15) {
			// クリティカル
			unitData[_unitIndex].skillData.autoCriticalUp += getSkillParam(unitData[_unitIndex].criticalLot, _data.Point);
		}

		// 属性付与
		if (_data.Effect == 20) {
			// Each target gets its attack attribute changed by autoSkillChangeAttackAttribute.
			if (_data.Target == 3) {
				for (int j=0; j<unitData.Length; j++) {
					autoSkillChangeAttackAttribute( _data, j );
				}
			}
			else if (_data.Target == 4) {
				autoSkillChangeAttackAttribute( _data, _unitIndex );
			}
			else if (_data.Target == 5) {
				if (_unitIndex - 1 >= 0) {
					autoSkillChangeAttackAttribute( _data, _unitIndex - 1 );
				}
				if (_unitIndex + 1 < unitData.Length) {
					autoSkillChangeAttackAttribute( _data, _unitIndex + 1 );
				}
			}
		}

		// HP％攻撃UP
		if( _data.Effect == 22 && myHpPer > 0 ){
			// Bonus grows with current HP: Point 150 at 60% HP gives 50*60/100 = 30. Integer
			// division rounds down, and at 0% HP the branch is skipped.
			int _rate = ( ( _data.Point - 100 ) * myHpPer ) / 100;
			if (_data.Target == 3) {
				for (int j=0; j<unitData.Length; j++) {
					autoSkillEnhancePercent( _data, j, _rate );
				}
			}
			else if (_data.Target == 4) {
				autoSkillEnhancePercent( _data, _unitIndex, _rate );
			}
			else if (_data.Target == 5) {
				if (_unitIndex - 1 >= 0) {
					autoSkillEnhancePercent( _data, _unitIndex - 1,  _rate );
				}
				if (_unitIndex + 1 < unitData.Length) {
					autoSkillEnhancePercent( _data, _unitIndex + 1,  _rate );
				}
			}
		}
		
		// HP％攻撃UP (低くなるほど)
		if (_data.Effect == 23 && myHpPer < 100 )
		{
			// Bonus grows as HP drops: Point 150 at 20% HP gives 50*80/100 = 40. At full HP the
			// branch is skipped.
			int _rate = ( ( _data.Point - 100 ) * (100 - myHpPer) ) / 100;
			if (_data.Target == 3) {
				for (int j=0; j<unitData.Length; j++) {
					autoSkillEnhancePercent( _data, j, _rate );
				}
			}
			else if (_data.Target == 4) {
				autoSkillEnhancePercent( _data, _unitIndex, _rate );
			}
			else if (_data.Target == 5) {
				if (_unitIndex - 1 >= 0) {
					autoSkillEnhancePercent( _data, _unitIndex - 1,  _rate );
				}
				if (_unitIndex + 1 < unitData.Length) {
					autoSkillEnhancePercent( _data, _unitIndex + 1,  _rate );
				}
			}
		}

		// ボム呼び
		if (_data.Effect == 25) {
			// The attribute is overwritten by the latest skill, while the chance adds up over all
			// of them.
			unitData[_unitIndex].skillData.autoBomCallAttribute = _data.Attribute;
			unitData[_unitIndex].skillData.autoBomCallLot += _data.Point;
		}
		
		// 相手タイプ攻撃UP
		if (_data.Effect == 30) {
			// 条件を達成しているかどうか
			bool isAccomplish = false;
			// フィーバータイムで敵がいない可能性
			if (enemyList.Count() == 0) {
				// Without live enemies, this stage's floor entries in the master battle data are
				// checked instead.
				List<int> LstEnemy = new List<int>();
				for (int i = 0; i < masterDataManager.Instance.battleData.battleEnemyLists.Length; ++i) {
					if (masterDataManager.Instance.battleData.battleEnemyLists[i].Floor == _stageNo) {
						BattleEnemyList data = masterDataManager.Instance.battleData.battleEnemyLists[i];

						// Tribe 0 and Attribute 0 each mean no condition. Either field matching
						// one enemy is enough, and break ends only the scan loop.
						if (_data.Tribe != 0) {
							if (_data.Tribe == data.Tribe) {
								isAccomplish = true;
								break;
							}
						}
						
						if (_data.Attribute != 0) {
							if (_data.Attribute == data.Attribute) {
								isAccomplish = true;
								break;
							}
						}
					}
				}
			}
			else {
				for (int i = 0; i < enemyList.Count(); ++i) {
					
					if (_data.Tribe != 0) {
						if (_data.Tribe == (int)enemyList[i].tribe) {
							isAccomplish = true;
							break;
						}
					}
					
					if (_data.Attribute != 0) {
						if (_data.Attribute == (int)enemyList[i].attribute) {
							isAccomplish = true;
							break;
						}
					}
				}
			}

			// A matched condition applies autoSkillEnhance2 with the same target rules as the
			// other effects.
			if (isAccomplish)
			{
				if (_data.Target == 3) {// 自分以外も抽選結果が適応
					for (int j=0; j<unitData.Length; j++) {
						autoSkillEnhance2( _data, j );
					}
				}
				else if (_data.Target == 4) {
					autoSkillEnhance2( _data, _unitIndex );
				}
				else if (_data.Target == 5) {
					if (_unitIndex - 1 >= 0) {
						autoSkillEnhance2( _data, _unitIndex - 1 );
					}
					if (_unitIndex + 1 < unitData.Length) {
						autoSkillEnhance2( _data, _unitIndex + 1 );
					}
				}
			}
		}

		// 味方タイプのHP％以上のときの攻撃UP
		if (_data.Effect == 34 && myHpPer >= _data.Second && 
		    (_data.Attribute == 0 || _data.Attribute == (int)unitData[_unitIndex].attribute) &&
			(_data.Tribe == 0 || _data.Tribe == (int)unitData[_unitIndex].tribe) ) {

			// Effect 34 needs HP% at least Second, and this unit must match the skill's attribute
			// and tribe, where 0 means any. Effect 35 below is the same with HP% at most Second.
			int _rate = _data.Point;
			if (_data.Target == 3) {
				for (int j=0; j<unitData.Length; j++) {
					autoSkillEnhancePercent( _data, j, _rate );
				}
			}
			else if (_data.Target == 4) {
				autoSkillEnhancePercent( _data, _unitIndex, _rate );
			}
			else if (_data.Target == 5) {
				if (_unitIndex - 1 >= 0) {
					autoSkillEnhancePercent( _data, _unitIndex - 1,  _rate );
				}
				if (_unitIndex + 1 < unitData.Length) {
					autoSkillEnhancePercent( _data, _unitIndex + 1,  _rate );
				}
			}
		}

		// 味方タイプのHP％以下のときの攻撃UP
		if (_data.Effect == 35 && myHpPer <= _data.Second && 
		    (_data.Attribute == 0 || _data.Attribute == (int)unitData[_unitIndex].attribute) &&
		    (_data.Tribe == 0 || _data.Tribe == (int)unitData[_unitIndex].tribe) ) {
		
			int _rate = _data.Point;
			if (_data.Target == 3) {
				for (int j=0; j<unitData.Length; j++) {
					autoSkillEnhancePercent( _data, j, _rate );
				}
			}
			else if (_data.Target == 4) {
				autoSkillEnhancePercent( _data, _unitIndex, _rate );
			}
			else if (_data.Target == 5) {
				if (_unitIndex - 1 >= 0) {
					autoSkillEnhancePercent( _data, _unitIndex - 1,  _rate );
				}
				if (_unitIndex + 1 < unitData.Length) {
					autoSkillEnhancePercent( _data, _unitIndex + 1,  _rate );
				}
			}
		}
		
		// スキルによるドレイン（効果は敵にターン終了時に適用。ここでは設定のみ）
		if (_data.Effect == 37) {
			// Only stored here; the text above says it takes effect on enemies at turn end. A
			// later effect-37 skill on the same unit replaces the value.
			unitData[_unitIndex].skillData.draintTouchPoint = ( _data.Point / _ENEMY_MIDDLE_SIZE );
		}
		

		// ドロップのたまごの属性変更
		if (_data.Effect == 32) {
			// The attribute and ratio are assigned, not added, so the last skill processed for a
			// unit wins.
			int Target = _data.Target;
			// 自分以外も抽選結果が適応
			if(Target == 3){
				for (int j=0; j<unitData.Length; j++) {
					unitData[j].skillData.autoAnotherAttackAttribute = (monsterMasterData.MONSTER_ATTRIBUTE)_data.Attribute;
					unitData[j].skillData.autoAnotherAttackRaito = ( _data.Point / _ENEMY_MIDDLE_SIZE );
				}
			}
			else if (Target == 4) {
				unitData[_unitIndex].skillData.autoAnotherAttackAttribute = (monsterMasterData.MONSTER_ATTRIBUTE)_data.Attribute;
				unitData[_unitIndex].skillData.autoAnotherAttackRaito = ( _data.Point / _ENEMY_MIDDLE_SIZE );
			}
			else if (Target == 5) {
				if (_unitIndex - 1 >= 0) {
					unitData[_unitIndex - 1].skillData.autoAnotherAttackAttribute = (monsterMasterData.MONSTER_ATTRIBUTE)_data.Attribute;
					unitData[_unitIndex - 1].skillData.autoAnotherAttackRaito = ( _data.Point / _ENEMY_MIDDLE_SIZE );
				}
				if (_unitIndex + 1 < unitData.Length) {
					unitData[_unitIndex + 1].skillData.autoAnotherAttackAttribute = (monsterMasterData.MONSTER_ATTRIBUTE)_data.Attribute;
					unitData[_unitIndex + 1].skillData.autoAnotherAttackRaito = ( _data.Point / _ENEMY_MIDDLE_SIZE );
				}
			}
		}
	}
	
	/// <summary>
	/// 自動スキルによる回復の設定
	/// </summary>
	private void setAutoSkillParamRecover(){
		// チュートリアルの時はスキルを使えないようにする
		if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 ) return;

		// 設定済みのパラメーターからスキルの効果を反映
		for (int i = 0; i < unitData.Length; ++i) {
			// 必殺チャージ中は効果なし.
			if (unitData[i].skillData.actionSkillSacrifice) continue;
			// 縛り
			if (unitData[i].badStatusBindTern > 0) continue;
			// 沈黙
			if (unitData[i].badStatusSilenceTern > 0) continue;
			
			// The same unit filter is used as in setAutoSkillParam, and every skill is rolled
			// again. One skill can succeed in one pass and fail in the other.
			for (int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++) {
				autoSkillMasterData data = unitData[i].skillData.autoSkillDataList[j].data;
				if(data == null) continue;
				
				bool res;
				if(data.Rate > 0)
				{
					int rate = UnityEngine.Random.Range(0, 100);
					res = (rate < data.Rate);
				}
				else
				{
					res = true;
				}
				
				_setAutoSkillParamRecover(i, data, res);
			}

			// パズルスキルによる自動スキル
			if (unitData[i].skillData.puzzleSkillEffectiveTurn > 0) {
				// A puzzle-granted skill is again applied with a forced success while its turns
				// remain.
				_setAutoSkillParamRecover(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
}
