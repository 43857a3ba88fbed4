/*
 * Holds the endless-dungeon battle state and its presentation helpers. A borrowed action skill is
 * swapped into the leader's slot and later restored. Captures are checked, then finished once the
 * dead enemies have faded. Bound or paralysed enemies are shaken one at a time while unit status
 * icons are hidden, and the icons are restored afterwards. Fades and slide-ins run as coroutines.
 * The shared fields carry state between these steps: applyActiveSkill must run after
 * sharedActiveSkillInfo changes, and gameCatchEnemy resets the capture fields that BurstCapture
 * reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エンドレスダンジョンのステージ表示（ViewStageLabelByEndlessDungeon）が使う状態と演出：
/// スキルの貸し借り、捕獲、状態異常の表示、ステージの進行（progressStage）。
/// </summary>
public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// テクスチャ（幕など）のアニメの種類（windowSpriteAnimation）
	/// </summary>
	public enum _TEXTURE_ANIME
	{
		_FADEIN,
		_FADEOUT,
	}

	/// <summary>
	/// 演出が終わったあとに進むゲーム中の処理（windowSpriteAnimation）。_GAME_MAIN_NONE はそのまま。
	/// </summary>
	public enum _SUB_SEQ_GAME_MAIN
	{
		_GAME_MAIN_NONE = -1,
	}

	/// <summary>
	/// ポーズ（メニュー）ボタンと制限時間の表示の操作
	/// </summary>
	private class PauseButtonControl
	{
		/// <summary>
		/// The helper keeps no state of its own. Every operation reads the owner's header menu
		/// button and count timer when it is called.
		/// </summary>
		private GameBattle2 owner;

		public PauseButtonControl(GameBattle2 _owner)
		{
			owner = _owner;
		}

		/// <summary>
		/// _ng ならメニューボタンを押せなくする（演出中）
		/// </summary>
		public void setShowOutNG(bool _ng)
		{
			if (owner.headerMenuButton != null) {
				BoxCollider collider = owner.headerMenuButton.GetComponent<BoxCollider>();
				if (collider != null) {
					// Only the collider is switched, so the button stays visible but cannot be
					// tapped. Passing false enables it again. A missing button or collider makes
					// the call do nothing.
					collider.enabled = !_ng;
				}
			}
		}

		/// <summary>
		/// 制限時間のカウントを止めて消す
		/// </summary>
		public void stopTimeCounter()
		{
			// Acts only while the timer object is active, so a second call does nothing. The count
			// is set to zero with a null callback before the object is hidden.
			if (owner.m_CountTimerScript != null && owner.m_CountTimerScript.gameObject.activeSelf) {
				owner.m_CountTimerScript.SetCountTimer(0, null);
				owner.m_CountTimerScript.gameObject.SetActive(false);
			}
		}
	}

	// スキルの貸し借り
	private bool bIsSkillIconActive;					// 外した状態（借りたスキル）が発動中
	private int maintainedActiveSkillIndex = -1;		// スキルを借りているユニット（負ならなし）
	private Object activeSkillObjBackup;				// 借りたスキルのアイコン（Instantiate の複製）
	private actionSkillMasterData sharedActiveSkillInfo;	// 借りているスキル（null なら自分のスキル）
	private actionSkillMasterData leaderOwnActiveSkill;	// 借りている間のリーダー自身のスキル
	private int activeSkillBreakCount;					// BREAKスキルなどのスキル再演出中の数
	private bool bSkillView;							// スキル情報パネルを表示中

	// 捕獲
	private int processingCatchableIndex = -1;			// 捕獲するユニット（負なら捕獲しない）
	private bool bIsBurstCapture;						// 生きている敵をまとめて捕獲する
	private List<gb2Enemy> captureEnemy = new List<gb2Enemy>();
	private List<gb2EnemyAttackData> turnAttackList = new List<gb2EnemyAttackData>();

	// 表示
	private GameObject labelOnTop;						// 照準として一番上に表示するオブジェクト
	private bool isGamePause;							// メッセージ表示中
	private PauseButtonControl _pauseButtonControl;
	[SerializeField] GameObject gayLayer;				// 背景のボカシ
	[SerializeField] UIPanel outSkillInfoReleasePanel;	// 外したスキルの情報パネル
	[SerializeField] GameObject gb2TurnAttackCounter;	// 攻撃する敵の数の表示
	[SerializeField] GameObject NpcCutin;				// NPCのカットイン
	[SerializeField] GameObject viewEnemyNameLabelObj;	// 敵の名前ラベル
	[SerializeField] GameObject phraseObj;				// セリフ
	[SerializeField] GameObject[] comOrBossStageNames;	// ステージ名（StageManager._StageInfo ごと）
	private bool bIsNpcBattle;
	private bool isViewEnemyNameLabelActive;

	// パーティ変更
	private bool bIsShowChangePartyState;				// パーティ変更の可否を表示する
	private bool bIsChangePartyThisTurn;				// このターンにパーティ変更ができる

	private bool bLastBoss;								// 最後のボス
	private StageManager _progressStage;

	/// <summary>
	/// The helper is created on first access, so callers never see null, and one instance is reused
	/// for the life of this battle object.
	/// </summary>
	private PauseButtonControl pauseButtonControl
	{
		get {
			if (_pauseButtonControl == null) {
				_pauseButtonControl = new PauseButtonControl(this);
			}
			return _pauseButtonControl;
		}
	}

	/// <summary>
	/// エンドレスダンジョンの進行。最初に使うときにこのダンジョンのフロアから作り、フロア（stageNo）が
	/// 進めば今のステージも進める。
	/// </summary>
	private StageManager progressStage
	{
		get {
			// The StageManager is built once from the battle floor list and reused on every later
			// access.
			if (_progressStage == null) {
				_progressStage = new StageManager(masterDataManager.Instance.battleData.battleFloorLists);
			}
			// The current stage only moves forward. If stageNo is 5 and curStage is 3, curStage
			// becomes 5; if stageNo is lower than curStage, the stored value is kept.
			if (_progressStage.curStage < stageNo) {
				_progressStage.curStage = stageNo;
			}
			return _progressStage;
		}
	}

	//-------------------------------------------------------------------------
	// スキルの貸し借り

	/// <summary>
	/// 借りているスキル（sharedActiveSkillInfo）をリーダーのアクションスキルにする。null ならリーダー自身のスキルに戻す。
	/// </summary>
	private void applyActiveSkill()
	{
		// With no units there is no leader slot, so the borrowed and saved skills are left
		// unchanged.
		if (unitData == null || unitData.Length <= 0) {
			return;
		}
		gb2PlayerUnitSkillData leader = unitData[0].skillData;
		if (sharedActiveSkillInfo != null) {
			// The leader's own skill is saved only on the first swap. Borrowing a second skill
			// while one is active keeps the original in leaderOwnActiveSkill, so the later restore
			// returns the leader's real skill rather than the first borrowed one.
			if (leaderOwnActiveSkill == null) {
				leaderOwnActiveSkill = leader.actionSkillData;
			}
			leader.actionSkillData = sharedActiveSkillInfo;
		} else if (leaderOwnActiveSkill != null) {
			leader.actionSkillData = leaderOwnActiveSkill;
			leaderOwnActiveSkill = null;
		}
	}

	/// <summary>
	/// スキルの表示を今のスキルに合わせ、チャージの演出をやり直す
	/// </summary>
	private void updateActiveSkillWithAnimation()
	{
		// Stopping before starting makes a running charge effect restart from the beginning
		// instead of playing twice.
		SkillChargeEffectStop();
		SkillChargeEffectStart();
	}

	/// <summary>
	/// 借りていた恒常スキル（卵の色）を、各ユニット自身の eggConstantSkills に戻す
	/// </summary>
	private IEnumerator childSkillRestoration()
	{
		// Each unit must have at least three entries in eggConstantSkills. One unit is updated per
		// frame, so the full restore takes as many frames as there are units.
		foreach (gb2PlayerUnit ud in unitData) {
			monsterMasterData.MONSTER_ATTRIBUTE color;
			// The bool result records whether the code names a colour. For example, code 52 gives
			// true with red, and code 0 gives false with no attribute.
			ud.createEggConstant1 = eggConstantColor(ud.eggConstantSkills[0], out color);
			ud.createEggConstant1Color = color;
			ud.createEggConstant2 = eggConstantColor(ud.eggConstantSkills[1], out color);
			ud.createEggConstant2Color = color;
			ud.createEggConstant3 = eggConstantColor(ud.eggConstantSkills[2], out color);
			ud.createEggConstant3Color = color;
			yield return null;
		}
	}

	/// <summary>
	/// 卵の恒常スキルのコード 51〜55 を色（青・赤・緑・黄・紫）にする。それ以外は false。
	/// </summary>
	private static bool eggConstantColor(int _code, out monsterMasterData.MONSTER_ATTRIBUTE _color)
	{
		// _color is assigned on every path, so callers can use it even when the result is false.
		switch (_code) {
		case 51: _color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE; return true;
		case 52: _color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED; return true;
		case 53: _color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN; return true;
		case 54: _color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW; return true;
		case 55: _color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE; return true;
		}
		_color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE;
		return false;
	}

	/// <summary>
	/// スキル発動の演出：借りているスキル（なければリーダーのスキル）の名前を出し、演出が終わるまで待つ
	/// </summary>
	private IEnumerator ActiveSkillEffect()
	{
		// A borrowed skill takes precedence; the leader's skill is used only when nothing is
		// borrowed and a leader exists. With neither, the coroutine ends at once.
		actionSkillMasterData skill = sharedActiveSkillInfo;
		if (skill == null && unitData != null && unitData.Length > 0) {
			skill = unitData[0].skillData.actionSkillData;
		}
		if (skill == null) {
			yield break;
		}
		autoSkillStartEffectType = 0;
		// The name is cut at "Lv" by getStringSubstring. The effect is then initialised and
		// stepped once per frame until mainAutoSkillStartEffect reports that it has finished.
		autoSkillName = getStringSubstring(skill.SkillName, "Lv");
		initAutoSkillStartEffect();
		while (!mainAutoSkillStartEffect()) {
			yield return null;
		}
	}

	/// <summary>
	/// 外したスキルの情報パネルを画面の上へ戻して閉じ、終わったら _callback を呼ぶ
	/// </summary>
	private IEnumerator outSkillIconRelease(System.Action _callback)
	{
		// The slide plays only while the panel is showing. Otherwise the flag reset and the
		// callback happen in the same frame.
		if (bSkillView && outSkillInfoReleasePanel != null) {
			float time = 0.3f;
			// Moves the panel to local y 960 at a linear rate. The wait uses the same 0.3 s, so
			// the callback runs only after the move has finished.
			iTween.MoveTo(outSkillInfoReleasePanel.gameObject, iTween.Hash("y", 960.0f, "time", time, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(time);
		}
		bSkillView = false;
		if (_callback != null) {
			_callback();
		}
	}

	//-------------------------------------------------------------------------
	// 捕獲

	/// <summary>
	/// まとめて捕獲：captureEnemy の敵をすべて捕獲できるか確かめる
	/// </summary>
	private void BurstCapture(int _enemyAttackNum)
	{
		// Every enemy in captureEnemy is checked with the same catcher index and attack count. An
		// empty list does nothing.
		foreach (gb2Enemy enemy in captureEnemy) {
			enemy.checkCatchableState(processingCatchableIndex, _enemyAttackNum);
		}
	}

	/// <summary>
	/// 捕獲の演出：捕獲した敵の消える演出が終わるのを待って、捕獲の状態を終える
	/// </summary>
	private IEnumerator gameCatchEnemy()
	{
		// Polls once per frame while any enemy is still in the dead state. It then clears the
		// list, the burst flag and the catcher index so the next capture starts fresh.
		while (checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_DEAD) > 0) {
			yield return null;
		}
		captureEnemy.Clear();
		bIsBurstCapture = false;
		processingCatchableIndex = -1;
	}

	/// <summary>
	/// 敵の攻撃までのターンの表示を _turn にする
	/// </summary>
	private void showTurnCounter(gb2Enemy _enemy, int _turn)
	{
		// Enemies without a turn label are skipped without error.
		if (_enemy == null || _enemy.enemyAttackTurnLabel == null) {
			return;
		}
		UILabel label = _enemy.enemyAttackTurnLabel.GetComponentInChildren<UILabel>();
		if (label != null) {
			label.text = _turn.ToString();
		}
	}

	/// <summary>
	/// このターンに攻撃する敵の数を表示する
	/// </summary>
	private void TurnCounterUpdate(int _enemyAttackNum)
	{
		// gb2TurnAttackCounter must be assigned. A count of 2 shows "2"; a count of 0 or less
		// hides the counter after writing the number.
		UILabel label = gb2TurnAttackCounter.GetComponentInChildren<UILabel>();
		if (label != null) {
			label.text = _enemyAttackNum.ToString();
		}
		gb2TurnAttackCounter.SetActive(_enemyAttackNum > 0);
	}

	//-------------------------------------------------------------------------
	// 状態異常の表示

	/// <summary>
	/// バインドか麻痺の敵がいるか
	/// </summary>
	private bool existsBindOrParalyzeEnemy()
	{
		// A positive turn count for either status is enough, and the loop returns at the first
		// such enemy.
		foreach (gb2Enemy enemy in enemyList) {
			if (enemy.badStatusBindTern > 0 || enemy.badStatusParalysisTern > 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 演出の間、ユニットの状態異常の表示を隠す
	/// </summary>
	private void hideStatusAbnormalIconType()
	{
		// All three effects are turned off whatever the unit's current status.
		// StatusNAbnormalIconRestoration brings back the ones still in force.
		foreach (gb2PlayerUnit unit in unitData) {
			unit.bindEffectOn(false);
			unit.silenceEffectOn(false);
			unit.poisnEffectOn(false);
		}
	}

	/// <summary>
	/// バインド・麻痺の敵を揺らして状態を見せる
	/// </summary>
	private IEnumerator ShowStatusAbnormalIcon(gb2Enemy _enemy)
	{
		if (_enemy == null || _enemy.death) {
			yield break;
		}
		// Shakes with strength 10, then holds 0.5 s so that shakes run by
		// ShowStatusAbnormalIconALL do not overlap. Dead enemies are skipped without the wait.
		_enemy.setDamageShake(10);
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// バインド・麻痺の敵すべての状態を順に見せる
	/// </summary>
	private IEnumerator ShowStatusAbnormalIconALL()
	{
		// The enemies are shown in list order, each waiting for the previous one. Two affected
		// enemies take about one second.
		for (int i = 0; i < enemyList.Count; i++) {
			if (enemyList[i].badStatusBindTern > 0 || enemyList[i].badStatusParalysisTern > 0) {
				yield return StartCoroutine(ShowStatusAbnormalIcon(enemyList[i]));
			}
		}
	}

	/// <summary>
	/// 隠していたユニットの状態異常の表示を、残っている状態異常に合わせて戻す
	/// </summary>
	private IEnumerator StatusNAbnormalIconRestoration()
	{
		foreach (gb2PlayerUnit unit in unitData) {
			// Each icon returns only if its status still has turns left, so a status that ran out
			// while the icons were hidden stays hidden.
			unit.bindEffectOn(unit.badStatusBindTern > 0);
			unit.silenceEffectOn(unit.badStatusSilenceTern > 0);
			unit.poisnEffectOn(unit.badStatusPoisnTern > 0);
		}
		yield return null;
	}

	//-------------------------------------------------------------------------
	// 演出

	/// <summary>
	/// _obj（幕）を _delay 秒後から _time 秒で _alpha までフェードイン（またはフェードアウト）する。
	/// _destroy なら終わりで消す。終われば _nextSeq へ進む（_GAME_MAIN_NONE ならそのまま）。
	/// </summary>
	private void windowSpriteAnimation(GameObject _obj, _TEXTURE_ANIME _anime, float _time, bool _destroy, float _alpha, _SUB_SEQ_GAME_MAIN _nextSeq, float _delay)
	{
		// With a null object no coroutine is started and nothing else happens.
		if (_obj == null) {
			return;
		}
		StartCoroutine(windowSpriteAnimationMain(_obj, _anime, _time, _destroy, _alpha, _nextSeq, _delay));
	}

	private IEnumerator windowSpriteAnimationMain(GameObject _obj, _TEXTURE_ANIME _anime, float _time, bool _destroy, float _alpha, _SUB_SEQ_GAME_MAIN _nextSeq, float _delay)
	{
		if (_delay > 0.0f) {
			yield return new WaitForSeconds(_delay);
		}
		UIWidget widget = _obj.GetComponent<UIWidget>();
		// A fade-in always goes from 0 to _alpha. A fade-out starts from the widget's current
		// alpha, or from _alpha when there is no widget, and goes to 0.
		float from = (_anime == _TEXTURE_ANIME._FADEIN) ? 0.0f : ((widget != null) ? widget.alpha : _alpha);
		float to = (_anime == _TEXTURE_ANIME._FADEIN) ? _alpha : 0.0f;
		// The object is activated before the loop so that a hidden curtain becomes visible for a
		// fade-in.
		_obj.SetActive(true);
		// Alpha follows t / _time each frame. For example, a fade-in to 1 over 0.5 s shows 0.5 at
		// t = 0.25. With _time of 0 the loop body never runs.
		for (float t = 0.0f; t < _time; t += Time.deltaTime) {
			if (widget != null) {
				widget.alpha = Mathf.Lerp(from, to, t / _time);
			}
			yield return null;
		}
		// The exact end value is set here because the last loop step stops short of t = _time.
		if (widget != null) {
			widget.alpha = to;
		}
		// A fade-out leaves the object inactive; _destroy then removes it in either mode.
		if (_anime == _TEXTURE_ANIME._FADEOUT) {
			_obj.SetActive(false);
		}
		if (_destroy) {
			Destroy(_obj);
		}
	}

	/// <summary>
	/// ステージ名（comOrBossStageNames のうち表示中のもの）を左から出し、2秒後に消す。
	/// _isStory は物語のステージ（ボス・進化素材）の表示で、少し長く見せる。
	/// </summary>
	private void gameStoryStageLabelView(bool _isStory)
	{
		// Story labels are kept for 3 s and other labels for 2 s. The value is passed to
		// itweenAnimeStop.
		float viewTime = _isStory ? 3.0f : 2.0f;
		foreach (GameObject obj in comOrBossStageNames) {
			// Only labels that are already active are animated; null or hidden entries are
			// skipped.
			if (obj == null || !obj.activeSelf) {
				continue;
			}
			Vector3 pos = obj.transform.localPosition;
			// Each label jumps to local x -640, keeping its y and z. It then eases back to its
			// original x over 0.3 s.
			obj.transform.localPosition = new Vector3(-640.0f, pos.y, pos.z);
			iTween.MoveTo(obj, iTween.Hash("x", pos.x, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
			StartCoroutine(itweenAnimeStop(viewTime, obj));
		}
	}
}
