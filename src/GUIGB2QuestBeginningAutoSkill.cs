/*
 * Drives the quest-start panel that slides in a row of unit portraits with attribute-coloured
 * charge effects, then either reveals a next button or hands control to the quest tutorial. Awake
 * binds six unit slots and the button parent once. Init must come after it, and it clears leftover
 * tweens and hides everything. StartSequence arms the START state, and Update then runs a small
 * state machine on a shared countdown, m_WaitTime. START fills every slot in one frame and sets
 * the countdown to 0.4 seconds; the WAIT or TUTORIAL_INIT state acts once it runs out, and each
 * slide-in tween calls back with its slot index to switch that slot's effect on.
 */
using UnityEngine;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////
// クエスト開始時のオートスキル表示GUIクラス
public class GUIGB2QuestBeginningAutoSkill : MonoBehaviour {

	/// <summary>
	/// Sequence states read by Update; TUTORIAL_WAIT has no exit of its own and stays put until
	/// outside code changes the state.
	/// </summary>
	public enum SEQ_BEGINNING_AUTO_SKILL {
		START,
		WAIT,
		TUTORIAL_INIT,
		TUTORIAL_WAIT
	}
	private SEQ_BEGINNING_AUTO_SKILL m_SeqBeginninhAutoSkill;
	/// <summary>
	/// Lets outside code read or overwrite the current state; Update never leaves TUTORIAL_WAIT by
	/// itself.
	/// </summary>
	public SEQ_BEGINNING_AUTO_SKILL SeqBeginninhAutoSkill
	{
		get { return m_SeqBeginninhAutoSkill; }
		set { m_SeqBeginninhAutoSkill = value; }
	}

	// 親バトルクラス
	private GameBattle2 m_GameBattle;

	// 終了コールバック
	System.Action m_EndCallback;

	// ディレイ用
	private float m_WaitTime;

	/// <summary>
	/// Cached child references for one portrait slot, filled once in Awake so later code avoids
	/// repeated FindChild lookups.
	/// </summary>
	private class AutoSkillUnit
	{
		public GameObject UnitArea;
		public GameObject AutoSkillNameLabel;
		public GameStringsFont AutoSkillDescriptionLabel;
		public GameObject UnitTexture;
		public GameObject ChargeEffect;
		public GameObject ChargeEffectChild;
	}

