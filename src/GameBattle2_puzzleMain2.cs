/*
 * Runs the per-frame sub-state machine for the puzzle turn of a battle, driven by mSeqPlay and
 * called once per frame. A turn goes from INIT (reset egg visuals) to SELECT (pick an egg from
 * touchStart) to MOVE (drag-swap with a neighbour of the picked square), then MOVE_CHECK picks a
 * path: a plain match, a revert, a rainbow effect or a cross-bomb combo. Matches then loop through
 * delete, bomb-chain and drop states until deletePuzzle2(true) finds nothing left, and END hands
 * control to the attack sequence. mSelectMasBef holds the square first picked, mSelectMas the
 * current square, and the touch fields use -1000 to mean no touch.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour {

private void puzzleMain2(){
	switch(mSeqPlay){
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT:
		// Clears every egg's isMoved flag before checkShuffle runs.
		foreach(gb2Puzzle pzlData in pzl){
			pzlData.isMoved = false;
		}
		
		checkShuffle();
		
		puzzlePanelMaskInvisible();
		
		// Restores every egg to its resting look (scale 1, depth 19, full alpha), undoing the
		// lifted look given at selection.
		foreach(gb2Puzzle data in pzl){
			data.obj.transform.localScale = Vector3.one;
			data.setDepth(19);
			data.setAlpha(1.0f);
		}
			
		mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_SELECT;
		break;
		
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_SELECT:
		// In multiplay the turn ends once the shared attack timer has run out, but only while
		// subUnitSkillConf is INIT; a dead player just waits here each frame.
		if(m_IsMultiPlay)
		{
			if( (subUnitSkillConf == _SUBSEQ_UNIT_SKILL_CONF.INIT) && (m_MultiPlayMain.WaitPlayerAttackTimer() == false) ){
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_END;
				break;
			}
			
			if(m_MultiPlayMain.IsPlayerDead() == true){
				break;
			}
		}
	
		// Counts idle time in SELECT; after 5 seconds the eggs whose isMoved flag is set get a
		// looping light animation. Setting isMovedVisible keeps the hint from starting twice, and
		// it is skipped during the tutorial steps that ask the player to pick a given egg.
		puzzleTimeCount += Time.deltaTime;	

		if(isMovedVisible == false && puzzleTimeCount >= 5.0f
			&& guiTutorialQuestResult.pzlTutorial1Step != GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_PZL_SELECT
			&& guiTutorialQuestResult.pzlTutorial1Step != GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN_SELECT
			&& guiTutorialQuestResult.pzlTutorial1Step != GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_CREATE_SELECT
			&& guiTutorialQuestResult.pzlTutorial1Step != GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_MOVE_SELECT)
		{
			foreach(gb2Puzzle data in pzl){
				if(data.isMoved == true)
				{
					puzzleTimeCount = 0.0f;
					isMovedVisible = true;
					data.bgObj.GetComponent<UnitLightAnim>().IsLoop = true;
					data.bgObj.GetComponent<UnitLightAnim>().FadeInSpeed = 1.5f;
					data.bgObj.GetComponent<UnitLightAnim>().FadeOutSpeed = 0.3f;
					data.bgObj.GetComponent<UnitLightAnim>().Alpha = 0.3f;
					data.bgObj.GetComponent<UnitLightAnim>().animStart();
					data.bgObj.GetComponent<UISprite>().color = Util.convertColor(255.0f, 255.0f, 255.0f, 0);
				}
			}
		}

		// No selection is taken while the front mask is shown or during the tutorial steps for
		// skill select, enemy info and skill recover.
		if(uiFrontMask.activeSelf){
			break;
		}
		
		if( (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1) &&
			(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_SELECT) ){
			break;
		}

		if( (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1) &&
			(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_ENEMY_INFO) ){
				break;
		}
		
		if( (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1) &&
			(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_SELECT) ){
				break;
		}

		// -1000 in either coordinate of touchStart means there is no touch yet this frame.
		if( (touchStart.x == -1000.0f) || (touchStart.y == -1000.0f) ){
			break;
		}
		
		// A touch off the board gives -1 indexes; checkSelectPuzzle and checkBlockPzl then turn
		// down squares that may not be picked.
		SELECT_MAS_INDEX move_s_m_index = selectMas(touchStart.x, touchStart.y);
		if( (move_s_m_index.indexX == -1) || (move_s_m_index.indexY == -1) ){
			break;
		}
		if(checkSelectPuzzle(move_s_m_index.indexX,move_s_m_index.indexY) == false){
			break;
		}

		if(checkBlockPzl(move_s_m_index) == true){
			break;
		}
		
		// In the tutorial's select steps only the egg at SelectTarget or MoveTarget may be picked;
		// any other touch leaves the state in SELECT.
		if( (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1) &&
			( (guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_PZL_SELECT) ||
			(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN_SELECT) ||
			(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_CREATE_SELECT) ||
			(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_MOVE_SELECT) ) ){
			if( ( (guiTutorialQuestResult.SelectTargetEggX == move_s_m_index.indexX) &&
				  (guiTutorialQuestResult.SelectTargetEggY == move_s_m_index.indexY) ) ||
			    ( (guiTutorialQuestResult.MoveTargetEggX == move_s_m_index.indexX) &&
				  (guiTutorialQuestResult.MoveTargetEggY == move_s_m_index.indexY) ) ){
				
				// Both the current and the starting square are set to the picked square, so the
				// MOVE state starts with no swap made.
				mSelectMas.indexX = move_s_m_index.indexX;
				mSelectMas.indexY = move_s_m_index.indexY;
				mSelectMasBef.indexX = move_s_m_index.indexX;
				mSelectMasBef.indexY = move_s_m_index.indexY;

				// The picked egg is drawn larger (1.4x), above the others (depth 30) and partly
				// transparent to show it is held.
				pzl[pzlMas[move_s_m_index.indexX][move_s_m_index.indexY].pzl].obj.transform.localScale = Vector3.one * 1.4f;
				pzl[pzlMas[move_s_m_index.indexX][move_s_m_index.indexY].pzl].setDepth(30);
				pzl[pzlMas[move_s_m_index.indexX][move_s_m_index.indexY].pzl].setAlpha(0.75f);
				
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_MOVE;
			}
		}else{
			mSelectMas.indexX = move_s_m_index.indexX;
			mSelectMas.indexY = move_s_m_index.indexY;
			mSelectMasBef.indexX = move_s_m_index.indexX;
			mSelectMasBef.indexY = move_s_m_index.indexY;
			
			pzl[pzlMas[move_s_m_index.indexX][move_s_m_index.indexY].pzl].obj.transform.localScale = Vector3.one * 1.4f;
			pzl[pzlMas[move_s_m_index.indexX][move_s_m_index.indexY].pzl].setDepth(30);
			pzl[pzlMas[move_s_m_index.indexX][move_s_m_index.indexY].pzl].setAlpha(0.75f);
				
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_MOVE;
		}

		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_MOVE:
		
		// touchDown is the current drag point; the swap only runs while it is on the board and has
		// left the square the held egg is on.
		SELECT_MAS_INDEX move_s_m_index_2 = selectMas(touchDown.x, touchDown.y);
		if( (touchDown.x != -1000.0f) && (touchDown.y != -1000.0f)
			&& (move_s_m_index_2.indexX != -1) && (move_s_m_index_2.indexY != -1) ){
			
			if( (mSelectMas.indexX != move_s_m_index_2.indexX) || (mSelectMas.indexY != move_s_m_index_2.indexY) ){
				
				// The target must lie at most one square from the starting square on one axis and
				// equal to it on the other, so only the four orthogonal neighbours and the start
				// itself qualify.
				if( ( (mSelectMasBef.indexX-1 <= move_s_m_index_2.indexX) && (move_s_m_index_2.indexX <= mSelectMasBef.indexX+1) && (move_s_m_index_2.indexY == mSelectMasBef.indexY)	) || 
					( (mSelectMasBef.indexY-1 <= move_s_m_index_2.indexY) && (move_s_m_index_2.indexY <= mSelectMasBef.indexY+1) && (move_s_m_index_2.indexX == mSelectMasBef.indexX) ) ){
					
					// A swap is allowed only when no swap has been made yet, or when the target is
					// the starting square, which undoes the earlier swap. Example: from start
					// (2,3), dragging to (3,3) swaps and mSelectMas becomes (3,3); dragging next
					// to (2,4) is ignored because neither side equals the start; dragging back to
					// (2,3) swaps the eggs back.
					if( ( (mSelectMas.indexX == mSelectMasBef.indexX) && (mSelectMas.indexY == mSelectMasBef.indexY) ) ||
						( (move_s_m_index_2.indexX == mSelectMasBef.indexX) && (move_s_m_index_2.indexY == mSelectMasBef.indexY) ) ){
						if( (checkSelectPuzzle(move_s_m_index_2.indexX,move_s_m_index_2.indexY) == true) && (checkBlockPzl(move_s_m_index_2) == false) ){
							// In the tutorial's select steps only the target squares may be
							// swapped into; a done swap moves the tutorial operation and step on
							// and goes straight to MOVE_CHECK.
							if( (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1) &&
								( (guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_PZL_SELECT) ||
								(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN_SELECT) ||
								(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_CREATE_SELECT) ||
								(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_MOVE_SELECT) ) ){
								if( ( (guiTutorialQuestResult.MoveTargetEggX == move_s_m_index_2.indexX) &&
									  (guiTutorialQuestResult.MoveTargetEggY == move_s_m_index_2.indexY) ) ||
									( (guiTutorialQuestResult.SelectTargetEggX == move_s_m_index_2.indexX) &&
									  (guiTutorialQuestResult.SelectTargetEggY == move_s_m_index_2.indexY) ) ){
									if(guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_5){
										guiTutorialQuestResult.SeqTutorialOperation = GUITutorialQuestResult._SEQ_TUTORIAL_OPERATION.OPERATION_1_2;
									}else if(guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1_4){
										guiTutorialQuestResult.SeqTutorialOperation = GUITutorialQuestResult._SEQ_TUTORIAL_OPERATION.OPERATION_1_3;
									}else if(guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_5){
										guiTutorialQuestResult.SeqTutorialOperation = GUITutorialQuestResult._SEQ_TUTORIAL_OPERATION.OPERATION_1_4;
									}else if(guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_6){
										guiTutorialQuestResult.SeqTutorialOperation = GUITutorialQuestResult._SEQ_TUTORIAL_OPERATION.OPERATION_1_5;
									}
									// The held egg moves with the drag, so mSelectMas follows the
									// target right after the swap.
									pzlChange(mSelectMas.indexX, mSelectMas.indexY, move_s_m_index_2.indexX, move_s_m_index_2.indexY, true);
									mSelectMas.indexX = move_s_m_index_2.indexX;
									mSelectMas.indexY = move_s_m_index_2.indexY;
									if(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_PZL_SELECT){
										guiTutorialQuestResult.pzlTutorial1Step = GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_ATTACK;
									}else if(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN_SELECT){
										guiTutorialQuestResult.pzlTutorial1Step = GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN_ATTACK;
									}else if(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_CREATE_SELECT){
										guiTutorialQuestResult.pzlTutorial1Step = GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_MOVE;
									}else if(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_MOVE_SELECT){
										guiTutorialQuestResult.pzlTutorial1Step = GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_ATTACK;
									}
	
									mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_MOVE_CHECK;								
								}	
							}else{
								pzlChange(mSelectMas.indexX, mSelectMas.indexY, move_s_m_index_2.indexX, move_s_m_index_2.indexY, true);
								mSelectMas.indexX = move_s_m_index_2.indexX;
								mSelectMas.indexY = move_s_m_index_2.indexY;
							}
							
							
							// When the eggs are out of place but neither square makes a match, a
							// rainbow or a bomb combo, the drag ends at once with MOVE_CHECK,
							// which reverts the swap through BACK_JUDGE. A swap that does match
							// keeps the player in MOVE until release.
							if( (mSelectMasBef.indexX != mSelectMas.indexX) || (mSelectMasBef.indexY != mSelectMas.indexY) ){
								if( (checkPuzzleDelete(mSelectMas.indexX, mSelectMas.indexY) == false) &&
									(checkPuzzleDelete(mSelectMasBef.indexX, mSelectMasBef.indexY) == false) ){
									if( (checkRainbowPzl(mSelectMas) == false) && (checkRainbowPzl(mSelectMasBef) == false) &&
										(checkBomSkillPzl(mSelectMas,mSelectMasBef) == false) ){
										mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_MOVE_CHECK;
									}
								}
							}	
						}
					}
				}
			}
		}
		
		// timerFlag lets the multiplay attack timer end the drag as if the finger had been lifted.
		bool timerFlag = false;
		if (m_IsMultiPlay)
		{
			if( (subUnitSkillConf == _SUBSEQ_UNIT_SKILL_CONF.INIT) && (m_MultiPlayMain.WaitPlayerAttackTimer() == false) ){
				timerFlag = true;
			}
		}
		
		if( ((touchEnd.x != -1000.0f) && (touchEnd.y != -1000.0f)) || (timerFlag == true) ){		// パズルタイマー時間切れ
			// Releasing on the starting square counts as no move and goes back to INIT; any other
			// release goes to MOVE_CHECK.
			if(mSelectMasBef.indexX == mSelectMas.indexX && mSelectMasBef.indexY == mSelectMas.indexY){
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;
			}else{
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_MOVE_CHECK;	
			}
		}
		
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_MOVE_CHECK:
		// Waits frame by frame until both swapped eggs are in the LIVE state before judging the
		// move.
		if( (checkPzlState(gb2Puzzle._PZL_STATE._PZL_STATE_LIVE,pzlMas[mSelectMas.indexX][mSelectMas.indexY].pzl) == true) &&
			(checkPzlState(gb2Puzzle._PZL_STATE._PZL_STATE_LIVE,pzlMas[mSelectMasBef.indexX][mSelectMasBef.indexY].pzl) == true) ){
			foreach(gb2Puzzle data in pzl){
				data.obj.transform.localScale = Vector3.one;
				data.setDepth(19);
				data.setAlpha(1.0f);
			}
			// A rainbow egg next to a block is swapped back with no effect. Two rainbows go to the
			// all-delete sequence, while one rainbow goes to the rainbow effect; both paths add
			// one chain and play the same sound.
			if(checkRainbowPzl(mSelectMas) || checkRainbowPzl(mSelectMasBef)){
				if(checkBlockPzl(mSelectMas) || checkBlockPzl(mSelectMasBef) ){
					pzlChange(mSelectMas.indexX, mSelectMas.indexY, mSelectMasBef.indexX, mSelectMasBef.indexY, true);
					mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;
				}else if(checkRainbowPzl(mSelectMas) && checkRainbowPzl(mSelectMasBef)){		// レインボー同士の絵がそろった
					puzzleBgInVisible();
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM6, false, false, 3);
					addChainCount(1);
					crossBomDeleteSe = true;
					if(mIsEndlessDungeon){
						setPartyChangeState(false);
					}
					eggAppearRainbow = true;
					eggAppearRainbowRainbow = true;
					mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_ALL_DELETE_INIT;
				}else{
					puzzleBgInVisible();
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM6, false, false, 3);
					addChainCount(1);
					if(mIsEndlessDungeon){
						setPartyChangeState(false);
					}
					eggAppearRainbow = true;
					mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT_INIT;
				}
			}else if(checkBomSkillPzl(mSelectMas,mSelectMasBef) == true){
				puzzleBgInVisible();
				crossBomDelete(mSelectMas,mSelectMasBef);
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM6, false, false, 3);
				addChainCount(1);
				crossBomDeleteSe = true;
				if(mIsEndlessDungeon){
					setPartyChangeState(false);
				}
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_CROSS_BOM_ANIME;
			}else{
				// A plain swap goes to BACK_JUDGE to find out whether it made a match.
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_BACK_JUDGE;
			}
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_BACK_JUDGE:
		
		// A match at either swapped square keeps the swap and marks both squares in checkMovePzl;
		// with no match the eggs are swapped back and the turn goes back to INIT.
		bool backJudgeFlag = false;
		if(checkPuzzleDelete(mSelectMas.indexX, mSelectMas.indexY)){
			backJudgeFlag = true;	
		}
		if(checkPuzzleDelete(mSelectMasBef.indexX, mSelectMasBef.indexY)){
			backJudgeFlag = true;
		}
		
		if(backJudgeFlag == true){
			checkMovePzl[mSelectMas.indexX][mSelectMas.indexY] = true;
			checkMovePzl[mSelectMasBef.indexX][mSelectMasBef.indexY] = true;
			puzzleBgInVisible();
			if(mIsEndlessDungeon){
				setPartyChangeState(false);
			}
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_CHECK;
		}else{
			pzlChange(mSelectMas.indexX, mSelectMas.indexY, mSelectMasBef.indexX, mSelectMasBef.indexY, true);
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_CHECK:
		// DELETE_CHECK is where the match cascade loops; DROP_CHECK returns here after each fall
		// of eggs.
		ResumeSave(false);
		
		// With nothing more to delete, single play ends the turn while multiplay goes back to INIT
		// so the player can keep swapping until the timer ends it.
		if(deletePuzzle2(true) == true){
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHECK;
		}else{
			if(m_IsMultiPlay){
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;	
			}else{
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_END;
			}
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_CROSS_BOM_ANIME:
		// Waits until no egg is still in the CROSS_BOM state.
		if(allCheckPzlStateNum(gb2Puzzle._PZL_STATE._PZL_STATE_CROSS_BOM) == 0){
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHECK;
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHECK:
		// When bomb deletes are pending the bomb chain runs first, and the board drops only after
		// the chain has resolved.
		checkBomDeletePzl2();
		if(bomDeleteCheck() == true){
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR;
		}else{
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DROP;
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR:
	
			// Sets up the timed bomb chain from each egg's wait lists, where each entry is a step
			// count multiplied by bombDeleteEffectWait. Example: with a wait of 0.1 and
			// deleteEffectWaitLists [2,5], the egg's animation starts at 0.2 s and it goes back to
			// LIVE at 0.5 + 0.05 = 0.55 s.
			int id;
			int listCount = 0;
			float waitTime = bombDeleteEffectWait;
			pzlSeqWaitTime = 0.0f;
		
			// Walks an 8 by 6 grid on pzlMas's first and second index, skipping cells whose egg id
			// is -1.
			for(int y = 0; y < 8; y++){
				for(int x = 0; x < 6; x++){
					id = pzlMas[y][x].pzl;
					if(id != -1){
						listCount = pzl[id].deleteEffectWaitLists.Count;
						if(listCount > 0){
				 			// pzlSeqWaitTime is 0.3 when any egg has delete wait entries, and 0
				 			// when none do, so END_WAIT then passes on the next frame.
				 			pzlSeqWaitTime = 0.3f;
							// Only LIVE eggs are scheduled and set to BOM_WAIT; END_CHECK waits
							// until the timer coroutine has set all of them back to LIVE.
							if(pzl[id].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE){
								StartCoroutine(puzzleSpBomWaitAnime(id, waitTime*(float)pzl[id].deleteEffectWaitLists[0]));
								pzl[id].state = gb2Puzzle._PZL_STATE._PZL_STATE_BOM_WAIT;
								float margin = 0.05f;
								StartCoroutine(changeEggStateTimer(id, gb2Puzzle._PZL_STATE._PZL_STATE_LIVE, (waitTime*(float)pzl[id].deleteEffectWaitLists[listCount-1]+margin)));
							}
						}
						// Launches one charge effect per entry, each at the egg's world position
						// and with its own delay.
						listCount = pzl[id].unitChargeEffectWaitLists.Count;
						if(listCount > 0){
							for(int listNum = 0; listNum < listCount; listNum++){
								StartCoroutine(puzzleSpDeleteChargeEffectCreate(pzl[id].type, waitTime*(float)pzl[id].unitChargeEffectWaitLists[listNum], new Vector2(pzl[id].getWorldPos().x, pzl[id].getWorldPos().y)));
							}
						}	
						
						// Each entry in bomNumDownWaitLists starts one delayed count-down of the
						// cross-bomb label.
						listCount = pzl[id].bomNumDownWaitLists.Count;			// クロスボムカウント下げ
						if(listCount > 0){
							for(int listNum = 0; listNum < listCount; listNum++){
								StartCoroutine(downCrossBomCountLabel(waitTime*(float)pzl[id].bomNumDownWaitLists[listNum]));
							}
						}						
					}
				}
			}

		mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR_END_CHECK;
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR_END_CHECK:
		// Hides the cross-bomb count label once no egg is left in BOM_WAIT.
		if(allCheckPzlStateNum(gb2Puzzle._PZL_STATE._PZL_STATE_BOM_WAIT) == 0){
			crossDoubleBomCountLabel.SetActive(false);
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR_END_WAIT;	
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR_END_WAIT:
		// The check comes before the decrement, so this state always lasts at least one frame.
		if(pzlSeqWaitTime <= 0.0f){
			pzlSeqWaitTime = 0.0f;
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_CHECK2;	
		}
		pzlSeqWaitTime -= Time.deltaTime;
		break;	
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_CHECK2:
		// The result is ignored here; DELETE_BOM_CHECK runs next to catch bombs set off by this
		// pass.
		deletePuzzle2(false);
		mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_DELETE_CHECK;
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_DELETE_CHECK:
		// Resets every per-cell delete, bomb and colour grid and the wait lists, so the next pass
		// starts with no marks left over.
		deleteCheckPuzzleDelete();
		for(int y = 0; y < 8; y++){	
			for(int x = 0; x < 6; x++){
				checkPzlDeleteHor[y][x] = false;
				checkPzlDeleteVar[y][x] = false;
				checkPzlDeleteBom[y][x] = false;
				setEggEffectColor[y][x] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
				keepBomSubColor[y][x] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
				clearWaitLists(y,x);
				checkBomUse[y][x] = false;
			}
		}
		mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_ANIME_END_CHECK;
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_ANIME_END_CHECK:
		// Waits until no egg is in the DELETE state and then checks for bomb chains again.
		if(allCheckPzlStateNum(gb2Puzzle._PZL_STATE._PZL_STATE_DELETE) == 0){
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHECK;
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DROP:
		// Fills the board, saves resume data, then waits in DROP_CHECK until every egg is LIVE
		// before checking for new matches.
		dropCheckDorpPuzzle();
		ResumeSave(false);
		mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DROP_CHECK;
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DROP_CHECK:
		if(allCheckPzlState(gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)){
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_CHECK;
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_END:
		puzzleBgInVisible();
		
		// m_MultiPlayFinishPazzleSend makes the finish message go out once per turn even if END
		// runs again.
		if(m_IsMultiPlay && !m_MultiPlayFinishPazzleSend){
		    m_MultiPlayMain.Send_MULTI_FINISH_PUZZLE();
			m_MultiPlayFinishPazzleSend = true;	
		}
		
		// Gives control to the outer sequence by setting the attack and recover sub-states and
		// moving mSeq to the auto skill check.
		m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_INIT;
		m_seq_player_recover = _SEQ_PLAYER_RECOVER._SEQ_PLAYER_RECOVER_CHECK;
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_HP_POWER_CHECK;
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT_INIT:
		// Sets up the rainbow effect, waits 0.1 s, then waits 0.5 more before rainbowBomDelete
		// runs and the delete animation is awaited.
		checkSetRainbowEffect(mSelectMas,mSelectMasBef);
		pzlSeqWaitTime = 0.1f;
		mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT;
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT:
		if(pzlSeqWaitTime <= 0.0f){
			pzlSeqWaitTime = 0.5f;		// レインボーエフェクト終了まで
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT_DELETE;
		}else{
			pzlSeqWaitTime -= Time.deltaTime;
		}
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT_DELETE:
		if(pzlSeqWaitTime <= 0.0f){
			pzlSeqWaitTime = 0.0f;
			rainbowBomDelete(mSelectMas,mSelectMasBef);
			deleteCheckPuzzleDelete();		
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_ANIME_END_CHECK;
		}
		pzlSeqWaitTime -= Time.deltaTime;
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_ALL_DELETE_INIT:
		// Two rainbows run in their own sub-sequence, started from INIT here;
		// rainbowRainbowBomMain is called each frame and is the only thing that can leave
		// RAINBOW_RAINBOW_MAIN in this code.
		mSeqRainbow = _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_INIT;
		mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_RAINBOW_MAIN;
		break;
	case _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_RAINBOW_RAINBOW_MAIN:
		rainbowRainbowBomMain();
		break;
	}
}
}
