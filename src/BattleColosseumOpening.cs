/*
 * Runs the colosseum battle opening as a per-frame state machine. After opStart, Update dollies
 * the camera and raises the fence, slides both unit groups to centre, then checks units for auto
 * skills. If there are any, it dims the screen and shows the player panel, then the enemy panel,
 * each closed by a tap or its Next button. It then plays the battle start effect and sets
 * IsOpeningEnd. iTween completion callbacks set flags that the wait states poll, EasyTouch
 * handlers write touchStart, and BattleColosseumMain.IsAllSkip overrides the sequence on every
 * frame it is true.
 */
using System;
using UnityEngine;
using System.Collections;


public class BattleColosseumOpening : MonoBehaviour
{
#region - Enum -
	/// <summary>
	/// Main opening states. In _NONE the Update switch does nothing; opStart moves to _CAMERA_MOVE,
	/// and _OP_END sets the end flag and drops back to _NONE.
	/// </summary>
	public enum _SEQ_BATTLE_COLOSSEUM_OP
	{
		_NONE = -1,

		_FADE_IN,
		_CAMERA_MOVE,
		_CAMERA_MOVE_WAIT,
		_UNIT_ANIM_WAIT,
		_AUTO_SKILL_CHECK,
		_AUTO_SKILL_EFFECT,
		_BATTLE_START_ANIM,
		_BATTLE_START_ANIM_WAIT,

		_OP_END
	}

	/// <summary>
	/// Sub-states stepped by autoSkillEffectMain only while the main state is _AUTO_SKILL_EFFECT.
	/// The order is INIT, WAIT, ENEMY_INIT, ENEMY_WAIT, FADE_OUT. INIT jumps to ENEMY_INIT when the
	/// player side has no auto skill, and ENEMY_INIT jumps to FADE_OUT when the enemy side has
	/// none.
	/// </summary>
	public enum _SEQ_AUTO_SKILL_EFFECT
	{
		_NONE = 0,
		_SEQ_AUTO_SKILL_EFFECT_INIT,
		_SEQ_AUTO_SKILL_EFFECT_WAIT,
		_SEQ_AUTO_SKILL_ENEMY_EFFECT_INIT,
		_SEQ_AUTO_SKILL_ENEMY_EFFECT_WAIT,
		_SEQ_AUTO_SKILL_EFFECT_FADE_OUT,
	}
#endregion - Enum -

#region - Structure -
	/// <summary>
	/// Widgets of one side's info panel, filled by child-name lookups in Start. The PlayerInfoGo
	/// and EnemyPlayerInfoGo getters return struct copies, but the copied fields still reference
	/// the same scene objects.
	/// </summary>
	public struct PLAYER_INFO_GO
	{
		public GameObject ASU_InfoParent;
		public GameStringsFont ASU_userName;
		public UILabel ASU_battleWinsNumLabel;
		public UILabel ASU_battleLoseNumLabel;
		public UILabel ASU_battleRankNumLabel;
		public GameObject ASU_battleRankLabel;
		public GameObject ASU_battleOutRangeLabel;
		public GameObject ASU_NextButtonParent;
	};

	/// <summary>
	/// One row of a side's auto-skill list. Start binds the slots to children named
	/// ASU_AutoSkillUnit_1 to ASU_AutoSkillUnit_5 and hides them until they are filled.
	/// </summary>
	private struct AUTO_SKILL_UNIT
	{
		public GameObject ASU_AutoSkillUnit;

		public GameObject ASU_AutoSkillNameLabel;
		public GameStringsFont ASU_AutoSkillDescriptionLabel;

		public GameObject ASU_UnitTexture;
		public GameObject ASU_UnitChargeEffect;
		public GameObject ASU_UnitChargeEffectChild;
	};
#endregion - Structure -

	[SerializeField] BattleColosseumMain battleColosseumMain;
	[SerializeField] GameObject			fadeinFadeOutScreen;
	[SerializeField] GameObject			panel2;
	[SerializeField] UITexture      	uiFrontMask;
	[SerializeField] GameObject			mapCamera;
					 /// <summary>
					 /// Looked up by name in Start. It rises during _CAMERA_MOVE and drops back
					 /// with a bounce once the units have moved.
					 /// </summary>
					 GameObject 		fence;
	[SerializeField] GameObject			colosseumBattleStart;
	[SerializeField] GameObject 		playerAutoSKillUI;
	[SerializeField] GameObject 		enemyAutoSKillUI;

	private bool					isOpeningEnd		= false;
	/// <summary>
	/// Set true by the camera tween's onComplete (cameraMoveFinish) and polled in
	/// _CAMERA_MOVE_WAIT.
	/// </summary>
	private bool					isCameraMoveEnd		= false;
	/// <summary>
	/// Set true by the enemy unit tween's onComplete (unitMoveEnd) and polled in _UNIT_ANIM_WAIT.
	/// </summary>
	private bool					isUnitMoveEnd		= false;

