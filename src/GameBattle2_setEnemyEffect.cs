/*
 * Runs several battle-screen steps: the switch to game over, a shuffle state machine, short-lived
 * effects for guard panels, block breaks and piece deletions, a random pick of a board cell for
 * egg-to-block changes, and the dispatcher that plays effects for an enemy's chosen action.
 * shuffleMain is polled each frame and returns true when finished; it keeps its place in
 * mSeqShuffle and counts seqShuffleWaitTime down by Time.deltaTime. setEnemyEffect reads the
 * acting enemy at enemyList[actEnemy] and writes enemySkillEffectWait and mSeqEnemyAct, which
 * decide whether the enemy sequence next waits on an effect or goes straight to the action. The
 * break, guard and delete effects are destroyed on fixed timers; the enemy skill prefabs are not
 * destroyed here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour 
{
	#region メソッド
	/// <summary>
	/// プレイヤー達生死確認
	/// </summary>
	private void PlayerDeadSeq()
	{	
		// Moves the main sequence to game end with the game-over substate; resultWaitTime is set
		// to one second for the game-end sequence to use.
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_GAME_END;
		mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER;
		resultWaitTime = 1.0f;
	}
	/// <summary>
	/// Returns false while the shuffle is still running, so the caller keeps calling it. It returns
	/// true in two cases: the board needs no shuffle at all, or the pieces have moved back and
	/// every piece is live again.
	/// </summary>
	bool shuffleMain()
	{
		switch(mSeqShuffle)
		{
		case _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CHECK:
			// A true result from checkShuffle means the board needs a shuffle. The confirmation
			// window opens, and the player gets five seconds before the step confirms itself.
			if(checkShuffle())
			{
				windowFadeinAnim(shuffleUI,string.Empty);
				seqShuffleWaitTime = 5.0f;
				mSeqShuffle = _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CONFIRM;
			}
			else
			{
				return true;
			}
			break;
		case _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CONFIRM:
			// The timer is tested before it is decremented. SU_OkButton therefore runs on the
			// frame after the wait reaches zero, and again on every later frame while the state is
			// still CONFIRM. This switch never moves CONFIRM on by itself.
			if(seqShuffleWaitTime <= 0.0f)
			{
				SU_OkButton();
			}
			seqShuffleWaitTime -= Time.deltaTime;
			break;
		case _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CENTER_MOVE_INIT:
			setShuffleMoveStart();
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EGG_SHUFFLE,false,false,3);
			seqShuffleWaitTime = 1.0f;
			mSeqShuffle = _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CENTER_MOVE;
			break;
		case _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CENTER_MOVE:
			// Both conditions must hold: at least one second has passed since the move began, and
			// allCheckPzlState reports every piece live. A slow animation therefore holds the
			// state past the timer.
			if(seqShuffleWaitTime <= 0.0f && allCheckPzlState(gb2Puzzle._PZL_STATE._PZL_STATE_LIVE))
			{
				mSeqShuffle = _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_SET;
			}
			
			seqShuffleWaitTime -= Time.deltaTime;
			break;
		case _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_SET:
			// The state stays in SET while checkShuffle still reports a stuck board. boardShuffle
			// then runs again on each following frame, with no cap on the number of attempts.
			boardShuffle();
			if(!checkShuffle())
			{
				mSeqShuffle = _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_BACK_MOVE_INIT;
			}
			break;
		case _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_BACK_MOVE_INIT:
			setShuffleMoveBack();
			seqShuffleWaitTime = 1.0f;
			mSeqShuffle = _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_BACK_MOVE;
			break;
		case _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_BACK_MOVE:
			// Finishing needs the same pair of conditions as the centre move: one second elapsed
			// and all pieces live.
			if(seqShuffleWaitTime <= 0.0f && allCheckPzlState(gb2Puzzle._PZL_STATE._PZL_STATE_LIVE))
			{
				return true;
			}
			seqShuffleWaitTime -= Time.deltaTime;
			break;
		}
		
		
		return false;
	}
	
	/// <summary>
	/// MEMO 2014/09/30 敵のシールドスキルなどのUIを消す
	/// </summary>
	private void endEnemySkillNameAnim()
	{
		enemySkillName.SetActive(false);
	}
	/// <summary>
	/// MEMO 2014/08/09 シールドを張る処理
	/// </summary>
	/// <returns>
	/// The block guard panel effect.
	/// </returns>
	/// <param name='_delay'>
	/// _delay
	/// </param>
	/// <param name='_x'>
	/// _x
	/// </param>
	/// <param name='_y'>
	/// _y
	/// </param>
	IEnumerator createBlockGuardPanelEffect(float _delay,float _x , float _y)
	{
		// A coroutine, so it only runs when started with StartCoroutine. The guard panel appears
		// after _delay seconds, not when the call is made.
		yield return new WaitForSeconds(_delay);
		
		GameObject guardEffect = (GameObject)Instantiate(autoSkillBarrierObj);
		// The effect is parented to GamePanel, so _x and _y are panel-local coordinates. It shows
		// at half alpha and is removed after 0.2 seconds.
		guardEffect.transform.parent = GamePanel.transform;
		guardEffect.transform.localPosition = new Vector3(_x,_y,0);
		guardEffect.transform.localScale = new Vector3(38.0f,38.5f,0.0f);
		guardEffect.GetComponent<UISprite>().alpha = 0.5f;
		guardEffect.SetActive(true);
		Destroy(guardEffect,0.2f);
	}
	/// <summary>
	/// エッグ破壊时效果
	/// </summary>
	/// <param name="_life">_life</param>
	/// <param name="_x">_x</param>
	/// <param name="_y">_y</param>
	public void setBlockBreakEffect(int _life,float _x ,float _y)
	{
		//エッグチェンじ
		if(eggAppearRainbowRainbow)
		{
			return;
		}

		// Each effect is picked by the remaining life. With 3 or more it uses blockBreak3Prefab,
		// with 2 it uses blockBreak2Prefab, and both play the BREAK2 sound. Any life of 1 or less,
		// including 0 or negative, uses blockBreak1Prefab and the BREAK sound. The object has no
		// parent, so its localPosition is its world position. It is destroyed after one second.
		GameObject target;
		if(_life >= 3)
		{
			target = (GameObject)Instantiate(blockBreak3Prefab);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EGG_BLOCK_BREAK2,false,false,3);
		}
		else if(_life >= 2)
		{
			target = (GameObject)Instantiate(blockBreak2Prefab);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EGG_BLOCK_BREAK2,false,false,3);
		}
		else
		{
			target = (GameObject)Instantiate(blockBreak1Prefab);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EGG_BLOCK_BREAK,false,false,3);
		}
		target.transform.localPosition = new Vector3(_x,_y,0);
		target.SetActive(true);
		Destroy(target,1.0f);
	
	}
	/// <summary>
	/// Creates the bom effect.
	/// </summary>
	/// <param name="_x">_x.</param>
	/// <param name="_y">_y.</param>
	/// <param name="_dx">_dx.</param>
	/// <param name="_dy">_dy.</param>
	/// <param name="_color">_color.</param>
	private void createBomEffect(float _x,float _y,float _dx,float _dy,gb2Puzzle._PZL_TYPE _color)
	{
		// Only the five listed piece types tint the particle start colour. Any other type keeps
		// the prefab's own colour.
		GameObject  target = (GameObject)Instantiate(puzzleDeleteEffect);
		switch(_color)
		{
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED:
				target.particleSystem.startColor = Util.convertColor(236.0f,98.0f,98.0f,203f);
				break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE:
				target.particleSystem.startColor = Util.convertColor(48.0f,128.0f,236.0f,203f);
				break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW:
				target.particleSystem.startColor = Util.convertColor(233.0f,216.0f,94.0f,203f);
				break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN:
				target.particleSystem.startColor = Util.convertColor(91.0f,236.0f,74.0f,203f);
				break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE:
				target.particleSystem.startColor = Util.convertColor(144.0f,67.0f,236.0f,203f);
				break;
		}
		target.transform.localPosition = new Vector3(_x,_y,0);
		target.SetActive(true);
		// The particles travel linearly in local space from (_x,_y) to (_dx,_dy) over 0.4 seconds.
		// They are destroyed at 0.5 seconds, about 0.1 seconds after they arrive.
		iTween.MoveTo(target, iTween.Hash("x", _dx,"y",_dy,"islocal",true,"time", 0.4f,"easetype",iTween.EaseType.linear));
		Destroy(target,0.5f);
	}
	
	/// <summary>
	/// MEMO 2014/09/09 エッグをランダムで抽選して、Indexを取得する
	/// </summary>
	/// <param name='_attribute'>
	/// _attribute
	/// </param>
	/// <param name='_notBom'>
	/// _not bom
	/// </param>
	/// <param name='_blockLife'>
	/// ブロックの耐久力
	/// </param>
	private SELECT_MAS_INDEX lotChangeBlockEgg(int _attribute,bool _notBom,int _blockLife)
	{
		SELECT_MAS_INDEX _lot;
		SELECT_MAS_INDEX _return;
		int				 _targetIndex;
		int 			_loopCount = 0;
		// An index of -1 marks "nothing found yet". The fallback loop below relies on this marker.
		_return.indexX = -1;
		_return.indexY = -1;
		while (true) {
						// Random.Range with ints excludes its upper bound. The restricted branch
						// therefore picks only inner cells, x 1–6 and y 1–4. The other branch
						// covers the full grid, x 0–7 and y 0–5. The restricted range applies when
						// the basic block tutorial flag is unset, or when the level-2 flag is
						// unset and _blockLife is above 1.
						if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK) ||
								(!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK_LV2) && _blockLife > 1)) {
								_lot.indexX = UnityEngine.Random.Range (1, 7);
								_lot.indexY = UnityEngine.Random.Range (1, 5);
						} else {
								_lot.indexX = UnityEngine.Random.Range (0, 8);
								_lot.indexY = UnityEngine.Random.Range (0, 6);
						}
			if (checkChangeEggBlock (_lot.indexX, _lot.indexY)) {
					// pzlMas maps a grid cell to an index into pzl, where the piece's state, type
					// and bomb are read.
					_targetIndex = pzlMas [_lot.indexX] [_lot.indexY].pzl;
					if (pzl [_targetIndex].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {
							// Skips a cell holding a bomb when _notBom is set. Each skip counts
							// toward the 100-try limit.
							if (_notBom && pzl [_targetIndex].bomType != gb2Puzzle._PZL_BOM_TYPE.NONE) {
									_loopCount++;
									if (_loopCount > 100) {
											break;
									}
									continue;		
							}
							// _return is stored before the attribute test. If the tries run out,
							// the method returns the last live non-bomb cell it visited even when
							// that cell's attribute never matched. An _attribute of 0 accepts any
							// cell at once.
							_return.indexX = _lot.indexX;
							_return.indexY = _lot.indexY;
							if (_attribute == 0) {
									return _return;	
							} else if (equalAttribute (pzl [_targetIndex].type, (monsterMasterData.MONSTER_ATTRIBUTE)_attribute)) {
									return _return;	
							}
							// Only live cells that hold a skipped bomb or fail the attribute test are counted,
							// so the 100-try limit never fires while no cell passes
							// checkChangeEggBlock.
							_loopCount++;
							if (_loopCount > 100) {
									break;		
							}
					}	
			}
		}

		//指定の色が無かったらランダム
		if(_return.indexX == -1 || _return.indexY == -1)
		{
			// This loop is reached only when every counted try above was a bomb skip, because an
			// attribute miss already leaves _return filled. It ignores both _notBom and _attribute
			// and has no try limit. It stops at the first live cell that passes
			// checkChangeEggBlock.
			while (true) {
								if (!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK) ||
										(!ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK_LV2) && _blockLife > 1)) {
										_return.indexX = UnityEngine.Random.Range (1, 7);
										_return.indexY = UnityEngine.Random.Range (1, 5);
								} else {
										_return.indexX = UnityEngine.Random.Range (0, 8);
										_return.indexY = UnityEngine.Random.Range (0, 6);
								}
				if (checkChangeEggBlock (_return.indexX, _return.indexY)) {
							_targetIndex = pzlMas [_return.indexX] [_return.indexY].pzl;
							if (pzl [_targetIndex].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {
										break;
							}
				}
			}
		}
		return _return;

	}
	/// <summary>
	/// MEMO 2014/10/14 敵アクションに関するエフェクトを再生する
	/// </summary>
	private void setEnemyEffect()
	{	
		// The wait is reset first, so any branch that does not set it leaves a zero wait.
		enemySkillEffectWait = 0.0f;
		int _actionType = enemyList[actEnemy].getActionType();
		int _targetType = enemyList[actEnemy].getActionTarget();
		// For both attack kinds, a target of UNIT, UNIT_ALL or the raw value 4 goes to the EFFECT
		// step. Any other target skips straight to ACTION.
		if( _actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_ATTACK_RANDOM)
		{
			if( _targetType == (int)masterDataManager.ENEMY_AI_TARGET.ENEMY_AI_TARGET_UNIT){
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else if(_targetType == (int)masterDataManager.ENEMY_AI_TARGET.ENEMY_AI_TARGET_UNIT_ALL){
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else if( _targetType== 4){
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else{
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION;
			}
			
		}else if(_actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_ATTACK){
			if( _targetType == (int)masterDataManager.ENEMY_AI_TARGET.ENEMY_AI_TARGET_UNIT){
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else if(_targetType == (int)masterDataManager.ENEMY_AI_TARGET.ENEMY_AI_TARGET_UNIT_ALL){
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else if( _targetType== 4){
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else{
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION;
			}
		}else if(_actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_STATUS_ATTACK_DAMAGE_CUT){
			// Three status actions share this shield selection: damage cut, bomb damage cut and
			// defence up. The prefab depends on aiLotPointNum: 30 or less gives ShieldSkill3,
			// above 30 up to 70 gives ShieldSkill4, and anything higher gives ShieldSkill5. For
			// example, 50 selects ShieldSkill4. Only the x coordinate is set from the enemy's
			// world position.
			enemySkillEffectWait = 2.0f;
			GameObject _prefab;
			if(enemyList[actEnemy].aiLotPointNum <= 30)
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill3"));
			}else if(enemyList[actEnemy].aiLotPointNum > 30 && enemyList[actEnemy].aiLotPointNum <= 70)
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill4"));
			}else
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill5"));
			}
			
			Util.SetX(_prefab.transform, enemyList[actEnemy].getWorldPos().x);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_SHIELD,false,false,3);
			mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
		}else if(_actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_STATUS_BOM_DAMAGE_CUT){
			enemySkillEffectWait = 2.0f;
			GameObject _prefab;
			if(enemyList[actEnemy].aiLotPointNum <= 30)
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill3"));
			}else if(enemyList[actEnemy].aiLotPointNum > 30 && enemyList[actEnemy].aiLotPointNum <= 70)
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill4"));
			}else
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill5"));
			}
			Util.SetX(_prefab.transform, enemyList[actEnemy].getWorldPos().x);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_SHIELD,false,false,3);
			mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
		}else if(_actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_STATUS_DEF_UP){
			enemySkillEffectWait = 2.0f;
			GameObject _prefab;
			if(enemyList[actEnemy].aiLotPointNum <= 30)
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill3"));
			}else if(enemyList[actEnemy].aiLotPointNum > 30 && enemyList[actEnemy].aiLotPointNum <= 70)
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill4"));
			}else
			{
				_prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/ShieldSkill5"));
			}
			Util.SetX(_prefab.transform, enemyList[actEnemy].getWorldPos().x);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_SHIELD,false,false,3);
			mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
		}else if(_actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_RECOVER_LIFE_SELF){
			enemySkillEffectWait = 2.0f;
			// A UNIT target plays the single cyclone at the enemy's x and moves to EFFECT. Target
			// 4 plays the unpositioned _ALL version, also moving to EFFECT. Any other target plays
			// the single cyclone but goes to ACTION, while the two-second wait is still set.
			if(_targetType == (int)masterDataManager.ENEMY_AI_TARGET.ENEMY_AI_TARGET_UNIT)
			{
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_RECOVER,false,false,3);
				GameObject _prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/SkillFXRecoveryCycloneLight"));
				
				Util.SetX(_prefab.transform, enemyList[actEnemy].getWorldPos().x);
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else if( _targetType== 4){
				
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_RECOVER,false,false,3);
				Instantiate( Resources.Load("Quest/EnemySkillEffect/SkillFXRecoveryCycloneLight_ALL"));
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else{
				
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_RECOVER,false,false,3);
				GameObject _prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/SkillFXRecoveryCycloneLight"));
				
				Util.SetX(_prefab.transform, enemyList[actEnemy].getWorldPos().x);
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION;
			}
		}else if(_actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_RECOVER_LIFE_ALL){
			enemySkillEffectWait = 2.0f;
			
			// Both branches spawn the same _ALL prefab and set the same wait. They differ only in
			// the next step: only target 4 waits on the EFFECT step.
			if( _targetType== 4){
				
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_RECOVER,false,false,3);
				Instantiate( Resources.Load("Quest/EnemySkillEffect/SkillFXRecoveryCycloneLight_ALL"));
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT;
			}else{
				
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_RECOVER,false,false,3);
				Instantiate( Resources.Load("Quest/EnemySkillEffect/SkillFXRecoveryCycloneLight_ALL"));
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION;
			}
		}
		//敵からのバリアダメージ軽減
		else if(_actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_BARRIER_ATTACK)
		{
			// The barrier attack uses a one-second wait and goes directly to ACTION.
			enemySkillEffectWait = 1.0f;
			GameObject _prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/EnemyShieldPower"));
			Util.SetX(_prefab.transform, enemyList[actEnemy].getWorldPos().x);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_BARRIER_ATTACK,false,false,3);
			mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION;
		}
		else if(_actionType == (int)masterDataManager.ENEMY_AI_ACT.ENEMY_AI_ACT_BARRIER_SKILL)
		{
			// The barrier skill has the longest wait, 3.5 seconds, and plays no sound here.
			enemySkillEffectWait = 3.5f;
			GameObject _prefab = (GameObject)Instantiate( Resources.Load("Quest/EnemySkillEffect/EnemyShieldMagic"));
			Util.SetX(_prefab.transform, enemyList[actEnemy].getWorldPos().x);
			mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION;
		}
		else{
			// Any other action type spawns nothing and proceeds to ACTION with the zero wait from
			// the reset above.
			mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION;
		}
	}
	#endregion
}