	/// <summary>
	/// Number of slots looked up in Awake; the last one, index 5, is the slot fellow units are
	/// drawn into.
	/// </summary>
	private const int UNIT_MAX = 6;
	private List<AutoSkillUnit> m_AutoSkillUnitList;
	private GameObject m_NextButtonParent;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 初期設定
	void Awake() {
		this.m_AutoSkillUnitList = new List<AutoSkillUnit>();

		for (int i=0; i < UNIT_MAX; i++) {
			AutoSkillUnit autoSkillUnit = new AutoSkillUnit();

			// Child names count from 1 (AutoSkillUnit_1 to AutoSkillUnit_6) while list indexes
			// count from 0; a missing child makes the .gameObject access throw here.
			autoSkillUnit.UnitArea = this.gameObject.transform.FindChild("AutoSkillUnit_" + (i+1)).gameObject;
			autoSkillUnit.UnitArea.SetActive(false);

			autoSkillUnit.AutoSkillNameLabel = autoSkillUnit.UnitArea.transform.FindChild("AutoSkillNameLabel").gameObject;
			autoSkillUnit.AutoSkillDescriptionLabel = autoSkillUnit.UnitArea.transform.FindChild("AutoSkillDescriptionLabel").GetComponent<GameStringsFont>();
			autoSkillUnit.UnitTexture = autoSkillUnit.UnitArea.transform.FindChild("UnitTexture").gameObject;
			autoSkillUnit.ChargeEffect = autoSkillUnit.UnitArea.transform.FindChild("UnitChargeEffect").gameObject;
			autoSkillUnit.ChargeEffectChild = autoSkillUnit.ChargeEffect.transform.FindChild("UnitChargeEffectChild").gameObject;

			this.m_AutoSkillUnitList.Add(autoSkillUnit);
		}

		this.m_NextButtonParent = this.gameObject.transform.FindChild("NextButtonParent").gameObject;
		// Kept hidden until the WAIT state fades it in.
		this.m_NextButtonParent.SetActive(false);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 処理開始時の初期化処理
	void Start () {
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 更新
	void Update () {

		// Decreases by frame time while positive and is pinned at 0 otherwise, so a small negative
		// overshoot is cleared next frame; with 0.4 set in START at 60 fps, about 24 frames pass
		// before WAIT or TUTORIAL_INIT acts.
		if (this.m_WaitTime > 0f) {
			this.m_WaitTime -= Time.deltaTime;
		}
		else {
			this.m_WaitTime = 0;
		}
		
		switch (this.m_SeqBeginninhAutoSkill) {

			// オートスキル一覧をIN
			case SEQ_BEGINNING_AUTO_SKILL.START: {
				int unitAreaIndex = 0;
				// Every unit is placed within the same frame, so all slide-ins run together rather
				// than one after another.
				for (int i = 0; i < this.m_GameBattle.UnitData.Length; i++) {
					gb2PlayerUnit unit = this.m_GameBattle.UnitData[i];
					// Fellow units always take the last slot and others fill from slot 0, but
					// unitAreaIndex still counts a fellow: units A, B, fellow, C land in slots 0,
					// 1, 5 and 3.
					int index = unit.battlePlayerMonsterItem.Fellow ? (this.m_AutoSkillUnitList.Count - 1) : unitAreaIndex;

					AutoSkillUnit autoSkillUnit = this.m_AutoSkillUnitList[index];

					autoSkillUnit.UnitTexture.GetComponent<UITexture>().mainTexture = unit.thumUnitTexture;
					// Particle start colour and sprite tint share the attribute colour so both
					// parts of the effect match.
					autoSkillUnit.ChargeEffect.particleSystem.startColor = this.GetAttributeColor(unit.attribute);
                    autoSkillUnit.ChargeEffectChild.GetComponent<UISprite>().color = this.GetAttributeColor(unit.attribute);

					this.StartUnitSlideinAnim(autoSkillUnit.UnitArea, index);

					unitAreaIndex++;

					// Set on every pass, so the countdown runs from the last unit placed, the
					// sound is requested once per unit, and the state chosen below takes effect
					// after the loop.
					this.m_WaitTime = 0.4f;

					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_AUTO_SKILL_LIST_IN, false, false, 3);
					if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2) this.m_SeqBeginninhAutoSkill = SEQ_BEGINNING_AUTO_SKILL.TUTORIAL_INIT;
					else this.m_SeqBeginninhAutoSkill = SEQ_BEGINNING_AUTO_SKILL.WAIT;
				}
				break;
			}
			case SEQ_BEGINNING_AUTO_SKILL.WAIT:
				// Waits out the countdown; the activeSelf check keeps the fade from being
				// requested again on later frames once the button is active.
				if (this.m_WaitTime > 0f) break;
				if (!this.m_NextButtonParent.activeSelf) this.m_GameBattle.buttonFadeinAnim(this.m_NextButtonParent, 0f);
				break;

			case SEQ_BEGINNING_AUTO_SKILL.TUTORIAL_INIT:
				if (this.m_WaitTime > 0f) break;
				// The state moves on first so this hand-off runs once; the tutorial's own sequence
				// takes over from here.
				this.m_SeqBeginninhAutoSkill = SEQ_BEGINNING_AUTO_SKILL.TUTORIAL_WAIT;
				this.m_GameBattle.GuiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.AUTO_SKILL_TUTORIAL_1;
				break;

			case SEQ_BEGINNING_AUTO_SKILL.TUTORIAL_WAIT:
				break;
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// GUI初期化処理
	public void Init(GameBattle2 gameBattle, System.Action callback=null) {

		// 各情報の参照を取得しておく
		this.m_GameBattle = gameBattle;

		// アニメーション破棄
		iTween _iTween = this.gameObject.GetComponent<iTween>();
		// Removes an unfinished tween on the root so it cannot keep moving the panel after the
		// reset.
		if (_iTween != null) Destroy(_iTween);

		// 初期化前に破棄しておく
		this.transform.localScale = Vector3.one;

		// Each slot's slide tween is removed so no late callback turns its effect back on; the
		// sprite animation is rewound and the slot is hidden until START shows it again.
		for (int i = 0; i < this.m_AutoSkillUnitList.Count; i++) {
			AutoSkillUnit autoSkillUnit = this.m_AutoSkillUnitList[i];

			_iTween = autoSkillUnit.UnitArea.GetComponent<iTween>();
			if (_iTween != null) Destroy(_iTween);

			autoSkillUnit.ChargeEffectChild.GetComponent<UISpriteAnimation>().ResetToBeginning();
			autoSkillUnit.ChargeEffect.SetActive(false);

			autoSkillUnit.UnitArea.SetActive(false);
		}

		_iTween = this.m_NextButtonParent.GetComponent<iTween>();
		if (_iTween != null) Destroy(_iTween);

		this.m_NextButtonParent.SetActive(false);

	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// シーケンス開始
	public void StartSequence(System.Action endCallback=null) {

		// 終了コールバック設定
		this.m_EndCallback = endCallback;

		// The next Update repopulates every slot from m_GameBattle, so Init needs to have set it
		// first.
		this.m_SeqBeginninhAutoSkill = SEQ_BEGINNING_AUTO_SKILL.START;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// オートスキル表示エリアInアニメーションセットアップ
	private void StartUnitSlideinAnim(GameObject targetGameObject, int index) {

		// Starts the slot 640 units right in local space and activates it, so it is visible while
		// sliding to x 0 over 0.5 seconds with an easeOutBack overshoot.
		Util.SetLocalX(targetGameObject.transform, 640f);
		targetGameObject.SetActive(true);

		// iTween sends onComplete as a message to this.gameObject, which reaches the private
		// OnCompleteUnitMove with the slot index from oncompleteparams.
		iTween.MoveTo(targetGameObject, iTween.Hash("x", 0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack,
		                                            "onComplete", "OnCompleteUnitMove", "oncompleteparams", index, "onCompleteTarget", this.gameObject));
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// オートスキル表示エリアのIn完了
	private void OnCompleteUnitMove(int index) {
		// The index is the slot chosen in START, so a fellow's callback lights slot 5; rewinding
		// makes the sprite animation play from its first frame.
		AutoSkillUnit autoSkillUnit = this.m_AutoSkillUnitList[index];
		autoSkillUnit.ChargeEffect.SetActive(true);
		autoSkillUnit.ChargeEffectChild.GetComponent<UISpriteAnimation>().ResetToBeginning();
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 属性カラー
	private Color GetAttributeColor(monsterMasterData.MONSTER_ATTRIBUTE attribute) {
		// Starts from the blue value, so any attribute not listed below falls back to blue.
		Color color = Util.convertColor(66, 183, 231, 255);
		switch (attribute) {
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
				color = Util.convertColor(66, 183, 231, 255);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
				color = Util.convertColor(255, 103, 103, 255);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
				color = Util.convertColor(66, 231, 67, 255);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
				color = Util.convertColor(231, 226, 66, 255);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
				color = Util.convertColor(209, 103, 255, 255);
				break;
		}

		return color;
	}
}