	private float					mainSeqWaitTime		= 0;


	/// <summary>
	/// The fill loops index these arrays by the count of units with AutoSkillId &gt; 0, so a side
	/// may have at most five such units.
	/// </summary>
	private AUTO_SKILL_UNIT[]		autoSkillPlayerUnitArray = new AUTO_SKILL_UNIT[5];
	private AUTO_SKILL_UNIT[]		autoSkillEnemyUnitArray = new AUTO_SKILL_UNIT[5];

	public _SEQ_AUTO_SKILL_EFFECT	mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._NONE;

	public _SEQ_BATTLE_COLOSSEUM_OP	seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._NONE;

	private PLAYER_INFO_GO			playerInfoGo = new PLAYER_INFO_GO();
	private PLAYER_INFO_GO			enemyPlayerInfoGo = new PLAYER_INFO_GO();

	/// <summary>
	/// Set in _AUTO_SKILL_CHECK when any unit on that side has AutoSkillData; they decide which
	/// panels the sub-sequence shows.
	/// </summary>
	private bool					isPlayerAutoSkillPlay = false;
	private bool					isEnemyAutoSkillPlay = false;

	/// <summary>
	/// Countdown in seconds, clamped at 0 in autoSkillEffectMain. It is set to 0.4 after a list
	/// appears, and taps are ignored until it runs out.
	/// </summary>
	private float					unitAutoSkillWait = 0;

	/// <summary>
	/// Next free slot while a list is filled, so filled slots are always contiguous from 0.
	/// </summary>
	private int						autoSkillCheckUnitNum = 0;

	/// <summary>
	/// Sentinel meaning "no touch this frame". Update writes it into every touch coordinate at the
	/// end of each frame.
	/// </summary>
	private const int				TOUCH_NONE = -1000;

	/// <summary>
	/// World-space touch positions written by the EasyTouch handlers. touchStart holds a tap only
	/// until the end of the next Update, which resets it.
	/// </summary>
	private Vector2					touchStart  = new Vector2(0,0);
	private Vector2					touchDown   = new Vector2(0,0);
	private Vector2					touchEnd    = new Vector2(0,0);

#region - Property -
	public GameObject PlayerAutoSKillUI
	{
		get { return playerAutoSKillUI; }
		set { playerAutoSKillUI = value; }
	}

	public GameObject EnemyAutoSKillUI
	{
		get { return enemyAutoSKillUI; }
		set { enemyAutoSKillUI = value; }
	}

	public PLAYER_INFO_GO PlayerInfoGo
	{
		get { return playerInfoGo; }
	}

	public PLAYER_INFO_GO EnemyPlayerInfoGo
	{
		get { return enemyPlayerInfoGo; }
	}

	public bool IsOpeningEnd
	{
		get { return isOpeningEnd; }
		set { isOpeningEnd = value; }
	}
#endregion - Property -

#region - SEQ Method -
	//===========================================================================
	// Method
	//===========================================================================
	void Awake()
	{
	}

