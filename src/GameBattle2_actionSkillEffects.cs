/*
 * Carries out the board and party effects of action and auto skills in the puzzle battle:
 * recolouring, bombing, enhancing, refreshing and deleting eggs, shuffling the board, and showing
 * skill banners. Most board effects follow one pattern. setTargetEggList or setBlockEggList
 * refills the shared targetEggList with pzl indices read through the pzlMas grid, and a random
 * entry is picked. A per-egg helper returns true only when it really changed that egg, so the
 * caller's counter moves only on success. Empty cells hold -1, and pzlMas is indexed
 * [column][row], with the first index running over _PUZZLE_WIDTH.
 */
using System; // System.Enum
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using UnityEngine;

using Debug = UnityEngine.Debug;

public partial class GameBattle2 : MonoBehaviour {
  /// <summary>
  /// Picks the damage source by the action skill's SkillType: the unit's own attack or magic, the
  /// whole party's summed attack or magic, or the level point itself for APPLY_ATTACK_BEHAVIOR.
  /// Both stat sources pass through getSkillParam with the level point, and any other SkillType
  /// leaves the result at 0.
  /// </summary>
  private int getActionSkillTypeDamage(gb2PlayerUnit playerUnit) {
    int retDamage = 0;

    if (playerUnit.skillData.actionSkillData.SkillType == (int)SKILL_CD.APPLY_ATTACK_NORMAL) {
      retDamage = getSkillParam( playerUnit.getAttackPower(), playerUnit.skillData.actionSkillLevelPoint);
    }
    else if (playerUnit.skillData.actionSkillData.SkillType == (int)SKILL_CD.APPLY_ATTACK_MAGIC) {
      retDamage = getSkillParam( playerUnit.getMagic(), playerUnit.skillData.actionSkillLevelPoint);
    }
    else if (playerUnit.skillData.actionSkillData.SkillType == (int)SKILL_CD.APPLY_ATTACK_BEHAVIOR) {
      retDamage = playerUnit.skillData.actionSkillLevelPoint;
    }
    else if (playerUnit.skillData.actionSkillData.SkillType == (int)SKILL_CD.APPLY_ATTACK_NORMAL_ALL) {
      retDamage = getSkillParam( getUnitTotalAttack(), playerUnit.skillData.actionSkillLevelPoint);
    }
    else if (playerUnit.skillData.actionSkillData.SkillType == (int)SKILL_CD.APPLY_ATTACK_MAGIC_ALL) {
      retDamage = getSkillParam( getUnitTotalMagic(), playerUnit.skillData.actionSkillLevelPoint);
    }

    return retDamage;
  }
  /// <summary>
  /// Overwrites the target's actionSkillAtkUp amount and its remaining turn count rather than
  /// adding to them, so a second use replaces the first.
  /// </summary>
  private void actionTurnPlusMagicPower(gb2PlayerUnit _targetUnit, int _plusMagic, int _paramUpTurn) {
    _targetUnit.skillData.actionSkillAtkUp = _plusMagic;
    _targetUnit.skillData.actionSkillAtkUpTurn = _paramUpTurn;
  }
  /// <summary>
  /// Recolours up to _num random eggs of _targetAttribute; the loop stops early once the copy is
  /// empty, so fewer than _num change when the board has fewer matching eggs.
  /// </summary>
  private void actionSkillChangeEggColor(int _targetAttribute, int _changeAttribute, int _num) {
    setTargetEggList(_targetAttribute);
    List<int> EggList = new List<int>( targetEggList );	// 移し替え可能リストが増えるのでコピー用リストに入れてカウントは消さないようにして削除も影響なし
    // i advances only when changeEggColor reports a change, so a failed pick is retried on a later
    // pass instead of being counted.
    for(int i = 0; i < _num; ) {
      if( EggList.Count <= 0 ) {
        break;
      }

      int num = UnityEngine.Random.Range(0, EggList.Count);
      if (changeEggColor(EggList[num], _targetAttribute, _changeAttribute)) {	// 引数が増えたので変更 
        EggList.RemoveAt(num);
        i++;	// 変更可能回数をカウント 
      }
    }
  }
  // ランダムに目的の色以外のプレイヤーの数値属性のたまごを目的の属性へ変える
  private void actionSkillRandomChangeEggColor(int _changeAttribute, int _exceptAttribute, int _num) {
    // Every declared attribute value starts as a candidate source colour; the barrier colour and
    // the goal colour are then dropped so neither can be picked.
    int[] values = (int[])System.Enum.GetValues(typeof(monsterMasterData.MONSTER_ATTRIBUTE));
    List<int> attributeList = new List<int>();
    for(int val=0; val<values.Length; val++ ) {
      attributeList.Add ( values[ val ] );
    }
    if (attributeList.Contains( _exceptAttribute )) {
      attributeList.Remove( _exceptAttribute );	// バリアに遮られている色削除
    }
    if (attributeList.Contains( _changeAttribute )) {
      attributeList.Remove( _changeAttribute );	// 変えたい色削除
    }
	
	// 属性毎のdrop_puzzleリストを作る
	List<List<int>> attriEggList = new List<List<int>>();
	// attriEggList is built parallel to attributeList, entry j holding the pzl indices of
	// attribute j. setTargetEggList reuses one shared list, so each result has to be copied out
	// before the next call.
	for(int j=0; j<attributeList.Count; j++) {
		setTargetEggList( attributeList[j] );
		List<int> eggList = new List<int>();
		for(int t=0; t<targetEggList.Count; t++) {
			eggList.Add( targetEggList[t] );
		}
		attriEggList.Add( eggList );
	}

    for(int i = 0; i < _num; ) {
      if( attributeList.Count <= 0 ) {
        break;
      }
      // Drawing a colour first and then an egg gives each remaining colour the same chance
      // whatever its egg count; with 10 red and 1 green egg left, green is still drawn about half
      // the time.
      int randNum = UnityEngine.Random.Range(0, attributeList.Count);
	  int attri =  attributeList[ randNum ];
	  List<int> attriEggList2 =  attriEggList[ randNum ];
	  
	  // An exhausted colour is removed from both lists at the same index so they stay aligned;
	  // without the matching RemoveAt, later draws would pair an attribute with another colour's
	  // eggs.
	  if( attriEggList2.Count <= 0 ) {
		// 指定のドロップが無ければリストから削除して次から対象外にする。
		attriEggList.RemoveAt( randNum );
        attributeList.Remove( attri );
		continue;		// こうすることで必ず抽出数分の属性が変更される。
	  }
	  
      // A successful change also removes the egg from its colour's list, so one egg is not counted
      // twice.
      int num = UnityEngine.Random.Range(0, attriEggList2.Count);
      if (changeEggColor(attriEggList2[num], attri, _changeAttribute)) {	// 引数が増えたので変更 
        attriEggList2.RemoveAt(num);
        i++;	// 変更可能回数をカウント 
      }
    }
  }
  
