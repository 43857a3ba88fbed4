/*
 * Sets up the first tutorial's puzzle board and runs frame-driven sequences for auto skills and
 * for the tutorial's opening and closing transitions, all as part of GameBattle2.
 * setTutorial1EggType fills the shared tutorialEggType grid, which setInitTutorialPuzzle then
 * reads to put eggs into empty pzlMas cells, so the two must run in that order. The sequence
 * methods are called over and over and use Time.deltaTime; each call advances one stored state
 * field by at most one step, and the bool-returning ones report completion with true. The
 * auto-skill effects are loaded asynchronously, and the load callback moves the sequence on, so
 * the calling state only starts the load.
 */
using System;
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour {
	
	/// <summary>
	/// Both indices run [x][y] (8 columns by 6 rows), the same layout setInitTutorialPuzzle reads
	/// from pzlMas, so tutorialEggType must already hold 8 rows of at least 6 entries. Case 0 sets
	/// all 48 cells and cases 1 to 8 set only a few; any other _case value leaves the whole grid at
	/// NONE.
	/// </summary>
	private void setTutorial1EggType(int _case){
			
			// The reset matters because cases 1 to 8 write only a handful of cells. Without it,
			// colours from an earlier case would survive in every cell the new case does not
			// touch.
			for (int lp = 0; lp < 8; ++lp) {
				for(int lp2 = 0; lp2 < 6; ++lp2){
					this.tutorialEggType[lp][lp2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
				}
			}
			if(_case == 0){
				this.tutorialEggType[0][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[1][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[2][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[3][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[4][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[5][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[6][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[7][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[0][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[1][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[2][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[3][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[4][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[5][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[6][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[7][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[0][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[1][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[2][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[3][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[4][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[5][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[6][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[7][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[0][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[1][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[2][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[3][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[4][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[5][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[6][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[7][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[0][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[1][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[2][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[3][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[4][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[5][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[6][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[7][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[0][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[1][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[2][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[3][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[4][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[5][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[6][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[7][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
			}else if(_case == 1){
				this.tutorialEggType[5][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[5][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[5][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
			}else if(_case == 2){
				this.tutorialEggType[3][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[4][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[5][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
			}else if(_case == 3){
				this.tutorialEggType[4][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[4][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[4][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
			}else if(_case == 4){
				this.tutorialEggType[3][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[4][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[5][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
			}else if(_case == 5){
				// Only columns 0, 2 and 3 of row 5 are set, so column 1 of that row stays NONE.
				this.tutorialEggType[0][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[2][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[3][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
			}else if(_case == 6){
				this.tutorialEggType[1][0] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[1][1] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[1][2] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
				this.tutorialEggType[1][3] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[1][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[1][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
			}else if(_case == 7){
				// This pattern spans rows 4 and 5: column 0 gets one cell, columns 1 and 2 get two
				// each, and column 3 gets one, for six cells in all.
				this.tutorialEggType[0][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE;
				this.tutorialEggType[1][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[1][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[2][4] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
				this.tutorialEggType[2][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[3][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW;
			}else if(_case == 8){
				this.tutorialEggType[3][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN;
				this.tutorialEggType[4][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE;
				this.tutorialEggType[5][5] = gb2Puzzle._PZL_TYPE._PZL_TYPE_RED;
			}
	}
	/// <summary>
	/// Walks the grid column by column and fills only cells whose pzl is -1. Occupied cells keep
	/// their current puzzle, so calling this on a full board changes nothing.
	/// </summary>
	private void setInitTutorialPuzzle ()
	{
		int pzl_no;


		for ( int x = 0; x < 8; x++ ) {
			for ( int y = 0; y < 6; y++ ) {
				//パズルエリア未使用エリアの場合
				if ( -1 == pzlMas[x][y].pzl ) {
					//空きパズルを検索し居たら使用
					pzl_no = this.searchFreePzl();
					if ( -1 != pzl_no ) {
						pzlMas[x][y].pzl 	= pzl_no;
						pzlMas[x][y].selectNo	= 0;
						// Each egg takes its colour from tutorialEggType at the same [x][y], with
						// no bomb and no option, at the cell's stored coordinates.
						this.pzl[pzl_no].setPuzzle( this.tutorialEggType[x][y], 
							gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE, 
							gb2Puzzle._OPTION_TYPE._OPTION_TYPE_NONE,
							pzlMas[x][y].x, 
							pzlMas[x][y].y );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// skillのパラメータをパーセント換算して返す
	/// </summary>
	/// <param name="_baseParam">変換前パラメータ</param>
	/// <param name="_addPercent">パーセント</param>
	/// <returns></returns>
	private int getSkillParam ( int _baseParam, int _addPercent )
	{
		// The result is the amount to add to the base, not the scaled value itself.
		int param = 0;
		// At exactly 100 the early return gives 0 without doing the division by
		// _ENEMY_MIDDLE_SIZE.
		if( _addPercent == 100 ){
			return 0;
		}
		// The float product is divided by _ENEMY_MIDDLE_SIZE and truncated toward zero. With base
		// 200, percent 150 and a divisor D, param is (int)(30000/D) and the result is that minus
		// 200.
		param = ( int )( ( float )_baseParam * ( float )_addPercent / _ENEMY_MIDDLE_SIZE );
		param -= _baseParam;
		return param;
	}
	
	/// <summary>
	/// リフレッシュ処理オート
	/// </summary>
	/// <returns></returns> true：PUZZLE_STATE_ALLクリア　　false：計算中
	private bool autoSkillRefresh ()
	{
		
		
		// The states run in this order: INIT, DELETE_SET, then DELETE_WAIT and back to DELETE_SET
		// until nothing is left to delete, then EGG_DROP and EGG_DROP_END. Finishing leaves
		// m_seq_refresh at EGG_DROP_END, so a new run needs it set back to INIT first.
		switch( m_seq_refresh )
		{
			case _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_INIT:
				m_seq_refresh = _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_ALL_DELETE_SET;
			break;
			case _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_ALL_DELETE_SET:
			{
				bool isDelete = false;
				//まず埋まっているエリアさがす
				for ( int y = 0; y < 6; y++ ) {
					for ( int x = 0; x < 8; x++ ) {
						// Only live eggs with no bomb are removed here, so bomb pieces stay on the
						// board through the whole refresh.
						if ( pzlMas[x][y].pzl != -1 && pzl[pzlMas[x][y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE && pzl[pzlMas[x][y].pzl].bomType== gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {
							eggSkillDelete(x,y);
							
							isDelete = true;
							// The break exits only the inner x loop, so each pass deletes the
							// first matching egg in every row. That is up to six eggs per pass,
							// with a 0.1 s pause between passes.
							break;
						}
					}
				}
				if(isDelete){
					autoRefreshWait = 0.1f;
					m_seq_refresh = _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_ALL_DELETE_WAIT;
				}else{
					m_seq_refresh = _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_EGG_DROP;
				}
			break;
			
			}
			case _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_ALL_DELETE_WAIT:
			{
				// The check comes before the decrement, so the state switches on the call after
				// the timer reaches zero. From 0.1 s at 60 fps this is about six or seven frames.
				if(autoRefreshWait <= 0f)
				{
					m_seq_refresh = _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_ALL_DELETE_SET;
				}
				autoRefreshWait -= Time.deltaTime;
			}
			break;
			
			case _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_EGG_DROP:
				//DELETEにステートが無ければ
				if ( 0 == this.allCheckPzlStateNum ( gb2Puzzle._PZL_STATE._PZL_STATE_DELETE ) ) {
					//パズル落下チェック
					this.dropCheckDorpPuzzle ();
					
					m_seq_refresh = _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_EGG_DROP_END;
				}
			break;
			case _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_EGG_DROP_END:
				//#LIVEすべて出たら
				if( this.allCheckPzlState( gb2Puzzle._PZL_STATE._PZL_STATE_LIVE ) == true){
					return true;
				}
			break;
		}
		return false;
	}
	
	/// <summary>
	/// 倍ダメージ
	/// </summary>
	/// <returns></returns>
	private bool autoSkillBossKiller ()
	{
		// INIT starts the load, and the callback instantiates the effect under
		// unitSkillEffectParent, plays the boost sound and moves to EFFECT. EFFECT waits for the
		// FX to finish, and EFFECT_END returns true. Nothing resets m_seq_bossKiller to INIT here.
		switch( m_seq_bossKiller )
		{
			case _SEQ_AUTO_BOSS_KILLER._SEQ_AUTO_BOSS_KILLER_INIT:
						StartCoroutine (AssetManager.St_LoadGameObjectAsync ( "Quest/SkillEffect/_NEW/AutoSkill_Boost", 
			                    "AutoSkill_Boost", ( UnityEngine.Object obj ) =>
			{
				this.autoSkillBossKillerAnime = ( GameObject )Instantiate( obj );
				if (  this.autoSkillBossKillerAnime != null ) {
					this.autoSkillBossKillerAnime.transform.parent = this.unitSkillEffectParent.transform;
					Util.SetY( this.autoSkillBossKillerAnime.transform, ( this.autoSkillBossKillerAnime.transform.position.y + this._SKILL_EFFECT_POSITION.transform.position.y ) );
					this.autoSkillBossKillerAnime.SetActive( true );
				}
				GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_AUTO_SKILL_BOOST, false, false, 3);
				this.m_seq_bossKiller = _SEQ_AUTO_BOSS_KILLER._SEQ_AUTO_BOSS_KILLER_EFFECT;
			}, true) );

				// EFFECT_LOAD has no case below, so calls made while it is set return false and
				// leave it unchanged until the load callback switches the sequence to EFFECT.
				m_seq_bossKiller = _SEQ_AUTO_BOSS_KILLER._SEQ_AUTO_BOSS_KILLER_EFFECT_LOAD;
			break;
			
			case _SEQ_AUTO_BOSS_KILLER._SEQ_AUTO_BOSS_KILLER_EFFECT:
			if(BattleSkillFXManager.GetInstance ().IsFXEnd (this.autoSkillBossKillerAnime.GetComponent<BattleSkillFXItem> ()))
			{
				this.m_seq_bossKiller = _SEQ_AUTO_BOSS_KILLER._SEQ_AUTO_BOSS_KILLER_EFFECT_END;
			}
			break;
			case _SEQ_AUTO_BOSS_KILLER._SEQ_AUTO_BOSS_KILLER_EFFECT_END:
			{
				if (this.autoSkillBossKillerAnime != null) {
					// The delayed Destroy lets the effect object stay for 3 seconds while the
					// method reports completion at once.
					Destroy (this.autoSkillBossKillerAnime, 3.0f);
				}
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 敵の行動引き伸ばしチェック
	/// </summary>
	/// <returns></returns>
	private bool checkAutoSkillEnemyDelay ()
	{
		
		// Returns true if at least one enemy had its attack turn pushed back.
		bool isHit = false;

		autoSkillMasterData shortenData = null;
		
		for(int i = 0;i < unitData.Length;i++)
		{
			gb2PlayerUnitAutoSkillData autoData = unitData[i].skillData.GetAutoSkillDataFromId(masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_DELAY);
			
			if(autoData != null)
			{
				//引き延ばし優先順位
				
				
				if(shortenData == null)
				{
					shortenData = autoData.data;
				}
				else
				{
					// Among all units' enemy-delay auto skills, only the one with the highest Rate
					// is used. A strict less-than means that on a tie the first unit found keeps
					// it.
					if(shortenData.Rate < autoData.data.Rate)
					{
						shortenData = autoData.data;
					}
				}
			}
			
		}
		
		//確率処理
		if(shortenData != null)
		{
			for(int i = 0;i < enemyList.Count;i++)
			{
				// Random.Range(0,100) gives an int from 0 to 99, so each enemy rolls on its own
				// with Rate percent odds. Rate 30 hits on rolls 0 to 29; 100 or more always hits
				// and 0 or less never does.
				if(shortenData.Rate > UnityEngine.Random.Range(0,100))
				{
					// Point is added to each enemy that hits, so with several enemies any subset
					// may be delayed.
					enemyList[i].addAttackTurn(shortenData.Point);
					
					isHit = true;
				}
			}
		}
		return isHit;
	}
	
	private bool autoSkillEnemyDelay ()
	{
		bool isEnd = false;
		
		// The order is INIT (start effect type set to 31), MAIN until the start effect ends,
		// EFFECT_LOAD, EFFECT_LOAD_PROGRESS idling until the load callback sets EFFECT, then
		// EFFECT_END and RUN. RUN sets the state back to INIT itself, so the next use needs no
		// outside reset.
		switch( m_Seq_AutoSkillEnemyDelay )
		{
			case _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.INIT:
				autoSkillStartEffectType = 31;
				this.initAutoSkillStartEffect();
				m_Seq_AutoSkillEnemyDelay = _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.MAIN;
			break;
			
			case _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.MAIN:
				if(this.mainAutoSkillStartEffect())
				{
					m_Seq_AutoSkillEnemyDelay = _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.EFFECT_LOAD;
				}
				
			break;
			case _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.EFFECT_LOAD:
						StartCoroutine (AssetManager.St_LoadGameObjectAsync ( "Quest/SkillEffect/_NEW/DelayTurnAll_02", 
			                    "DelayTurnAll_02", ( UnityEngine.Object obj ) =>
			{
				this.autoSkillEnemyDelayAnime = ( GameObject )Instantiate( obj );
				if (  this.autoSkillEnemyDelayAnime != null ) {
					this.autoSkillEnemyDelayAnime.transform.parent = this.unitSkillEffectParent.transform;
					Util.SetY( this.autoSkillEnemyDelayAnime.transform, ( this.autoSkillEnemyDelayAnime.transform.position.y + this._SKILL_EFFECT_POSITION.transform.position.y ) );
					this.autoSkillEnemyDelayAnime.SetActive( true );
				}
				GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_SKILL_DELAY_TURN_02A, false, false, 3);
				this.m_Seq_AutoSkillEnemyDelay = _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.EFFECT;
			}, true) );
				
				// This holds the sequence in the idle EFFECT_LOAD_PROGRESS case, so the load is
				// not started again on the next frame. The callback sets EFFECT.
				m_Seq_AutoSkillEnemyDelay = _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.EFFECT_LOAD_PROGRESS;
			break;
			case _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.EFFECT_LOAD_PROGRESS:
			//ロード中
			break;
			case _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.EFFECT:
			if(BattleSkillFXManager.GetInstance ().IsFXEnd (this.autoSkillEnemyDelayAnime.GetComponent<BattleSkillFXItem> ()))
			{
				this.m_Seq_AutoSkillEnemyDelay = _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.EFFECT_END;
			}
			break;
			case _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.EFFECT_END:
			if (this.autoSkillEnemyDelayAnime != null) {
					Destroy (this.autoSkillEnemyDelayAnime, 3.0f);
			}
			m_Seq_AutoSkillEnemyDelay = _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.RUN;
			break;
			case _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.RUN:
				// Every enemy-delay auto skill on every unit is flagged, including ones that lost
				// the highest-Rate pick in checkAutoSkillEnemyDelay.
				for(int i = 0;i < unitData.Length;i++)
				{
					gb2PlayerUnitSkillData skillData = unitData[i].skillData;
		
					for(int j = 0;j < skillData.autoSkillDataList.Count;j++)
					{
						
						autoSkillMasterData autoSkillData = skillData.autoSkillDataList[j].data;
						
						//フラグを立てなおす
						if(autoSkillData.Effect == (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_DELAY)
						{
							skillData.autoSkillDataList[j].beforePuzzleCompleted = true;
						}
						
					}
				}
				
				
				m_Seq_AutoSkillEnemyDelay = _SUBSEQ_AUTO_SKILL_ENEMY_DELAY.INIT;
				isEnd = true;
			break;
		}
		return isEnd;
	}
	
	/// <summary>
	/// 敵の撃破ターンの短縮
	/// </summary>
	/// <returns></returns>
	private bool checkAutoSkillEnemyKillTurnShorten ()
	{
		// No random roll here: every unit that has the kill-turn-shorten auto skill gets skill
		// charge of its Point and is marked enemyDeadCompleted. The method returns true if any
		// unit had it.
		bool isHit = false;
        for (int i = 0;i < unitData.Length; i++ )
		{
			gb2PlayerUnitAutoSkillData autoData = unitData[i].skillData.GetAutoSkillDataFromId(masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_KILL_TURN_SHORTEN);
			
			if(autoData != null)
			{
				unitData[i].skillCharge(autoData.data.Point);
				autoData.enemyDeadCompleted = true;
				isHit = true;
			}
			
		}
		return isHit;
	}
	
	/// <summary>
	/// Presses count only while mSeq is NONE. Each branch leaves that state, so a second press
	/// before the sequence returns does nothing.
	/// </summary>
	private void ASU_NextButtonEvent()
	{
		if(mSeq == GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE)
		{
			// Multiplayer fades the next-button window, tells the other side it is ready, and
			// enters auto-skill checking at SYNC. Single play fades a different window and goes
			// straight to END.
			if(this.m_IsMultiPlay == true)
			{
				
				GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
				
				windowFadeOutAnim(beggingAutoSKillNextButtonGO,GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
				
				this.m_MultiPlayMain.Send_MULTI_READY();
				
				mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_CHECK;
	        	subSeqAutoSkillCheck = GameBattle2._SUBSEQ_AUTO_SKILL_CHECK.SYNC;
			}
			else
			{
				GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
				
				windowFadeOutAnim(beggingAutoSKillGO,GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
				
				mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_CHECK;
	        	subSeqAutoSkillCheck = GameBattle2._SUBSEQ_AUTO_SKILL_CHECK.END;
			}
		}
		
	}
	
	/// <summary>
	/// チュートリアル初回のメインシーケンス
	/// </summary>
	private void tuto1StartMain()
	{
		// The countdown stops once the timer drops below zero, and the wait states use the same >=
		// 0 test. Setting tuto1Wait to 1 therefore holds a state for at least one second.
		if(tuto1Wait >= 0f){
			tuto1Wait -= Time.deltaTime;
		}
		
		switch(m_seq_tuto1_start)
		{
			case _SEQ_TUTO1_START._SEQ_TUTO1_START_INIT:
				guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_3 ;
				// No case handles _SEQ_TUTO1_START_WAIT, so the sequence stays idle here until
				// m_seq_tuto1_start is set to UI_MOVE.
				m_seq_tuto1_start = _SEQ_TUTO1_START._SEQ_TUTO1_START_WAIT;
			break;
			case _SEQ_TUTO1_START._SEQ_TUTO1_START_UI_MOVE:
			{
				// Timeline for these tweens: the units return to their base positions over 0.3 s.
				// From 0.2 s the egg panel and UI slide to y 0 and the header to y 217. At 0.4 s
				// the units hop up 40 and come back down at 0.5 s, with every tween done by 0.6 s,
				// inside the 1 s wait.
				iTween.MoveTo(unitData[0].obj,iTween.Hash( "position",unitData[0].basePosition, "time", 0.3f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				iTween.MoveTo(unitData[1].obj,iTween.Hash( "position",unitData[1].basePosition, "time", 0.3f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				iTween.MoveTo(unitData[2].obj,iTween.Hash( "position", unitData[2].basePosition, "time", 0.3f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				
				
				iTween.MoveTo(eggPanel,iTween.Hash("y", 0f, "time",0.2f,
 				"islocal",true,"delay",0.2f,"easetype", iTween.EaseType.linear));
				iTween.MoveTo(UIObjParent,iTween.Hash("y", 0f, "time",0.2f,
 				"islocal",true,"delay",0.2f,"easetype", iTween.EaseType.linear));
 				iTween.MoveTo(UIHeaderObjParent,iTween.Hash("y", 217f, "time",0.2f,
 				"islocal",true,"delay",0.2f,"easetype", iTween.EaseType.linear));
 				
 				iTween.MoveTo(unitData[0].obj,iTween.Hash("y", unitData[0].basePosition.y+40f, "time",0.1f,"delay",0.4f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				iTween.MoveTo(unitData[1].obj,iTween.Hash("y", unitData[1].basePosition.y+40f, "time",0.1f,"delay",0.4f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				iTween.MoveTo(unitData[2].obj,iTween.Hash("y", unitData[2].basePosition.y+40f, "time",0.1f,"delay",0.4f, 
				"islocal",true,"easetype", iTween.EaseType.linear));
 				
				iTween.MoveTo(unitData[0].obj,iTween.Hash("y", unitData[0].basePosition.y, "time",0.1f,"delay",0.5f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				iTween.MoveTo(unitData[1].obj,iTween.Hash("y", unitData[1].basePosition.y, "time",0.1f,"delay",0.5f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				iTween.MoveTo(unitData[2].obj,iTween.Hash("y", unitData[2].basePosition.y, "time",0.1f,"delay",0.5f, 
				"islocal",true,"easetype", iTween.EaseType.linear));
				
				
				tuto1Wait = 1f;
				m_seq_tuto1_start = _SEQ_TUTO1_START._SEQ_TUTO1_START_UI_MOVE_WAIT;
			}
			break;
			case _SEQ_TUTO1_START._SEQ_TUTO1_START_UI_MOVE_WAIT:
			{
				if(tuto1Wait >= 0f){
					return;
				}
				
				// defaultWorldPosition is taken only after the wait, when the hop tweens have
				// settled and each unit is back at its base spot.
				foreach(gb2PlayerUnit pUnit in unitData){
					pUnit.defaultWorldPosition = pUnit.obj.transform.position;
				}
				
				
				m_seq_tuto1_start = _SEQ_TUTO1_START._SEQ_TUTO1_START_END;
				
			}
			break;
			case _SEQ_TUTO1_START._SEQ_TUTO1_START_END:
				
				// Restarts the battle music at full volume and hands control to the normal turn
				// flow. m_seq_tuto1_start is left at END.
				GameSoundManager.Instance.stopBGM ();
				GameSoundManager.Instance.playBGM (GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE);
				GameSoundManager.Instance.changeBGMVolume (1.0f);
				
				this.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_TURN_START;
				
				this.mSubSeq = GameBattle2._SUB_SEQ_GAME_END._NONE;
				
			break;
		}
		
	}
	
	
	
	private void tuto1EndMain()
	{
		if(tuto1Wait >= 0f){
			
			tuto1Wait -= Time.deltaTime;
		}
		
		switch(m_seq_tuto1_end)
		{
			case _SEQ_TUTO1_END._SEQ_TUTO1_END_INIT:
				// Sound effects are stopped first, and the panels stay still for one second before
				// sliding away.
				GameSoundManager.Instance.stopAllSE ();
				tuto1Wait = 1f;
				m_seq_tuto1_end = _SEQ_TUTO1_END._SEQ_TUTO1_END_UI_MOVE;
			break;
			
			case _SEQ_TUTO1_END._SEQ_TUTO1_END_UI_MOVE:
			{
				if(tuto1Wait >= 0f){
					return;
				}
				// The puzzle panel, UI and mask slide down to -960 and the header up to 960. The
				// three player units move to fixed local spots, and units 3 and 4 slide out
				// sideways by _ENEMY_LARGE_SIZE in opposite directions, so unitData needs at least
				// five entries.
				iTween.MoveTo(eggPanel,iTween.Hash("y", -960, "time",0.2f,
 				"islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(UIObjParent,iTween.Hash("y", -960f, "time",0.2f,
 				"islocal",true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(puzzlePanelMask,iTween.Hash("y", -960f, "time",0.2f,
 				"islocal",true, "easetype", iTween.EaseType.linear));
 				iTween.MoveTo(UIHeaderObjParent,iTween.Hash("y", 960f, "time",0.2f,
 				"islocal",true, "easetype", iTween.EaseType.linear));
				
 				
				iTween.MoveTo(unitData[0].obj,iTween.Hash( "position", new Vector3(-560,-230,0), "time", 0.3f,"delay",0.2f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
 				
				
				iTween.MoveTo(unitData[1].obj,iTween.Hash( "position", new Vector3(0,-630,0), "time", 0.3f,"delay",0.2f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				iTween.MoveTo(unitData[2].obj,iTween.Hash( "position", new Vector3(560,-230,0), "time", 0.3f,"delay",0.2f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				
				iTween.MoveTo(unitData[3].obj,iTween.Hash( "x",unitData[3].basePosition.x+_ENEMY_LARGE_SIZE, "time", 0.3f,"delay",0.2f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				
				
				iTween.MoveTo(unitData[4].obj,iTween.Hash( "x",unitData[4].basePosition.x-_ENEMY_LARGE_SIZE, "time", 0.3f,"delay",0.2f,
 				"islocal",true,"easetype", iTween.EaseType.linear));
				
				GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_TUTORIAL_UNIT_OUT , false, false, 3);
				
				
				
				tuto1Wait = 1f;
				m_seq_tuto1_end = _SEQ_TUTO1_END._SEQ_TUTO1_END_UI_MOVE_WAIT;
				
			}
			break;
			
			case _SEQ_TUTO1_END._SEQ_TUTO1_END_UI_MOVE_WAIT:
			{
				if(tuto1Wait >= 0f){return;}
				
				
				guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_2 ;
				
				// No case handles _SEQ_TUTO1_END_WAIT, so the sequence stays here until
				// m_seq_tuto1_end is set to END.
				m_seq_tuto1_end = _SEQ_TUTO1_END._SEQ_TUTO1_END_WAIT;
			}
			break;
			
			case _SEQ_TUTO1_END._SEQ_TUTO1_END_END:
				

			
			// Puts the battle into its game-end sequence with the _GAME_END sub-step.
			this.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_GAME_END;
			this.mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_END;
			break;
		}
		
	}
}
