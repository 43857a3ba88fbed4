/*
 * Manages the enemies of the current battle floor: creating them from master data and layout
 * prefabs, handling taps on them, tearing them down and playing their item drops. setStageEnemy
 * fills floorEnemyList with master indices for the floor, then calls setEnemy once per slot, which
 * appends a fully wired gb2Enemy to enemyList. From then on an enemy's position in enemyList is
 * the index that touchEnemy, longTouchEnemy, changeTargetAnim, enemyDelete and enemyDropManager
 * take. Each enemyManager call ticks every enemy and advances drop animations. setEnemyAttack
 * walks enemyList with the shared cursor enemyAttackTernNum, so one enemy can act per call.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// バトル2つ目
public partial class GameBattle2 : MonoBehaviour
{
	// エネミーステージ表示
	void setStageEnemy(int stage, Dictionary<int, gb2Enemy.ResumeStruct> resumeEnemyMap = null)
	{
		// positionType chooses between the two three-enemy layouts below; it is drawn even when
		// the floor has one or two enemies, where it has no effect.
		int positionType;
		
		// 既存のエネミーを全部削除
		for(int i = 0; i < enemyList.Count; i++)
		{
			// The list is only cleared after the loop, so indices stay valid while deleting, and
			// enemyDelete's shared-enemyId check still sees every old entry.
			enemyDelete(i);
		}
		enemyList.Clear();
		
		// 生成するエネミーをリストに格納
		floorEnemyList.Clear();
		// Floor in master data counts from 1 while stage counts from 0, so stage 0 collects the
		// entries with Floor 1. floorEnemyList stores indices into battleEnemyLists, not the
		// entries themselves.
		for(int i = 0; i < masterDataManager.Instance.battleData.battleEnemyLists.Length; i++)
		{
			// 該当フロアのENEMYのみ格納
			if(masterDataManager.Instance.battleData.battleEnemyLists[i].Floor == stage + 1)
			{
				// When resuming, only master indices that are keys of resumeEnemyMap are kept.
				// With a null map every enemy on the floor is created.
				if(resumeEnemyMap != null && !resumeEnemyMap.ContainsKey(i))
				{
					// 生成対象外
				}
				else
				{
					floorEnemyList.Add(i);
				}
			}
		}

		// 2/15 追加 3体の場合は、ランダムで２パターン出現する
		positionType = UnityEngine.Random.Range(0, 2);
		Debug.Log("positionType ============= " + positionType);

		GameObject go = null;
		// The layout prefab depends on the enemy count. Any count other than 1 to 3, including
		// zero, leaves go null, so no enemy is created and enemyList stays empty.
		if(floorEnemyList.Count == 1)
		{
			go = (GameObject)Instantiate(Resources.Load("Quest/EnemyPosition/EnemyPositionPattern1"));
		}
		else if(floorEnemyList.Count == 2)
		{
			go = (GameObject)Instantiate(Resources.Load("Quest/EnemyPosition/EnemyPositionPattern2"));
		}
		else if(floorEnemyList.Count == 3)
		{
			// 2/15 変更 ランダムで２パターン出現する
			if(positionType == 0)
			{
				go = (GameObject)Instantiate(Resources.Load("Quest/EnemyPosition/EnemyPositionPattern3"));			
			}
			else
			{
				go = (GameObject)Instantiate(Resources.Load("Quest/EnemyPosition/EnemyPositionPattern4"));			
			}
		}
		if(go != null)
		{
			// The layout prefab is only a template: it is parented under enemyPanel so its child
			// positions are in the panel's space, read, then destroyed after the loop.
			go.transform.parent	  = enemyPanel.transform ;
			go.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
			go.transform.localScale = Vector3.one;
			for(int i = 0; i < floorEnemyList.Count; i++)
			{
				int enemyIndex = floorEnemyList[i];
				
				if(resumeEnemyMap != null && !resumeEnemyMap.ContainsKey(enemyIndex))
				{
					continue;
				}
				
				// Slot i reads child "enemy" + (i + 1), so the first enemy sits at "enemy1", the
				// second at "enemy2", and so on.
				Vector3 pos = go.transform.FindChild("enemy" + (i + 1)).localPosition;
				BattleEnemyList enemyData = masterDataManager.Instance.battleData.battleEnemyLists[enemyIndex];
				
				// エネミー表示スケール補正エネミーマスターデータ
				float appearW;
				float appearH;
				float appearS;
				float appearBossS;
				
				masterDataManager.Instance.GetMonsterScaleForScreen(enemyData.MonsterId, monsterScaleMasterData.TYPE.BATTLE_APPEAR, out appearW, out appearH, out appearS);
				// The reduced scale is 95 percent of the normal one; for example, appearS 1.2
				// gives 1.14.
				appearBossS = appearS*0.95f;

				gb2Enemy enemy = null;
				// With three enemies, pattern 0 puts the middle slot (i == 1) behind at the
				// reduced scale and the two sides in front. Pattern 1 reverses this: the middle is
				// in front at normal scale and the sides are behind at reduced scale. One or two
				// enemies are always in front at normal scale.
				if(floorEnemyList.Count == 3)
				{
					if(positionType == 0)
					{
						if(i == 1)
						{
							enemy = setEnemy(enemyIndex, pos.x, pos.y, getEnemyScale(appearBossS).x, getEnemyScale(appearBossS).y, enemyData, false);
						}
						else
						{
							enemy = setEnemy(enemyIndex, pos.x, pos.y, getEnemyScale(appearS).x, getEnemyScale(appearS).y, enemyData, true);
						}
					}
					else
					{
						if(i == 1)
						{
							enemy = setEnemy(enemyIndex, pos.x, pos.y, getEnemyScale(appearS).x, getEnemyScale(appearS).y, enemyData, true);
						}
						else
						{
							enemy = setEnemy(enemyIndex, pos.x, pos.y, getEnemyScale(appearBossS).x, getEnemyScale(appearBossS).y, enemyData, false);
						}
					}					
				}
				else
				{
					enemy = setEnemy(enemyIndex, pos.x, pos.y, getEnemyScale(appearS).x, getEnemyScale(appearS).y, enemyData, true);
				}
				
				// Resume state is applied after setEnemy has built the enemy. The key is present
				// because the filter above kept only indices found in the map.
				if(resumeEnemyMap != null)
				{
					enemy.FromResumeStruct(resumeEnemyMap[enemyIndex]);
				}
			}
			Destroy(go);
		}

		//------------------------
		// ① 選択しているEnemy
		//------------------------
		for(int i = 0; i < enemyList.Count; i++)
		{
			// The first created enemy starts as the target and every other one is cleared; with an
			// empty list nothing is targeted.
			if(i == 0)
			{
				// 最初のMonsterを選択状態にしておく
				enemyList[i].changeTarget(true);	// ターゲット変更
			}
			else
			{
				// ターゲットを外す
				enemyList[i].changeTarget(false);	// ターゲット変更
			}
		}
	}
	/// <summary>
	/// Counts floor enemies whose master Scale equals _size, for example 2 when two of three
	/// entries have Scale 1 and _size is 1.
	/// </summary>
	private int getEnemySizeNum(int _size)
	{
		int ret = 0;
		for(int i = 0; i < floorEnemyList.Count; i++)
		{
			if(masterDataManager.Instance.battleData.battleEnemyLists[floorEnemyList[i]].Scale == _size)
			{
				ret ++;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Re-lays out the surviving enemies when only one or two remain, moving each to its new slot
	/// and rescaling it. With zero or more than two enemies, go stays null and nothing changes.
	/// </summary>
	public void changeEnemyPosition()
	{
		GameObject go = null;
		if(enemyList.Count == 1)
		{
			go = (GameObject)Instantiate(Resources.Load("Quest/EnemyPosition/EnemyPositionPattern1"));
		}else if(enemyList.Count == 2){
			go = (GameObject)Instantiate(Resources.Load("Quest/EnemyPosition/EnemyPositionPattern2"));
		}
		if(go != null)
		{
			go.transform.parent	  = enemyPanel.transform ;
			go.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
			go.transform.localScale = Vector3.one;
			for(int i = 0; i < enemyList.Count; i++)
			{
				Vector3 pos = go.transform.FindChild("enemy" + (i + 1)).localPosition;
				// The slot position is passed to setMove together with 10 and the battle's
				// FieldType, instead of being assigned directly as in setStageEnemy.
				enemyList[i].setMove(pos.x, pos.y, 10, masterDataManager.Instance.battleData.battleInfo.FieldType);
				
				// エネミーの表示スケール変更
				Vector3 scale = getEnemyScale(enemyList[i].mScale);
				enemyList[i].obj.transform.localScale = new Vector3(scale.x, scale.y, 1.0f);
				// baseLocalScale is updated along with the transform, so later code that reads it
				// sees the new layout scale.
				enemyList[i].baseLocalScale = scale;
			}
			Destroy(go);
		}
	}
	
	private gb2Enemy setEnemy(int indexInFloorEnemyList, float _x, float _y, float _w, float _h, BattleEnemyList _data, bool _front)
	{
		// Monster ids are zero-padded to four digits, so MonsterId 12 loads
		// "Images/QuestMonster/monster_0012".
		string path = "Images/QuestMonster/monster_" + string.Format("{0:0000}", _data.MonsterId);
		
		Debug.Log ("path:" + path);
		
		Texture texture = null;
		// A texture already in enemyTextureDict is reused; otherwise it is loaded through
		// AssetManager. This method only reads the dictionary and never adds to it.
		if(!enemyTextureDict.ContainsKey (_data.MonsterId)) 
		{
			Debug.Log ("## Enemy Texture Nomal Load");
			texture = AssetManager.LoadTexture(path,1,1,TextureFormat.ARGB4444,false,false);
		}
		else
		{
			Debug.Log ("## Enemy Texture Cache Load");
			texture = enemyTextureDict[_data.MonsterId];
		}
		
		// In multiplayer the enemy is drawn 15 units higher and at 85 percent size, for example
		// 200 by 160 becomes 170 by 136. The HP gauge gets the same 15-unit offset, and the user
		// ids from m_MultiPlayMain are passed to the enemy.
		if(m_IsMultiPlay) 
		{
			// MultiPlay
			float offsetMax = 15.0f;
			float scaleRate = 0.85f;
			enemyList.Add(new gb2Enemy(
					_x, _y + offsetMax,
					_w*scaleRate, _h*scaleRate,
					_data, 
					(GameObject)Instantiate((UnityEngine.Object)enemyPrefab), 
					(GameObject)Instantiate((UnityEngine.Object)bossFrame), 
					texture, 
					gameObject.GetComponent<GameBattle2>(),
					_front,
					m_MultiPlayMain.GetUserIds()));
			enemyList[enemyList.Count - 1].setHpGauge((GameObject)Instantiate(enemyHpGaugePrefab), offsetMax);
		} 
		else 
		{
			// ToHome、Pool
			enemyList.Add(new gb2Enemy(
					_x, _y, 
					_w, _h, 
					_data, 
					(GameObject)Instantiate((UnityEngine.Object)enemyPrefab), 
					(GameObject)Instantiate((UnityEngine.Object)bossFrame), 
					texture, 
					gameObject.GetComponent<GameBattle2>(),
					_front,
					null));
			enemyList[enemyList.Count - 1].setHpGauge((GameObject)Instantiate(enemyHpGaugePrefab));
		}
		
		// 読み込み順序
		enemyList[enemyList.Count - 1].indexInFloorEnemyList = indexInFloorEnemyList;
	
		// 攻撃ダメージ画像
		enemyList[enemyList.Count - 1].setTotalDamage((GameObject)Instantiate(enemyTotalDamagePrefab));
		// 攻撃回復値画像
		enemyList[enemyList.Count - 1].setTotalRecover((GameObject)Instantiate(enemyTotalRecoverPrefab));

		// 影を貼る
		enemyList[enemyList.Count - 1].setEnemyShadow((GameObject)Instantiate(enemyShadow), _data.ShadowScale);
		// 攻撃対象矢印を貼る
		enemyList[enemyList.Count - 1].setEnemyTarget((GameObject)Instantiate(attackTargetPrefab));
		
		// Front enemies get UITexture depth -7 and back enemies -8, so in NGUI a front enemy draws
		// over a back one.
		if(_front == true)
		{
			enemyList[enemyList.Count - 1].obj.GetComponent<UITexture>().depth = -7;
		}
		else
		{
			enemyList[enemyList.Count - 1].obj.GetComponent<UITexture>().depth = -8;
		}
		
		// The tap and long-tap parameters are the new enemy's position in enemyList as a string,
		// for example "2" for the third enemy. touchEnemy and longTouchEnemy parse this string
		// back into an enemyList index, so it stays correct only while enemyList is not reordered.
		enemyList[enemyList.Count - 1].obj.GetComponent<ObjSendMessage>().camera				= nguiCamera1;
		enemyList[enemyList.Count - 1].obj.GetComponent<ObjSendMessage>().targetGameObject	= this.gameObject;
		enemyList[enemyList.Count - 1].obj.GetComponent<ObjSendMessage>().sendParam			= "" + (enemyList.Count - 1);
		enemyList[enemyList.Count - 1].obj.GetComponent<ObjSendMessage>().longTapSendParam	= "" + (enemyList.Count - 1);
		// The boss flag depends on the type of floor stageNo, not on the enemy's own data, so
		// every enemy created on a boss-type floor gets bossFlg.
		if(masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_BOSS ||
		   masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_BOSS	||
			masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AREA_BOSS ||
			masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_WORLD_BOSS ||
		   masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_BOSS) 
		{
			enemyList[enemyList.Count - 1].bossFlg = true;
		}
		// Returns the enemy just appended so the caller can apply resume state to it.
		return enemyList[enemyList.Count - 1];
	}

	// エネミー詳細画面
	void longTouchEnemy(string message)
	{
		// message is the enemyList index that setEnemy stored in longTapSendParam.
		int index = int.Parse(message);
		// 押したエネミー情報取得
		Debug.Log("longTouchEnemy index = " + index);
		// The detail window opens only while the puzzle is in its main sequence and waiting for a
		// selection; long taps at any other time are ignored.
		if(mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_MAIN &&
		   mSeqPlay == _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_SELECT)
		{
			// In the first tutorial, enemies cannot be inspected until the tutorial allows
			// touching them.
			if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1  &&
				!guiTutorialQuestResult.IsTouchableEnemy)
			{
				return;
			}
			// Both transforms are reset to zero before the parent is moved onto the enemy.
			enemyDetailWindowParent.transform.localPosition		= Vector3.zero;
			enemyDetailWindow.transform.localPosition			= Vector3.zero;
			enemyDetailWindowParent.transform.localPosition		= enemyList[index].obj.transform.localPosition;
			
			Vector3 parentV = enemyDetailWindowParent.transform.localPosition;
			Vector3 windowV = enemyDetailWindow.transform.localPosition;
			// The window is offset by minus the parent's position. For example, with the enemy at
			// (120, 40) the parent goes to (120, 40) and the window to (-120, -40), so under unit
			// scale the window appears where it would with the parent at zero.
			windowV += -parentV;
			enemyDetailWindow.transform.localPosition = windowV;

			windowFadeinAnim(enemyDetailWindowParent, "");
			
			bool isEnemyDetailSkillExist = false;
			
			// エネミー名
			string enemyName = masterDataManager.Instance.getMonsterMasterData(enemyList[index].battleEnemyList.MonsterId).MonsterName;
			
			// サムネイルのファイル先のパスが謎
			string path = "Images/MonsterIcons/MonsterIcon_" + string.Format("{0:0000}", enemyList[index].battleEnemyList.MonsterId);
			// The icon path also uses the four-digit padded monster id, but from the MonsterIcons
			// folder rather than the battle sprite folder.
			Texture texture = AssetManager.LoadTexture(path,1,1, TextureFormat.ARGB4444, false, false);
			
			// JPG IMAGE
			EDW_EnemyTexture.GetComponent<UITexture>().mainTexture	= texture;
			EDW_Skill_EnemyName.GetComponent<UILabel>().text		= enemyName;
			EDW_Skill_LvNumLabel.GetComponent<UILabel>().text		= "" + enemyList[index].battleEnemyList.Level;
			EDW_AtkTurnLabel.GetComponent<UILabel>().text			= "" + enemyList[index].attackTurn;
			// The window's HP gauge copies the fill amount of the enemy's own HP bar instead of
			// recomputing it from HP values.
			EDW_HpGauge.GetComponent<UISprite>().fillAmount 		= enemyList[index].enemyHpBar.GetComponent<UISprite>().fillAmount;
			
			//------------------------
			// 属性
			//------------------------
			int attribute = (int)enemyList[index].attribute;
			
			// Only attributes 1 to 5 show a hint; 0, negative values and 6 or more hide it.
			// Attribute 3, for example, loads "Quest/AttackHint/Attack_Hint_3_Dither".
			if(attribute <= 0 || attribute >= 6) 
			{
				EDW_AttackHint.SetActive(false);
			} 
			else 
			{
				// 属性があるとき
				EDW_AttackHint.SetActive(true);
				EDW_AttackHint.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture("Quest/AttackHint/Attack_Hint_" + attribute + "_Dither", 1, 1, TextureFormat.ARGB4444, false, false);
			}
			
			//------------------------
			// スキル詳細
			//------------------------
			if(enemyList[index].aiData.Skills.Length > 0) 
			{
				// Only the first skill with DetailViewFlg 1 is shown; later flagged skills are
				// ignored.
				for(int i = 0; i < enemyList[index].aiData.Skills.Length; i++)
				{
					if(enemyList[index].aiData.Skills[i].DetailViewFlg == 1) 
					{
						EDW_Skill_EnemySkillName.GetComponent<UILabel>().text			= enemyList[index].aiData.Skills[i].Name;
						EDW_Skill_EnemySkillDescription.GetComponent<UILabel>().text	= enemyList[index].aiData.Skills[i].Description;
						isEnemyDetailSkillExist = true;
						break;
					}
				}
			}
			// With no skills, or none flagged for display, the name is cleared and a fixed
			// no-skill text is shown.
			if(!isEnemyDetailSkillExist) 
			{
				EDW_Skill_EnemySkillName.GetComponent<UILabel>().text			= "";
				EDW_Skill_EnemySkillDescription.GetComponent<UILabel>().text	= "スキルなし";
			}

			// 一番前レイヤーにセットする
			ActiveFrontMask(true);

			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_LIBRARY);

			// Moving mSeq away from the puzzle main sequence makes the check above reject further
			// long taps and taps until the sequence returns to it.
			mSeq = _SEQ_PUZZLE._SEQ_ENEMY_DESCRIPTION_INIT;

			if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
			{
				// Only at the tutorial's enemy-info step does opening the window advance the
				// tutorial result sequence.
				if(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_ENEMY_INFO)
				{
					guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_1;
				}
			}
		}
		
	}
	
	// エネミータッチ
	void touchEnemy(string message)
	{
		// message is the enemyList index that setEnemy stored in sendParam.
		int index = int.Parse(message);
		
		if(mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_MAIN &&
		   mSeqPlay == _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_SELECT)
		{
			// Exactly one enemy stays targeted. An index outside the list matches no entry, so
			// every enemy is untargeted.
			for(int i = 0; i < enemyList.Count; i++)
			{
				if(i == index)
				{
					// 選択モンスター音
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_LOCKON);
					enemyList[i].changeTarget(true);	// ターゲット変更
					changeTargetAnim(i);				// ターゲット変更
				} 
				else 
				{
					enemyList[i].changeTarget(false);	// ターゲット変更
				}
			}
		}
	}
	
	public void changeTargetAnim(int i)
	{
		// -1 stands for no enemy and is ignored.
		if(i == -1)
		{
			return;
		}
		
		// アニメ中にタッチしたらなにも発生しない
		if(enemyList[i].isAttackTargetMove == true)
		{
			return;
		}
		
		// このエネミーを選択中にしておく
		enemyList[i].changeTarget(true);
		
		// フラグを立てて連打防止
		enemyList[i].isAttackTargetMove = true;
		enemyList[i].attackTargetObj.SetActive(true);
		// The arrow starts at twice its size and shrinks linearly to normal size over 0.2 seconds
		// while its sprite fades out.
		enemyList[i].attackTargetObj.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		iTween.ScaleTo(enemyList[i].attackTargetObj, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
		enemyList[i].attackTargetObj.GetComponent<SpriteAnimCont>().fadeOutStart();
		
		StartCoroutine(attackTargetFinish(i, 1.0f));
	}
	
	IEnumerator attackTargetFinish(int i, float _delay = 1.0f)
	{
		yield return new WaitForSeconds(_delay);
		// The index is kept from when the coroutine started, so it clears the flag on whichever
		// enemy holds that position after the delay.
		enemyList[i].isAttackTargetMove = false;
	}
	
	public bool checkAttakTargetEnemy()
	{
		// Returns true as soon as any enemy is targeted, and false for an empty list.
		for(int i = 0; i < enemyList.Count; i ++)
		{
			if(enemyList[i].attackTarget)
			{
				return true;
			}
		}
		return false;
	}
	
	// エネミーデリート
	public void enemyDelete(int _enemy)
	{
		// おんなじIDのエネミーがいなかったら
		bool sameenemy = true;
		// sameenemy remains true only when no other entry in enemyList shares this enemy's
		// enemyId.
		for(int i = 0; i < enemyList.Count; i++)
		{
			if(i != _enemy && enemyList[i].enemyId == enemyList[_enemy].enemyId)
			{
				sameenemy = false;
			}
		}
		// Materials are cleared only for the last enemy of its kind, so an enemy still on screen
		// with the same id keeps its material.
		if(sameenemy)
		{
			// メモリリーク対策でここで消しておく
			enemyList[_enemy].obj.GetComponent<UITexture>().material 			= null;
			enemyList[_enemy].bossFrame.GetComponent<UITexture>().material 	= null;
		}

		// Each owned object is destroyed and its field set to null, so a repeated call skips what
		// is already gone. The entry itself stays in enemyList, and the caller must remove it.
		if(enemyList[_enemy].obj != null)
		{
			Destroy(enemyList[_enemy].obj);
			enemyList[_enemy].obj = null;
		}
		if(enemyList[_enemy].bossFrame != null)
		{
			Destroy(enemyList[_enemy].bossFrame);
			enemyList[_enemy].bossFrame = null;
		}
		// ボスエネミーの死亡アニメがある場合
		if(enemyList[_enemy].bossDeadAnime != null)
		{
			Destroy(enemyList[_enemy].bossDeadAnime);
			enemyList[_enemy].bossDeadAnime = null;
		}
		if(enemyList[_enemy].hpGaugeObj != null)
		{
			Destroy(enemyList[_enemy].hpGaugeObj);
			enemyList[_enemy].hpGaugeObj = null;
		}
		if(enemyList[_enemy].totalDamageLabel != null)
		{
			// The damage and recover labels are components, so their GameObjects are destroyed
			// rather than the components themselves.
			Destroy(enemyList[_enemy].totalDamageLabel.gameObject);
			enemyList[_enemy].totalDamageLabel = null;
		}
		if(enemyList[_enemy].totalRecoverLabel != null)
		{
			Destroy(enemyList[_enemy].totalRecoverLabel.gameObject);
			enemyList[_enemy].totalRecoverLabel = null;
		}
		if(enemyList[_enemy].enemyAttackTurnLabel != null)
		{
			Destroy(enemyList[_enemy].enemyAttackTurnLabel);
			enemyList[_enemy].enemyAttackTurnLabel = null;
		}
		if(enemyList[_enemy].enemyShadow != null)
		{
			Destroy(enemyList[_enemy].enemyShadow);
			enemyList[_enemy].enemyShadow = null;
		}
		if(enemyList[_enemy].attackTargetObj != null)
		{
			Destroy(enemyList[_enemy].attackTargetObj);
			enemyList[_enemy].attackTargetObj = null;
		}
	}
	
	// エネミーの状態確認
	public int checkEnemyState(gb2Enemy._ENEMY_STATE _state)
	{
		// Counts enemies in the given state, returning 0 for an empty list.
		int ret = 0;
		
		for(int i = 0; i < enemyList.Count(); i++)
		{
			if(enemyList[i].state == _state)
			{
				ret ++;
			}
		}
		
		return ret;
	}
	
	// エネミードロップ判定
	void enemyDropManager(int _enemy)
	{
		// Each call advances every pending drop of one enemy by at most one step of its state
		// machine. When the last drop is removed, the enemy's state becomes NONE, so enemyManager
		// stops calling this method for it.
		gb2Enemy tmpEnemy = enemyList[_enemy];
		List<gb2EnemyDropData> tmpDropList = tmpEnemy.dropList;
		// Iterating from the end lets drops be removed inside the loop without skipping the
		// element after a removed one.
		for(int i = tmpDropList.Count - 1; i >= 0; --i)
		{
			gb2EnemyDropData tmpDrop = tmpDropList[i];
			
			// アドバントボスの処理
			if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_ADVENT_BOSS_MONSTER)
			{
				if(tmpDrop.state == gb2EnemyDropData._DROP_STATE._DROP_STATE_INIT)
				{
					// The advent boss banner gets an eight-second timer, counted down by
					// Time.deltaTime on each call.
					tmpDrop.fTimer = 8.0f;
					BossGetDescending.SetActive(true);
					BossGetDescending_bossname.text = tmpDrop.monsterName;
					MonsterManager.SetMonsterTexture(BossGetDescending_material, tmpDrop.monsterId);
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GET_ADVENT_BOSS_ANIME);
					tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_ANIME;
				}
				else if(tmpDrop.state == gb2EnemyDropData._DROP_STATE._DROP_STATE_ANIME)
				{
					// 4秒後からスキップ可能
					if((tmpDrop.fTimer <= 4.0f) && (touchStart.x != -1000.0f) && (touchStart.y != -1000.0f))
					{
						tmpDrop.fTimer = 0.0f;
					}
					else
					{
						tmpDrop.fTimer -= Time.deltaTime;
					}
					if(tmpDrop.fTimer <= 0.0f)
					{
						tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_DESTROY;
					}
				}
				else if(tmpDrop.state == gb2EnemyDropData._DROP_STATE._DROP_STATE_DESTROY)
				{
					// The monster is granted and the banner hidden only on the call after the
					// timer has run out.
					getMonster(tmpDrop.monsterId);
					tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_INIT;
					tmpDropList.Remove(tmpDrop);
					
					BossGetDescending.SetActive(false);
					
					if(tmpDropList.Count <= 0)
					{
						tmpEnemy.state = gb2Enemy._ENEMY_STATE._ENEMY_STATE_NONE;
					}
				}
			}
			// 通常ドロップ
			else
			{
				// ドロップミス時の出現ずれ
				float dropOffset = 0.0f;
				if(tmpDrop.state == gb2EnemyDropData._DROP_STATE._DROP_STATE_INIT)
				{
					if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_MONSTER)
					{
						tmpDrop.obj = (GameObject)Instantiate(getDropMonsterSSprite((monsterMasterData.MONSTER_ATTRIBUTE)tmpDrop.monsterAtribute));
						tmpDrop.obj.transform.parent = gameBattle2Root.transform;
						// ドロップ卵確率ずれ
						if(tmpEnemy.dropGold > 0 && tmpEnemy.dropTradeItem > 0)
						{
							dropOffset = 0.0f;
						}
						else if(tmpEnemy.dropGold > 0 || tmpEnemy.dropTradeItem > 0)
						{
							dropOffset = 0.1f;
						}
						// Monsters appear 0.25 below the enemy's notBasePositionObj, while gold
						// and trade items appear 0.15 below it.
						tmpDrop.obj.transform.position = new Vector3(tmpEnemy.notBasePositionObj.transform.position.x + dropOffset, tmpEnemy.notBasePositionObj.transform.position.y - 0.25f, tmpEnemy.notBasePositionObj.transform.position.z);
						
						// Rarity above 3 plays the rare drop sound; rarity 4 is rare and rarity 3
						// is normal.
						if(tmpDrop.monsterRare > 3)
						{
							GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DROP_MONSTER_RARE);
						}
						else
						{
							GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DROP_MONSTER_NORMAL);
						}
					}
					else if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_GOLD)
					{
						tmpDrop.obj = (GameObject)Instantiate(dropGoldSsprite);
						tmpDrop.obj.transform.parent = gameBattle2Root.transform;
						// ドロップ卵確率ずれ
						if(tmpEnemy.dropMonster > 0 && tmpEnemy.dropTradeItem > 0)
						{
							dropOffset = -0.2f;
						}
						else if(tmpEnemy.dropMonster > 0 || tmpEnemy.dropTradeItem > 0)
						{
							dropOffset = -0.1f;
						}
						tmpDrop.obj.transform.position = new Vector3(tmpEnemy.notBasePositionObj.transform.position.x + dropOffset, tmpEnemy.notBasePositionObj.transform.position.y - 0.25f + 0.1f, tmpEnemy.notBasePositionObj.transform.position.z);

						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TREASURE_DROP);
					}
					else if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_TRADE_ITEM)
					{
						tmpDrop.obj = (GameObject)Instantiate(dropGoldSsprite);
						tmpDrop.obj.transform.parent = gameBattle2Root.transform;
						// ドロップ卵確率ずれ
						if(tmpEnemy.dropMonster > 0 && tmpEnemy.dropGold > 0)
						{
							dropOffset = 0.2f;
						}
						else if(tmpEnemy.dropMonster > 0 || tmpEnemy.dropGold > 0)
						{
							dropOffset = 0.1f;
						}
						tmpDrop.obj.transform.position = new Vector3(tmpEnemy.notBasePositionObj.transform.position.x + dropOffset, tmpEnemy.notBasePositionObj.transform.position.y - 0.25f + 0.1f, tmpEnemy.notBasePositionObj.transform.position.z);

						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TREASURE_DROP);
					}
					tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_ANIME;
				}
				else if(tmpDrop.state == gb2EnemyDropData._DROP_STATE._DROP_STATE_ANIME)
				{
					if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_MONSTER)
					{
						// HOTFIX
						if(tmpDrop.obj.GetComponent<SsSprite>().AnimFrame > 55.0f)
						{
							tmpDrop.obj.GetComponent<SsSprite>().Pause();
							tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_MONSTER_END_ANIM;							
						}
					}
					// 卵ドロップのバグ対応
					else if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_GOLD)
					{
						if(tmpDrop.obj.GetComponent<SsSprite>().AnimFrame > 45.0f)
						{
							tmpDrop.obj.GetComponent<SsSprite>().Pause();
							tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_MONSTER_END_ANIM;
							GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TREASURE_OPEN);
						}
					}
                    else if (tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_TRADE_ITEM)
                    {
						if(tmpDrop.obj.GetComponent<SsSprite>().AnimFrame > 45.0f)
						{
							tmpDrop.obj.GetComponent<SsSprite>().Pause();
							tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_MONSTER_END_ANIM;
							GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TREASURE_OPEN);
						}
                    }
				}
				else if(tmpDrop.state == gb2EnemyDropData._DROP_STATE._DROP_STATE_MONSTER_END_ANIM)
				{
					Vector3 pos = tmpDrop.obj.transform.position;
					if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_MONSTER)
					{
						// Each call moves the item a fraction Time.deltaTime * 7 of the remaining
						// distance toward its counter label; at 60 fps this is about 0.117 of the
						// gap per frame, so it slows as it nears the label.
						pos.x -= (tmpDrop.obj.transform.position.x - questEggNumLabel.transform.position.x) * (Time.deltaTime * 7);
						pos.y -= (tmpDrop.obj.transform.position.y - questEggNumLabel.transform.position.y) * (Time.deltaTime * 7);
					}
					else if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_GOLD)
					{
						pos.x -= (tmpDrop.obj.transform.position.x - questCoinNumLabel.transform.position.x) * (Time.deltaTime * 7);
						pos.y -= (tmpDrop.obj.transform.position.y - questCoinNumLabel.transform.position.y) * (Time.deltaTime * 7);
					}
					else if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_TRADE_ITEM)
					{
						pos.x -= (tmpDrop.obj.transform.position.x - questTradeItemNumLabel.transform.position.x) * (Time.deltaTime * 7);
						pos.y -= (tmpDrop.obj.transform.position.y - questTradeItemNumLabel.transform.position.y) * (Time.deltaTime * 7);
					}
					tmpDrop.obj.transform.position = pos;
					
					Vector3 scale = new Vector3();
					// Scale shrinks by 10 percent per call regardless of frame time. From 1.0 it
					// drops to 0.0005 or below after 73 calls, about 1.2 seconds at 60 fps.
					scale.x = tmpDrop.obj.transform.localScale.x * 0.9f;
					scale.y = tmpDrop.obj.transform.localScale.y * 0.9f;
					
					if(scale.x <= 0.0005f)
					{
						tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_DESTROY;
					}
					else
					{
						tmpDrop.obj.transform.position = pos;
						tmpDrop.obj.transform.localScale = scale;
					}
				}
				else if(tmpDrop.state == gb2EnemyDropData._DROP_STATE._DROP_STATE_DESTROY)
				{
					// The reward is granted only when the item reaches DESTROY, after its flight
					// to the counter, and by its type: monster, coins or trade item.
					Destroy(tmpDrop.obj);
					tmpDrop.obj = null;
					if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_MONSTER)
					{
						getMonster(tmpDrop.monsterId);
					}
					else if(tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_GOLD)
					{
						getCoin(tmpDrop.goldNum);
					}
                    else if (tmpDrop.itemType == gb2EnemyDropData._DROP_ITEM_TYPE._DROP_ITEM_TYPE_TRADE_ITEM)
                    {
                        getTradeItem(tmpDrop.tradeItemId);
                    }
					tmpDrop.state = gb2EnemyDropData._DROP_STATE._DROP_STATE_INIT;
					tmpEnemy.dropList.Remove(tmpDrop);
					
					if(tmpEnemy.dropList.Count <= 0)
					{
						tmpEnemy.state = gb2Enemy._ENEMY_STATE._ENEMY_STATE_NONE;
					}
				}
			}
		}
	}
	
	// エネミー管理
	void enemyManager()
	{
		// Each enemy is updated, then its drops are advanced if it is in the item-drop state, then
		// its HP gauge is animated.
		for(int i = 0; i < enemyList.Count(); i++) 
		{
			enemyList[i].manager();
			if(enemyList[i].state == gb2Enemy._ENEMY_STATE._ENEMY_STATE_ITEM_DROP)
			{
				enemyDropManager(i);
			}
			enemyList[i].hpGaugeAnim();
		}
	}
	
	// ドロップアイテムのスプライト取得関数
	GameObject getDropMonsterSSprite(monsterMasterData.MONSTER_ATTRIBUTE _attribute)
	{
		// Attributes map red to 0, blue to 1, yellow to 2, green to 3, purple to 4 and gray to 5
		// in dropMonsterSsprite. Any other value falls back to index 0.
		int attribute = 0;
		
		if(_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED)
		{
			attribute = 0;
		}
		else if(_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE)
		{
			attribute = 1;
		}
		else if(_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW)
		{
			attribute = 2;
		}
		else if(_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN)
		{
			attribute = 3;
		}
		else if(_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE)
		{
			attribute = 4;
		}
		else if(_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GRAY)
		{
			attribute = 5;
		}
		return dropMonsterSsprite[attribute];
	}
	
	// ユニットエフェクトを消す
	void unitAttackEffectClear()
	{
		// Destroys every effect object still present, then empties the list.
		for(int i = 0; i < attackEffectList.Count; i++)
		{
			if(attackEffectList[i].attackEffect != null)
			{
				Destroy(attackEffectList[i].attackEffect);
			}
		}
		attackEffectList.Clear();
	}

	// プレイヤーユニット
	public int checkUnitState(gb2PlayerUnit._UNIT_STATE _state)
	{
		// Counts units in unitData that are in the given state.
		int ret = 0;
		
		foreach(gb2PlayerUnit tmpPlayerUnit in unitData)
		{
			if(tmpPlayerUnit.state == _state)
			{
				ret ++;
			}
		}
		
		return ret;
	}
	
	private bool setEnemyAttack()
	{
		// The block count is read once and passed to the attack lottery of whichever enemy acts.
		int block = checkBlockNum();
		
		// enemyAttackTernNum is a cursor shared across calls. Each call counts down the turns of
		// enemies from the cursor on and stops at the first one reaching 0 or below. That enemy's
		// index goes into actEnemy and the call returns true. For example, with turns 2, 1 and 3
		// and the cursor at 0, the first call leaves 1 and 0, makes enemy 1 act and sets the
		// cursor to 2; the next call sets enemy 2 to 2 and returns false.
		for(int i = enemyAttackTernNum; i < enemyList.Count; i ++)
		{
			enemyList[i].attackTurn --;
			enemyList[i].updateAttackTurn();
			
			enemyAttackTernNum ++;
			
			if(enemyList[i].attackTurn <= 0)
			{
				enemyList[i].setAiPatternLotList();
				enemyList[i].getAttackLot(block);
				actEnemy = i;
				
				return true;
			}
		}
		
		return false;
	}
}