	/// <summary>
	/// Caches every panel widget by exact child name. FindChild yields null for a misspelt name,
	/// and the following .gameObject or GetComponent access then throws. Slots and Next buttons
	/// start hidden so that only filled rows appear later.
	/// </summary>
	void Start()
	{
		for(int i=0;i<autoSkillPlayerUnitArray.Length;i++)
		{
			autoSkillPlayerUnitArray[i].ASU_AutoSkillUnit				= playerAutoSKillUI.transform.FindChild("ASU_AutoSkillUnit_" + (i + 1)).gameObject;
			autoSkillPlayerUnitArray[i].ASU_AutoSkillUnit.SetActive		(false);
			autoSkillPlayerUnitArray[i].ASU_AutoSkillNameLabel			= autoSkillPlayerUnitArray[i].ASU_AutoSkillUnit.transform.FindChild("ASU_AutoSkillNameLabel").gameObject;
			autoSkillPlayerUnitArray[i].ASU_AutoSkillDescriptionLabel	= autoSkillPlayerUnitArray[i].ASU_AutoSkillUnit.transform.FindChild("ASU_AutoSkillDescriptionLabel").GetComponent<GameStringsFont>();
			autoSkillPlayerUnitArray[i].ASU_UnitTexture					= autoSkillPlayerUnitArray[i].ASU_AutoSkillUnit.transform.FindChild("ASU_UnitTexture").gameObject;
			autoSkillPlayerUnitArray[i].ASU_UnitChargeEffect			= autoSkillPlayerUnitArray[i].ASU_AutoSkillUnit.transform.FindChild("ASU_UnitChargeEffect").gameObject;
			autoSkillPlayerUnitArray[i].ASU_UnitChargeEffectChild		= autoSkillPlayerUnitArray[i].ASU_UnitChargeEffect.transform.FindChild("ASU_UnitChargeEffectChild").gameObject;
		}
		playerInfoGo.ASU_NextButtonParent			= playerAutoSKillUI.transform.FindChild("ASU_PlayerNextButtonParent").gameObject;
		playerInfoGo.ASU_NextButtonParent.SetActive	(false);

		playerInfoGo.ASU_InfoParent					= playerAutoSKillUI.transform.FindChild("ASU_PlayerInfoParent").gameObject;
		playerInfoGo.ASU_userName					= playerInfoGo.ASU_InfoParent.transform.FindChild("PlayerUserNameLabel").GetComponent<GameStringsFont>();
		playerInfoGo.ASU_battleWinsNumLabel			= playerInfoGo.ASU_InfoParent.transform.FindChild("PlayerBattleWinsNumLabel").GetComponent<UILabel>();
		playerInfoGo.ASU_battleLoseNumLabel			= playerInfoGo.ASU_InfoParent.transform.FindChild("PlayerBattleLoseNumLabel").GetComponent<UILabel>();
		playerInfoGo.ASU_battleRankNumLabel			= playerInfoGo.ASU_InfoParent.transform.FindChild("PlayerBattleRankNumLabel").GetComponent<UILabel>();
		playerInfoGo.ASU_battleRankLabel			= playerInfoGo.ASU_InfoParent.transform.FindChild("PlayerBattleRankLabel").gameObject;
		playerInfoGo.ASU_battleOutRangeLabel		= playerInfoGo.ASU_InfoParent.transform.FindChild("PlayerBattleOutRangeLabel").gameObject;

		for(int i=0;i<autoSkillEnemyUnitArray.Length;i++)
		{
			autoSkillEnemyUnitArray[i].ASU_AutoSkillUnit				= enemyAutoSKillUI.transform.FindChild("ASU_AutoSkillUnit_" + (i + 1)).gameObject;
			autoSkillEnemyUnitArray[i].ASU_AutoSkillUnit.SetActive		(false);
			autoSkillEnemyUnitArray[i].ASU_AutoSkillNameLabel			= autoSkillEnemyUnitArray[i].ASU_AutoSkillUnit.transform.FindChild("ASU_AutoSkillNameLabel").gameObject;
			autoSkillEnemyUnitArray[i].ASU_AutoSkillDescriptionLabel	= autoSkillEnemyUnitArray[i].ASU_AutoSkillUnit.transform.FindChild("ASU_AutoSkillDescriptionLabel").GetComponent<GameStringsFont>();
			autoSkillEnemyUnitArray[i].ASU_UnitTexture					= autoSkillEnemyUnitArray[i].ASU_AutoSkillUnit.transform.FindChild("ASU_UnitTexture").gameObject;
			autoSkillEnemyUnitArray[i].ASU_UnitChargeEffect				= autoSkillEnemyUnitArray[i].ASU_AutoSkillUnit.transform.FindChild("ASU_UnitChargeEffect").gameObject;
			autoSkillEnemyUnitArray[i].ASU_UnitChargeEffectChild		= autoSkillEnemyUnitArray[i].ASU_UnitChargeEffect.transform.FindChild("ASU_UnitChargeEffectChild").gameObject;
		}
		enemyPlayerInfoGo.ASU_NextButtonParent				= enemyAutoSKillUI.transform.FindChild("ASU_EnemyNextButtonParent").gameObject;
		enemyPlayerInfoGo.ASU_NextButtonParent.SetActive	(false);

		enemyPlayerInfoGo.ASU_InfoParent					= enemyAutoSKillUI.transform.FindChild("ASU_EnemyInfoParent").gameObject;
		enemyPlayerInfoGo.ASU_userName						= enemyPlayerInfoGo.ASU_InfoParent.transform.FindChild("EnemyUserNameLabel").GetComponent<GameStringsFont>();
		enemyPlayerInfoGo.ASU_battleWinsNumLabel			= enemyPlayerInfoGo.ASU_InfoParent.transform.FindChild("EnemyBattleWinsNumLabel").GetComponent<UILabel>();
		enemyPlayerInfoGo.ASU_battleLoseNumLabel			= enemyPlayerInfoGo.ASU_InfoParent.transform.FindChild("EnemyBattleLoseNumLabel").GetComponent<UILabel>();
		enemyPlayerInfoGo.ASU_battleRankNumLabel			= enemyPlayerInfoGo.ASU_InfoParent.transform.FindChild("EnemyBattleRankNumLabel").GetComponent<UILabel>();
		enemyPlayerInfoGo.ASU_battleRankLabel				= enemyPlayerInfoGo.ASU_InfoParent.transform.FindChild("EnemyBattleRankLabel").gameObject;
		enemyPlayerInfoGo.ASU_battleOutRangeLabel			= enemyPlayerInfoGo.ASU_InfoParent.transform.FindChild("EnemyBattleOutRangeLabel").gameObject;

		// Starts a one-second fade from opaque black.
		gameFadeIn(1);

		fence = GameObject.Find("fence");
	}

