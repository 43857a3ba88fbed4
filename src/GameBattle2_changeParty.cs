/*
 * Manages switching between several parties in endless dungeon battles.
 * setEndlessDungeonPlayerUnitAndPlayerData builds one unit array and one PLAYER_DATA per party and
 * stores them in unitDataByEndlessDungeon and playerDataByEndlessDungeon. changeParty writes the
 * active unitData and playerData back into the slot at iPartySelectedIndex, then loads the chosen
 * slot and rebuilds unit layout, skills and HP display. The change runs through
 * mSubSeqChangeParty: the button handler enters VIEW_WINDOW, which opens the window and moves to
 * SELECT, where it waits until a party button calls changeParty and moves on to
 * AUTO_SKILL_EFFECT_START, which closes the window. setPartyChangeState enables or disables the
 * button and blocks changes while any unit is bound.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// Each call handles only the current step; VIEW_WINDOW does its work once and moves straight
	/// to SELECT, which does nothing until pushBtnChangePartyParty advances the step.
	/// </summary>
	private void subSeqChangeParty() {
		switch(mSubSeqChangeParty) {
		case _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_NONE:
			break;
			
		case _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_VIEW_WINDOW:		//--パーティ変更ウインドウを表示
			windowFadeinAnim(ChangePartyWindow.gameObject,"");
			if(bIsDestoryParty) {
				ChangePartyWindow.Show(iPartySelectedIndex, playerData.hp, false);
			} else {
				ChangePartyWindow.Show(iPartySelectedIndex, playerData.hp, true);
			}

			// パーティ変更状態のエフェクトを表示
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			this.ActiveFrontMask(true, 0.7f);

			mSubSeqChangeParty = _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_SELECT;
			break;
			
		case _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_SELECT:
			break;
			
		case _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_AUTO_SKILL_EFFECT_START:
			// The fade-out hands control to the AUTO_SKILL_CHECK puzzle step once the window is
			// closed.
			bIsChangeParty = true;

			windowFadeOutAnim(ChangePartyWindow.gameObject, _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_CHECK);

			// このタイミングで行わないとスキルエフェクトが前面に表示されてしまうため
			uiFrontMaskTexture.alpha = 0.0f;
			this.uiFrontMask.SetActive(false);

			// Returning to NONE keeps this step from running again on the next call.
			mSubSeqChangeParty = _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_NONE;
			break;
		}
	}
	
	/// <summary>エンドレスダンジョン用のPlayerUnit[]とPlayerDataを設定する</summary>
	private void setEndlessDungeonPlayerUnitAndPlayerData(){
		// Each x is one party; unit i of every party is bound to the shared scene objects
		// unitObjArray[i], unitAttackLabelArray[i] and unitRecoverLabelArray[i], so these arrays
		// need at least as many entries as the largest party.
		for(int x = 0; x < masterDataManager.Instance.battleData.battlePlayerEndlessMonsterLists.Length; x++){
			gb2PlayerUnit[] unitArray = new gb2PlayerUnit[masterDataManager.Instance.battleData.battlePlayerEndlessMonsterLists[x].Length];
			Debug.Log(	"setEndlessDungeonPlayerUnitAndPlayerData x=" + x + 
					  	" ud.Length=" +  unitArray.Length);

			for(int i = 0; i < masterDataManager.Instance.battleData.battlePlayerEndlessMonsterLists[x].Length; i++){
				// gb2PlayerUnitを設定、このタイミングで既に子のオブジェクトが作成されている
				// BattleInfoを設定
				unitArray[i] = new gb2PlayerUnit(masterDataManager.Instance.battleData.battlePlayerEndlessMonsterLists[x][i], this.unitObjArray[i], this.unitAttackLabelArray[i], this.gameObject.GetComponent<GameBattle2>());
				unitArray[i].setUnitRecoverLabelObj(this.unitRecoverLabelArray[i]);

				// 攻撃された時のエフェクトを設定
				unitArray[i].setUnitDamageEffect((GameObject)GameObject.Instantiate(enemyHitEffectWhite));

				// ユニットエフェクトを配置(全体回復時に表示できるようにエフェクトは属性ごとに持たせておく)
				Color paramcolor = new Color();
				// The attribute picks the effect prefab from unitEffectArray indices 0 to 4 and
				// the tint used by the three charge effects below; any other attribute leaves no
				// unit effect and paramcolor as new Color() with all components zero.
				switch(unitArray[i].attribute){
				case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
					unitArray[i].setUnitEffect((GameObject)GameObject.Instantiate(this.unitEffectArray[0]));
					paramcolor = Util.convertColor(66.0f, 183.0f, 231.0f, 255.0f);
					break;
				case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
					unitArray[i].setUnitEffect((GameObject)GameObject.Instantiate(this.unitEffectArray[1]));
					paramcolor = Util.convertColor(255.0f, 103.0f, 103.0f, 255.0f);
					break;
				case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
					unitArray[i].setUnitEffect((GameObject)GameObject.Instantiate(this.unitEffectArray[2]));
					paramcolor = Util.convertColor(66.0f, 231.0f, 67.0f, 255.0f);
					break;
				case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
					unitArray[i].setUnitEffect((GameObject)GameObject.Instantiate(this.unitEffectArray[3]));
					paramcolor = Util.convertColor(231.0f, 226.0f, 66.0f, 255.0f);
					break;
				case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
					unitArray[i].setUnitEffect((GameObject)GameObject.Instantiate(this.unitEffectArray[4]));
					paramcolor = Util.convertColor(209.0f, 103.0f, 255.0f, 255.0f);
					break;
				}

				unitArray[i].setUnitSkillChargeEffect((GameObject)GameObject.Instantiate(this.mySkillActiveDefault), paramcolor);
				unitArray[i].setUnitChargeEffect((GameObject)GameObject.Instantiate(this.unitChargeEffect), paramcolor);
				unitArray[i].setAttackPlusChargeEffect((GameObject)GameObject.Instantiate(this.attackPlusChargeEffect), paramcolor);
			}// for(int i = 0; i < masterDataManager.Instance.battleData.battlePlayerEndlessMonsterLists[x].Length; i++)が終了


			// === スキル処理関連の初期化 ===
			// ---設定したユニットリストを保存---
			this.unitDataByEndlessDungeon.Add(unitArray);
			// this.unitData = unitArrayだと紐付けされて　=に変更
			// this.unitDataByEndlessDungeon[x]だと紐付けされて　=に変更
			this.unitData = new gb2PlayerUnit[unitArray.Length];
			// unitData gets its own array, separate from the one stored in the list, though the
			// gb2PlayerUnit objects inside are the same.
			for(int j = 0; j < unitArray.Length; j++){
				this.unitData[j] = unitArray[j];
			}

			// ---敵ユニットのスキルを設定---
			this.setAutoSkillFirst();

			// ---敵ユニットのスキルを設定---
			this.SetAutoSkillsTurnStart(this.stageNo + 1);

			// ---プレイヤーデータを設定---
			PLAYER_DATA pd = new PLAYER_DATA();
			// Each party starts at full HP, taken from getPlayerMaxHp after unitData was set to
			// this party; level and experience come from the shared user data.
			pd.maxHp = this.getPlayerMaxHp();;
			pd.hp = pd.maxHp;
			pd.hpCount = pd.maxHp;
			pd.hpPresentValue = 1f;
			pd.hpTargetValue = 1f;
			pd.damage = 0;
			pd.recover = 0;
			pd.lv = masterDataManager.Instance.userDataInfo.Lv;
			pd.exp = masterDataManager.Instance.userDataInfo.Exp;
			pd.actionEggDeleteNum = 0;
			pd.actionBomDeleteNum = 0;
			pd.actionSkillDamage = 0;
			pd.bomAttack = false;

			// Add appends, so pd lands at index x, and unitDataByEndlessDungeon[x] below is this
			// party, only if both lists were empty before the call.
			this.playerDataByEndlessDungeon.Add(pd);

			// show endless deu data
			ChangePartyWindow.SetPartyStatus(x, pd, unitDataByEndlessDungeon[x]);
		}// for(int x;...)の終了
	}

	/// <summary>
	/// With isInit true the auto skill setup is skipped; the outgoing party is saved only when
	/// iPartySelectedIndex is zero or more, so a first call with a negative index just loads the
	/// chosen party.
	/// </summary>
	private void changeParty(int index, bool isInit = false) {
		// 今のキャラを非表示
		foreach(GameObject unit in unitObjArray) {
			unit.SetActive(false);
		}
		// The outgoing units are cleared and their charge and sacrifice effects hidden before they
		// are stored away.
		for(int i = 0; i < unitData.Length; i++) {
			unitData[i].clearParam();
			unitData[i].unitSkillChargeEffect.SetActive(false);
			unitData[i].unitSacrifice.SetActive(false);
		}
		// 仲間かばいによるエフェクト削除
		allUnitBindEffectDestroy();
		// 仲間沈黙によるエフェクト削除
		allUnitSilenceEffectDestroy();

		// 現在のユニットをセット
		if(iPartySelectedIndex >= 0) {
			// The current array is stored by reference; unitData is then pointed at a fresh array,
			// so later element changes to it leave this slot alone.
			unitDataByEndlessDungeon[iPartySelectedIndex] = unitData;
		}
		// Only the slots up to the new party's size are shown again, so unit objects beyond a
		// smaller party stay hidden.
		unitData = new gb2PlayerUnit[unitDataByEndlessDungeon[index].Length];
		for(int i = 0; i < unitDataByEndlessDungeon[index].Length; i++) {
			unitData[i] = unitDataByEndlessDungeon[index][i];
			unitData[i].unitThumTex.GetComponent<UITexture>().mainTexture = unitData[i].thumUnitTexture;
			unitData[i].colorChange(unitData[i].attribute);
			this.unitObjArray[i].SetActive(true);
			unitData[i].unitSkillEffectSe = GameSoundManager._SOUND_SE._SOUND_SE_NONE;
			// A skill sound is set only for a positive actionSkillId; otherwise the unit keeps
			// _SOUND_SE_NONE.
			if(unitData[i].skillData.actionSkillId > 0) {
				unitData[i].unitSkillEffectSe = SkillManager.setUnitSkillSe(unitData[i].skillData.actionSkillId, unitData[i].skillData.actionSkillData.SoundEffect);
			}
		}

		//--リソース読み込み
		if(null != unitPositionParent) Destroy(unitPositionParent);
		if (m_IsMultiPlay) {
			unitPositionParent = (GameObject)GameObject.Instantiate(Resources.Load("Quest/UnitPosition/MultiPlayUnit_"+unitData.Length+"Unit"));
		} else {
			unitPositionParent = (GameObject)GameObject.Instantiate(Resources.Load("Quest/UnitPosition/UnitPosition_"+unitData.Length+"Unit"));
		}
		unitPositionParent.transform.parent = GamePanel.transform;
		unitPositionParent.transform.position = new Vector3(0,0,0);
		unitPositionParent.transform.localScale = Vector3.one;

		Vector3 vec = Vector3.zero;

		// The prefab is expected to have one child per unit, named Unit1, Unit2 and so on, since
		// child i is looked up by name and applied to unitData[i].
		for(int i = 0; i < unitPositionParent.transform.childCount; i++) {
			string Id = "Unit"+(i+1).ToString();
			vec = unitPositionParent.transform.FindChild(Id).localPosition;
			unitData[i].obj.transform.localPosition = vec;
			unitData[i].dPosition = vec;
			unitData[i].nPosition = vec;
			unitData[i].basePosition = vec;
			unitData[i].attackLabel.UnitAttackLabel.transform.localPosition = vec;
			// The attack label takes the unit's position with its local y set to 300, and that
			// result is saved as its default position.
			Util.SetLocalY(unitData[i].attackLabel.UnitAttackLabel.transform, 300f);
			unitData[i].attackLabel.UnitAttackLabelDefPos = unitData[i].attackLabel.UnitAttackLabel.transform.localPosition;
			unitData[i].checkSacrifice();
		}

		//--デフォルト位置を設定
		foreach(gb2PlayerUnit unit in unitData) {
			// World positions are read only after every local position above is set, so each
			// default reflects the new layout.
			unit.defaultWorldPosition = unit.obj.transform.position;
		}

		// パーティ更新時のみの処理
		if(!isInit) {
			//--オート＆手動スキルの設定
			this.setAutoSkillFirst();
			this.SetAutoSkillsTurnStart(this.stageNo + 1);
		}

		// スキルエフェクト
		SkillChargeEffectStart();

		// プレイヤーデータの受け渡し
		if(iPartySelectedIndex >= 0) {
			// HP data is swapped the same way as units: the current playerData goes back to the
			// old slot before the chosen slot is loaded.
			playerDataByEndlessDungeon[iPartySelectedIndex] = playerData;
		}
		playerData = playerDataByEndlessDungeon[index];

		// プレイヤーのHPバー
		updatePlayerHpGauge();
		playerMaxHpNum.text = playerData.maxHp.ToString();
		unitHpBarWhiteUisp.fillAmount = playerData.hpPresentValue;
		// At a target of 25% or less the red HP animation is shown and the yellow one hidden;
		// above that these two objects are left as they were.
		if(playerData.hpTargetValue <= 0.25f) {
			hpSSAnimRedParent.SetActive(true);
			hpSSAnimYellowParent.SetActive(false);
		}

		//--Egg恒常スキルの抽選
		setCreateEggColorLot();

		// Updated last, so the save-back steps above still used the previous party's index.
		iPartySelectedIndex = index;
	}

	private void changeParthButtonEvent() {
		// The window opens only when changes are allowed and the puzzle is in its main select
		// state; any other press is ignored.
		if(true == bIsCanChangeParty && mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_MAIN && mSeqPlay == _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_SELECT){
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CHANGE_PARTY;
			mSubSeqChangeParty = _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_VIEW_WINDOW;
		}
	}

	private void pushBtnChangePartyBack() {
		if(this.mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_CHANGE_PARTY){
			windowFadeOutAnim(ChangePartyWindow.gameObject, _SEQ_PUZZLE._SEQ_PUZZLE_MAIN);

			// パーティ変更状態のエフェクトを表示しない
			uiFrontMaskTexture.alpha = 0.0f;
			this.uiFrontMask.SetActive(false);

			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL);
		}
	}

	private void pushBtnChangePartyParty(string strIndex) {
		// Party buttons work only in SELECT, so presses after the first are ignored once the step
		// advances; strIndex must parse as an integer or int.Parse throws.
		if(this.mSubSeqChangeParty == _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_SELECT){
			int index = int.Parse(strIndex);
			this.changeParty(index);

			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			this.mSubSeqChangeParty = _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_AUTO_SKILL_EFFECT_START;

			ResumeSave(true);
		}
	}

	/// <summary>バインド状態のユニットがいるか</summary>
	private bool existsBindPlayer() {
		for(int i = 0; i < unitData.Length; i++) {
			if(unitData[i].badStatusBindTern > 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>パーティ変更ボタンの状態を設定する</summary>
	private void setPartyChangeState(bool allow) {
		// Bind overrides allow: any unit with badStatusBindTern above zero disables changes and
		// shows the bind icon.
		if(existsBindPlayer()) {
			// バインド中は変更不可
			bIsCanChangeParty = false;
			BindIconParticle.SetActive(true);
			BackgroundBlink.SetActive(false);
			BackgroundGray.SetActive(true);
			BackgroundNormal.SetActive(false);
		} else if(allow) {
			bIsCanChangeParty = true;
			BindIconParticle.SetActive(false);
			BackgroundGray.SetActive(false);
			BackgroundNormal.SetActive(true);
			BackgroundBlink.SetActive(true);
			// The blink restarts from transparent each time changes become allowed.
			BackgroundBlink.GetComponent<UISprite>().alpha = 0.0f;
			BackgroundBlink.GetComponent<TweenAlpha>().ResetToBeginning();
		} else {
			bIsCanChangeParty = false;
			BindIconParticle.SetActive(false);
			BackgroundBlink.SetActive(false);
			BackgroundGray.SetActive(true);
			BackgroundNormal.SetActive(false);
		}
	}

	/// <summary>生存しているパーティ数</summary>
	private int ArrivePartyNum() {
		// Counts stored parties with hp above zero; the active party's current hp lives in
		// playerData and reaches this list only when changeParty writes it back.
		int num = 0;
		foreach(PLAYER_DATA pd in playerDataByEndlessDungeon) {
			if(pd.hp > 0) {
				num++;
			}
		}
		return num;
	}

	/// <summary>パーティ数のラベルを設定する</summary>
	private void SetPartyLabelNum(int iPartyNum) {
		// Zero or negative counts leave the label unchanged; a count of 1 turns it red, and
		// nothing here sets the color back for larger counts.
		if(iPartyNum > 0) {
			ChangePartyLabelNum.GetComponent<UILabel>().text = iPartyNum.ToString();
			if(iPartyNum == 1) {
				ChangePartyLabelNum.GetComponent<UILabel>().color = Color.red;
			}
		}
	}
}
