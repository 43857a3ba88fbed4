/*
 * Per-frame sub-sequence handlers and sound helpers for the puzzle battle, which pick effects from
 * the current battle data and move the main sequence `mSeq` or the end sequence `mSubSeq` forward
 * when a stage finishes. Each sequence method is a switch over its own sub-state field and
 * advances by assigning the next state, so it must be called once per frame while its main state
 * is active. The map effect hands off to the start title, and the start title hands off to the
 * auto-skill check. The auto-skill check then routes to turn start, party selection or shuffle
 * check. Several handlers read `touchStart`, where -1000 on both axes means no touch this frame.
 */
using UnityEngine;
using System.Xml.Serialization;
using JsonFx.Json;

public partial class GameBattle2 : MonoBehaviour {

	/// <summary>
	/// Chooses the footstep sound from the battle's FieldType; values 1 to 10 each map to their own
	/// footstep sound, and any other value falls back to footstep 1.
	/// </summary>
	public void playSeDungeonWalk()
	{
		if( masterDataManager.Instance.battleData.battleInfo.FieldType == 1 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_1, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 2 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_2, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 3 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_3, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 4 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_4, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 5 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_5, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 6 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_6, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 7 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_7, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 8 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_8, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 9 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_9, false, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.FieldType == 10 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_10, false, false, 3 );
		}
		else
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_FIELD_PLAYER_FOOTSTEP_1, false, false, 3 );
		}
	}
	
	/// <summary>
	/// Starts the environment sound matching EnvironmentSound, passing true as the second argument
	/// where the footstep calls pass false; values outside 1 to 10 play nothing.
	/// </summary>
	private void playSeField()
	{
		if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 1 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_1, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 2 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_2, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 3 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_3, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 4 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_4, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 5 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_5, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 6 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_6, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 7 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_7, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 8 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_8, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 9 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_9, true, false, 3 );
		}
		else if( masterDataManager.Instance.battleData.battleInfo.EnvironmentSound == 10 )
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NATURE_10, true, false, 3 );
		}
	}
	
	/// <summary>
	/// Runs the rank-up presentation step by step, one state per frame; the touch check after the
	/// switch runs every call regardless of state.
	/// </summary>
	void puzzleRankMain()
	{
		switch (subseqPuzzleRank)
		{
		case _SUBSEQ_PUZZLE_RANK._INIT:
			{
				// Without a rank-up the whole presentation is skipped, and the end sequence goes
				// straight to the same gacha point step that the OK button leads to.
				if (isRankUp)
				{
					uILeftOutAnim(questScoreGO);
					puzzleRankUpUI.SetActive(true);
					puzzleRankUp1SSAnim.SetActive(true);
					subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._STEP_0;
				}
				else
				{
					subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._NONE;
					mSubSeq = _SUB_SEQ_GAME_END._GAME_GACHA_PT_INIT;
				}
			}
			break;

		case _SUBSEQ_PUZZLE_RANK._STEP_0:
			{
				// The rank-up sound is timed to frame 22 of the first animation rather than to its
				// start.
				if (puzzleRankUp1SSAnim.GetComponent<SsSprite>().AnimFrame >= 22)
				{
					GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_PUZZLE_RANK_UP, false, false, 3 );
					subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._STEP_1;
				}
			}
			break;

		case _SUBSEQ_PUZZLE_RANK._STEP_1:
			{
				if (puzzleRankUp1SSAnim.GetComponent<SsSprite>().IsAnimationFinished())
				{
					puzzleRankUp2SSAnim.SetActive(true);
					subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._STEP_2;
				}
			}
			break;

		case _SUBSEQ_PUZZLE_RANK._STEP_2:
			{
				if (puzzleRankUp2SSAnim.GetComponent<SsSprite>().IsAnimationFinished())
				{
					// The OK button appears only after both animations finish, and
					// PRU_OkButtonEvent ignores presses until this state reaches _END.
					buttonFadeinAnim(PRU_OkButtonParent, 0.0f);
					subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._END;
				}
			}
			break;

		case _SUBSEQ_PUZZLE_RANK._END:
			{
				// Runs on every frame spent waiting in _END, so any sound effect started meanwhile
				// is stopped at once.
				GameSoundManager.Instance.stopNormalAllSE();
			}
			break;
		}

		// A tap jumps both animations to their last frame, so the _STEP states see them finish on
		// the next checks and the presentation collapses quickly; the comparison uses the enum's
		// ordering.
		if (touchStart.x != -1000 && touchStart.y != -1000)
		{
			if (subseqPuzzleRank >= _SUBSEQ_PUZZLE_RANK._INIT)
			{
				puzzleRankUp1SSAnim.GetComponent<SsSprite>().AnimFrame = puzzleRankUp1SSAnim.GetComponent<SsSprite>()._endAnimeFrame;
				puzzleRankUp2SSAnim.GetComponent<SsSprite>().AnimFrame = puzzleRankUp2SSAnim.GetComponent<SsSprite>()._endAnimeFrame;
				GameSoundManager.Instance.stopNormalAllSE();
			}
		}
	}

	//PazzleRankUP用のOKボタンEvent 
	void PRU_OkButtonEvent()
	{
		// Presses before the presentation reaches _END do nothing, so the OK button cannot cut the
		// sequence short.
		if (subseqPuzzleRank == _SUBSEQ_PUZZLE_RANK._END)
		{
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3 );
			subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._NONE;
			mSubSeq = _SUB_SEQ_GAME_END._GAME_GACHA_PT_INIT;
		}
	}
	/// <summary>
	/// Plays one opening map effect chosen by subSeqMapEffect, waits out mapViewWaitTime, then
	/// hands control to the start title.
	/// </summary>
	void mapEffectSeq()
	{
		switch( subSeqMapEffect )
		{
		case _SUBSEQ_MAP_EFFECT._FLARE_1:
			{
				// Holds the flare until the shared countdown, decremented at the bottom of this
				// method, reaches zero or below.
				if( mapViewWaitTime <= 0.0f )
				{
					GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_START_NATURE_1, false, false, 3 );

					// 演出OBJ表示
					mapEffectObj.SetActive( true );
												
					// コモンフレアを表示
					mapEffectObj.transform.FindChild( "CommonFlare_01" ).gameObject.SetActive( true );
					// フレアを表示
					mapEffectObj.transform.FindChild( "FineSSAnim" ).gameObject.SetActive( true );
					
					// フレア表示を4秒後に消す
					GameObject.Destroy( mapEffectObj, 4.0f );
					
					// 演出用Wait時間
					mapViewWaitTime = 0.0f;
					
					// --演出Wait中
					subSeqMapEffect = _SUBSEQ_MAP_EFFECT._WAIT;
				}
			}
			break;
		// The flare texture is looked up again on each frame of this state; mapEffectStep drives
		// three inner steps: grow, fade in, fade out.
		case _SUBSEQ_MAP_EFFECT._FLARE_2:
			{
				UITexture tex = mapEffectObj.transform.FindChild( "Flare02Axis" ).FindChild( "Flare02" ).GetComponent< UITexture >();
				switch( mapEffectStep )
				{
				case 0:
					{
						// 縮小率をリセットしてサイズを変更
						mapEffectObj.transform.FindChild( "Flare02Axis" ).localScale = new Vector3( 0, 0, 1 );
						// The two scale tweens chain through the delay: 0 to 2 over the first 0.4
						// s, then 2 back to 1 over the next 0.4 s.
						iTween.ScaleTo( mapEffectObj.transform.FindChild( "Flare02Axis" ).gameObject, iTween.Hash("x", 2.0f, "y", 2.0f,"time", 0.4f,"islocal", true, "easetype", iTween.EaseType.linear ) );
						iTween.ScaleTo( mapEffectObj.transform.FindChild( "Flare02Axis" ).gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.4f,"delay", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear ) );
						
						// Turns 180 degrees every 300 seconds and loops, a slow spin that outlives
						// this state.
						iTween.RotateBy( mapEffectObj.transform.FindChild( "Flare02Axis" ).gameObject,iTween.Hash("z",180.0f,"time",300.0f,"islocal",true,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
						
						mapEffectStep = 1;
					}
					break;
				case 1:
					{
						if( tex.alpha <= 1.0f )
						{
							// At 2.5 alpha per second, going from 0 to full takes about 0.4 s,
							// e.g. about 25 frames at 60 fps.
							tex.alpha += ( 2.5f * Time.deltaTime );
						}
						else
						{
							// The test is <= 1.0, so this branch runs only once alpha has overshot
							// 1; it then starts the white screen flash and clamps alpha back to
							// exactly 1.
							FadeOutScreen( 0.2f, 0.0f, Util.convertColor( 255, 255, 255, 000 ), Util.convertColor( 255, 255, 255, 120 ), null );
							
							tex.alpha = 1.0f;
							mapEffectStep = 2;
						}
					}
					break;
				case 2:
					{
						if( tex.alpha >= 0.0f )
						{
							// Fades at the same 2.5 per second; the branch ends only once alpha
							// goes below 0, then resets the inner step for any later use.
							tex.alpha -= ( 2.5f * Time.deltaTime );
						}
						else
						{
							tex.alpha = 0.0f;
							mapEffectStep = 0;
							subSeqMapEffect = _SUBSEQ_MAP_EFFECT._WAIT;
						}
					}
					break;
				}				
			}
			break;
		case _SUBSEQ_MAP_EFFECT._THUNDER:
			{
				mapEffectObj.SetActive( true );
				mapEffectObj_2.SetActive( true );
				// 演出OBJ表示を  4秒後に消す
				GameObject.Destroy( mapEffectObj, 4.0f );
				GameObject.Destroy( mapEffectObj_2, 4.0f );
				subSeqMapEffect = _SUBSEQ_MAP_EFFECT._WAIT;
			}
			break;
		case _SUBSEQ_MAP_EFFECT._WAIT:
			{
				// FLARE_1 sets the countdown to 0, and the decrement below then takes it to about
				// -deltaTime in that same frame, so WAIT usually passes on the next call.
				if( mapViewWaitTime <= 0.0f )
				{
					subSeqMapEffect = _SUBSEQ_MAP_EFFECT._END;
				}
			}
			break;
		case _SUBSEQ_MAP_EFFECT._END:
			{
				subSeqMapEffect = _SUBSEQ_MAP_EFFECT._NONE;
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_START_TITLE;
			}
			break;
		}
		
		// Counting stops once the value goes below zero, so it settles just under zero, e.g. 0.01
		// minus a 0.016 frame gives -0.006, which still satisfies every <= 0 check.
		if( mapViewWaitTime >= 0.0f )
		{
			mapViewWaitTime -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Shows the stage and dungeon name over the start animation and keeps their fade in step with
	/// the animation's frame number.
	/// </summary>
	void startTitleSeq()
	{
		switch( subSeqStartTitle )
		{
		case _SUBSEQ_START_TITLE.INIT:
			{
				dungeonStartSpriteStudio.SetActive( true );
				stageNameText.GetComponent<GameStringsFont>().text = stageNameSt;
				dungeonNameText.GetComponent<GameStringsFont>().text = dungeonNameSt;
				stageNameText.SetActive( true );
				dungeonNameText.SetActive( true );
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_STAGE_START, false, false, 3 );
				subSeqStartTitle = _SUBSEQ_START_TITLE.FUNC;
			}
			break;
		case _SUBSEQ_START_TITLE.FUNC:
			{
				if( touchStart.x != -1000 && touchStart.y != -1000 )
				{
					// タップで次にいく
					if( !dungeonStartSpriteStudio.GetComponent<SsSprite>().IsAnimationFinished() )
					{
						// Tapping skips the title only outside the two tutorial modes; there the
						// animation always plays to the end.
						if(	GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
							GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 )
						{
							// スタートタイトルを終わりフレームに飛ばして強制的に終わらせる
							dungeonStartSpriteStudio.GetComponent<SsSprite>().AnimFrame =
							dungeonStartSpriteStudio.GetComponent<SsSprite>()._endAnimeFrame;
						}
					}
				}
				
				// エリアフォントフェードイン
				if( 20 <= dungeonStartSpriteStudio.GetComponent<SsSprite>().AnimFrame &&
					dungeonStartSpriteStudio.GetComponent<SsSprite>().AnimFrame < 75 )
				{
					// Both names fade in at 3 alpha per second, reaching full in about 0.33 s
					// between frames 20 and 75; only the stage text is checked for the clamp, and
					// both are set together.
					stageNameText.GetComponent<GameStringsFont>().alpha += ( 3.0f * Time.deltaTime );
					dungeonNameText.GetComponent<GameStringsFont>().alpha += ( 3.0f * Time.deltaTime );
					if( 1.0f <= stageNameText.GetComponent<GameStringsFont>().alpha )
					{
						stageNameText.GetComponent<GameStringsFont>().alpha = 1.0f;
						dungeonNameText.GetComponent<GameStringsFont>().alpha = 1.0f;
					}
				}
				
				// エリアフォントフェードアウト
				if( 75 <= dungeonStartSpriteStudio.GetComponent<SsSprite>().AnimFrame )
				{
					// From frame 75 on, both names fade out with no lower clamp, since they are
					// hidden once the animation finishes.
					stageNameText.GetComponent<GameStringsFont>().alpha -= ( 3.0f * Time.deltaTime );
					dungeonNameText.GetComponent<GameStringsFont>().alpha -= ( 3.0f * Time.deltaTime );
				}
				
				if( dungeonStartSpriteStudio.GetComponent<SsSprite>().IsAnimationFinished() )
				{
					dungeonStartSpriteStudio.SetActive( false );
					stageNameText.SetActive( false );
					dungeonNameText.SetActive( false );
					
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_CHECK;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Waits for the map to settle, syncs players in multiplayer, then routes to the next main
	/// sequence state.
	/// </summary>
	void autoSkillCheckSeq()
	{
		switch( subSeqAutoSkillCheck )
		{
		case _SUBSEQ_AUTO_SKILL_CHECK.INIT:
			{
				// マップ状態が待機・戦闘終了処理上がり直後はスキルの準備ができるまで待つ
				if( mapController.state == gb2MapController._MAP_STATE._MAP_STATE_NONE )
				{
					// Single play has nothing to wait for, so it goes straight to routing.
					if( m_IsMultiPlay == false )
					{
						subSeqAutoSkillCheck = _SUBSEQ_AUTO_SKILL_CHECK.END;
					}
					else
					{
						m_MultiPlayMain.Send_MULTI_READY();
						subSeqAutoSkillCheck = _SUBSEQ_AUTO_SKILL_CHECK.SYNC;
					}
				}
			}
			break;
		case _SUBSEQ_AUTO_SKILL_CHECK.SYNC:
			{
				// Stays in SYNC until the multiplayer ready check returns true; mSeq is then set
				// back to AUTO_SKILL_CHECK so this method keeps running after the window fade-out
				// call.
				if (!m_MultiPlayMain.Sync_MULTI_READY())
					break;
				windowFadeOutAnim( beggingAutoSKillGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE );
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_CHECK;
				subSeqAutoSkillCheck = _SUBSEQ_AUTO_SKILL_CHECK.END;
			}
			break;
		case _SUBSEQ_AUTO_SKILL_CHECK.END:
			{
				// In the second tutorial, mSeq changes only when the fade coroutine calls the
				// delegate, not in this frame.
				if( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 )
				{
					// チュートリアル用のフェードを入れる
					StartCoroutine( FadeFrontMaskCoroutine( 0.7f, 0, 5, delegate
					{
						guiTutorialQuestResult.SeqResultTutorial =
							GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_1;
						mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_VOID_WAIT;
					}, 0, 0, 0 ) );
				}
				else if( bIsChangeParty == true )
				{
					// After a party change, a destroyed party goes to the shuffle check and any
					// other change goes back to party selection; both flags are cleared so the
					// next pass takes the normal turn path.
					if( bIsDestoryParty == true )
					{
						mSubSeq = _SUB_SEQ_GAME_END._NONE;
						mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE_CHECK;
					}
					else
					{
						mSubSeq = _SUB_SEQ_GAME_END._NONE;
						mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
					}
					bIsChangeParty = false;
					bIsDestoryParty = false;
				}
				else
				{
					// 次ターン演出
					mSubSeq = _SUB_SEQ_GAME_END._NONE;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TURN_START;
				}
				
				// Reset so the next entry into the auto-skill check starts from the map wait
				// again.
				subSeqAutoSkillCheck = _SUBSEQ_AUTO_SKILL_CHECK.INIT;
			}
			break;
		}
	}

	/// <summary>
	/// Clears the per-turn battle values before a new turn, such as recovery amounts, auto-skill
	/// guard flags, skill-name and attacked-enemy lists, and egg refresh state.
	/// </summary>
	private void clearGameBattleParam()
	{
		playerData.bomAttack = false;
		hpRecoveryValue = 0.0f;
		hpRecoveryValueCountUp = 0.0f;
		attackUnitNum = 0;
		
		bAutoSkillDamageDefense = false;
		bAutoSkillInstantDeathGuard = false;
		bAutoSkillKonjou = false;
		autoSkillBlockGuard = false;
		puzzleSkillNameList.Clear();
		
		turnAttackEnemyList.Clear();
		
		eggAppearRefresh = false;
		eggAppearRefreshAttribute = 0;
		// The attribute count resets to -1 rather than 0, unlike the other numeric fields here.
		eggAppearRefreshAttributeNum = -1;
		
		autoSkillName = string.Empty;
		autoSkillStartEffectType = 0;
	}

	private void turnStart()
	{
		// The value passed depends on whether enemies remain, e.g. stageNo 0 passes 1 with enemies
		// left and 2 once they are all gone.
		if( enemyList.Count > 0 )
		{
			// ターン開始時のオートスキル発動
			SetAutoSkillsTurnStart( ( stageNo + 1 ) );
		}
		else
		{
			// ターン開始時のオートスキル発動
			SetAutoSkillsTurnStart( ( stageNo + 2 ) );
		}

		// オートスキル関連でのHP更新
		updatePlayerHp( false );
		
		// At stageNo -1, HP is forced to the maximum and the number and both bars are redrawn to
		// full after the auto-skill update.
		if( stageNo == -1 )
		{
			playerData.hp = playerData.maxHp;
			playerCurrentHpNum.text = playerData.hp.ToString();
			playerData.hpPresentValue = 1.0f;
			unitHpBarUisp.fillAmount = 1.0f;
			unitHpBarRedUisp.fillAmount = 1.0f;
		}

		// Every call ends by moving to the next-stage check, whichever branch ran.
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_NEXT_STAGE_CHECK;
	}
}