	void Update()
	{
		// Checked before the state switch, so while the skip flag is set no state advances and
		// skipEvent runs again every frame.
		if(battleColosseumMain.IsAllSkip == true)
		{
			skipEvent();
			return;
		}

		switch (seqBattleColosseumOp)
		{
			// The fence rises to local y 4 in 1 s while the camera moves to local z -50 in 1.5 s.
			// Only the longer camera tween reports completion, so the fence has already finished
			// when the wait ends.
			case _SEQ_BATTLE_COLOSSEUM_OP._CAMERA_MOVE:
				iTween.MoveTo(fence, iTween.Hash("y", 4, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(mapCamera, iTween.Hash("z", -50, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutExpo, "onComplete", "cameraMoveFinish", "oncompleteparams", string.Empty, "onCompleteTarget", gameObject));

				// Advancing immediately ensures the tweens are started only once.
				seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._CAMERA_MOVE_WAIT;
				break;

			case _SEQ_BATTLE_COLOSSEUM_OP._CAMERA_MOVE_WAIT:
				if(isCameraMoveEnd == true)
				{
					// Both unit parents slide to local x 0 in the same 0.5 s. Only the enemy tween
					// carries the unitMoveEnd callback, which also covers the player tween because
					// the durations match.
					iTween.MoveTo(battleColosseumMain.PlayerUnitParent, iTween.Hash("x", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutExpo));
					iTween.MoveTo(battleColosseumMain.EnemyUnitParent, iTween.Hash("x", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutExpo, "onComplete", "unitMoveEnd", "oncompleteparams", string.Empty, "onCompleteTarget", gameObject));
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_THUNDER);

					seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._UNIT_ANIM_WAIT;
				}
				break;

			case _SEQ_BATTLE_COLOSSEUM_OP._UNIT_ANIM_WAIT:
				if(isUnitMoveEnd == true)
				{
					// The fence drops back to y 0 with a bounce while the info parents pop in.
					iTween.MoveTo(fence, iTween.Hash("y", 0, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce));

					buttonFadeinAnim(battleColosseumMain.PlayerInfoParent);
					buttonFadeinAnim(battleColosseumMain.EnemyInfoParent);

					seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._AUTO_SKILL_CHECK;
				}
				break;

			case _SEQ_BATTLE_COLOSSEUM_OP._AUTO_SKILL_CHECK:
				// A single unit with AutoSkillData on either side is enough to enter
				// _AUTO_SKILL_EFFECT. The list fill later selects units by AutoSkillId > 0 and
				// reads their AutoSkillData.
				for(int i=0;i<battleColosseumMain.BcPlayerUnitArray.Length;i++)
				{
					if(battleColosseumMain.BcPlayerUnitArray[i].AutoSkillData != null)
					{
						isPlayerAutoSkillPlay = true;
						mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_INIT;
						seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._AUTO_SKILL_EFFECT;
					}
				}

				for(int i=0;i<battleColosseumMain.BcEnemyUnitArray.Length;i++)
				{
					if(battleColosseumMain.BcEnemyUnitArray[i].AutoSkillData != null)
					{
						isEnemyAutoSkillPlay = true;
						mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_INIT;
						seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._AUTO_SKILL_EFFECT;
					}
				}

				// With no auto skill on either side, the dimmed panels are bypassed entirely.
				if(isPlayerAutoSkillPlay == false && isEnemyAutoSkillPlay == false)
				{
					seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._BATTLE_START_ANIM;
				}
				break;

			case _SEQ_BATTLE_COLOSSEUM_OP._AUTO_SKILL_EFFECT:
				autoSkillEffectMain();
				break;

			case _SEQ_BATTLE_COLOSSEUM_OP._BATTLE_START_ANIM:
				{
					// Activating the object starts the effect. The next state polls
					// BattleSkillFXManager until it reports this BattleSkillFXItem as finished.
					colosseumBattleStart.SetActive(true);
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_COLOSSEUM_8);
					
					seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._BATTLE_START_ANIM_WAIT;
				}

				break;

			case _SEQ_BATTLE_COLOSSEUM_OP._BATTLE_START_ANIM_WAIT:
				if(BattleSkillFXManager.GetInstance().IsFXEnd(colosseumBattleStart.GetComponent<BattleSkillFXItem>()) == true)
				{
					// The object is destroyed 3 s later. _OP_END runs on the next frame.
					Destroy(colosseumBattleStart, 3.0f);
					seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._OP_END;
				}
				break;

			case _SEQ_BATTLE_COLOSSEUM_OP._OP_END:
				// Other code reads this through IsOpeningEnd. Returning to _NONE stops any further
				// state work.
				isOpeningEnd = true;
				seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._NONE;
				break;
		}

		if(mainSeqWaitTime > 0)
		{
			mainSeqWaitTime -= Time.deltaTime;
		}

		// Clearing every coordinate each frame means a single tap advances at most one wait state.
		touchStart.x		= TOUCH_NONE;
		touchStart.y		= TOUCH_NONE;
		touchDown.x			= TOUCH_NONE;
		touchDown.y			= TOUCH_NONE;
		touchEnd.x			= TOUCH_NONE;
		touchEnd.y			= TOUCH_NONE;
	}