  // 実行した行の属性を変更する。
  private void actionSkillRowChangeEggColor(int _rowIndex, int _changeAttribute) {
    // Uses the unconditional changeEggColor overload, so every non-block egg in the row takes the
    // new colour whatever its current attribute.
    for(int i=0; i<_PUZZLE_WIDTH; i++) {
      // The index is counted from the bottom, so _rowIndex 1 selects pzlMas[i][_PUZZLE_HEIGHT-1] and
      // _rowIndex _PUZZLE_HEIGHT selects row 0. _rowIndex must be in 1.._PUZZLE_HEIGHT.
      if ( pzl[ pzlMas[ i ][ _PUZZLE_HEIGHT-_rowIndex ].pzl ].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX &&
           pzl[ pzlMas[ i ][ _PUZZLE_HEIGHT-_rowIndex ].pzl ].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK ) {	// 特殊とブロックは対象外
        changeEggColor(pzlMas[ i ][ _PUZZLE_HEIGHT-_rowIndex ].pzl, _changeAttribute);
      }
    }
  }
  // 実行した列の属性を変更する。
  private void actionSkillColumnChangeEggColor(int _columnIndex, int _changeAttribute) {
    // Same as the row version but walks one column; ordinary and special blocks keep their state.
    for(int i=0; i<_PUZZLE_HEIGHT; i++) {
      // _columnIndex is 1-based: a value of 1 selects pzlMas[0]. It must be in 1.._PUZZLE_WIDTH.
      if ( pzl[ pzlMas[ _columnIndex-1 ][ i ].pzl ].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX &&
           pzl[ pzlMas[ _columnIndex-1 ][ i ].pzl ].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK ) {	// 特殊とブロックは対象外
        changeEggColor(pzlMas[ _columnIndex-1 ][ i ].pzl, _changeAttribute);
      }
    }
  }

  /// <summary>
  /// Returns true only when the egg at _index currently has _targetAttribute and its colour-change
  /// animation was started. A -1 marks an empty slot and is rejected before pzl is indexed.
  /// </summary>
  private bool changeEggColor(int _index, int _targetAttribute, int _changeAttribute) {
    if (_index == -1) {return (false);}
    if (equalAttribute(pzl[_index].type, (monsterMasterData.MONSTER_ATTRIBUTE)_targetAttribute)) {
      pzl[_index].setColorChangeAnime(getMonsterAttributeEggType((monsterMasterData.MONSTER_ATTRIBUTE)_changeAttribute));
      return (true);
    }
    return (false);
  }
  /// <summary>
  /// Recolours whatever the current attribute is; only a -1 index is refused.
  /// </summary>
  private bool changeEggColor(int _index, int _changeAttribute) {
    if( _index == -1 ) { return(false); }
    pzl[_index].setColorChangeAnime(getMonsterAttributeEggType((monsterMasterData.MONSTER_ATTRIBUTE)_changeAttribute));
    return (true);
  }
  /// <summary>
  /// Refills the shared targetEggList in place, column by column, so earlier contents are lost;
  /// callers that need a result across another call copy it first. Empty cells are skipped before
  /// pzl is indexed.
  /// </summary>
  private void setTargetEggList(int _targetAttribute) {
    targetEggList.Clear();	// 変更可能対象drop_puzzleリスト
    for(int x=0; x<_PUZZLE_WIDTH; x++) {
      for(int y=0; y<_PUZZLE_HEIGHT; y++) {
        if (pzlMas[x][y].pzl == -1) {continue;}
        if (equalAttribute(pzl[pzlMas[x][y].pzl].type, (monsterMasterData.MONSTER_ATTRIBUTE)_targetAttribute)) {
          targetEggList.Add(pzlMas[x][y].pzl);
        }
      }
    }
  }
  
