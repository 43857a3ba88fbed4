/*
 * Works on the pzlMas cells and the pzl piece pool together. Each cell holds an index into pzl;
 * pieces are claimed with searchFreePzl and released with setNone. checkPzlHor, checkPzlVar and
 * shuffleCheck are scratch state that callers reset before counting. setInitPuzzle and
 * setShufflePuzzle rebuild the whole board, addPuzzle drops pieces into gaps, pzlChange swaps two
 * cells, and crossBomDelete turns a bomb-on-bomb swap into one combined blast.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The board helpers that the puzzle sequence (puzzleMain2, deletePuzzle2, checkShuffle,
/// dropCheckDorpPuzzle ...) calls: run search, piece state checks, placing, refilling, swapping
/// and touch lookup. The board is 8 columns (x) by 6 rows (y), pzlMas[x][y].pzl is the index of
/// the piece in the cell or -1, and row 0 is the bottom (pieces fall towards lower y).
/// </summary>
public partial class GameBattle2 : MonoBehaviour
{
	//====================================================================================================
	// 横一列に同じ種類の卵が並んでいるか（(_x,_y)から左右へたどり、checkPzlHorに印を付けてpzlDelCountHorを数える）
	private void deletePzlCheckHor(int _x, int _y)
	{
		// Adds to the running total instead of resetting it. The caller must zero pzlDelCountHor
		// and clear checkPzlHor between separate probes.
		pzlDelCountHor += countPzlLine(checkPzlHor, false, _x, _y, 1, 0);
	}

	// 縦一列に同じ種類の卵が並んでいるか（上下へたどり、checkPzlVarに印を付けてpzlDelCountVarを数える）
	private void deletePzlCheckVar(int _x, int _y)
	{
		pzlDelCountVar += countPzlLine(checkPzlVar, false, _x, _y, 0, 1);
	}

	// シャッフル判定用：shuffleCheck（入れ替えを試した盤面）の上で横一列を数える
	private void shuffleCheckHor(int _x, int _y)
	{
		pzlDelCountHor += countPzlLine(checkPzlHor, true, _x, _y, 1, 0);
	}

	// シャッフル判定用：shuffleCheck の上で縦一列を数える
	private void shuffleCheckVar(int _x, int _y)
	{
		pzlDelCountVar += countPzlLine(checkPzlVar, true, _x, _y, 0, 1);
	}

	// (_x,_y)から(_dx,_dy)の向き、次にその逆へ同じ種類の卵をたどり、_checkに印を付けたマスの数を返す
	// （_onShuffle なら pzlMas ではなく shuffleCheck の盤面の上で）
	private int countPzlLine(bool[][] _check, bool _onShuffle, int _x, int _y, int _dx, int _dy)
	{
		// When probing a trial swap, the piece is read from shuffleCheck, so the real board stays
		// untouched.
		int index = _onShuffle ? shuffleCheck[_x][_y] : pzlMas[_x][_y].pzl;
		// Empty or already-marked cells return 0. Each cell is therefore counted once, and the
		// recursion cannot bounce back into the cell it came from.
		if (index == -1 || _check[_x][_y])
		{
			return 0;
		}
		_check[_x][_y] = true;
		int count = 1;

		gb2Puzzle._PZL_TYPE type = pzl[index].type;
		// dir is 1, then -1, covering both sides of the start cell. Example: reds at x = 2, 3, 4,
		// starting at 3, mark 3, then count 1 each at 4 and 2, for a total of 3.
		for (int dir = 1; dir >= -1; dir -= 2)
		{
			int x = _x + _dx * dir;
			int y = _y + _dy * dir;
			if (x < 0 || x >= _PUZZLE_WIDTH || y < 0 || y >= _PUZZLE_HEIGHT)
			{
				continue;
			}
			int next = _onShuffle ? shuffleCheck[x][y] : pzlMas[x][y].pzl;
			// Each step compares the neighbour with this call's own cell type through
			// checkDeleteType, so the run follows whatever pairs that method accepts.
			if (next != -1 && checkDeleteType(type, pzl[next].type))
			{
				count += countPzlLine(_check, _onShuffle, x, y, _dx, _dy);
			}
		}
		return count;
	}

	//====================================================================================================
	// 卵の状態チェック（-1は卵なし）
	private bool checkPzlState(gb2Puzzle._PZL_STATE _state, int _index)
	{
		// -1 means no piece, so it is false for every state.
		if (_index == -1)
		{
			return false;
		}
		return pzl[_index].state == _state;
	}

	// 使用中の卵が全部その状態か
	private bool allCheckPzlState(gb2Puzzle._PZL_STATE _state)
	{
		for (int i = 0; i < _PUZZLE_MAX; i++)
		{
			// Unused slots are skipped, so an empty pool counts as all pieces being in the state.
			if (pzl[i].state != gb2Puzzle._PZL_STATE._PZL_STATE_NONE && pzl[i].state != _state)
			{
				return false;
			}
		}
		return true;
	}

	// その状態の卵の数
	private int allCheckPzlStateNum(gb2Puzzle._PZL_STATE _state)
	{
		int num = 0;
		for (int i = 0; i < _PUZZLE_MAX; i++)
		{
			if (pzl[i].state == _state)
			{
				num++;
			}
		}
		return num;
	}

	// 空き（未使用）の卵を探す。なければ-1
	private int searchFreePzl()
	{
		for (int i = 0; i < _PUZZLE_MAX; i++)
		{
			if (pzl[i].state == gb2Puzzle._PZL_STATE._PZL_STATE_NONE)
			{
				return i;
			}
		}
		return -1;
	}

	//====================================================================================================
	// 出現率(eggAppearLot)に従って卵の色を抽選する
	private gb2Puzzle._PZL_TYPE lotEggColor()
	{
		// Without weights (lotMax 0 or less), any type below _PZL_TYPE_DROP_MAX is drawn with
		// equal chance.
		if (lotMax <= 0)
		{
			return (gb2Puzzle._PZL_TYPE)UnityEngine.Random.Range(0, (int)gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX);
		}
		// The draw walks the weights, subtracting as it goes. Example: weights {10, 20, 30},
		// lotMax 60, draw 25. 25 is not below 10, leaving 15; 15 is below 20, so slot 1 gives
		// attribute 2.
		int lot = UnityEngine.Random.Range(0, lotMax);
		for (int i = 0; i < eggAppearLot.Length; i++)
		{
			if (lot < eggAppearLot[i])
			{
				return getMonsterAttributeEggType((monsterMasterData.MONSTER_ATTRIBUTE)(i + 1));	// slot i holds attribute i + 1
			}
			lot -= eggAppearLot[i];
		}
		// Reached when the draw passes every weight, which happens when lotMax is more than their
		// sum. The attribute of the last slot is then used.
		return getMonsterAttributeEggType((monsterMasterData.MONSTER_ATTRIBUTE)eggAppearLot.Length);
	}

	// 盤面全部に卵を置く（置いた時点で3つ並ばないように色を選ぶ）
	private void setInitPuzzle()
	{
		for (int x = 0; x < _PUZZLE_WIDTH; x++)
		{
			for (int y = 0; y < _PUZZLE_HEIGHT; y++)
			{
				// Every piece is released first, so searchFreePzl can hand out the whole pool
				// again.
				if (pzlMas[x][y].pzl != -1)
				{
					pzl[pzlMas[x][y].pzl].setNone();
					pzlMas[x][y].pzl = -1;
					pzlMas[x][y].selectNo = 0;
				}
			}
		}
		for (int x = 0; x < _PUZZLE_WIDTH; x++)
		{
			for (int y = 0; y < _PUZZLE_HEIGHT; y++)
			{
				int pzl_no = searchFreePzl();
				// If the pool runs out, the remaining cells stay empty (-1).
				if (pzl_no == -1)
				{
					return;
				}
				gb2Puzzle._PZL_TYPE type = lotEggColor();
				// 左2つ・下2つと同じ色なら引き直す
				for (int retry = 0; retry < 20 && makesRun(x, y, type); retry++)
				{
					type = lotEggColor();
				}
				pzlMas[x][y].pzl = pzl_no;
				pzlMas[x][y].selectNo = 0;
				pzl[pzl_no].setPuzzle(type, gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE, gb2Puzzle._OPTION_TYPE._OPTION_TYPE_NONE, pzlMas[x][y].x, pzlMas[x][y].y);
			}
		}
	}

	// (x,y)にtypeを置くと左か下に3つ並ぶか
	private bool makesRun(int _x, int _y, gb2Puzzle._PZL_TYPE _type)
	{
		// Left pair first, then the pair below. Empty cells never count as a match.
		if (_x >= 2 && pzlMas[_x - 1][_y].pzl != -1 && pzlMas[_x - 2][_y].pzl != -1 &&
			pzl[pzlMas[_x - 1][_y].pzl].type == _type && pzl[pzlMas[_x - 2][_y].pzl].type == _type)
		{
			return true;
		}
		if (_y >= 2 && pzlMas[_x][_y - 1].pzl != -1 && pzlMas[_x][_y - 2].pzl != -1 &&
			pzl[pzlMas[_x][_y - 1].pzl].type == _type && pzl[pzlMas[_x][_y - 2].pzl].type == _type)
		{
			return true;
		}
		return false;
	}

	// シャッフル：消さずに動かせる手がある盤面になるまで卵を置き直す
	private void setShufflePuzzle()
	{
		for (;;)
		{
			// The board is rebuilt until checkShuffle returns false, meaning at least one move
			// exists. The loop has no other exit.
			setInitPuzzle();
			if (!checkShuffle())
			{
				break;
			}
		}
	}

	// 空いたマスに新しい卵を補充する。列ごとに盤面の上から順に並べて落とす
	private void addPuzzle()
	{
		for (int x = 0; x < _PUZZLE_WIDTH; x++)
		{
			// addCount counts the gaps filled so far in this column. Each new piece starts one
			// piece height above the previous one: with two gaps they start at top.y + H and top.y
			// + 2H, so they fall in order.
			int addCount = 0;
			for (int y = 0; y < _PUZZLE_HEIGHT; y++)
			{
				if (pzlMas[x][y].pzl != -1)
				{
					continue;
				}
				int pzl_no = searchFreePzl();
				if (pzl_no == -1)
				{
					return;
				}
				gb2Puzzle._PZL_TYPE type;
				// In the first tutorial, a preset type for the cell wins over the random draw;
				// cells without a preset still draw randomly.
				if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
					tutorialEggType[x][y] != gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE)
				{
					type = tutorialEggType[x][y];
				}
				else
				{
					type = lotEggColor();
				}
				addCount++;
				float startY = pzlMas[x][_PUZZLE_HEIGHT - 1].y + _PZL_SIZE_H * addCount;
				pzlMas[x][y].pzl = pzl_no;
				pzlMas[x][y].selectNo = 0;
				// Marks the cell as receiving a moving piece, which then drops to the cell at
				// puzzleDropSpped in the drop state.
				checkMovePzl[x][y] = true;
				pzl[pzl_no].setPuzzle(type, gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE, gb2Puzzle._OPTION_TYPE._OPTION_TYPE_NONE, pzlMas[x][y].x, startY);
				pzl[pzl_no].setMove(pzlMas[x][y].x, pzlMas[x][y].y, puzzleDropSpped, gb2Puzzle._PZL_STATE._PZL_STATE_DROP, false);
			}
		}
	}

	//====================================================================================================
	// 2マスの卵を入れ替える（_move なら移動アニメ、そうでなければその場に置き直す）
	private void pzlChange(int _x1, int _y1, int _x2, int _y2, bool _move)
	{
		int pzl1 = pzlMas[_x1][_y1].pzl;
		int pzl2 = pzlMas[_x2][_y2].pzl;
		// The cell contents are swapped first, then each piece is sent to the other cell's
		// position. Either side may be empty.
		pzlMas[_x1][_y1].pzl = pzl2;
		pzlMas[_x2][_y2].pzl = pzl1;

		if (pzl2 != -1)
		{
			if (_move)
			{
				pzl[pzl2].setMove(pzlMas[_x1][_y1].x, pzlMas[_x1][_y1].y, puzzleMoveSpped, gb2Puzzle._PZL_STATE._PZL_STATE_MOVE, false);
			}
			else
			{
				// Instant placement keeps the piece's current z.
				pzl[pzl2].obj.transform.localPosition = new Vector3(pzlMas[_x1][_y1].x, pzlMas[_x1][_y1].y, pzl[pzl2].obj.transform.localPosition.z);
			}
		}
		if (pzl1 != -1)
		{
			if (_move)
			{
				// 動かした卵は手前に表示したまま移動する
				pzl[pzl1].setMove(pzlMas[_x2][_y2].x, pzlMas[_x2][_y2].y, puzzleMoveSpped, gb2Puzzle._PZL_STATE._PZL_STATE_MOVE, true);
			}
			else
			{
				pzl[pzl1].obj.transform.localPosition = new Vector3(pzlMas[_x2][_y2].x, pzlMas[_x2][_y2].y, pzl[pzl1].obj.transform.localPosition.z);
			}
		}
	}

	// タッチ位置（ワールド座標）のマス。盤面の外なら-1
	private SELECT_MAS_INDEX selectMas(float _x, float _y)
	{
		SELECT_MAS_INDEX index;
		index.indexX = -1;
		index.indexY = -1;
		// Returns the first cell, scanning x then y, whose touch rectangle holds the point. Edges
		// are inclusive, so a point on a shared edge goes to the cell scanned first.
		for (int x = 0; x < _PUZZLE_WIDTH; x++)
		{
			for (int y = 0; y < _PUZZLE_HEIGHT; y++)
			{
				if (pzlMas[x][y].touchX <= _x && _x <= pzlMas[x][y].touchX + pzlMas[x][y].touchWidth &&
					pzlMas[x][y].touchY <= _y && _y <= pzlMas[x][y].touchY + pzlMas[x][y].touchHeight)
				{
					index.indexX = x;
					index.indexY = y;
					return index;
				}
			}
		}
		return index;
	}

	//====================================================================================================
	// ボム同士を入れ替えた時：2つのボムを合わせたボムを1度に爆発させる
	private void crossBomDelete(SELECT_MAS_INDEX _pzl1, SELECT_MAS_INDEX _pzl2)
	{
		int index1 = pzlMas[_pzl1.indexX][_pzl1.indexY].pzl;
		int index2 = pzlMas[_pzl2.indexX][_pzl2.indexY].pzl;
		// If either cell is empty, nothing is flagged and no blast is set.
		if (index1 == -1 || index2 == -1)
		{
			return;
		}
		gb2Puzzle._BOM_TYPE bom1 = pzl[index1].bomType;
		gb2Puzzle._BOM_TYPE bom2 = pzl[index2].bomType;
		bool special1 = (bom1 == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL);
		bool special2 = (bom2 == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL);

		gb2Puzzle._BOM_TYPE crossType;
		// Pairs map to blasts as follows. Special with special gives the big special. Special with
		// a line gives three lines in the line's direction. Two equal lines give a double line.
		// Anything else, such as a horizontal line with a vertical one, gives the cross line.
		if (special1 && special2)
		{
			crossType = gb2Puzzle._BOM_TYPE._BOM_TYPE_BIG_SPECIAL;			// 十字＋十字
		}
		else if (special1 || special2)
		{
			// ライン＋十字：ラインの向きに3列
			gb2Puzzle._BOM_TYPE line = special1 ? bom2 : bom1;
			// Any partner that is not a horizontal line gives the vertical three-line.
			crossType = (line == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR) ?
				gb2Puzzle._BOM_TYPE._BOM_TYPE_THREE_LINE_HOR : gb2Puzzle._BOM_TYPE._BOM_TYPE_THREE_LINE_VAR;
		}
		else if (bom1 == bom2)
		{
			// 同じ向きのライン同士：その向きに2重
			crossType = (bom1 == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR) ?
				gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_DOUBLE_HOR : gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_DOUBLE_VAR;
		}
		else
		{
			crossType = gb2Puzzle._BOM_TYPE._BOM_TYPE_CROSS_LINE;			// 縦ライン＋横ライン
		}

		// 合成演出の対象の卵（動かした先が1つ目）。横に入れ替えたかどうか
		crossEgg1Index = index1;
		crossEgg2Index = index2;
		// crossEggSide is true when both cells share a row, that is, the swap was horizontal.
		crossEggSide = (_pzl1.indexY == _pzl2.indexY);

		// 合わせた2つは使用済み。動かした先で爆発させる
		checkBomUse[_pzl1.indexX][_pzl1.indexY] = true;
		checkBomUse[_pzl2.indexX][_pzl2.indexY] = true;
		checkPzlDeleteBom[_pzl1.indexX][_pzl1.indexY] = true;
		checkPzlDeleteBom[_pzl2.indexX][_pzl2.indexY] = true;
		pzl[index1].setCrossBomAnime();
		pzl[index2].setCrossBomAnime();
		// The combined blast is centred on the first cell and uses the first egg's colour.
		setBomDeletePzl2(_pzl1.indexX, _pzl1.indexY, crossType, pzl[index1].type, 0);
		playerData.bomAttack = true;
	}

	// 一定時間後に卵のアルファを変える
	private IEnumerator setEggAlphaTarget(float _delay, int _egg, float _alpha)
	{
		// The alpha is applied after the delay to whatever piece then holds index _egg.
		yield return new WaitForSeconds(_delay);
		pzl[_egg].setAlpha(_alpha);
	}
}