	/// <summary>
	/// Makes the screen opaque black (alpha 255), activates it, then tweens alpha to 0 over _time
	/// after _delay. gameFadeInFinish is named as the completion message.
	/// </summary>
	private void gameFadeIn(float _time = 1, float _delay = 0)
	{
		fadeinFadeOutScreen.renderer.material.color = Util.convertColor(0, 0, 0, 255);
		fadeinFadeOutScreen.SetActive(true);
		iTween.FadeTo(fadeinFadeOutScreen, iTween.Hash("alpha", 0, "time", _time, "delay", _delay, "easetype", iTween.EaseType.linear, "onComplete", "gameFadeInFinish", "oncompleteparams", string.Empty, "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Called once per frame from Update while the main state is _AUTO_SKILL_EFFECT. The timer is
	/// ticked before the switch so that wait states see the current value.
	/// </summary>
	private void autoSkillEffectMain()
	{
		if(unitAutoSkillWait > 0)
		{
			unitAutoSkillWait -= Time.deltaTime;
		}
		else
		{
			unitAutoSkillWait = 0;
		}

		switch (mSeqAutoSkillEffect)
		{
			case _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_INIT:
			{
				// On the first INIT frame the mask is enabled as fully transparent black so that
				// it can fade in.
				if(uiFrontMask.gameObject.activeSelf == false)
				{
					uiFrontMask.gameObject.SetActive(true);
					uiFrontMask.color = Util.convertColor(0, 0, 0, byte.MinValue);
				}

				// Alpha rises by 5 per second, so reaching 0.7 takes about 0.14 s. It is then
				// clamped to exactly 0.7.
				if(uiFrontMask.alpha < 0.7f)
				{
					uiFrontMask.alpha += Time.deltaTime * 5;
				}
				else
				{
					uiFrontMask.alpha = 0.7f;

					// Returning here keeps the player panel hidden and moves straight on to the
					// enemy side.
					if(isPlayerAutoSkillPlay == false)
					{
						mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_ENEMY_EFFECT_INIT;
						return;
					}

					playerAutoSKillUI.SetActive(true);

					playerInfoGo.ASU_NextButtonParent.SetActive(false);
					playerInfoGo.ASU_userName.text						= battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OwnNickName;
					playerInfoGo.ASU_battleWinsNumLabel.text			= battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OwnAttackWinCount.ToString();
					playerInfoGo.ASU_battleLoseNumLabel.text			= battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OwnAttackLoseCount.ToString();

					// A rank of 0 or less, or of 100000 or more, shows the out-of-range label in
					// place of the number. Otherwise "#,0" adds group separators, so 12345 becomes
					// 12,345 under an English culture.
					if(	battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OwnRank <= 0 ||
						battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OwnRank >= 100000)
					{
						playerInfoGo.ASU_battleOutRangeLabel.SetActive	(true);
						playerInfoGo.ASU_battleRankNumLabel.gameObject.SetActive(false);
						playerInfoGo.ASU_battleRankLabel.SetActive(false);
					}
					else
					{
						playerInfoGo.ASU_battleRankNumLabel.text			= battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OwnRank.ToString("#,0");
					}

					windowFadeinAnim(playerInfoGo.ASU_InfoParent);

					// Units without a skill are skipped, so if units 0 and 3 have skills they fill
					// slots 0 and 1.
					autoSkillCheckUnitNum								= 0;

					for(int i=0;i<battleColosseumMain.BcPlayerUnitArray.Length;i++)
					{
						if(battleColosseumMain.BcPlayerUnitArray[i].AutoSkillId > 0)
						{
							autoSkillPlayerUnitArray[autoSkillCheckUnitNum].ASU_AutoSkillNameLabel.GetComponent<UILabel>().text	= battleColosseumMain.BcPlayerUnitArray[i].AutoSkillData.SkillName;
							// The short description is passed through
							// Misc.AdjustKeywardColorForTextMesh with "FF0000" before display.
							autoSkillPlayerUnitArray[autoSkillCheckUnitNum].ASU_AutoSkillDescriptionLabel.text					= Misc.AdjustKeywardColorForTextMesh(battleColosseumMain.BcPlayerUnitArray[i].AutoSkillData.ShortDescription, "FF0000");
							autoSkillPlayerUnitArray[autoSkillCheckUnitNum].ASU_UnitTexture.GetComponent<UITexture>().mainTexture = battleColosseumMain.BcPlayerUnitArray[i].ThumUnitTexture;
							// The particle start colour and the sprite colour both come from
							// attributeColor, so a row's charge effect matches its unit's
							// attribute.
							autoSkillPlayerUnitArray[autoSkillCheckUnitNum].ASU_UnitChargeEffect.particleSystem.startColor		= attributeColor(battleColosseumMain.BcPlayerUnitArray[i].Attribute);
							autoSkillPlayerUnitArray[autoSkillCheckUnitNum].ASU_UnitChargeEffectChild.GetComponent<UISprite>().color = attributeColor(battleColosseumMain.BcPlayerUnitArray[i].Attribute);

							// Each filled slot slides in from x 640, and its index is sent to the
							// completion callback.
							autoSkillUnitSlideinAnim(autoSkillPlayerUnitArray[autoSkillCheckUnitNum].ASU_AutoSkillUnit, autoSkillCheckUnitNum);

							autoSkillCheckUnitNum++;
						}
					}

					// A 0.4 s tap lockout starts while the 0.5 s slide-ins are still playing.
					unitAutoSkillWait = 0.4f;

					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_AUTO_SKILL_LIST_IN);

					mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_WAIT;
				}
			}
			break;

			case _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_WAIT:
			{
				if(unitAutoSkillWait > 0)
				{
					return;
				}

				// Any touch start seen this frame counts as a tap, wherever it lands.
				if(touchStart.x != TOUCH_NONE && touchStart.y != TOUCH_NONE)
				{
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
					// Shrinks and then hides the panel's parent. Advancing at once lets the enemy
					// panel open while this one closes.
					windowFadeOutAnim(playerAutoSKillUI.transform.parent.gameObject);
					mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_ENEMY_EFFECT_INIT;
				}	
			}
			break;

			case _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_ENEMY_EFFECT_INIT:
			{
				// Mirrors the player INIT step with the Opponent fields, but here the mask is
				// already at 0.7, so it runs in a single frame.
				if(isEnemyAutoSkillPlay == false)
				{
					mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_FADE_OUT;
					return;
				}

				enemyAutoSKillUI.SetActive(true);

				enemyPlayerInfoGo.ASU_NextButtonParent.SetActive(false);
				enemyPlayerInfoGo.ASU_userName.text					= battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OpponentNickName;
				enemyPlayerInfoGo.ASU_battleWinsNumLabel.text		= battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OpponentWinCount.ToString();
				enemyPlayerInfoGo.ASU_battleLoseNumLabel.text		= battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OpponentLoseCount.ToString();

				if(	battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OpponentRank <= 0 ||
					battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OpponentRank >= 100000)
				{
					enemyPlayerInfoGo.ASU_battleOutRangeLabel.SetActive	(true);
					enemyPlayerInfoGo.ASU_battleRankNumLabel.gameObject.SetActive(false);
					enemyPlayerInfoGo.ASU_battleRankLabel.SetActive(false);
				}
				else
				{
					enemyPlayerInfoGo.ASU_battleRankNumLabel.text		= battleColosseumMain.ColosseumLeagueBattleDetail.Setup.Environment.OpponentRank.ToString("#,0");
				}

				windowFadeinAnim(enemyPlayerInfoGo.ASU_InfoParent);

				autoSkillCheckUnitNum								= 0;

				for(int i=0;i<battleColosseumMain.BcEnemyUnitArray.Length;i++)
				{
					if(battleColosseumMain.BcEnemyUnitArray[i].AutoSkillId > 0)
					{
						autoSkillEnemyUnitArray[autoSkillCheckUnitNum].ASU_AutoSkillNameLabel.GetComponent<UILabel>().text	= battleColosseumMain.BcEnemyUnitArray[i].AutoSkillData.SkillName;
						autoSkillEnemyUnitArray[autoSkillCheckUnitNum].ASU_AutoSkillDescriptionLabel.text					= Misc.AdjustKeywardColorForTextMesh(battleColosseumMain.BcEnemyUnitArray[i].AutoSkillData.ShortDescription, "FF0000");
						autoSkillEnemyUnitArray[autoSkillCheckUnitNum].ASU_UnitTexture.GetComponent<UITexture>().mainTexture = battleColosseumMain.BcEnemyUnitArray[i].ThumUnitTexture;
						autoSkillEnemyUnitArray[autoSkillCheckUnitNum].ASU_UnitChargeEffect.particleSystem.startColor		= attributeColor(battleColosseumMain.BcEnemyUnitArray[i].Attribute);
						autoSkillEnemyUnitArray[autoSkillCheckUnitNum].ASU_UnitChargeEffectChild.GetComponent<UISprite>().color = attributeColor(battleColosseumMain.BcEnemyUnitArray[i].Attribute);

						autoSkillUnitSlideinAnim(autoSkillEnemyUnitArray[autoSkillCheckUnitNum].ASU_AutoSkillUnit, autoSkillCheckUnitNum);

						autoSkillCheckUnitNum++;
					}
				}

				// The same 0.4 s lockout as on the player side.
				unitAutoSkillWait = 0.4f;

				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_AUTO_SKILL_LIST_IN);

				mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_ENEMY_EFFECT_WAIT;
			}
			break;

			case _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_ENEMY_EFFECT_WAIT:
			{
				if(unitAutoSkillWait > 0)
				{
					return;
				}

				// A tap here closes the enemy panel and starts the mask fade-out.
				if(touchStart.x != TOUCH_NONE && touchStart.y != TOUCH_NONE)
				{
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
					windowFadeOutAnim(enemyAutoSKillUI.transform.parent.gameObject);
					mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_FADE_OUT;
				}
			}	
			break;

			case _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_FADE_OUT:
			{
				// Alpha falls by 5 per second, so 0.7 clears in about 0.14 s. The mask is then
				// disabled and the main sequence resumes at the start effect.
				if(uiFrontMask.alpha > 0)
				{
					uiFrontMask.alpha -= Time.deltaTime * 5;
				}
				else
				{
					uiFrontMask.alpha = 0;
					uiFrontMask.gameObject.SetActive(false);
					mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._NONE;
					seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._BATTLE_START_ANIM;
				}
			}	
			break;
		}
	}

	/// <summary>
	/// Pops the object from zero size to full scale in 0.2 s with an overshooting ease, after an
	/// optional delay.
	/// </summary>
	public void buttonFadeinAnim(GameObject _gameobject, float _delay = 0)
	{
		_gameobject.transform.localScale = new Vector3(0, 0, 1);
		_gameobject.SetActive(true);
		iTween.ScaleTo(_gameobject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.2f, "delay", _delay, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// iTween delivers its onComplete by method name, so renaming either callback silently stops
	/// the matching wait state from ever ending.
	/// </summary>
	private void cameraMoveFinish()
	{
		isCameraMoveEnd = true;
	}

	private void unitMoveEnd()
	{
		isUnitMoveEnd = true;
	}

	/// <summary>
	/// Places the row at local x 640, shows it, and eases it back to x 0. iTween carries the
	/// completion parameter, so the index travels as a string.
	/// </summary>
	private void autoSkillUnitSlideinAnim(GameObject _gameobject, int index, float _time = 0.5f, float _delay = 0)
	{
		Util.SetLocalX(_gameobject.transform, 640);

		_gameobject.SetActive(true);
		iTween.MoveTo(_gameobject, iTween.Hash("x", 0f, "time", _time, "delay", _delay, "islocal", true, "easetype", iTween.EaseType.easeOutBack, "onComplete", "autoSkillUnitMoveEnd", "oncompleteparams", index.ToString(), "onCompleteTarget", gameObject));
	}

	private void autoSkillUnitMoveEnd(string _index)
	{
		// Int32.Parse accepts the string because autoSkillUnitSlideinAnim supplies
		// index.ToString().
		var index = Int32.Parse(_index);
	}

	/// <summary>
	/// Maps an attribute to a tint for the charge effect. Any value outside the five listed cases
	/// falls back to the same blue as ATTRIBUTE_BLUE.
	/// </summary>
	private Color attributeColor(monsterMasterData.MONSTER_ATTRIBUTE attribute)
	{
		Color _attributeColor = Util.convertColor(66, 183, 231, 255);

		switch(attribute)
		{
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
				_attributeColor = Util.convertColor(66, 183, 231, 255);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
				_attributeColor = Util.convertColor(255, 103, 103, 255);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
				_attributeColor = Util.convertColor(66, 231, 67, 255);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
				_attributeColor = Util.convertColor(231, 226, 66, 255);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
				_attributeColor = Util.convertColor(209, 103, 255, 255);
				break;
		}

		return _attributeColor;
	}

	private void ASU_NextPlayerButtonEvent()
	{
		// Acts only in the player wait state, so presses in any other state are ignored. Unlike
		// the tap path, it does not wait for unitAutoSkillWait to reach 0.
		if(mSeqAutoSkillEffect == _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_WAIT)
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			windowFadeOutAnim(playerAutoSKillUI.transform.parent.gameObject);
			mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_ENEMY_EFFECT_INIT;
		}
	}

	private void ASU_NextEnemyButtonEvent()
	{
		// Enemy-side counterpart; it acts only in the enemy wait state.
		if(mSeqAutoSkillEffect == _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_ENEMY_EFFECT_WAIT)
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			windowFadeOutAnim(enemyAutoSKillUI.transform.parent.gameObject);
			mSeqAutoSkillEffect = _SEQ_AUTO_SKILL_EFFECT._SEQ_AUTO_SKILL_EFFECT_FADE_OUT;
		}
	}
#endregion - SEQ Method -

#region - User Method -
	/// <summary>
	/// Scales x and y from 0 to 1 in 0.2 s, leaving z at 1. The default empty callback name is
	/// passed to iTween as the completion method.
	/// </summary>
	public void windowFadeinAnim(GameObject _gameobject, string _callbackName = "")
	{
		_gameobject.transform.localScale = new Vector3(0, 0, 1);
		_gameobject.SetActive(true);
		iTween.ScaleTo(_gameobject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack, "onComplete", _callbackName, "onCompleteTarget", gameObject));
	}