  // _num　個数　_deleteLife 上に乗っている邪魔エッグ
  private void actionSkillRefreshBlock(int _num, int _deleteLife) {
    // At or above _PUZZLE_MAX every cell is visited once. refreshBlock ignores cells that are not
    // blocks and does not check state, so this path refreshes all blocks on the board.
    if (_num >= _PUZZLE_MAX) {
      for(int y=0; y<_PUZZLE_WIDTH; y++) {	// 48個は全部
        for(int x=0; x<_PUZZLE_HEIGHT; x++) {
          // With int bounds Random.Range excludes the upper bound, so the new attribute is 1 to 5.
          int changeAttribute = UnityEngine.Random.Range(1, 6);
          refreshBlock( pzlMas[y][x].pzl, changeAttribute, _deleteLife );
        }
      }
    }
    else {
      // setBlockEggList runs on every pass so each pick sees the board's current live blocks; the
      // loop ends when none remain or _num refreshes have succeeded.
      for(int i = 0; i < _num; ) {
        setBlockEggList();
        if (targetEggList.Count <= 0) {break;}
        int num = UnityEngine.Random.Range(0, targetEggList.Count);
        int changeAttribute = UnityEngine.Random.Range(1, 6);
        if (refreshBlock(targetEggList[num], changeAttribute, _deleteLife)) {
          i++;
        }
      }
    }
  }
  /// <summary>
  /// Refreshes only ordinary and special blocks. The break effect is spawned at the block's world
  /// position using its current life, and only then does setBlockRefresh replace it with an egg of
  /// the chosen attribute, passing _deleteLife through.
  /// </summary>
  private bool refreshBlock(int _index, int _changeAttribute, int _deleteLife) {

    if (_index == -1) {return (false);}
    if (pzl[_index].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX || pzl[_index].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) {
      setBlockBreakEffect(pzl[_index].blockLife, pzl[_index].getWorldPos().x, pzl[_index].getWorldPos().y);
      pzl[_index].setBlockRefresh(getMonsterAttributeEggType((monsterMasterData.MONSTER_ATTRIBUTE)_changeAttribute), _deleteLife);
      return (true);
    }

    return (false);
  }
  /// <summary>
  /// Like setTargetEggList, but collects live blocks of either kind, again overwriting
  /// targetEggList.
  /// </summary>
  private void setBlockEggList() {
    targetEggList.Clear();
    for(int x=0; x<_PUZZLE_WIDTH; x++) {
      for(int y=0; y<_PUZZLE_HEIGHT; y++) {
        if (pzlMas[x][y].pzl == -1) {continue;}
        if (pzl[pzlMas[x][y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX || pzl[pzlMas[x][y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) {
        if (pzl[pzlMas[x][y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {
            targetEggList.Add(pzlMas[x][y].pzl);
          }
        }
      }
    }
  }
  /// <summary>
  /// Turns up to _num eggs of _targetAttribute into bombs of the kind coded by _changeBomType; a
  /// _num at or above _PUZZLE_MAX converts every matching egg that has no bomb yet.
  /// </summary>
  private void actionSkillChangeEggBom(int _targetAttribute, int _changeBomType, int _num) {
    if (_num >= _PUZZLE_MAX) {
      for(int y=0; y<_PUZZLE_WIDTH; y++) {
        for(int x=0; x<_PUZZLE_HEIGHT; x++) {
          changeEggBom(pzlMas[y][x].pzl, _targetAttribute, _changeBomType);
        }
      }
    }
    else {
      for(int i = 0; i < _num; ) {
        setTargetEggList(_targetAttribute);
        if (targetEggList.Count <= 0) {break;}
        // Stops once every matching egg already carries a bomb. changeEggBom would refuse all of
        // them, so without this check the counting loop could never reach _num.
        bool bomExist = false;
        foreach (var targetEggID in targetEggList) {
          if ((int)pzl[targetEggID].bomType == (int)gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {
              bomExist = true;
              break;
          }
        }
        if( !bomExist ) {
          break;
        }
        int num = UnityEngine.Random.Range(0, targetEggList.Count);
        if (changeEggBom(targetEggList[num], _targetAttribute, _changeBomType)) {
          i++;
        }
      }
    }
  } 
  /// <summary>
  /// Codes 1 to 4 select vertical line, horizontal line, special and rainbow bombs. Code 5 casts a
  /// random 1 to 4 straight to _BOM_TYPE, so the kinds it yields follow that enum's numeric values.
  /// Any other code, an egg that already has a bomb, an empty slot or a colour mismatch returns
  /// false.
  /// </summary>
  private bool changeEggBom(int _index, int _targetAttribute, int _changeBomType) {
    if (_index == -1) {return (false);}
    if ((int)pzl[_index].bomType != (int)gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {return (false);}
    
    if (equalAttribute(pzl[_index].type, (monsterMasterData.MONSTER_ATTRIBUTE)_targetAttribute)) {
      if (_changeBomType == 1) {
        pzl[_index].setBomChangeAnime(gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR);
        return (true);
      }
      else if (_changeBomType == 2) {
        pzl[_index].setBomChangeAnime(gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR);
        return (true);
      }
      else if (_changeBomType == 3) {
        pzl[_index].setBomChangeAnime(gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL);
        return (true);
      }
      else if (_changeBomType == 4) {
        pzl[_index].setBomChangeAnime(gb2Puzzle._BOM_TYPE._BOM_TYPE_RAINBOW);
        return (true);
      }
      else if (_changeBomType == 5) {
        int randomBomType = UnityEngine.Random.Range(1, 5);
        if (1 <= randomBomType && randomBomType <= 4) {
          pzl[_index].setBomChangeAnime((gb2Puzzle._BOM_TYPE)randomBomType);
          return (true);
        }
      }
    }
    return (false);
  }
  /// <summary>
  /// Marks up to _num random eggs of _targetAttribute as enhanced, or every matching egg once _num
  /// reaches _PUZZLE_MAX; the list is rebuilt on each pass and only successful calls count.
  /// </summary>
  private void actionSkillEnhanceEgg(int _targetAttribute, int _num) {
    if (_num >= _PUZZLE_MAX) {
      for(int y=0; y<_PUZZLE_WIDTH; y++) {
        for(int x=0; x<_PUZZLE_HEIGHT; x++) {
          enhanceEgg(pzlMas[y][x].pzl, _targetAttribute);
        }
      }
    }
    else {
      for(int i = 0; i < _num; ) {
        setTargetEggList(_targetAttribute);
        if (targetEggList.Count <= 0) {break;}
        int num = UnityEngine.Random.Range(0, targetEggList.Count);
        if (enhanceEgg(targetEggList[num], _targetAttribute)) {
          i++;
        }
      }
    }
  }
  private bool enhanceEgg(int _index, int _targetAttribute) {
    if (_index == -1) {return (false);}
    if (equalAttribute(pzl[_index].type, (monsterMasterData.MONSTER_ATTRIBUTE)_targetAttribute)) {
      pzl[_index].setEnhanceAnime();
      return (true);
    }
    return (false);
  }

  /// <summary>
  /// Draws from 1 to 5 until the value differs from _attribute. With _attribute 3, a draw of 3 is
  /// discarded and a following 5 is returned; an _attribute outside 1 to 5 is never hit, so the
  /// first draw is kept.
  /// </summary>
  private int getRandomAttribute(int _attribute) {
    int retAttribute = 0;
    while (true) {
      int randomAttribute = UnityEngine.Random.Range(1, 6);
      if (randomAttribute != _attribute) {
        retAttribute = randomAttribute;
        break;
      }
    }

    return (retAttribute);
  }
  /// <summary>
  /// Starts the selected unit's action-skill attack only when its attack value is positive and
  /// getAttackEnemyTarget finds an enemy (-1 means none). Critical is cleared before the effect
  /// coroutine starts with no delay and the skill's attribute, and the unit then enters the attack
  /// state.
  /// </summary>
  private void setActionSkillAttack() {
    if (unitData[skillSelectUnit].skillData.actionSkillAttack > 0) {
      int damageEnemy = getAttackEnemyTarget();
      if (damageEnemy != -1) {
        unitData[skillSelectUnit].critical = false;
        StartCoroutine(attackEffect(skillSelectUnit, damageEnemy, 0.0f, _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ACTION_SKILL, (monsterMasterData.MONSTER_ATTRIBUTE)unitData[skillSelectUnit].skillData.actionSkillAttackAttribute));
        unitData[skillSelectUnit].state = gb2PlayerUnit._UNIT_STATE._UNIT_STATE_ATTACK;
      }
    }
  }
  /// <summary>
  /// Counts occupied cells whose egg matches _attribute, skipping -1 cells before pzl is indexed.
  /// </summary>
  private int getEggColorNum(int _attribute) {
    int eggNum = 0;
    for(int y=0; y<_PUZZLE_WIDTH; y++) {
      for(int x=0; x<_PUZZLE_HEIGHT; x++) {
        if (pzlMas[y][x].pzl != -1) {
          if (equalAttribute(pzl[pzlMas[y][x].pzl].type, (monsterMasterData.MONSTER_ATTRIBUTE)_attribute)) {
            eggNum++;
          }
        }
      }
    }
    return (eggNum);
  }
  /// <summary>
  /// Whenever checkAttakTargetEnemy returns false, the first enemy is made the target and its
  /// target animation plays, while other enemies are cleared; the check is repeated for each enemy.
  /// Every enemy's message component also gets its list index as text for taps and long taps.
  /// </summary>
  public void enemyTargetChange() {
    for(int i=0; i<enemyList.Count; i++) {
      if (!checkAttakTargetEnemy()) {
        if (i == 0) {
          enemyList[i].changeTarget(true);
          changeTargetAnim(i);
        } else {
          enemyList[i].changeTarget(false);
        }
      }
      var enemy = enemyList[i];
      var statusObj = enemy.obj.GetComponent<ObjSendMessage>();
      statusObj.sendParam = "" + i;	// ロングタップ時の返し値に入れればいちいち設定しなくていい。
      statusObj.longTapSendParam = i.ToString();
    }
  }
  /// <summary>
  /// Records each bomb kind and each block type with its life, then empties the whole grid and lets
  /// setShufflePuzzle fill it. The same numbers of bombs and blocks are then put back on random
  /// cells, so the counts survive the shuffle but positions change. A bomb takes the colour of the
  /// egg it lands on.
  /// </summary>
  private void boardShuffle() {
    shuffleBomInfoList.Clear();
    shuffleBlockInfoList.Clear();
    for(int x=0; x<_PUZZLE_WIDTH; x++) {
      for(int y=0; y<_PUZZLE_HEIGHT; y++) {
        if (pzlMas[x][y].pzl != -1) {
          if ((int)pzl[pzlMas[x][y].pzl].bomType != (int)gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {
            SHUFFLE_BOM_INFO bomInfo = new SHUFFLE_BOM_INFO();
            bomInfo.type = pzl[pzlMas[x][y].pzl].type;
            bomInfo.bomType = pzl[pzlMas[x][y].pzl].bomType;
            shuffleBomInfoList.Add(bomInfo);
          }
          if (pzl[pzlMas[x][y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX || pzl[pzlMas[x][y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) {
            SHUFFLE_BLOCK_INFO blockInfo = new SHUFFLE_BLOCK_INFO();
            blockInfo.type = pzl[pzlMas[x][y].pzl].type;
            blockInfo.life = pzl[pzlMas[x][y].pzl].blockLife;
            shuffleBlockInfoList.Add(blockInfo);
          }
          // The egg is reset and its cell vacated, so the grid is entirely empty before
          // setShufflePuzzle runs.
          pzl[pzlMas[x][y].pzl].setNone();
          pzlMas[x][y].pzl = -1;
          pzlMas[x][y].selectNo = 0;
        }
      }
    }
    setShufflePuzzle();

    // Random cells are drawn until each saved bomb has an occupied cell without a bomb; entries
    // are taken from the end of the list, and each new bomb starts with zero life and no fire
    // flags.
    while (true) {
      if (shuffleBomInfoList.Count <= 0) {break;}
      int randomCol = UnityEngine.Random.Range(0, _PUZZLE_WIDTH);
      int randomRow = UnityEngine.Random.Range(0, _PUZZLE_HEIGHT);
      if (pzlMas[randomCol][randomRow].pzl != -1) {
        if ((int)pzl[pzlMas[randomCol][randomRow].pzl].bomType == (int)gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {
          pzl[pzlMas[randomCol][randomRow].pzl].bomType = shuffleBomInfoList[shuffleBomInfoList.Count-1].bomType;
          pzl[pzlMas[randomCol][randomRow].pzl].bomLife = 0;
          pzl[pzlMas[randomCol][randomRow].pzl].bomFire = false;
          pzl[pzlMas[randomCol][randomRow].pzl].bomFireSet = false;
          setBomPuzzle(pzlMas[randomCol][randomRow].pzl, false);
          shuffleBomInfoList.RemoveAt(shuffleBomInfoList.Count-1);
        }
      }
    }
    // Blocks go back only onto occupied cells holding neither a bomb nor a block. A special block
    // is restored as special, and an ordinary block is restored with its saved life.
    while (true) {
      if (shuffleBlockInfoList.Count <= 0) {break;}
      int randomCol = UnityEngine.Random.Range(0, _PUZZLE_WIDTH);
      int randomRow = UnityEngine.Random.Range(0, _PUZZLE_HEIGHT);
      if (pzlMas[randomCol][randomRow].pzl != -1) {
        if ((int)pzl[pzlMas[randomCol][randomRow].pzl].bomType == (int)gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {
          if (pzl[pzlMas[randomCol][randomRow].pzl].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX &&
              pzl[pzlMas[randomCol][randomRow].pzl].type != gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) {
            if (shuffleBlockInfoList[shuffleBlockInfoList.Count-1].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) {
              pzl[pzlMas[randomCol][randomRow].pzl].setPuzzleSpecialBlock();
            } else {
              pzl[pzlMas[randomCol][randomRow].pzl].setPuzzleBlock(shuffleBlockInfoList[shuffleBlockInfoList.Count-1].life);
            }
            shuffleBlockInfoList.RemoveAt(shuffleBlockInfoList.Count-1);
          }
        }
      }
    }
  }
  /// <summary>
  /// Sends every live egg toward the gather object's local position, truncated to whole units. Each
  /// egg gets its own random delay of 0.1 to 0.5 seconds, so the moves are staggered.
  /// </summary>
  private void setShuffleMoveStart() {
    int x = (int)rainbowRainbowGatherPositionObj.transform.localPosition.x;
    int y = (int)rainbowRainbowGatherPositionObj.transform.localPosition.y;
    for (int Col=0; Col<_PUZZLE_HEIGHT; Col++) {
      for (int Row=0; Row<_PUZZLE_WIDTH; Row++) {
        if (pzlMas[Row][Col].pzl != -1) {
          if (pzl[pzlMas[Row][Col].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {
            float rand = UnityEngine.Random.Range(0.1f, 0.5f);
            StartCoroutine(delayEggMove(rand, pzlMas[Row][Col].pzl, x, y, eggAppearLotBase));
          }
        }
      }
    }
  }
  /// <summary>
  /// Counterpart of setShuffleMoveStart: each live egg moves back to its cell's stored x and y,
  /// again after a random delay.
  /// </summary>
  private void setShuffleMoveBack() {
    for (int Col=0; Col<_PUZZLE_HEIGHT; Col++) {
      for (int Row=0; Row<_PUZZLE_WIDTH; Row++) {
        if (pzlMas[Row][Col].pzl != -1) {
          if (pzl[pzlMas[Row][Col].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {
            float rand = UnityEngine.Random.Range(0.1f, 0.5f);
            StartCoroutine(delayEggMove(rand,pzlMas[Row][Col].pzl, pzlMas[Row][Col].x, pzlMas[Row][Col].y, eggAppearLotBase));
          }
        }
      }
    }
  }
  /// <summary>
  /// Sums getAttackPower over every entry of unitData; getActionSkillTypeDamage uses it for the
  /// party-wide attack skill.
  /// </summary>
  private int getUnitTotalAttack() {
    int retAttack = 0;
    for(int i=0; i<unitData.Length; i++) {
      retAttack += unitData[i].getAttackPower();
    }
    return (retAttack);
  }
  /// <summary>
  /// Sums getMagic over every entry of unitData, for the party-wide magic skill.
  /// </summary>
  private int getUnitTotalMagic() {
    int retMagic = 0;
    for(int i=0; i<unitData.Length; i++) {
      retMagic += unitData[i].getMagic();
    }
    return (retMagic);
  }
  /// <summary>
  /// Deletes every live egg of _attribute and adds one to actionEggDeleteNum for each egg deleted.
  /// </summary>
  private void attributeEggAllDelete(int _attribute) {
    for(int x=0; x<_PUZZLE_WIDTH; x++) {
      for(int y=0; y<_PUZZLE_HEIGHT; y++) {
        if (pzlMas[x][y].pzl != -1) {
          if (pzl[pzlMas[x][y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE &&
              equalAttribute(pzl[pzlMas[x][y].pzl].type, (monsterMasterData.MONSTER_ATTRIBUTE)_attribute)) {
            eggSkillDelete(x, y);
            playerData.actionEggDeleteNum++;
          }
        }
      }
    }
  }
  /// <summary>
  /// Deletes the egg at one cell. The animation and particle effect read the egg's position, type
  /// and option while the cell still points at it; then its bomb state and per-cell colour records
  /// are reset, and the cell is emptied last. Empty cells and eggs that are not live return early,
  /// so a second call on the same cell does nothing.
  /// </summary>
  private void eggSkillDelete(int x, int y) {
    if (pzlMas[x][y].pzl == -1) {return; }
    if (pzl[pzlMas[x][y].pzl].state != gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {return; }
    pzl[pzlMas[x][y].pzl].setDeleteAnimeWait();
    eggDeleteEffect(	pzl[pzlMas[x][y].pzl].getWorldPos().x,
						pzl[pzlMas[x][y].pzl].getWorldPos().y,
						pzl[pzlMas[x][y].pzl].type,
						pzl[pzlMas[x][y].pzl].optionType );
    pzl[pzlMas[x][y].pzl].bomType = gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE;
    pzl[pzlMas[x][y].pzl].bomLife = 0;
    pzl[pzlMas[x][y].pzl].bomFire = false;
    pzl[pzlMas[x][y].pzl].bomFireSet = false;
    setEggEffectColor[x][y] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
	keepBomSubColor[x][y] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
    clearWaitLists(x,y);	// 消えるので削除が必須 
    pzlMas[x][y].pzl = -1;
    pzlMas[x][y].selectNo = 0;
  }
  /// <summary>
  /// Takes the first idle slot of the pooled effects, marks it active, tints it by egg colour,
  /// places it and schedules puzzleDeleteEffectDestroy for it after 0.2 seconds. When every slot is
  /// busy no effect is shown, and types outside the five colours keep the slot's last start colour.
  /// </summary>
  private void eggDeleteEffect(float _x, float _y, gb2Puzzle._PZL_TYPE _color, gb2Puzzle._OPTION_TYPE _option) {
    Debug.Log("eggDeleteEffect");
    for (int i=0; i<_EFFECT_INS_NUM; i++) {
      if (effectData[i].effectState == _EFFECT_STATE._EFFECT_STATE_NONE) {
        effectData[i].effectState = _EFFECT_STATE._EFFECT_STATE_ACTIVE;
        GameObject useObj = effectData[i].effectObj;
		switch (_color) {
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED	:	useObj.particleSystem.startColor = Util.convertColor(	236, 98, 98, 203); break;	//EC6262CB
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE	:	useObj.particleSystem.startColor = Util.convertColor( 48, 128, 236, 203); break;	//3080ECCB
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW	:	useObj.particleSystem.startColor = Util.convertColor( 233, 216, 94, 203); break;	//E9D85ECB 
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN	:	useObj.particleSystem.startColor = Util.convertColor( 91, 236, 74, 203); break;		//5BEC4ACB
		case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE	:	useObj.particleSystem.startColor = Util.convertColor( 144, 67, 236, 203); break;	//9043ECCB
		}
        useObj.SetActive(true);
        useObj.transform.localPosition = new Vector3(_x, _y, 0);
        StartCoroutine(puzzleDeleteEffectDestroy(i, 0.2f));
        break;
      }
    }
  }
  /// <summary>
  /// Deletes every live egg on the board that carries a bomb, adding each bomb's weight to
  /// actionBomDeleteNum.
  /// </summary>
  private void bomAllDelete() {
    for(int x=0; x<_PUZZLE_WIDTH; x++) {
      for(int y=0; y<_PUZZLE_HEIGHT; y++) {
        if (pzlMas[x][y].pzl != -1) {
          if (pzl[pzlMas[x][y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {
            if ((int)pzl[pzlMas[x][y].pzl].bomType != (int)gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {
              // The weight is read before eggSkillDelete, which resets bomType to none and would
              // make it count as 0.
              playerData.actionBomDeleteNum += getSkillBomTypePower(pzl[pzlMas[x][y].pzl].bomType);
              eggSkillDelete(x, y);
            }
          }
        }
      }
    }
  }
  /// <summary>
  /// Weights bombs for counting: no bomb 0, rainbow 3, any other kind 1; two line bombs and one
  /// rainbow add 5.
  /// </summary>
  private int getSkillBomTypePower(gb2Puzzle._BOM_TYPE _bom) {
    int retPower = 1;
    if ((int)_bom == (int)gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {
      return (0);
    }
    else if (_bom == gb2Puzzle._BOM_TYPE._BOM_TYPE_RAINBOW) {
      retPower = 3;
    }
    return (retPower);
  }
  /// <summary>
  /// Scales attack by eggs matched, enhanced eggs and chain. Below 3 eggs the egg factor is (eggs +
  /// 1) / 4; from 3 up it is eggs / 3. Each enhanced egg adds 10%, and each chain step after the
  /// first adds 5%, or 1% once the chain reaches 9. Attack 100, 3 eggs, 1 enhanced and chain 2 give
  /// 100 × 1 × 1.1 × 1.05, about 115.5, which truncates to 115.
  /// </summary>
  private int getUnitAttackCalc(int _attack, float _egg, int _enhanceEgg, int _chain) {
    int retAtk = 0;
    float tmpEgg = _egg;
    float tmpChain = 0.05f;
    // At this switch the chain multiplier goes from 1.35 at chain 8 to 1.08 at chain 9.
    if (_chain >= 9) {
      tmpChain = 0.01f;
    }
    if (tmpEgg < 3) {
      retAtk = (int)(_attack * ((tmpEgg + 1) / 4.0f) * (1 + (_enhanceEgg * 0.1f)) * (1 + ((_chain - 1) * tmpChain)));
    } else {
      retAtk = (int)(_attack * (tmpEgg / 3.0f) * (1 + (_enhanceEgg * 0.1f)) * (1 + ((_chain - 1) * tmpChain)));
    }
    // A negative product, for example from a negative attack value, is clamped to 0.
    if (retAtk < 0) {
      retAtk = 0;
    }
    Debug.Log("#### retAtk = " + retAtk);
    return (retAtk);
  }
  /// <summary>
  /// Recovery is magic × eggs / 3 × RecoverOptionEggEffectRate, truncated to an int; magic 90, 6
  /// eggs and a rate of 1.0 give 180. Negative results are clamped to 0.
  /// </summary>
  private int getUnitRecoverCalc(int _magic, int _egg, int _chain) {
    int retRecover = 0;
    float tmpEgg = _egg;
    retRecover = (int)(_magic * (tmpEgg / 3.0f) * RecoverOptionEggEffectRate);
    if (retRecover < 0) {
      retRecover = 0;
    }
    Debug.Log("#### retRec = " + retRecover);
    return (retRecover);
  }

  /// <summary>
  /// Maps an auto-skill code to the label shown on the banner; a code with no entry gives
  /// string.Empty.
  /// </summary>
  private string getAutoSkillName(int effectType) {
    string resultName = string.Empty;
    if		( effectType == (int)SKILL_CD.AUTO_DAMAGE_BARRIER ) { resultName = "オートバリア"; }
    else if	( effectType == (int)SKILL_CD.RESIST_OJAMA_DROP_ATTRIBUTE_ALL ) { resultName = "おじゃまガード"; }
    else if	( effectType == (int)SKILL_CD.AUTO_COUNTER_ATTACK ) { resultName = "カウンター攻撃"; }
    else if	( effectType == (int)SKILL_CD.AUTO_HP_RECOVEY_ALL_MAGIC ) { resultName = "HP自動回復"; }	// 魔法力で回復という説明
    else if	( effectType == (int)SKILL_CD.PUZZLE_REFRESH ) { resultName = "パズルリフレッシュ"; }
    else if	( effectType == (int)SKILL_CD.AUTO_ATTRIBUTE_KILL_DEATH_BOUND ) { resultName = "ロイヤルキラー"; }
    else if	( effectType == (int)SKILL_CD.GIGANT_BARRIER ) { resultName = "ギガントバリア"; }
    else if	( effectType == (int)SKILL_CD.AUTO_DEATH_RECOVEY ) { resultName = "リザレクション"; }
    else if	( effectType == (int)SKILL_CD.SPEED_STAR) { resultName = "スピードスター"; }
    else if	( effectType == (int)SKILL_CD.HIT_EFFECT_ATTACK) { resultName = "追撃"; }
    else if	( effectType == (int)SKILL_CD.INCLUDE_HIT_EFFECT_ATTACK) { resultName = "連続攻撃"; }
    else if	( effectType == (int)SKILL_CD.SKILL_COUNTER ) { resultName = "スキルカウンター"; }
    else if	( effectType == 51 ) { resultName = "根性"; } // スキル側に値が無いので直接指定
    return (resultName);
  }
  /// <summary>
  /// An unmapped code keeps the previous autoSkillName, so the banner repeats the last name shown.
  /// The slide starts only when no iTween is attached, so a call during a running slide changes the
  /// text without restarting it. The banner enters from x -500 to -190 over 0.4 s, leaves over 0.2
  /// s starting at 2.0 s and is stopped at 2.2 s, with the sound on entry and exit.
  /// </summary>
  private void initAutoSkillStartEffect() {
    string tmpName = getAutoSkillName(autoSkillStartEffectType);
    if (string.Empty != tmpName) {
      autoSkillName = tmpName;
    }

    autoSkillStartEffectLabel.GetComponent<UILabel>().text = autoSkillName;
    if (null == autoSkillStartEffectObj.GetComponent<iTween>()) {
      float moveTime = 2.2f;
      autoSkillStartEffectObj.transform.localPosition = new Vector3(-500, 125, 0);
      autoSkillStartEffectObj.SetActive(true);
      iTween.MoveTo(autoSkillStartEffectObj, iTween.Hash("x", -190f, "time", 0.4f, "islocal",true, "easetype",iTween.EaseType.linear));
      iTween.MoveTo(autoSkillStartEffectObj, iTween.Hash("x", -500f, "time", 0.2f, "delay", (moveTime-0.2f), "islocal",true, "easetype",iTween.EaseType.linear));
      StartCoroutine(itweenAnimeStop(moveTime, autoSkillStartEffectObj));
      GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_INFO_IN, false, false, 3);
      StartCoroutine(delaySoundSE((moveTime - 0.2f), GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_INFO_IN, false));
    }

    // With the countdown at 0, mainAutoSkillStartEffect returns true on its first call.
    autoSkillStartEffectCount = 0;
  }
  // 自動発動スキルのエフェクト
  private bool mainAutoSkillStartEffect() {
    // Counts down by frame time and reports true once the countdown is zero or below.
    autoSkillStartEffectCount -= Time.deltaTime;
    if (autoSkillStartEffectCount <= 0.0f) {return (true);}
    return (false);
  }

  /// <summary>
  /// Fills the banner labels from puzzleSkillNameList, blanks the rest and sizes the window as 66
  /// plus 26 per name, 118 for two names. The list must be filled before this call, since
  /// puzzleSkillStartAnimeStop clears it.
  /// </summary>
  private void initPuzzleSkillStartEffect(int unitIndex) {
    int max = puzzleSkillNameList.Count;
    for (int i=0; i<puzzleSkillStartEffectLabels.Length; i++) {
      if (max > i) {
        puzzleSkillStartEffectLabels[i].text = puzzleSkillNameList[i];
      } else {
        puzzleSkillStartEffectLabels[i].text = string.Empty;
      }
    }
    puzzleSkillStartEffectWindow.height = 66 + (26 * max);

    // The caster's particle effect is switched on for the banner; puzzleSkillStartAnimeStop later
    // turns every unit's rate back to 10 and hides the effect.
    unitData[unitIndex].unitEffect.SetActive(true);
    unitData[unitIndex].unitEffect.particleSystem.emissionRate = 150;	// NGUIdefaltで10にしているので、設定枚数は　少ない時で10枚、多い時は150枚出したいのでemissionRateを150にする。

    if (null == puzzleSkillStartEffectObj.GetComponent<iTween>()) {
      float moveTime = 2.2f;
      puzzleSkillStartEffectObj.transform.localPosition = new Vector3(-500, 125, 0);
      puzzleSkillStartEffectObj.SetActive(true);
      iTween.MoveTo(puzzleSkillStartEffectObj, iTween.Hash("x", -190f, "time", 0.4f, "islocal",true, "easetype",iTween.EaseType.linear));
      iTween.MoveTo(puzzleSkillStartEffectObj, iTween.Hash("x", -500f, "time", 0.2f, "delay", (moveTime-0.2f), "islocal",true, "easetype",iTween.EaseType.linear));
      // Unlike the auto-skill banner, this stop runs at 1.2 s, earlier than the exit move set for
      // 2.0 s, and it also ends the unit particle effects.
      StartCoroutine(puzzleSkillStartAnimeStop(1.2f));
      GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_INFO_IN, false, false, 3);
      StartCoroutine(delaySoundSE((moveTime - 0.2f), GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_INFO_IN, false));
    }
  }
  private System.Collections.IEnumerator puzzleSkillStartAnimeStop(float _delay) {
    yield return new WaitForSeconds(_delay);
    iTween.Stop(puzzleSkillStartEffectObj);
    puzzleSkillStartEffectObj.SetActive(false);
    puzzleSkillNameList.Clear();

    for (int i = 0; i < unitData.Length; i++) {
      unitData[i].unitEffect.particleSystem.emissionRate = 10;
      unitData[i].unitEffect.particleSystem.Stop();	// 一度止める。
      unitData[i].unitEffect.SetActive(false);	// trueにすると、初期位置から動くので、発動時にtrueにして終わったらfalseにする。
    }
  }
  // split で切るのは使い難いので、_valの前まで取り出す
  private string getStringSubstring(string _base, string _val) {
    // Returns the text before the first occurrence of _val. When _val is missing or sits at
    // position 0, _base comes back whole, so ("_UP", "_UP") returns "_UP".
    string retString = _base;
    int pos = _base.IndexOf(_val);
    if (pos > 0) {
      retString = _base.Substring(0, pos);
    }
    return (retString);
  }	// 例　攻撃力_UP_20 → 攻撃力_UP

  // バトルが終了しているか、敵が一体もいない場合はfalse、一体以上生存していたらtrue
  private bool checkLiveEnemy() {
    int liveEnemy = 0;
    // The empty-list check returns before the loop, so a battle with no enemies reports false
    // without counting.
    if (enemyList.Count <= 0) {return(false);}
    for(int i=0; i<enemyList.Count; i++) {
      // 死んだ状態とアイテムドロップ中の状態は数えない。
      if (enemyList[i].state != gb2Enemy._ENEMY_STATE._ENEMY_STATE_DEAD &&
          enemyList[i].state != gb2Enemy._ENEMY_STATE._ENEMY_STATE_ITEM_DROP) {
        liveEnemy++;
      }
    }
    if (liveEnemy <= 0) {
      return (false);
    }
    return (true);
  }

}
