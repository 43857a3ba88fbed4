/*
 * Holds end-of-battle and in-battle effect helpers for GameBattle2. Several short callbacks move
 * mSubSeq, the end-game sub-state, to its next step when an animation or dialog finishes.
 * PlayGameOverAnim starts the game-over sprite and sound sequence. Other helpers toggle per-unit
 * skill-charge particles across unitData, and two coroutines show and count down the cross-bomb
 * label while pulsing it, the egg and the cover with paired iTween scales.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public partial class GameBattle2 : MonoBehaviour {
	
	/// <summary>
	/// Plays the game-over sprite once from frame 0, replaces the music with the fanfare, queues
	/// the game-over BGM for 3.6 seconds later, and sets resultWaitTime to 2.7 seconds.
	/// </summary>
	private void PlayGameOverAnim(){
		this.gameOverSpriteStudio.SetActive(true);
		SsSprite ss = this.gameOverSpriteStudio.GetComponent<SsSprite>();
		ss.Animation = _ssDatabase.GetAnime("game_over01_an1_ssa");
		ss.AnimFrame = 0.0f;
		ss.Play();
		ss.PlayCount = 1; 
		
		
		// The BGM is paused and then stopped before the fanfare starts, so the fanfare plays
		// without it.
		GameSoundManager.Instance.pausePlayingBgm();
		GameSoundManager.Instance.stopBGM();
		
		GameSoundManager.Instance.playSE(
			GameSoundManager._SOUND_SE._SOUND_SE_GAMEOVER_FANFARE,
			false,	
			false,
			3);

		StartCoroutine( this.delaySoundBgm(3.6f, GameSoundManager._SOUND_BGM._SOUND_BGM_GAMEOVER) );		

		this.resultWaitTime = 2.7f;
	}
	
	/// <summary>
	/// Each of these callbacks only sets mSubSeq, moving the end-game sequence on once its fade or
	/// move has ended.
	/// </summary>
	private void gameScoreFadeOutEnd() {
		mSubSeq = _SUB_SEQ_GAME_END._GAME_SCORE_INIT;
	}
	
	private void finishPlayerInfoMove() {
		mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_INIT;
	}
		
	private void finishPlayerInfoEndMove() {
		mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
	}

	private void ShowCommonDialogCallBack(int i) {
		// The dialog result i is ignored, and the state changes only in
		// _GAME_WEEK_DUNGEN_RESULT_WAIT or _GAME_SEALED_DUNGEN_RESULT_MAIN. In any other
		// sub-state, closing the dialog leaves mSubSeq unchanged.
		if(mSubSeq == _SUB_SEQ_GAME_END._GAME_WEEK_DUNGEN_RESULT_WAIT ||
		   mSubSeq == _SUB_SEQ_GAME_END._GAME_SEALED_DUNGEN_RESULT_MAIN ){
			mSubSeq = _SUB_SEQ_GAME_END._GAME_SCORE_FADE_OUT;
		} 
	}

	private void takarabakoAnimFinish(){

		// Fades in one resultDropGoldArray entry for each coin in getCoinList, matched by index,
		// then waits in the gold step.
		for( int i = 0; i < getCoinList.Count; i++){
			buttonFadeinAnim( resultDropGoldArray[i], 0.0f);
		}		
		mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_WAIT;
	}

	public void SkillChargeEffectStop(){
		foreach(gb2PlayerUnit data in unitData){
			// Only active effects are handled. Stop(true) also stops child systems, and Clear
			// removes live particles, so none linger once the object is hidden.
			if(data.unitSkillChargeEffect.activeSelf){
				data.unitSkillChargeEffect.transform.particleSystem.Stop(true);
				data.unitSkillChargeEffect.transform.particleSystem.Clear();
				data.unitSkillChargeEffect.SetActive(false);
			}
		}
	}
	
	public void SkillChargeEffectStart(){
		foreach(gb2PlayerUnit data in unitData){
			// A unit qualifies when its charge is at or below zero, it has an action skill, and
			// the skill's Effect is not 34. Any negative charge is reset to 0.
			if(data.skillData.actionSkillCharge <= 0 && data.skillData.actionSkillId > 0 && data.skillData.actionSkillData.Effect != 34){
				data.skillData.actionSkillCharge = 0;
				// The effect is hidden for released, sacrificed or silenced units, even when they
				// are charged.
				if(data.skillData.actionSkillRelease == true || data.skillData.actionSkillSacrifice == true || data.badStatusSilenceTern > 0){
					data.unitSkillChargeEffect.SetActive(false);
				}
				else{
					
					if(!data.unitSkillChargeEffect.activeSelf){
						data.unitSkillChargeEffect.SetActive(true);
					}
					// The charge sound plays once per set of setSkillChargeSe. Clearing the flag
					// keeps later calls silent.
					if(data.setSkillChargeSe == true){
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_SKILL_CHARGE, false, false, 3);
						data.setSkillChargeSe = false;
					}
				}
			}
		}
	}
		
	private void allUnitBindEffectDestroy(){
		foreach(gb2PlayerUnit data in unitData){
			data.bindEffectDestroy();
		}
	}
	private void allUnitSilenceEffectDestroy(){
		foreach(gb2PlayerUnit data in unitData){
			data.silenceEffectDestroy();
		}
	}
	
	/// <summary>
	/// After _delay, places the label 50 right of and 50 above (_x, _y) and shows "x" plus _num;
	/// for example, 3 gives "x3". The count stays in crossBomCountLabelNum for
	/// downCrossBomCountLabel.
	/// </summary>
	private IEnumerator setCrossBomCountLabel(float _delay, float _x, float _y,int _num){
		yield return new WaitForSeconds(_delay);
		//ラベル位置
		crossDoubleBomCountLabel.transform.localPosition = new Vector3(_x + 50, _y + 50, 0);
		//ラベル表示
		crossDoubleBomCountLabel.SetActive(true);
		//カウント数セット
		this.crossBomCountLabelNum = _num;
		crossDoubleBomCountLabel.GetComponent<UILabel>().text = "x"+this.crossBomCountLabelNum.ToString();
	}

	/// <summary>
	/// After _delay, lowers the count and clamps it at 0, so "x1" becomes "x0" and then stays
	/// there.
	/// </summary>
	private IEnumerator downCrossBomCountLabel(float _delay){
		yield return new WaitForSeconds(_delay);
		//カウント数マイナス
		this.crossBomCountLabelNum--;
		//カウント最小値チェック
		if(this.crossBomCountLabelNum <= 0 ){
			this.crossBomCountLabelNum = 0;
		}
		//ラベルのテキスト更新
		crossDoubleBomCountLabel.GetComponent<UILabel>().text = "x"+this.crossBomCountLabelNum.ToString();
		//アニメーション
		//ラベル
		float bomTime = 0.025f;
		// Each pulse is a pair of tweens: the first grows over 0.025 s, and the second, delayed by
		// that same 0.025 s, shrinks back, here from 2.0 to 1.0.
		iTween.ScaleTo (crossDoubleBomCountLabel,
		                iTween.Hash(
			"x",2.0f,
			"y",2.0f,
			"islocal",true,
			"time",bomTime,
			"delay",0.0f,
			"easetype",iTween.EaseType.easeOutExpo));
		iTween.ScaleTo (crossDoubleBomCountLabel,
		                iTween.Hash(
			"x",1.0f,
			"y",1.0f,
			"islocal",true,
			"time",bomTime,
			"delay",bomTime,
			"easetype",iTween.EaseType.easeOutExpo));
		//エッグ
		if(this.crossEgg1Index != -1){
			// The egg pulses from 4 to 2 only when crossEgg1Index is not -1.
			iTween.ScaleTo (this.pzl[crossEgg1Index].obj,
			                iTween.Hash(
				"x",4.0f,
				"y",4.0f,
				"islocal",true,
				"time",bomTime,
				"delay",0.0f,
				"easetype",iTween.EaseType.easeOutExpo));
			iTween.ScaleTo (this.pzl[crossEgg1Index].obj,
			                iTween.Hash(
				"x",2.0f,
				"y",2.0f,
				"islocal",true,
				"time",bomTime,
				"delay",bomTime,
				"easetype",iTween.EaseType.easeOutExpo));
		}
		//爆発エフェクト
		iTween.ScaleTo (crossBomCover1,
		                iTween.Hash(
			"x",4.0f,
			"y",4.0f,
			"islocal",true,
			"time",bomTime,
			"delay",0.0f,
			"easetype",iTween.EaseType.easeOutExpo));
		iTween.ScaleTo (crossBomCover1,
		                iTween.Hash(
			"x",2.0f,
			"y",2.0f,
			"islocal",true,
			"time",bomTime,
			"delay",bomTime,
			"easetype",iTween.EaseType.easeOutExpo));
		// The cover turns fully opaque at once and transparent after 0.1 s, which hides it once
		// the pulse is over.
		StartCoroutine(this.setColorChangeDelay(0.0f, crossBomCover1,
		                                        Util.convertColor(255.0f, 255.0f, 255.0f, 255.0f)));
		StartCoroutine(this.setColorChangeDelay(0.1f, crossBomCover1,
		                                        Util.convertColor (255.0f, 255.0f, 255.0f, 0.0f)));
		//エフェクト
		//交差線
		if(this.crossEggSide == true){
			StartCoroutine(this.setLineEffect(0,
			                                  this.pzl[crossEgg1Index].getLocalPos().x,
			                                  this.pzl[crossEgg1Index].getLocalPos().y,
			                                  2, true));//ここでエフェクト発動
		}else{
			StartCoroutine(this.setLineEffect(0,
			                                  this.pzl[crossEgg1Index].getLocalPos().x,
			                                  this.pzl[crossEgg1Index].getLocalPos().y,
			                                  2, false));//ここでエフェクト発動
		}
		StartCoroutine(this.delaySoundSE(0, GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM_FIRE, false)); //SEを鳴らす
		
	}
	
	private void puzzleBgInVisible() {
		foreach (gb2Puzzle p in pzl) {
			// Each moved piece has its flag cleared and its light loop stopped. If any piece was
			// moved, the puzzle timer and isMovedVisible are reset as well.
			if (p.isMoved == true) {
				p.isMoved = false;
				p.bgObj.GetComponent<UnitLightAnim>().IsLoop = false;
				this.puzzleTimeCount = 0.0f;
				isMovedVisible = false;
			}
		}
	}
} // class GameBattle2