	public void windowFadeOutAnim(GameObject _gameobject)
	{
		// The same value sets the tween length and the hide delay, so the object is deactivated
		// once it has shrunk to zero.
		float delayTime = 0.2f;

		// The object is activated first so that the shrink tween plays even if it was hidden.
		_gameobject.SetActive(true);
		iTween.ScaleTo(_gameobject, iTween.Hash("x", 0, "y", 0, "time", delayTime, "islocal", true, "easetype", iTween.EaseType.linear));

		StartCoroutine(fadeOutAnimFinish(_gameobject, delayTime));
	}

	/// <summary>
	/// Runs on this component, so it stops early if this GameObject is deactivated before the delay
	/// ends.
	/// </summary>
	private IEnumerator fadeOutAnimFinish(GameObject _gameobject, float _delayTime)
	{
		yield return new WaitForSeconds(_delayTime);
		_gameobject.SetActive(false);
	}

#region - OP Method -
	// オープニング開始
	public void opStart()
	{
		Debug.Log("opStart");
		// The next Update starts the camera and fence tweens.
		seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._CAMERA_MOVE;
	}
#endregion - OP Method -

#region - SkipEvent Method -
	// オープニングスキップ処理（アニメーション終了） 
	private void skipEvent()
	{
		// Stopping the camera tween and setting z to -50 leaves the camera where a normal run
		// would have ended.
		iTween.Stop(mapCamera);
		Util.SetLocalZ(mapCamera.transform, -50);

		uiFrontMask.gameObject.SetActive(false);
		playerAutoSKillUI.SetActive(false);
		enemyAutoSKillUI.SetActive(false);

		// Needed because Destroy may already have removed the object. Unity's overloaded ==
		// reports destroyed objects as null.
		if(colosseumBattleStart != null)
		{
			Destroy(colosseumBattleStart, 1.5f);
		}

		// The skip leaves isOpeningEnd unchanged.
		seqBattleColosseumOp = _SEQ_BATTLE_COLOSSEUM_OP._NONE;
	}
#endregion - SkipEvent Method -

#region - Touch Radar -
	/// <summary>
	/// The EasyTouch events are static, so subscribing in OnEnable and unsubscribing in OnDisable
	/// and OnDestroy stops them calling a disabled or destroyed component. Removing a handler that
	/// is not subscribed has no effect in C#.
	/// </summary>
	private void setDelegate()
	{
		EasyTouch.On_TouchStart	+= new EasyTouch.TouchStartHandler(On_TouchStart);
		EasyTouch.On_TouchDown	+= new EasyTouch.TouchDownHandler(On_TouchDown);
		EasyTouch.On_TouchUp 	+= new EasyTouch.TouchUpHandler(On_TouchUp);
	}

