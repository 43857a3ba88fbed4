/*
 * Finds three-in-a-row groups on the 8 by 6 egg grid, picks which bomb to create and where, fires
 * placed bombs, runs the rainbow-on-rainbow sequence and plays timed bomb effects. Per-cell flag
 * arrays indexed [x][y] (x 0 to 7, y 0 to 5) carry state between methods, and pzlMas maps each
 * cell to an index into pzl, or -1 when empty. deletePuzzle2 marks matched groups and on its first
 * pass calls checkBomSet2, which measures the group with checkBom2 and passes a type and centre to
 * setBomPosition. The effect methods are coroutines that wait, spawn a SpriteStudio object under
 * eggPanel, tween the egg, then destroy the object.
 */
using System.Collections;
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// Per-frame state machine for the rainbow-on-rainbow bomb, stepped through mSeqRainbow: INIT,
	/// EGG_MOVE_INIT, EGG_MOVE, ANIME_INIT, ANIME, EGG_DELETE, END_ANIME. Each call advances at
	/// most one state, so every stage takes at least one frame, and only END_ANIME hands control
	/// back by setting mSeqPlay.
	/// </summary>
	private void rainbowRainbowBomMain () {
		switch ( mSeqRainbow) {
		case _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_INIT:
			// INIT does no work and only moves on, so the egg gathering starts on the following
			// frame.
			this.mSeqRainbow = _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_EGG_MOVE_INIT;
			break;
		case _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_EGG_MOVE_INIT:
			//エフェクトを集めるポジションのローカルpositionを取得
			int posX =(int)this.rainbowRainbowGatherPositionObj.transform.localPosition.x;
			// The coordinates are cut to whole numbers here and passed to delayEggMove, so every
			// live egg is sent to the same point.
			int posY =(int)this.rainbowRainbowGatherPositionObj.transform.localPosition.y;
			float delaySecond = 0;
			for (int y = 0; y < 6; y++) {
				for (int x = 0; x < 8; x++) {
					// Empty cells (-1) and eggs not in the live state are skipped, so eggs already
					// moving or being removed are not sent again.
					if ( this.pzlMas [x][y].pzl != -1 &&
						this.pzl [this.pzlMas [x][y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE ) {
						delaySecond = UnityEngine.Random.Range ( 0.1f, 0.5f);	// タマゴごとの遅延時間をランダムで決める
						// Each egg starts its move after its own random delay, so the eggs leave
						// one by one; eggAppearLotBase is passed on as the move's frame count.
						StartCoroutine (delayEggMove(delaySecond, this.pzlMas [x][y].pzl,posX,posY,eggAppearLotBase));
						this.pzl [this.pzlMas [x][y].pzl].eggDeleteEffectOff = true;	// タマゴの削除エフェクトをOFFにする
						this.pzl [this.pzlMas [x][y].pzl].moveDrawOff = true;			// タマゴ移動中の表示判定OFF
						// Marking the cell in checkPzlDeleteBom lets bomb eggs swept up here be
						// seen as triggered by checkBomDeletePzl2 and bomDeleteCheck.
						this.checkPzlDeleteBom[x][y] = true;
						this.pzl[this.pzlMas[x][y].pzl].bomBlockLifeDelete = 100;
						// scoreBomNum[10] counts every bomb egg swept up, while scoreBomNum[9]
						// below is raised once per run of this stage.
						if( this.pzl[ this.pzlMas[ x][ y].pzl].bomType != gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ) this.scoreBomNum[ 10 ]++;
					} // if ( this.pzlMas [x][y].pzl != -1 ) 削除
				} // x
			} // y
			this.scoreBomNum [9] ++;
			// Half a second is given for the eggs to gather before the large effect starts; the
			// random delays above reach at most 0.5 s, so the last moves begin about as this timer
			// runs out.
			this.rainbowRainbowBomTimer = 0.5f;
			this.mSeqRainbow = _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_EGG_MOVE;
			break;
		case _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_EGG_MOVE:
			// The check comes before the subtraction, so the state changes on the first frame
			// after the timer has reached zero or below.
			if (this.rainbowRainbowBomTimer <= 0 ) {
				this.mSeqRainbow = _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_ANIME_INIT;
			}
			this.rainbowRainbowBomTimer -= Time.deltaTime;
			break;
			//レインボータマゴの大爆発エフェクトの初期化
		case _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_ANIME_INIT:
			// The effect object is kept in rainbowRainbowBomParticle so the later states can poll
			// its frame and destroy it.
			this.rainbowRainbowBomParticle = (GameObject)GameObject.Instantiate ( Resources.Load ( "Quest/BombEffect/RainbowRainbowBombSpriteStudioAnime"));
			this.rainbowRainbowBomParticle.transform.parent = this.eggPanel.transform;
			this.rainbowRainbowBomParticle.transform.localPosition = new Vector3 ( 0, 0, -30);
			this.rainbowRainbowBomParticle.transform.localScale = new Vector3 ( 1, 1, 0);
			this.rainbowRainbowBomParticle.SetActive ( true);
			this.rainbowRainbowBomParticle.GetComponent<SsSprite> ().AnimFrame = 0;
			this.rainbowRainbowBomParticle.GetComponent<SsSprite> ().Play ();
			// PlayCount 1 plays the animation once, which IsAnimationFinished in END_ANIME depends
			// on.
			this.rainbowRainbowBomParticle.GetComponent<SsSprite> ().PlayCount = 1;
			//エフェクト挿入
			GameSoundManager.Instance.playSE ( GameSoundManager._SOUND_SE._SOUND_SE_RAINBOW_RAINBOW_BOM, false, false, 3);
			
			this.mSeqRainbow = _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_ANIME;
			break;
			//レインボータマゴの大爆発エフェクトの表示/非表示処理
		case _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_ANIME:
			// Frame 40 of the effect is the point where the eggs are removed and the charge
			// sparkles start; the effect keeps playing until END_ANIME sees it finish.
			if (this.rainbowRainbowBomParticle.GetComponent<SsSprite>().AnimFrame >= 40) {
				//タマゴにキラキラエフェクトをだす
				mSeqRainbow = _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_EGG_DELETE;
			}
			break;
		case _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_EGG_DELETE:
			// The marked eggs are removed at this point of the animation rather than when they
			// were first flagged.
			this.deleteCheckPuzzleDelete();
			// One charge sparkle per entry in unitData flies from the gather point, typed by that
			// unit's attribute, so every unit is charged.
			for (int i = 0; i < this.unitData.Length; i++) {
				// 属性チャージキラキラ
				this.setUnitChargeParticle (this.rainbowRainbowGatherPositionObj.transform.position.x, this.rainbowRainbowGatherPositionObj.transform.position.y, i, this.getMonsterAttributeEggType ( unitData[ i].attribute), gb2Puzzle._OPTION_TYPE._OPTION_TYPE_NONE);
			}

			this.mSeqRainbow = _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_END_ANIME;
			break;
			//レインボータマゴの大爆発エフェクトが終わったかどうかを判定し、終了していたら破壊し状態を更新
		case _SUB_SEQ_RAINBOW_RAINBOW._SUB_SEQ_RAINBOW_RAINBOW_END_ANIME:
			// The effect is polled each frame and only freed once its single play has ended.
			if (  this.rainbowRainbowBomParticle.GetComponent<SsSprite>().IsAnimationFinished()) {
				//エフェクト終了
				UnityEngine.GameObject.Destroy(this.rainbowRainbowBomParticle);	// Spritestudioのエフェクト削除
				// Clearing the field keeps no reference to the destroyed object.
				this.rainbowRainbowBomParticle = null;
				// パズル処理へ戻す
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_DELETE_ANIME_END_CHECK;
			}
			break;
		}
	}	

	/******************************************************************************/
	/**	@brief	爆発エフェクトを一定秒数後に挿入する
		@param[in] _delay		爆発エフェクトが表示されるまでの秒数
		@param[in] _egg			爆破開始位置（タマゴの番号）
		@param[in] _targetX		移動先地点のレンダリング上のX座標
		@param[in] _targetY		移動先地点のレンダリング上のY座標
		@param[in] _moveCount	移動に掛かる固定フレーム
	 */
	/******************************************************************************/
	private IEnumerator delayEggMove (float _delay,int _egg,float _targetX,float _targetY,int _moveCount) {

		// Waits the given seconds on Unity's scaled time before the move starts.
		yield return new WaitForSeconds (_delay);
		// Switches the egg into the move state toward the target point over _moveCount frames.
		this.pzl[ _egg].setMove ( _targetX, _targetY, _moveCount, gb2Puzzle._PZL_STATE._PZL_STATE_MOVE, false);

	}

	/******************************************************************************/
	/**	@brief	タマゴ群削除制御メソッド②
		@return ３つ揃っているタマゴの削除＆ボンバー設置状態が変化したらTrue
	 */
	/******************************************************************************/
	bool deletePuzzle2(bool _first) {

		// Becomes true once any group of three or more is found during the scan.
		bool erase = false;

		// Every live cell not already caught by pzlDeleteDirection is used as a starting point, so
		// one call can find and mark several separate groups.
		for( int x = 0; x < 8; ++x) {
			for( int y = 0; y < 6; ++y) {
				//空パズルだったら判定はスルー
				if( pzlMas[ x][ y].pzl != -1 &&
				   pzl[ pzlMas[ x][ y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE &&
				   !pzlDeleteDirection( x, y)) {
					// The per-start scratch flags are cleared, so checkCreateBom holds only the
					// cells newly marked for this one group when checkBomSet2 reads it.
					for( int y2 = 0; y2 < 6; ++y2) {
						for( int x2 = 0; x2 < 8; ++x2) {
							checkPzlHor[ x2][ y2] = false;
							checkPzlVar[ x2][ y2] = false;
							checkCreateBom[ x2][ y2] = false;
						}
					}
					pzlDelCountHor = 0;
					pzlDelCountVar = 0;
					// Uses the run length that deletePzlCheckHor leaves in pzlDelCountHor; at
					// least three in a row counts as a match.
					deletePzlCheckHor( x, y);
					if( pzlDelCountHor >= 3) {
						for( int y2 = 0; y2 < 6; ++y2) {
							for( int x2 = 0; x2 < 8; ++x2) {
								// Only cells not yet in checkPzlDeleteHor are marked in
								// checkCreateBom, so a row already taken by an earlier start does
								// not count again toward bomb creation.
								if( checkPzlHor[ x2][ y2] && !checkPzlDeleteHor[ x2][ y2]) {
									checkPzlDeleteHor[ x2][ y2] = true;
									checkCreateBom[ x2][ y2] = true;
								}	//		if
							}	//		x2
						}	//		y2
					}
					// The vertical check works the same way with checkPzlVar, pzlDelCountVar and
					// checkPzlDeleteVar.
					deletePzlCheckVar( x, y);
					if( pzlDelCountVar >= 3) {
						for( int y2 = 0; y2 < 6; ++y2) {
							for( int x2 = 0; x2 < 8; ++x2) {
								if( checkPzlVar[ x2][ y2] && !checkPzlDeleteVar[ x2][ y2]) {
									checkPzlDeleteVar[ x2][ y2] = true;
									checkCreateBom[ x2][ y2] = true;
								}
							}
						}
					}
					// A group counts as a match when it has at least three in either direction;
					// for example a row of 3 with a column of 2 still matches through the row.
					if( pzlDelCountHor >= 3 ||
					   pzlDelCountVar >= 3) {
						checkConnectPzlDelete();
						// Bombs are only created when _first is true; later passes just remove the
						// matches.
						if( _first) {
							checkBomSet2();
						}
						// Each group found adds one to the chain count, so two separate groups in
						// one call add two.
						addChainCount( 1);
						erase = true;
					}
				}
			}
		}

		return erase;

	}

	/******************************************************************************/
	/**	@brief	消し判定確認メソッド②
		@note	縦・横までの判定ができていない状態で作っている
		@note	パズル操作で３つ以上一連が並んでいる事に特化している
		@note	対象エリアに関数が出来るたびにcheckCreateBomをTrueにして4つ目以上を想定している
	 */
	/******************************************************************************/
	void checkBomSet2() {

		// Largest horizontal and vertical counts from checkBom2 over all marked cells;
		// getSetBomType turns these into a bomb type.
		int width = 0;	//爆弾エリア判定用に使用
		int height = 0;	//爆弾エリア判定用に使用
		// The four borders form the bounding box of the marked cells, with -1 meaning nothing seen
		// yet; borderUp keeps the largest y and borderDown the smallest.
		int borderRight = -1;	//爆弾Set位置判定用右半分に使用
		int borderLeft = -1;	//爆弾Set位置判定用左半分に使用
		int borderUp = -1;		//爆弾Set位置判定用上半分に使用
		int borderDown = -1;	//爆弾Set位置判定用下半分に使用

		for( int x = 0; x < 8; ++x) {
			for( int y = 0; y < 6; ++y) {
				// Each marked cell is measured on its own: checkPzlBom is cleared so checkBom2 can
				// walk the group again, counting only the cells in this cell's row and column.
				if (this.checkCreateBom[x][y]) {
					for( int y2 = 0; y2 < 6; ++y2) {
						for( int x2 = 0; x2 < 8; ++x2) {
							checkPzlBom [ x2] [ y2] = false;
						}
					}
					pzlDelCountHor = 0;
					pzlDelCountVar = 0;
					checkBom2 ( x, y, x, y);
Debug.Log("checkCreateBom[" + x + "][" + y + "]:pzlDelCountHor=" + pzlDelCountHor + " pzlDelCountVar=" + pzlDelCountVar);
					// Only the largest counts are kept; for a cross of a 5-long row and a 3-long
					// column the result is width 5 and height 3.
					if( width < pzlDelCountHor)
						width = pzlDelCountHor;
					if( height < pzlDelCountVar)
						height = pzlDelCountVar;
					
					//マスの位置を記憶
					if( borderRight == -1 || borderRight < x)
						borderRight = x;
					if( borderLeft == -1 || borderLeft > x)
						borderLeft = x;
					if( borderUp == -1 || borderUp < y)
						borderUp = y;
					if( borderDown == -1 || borderDown > y)
						borderDown = y;

				}
			}
		}
		gb2Puzzle._BOM_TYPE bomType = getSetBomType( width, height);
		Debug.Log( "bomType = " + bomType);

		if( bomType != gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE)
		{
			// Integer midpoint of the bounding box, rounded down; for columns 2 to 5 the centre
			// column is 3.
			int center_X = ( borderRight + borderLeft) / 2;
			int center_Y = ( borderUp + borderDown) / 2;
			// The centre is only used for a rainbow bomb; the other types choose their own cell.
			setBomPosition( bomType, center_X, center_Y);
		}

	}

	/******************************************************************************/
	/**	@brief	bomエフェクトの生成
		@param	_baseX	bom生成位置のｘ座標
		@param	_baseY	bom生成位置のｙ座標
	 */
	/******************************************************************************/
	void setCreateBomEffect( int _baseX, int _baseY) {
		// Every marked cell that still holds an egg sends an effect from its own position to the
		// bomb cell; the bomb cell itself is skipped so it does not send to itself.
		for( int x = 0; x < 8; ++x) {
			for( int y = 0; y < 6; ++y) {
				if( _baseX == x && _baseY == y) {
					continue;
				}
				if( checkCreateBom[ x][ y] && pzlMas[ x][ y].pzl != -1) {
					// The target position is read from the egg at the base cell, so that cell is
					// expected to hold an egg.
					createBomEffect( pzl[ pzlMas[ x][ y].pzl].getWorldPos().x, pzl[ pzlMas[ x][ y].pzl].getWorldPos().y, pzl[ pzlMas[ _baseX][ _baseY].pzl].getWorldPos().x, pzl[ pzlMas[ _baseX][ _baseY].pzl].getWorldPos().y, pzl[ pzlMas[ x][ y].pzl].type  );
				}
			}
		}
	}

	/******************************************************************************/
	/**	@brief	パズル操作で３つ以上一連が並んでいる判定②
		@note	一部パズル操作以外での条件もあり
		@note	bomが削除されるパズルの数もここでかんじている
		@note	bomの生成位置はcheckBomSet2()に行くとわかる...
	 */
	/******************************************************************************/
	void checkBom2( int x, int y, int checkX, int checkY) {

		// Empty cells stop the walk.
		if( pzlMas[ x][ y].pzl == -1) {
			return;
		}

		// The visited flag keeps the search from going back and forth between neighbours without
		// end.
		if( checkPzlBom[ x][ y]) {
			return;
		}
		checkPzlBom[ x][ y] = true;

		// Only cells on the starting row that are in a horizontal match are counted, so
		// pzlDelCountHor is the row length through the start cell within this group.
		if( checkPzlDeleteHor[ x][ y] &&
		   checkY == y) {
			pzlDelCountHor++;
		}

		// In the same way, only cells in the starting column that are in a vertical match add to
		// pzlDelCountVar.
		if( checkPzlDeleteVar[ x][ y] &&
		   checkX == x) {
			pzlDelCountVar++;
		}

		// The walk spreads to the four neighbours but only into cells marked in checkCreateBom, so
		// it stays inside the newly matched group.
		if( x + 1 < 8) {
			if( checkCreateBom[ x + 1][ y]) {
				checkBom2( x + 1, y, checkX, checkY);
			}
		}

		if( x - 1 >= 0) {
			if( checkCreateBom[ x - 1][y]) {
				checkBom2( x - 1, y, checkX, checkY);
			}
		}

		if( y + 1 < 6) {
			if( checkCreateBom[ x][ y + 1]) {
				checkBom2( x, y + 1, checkX, checkY);
			}
		}

		if( y - 1 >= 0) {
			if( checkCreateBom[ x][ y - 1]) {
				checkBom2( x, y - 1, checkX, checkY);
			}
		}
	}

	/******************************************************************************/
	/**	@brief	検索したbomをパズルへ配置②
		@note	パズル操作で動かしたマスに一番近いマスから確認している
		@note	パズル操作で動かしたマスがパズル削除エリアに挟まれていたら、そちらが優先
		@note	bomの生成位置はcheckBomSet2()のsetBomMasから
	 */
	void setBomPosition( gb2Puzzle._BOM_TYPE _bom, int _centerX, int _centerY) {

		//動かしたマスを中心にしてエリアを検索
		if( _bom == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR || _bom == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR) {
			// Line bombs go first to a cell that the player moved and that is part of the group;
			// the scan runs column by column, lowest y first.
			for( int x = 0; x < 8; ++x) {
				for( int y = 0; y < 6; ++y) {
					if ( checkMovePzl[x][y] && checkCreateBom[x][y]) {
						setBomMas[x][y] = _bom;
Debug.Log( "JUDGE:[" + x + "][" + y + "]=" + this.setBomMas[ x][ y]);
						setCreateBomEffect( x, y);
						return;
					}
				}
			}
			// When no moved cell is in the group, the first group cell in the same scan order
			// takes the bomb.
			for( int x3 = 0; x3 < 8; ++x3) {
				for( int y3 = 0; y3 < 6; ++y3) {
					if( checkCreateBom[ x3][ y3]) {
						setBomMas[ x3][ y3] = _bom;
Debug.Log( "JUDGE:[" + x3 + "][" + y3 + "]=" + this.setBomMas[ x3][ y3]);
						setCreateBomEffect( x3, y3);
						return;
					}
				}
			}
		} else if( _bom == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL) {
			// A special bomb is only placed on a cell where a horizontal and a vertical match
			// cross inside the group; if there is none, no bomb is placed.
			for( int x = 0; x < 8; ++x) {
				for( int y = 0; y < 6; ++y) {
					if( checkPzlDeleteHor[ x][ y] &&
					   checkPzlDeleteVar[ x][ y] &&
					   checkCreateBom[ x][ y]) {
						setBomMas[ x][ y] = _bom;
Debug.Log( "JUDGE:[" + x + "][" + y + "]=" + this.setBomMas[ x][ y]);
						setCreateBomEffect( x, y);
						return;
					}
				}
			}
		} else if ( _bom == gb2Puzzle._BOM_TYPE._BOM_TYPE_RAINBOW) {
			// A rainbow bomb prefers the bounding-box centre, then a crossing cell, then the first
			// group cell in scan order.
			if ( checkCreateBom [ _centerX ][ _centerY ] ) {
				setBomMas [ _centerX ][ _centerY ] = _bom;
Debug.Log( "JUDGE:[" + _centerX + "][" + _centerY + "]=" + this.setBomMas[ _centerX ][ _centerY ] );
				setCreateBomEffect ( _centerX, _centerY);
				return;
			}
			for( int x = 0; x < 8; ++x) {
				for( int y = 0; y < 6; ++y) {
					if( checkPzlDeleteHor[ x][ y] &&
					   checkPzlDeleteVar[ x][ y] &&
					   checkCreateBom[ x][ y]) {
						setBomMas[ x][ y] = _bom;
Debug.Log( "JUDGE:[" + x + "][" + y + "]=" + this.setBomMas[ x][ y]);
						setCreateBomEffect( x, y);
						return;
					}
				}
			}
			for( int x = 0; x < 8; ++x) {
				for( int y = 0; y < 6; ++y) {
					if( checkCreateBom[ x][ y]) {
						setBomMas[ x][ y] = _bom;
Debug.Log( "JUDGE:[" + x + "][" + y + "]=" + this.setBomMas[ x][ y]);
						setCreateBomEffect( x, y);
						return;
					}
				}
			}
		}
	}

	
	/******************************************************************************/
	/**	@brief	爆弾削除確認メソッド
		@note	表示お助け爆弾以外は止める
	 */
	/******************************************************************************/
	void checkBomDeletePzl2() {

		// Bomb eggs that are live and not yet used go off when they are flagged by bomFire, caught
		// in a line match, or marked by checkPzlDeleteBom.
		int puzzleHandle = -1;
		for( int x = 0; x < 8; ++x) {
			for( int y = 0; y < 6; ++y) {
				puzzleHandle = pzlMas[ x][ y].pzl;
				if( pzlMas[ x][ y].pzl != -1 &&
				   pzl[ puzzleHandle].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE &&
				   pzl[ puzzleHandle].bomType != gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE &&
				   checkBomUse[ x][ y] == false) {
					if( pzl[ puzzleHandle].bomFire ||
					   pzlDeleteDirection( x, y) ||checkPzlDeleteBom[ x][ y]) {
						// Marking the cell as used and clearing bomFire keeps the same bomb from
						// going off twice.
						checkBomUse[ x][ y] = true;
						pzl[ puzzleHandle].bomFire = false;
							setBomDeletePzl2( x, y, pzl[ puzzleHandle].bomType, pzl[ puzzleHandle].type, getEggDeleteEffectWaitFirst( x, y));
							// Setting x to 0 and y to -1 makes the inner loop's increment restart
							// the scan at cell (0,0), so cells already passed are checked again
							// after setBomDeletePzl2 runs; since each restart needs a new
							// checkBomUse mark, there can be at most 48 restarts.
							x = 0;
							y = -1;
						playerData.bomAttack = true;
						this.crossBomDeleteSe = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true only for an egg that is neither a bomb nor rainbow-coloured.
	/// </summary>
	private bool checkNormalPuzzle ( gb2Puzzle._BOM_TYPE _bomType, gb2Puzzle._PZL_TYPE _color) {
		// パズルが普通の見た目でなければ普通のパズルではない
		// 爆弾かどうか,見た目が普通かどうか
		if ( _bomType != gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ) {
			return false;
		}
		if ( _color == gb2Puzzle._PZL_TYPE._PZL_TYPE_RAINBOW ) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true at the first occupied cell flagged by checkPzlDeleteBom, bomFire or
	/// pzlDeleteDirection, whatever the egg's bomb type or state; empty cells are skipped.
	/// </summary>
	private bool bomDeleteCheck () {

		// 爆弾パズルが存在し爆弾パズルの削除フラグが立っていたらtrueを返す
		int puzzleHandle = -1;
		for( int y = 0; y < 6; ++y) {
			for( int x = 0; x < 8; ++x) {
				puzzleHandle = pzlMas[ x][ y].pzl;
				if( puzzleHandle != -1 ) {
					if ( this.checkPzlDeleteBom[ x][ y] || this.pzl[ puzzleHandle].bomFire || this.pzlDeleteDirection( x, y) ) {
						return true;
					}
				}
			}
		}
		return false;
	}


	/******************************************************************************/
	/**	@brief	一定秒数後にエフェクトを挿入する
		@param[in] _delay		エフェクトが表示される秒数
		@param[in] _x			エフェクトを挿入するxの座標
		@param[in] _y			エフェクトを挿入するyの座標
		@param[in] _rotate		エフェクトの回転角度
	 */
	/******************************************************************************/
	public IEnumerator setLineBombEffect(float _delay , int _x ,int _y, float _rotate) {
		
		yield return new WaitForSeconds (_delay); // 遅らせる秒数

		// The egg is looked up after the wait, so an egg that has left the cell by then gets no
		// effect.
		int egg = pzlMas[ _x][ _y].pzl;
		if ( egg != -1 ) {
			//　爆発エフェクトのゲームオブジェクトを生成
			GameObject effectObj = (GameObject)Instantiate ( this.bombEffectSpriteStudioPrefab[0]);
			// CLIP_PARTS stays enabled while the effect plays and is turned off after the final
			// wait.
			this.CLIP_PARTS.enabled = true;
			effectObj.transform.parent = this.eggPanel.transform;
			effectObj.transform.localPosition = new Vector3 ( pzl[egg].getLocalPos().x, pzl[egg].getLocalPos().y, -300.5f);
			effectObj.transform.localScale = new Vector3 ( 1, 1, 0);
			effectObj.transform.localEulerAngles = new Vector3 ( 0, 0, _rotate);
			effectObj.SetActive ( true);
			effectObj.GetComponent<SsSprite> ().AnimFrame = 0;
			effectObj.GetComponent<SsSprite> ().Play ();
			effectObj.GetComponent<SsSprite> ().PlayCount = 1;

			// 演出部分
			pzl[egg].setDepth(301);
			// The egg shrinks to 0.6 over 0.3 s, then the second tween, delayed 0.3 s, grows it to
			// 1.2, so the two run one after the other.
			iTween.ScaleTo ( this.pzl[ egg].obj, iTween.Hash ( "x", 0.6f, "y", 0.6f,"islocal", true, "time", 0.3f,"easetype", iTween.EaseType.linear));
			iTween.ScaleTo ( this.pzl[ egg].obj, iTween.Hash ( "x", 1.2f, "y", 1.2f,"islocal", true,"time", 0.3f, "delay", 0.3f,"easetype", iTween.EaseType.linear));
			// The coroutine stays alive 2.1 s to destroy the effect and turn clipping off itself.
			yield return new WaitForSeconds ( 2.1f);
			UnityEngine.GameObject.Destroy( effectObj);	// Spritestudioのエフェクト削除
			this.CLIP_PARTS.enabled = false;
		}
	}

	/******************************************************************************/
	/**	@brief	一定秒数後にエフェクトを挿入する
		@param[in] _delay		エフェクトが表示される秒数
		@param[in] _x			エフェクトを挿入するxの座標
		@param[in] _y			エフェクトを挿入するyの座標
	 */
	/******************************************************************************/
	public IEnumerator setWideBombEffect ( float _delay, int _x, int _y) {
		
		yield return new WaitForSeconds ( _delay); // 遅らせる秒数

		int egg = pzlMas[ _x][ _y].pzl;
		if ( egg != -1 ) {
			//　爆発エフェクトのゲームオブジェクトを生成
			GameObject effectObj = (GameObject)GameObject.Instantiate ( this.bombEffectSpriteStudioPrefab[1]);
			effectObj.transform.parent = this.eggPanel.transform;
			effectObj.transform.localPosition = new Vector3 ( pzl[egg].getLocalPos().x, pzl[egg].getLocalPos().y, -30f);
			effectObj.transform.localScale = new Vector3 ( 1, 1, 0);
			effectObj.SetActive ( true);
			effectObj.GetComponent<SsSprite> ().AnimFrame = 0;
			effectObj.GetComponent<SsSprite> ().Play ();
			effectObj.GetComponent<SsSprite> ().PlayCount = 1;

			// 演出部分
			pzl[egg].setDepth(31);
			// The egg shrinks to nothing over 0.4 s.
			iTween.ScaleTo ( this.pzl[ egg].obj, iTween.Hash ( "x", 0f, "y", 0f, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.linear));
			// Destroy with a delay frees the effect 2.1 s later without keeping the coroutine
			// waiting.
			UnityEngine.GameObject.Destroy( effectObj, 2.1f);
		}

	}
	/******************************************************************************/
	/**	@brief	一定秒数後にエフェクトを挿入する
		@param[in] _delay		エフェクトが表示される秒数
		@param[in] _crossEgg1	エフェクトを挿入する1つ目のタマゴの番号
		@param[in] _crossEgg2	エフェクトを挿入する2つ目のタマゴの番号
		@param[in] _rotate		エフェクトの回転角度
	 */
	/******************************************************************************/
	public IEnumerator setLineLineBombEffect(float _delay , int _crossEgg1 ,int _crossEgg2, float _rotate) {
		
		yield return new WaitForSeconds (_delay); // 遅らせる秒数

		// The effect only runs when both egg indices are above zero.
		if ( _crossEgg1 > 0 && _crossEgg2 > 0 ) {
			this.CLIP_PARTS.enabled = true;
			// 爆発エフェクトのゲームオブジェクトを生成
			GameObject effectObj1 = (GameObject)Instantiate ( Resources.Load ( "Quest/BombEffect/LineLineBombSpriteStudioAnime"));
			// Both effect objects are created hidden and only placed and shown by
			// createLineLineBomEffect, the first after 0.2 s and the second after 1.0 s.
			effectObj1.SetActive ( false);
			// Depths 300 and 302 give the two blasts and their eggs different draw depths.
			StartCoroutine ( createLineLineBomEffect ( 0.20000002f, effectObj1, _crossEgg1, _rotate, 300));

			GameObject effectObj2 = (GameObject)Instantiate ( Resources.Load ( "Quest/BombEffect/LineLineBombSpriteStudioAnime"));
			effectObj2.SetActive ( false);
			StartCoroutine ( createLineLineBomEffect ( 1.0f, effectObj2, _crossEgg2, _rotate, 302));

			//中心の描画位置取得
			float centerX = pzl[_crossEgg1].getLocalPos().x + ( pzl[_crossEgg2].getLocalPos().x - pzl[_crossEgg1].getLocalPos().x) / 2;
			float centerY = pzl[_crossEgg1].getLocalPos().y + ( pzl[_crossEgg2].getLocalPos().y - pzl[_crossEgg1].getLocalPos().y) / 2;

			//爆発率エフェクトのゲームオブジェクトを生成
			GameObject effectNumObj = (GameObject)Instantiate( Resources.Load ( "Quest/BombEffect/LineLIneBomNumSpriteStudioAnime"));
			effectNumObj.transform.parent = this.eggPanel.transform;
			effectNumObj.transform.localPosition = new Vector3 ( centerX, centerY, -305f );
			effectNumObj.transform.localScale = new Vector3 ( 1, 1, 0);
			effectNumObj.SetActive ( true);
			effectNumObj.GetComponent<SsSprite> ().AnimFrame = 0;
			effectNumObj.GetComponent<SsSprite> ().Play ();
			effectNumObj.GetComponent<SsSprite> ().PlayCount = 1;

			// After 3.1 s the number effect is freed and clipping is turned off; the two blast
			// objects destroy themselves.
			yield return new WaitForSeconds ( 3.1f);
			UnityEngine.GameObject.Destroy( effectNumObj);	// Spritestudioのエフェクト削除
			this.CLIP_PARTS.enabled = false;
		}
	}
	private IEnumerator createLineLineBomEffect ( float _delay,GameObject _obj, int _egg,float _rotate, int _depth) {
		yield return new WaitForSeconds ( _delay);

		_obj.transform.parent = this.eggPanel.transform;
		// The z value comes from the depth: depth 300 gives -300.5, and the egg is set to depth
		// 301.
		_obj.transform.localPosition = new Vector3 ( pzl[_egg].getLocalPos().x, pzl[_egg].getLocalPos().y, _depth * -1 - 0.5f);
		_obj.transform.localScale = new Vector3 ( 1, 1, 0);
		_obj.transform.localEulerAngles = new Vector3 ( 0, 0, _rotate);
		_obj.SetActive ( true);
		_obj.GetComponent<SsSprite> ().AnimFrame = 0;
		_obj.GetComponent<SsSprite> ().Play ();
		_obj.GetComponent<SsSprite> ().PlayCount = 1;

		// 演出部分
		pzl[_egg].setDepth(_depth + 1);
		// Any running tween on the egg is stopped and its sprite animation turned off before the
		// new scale tweens start.
		iTween.Stop ( this.pzl[ _egg].obj);
		this.pzl[ _egg].spriteAnimation.enabled = false;
		// The egg grows to twice its size starting after 0.2 s over 0.2 s, and a second tween
		// starting at 0.3 s brings it back to size 1.
		iTween.ScaleTo ( this.pzl[ _egg].obj, iTween.Hash ( "x", 2f, "y", 2f,"islocal", true, "time", 0.2f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo ( this.pzl[ _egg].obj, iTween.Hash ( "x", 1.0f, "y", 1.0f,"islocal", true, "time", 0.2f, "delay", 0.3f, "easetype", iTween.EaseType.linear));

		// The blast frees itself 2.1 s after it is shown, and its sound plays at the same moment.
		UnityEngine.GameObject.Destroy( _obj, 2.1f);	// Spritestudioのエフェクト削除
		GameSoundManager.Instance.playSE ( GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM_FIRE, false, false, 3);
			
	}
	/******************************************************************************/
	/**	@brief	一定秒数後にエフェクトを挿入する
		@param[in] _delay		エフェクトが表示される秒数
		@param[in] _x			エフェクトを挿入するxの座標
		@param[in] _y			エフェクトを挿入するyの座標
		@param[in] _rotate		エフェクトの回転角度
	 */
	/******************************************************************************/
	public IEnumerator setLineWideBombEffect(float _delay , int _x ,int _y, float _rotate) {
		
		yield return new WaitForSeconds ( _delay); // 遅らせる秒数

		int egg = pzlMas[ _x][ _y].pzl;
		// An empty cell at the time of the effect makes the coroutine end without spawning
		// anything.
		if ( egg != -1 ) {
			this.CLIP_PARTS.enabled = true;
			//　爆発エフェクトのゲームオブジェクトを生成
			GameObject effectObj = (GameObject)Instantiate ( Resources.Load ( "Quest/BombEffect/LineWideBombSpriteStudioAnime"));
			effectObj.transform.parent = this.eggPanel.transform;
			effectObj.transform.localPosition = new Vector3 ( pzl[egg].getLocalPos().x, pzl[egg].getLocalPos().y, -300.5f);
			effectObj.transform.localScale = new Vector3 ( 1, 1, 0);
			effectObj.transform.localEulerAngles = new Vector3 ( 0, 0, _rotate);
			effectObj.SetActive ( true);
			effectObj.GetComponent<SsSprite> ().AnimFrame = 0;
			effectObj.GetComponent<SsSprite> ().Play ();
			effectObj.GetComponent<SsSprite> ().PlayCount = 1;

			// 演出部分
			pzl[egg].setDepth(301);
			iTween.Stop ( this.pzl[ egg].obj);
			this.pzl[ egg].spriteAnimation.enabled = false;
			// The egg first shrinks to 0.6 over 0.4 s, then grows to 2.5 over bombDeleteEffectWait
			// starting at 0.4 s.
			iTween.ScaleTo ( this.pzl[ egg].obj, iTween.Hash ( "x", 0.6f, "y", 0.6f,"islocal", true, "time", 0.4f,"easetype", iTween.EaseType.linear));
			iTween.ScaleTo ( this.pzl[ egg].obj, iTween.Hash ( "x", 2.5f, "y", 2.5f,"islocal", true,"time", bombDeleteEffectWait, "delay", 0.4f,"easetype", iTween.EaseType.linear));
			// setEggAlphaTarget is started with 0.6 and a target of 0.
			StartCoroutine ( setEggAlphaTarget ( 0.6f, egg, 0f));
			//SE再生
			GameSoundManager.Instance.playSE ( GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM4, false, false, 3);			
				
			// The effect is kept 3.1 s before it is freed and clipping is turned off.
			yield return new WaitForSeconds ( 3.1f);
			UnityEngine.GameObject.Destroy( effectObj);	// Spritestudioのエフェクト削除
			this.CLIP_PARTS.enabled = false;
		}

	}
	/******************************************************************************/
	/**	@brief	一定秒数後にエフェクトを挿入する
		@param[in] _delay		エフェクトが表示される秒数
		@param[in] _x			エフェクトを挿入するxの座標
		@param[in] _y			エフェクトを挿入するyの座標
	 */
	/******************************************************************************/
	public IEnumerator setWideWideBombEffect ( float _delay, int _x, int _y) {

		yield return new WaitForSeconds ( _delay); // 遅らせる秒数

		int egg = pzlMas[ _x][ _y].pzl;
		if ( egg != -1 ) {
			// 爆発エフェクトのゲームオブジェクトを生成
			GameObject effectObj = (GameObject)Instantiate ( Resources.Load ( "Quest/BombEffect/WideWideBombSpriteStudioAnime"));
			effectObj.transform.parent = this.eggPanel.transform;
			// Drawn at z -30 with egg depth 31, the same as the single wide bomb.
			effectObj.transform.localPosition = new Vector3 ( pzl[egg].getLocalPos().x, pzl[egg].getLocalPos().y, -30f);
			effectObj.transform.localScale = new Vector3 ( 1, 1, 0);
			effectObj.SetActive ( true);
			effectObj.GetComponent<SsSprite> ().AnimFrame = 0;
			effectObj.GetComponent<SsSprite> ().Play ();
			effectObj.GetComponent<SsSprite> ().PlayCount = 1;

			// 演出部分
			pzl[egg].setDepth(31);
			iTween.Stop ( this.pzl[ egg].obj);
			this.pzl[ egg].spriteAnimation.enabled = false;
			// The egg shrinks to nothing over about 0.9 s after its current tweens and sprite
			// animation are stopped.
			iTween.ScaleTo ( this.pzl[ egg].obj, iTween.Hash ( "x", 0f, "y", 0f, "islocal", true, "time", 0.90000004f, "easetype", iTween.EaseType.linear));
			// itweenAnimeStop is started with the same duration as the shrink.
			StartCoroutine ( itweenAnimeStop ( 0.90000004f, this.pzl [ egg].obj)); // Scaleアニメ終了時にアニメを消去
			// The effect frees itself after 3.1 s, so the coroutine does not wait.
			UnityEngine.GameObject.Destroy( effectObj, 3.1f);
			GameSoundManager.Instance.playSE ( GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM5, false, false, 3);
		}
	}

	public IEnumerator setRainbowBombSubEffect ( float _delay, float _x, float _y) {
		yield return new WaitForSeconds ( _delay);

		GameObject effectObj = (GameObject)GameObject.Instantiate ( this.bombRainbowDeleteEffectPrefab);
		// The object gets no parent, so its local position is its world position, given by _x and
		// _y.
		effectObj.transform.localPosition = new Vector3 ( _x, _y, 0);
		effectObj.SetActive ( true);

		// The sub-effect frees itself 3 s after it appears.
		UnityEngine.GameObject.Destroy( effectObj, 3.0f);
	}
}
