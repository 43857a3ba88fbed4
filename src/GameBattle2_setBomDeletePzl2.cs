/*
 * Works out what a triggered bomb clears on the 8-column by 6-row board held in pzlMas, and works
 * through a swap that involves a rainbow piece. setBomDeletePzl2 picks a cell pattern from the
 * bomb type. In each cell it either flags a plain or already-used piece in checkPzlDeleteBom and
 * adds damage, or sets bomFire on a live bomb so it chains. It queues per-piece frame delays
 * through the setEgg*Wait helpers, starts an effect coroutine and bumps a scoreBomNum slot.
 * rainbowBomDelete marks rainbow pieces in checkBomUse, then clears or turns into bombs every
 * piece that shares the partner piece's colour.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour {

	// ================================================================
  // ===============================	ボンブ消去	
  // ================================================================

	private void setBomDeletePzl2( int x , int y , gb2Puzzle._BOM_TYPE _bomType  , gb2Puzzle._PZL_TYPE _color , int _wait ) {
		// Shared by every branch; -1 from pzlMas means the cell holds no piece, and every access
		// through pzl is guarded by that check.
		int pzlNum = -1;
		//--------------------------------------------------------------------
		// ライン
		//--------------------------------------------------------------------
		if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR ) {
			// Horizontal line: every column of row y. Cells where pzlDeleteDirection returns true
			// are not flagged, but they still get the effect colour and a delete wait.
			for( int xi=0; xi<8; xi++ ) {
				if( pzlDeleteDirection( xi , y ) == false ) {
					pzlNum = pzlMas[ xi ][ y ].pzl;
					if( pzlNum != -1 ) {
						// A plain piece, or a bomb already marked used in checkBomUse, is flagged
						// and takes one damage. An unused bomb is set to fire instead, so its own
						// blast runs as a chain.
						if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ xi ][ y ] == true ) {
							checkPzlDeleteBom[ xi ][ y ] = true;
							pzl[ pzlNum ].bomBlockLifeDelete ++ ;		// ダメージ数
						}else {
							pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
						}
					}
					Debug.Log(	"checkPzlDeleteBom[" + xi + "][" + y + "]" ) ;
				}
				setEggEffectColor[ xi ][ y ] = _color;
				// The delay grows with distance from the origin so the blast spreads outward, e.g.
				// x=2, _wait=3: column 6 gets 4+3=7 and column 2 gets 3.
				setEggDeleteWait( xi , y , Mathf.Abs( x - xi ) + _wait );					// 消すまでのまつ
			}
			scoreBomNum[0] ++;
			// エフェクトスペシャル
			StartCoroutine( setLineBombEffect( _wait * bombDeleteEffectWait , x , y , 0 ) ) ;
			playLineBomSe( _color );
		}
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR ) {
			// Vertical line: every row of column x, with the same flag, fire and damage rule as
			// the horizontal case.
			for( int yi=0; yi<6; yi++ ) {
				if( pzlDeleteDirection( x , yi ) == false ) {
					pzlNum = pzlMas[ x ][ yi ].pzl;
					if( pzlNum != -1 ) {
						if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ x ][ yi ] == true ) {
							checkPzlDeleteBom[ x ][ yi ] = true;
							pzl[ pzlNum ].bomBlockLifeDelete ++ ;		// ダメージ数
						}else {
							pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
						}
					}
					Debug.Log(	"checkPzlDeleteBom[" + x + "][" + yi + "]" ) ;
				}
				setEggEffectColor[ x ][ yi ] = _color;
				// The wait is the row distance from y plus _wait.
				setEggDeleteWait( x , yi , Mathf.Abs( y - yi ) + _wait );					// 消すまでのまつ
			}
			scoreBomNum[0] ++;
			// エフェクトスペシャル
			StartCoroutine( setLineBombEffect( _wait * bombDeleteEffectWait , x , y , 90 ) ) ;
			playLineBomSe( _color );
		}
		//--------------------------------------------------------------------
		//  特殊アイテム
		//--------------------------------------------------------------------
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL ) {
			// A 3x3 block around the origin. Cells off the board are dropped by the range test
			// below, so a corner origin covers only 4 cells.
			for( int xi=(x-1); xi<=(x+1); xi++ ) {
				for( int yi=(y-1); yi<=(y+1); yi++ ) {
					if( (0<=xi)&&(xi<8) && (0<=yi)&&(yi<6) ) {
						if( pzlDeleteDirection( xi , yi ) == false ) {
							pzlNum = pzlMas[ xi ][ yi ].pzl;
							if( pzlNum != -1 ) {
								if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ xi ][ yi ] == true ) {
									checkPzlDeleteBom[ xi ][ yi ] = true;
									pzl[ pzlNum ].bomBlockLifeDelete ++ ;		// ダメージ数
								}else {
									pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
								}
							}
							Debug.Log(	"checkPzlDeleteBom[" + xi + "][" + yi + "]" ) ;
						}
						setEggEffectColor[ xi ][ yi ] = _color;
						// Only the four diagonal cells get a wait here (_wait+4). Cells sharing
						// the origin's row or column get no entry from this branch.
						if( xi != x && yi != y )					// 縦横に隣り合ったブロックの消す時間は、縦横を先に消す
							setEggDeleteWait( xi , yi , _wait + 4 );				// 消すまでのまつ
					}
				}
			}
			// 広範囲爆弾エフェクト
			StartCoroutine( setWideBombEffect( _wait * bombDeleteEffectWait , x , y ) ) ;
			scoreBomNum[1] ++;
			playSpecialBomSe( _color );
		}
		//--------------------------------------------------------------------
		//  レインボーアイテム
		//--------------------------------------------------------------------
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_RAINBOW ) {
			// レインボー同士の合成は初めから
			gb2Puzzle._PZL_TYPE targetType;
			// 爆弾タッチならブロックカラーで
			if( setEggEffectColor[ x ][ y ] != gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE ) {
				targetType = setEggEffectColor[ x ][ y ];
			}else {
				// The integer Random.Range excludes the upper bound, so this yields colour values
				// 0 to 4.
				targetType = (gb2Puzzle._PZL_TYPE)UnityEngine.Random.Range( 0 , 5 );
			}
			Debug.Log("targetType================================" + targetType );
			for( int xi=0; xi<8; xi++ ) {
				for( int yi=0; yi<6; yi++ ) {
					if( pzlDeleteDirection( xi , yi ) == false ) {
						pzlNum = pzlMas[ xi ][ yi ].pzl;
						if( pzlNum != -1 ) {
							// This branch matches on colour only and does not look at bomType, so
							// bombs of the target colour are flagged rather than fired, and they
							// take no damage count.
							if( pzl[ pzlNum ].type == targetType ) {
								checkPzlDeleteBom[ xi ][ yi ] = true;
								setEggEffectColor[ xi ][ yi ] = targetType;
								// A flat delay of _wait+8 frames for every matched piece,
								// regardless of distance.
								setEggDeleteWait( xi , yi , _wait + 8 );
								// エフェクト
								StartCoroutine( setRainbowBombSubEffect( 0.1f * _wait + 0.8f , 
									pzl[ pzlNum ].getWorldPos().x , 
									pzl[ pzlNum ].getWorldPos().y ) ) ;
							
								Debug.Log(	"checkPzlDeleteBom[" + xi + "][" + yi + "]" ) ;
							}
						}
						// レインボー爆発エフェクト、当たったブロックを消す
						checkPzlDeleteBom[ x ][ y ] = true;
					}
				}
			}
			// Slot 2 counts rainbow detonations; the swap path in rainbowBomDelete uses the same
			// slot.
			scoreBomNum[2] ++;
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._RAINBOW_BOMB_DELETE) ;
		}
		//--------------------------------------------------------------------
		// ライン X ライン
		//--------------------------------------------------------------------
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_CROSS_LINE ) {
			// Cross: row y first, then column x. The origin cell is visited by both loops, so it
			// receives two damage increments and two delete waits.
			for( int xi=0; xi<8; xi++ ) {
				if( pzlDeleteDirection( xi , y ) == false ) {
					pzlNum = pzlMas[ xi ][ y ].pzl;
					if( pzlNum != -1 ) {
						if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ xi ][ y ] == true ) {
							checkPzlDeleteBom[ xi ][ y ] = true;
							pzl[ pzlNum ].bomBlockLifeDelete ++ ;		// ダメージ数
						}else {
							pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
						}
					}
					Debug.Log(	"checkPzlDeleteBom[" + xi + "][" + y + "]" ) ;
				}
				setEggEffectColor[ xi ][ y ] = _color;
				setEggDeleteWait( xi , y , Mathf.Abs( x - xi ) + _wait );					// 消すまでのまつ
			}
			// エフェクト横
			StartCoroutine( setLineBombEffect( _wait * bombDeleteEffectWait , x , y , 0 ) ) ;
			// The vertical arm below follows the same rules as the row.
			for( int yi=0; yi<6; yi++ ) {
				if( pzlDeleteDirection( x , yi ) == false ) {
					pzlNum = pzlMas[ x ][ yi ].pzl;
					if( pzlNum != -1 ) {
						if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ x ][ yi ] == true ) {
							checkPzlDeleteBom[ x ][ yi ] = true;
							pzl[ pzlNum ].bomBlockLifeDelete ++ ;		// ダメージ数
						}else {
							pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
						}
					}
					Debug.Log(	"checkPzlDeleteBom[" + x + "][" + yi + "]" ) ;
				}
				// The vertical arm uses keepBomSubColor at the origin when it is set, so the two
				// arms can show different colours.
				if( keepBomSubColor[ x ][ y ] == gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE ) {
					setEggEffectColor[ x ][ yi ] = _color;
				}
				else {
					setEggEffectColor[ x ][ yi ] = keepBomSubColor[ x ][ y ];
				}
				setEggDeleteWait( x , yi , Mathf.Abs( y - yi ) + _wait );					// 消すまでのまつ
			}
			// エフェクト縦
			StartCoroutine( setLineBombEffect( _wait * bombDeleteEffectWait , x , y , 90 ) ) ;
			// Slot 3 is shared by the cross and both double-line branches.
			scoreBomNum[3] += 1;
		}
		//--------------------------------------------------------------------
		// ダブルライン
		//  ライン消去エフェクト / 爆弾 / ライン消去エフェクト / ダメージ > 消去  / ライン消去エフェクト OT
		//--------------------------------------------------------------------
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_DOUBLE_HOR ) {
			// Double line: each piece takes 2 damage and gets eggDeleteNum=2, whether it is plain
			// or a bomb.
			for( int xi=0; xi<8; xi++ ) {
				if( pzlDeleteDirection( xi , y ) == false ) {
					pzlNum = pzlMas[ xi ][ y ].pzl; 
					if( pzlNum != -1 ) {
						if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ xi ][ y ] == true ) {
							checkPzlDeleteBom[ xi ][ y ] = true;
							pzl[ pzlNum ].bomBlockLifeDelete += 2 ;		// ダメージ数
						}else {
							pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
						}
						// eggDeleteNum is set on every piece in the line, including bombs that
						// were only set to fire.
						pzl[ pzlNum ].eggDeleteNum = 2;
					}
					Debug.Log(	"checkPzlDeleteBom[" + xi + "][" + y + "]" ) ;
				}
				setEggEffectColor[ xi ][ y ] = _color;
				// ライン同士合成は消さない
				if( x != xi ) {
					// Every cell except the origin queues two deletes with a charge effect between
					// them, e.g. _wait=0: delete at 4, charge at 5, delete at 8. The origin gets
					// the charge wait only.
					setEggDeleteWait( xi , y , _wait + 2 + 2 );					// 消すまでのまつ
				}
				setEggUnitChargeEffectWait( xi , y , _wait + 2 + 1 + 2 );			// チャージエフェクト後爆弾再開させる
				// ライン同士合成は消さない
				if( x != xi ) {
					setEggDeleteWait( xi , y , _wait + 2 + 4 + 2 );					// 消すまでのまつ
				}
			}
			// エフェクト
			StartCoroutine( setLineLineBombEffect( _wait * bombDeleteEffectWait , crossEgg1Index  , crossEgg2Index , 0 ) ) ;
			scoreBomNum[3] += 1;
		}
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_DOUBLE_VAR ) {
			// The vertical twin of the double line, with the same 2-damage and two-stage wait
			// pattern along column x.
			for( int yi=0; yi<6; yi++ ) {
				if( pzlDeleteDirection( x , yi ) == false ) {
					pzlNum = pzlMas[ x ][ yi ].pzl;
					if( pzlNum != -1 ) {
						if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ x ][ yi ] == true ) {
							checkPzlDeleteBom[ x ][ yi ] = true;
							pzl[ pzlNum ].bomBlockLifeDelete += 2 ;		// ダメージ数
						}else {
							pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
						}
						pzl[ pzlNum ].eggDeleteNum = 2;
					}
					Debug.Log(	"checkPzlDeleteBom[" + x + "][" + yi + "]" ) ;
				}
				// As in the cross, keepBomSubColor at the origin overrides the effect colour when
				// it is set.
				if( keepBomSubColor[ x ][ y ] == gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE ) {
					setEggEffectColor[ x ][ yi ] = _color;
				}
				else {
					setEggEffectColor[ x ][ yi ] = keepBomSubColor[ x ][ y ];
				}

				// ライン同士合成は消さない
				if( y != yi ) {
					setEggDeleteWait( x , yi , _wait + 2 + 2 );					// 2ダメージ消すまでのまつ
				}
				setEggUnitChargeEffectWait( x , yi , _wait + 2 + 1 + 2 );			// チャージエフェクト後爆弾再開させる
				// ライン同士合成は消さない
				if( y != yi ) {
					setEggDeleteWait( x , yi , _wait + 2 + 4 + 2 );					// 消すまでのまつ
				}
			}
			// エフェクト
			StartCoroutine( setLineLineBombEffect( _wait * bombDeleteEffectWait , crossEgg1Index  , crossEgg2Index ,  90 ) ) ;
			scoreBomNum[3] += 1;
		}
		//--------------------------------------------------------------------
		// ３ライン横
		//--------------------------------------------------------------------
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_THREE_LINE_HOR ) {
			// Three full rows, y-1 to y+1; rows off the board are skipped, so an origin on row 0
			// clears only two rows.
			for( int yi=(y-1); yi<=(y+1); yi++ ) {
				if( (yi<0) || (yi>=6) ) continue;
				for( int xi=0; xi<8; xi++ ) {
					if( pzlDeleteDirection( xi , yi ) == false ) {
						pzlNum = pzlMas[ xi ][ yi ].pzl;
						if( pzlNum != -1 ) {
							if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ xi ][ yi ] == true ) {
								checkPzlDeleteBom[ xi ][ yi ] = true;
								pzl[ pzlNum ].bomBlockLifeDelete += 2 ;		// ダメージ数
							}else {
								pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
							}
						}
						Debug.Log(	"checkPzlDeleteBom[" + xi + "][" + yi + "]" ) ;
					}
					setEggEffectColor[ xi ][ yi ] = _color;
					// Only cells outside both the origin row and column get a wait (_wait+2). All
					// other cells in the band get none from this branch.
					if( x != xi && y != yi )					// 縦横に隣り合ったブロックの消す時間は、縦横を先に消す
						setEggDeleteWait( xi , yi , _wait + 2 );				// 消すまでのまつ
				}
			}
			// ３ライン横
			StartCoroutine( setLineWideBombEffect( _wait * bombDeleteEffectWait , x , y , 0 ) ) ;
			scoreBomNum[5] += 1;
		}
		//--------------------------------------------------------------------
		// ３ライン縦
		//--------------------------------------------------------------------
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_THREE_LINE_VAR ) {
			// Three full columns, x-1 to x+1, clipped the same way at the left and right edges.
			for( int xi=(x-1); xi<=(x+1); xi++ )  {
				if( (xi<0) || (xi>=8) ) continue;

				for( int yi=0; yi<6; yi++ ) {
					if( pzlDeleteDirection( xi , yi ) == false ) {
						pzlNum = pzlMas[ xi ][ yi ].pzl;
						if( pzlNum != -1 ) {
							if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ xi ][ yi ] == true ) {
								checkPzlDeleteBom[ xi ][ yi ] = true;
								pzl[ pzlNum ].bomBlockLifeDelete += 2 ;		// ダメージ数
							}else {
								pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
							}
						}
						Debug.Log(	"checkPzlDeleteBom[" + xi + "][" + yi + "]" ) ;
					}
					setEggEffectColor[ xi ][ yi ] = _color;
					// The same rule applies: only cells off both the origin row and column get a
					// _wait+2 entry.
					if( x != xi && y != yi )					// 縦横に隣り合ったブロックの消す時間は、縦横を先に消す
						setEggDeleteWait( xi , yi , _wait + 2 );				// 消すまでのまつ
				}
			}
			// ３ライン縦
			StartCoroutine( setLineWideBombEffect( _wait * bombDeleteEffectWait , x , y , 90 ) ) ;
			scoreBomNum[5] += 1;
		}
		//--------------------------------------------------------------------
		//  大特殊アイテム
		//--------------------------------------------------------------------
		else if( _bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_BIG_SPECIAL) {
			// A 5x5 block with 2 damage per piece, clipped to the board.
			for( int xi=(x-2); xi<=(x+2) ; xi ++ ) {
				for( int yi=(y-2); yi<=(y+2); yi++ ) {
					if( (0<=xi)&&(xi<8) && (0<=yi)&&(yi<6) ) {
						if( pzlDeleteDirection( xi , yi ) == false ) {
							pzlNum = pzlMas[ xi ][ yi ].pzl;
							if( pzlNum != -1 ) {
								if( pzl[ pzlNum ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ||  checkBomUse[ xi ][ yi ] == true ) {
									checkPzlDeleteBom[ xi ][ yi ] = true;
									pzl[ pzlNum ].bomBlockLifeDelete += 2 ;		// ダメージ数
								}else {
									pzl[ pzlNum ].bomFire = true;			// 爆弾を爆発させる
								}
							}
							Debug.Log(	"checkPzlDeleteBom[" + xi + "][" + yi + "]" ) ;
						}
						setEggEffectColor[ xi ][ yi ] = _color;
						if( xi != x && yi != y ){					// 縦横に隣り合ったブロックの消す時間は、縦横を先に消す

							// The wait is the larger of the row and column distances plus _wait+5,
							// e.g. dx=1, dy=2, _wait=0 gives 7. Cells in the origin row or column
							// get none.
							if( Mathf.Abs( y - yi ) > Mathf.Abs( x - xi ) ) {
								setEggDeleteWait( xi , yi , Mathf.Abs( y - yi ) + _wait +  6 - 1 );				// 消すまでのまつ
							} else {
								setEggDeleteWait( xi , yi , Mathf.Abs( x - xi ) + _wait + 6 - 1 );				// 消すまでのまつ
							}

						}
					}
				}
			}
			// 広範囲爆弾エフェクト
			StartCoroutine( setWideWideBombEffect( _wait * bombDeleteEffectWait , x , y ) ) ;
			// Slot 6 counts only big special detonations.
			scoreBomNum[6] ++;
		}
	}


	// ぷよ消去待ち時間設定
	private void setEggDeleteWait( int _x ,int _y , int _wait ) {
		// Waits are appended, not replaced, so a piece hit by several blasts builds up several
		// entries. Empty cells are ignored.
		int pzlNum;
		pzlNum = pzlMas[ _x ][ _y ].pzl;
		if( pzlNum != -1 ) {
			pzl[ pzlNum ].deleteEffectWaitLists.Add( _wait );
		}
	}

	// ぷよ爆弾Ｎｏ減少待ち時間設定
	private void setEggBomNumDownWait( int _x , int _y , int _wait ) {
		// Queues a frame delay for lowering a bomb piece's number; empty cells are ignored.
		int pzlNum;
		pzlNum = pzlMas[ _x ][ _y ].pzl;
		if( pzlNum != -1 ) {
			pzl[ pzlNum ].bomNumDownWaitLists.Add( _wait );
		}
	}

	// ぷよ爆弾チャージエフェクト消すまで待ち時間設定
	private void setEggUnitChargeEffectWait( int _x , int _y , int _wait ) {
		// The same append pattern, applied to the charge effect list.
		int pzlNum;
		pzlNum = pzlMas[ _x ][ _y ].pzl;
		if( pzlNum != -1 ) {
			pzl[ pzlNum ].unitChargeEffectWaitLists.Add( _wait );
		}
	}

	/// <summary>
	/// Empties all three wait lists of the piece in the cell; an empty cell is a no-op.
	/// </summary>
	private void clearWaitLists( int _x , int _y )
	{
		int pzlNum;
		pzlNum = pzlMas[ _x ][ _y ].pzl;
		if( pzlNum != -1 ) {
			pzl[ pzlNum ].bomNumDownWaitLists.Clear();
			pzl[ pzlNum ].unitChargeEffectWaitLists.Clear();
			pzl[ pzlNum ].deleteEffectWaitLists.Clear();
		}
	}
	// ブロック消去待ち時間取得
	private int getEggDeleteEffectWaitFirst( int _x , int _y ) {
		int pzlNum;
		int firstWait = 0;
		int pzlWaitNum;
		pzlNum = pzlMas[ _x ][ _y ].pzl;
		if( pzlNum != -1 ) {
			pzlWaitNum = pzl[ pzlNum ].deleteEffectWaitLists.Count;
			if( pzlWaitNum > 0 ) {
				firstWait = pzl[ pzlNum ].deleteEffectWaitLists[0];
			}
		}
		return firstWait;
	}

	// ============================================================
	// ライン消しSE再生
	private void playLineBomSe( gb2Puzzle._PZL_TYPE _color  ) {
			// Plays the line-bomb fire sound; both single-line branches call this.
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._LINE_BOMB_DELETE_FIRE ) ;
	}

	// ============================================================
	// 範囲消しSE再生
	private void playSpecialBomSe( gb2Puzzle._PZL_TYPE _color ) {
			// Plays the range-bomb fire sound for the 3x3 special branch.
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._RANGE_BOMB_DELETE_FIRE ) ;
	}
	
  // ============================================================
  // レインボー爆弾消去 
  // ============================================================
	private void rainbowBomDelete( SELECT_MAS_INDEX pzl1 , SELECT_MAS_INDEX pzl2 ){
		// Nothing happens unless at least one of the two selected cells holds a rainbow piece.
		bool rainbow1 = checkRainbowPzl( pzl1 );
		bool rainbow2 = checkRainbowPzl( pzl2 );
		gb2Puzzle._PZL_TYPE targetType = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
		gb2Puzzle._BOM_TYPE targetBombType = gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE;
		gb2Puzzle._PZL_TYPE targetType2 = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
		gb2Puzzle._BOM_TYPE targetBombType2 = gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE;
		
		if( rainbow1 || rainbow2 ) {
			// Marking the rainbow cells as used means any blast crossing them later treats them as
			// plain pieces.
			if( rainbow1 == true )
				  checkBomUse[ pzl1.indexX ][ pzl1.indexY ] = true;
			if( rainbow2 == true )
				  checkBomUse[ pzl2.indexX ][ pzl2.indexY ] = true;
			
			// 片方だけレインボー
			if( rainbow1 == true && rainbow2 == false && pzlMas[ pzl2.indexX ][ pzl2.indexY ].pzl != -1 ){
				  targetType = pzl[ pzlMas[ pzl2.indexX ][ pzl2.indexY ].pzl ].type;
				  targetBombType = pzl[ pzlMas[ pzl2.indexX ][ pzl2.indexY ].pzl ].bomType;
			}
			else if( rainbow1 == false && rainbow2 == true && pzlMas[ pzl1.indexX ][ pzl1.indexY ].pzl != -1 ) {
				  targetType = pzl[ pzlMas[ pzl1.indexX ][ pzl1.indexY ].pzl ].type;
				  targetBombType = pzl[ pzlMas[ pzl1.indexX ][ pzl1.indexY ].pzl ].bomType;
			}
			// レインボー爆弾はこのさい関係なく爆発させる
			if( pzlMas[ pzl1.indexX ][ pzl1.indexY ].pzl != -1 ) {
				if( pzl[ pzlMas[ pzl1.indexX ][ pzl1.indexY ].pzl ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_RAINBOW )
					 checkPzlDeleteBom[ pzl1.indexX ][ pzl1.indexY ] = true;
				else
					 pzl[ pzlMas[ pzl1.indexX ][ pzl1.indexY ].pzl ].bomFire = true;
			}
			if( pzlMas[ pzl2.indexX ][ pzl2.indexY ].pzl != -1 ) {
				if( pzl[ pzlMas[ pzl2.indexX ][ pzl2.indexY ].pzl ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_RAINBOW )
					 checkPzlDeleteBom[ pzl2.indexX ][ pzl2.indexY ] = true;
				else
					 pzl[ pzlMas[ pzl2.indexX ][ pzl2.indexY ].pzl ].bomFire = true;
			}
			// レインボー消し
			if( targetBombType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ) {
				for( int xi=0; xi<8; xi++ ) {
					for( int yi=0; yi<6; yi++ ) {
						if( pzlMas[ xi ][ yi ].pzl != -1 && pzl[ pzlMas[ xi ][ yi ].pzl ].type == targetType ) {
							if( pzl[ pzlMas[ xi ][ yi ].pzl ].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE ) {
								checkPzlDeleteBom[ xi ][ yi ] = true;
							}else {
								pzl[ pzlMas[ xi ][ yi ].pzl ].bomFire = true;
							}
						}
					}
				}
				// Counts in the same slot as a rainbow that goes off through a blast.
				scoreBomNum[2] ++;
			}
			// ライン爆弾破裂
			if( targetBombType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR ) {
				for( int xi=0; xi<8; xi++ ) {
					for( int yi=0; yi<6; yi++ ) {
						if( pzlMas[ xi ][ yi ].pzl != -1 && pzl[ pzlMas[ xi ][ yi ].pzl ].type == targetType ) {
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomType = gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR;		// 横
							// bomFireSet is reset to false together with bomFire=true on each
							// converted piece.
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomLife = 0;
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomFire = true;
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomFireSet = false;
							setBomPuzzle( pzlMas[ xi ][ yi ].pzl , true  );
						}
					}
				}
				// クロス音
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM7 ) ;
				// The second sound plays 0.3 seconds after the first, layering the two.
				StartCoroutine( delaySoundSE( 0.3f ,GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM1 ) ) ;
				scoreBomNum[7] ++;
			}
			// The vertical line partner works the same way, turning every matching piece into a
			// vertical line bomb.
			if( targetBombType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR ) {
				for( int xi=0; xi<8; xi++ ) {
					for( int yi=0; yi<6; yi++ ) {
						if( pzlMas[ xi ][ yi ].pzl != -1 && pzl[ pzlMas[ xi ][ yi ].pzl ].type == targetType ) {
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomType = gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR;		// 縦
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomLife = 0;
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomFire = true;
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomFireSet = false;
							setBomPuzzle( pzlMas[ xi ][ yi ].pzl , true );
						}
					}
				}
				// クロス音
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM7 ) ;
				StartCoroutine( delaySoundSE( 0.3f ,GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM1 ) ) ;
				// Slot 7 counts rainbow plus line combinations, in either direction.
				scoreBomNum[7] ++;
			}
			// 特殊爆弾破裂
			if( targetBombType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL ) {
				for( int xi=0; xi<8; xi++ ) {
					for( int yi=0; yi<6; yi++ ) {
						if( pzlMas[ xi ][ yi ].pzl != -1 && pzl[ pzlMas[ xi ][ yi ].pzl ].type == targetType ) {
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomType = gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL;
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomLife = 0;
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomFire = true;
							pzl[ pzlMas[ xi ][ yi ].pzl ].bomFireSet = false;
							setBomPuzzle( pzlMas[ xi ][ yi ].pzl , true );
						}
					}
				}
				// クロス音
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM9 ) ;
				StartCoroutine( delaySoundSE( 0.3f ,GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM2 ) ) ;
				// Slot 8 counts rainbow plus special combinations.
				scoreBomNum[8] ++;
			}
		}
	}


	// ============================================================
	// 指定の位置が盤面内かどうか取得
	private bool puzzleGameRangeCheck( int _x , int _y ) {
		// The bounds match the 8 by 6 loops used throughout this class.
		if( ( 0 <= _x )&&( _x < 8 ) && ( 0 <= _y )&&( _y < 6 ) )	
			return true;
		return false;
	}
}