	private void deleteDelegate()
	{
		// Unsubscribe the event
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown 	-= On_TouchDown;
		EasyTouch.On_TouchUp 	-= On_TouchUp;
	}
	
	void OnEnable()
	{
		setDelegate();
	}
	void OnDisable()
	{
		deleteDelegate();
	}
	void OnDestroy()
	{
		deleteDelegate();
	}
	
	private void On_TouchStart(Gesture gesture)
	{
		// Converts the touch to a world point with the argument 5 and keeps only x and y.
		Vector3 touchStartWorld	= gesture.GetTouchToWordlPoint(5);

		touchStart.x			= touchStartWorld.x;
		touchStart.y			= touchStartWorld.y;
	}
	
	private void On_TouchDown(Gesture gesture)
	{
		Vector3 touchDownWorld	= gesture.GetTouchToWordlPoint(5);

		touchDown.x				= touchDownWorld.x;
		touchDown.y				= touchDownWorld.y;
	}
	
	private void On_TouchUp(Gesture gesture)
	{
		Vector3 touchEndWorld	= gesture.GetTouchToWordlPoint(5);

		touchEnd.x				= touchEndWorld.x;
		touchEnd.y				= touchEndWorld.y;
	}
#endregion - Touch Radar -
#endregion - User Method -
}
