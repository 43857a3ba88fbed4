/*
 * Decides which cells are cleared and what clearing them does. checkShuffle copies the board into
 * shuffleCheck and probes each cell with checkRainbowJudge, checkBomJudge and checkPuzzleJudge for
 * any move. deletePzl spreads through flagged matching neighbours and bomDeletePzl sweeps
 * bomb-flagged cells; both end in setPuzzleDelete, which damages blocks, charges matching units,
 * updates counters and then empties or re-arms the cell. Charge particles come from the fixed
 * effectData pool: a slot is marked active when taken and freed one second after its particle
 * stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	//虹パズルが消去されるか判定する
	bool checkRainbowJudge(int _x, int _y)
	{
		// target is reused as the probe for each neighbour in turn.
		SELECT_MAS_INDEX target;
		target.indexX = _x;
		target.indexY = _y;

		//虹パズルなのか判定
		if (!checkRainbowPzl(target))
		{
			return false;
		}

		//左
		//XとYが0未満ではない場合
		if (_x - 1 >= 0)
		{
			//対象のパズルと同じになるか？
			target.indexX = _x - 1;
			target.indexY = _y;
			// Returns true as soon as one in-board neighbour is not a block according to
			// checkBlockPzl. The literals 8 and 6 are the board width and height.
			if (!checkBlockPzl(target))
			{
				return true;
			}
		}

		//右
		//XとYが幅より大きくない場合
		if (_x + 1 < 8)
		{
			//対象のパズルと同じになるか？
			target.indexX = _x + 1;
			target.indexY = _y;
			if (!checkBlockPzl(target))
			{
				return true;
			}
		}

		//上
		//XとYが0未満ではない場合
		if (_y - 1 >= 0)
		{
			//対象のパズルと同じになるか？
			target.indexX = _x;
			target.indexY = _y - 1;
			if (!checkBlockPzl(target))
			{
				return true;
			}
		}

		//下
		//XとYが縦より大きくない場合
		if (_y + 1 < 6)
		{
			//対象のパズルと同じになるか？
			target.indexX = _x;
			target.indexY = _y + 1;
			if (!checkBlockPzl(target))
			{
				return true;
			}
		}

		//虹パズルなので、移動できない。
		pzl[pzlMas[_x][_y].pzl].isMoved = false;

		return false;
	}

	//ボムが消去されるか判定する
	bool checkBomJudge(int _x, int _y)
	{
		// target stays fixed on this cell while other moves over its neighbours. The first
		// neighbour that checkBomSkillPzl accepts decides the result.
		SELECT_MAS_INDEX target;
		target.indexX = _x;
		target.indexY = _y;

		SELECT_MAS_INDEX other;

		//左
		//XとYが0未満ではない場合
		if (_x - 1 >= 0)
		{
			//対象のパズルと入れ替えてボムなのか判定
			other.indexX = _x - 1;
			other.indexY = _y;
			if (checkBomSkillPzl(target, other))
			{
				//移動できるパズルではないので移動できるようにする
				pzl[pzlMas[target.indexX][target.indexY].pzl].isMoved = true;

				return true;
			}
		}

		//右
		//XとYが幅より大きくない場合
		if (_x + 1 < 8)
		{
			//対象のパズルと入れ替えてボムなのか判定
			other.indexX = _x + 1;
			other.indexY = _y;
			if (checkBomSkillPzl(target, other))
			{
				//移動できるパズルではないので移動できるようにする
				pzl[pzlMas[target.indexX][target.indexY].pzl].isMoved = true;

				return true;
			}
		}

		//上
		//XとYが0未満ではない場合
		if (_y - 1 >= 0)
		{
			//対象のパズルと入れ替えてボムなのか判定
			other.indexX = _x;
			other.indexY = _y - 1;
			if (checkBomSkillPzl(target, other))
			{
				//移動できるパズルではないので移動できるようにする
				pzl[pzlMas[target.indexX][target.indexY].pzl].isMoved = true;

				return true;
			}
		}

		//下
		//XとYが縦より大きくない場合
		if (_y + 1 < 6)
		{
			//対象のパズルと入れ替えてボムなのか判定
			other.indexX = _x;
			other.indexY = _y + 1;
			if (checkBomSkillPzl(target, other))
			{
				//移動できるパズルではないので移動できるようにする
				pzl[pzlMas[target.indexX][target.indexY].pzl].isMoved = true;

				return true;
			}
		}

		return false;
	}

	//2つのパズルが消去されるか判定する
	bool checkPuzzleJudge(int _x1, int _y1, int _x2, int _y2)
	{
		//パズルが存在しているかどうか
		if (shuffleCheck[_x1][_y1] == -1)
		{
			return false;
		}

		//対戦相手がパズルが存在しているかどうか
		if (shuffleCheck[_x2][_y2] == -1)
		{
			return false;
		}

		//パズルでは消えないブロックか？
		if (pzl[shuffleCheck[_x1][_y1]].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX)
		{
			return false;
		}

		//対戦相手がパズルでは消えないブロックか？
		if (pzl[shuffleCheck[_x2][_y2]].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX)
		{
			return false;
		}

		//条件パズルか？
		if (pzl[shuffleCheck[_x1][_y1]].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK)
		{
			return false;
		}

		//対戦相手が条件パズルか？
		if (pzl[shuffleCheck[_x2][_y2]].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK)
		{
			return false;
		}

		//2つのパズルを入れ替える
		int change = shuffleCheck[_x2][_y2];
		shuffleCheck[_x2][_y2] = shuffleCheck[_x1][_y1];
		shuffleCheck[_x1][_y1] = change;

		//チェック変数を初期化する
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 6; y++)
			{
				checkPzlHor[x][y] = false;
				checkPzlVar[x][y] = false;
			}
		}

		//変数を初期化
		pzlDelCountHor = 0;
		pzlDelCountVar = 0;

		//パズルが消えるかを縦と横で判定する
		shuffleCheckHor(_x1, _y1);
		shuffleCheckVar(_x1, _y1);

		//3つ以上消える場合
		if (pzlDelCountHor >= 3 || pzlDelCountVar >= 3)
		{
			Debug.Log("checkPuzzleJudge1:x1 = " + _x1 + " _y1 = " + _y1);

			//相手のパズルを移動できるようにする
			pzl[pzlMas[_x2][_y2].pzl].isMoved = true;

			return true;
		}

		//チェック変数を初期化する
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 6; y++)
			{
				checkPzlHor[x][y] = false;
				checkPzlVar[x][y] = false;
			}
		}

		//変数を初期化
		pzlDelCountHor = 0;
		pzlDelCountVar = 0;

		//パズルが消えるかを縦と横で判定する
		shuffleCheckHor(_x2, _y2);
		shuffleCheckVar(_x2, _y2);

		//3つ以上消える場合
		if (pzlDelCountHor >= 3 || pzlDelCountVar >= 3)
		{
			Debug.Log("checkPuzzleJudge2:x2 = " + _x2 + " _y2 = " + _y2);

			//パズルを移動できるようにする
			pzl[pzlMas[_x1][_y1].pzl].isMoved = true;

			return true;
		}

		//入れ替えた配列を戻す
		change = shuffleCheck[_x2][_y2];
		shuffleCheck[_x2][_y2] = shuffleCheck[_x1][_y1];
		shuffleCheck[_x1][_y1] = change;

		return false;
	}

	//シャッフルが必要かどうか
	bool checkShuffle()
	{
		// shuffleCheck is rebuilt from pzlMas on every call; checkPuzzleJudge may leave it
		// swapped, so this refresh must come before any probing.
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 6; y++)
			{
				shuffleCheck[x][y] = pzlMas[x][y].pzl;
			}
		}

		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 6; y++)
			{
				//虹パズルが消去されるか
				if (checkRainbowJudge(x, y))
				{
					// checkShuffle returns false (no reshuffle) as soon as any cell offers a move,
					// and true only after every cell on the 8x6 board and each of its four
					// neighbours has been tried without a match.
					return false;
				}

				//ボムが消去されるか
				if (checkBomJudge(x, y))
				{
					return false;
				}

				//左
				if (x - 1 >= 0)
				{
					// checkPuzzleJudge does its own empty and block checks, so only the bounds are
					// tested here.
					if (checkPuzzleJudge(x, y, x - 1, y))
					{
						return false;
					}
				}

				//右
				if (x + 1 < 8)
				{
					if (checkPuzzleJudge(x, y, x + 1, y))
					{
						return false;
					}
				}

				//上
				if (y - 1 >= 0)
				{
					if (checkPuzzleJudge(x, y, x, y - 1))
					{
						return false;
					}
				}

				//下
				if (y + 1 < 6)
				{
					if (checkPuzzleJudge(x, y, x, y + 1))
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	//パズルの削除
	void deletePzl(int x, int y)
	{
		//パズルの削除が可能な方向なのか
		if (!pzlDeleteDirection(x, y))
		{
			return;
		}

		//パズルが存在しているかどうか
		if (pzlMas[x][y].pzl == -1)
		{
			return;
		}

		// The delete flags are cleared before recursing so that a neighbour calling back into this
		// cell does not process it again.
		checkPzlDeleteHor[x][y] = false;
		checkPzlDeleteVar[x][y] = false;

		//X座標がパズルの幅に達していない時
		if (x + 1 < 8)
		{
			//削除方向が同じか
			if (pzlDeleteDirection(x + 1, y))
			{
				//消すかどうか
				if (pzlMas[x + 1][y].pzl != -1 && checkDeleteType(pzl[pzlMas[x][y].pzl].type, pzl[pzlMas[x + 1][y].pzl].type))
				{
					//生存中のパズルなら
					if (pzl[pzlMas[x + 1][y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)
					{
						//削除
						deletePzl(x + 1, y);
					}
				}
			}

			//パズルでないブロックなら
			if (pzlMas[x + 1][y].pzl != -1 && pzl[pzlMas[x + 1][y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX)
			{
				if (!checkPzlDeleteBom[x + 1][y])
				{
					//削除
					setPuzzleDelete(x + 1, y);
				}
			}
		}

		//X座標が0より小さくない時
		if (x - 1 >= 0)
		{
			//削除方向が同じか
			if (pzlDeleteDirection(x - 1, y))
			{
				//消すかどうか
				if (pzlMas[x - 1][y].pzl != -1 && checkDeleteType(pzl[pzlMas[x][y].pzl].type, pzl[pzlMas[x - 1][y].pzl].type))
				{
					//生存中のパズルなら
					if (pzl[pzlMas[x - 1][y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)
					{
						//削除
						deletePzl(x - 1, y);
					}
				}
			}

			//パズルでないブロックなら
			if (pzlMas[x - 1][y].pzl != -1 && pzl[pzlMas[x - 1][y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX)
			{
				if (!checkPzlDeleteBom[x - 1][y])
				{
					//削除
					setPuzzleDelete(x - 1, y);
				}
			}
		}

		//Y座標がパズルの縦に達していない時
		if (y + 1 < 6)
		{
			//削除方向が同じか
			if (pzlDeleteDirection(x, y + 1))
			{
				//消すかどうか
				if (pzlMas[x][y + 1].pzl != -1 && checkDeleteType(pzl[pzlMas[x][y].pzl].type, pzl[pzlMas[x][y + 1].pzl].type))
				{
					//生存中のパズルなら
					if (pzl[pzlMas[x][y + 1].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)
					{
						//削除
						deletePzl(x, y + 1);
					}
				}
			}

			//パズルでないブロックなら
			if (pzlMas[x][y + 1].pzl != -1 && pzl[pzlMas[x][y + 1].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX)
			{
				if (!checkPzlDeleteBom[x][y + 1])
				{
					//削除
					setPuzzleDelete(x, y + 1);
				}
			}
		}

		//Y座標が0より小さくない時
		if (y - 1 >= 0)
		{
			//削除方向が同じか
			if (pzlDeleteDirection(x, y - 1))
			{
				//消すかどうか
				if (pzlMas[x][y - 1].pzl != -1 && checkDeleteType(pzl[pzlMas[x][y].pzl].type, pzl[pzlMas[x][y - 1].pzl].type))
				{
					//生存中のパズルなら
					if (pzl[pzlMas[x][y - 1].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)
					{
						//削除
						deletePzl(x, y - 1);
					}
				}
			}

			//パズルでないブロックなら
			if (pzlMas[x][y - 1].pzl != -1 && pzl[pzlMas[x][y - 1].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX)
			{
				if (!checkPzlDeleteBom[x][y - 1])
				{
					//削除
					setPuzzleDelete(x, y - 1);
				}
			}
		}

		//パズルが選択された場所なら
		if (pzlMas[x][y].selectNo == 0)
		{
			//削除
			setPuzzleDelete(x, y);
			pzlDelCountDelete++;
		}
	}

	//ボムの削除
	void bomDeletePzl()
	{
		// Each bomb-flagged cell hits its four neighbouring blocks with its own
		// bomBlockLifeDelete, then deletes itself.
		for (int xs = 0; xs < 8; xs++)
		{
			for (int ys = 0; ys < 6; ys++)
			{
				// Blocks marked as bomb cells are skipped as neighbours, so a block only takes
				// this bomb's damage value when it is not itself being bombed.
				if (checkPzlDeleteBom[xs][ys])
				{
					//パズルが存在しているかどうか
					if (pzlMas[xs][ys].pzl == -1)
					{
						continue;
					}

					//X座標がパズルの幅に達していない時
					if (xs + 1 < 8)
					{
						//パズルでないブロックならかつ削除対象のブロック以外
						if (pzlMas[xs + 1][ys].pzl != -1 && pzl[pzlMas[xs + 1][ys].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX
							 && !checkPzlDeleteBom[xs + 1][ys])
						{
							//ブロックの体力削りダメージを設定
							pzl[pzlMas[xs + 1][ys].pzl].bomBlockLifeDelete = pzl[pzlMas[xs][ys].pzl].bomBlockLifeDelete;
							//削除
							setPuzzleDelete(xs + 1, ys);
						}
					}

					//X座標が0より小さくない時
					if (xs - 1 >= 0)
					{
						//パズルでないブロックならかつ削除対象のブロック以外
						if (pzlMas[xs - 1][ys].pzl != -1 && pzl[pzlMas[xs - 1][ys].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX
							 && !checkPzlDeleteBom[xs - 1][ys])
						{
							//ブロックの体力削りダメージを設定
							pzl[pzlMas[xs - 1][ys].pzl].bomBlockLifeDelete = pzl[pzlMas[xs][ys].pzl].bomBlockLifeDelete;
							//削除
							setPuzzleDelete(xs - 1, ys);
						}
					}

					//Y座標がパズルの縦に達していない時
					if (ys + 1 < 6)
					{
						//パズルでないブロックならかつ削除対象のブロック以外
						if (pzlMas[xs][ys + 1].pzl != -1 && pzl[pzlMas[xs][ys + 1].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX
							 && !checkPzlDeleteBom[xs][ys + 1])
						{
							//ブロックの体力削りダメージを設定
							pzl[pzlMas[xs][ys + 1].pzl].bomBlockLifeDelete = pzl[pzlMas[xs][ys].pzl].bomBlockLifeDelete;
							//削除
							setPuzzleDelete(xs, ys + 1);
						}
					}

					//Y座標が0より小さくない時
					if (ys - 1 >= 0)
					{
						//パズルでないブロックならかつ削除対象のブロック以外
						if (pzlMas[xs][ys - 1].pzl != -1 && pzl[pzlMas[xs][ys - 1].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX
							 && !checkPzlDeleteBom[xs][ys - 1])
						{
							//ブロックの体力削りダメージを設定
							pzl[pzlMas[xs][ys - 1].pzl].bomBlockLifeDelete = pzl[pzlMas[xs][ys].pzl].bomBlockLifeDelete;
							//削除
							setPuzzleDelete(xs, ys - 1);
						}
					}

					//削除
					setPuzzleDelete(xs, ys);
					pzlDelCountDelete++;
				}
			}
		}

		//ボム削除チェック初期化
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 6; y++)
			{
				checkPzlDeleteBom[x][y] = false;

				//パズルが存在するならば
				if (pzlMas[x][y].pzl != -1)
				{
					//ブロックの体力削りダメージ初期化
					pzl[pzlMas[x][y].pzl].bomBlockLifeDelete = 0;
				}
			}
		}
	}

	//設定した属性のユニットにチャージエフェクトを出す
	void setUnitChargeParticle(float _x, float _y, int _unit, gb2Puzzle._PZL_TYPE _attribute, gb2Puzzle._OPTION_TYPE _option = gb2Puzzle._OPTION_TYPE._OPTION_TYPE_NONE)
	{
		Debug.Log("setUnitChargeParticle");

		//空いてるエフェクトMAX
		for (int i = 0; i < _EFFECT_INS_NUM; i++)
		{
			if (effectData[i].effectState == _EFFECT_STATE._EFFECT_STATE_NONE)
			{
				effectData[i].effectState = _EFFECT_STATE._EFFECT_STATE_ACTIVE;
				GameObject eff = effectData[i].effectObj;

				//色を変える
				switch (_attribute)
				{
					case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED:
						eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(236, 98, 98, 203);
						break;
					case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE:
						eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(48, 128, 236, 203);
						break;
					case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW:
						eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(233, 216, 94, 203);
						break;
					case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN:
						eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(91, 236, 74, 203);
						break;
					case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE:
						eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(144, 67, 236, 203);
						break;
					default:
						eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(236, 98, 98, 203);
						break;
				}

				eff.SetActive(true);

				//位置
				eff.transform.localPosition = new Vector3(_x, _y, 0.0f);

				// The slot is freed in fireEffectDelete when the tween completes, after travelling
				// to the unit over puzzleDeleteEffectSpped seconds.
				iTween.MoveTo(eff, iTween.Hash("x", unitData[_unit].getWorldPos().x, "y", unitData[_unit].getWorldPos().y, "islocal", true, "time", puzzleDeleteEffectSpped, "oncomplete", "fireEffectDelete", "oncompleteparams", i + "," + _unit, "easetype", iTween.EaseType.linear, "onCompleteTarget", gameObject));

				break;
			}
		}
	}

	//卵が割れた時のパーティクル再生
	private IEnumerator setEggBreakParticle(float _time, float _x, float _y, gb2Puzzle._OPTION_TYPE _option, gb2Puzzle._PZL_TYPE _type)
	{
		// The caller passes 0.1 s, so the break effect starts just after the delete begins.
		yield return new WaitForSeconds(_time);
		// In rainbow-egg mode every egg uses the normal break effect, regardless of its option.
		if( eggAppearRainbowRainbow )
		{
			setEggBreakParticleNormal(_x, _y);
		}
		else
		{
			//デフォルトの大玉の場合
			if (_option == gb2Puzzle._OPTION_TYPE._OPTION_TYPE_RECOVER)
			{
				setEggBreakParticleRecover(_x, _y);
			}
			else if (_option == gb2Puzzle._OPTION_TYPE._OPTION_TYPE_ATTACK_PLUS)
			{
				setEggBreakParticleAttackPlus(_x, _y, _type);
			}
			else
			{
				setEggBreakParticleNormal(_x, _y);
			}
		}
	}

	private void setEggBreakParticleNormal(float _x, float _y)
	{
		// The first inactive object in the pool is reused, and Clear removes particles left from
		// its last use. When all are active, no effect plays.
		for (int i = 0; i < eggBreakParticleObj.Length; i++)
		{
			if (eggBreakParticleObj[i].activeSelf == false)
			{
				eggBreakParticleObj[i].GetComponent<ParticleSystem>().Clear(true);
				eggBreakParticleObj[i].transform.localPosition = new Vector3(_x, _y, 0.0f);
				eggBreakParticleObj[i].SetActive(true);
				break;
			}
		}
	}

	private void setEggBreakParticleRecover(float _x, float _y)
	{
		for (int i = 0; i < eggBreakRecoverParticleObj.Length; i++)
		{
			if (eggBreakRecoverParticleObj[i].activeSelf == false)
			{
				eggBreakRecoverParticleObj[i].GetComponent<ParticleSystem>().Clear(true);
				eggBreakRecoverParticleObj[i].transform.localPosition = new Vector3(_x, _y, 0.0f);
				eggBreakRecoverParticleObj[i].SetActive(true);
				break;
			}
		}
	}
	private void setEggBreakParticleAttackPlus(float _x, float _y, gb2Puzzle._PZL_TYPE _type)
	{
		// Types not listed keep the default Color (all zero), so those eggs get a transparent
		// tint.
		Color addColor;
		addColor = new Color();
		switch (_type)
		{
			// Rainbow eggs share the purple tint.
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED:     addColor = Util.convertColor(255, 103, 103, 255); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE:    addColor = Util.convertColor(66, 183, 231, 255); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN:   addColor = Util.convertColor(66, 231, 67, 255); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW:  addColor = Util.convertColor(231, 226, 66, 255); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE:  addColor = Util.convertColor(209, 103, 255, 255); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_RAINBOW: addColor = Util.convertColor(209, 103, 255, 255); break;
		}
		for (int i = 0; i < eggBreakAttackPlusParticleObj.Length; i++)
		{
			if (eggBreakAttackPlusParticleObj[i].activeSelf == false)
			{
				eggBreakAttackPlusParticleObj[i].GetComponent<ParticleSystem>().Clear(true);
				eggBreakAttackPlusParticleObj[i].transform.localPosition = new Vector3(_x, _y, 0.0f);
				// These child names must match the particle prefab hierarchy; FindChild returns
				// null otherwise and the call throws.
				eggBreakAttackPlusParticleObj[i].transform.FindChild("Ring").gameObject.GetComponent<ParticleSystem>().startColor = addColor;
				eggBreakAttackPlusParticleObj[i].transform.FindChild("SwordLight_Blurred").gameObject.GetComponent<ParticleSystem>().startColor = addColor;
				eggBreakAttackPlusParticleObj[i].transform.FindChild("SwordLight_Small").gameObject.GetComponent<ParticleSystem>().startColor = addColor;
				eggBreakAttackPlusParticleObj[i].SetActive(true);
				break;
			}
		}
	}
	//パズルの削除
	void setPuzzleDelete(int x, int y)
	{
		Debug.Log("setPuzzleDelete");

		//削除の順番用のリスト追加
		bool deleteColumnListIsExist = false;
		// Columns are recorded in first-deleted order, before the existence checks, so a column
		// counts even when its cell is empty or already dying.
		foreach (var deleteColumnListData in deleteColumnList)
		{
			// A linear scan keeps deleteColumnList free of duplicates.
			if (deleteColumnListData == x)
			{
				deleteColumnListIsExist = true;
			}
		}
		if (!deleteColumnListIsExist)
		{
			deleteColumnList.Add(x);
		}

		//パズルが存在していない場合
		if (pzlMas[x][y].pzl == -1)
		{
			return;
		}

		//生存していないパズルなら
		if (pzl[pzlMas[x][y].pzl].state != gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)
		{
			return;
		}

		//四角い穴表示
		if (pzl[pzlMas[x][y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX)
		{
			// The hole effect is shown on every hit to a block, not only the final one, using its
			// life before the hit.
			setBlockBreakEffect(pzl[pzlMas[x][y].pzl].blockLife, pzl[pzlMas[x][y].pzl].getWorldPos().x, pzl[pzlMas[x][y].pzl].getWorldPos().y);
		}

		//ブロックの体力が削れてなくなっていない場合は削除しない
		//ボムの体力削りダメージが0以上ならば
		if (pzl[pzlMas[x][y].pzl].bomBlockLifeDelete > 0)
		{
			//ブロックの体力が削れなくて消えない場合
			if (pzl[pzlMas[x][y].pzl].downBlockLife(pzl[pzlMas[x][y].pzl].bomBlockLifeDelete))
			{
				//ブロックの体力削りダメージを初期化
				pzl[pzlMas[x][y].pzl].bomBlockLifeDelete = 0;
				return;
			}

			//ブロックの体力削りダメージを初期化
			pzl[pzlMas[x][y].pzl].bomBlockLifeDelete = 0;
		}
		else
		{
			//ブロックの体力が削れなくて消えない場合
			if (pzl[pzlMas[x][y].pzl].downBlockLife(1))
			{
				return;
			}
		}

		// From here on the piece counts as deleted.
		pzl[pzlMas[x][y].pzl].setDeleteAnimeWait();

		//ユニットへのパワーチャージに関係するパズルならば
		bool delBlockHit = false;
		// Only colour eggs charge units; blocks, special blocks and rainbows skip the travelling
		// effect.
		if (pzl[pzlMas[x][y].pzl].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX &&
					pzl[pzlMas[x][y].pzl].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK &&
					pzl[pzlMas[x][y].pzl].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_RAINBOW)
		{
			if (!pzl[pzlMas[x][y].pzl].eggDeleteEffectOff)
			{
				// Units in the tutorial, sacrificing or bound are skipped. The same filter is used
				// by the charge loop below and by puzzleSpDeleteChargeEffectCreate.
				for (int i = 0; i < unitData.Length; i++)
				{
					//チュートリアルなら
					if (unitData[i].tutorialFlg)
					{
						continue;
					}
					//自己犠牲中のユニットは除外
					if (unitData[i].skillData.actionSkillSacrifice)
					{
						continue;
					}
					//チャームで敵陣に居るユニットは除外
					if (unitData[i].badStatusBindTern > 0)
					{
						continue;
					}
					//属性を持っているユニットなら
					if (equalAttribute(pzl[pzlMas[x][y].pzl].type, unitData[i].attribute) ||
						equalAttribute(pzl[pzlMas[x][y].pzl].type, unitData[i].skillData.autoAnotherAttackAttribute))
					{
						delBlockHit = true;

						setUnitChargeParticle(pzl[pzlMas[x][y].pzl].getWorldPos().x, pzl[pzlMas[x][y].pzl].getWorldPos().y, i, pzl[pzlMas[x][y].pzl].type, pzl[pzlMas[x][y].pzl].optionType);
					}
				}
			}

			//ユニットにエフェクトが当たらなかったら
			if (!delBlockHit)
			{
				gb2Puzzle._OPTION_TYPE optionType = pzl[pzlMas[x][y].pzl].optionType;

				//空いてるエフェクトMAX
				for (int i = 0; i < _EFFECT_INS_NUM; i++)
				{
					if (effectData[i].effectState == _EFFECT_STATE._EFFECT_STATE_NONE)
					{
						effectData[i].effectState = _EFFECT_STATE._EFFECT_STATE_ACTIVE;
						GameObject eff = effectData[i].effectObj;

						switch (pzl[pzlMas[x][y].pzl].type)
						{
							case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED:
								eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(236, 98, 98, 203);
								break;
							case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE:
								eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(48, 128, 236, 203);
								break;
							case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW:
								eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(233, 216, 94, 203);
								break;
							case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN:
								eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(91, 236, 74, 203);
								break;
							case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE:
								eff.GetComponent<ParticleSystem>().startColor = Util.convertColor(144, 67, 236, 203);
								break;
						}

						eff.SetActive(true);
						eff.transform.localPosition = new Vector3(pzl[pzlMas[x][y].pzl].getWorldPos().x, pzl[pzlMas[x][y].pzl].getWorldPos().y, 0.0f);

						StartCoroutine(puzzleDeleteEffectDestroy(i, 0.2f));
						break;
					}
				}
			}
		}

		//最後に敵をロックオンした位置を保管
		int tempLastLockOnEnemy = getTargetEnemy();

		//積み重ね用
		int anotherAttackEnhanceNum = 0;
		for (int i = 0; i < unitData.Length; i++)
		{
			//チュートリアルなら
			if (unitData[i].tutorialFlg)
			{
				continue;
			}
			//自己犠牲中のユニットは除外
			if (unitData[i].skillData.actionSkillSacrifice)
			{
				continue;
			}
			//チャームで敵陣に居るユニットは除外
			if (unitData[i].badStatusBindTern > 0)
			{
				continue;
			}

			bool isAnotherAttackEnhance = equalAttribute(pzl[pzlMas[x][y].pzl].type, unitData[i].skillData.autoAnotherAttackAttribute);

			if (equalAttribute(pzl[pzlMas[x][y].pzl].type, unitData[i].attribute) || isAnotherAttackEnhance)
			{
				//積み重ねで帳尻を合わすためのベースを初期化
				float addAttackPzl;

				//通常通り重ねるならば
				addAttackPzl = pzl[pzlMas[x][y].pzl].eggDeleteNum;

				//大玉の場合
				if (pzl[pzlMas[x][y].pzl].IsAttackPlusEgg())
				{
					//大玉のオプションによって、追加できる計算結果をセット
					addAttackPzl = addAttackPzl * AttackPlusOptionEggEffectRate;
					// The attack-plus effect turns on after the travel time plus the unit charge
					// particle's duration, so it appears when the particle arrives.
					StartCoroutine(setActiveDelay(puzzleDeleteEffectSpped + unitData[i].unitChargeEffect.GetComponent<ParticleSystem>().duration, unitData[i].attackPlusChargeEffect, true));
				}

				//虹卵玉の場合
				if (eggAppearRainbowRainbow)
				{
					//攻撃側なら
					if (equalAttribute(pzl[pzlMas[x][y].pzl].type, unitData[i].attribute))
					{
						// A unit whose own attribute matches goes into attackPzl; only units that
						// match through the secondary attribute go into anotherAttackPzl, never
						// both.
						unitData[i].attackPzl += addAttackPzl * RainbowRainbowScaleFactor;
					}
					//もう一方の攻撃側なら
					else if (isAnotherAttackEnhance)
					{
						unitData[i].anotherAttackPzl += addAttackPzl * RainbowRainbowScaleFactor;
					}
				}
				else if (pzl[pzlMas[x][y].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR || pzl[pzlMas[x][y].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR
					|| pzl[pzlMas[x][y].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL)
				{
					//攻撃側なら
					if (equalAttribute(pzl[pzlMas[x][y].pzl].type, unitData[i].attribute))
					{
						unitData[i].attackPzl += addAttackPzl * BomScaleFactor;
					}
					//もう一方の攻撃側なら
					else if (isAnotherAttackEnhance)
					{
						unitData[i].anotherAttackPzl += addAttackPzl * BomScaleFactor;
					}
				}
				else
				{
					//攻撃側なら
					if (equalAttribute(pzl[pzlMas[x][y].pzl].type, unitData[i].attribute))
					{
						unitData[i].attackPzl += addAttackPzl;
					}
					//もう一方の攻撃側なら
					else if (isAnotherAttackEnhance)
					{
						unitData[i].anotherAttackPzl += addAttackPzl;
					}
				}

				// Enhance and recover counts rise by one for each matching unit, not once per egg.
				if (pzl[pzlMas[x][y].pzl].getEnhance())
				{
					unitData[i].enhancePzl++;
				}
				if (pzl[pzlMas[x][y].pzl].IsRecoverEgg())
				{
					unitData[i].recoverPzl++;
				}

				StartCoroutine(setActiveDelay(puzzleDeleteEffectSpped, unitData[i].unitChargeEffect, true));

				// In multiplayer, the attack label depth effect is not played.
				if (!m_IsMultiPlay)
				{
					//一致するユニットの属性演出を遅延再生
					StartCoroutine(delaySetUnitAtkLabelDepth(puzzleDeleteEffectSpped, i));
				}
			}
		}

		//卵を消した数
		atkPzlTotal++;
		//お邪魔ブロックを消した数
		if (pzl[pzlMas[x][y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX)
		{
			ojamaBlkDeleteNum++;
		}
		//いくつ消えたか
		autoSkillEggDeleteCount(pzl[pzlMas[x][y].pzl].type, pzl[pzlMas[x][y].pzl].bomType, pzl[pzlMas[x][y].pzl].eggDeleteNum);

		turnDeleteEggCount(pzl[pzlMas[x][y].pzl].type, pzl[pzlMas[x][y].pzl].eggDeleteNum);

		puzzleSkillCheck();

		//何の玉消したか
		DELETE_EGG_INFO pzlDeleteEggInfo;
		pzlDeleteEggInfo = new DELETE_EGG_INFO();
		pzlDeleteEggInfo.type = pzl[pzlMas[x][y].pzl].type;
		pzlDeleteEggInfo.bomType = pzl[pzlMas[x][y].pzl].bomType;
		deleteEggInfoList.Add(pzlDeleteEggInfo);

		//ボムがパズルにあるなら
		pzl[pzlMas[x][y].pzl].bomType = gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE;
		//パズルのボム残り時間
		pzl[pzlMas[x][y].pzl].bomLife = 0;
		//爆発できるボムか
		pzl[pzlMas[x][y].pzl].bomFire = false;
		//爆発していいボムか
		pzl[pzlMas[x][y].pzl].bomFireSet = false;

		//卵消しエフェクト設定取り消し
		setEggEffectColor[x][y] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
		//消去時のボムを再現用を削除
		keepBomSubColor[x][y] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;

		//ボム発火待ちカウントを削除
		clearWaitLists(x, y);

		//ボムが再生されるなら
		if (setBomMas[x][y] != gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE)
		{
			//パズルにボムを再現させる
			pzl[pzlMas[x][y].pzl].bomType = setBomMas[x][y];
			Debug.Log("SET:[" + x + "][" + y + "]=" + setBomMas[x][y]);
			//パズルのボム残り時間
			pzl[pzlMas[x][y].pzl].bomLife = 0;
			//爆発できるボムか
			pzl[pzlMas[x][y].pzl].bomFire = false;
			//爆発していいボムか
			pzl[pzlMas[x][y].pzl].bomFireSet = false;
			//再現用のボムを削除
			setBomMas[x][y] = gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE;
			//ボムの連鎖用をふやす
			bombCount++;
		}
		else
		{
			//卵の割れるパーティクル再生
			StartCoroutine(setEggBreakParticle(0.1f, pzl[pzlMas[x][y].pzl].getWorldPos().x, pzl[pzlMas[x][y].pzl].getWorldPos().y, pzl[pzlMas[x][y].pzl].optionType, pzl[pzlMas[x][y].pzl].type));
			//パズルを削除
			pzlMas[x][y].pzl = -1;
			pzlMas[x][y].selectNo = 0;
		}
	}

	//パズル消しSP
	private IEnumerator puzzleSpDeleteEffectCreate(gb2Puzzle._PZL_TYPE _color, float waitTime, Vector2 pos)
	{
		yield return new WaitForSeconds(waitTime);

		// Each colour spawns its own effectObj entry at z 1; any other type spawns nothing.
		switch (_color)
		{
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED: Instantiate(effectObj[11], new Vector3(pos.x, pos.y, 1.0f), Quaternion.identity); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE: Instantiate(effectObj[12], new Vector3(pos.x, pos.y, 1.0f), Quaternion.identity); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW: Instantiate(effectObj[14], new Vector3(pos.x, pos.y, 1.0f), Quaternion.identity); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN: Instantiate(effectObj[13], new Vector3(pos.x, pos.y, 1.0f), Quaternion.identity); break;
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE: Instantiate(effectObj[15], new Vector3(pos.x, pos.y, 1.0f), Quaternion.identity); break;
		}
	}

	//パズル消しSP
	private IEnumerator puzzleSpDeleteChargeEffectCreate(gb2Puzzle._PZL_TYPE _color, float waitTime, Vector2 pos)
	{
		yield return new WaitForSeconds(waitTime);

		// The same unit filter as in setPuzzleDelete applies, but only a unit's own attribute is
		// matched here; the secondary attribute is not considered.
		for (int i = 0; i < unitData.Length; i++)
		{
			//チュートリアルなら
			if (unitData[i].tutorialFlg)
			{
				continue;
			}
			//自己犠牲中のユニットは除外
			if (unitData[i].skillData.actionSkillSacrifice)
			{
				continue;
			}
			//チャームで敵陣に居るユニットは除外
			if (unitData[i].badStatusBindTern > 0)
			{
				continue;
			}

			//属性攻撃を受けたユニットの属性
			if (equalAttribute(_color, unitData[i].attribute))
			{
				setUnitChargeParticle(pos.x, pos.y, i, _color, gb2Puzzle._OPTION_TYPE._OPTION_TYPE_NONE);
			}
		}
	}

	//ボム点滅アニメを再生する
	IEnumerator puzzleSpBomWaitAnime(int _index, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		pzl[_index].setBomWaitAnime();
	}

	//卵の状態を変更する
	IEnumerator changeEggStateTimer(int _index, gb2Puzzle._PZL_STATE _state, float waitTime)
	{
		// The state is set after the wait, whatever the piece has done in the meantime.
		yield return new WaitForSeconds(waitTime);
		pzl[_index].state = _state;
	}

	IEnumerator puzzleDeleteEffectDestroy(int effectIndex, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// The particle is stopped only if it is still playing. The slot is released through
		// setActiveDelayEffect after 1 s.
		if (effectData[effectIndex].effectObj.GetComponent<ParticleSystem>().isPlaying)
		{
			effectData[effectIndex].effectObj.GetComponent<ParticleSystem>().Stop();
		}
		StartCoroutine(setActiveDelayEffect(1.0f, effectIndex));
	}

	/// <summary>
	/// Completion callback named in setUnitChargeParticle's iTween hash; the argument is
	/// "effectIndex,unitIndex" built there, so both sides must keep the same format. A unit index
	/// of -1 skips powerChargeLight and only releases the effect slot.
	/// </summary>
	void fireEffectDelete(string indexSt)
	{
		//文字列の分解
		string[] nums;
		// Example: "3,1" gives effect slot 3 and unit 1. int.Parse throws if either part is not a
		// number.
		nums = indexSt.Split(',');
		//エフェクトIndex
		int effectIndex = int.Parse(nums[0]);
		//ユニットIndex
		int _unit = int.Parse(nums[1]);
		if (effectData[effectIndex].effectObj.GetComponent<ParticleSystem>().isPlaying)
		{
			effectData[effectIndex].effectObj.GetComponent<ParticleSystem>().Stop();
		}
		StartCoroutine(setActiveDelayEffect(1.0f, effectIndex));
		if (_unit != -1)
		{
			powerChargeLight(_unit);
		}
	}
}
