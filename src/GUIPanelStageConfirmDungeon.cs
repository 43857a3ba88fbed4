/*
 * Drives a dungeon confirmation panel that shows one of five layouts: advent when summon info is
 * present, emergency when guerrilla info is present, otherwise normal, event or week as chosen by
 * the static GUIScreenStageCommon.isNormalSS. InitChild binds named child objects to fields and
 * hides the stars, eggs, score and NEW badge. Assigning stageData runs RefreshData, which picks
 * the layout, fills its labels, builds material monster icons and restarts the countdown and
 * stamina coroutines. summonDungeonInfo and GuerrillaDungeonInfo must be set before stageData
 * because the layout is picked only at that moment. Update blinks the NEW badges, and OnDestroy
 * passes every bound object to Util.ex2dGoClear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Many fields bound by InitChild are used by RefreshData, UpdateStamina and the coroutines with no
/// null check, so the prefab must contain every child name that the chosen layout uses.
/// </summary>
public class GUIPanelStageConfirmDungeon : GUICollider
{
	public UserDungeonData stageData
	{
		get
		{
			return this._stageData;
		}
		// The field is written before RefreshData runs because RefreshData reads _stageData
		// directly; assigning the same object again still rebuilds the whole panel.
		set
		{
			this._stageData = value;
			this.RefreshData();
		}
	}

	/// <summary>
	/// Setting this does not refresh anything: it only affects the layout when stageData is
	/// assigned afterwards, while LoopUpdateAdventTime reads the field on every tick and so picks
	/// up later changes.
	/// </summary>
	public SummonDungeonInfo summonDungeonInfo
	{
		get
		{
			return this._summonDungeonInfo;
		}
		set
		{
			this._summonDungeonInfo = value;
		}
	}

	/// <summary>
	/// Like summonDungeonInfo, this only affects the layout on the next stageData assignment;
	/// UpdateStamina and LoopUpdateEmergencyTime read it on every call.
	/// </summary>
	public GuerrillaDungeonInfo GuerrillaDungeonInfo
	{
		get
		{
			return this._guerrillaDungeonInfo;
		}
		set
		{
			this._guerrillaDungeonInfo = value;
		}
	}

	/// <summary>
	/// Matches the given transform's exact, case-sensitive name against a fixed set of child names
	/// and stores the component or object in the matching field; an unknown name binds nothing, and
	/// a second transform with the same name overwrites the earlier binding.
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if (tran.name == "dungeonname")
		{
			this.DUNGEON_NAME = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "weeklyname_e")
		{
			this.WEEKLY_NAME_E = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "weeklyname_w")
		{
			this.WEEKLY_NAME_W = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "weeklyname")
		{
			this.WEEKLY_NAME = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life2")
		{
			this.LIFE = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "battle2")
		{
			this.BATTLE = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "ninki2")
		{
			this.monsterIcon = tran.gameObject;
		}
		else if (tran.name == "rankfriend2")
		{
			this.FRIEND_RANK = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "rankworld2")
		{
			this.WORLD_RANK = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "rankfriend3")
		{
			this.FRIEND_RANK2 = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "rankworld3")
		{
			this.WORLD_RANK2 = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "starscore2")
		{
			this.SCORE = tran.gameObject.GetComponent<exSpriteFont>();
			// Score labels start hidden; only the event layout in RefreshData turns SCORE back on.
			this.SCORE.gameObject.SetActive(false);
		}
		else if (tran.name == "starscore3")
		{
			this.NOSCORE = tran.gameObject.GetComponent<exSpriteFont>();
			this.NOSCORE.gameObject.SetActive(false);
		}
		else if (tran.name == "star1_on")
		{
			// Stars, Stars_OFF and Stars_w index 0 to 2 map to the star1 to star3 objects, so
			// RefreshData can light the first N stars with a simple loop.
			this.Stars[0] = tran.gameObject.GetComponent<exSprite>();
			this.Stars[0].gameObject.SetActive(false);
		}
		else if (tran.name == "star2_on")
		{
			this.Stars[1] = tran.gameObject.GetComponent<exSprite>();
			this.Stars[1].gameObject.SetActive(false);
		}
		else if (tran.name == "star3_on")
		{
			this.Stars[2] = tran.gameObject.GetComponent<exSprite>();
			this.Stars[2].gameObject.SetActive(false);
		}
		else if (tran.name == "star1_off")
		{
			this.Stars_OFF[0] = tran.gameObject.GetComponent<exSprite>();
			this.Stars_OFF[0].gameObject.SetActive(false);
		}
		else if (tran.name == "star2_off")
		{
			this.Stars_OFF[1] = tran.gameObject.GetComponent<exSprite>();
			this.Stars_OFF[1].gameObject.SetActive(false);
		}
		else if (tran.name == "star3_off")
		{
			this.Stars_OFF[2] = tran.gameObject.GetComponent<exSprite>();
			this.Stars_OFF[2].gameObject.SetActive(false);
		}
		else if (tran.name == "star_clear")
		{
			this.Star_Clear = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "dungeonid")
		{
			this.DUNGEON_ID = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "new")
		{
			// The NEW badge starts hidden and newIsOn stays false until RefreshData sees IsNew, so
			// Update does not blink it before then.
			this.NEW = tran.gameObject.GetComponent<exSprite>();
			this.NEW.gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_0")
		{
			// EggSpr slot i holds egg_obj_i, and RefreshData shows slot attribute minus 1, so
			// attribute ids 1 to 5 fill slots 0 to 4.
			this.EggSpr[0] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr[0].gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_1")
		{
			this.EggSpr[1] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr[1].gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_2")
		{
			this.EggSpr[2] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr[2].gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_3")
		{
			this.EggSpr[3] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr[3].gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_4")
		{
			this.EggSpr[4] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr[4].gameObject.SetActive(false);
		}
		else if (tran.name == "monstertext")
		{
			this.monstertext = tran.gameObject;
		}
		else if (tran.name == "weekData")
		{
			this.weekData = tran.gameObject;
		}
		else if (tran.name == "materialMonsterOffSet")
		{
			this.materialMonsterOffSet = tran.gameObject;
		}
		else if (tran.name == "Advent")
		{
			this.Advent = tran.gameObject;
		}
		else if (tran.name == "Normal")
		{
			this.Normal = tran.gameObject;
		}
		else if (tran.name == "Event")
		{
			this.Event = tran.gameObject;
		}
		else if (tran.name == "Week")
		{
			this.Week = tran.gameObject;
		}
		else if (tran.name == "AdventMonsterInfo")
		{
			this.AdventMonsterInfo = tran.gameObject;
		}
		else if (tran.name == "battle")
		{
			this.battle = tran.gameObject;
		}
		else if (tran.name == "life")
		{
			this.life = tran.gameObject;
		}
		else if (tran.name == "timer_time")
		{
			this.timer_time = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_0")
		{
			this.LIFE_0 = tran.gameObject;
		}
		else if (tran.name == "life_max_n")
		{
			this.Life_Max_n = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_now_n")
		{
			this.Life_Now_n = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_gauge_n")
		{
			this.Life_Gauge_n = tran.gameObject.GetComponent<exSpriteBorderGaugeBar>();
		}
		else if (tran.name == "life_max_s")
		{
			this.Life_Max_s = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_now_s")
		{
			this.Life_Now_s = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_gauge_s")
		{
			this.Life_Gauge_s = tran.gameObject.GetComponent<exSpriteBorderGaugeBar>();
		}
		else if (tran.name == "difficulty_txt")
		{
			this.Difficulty_s = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "drop_txt")
		{
			this.Drop_s = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "DropIcon")
		{
			this.DropIcon_s = tran.gameObject;
		}
		else if (tran.name == "EventHead")
		{
			this.goEventHead = tran.gameObject;
		}
		else if (tran.name == "Emergency")
		{
			this.Emergency = tran.gameObject;
		}
		else if (tran.name == "battle2_eve")
		{
			this.Battle2_eve = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life2_eve")
		{
			this.Life2_eve = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_gauge_eve")
		{
			this.Life_Gauge_eve = tran.gameObject.GetComponent<exSpriteBorderGaugeBar>();
		}
		else if (tran.name == "life_max_eve")
		{
			this.Life_Max_eve = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_now_eve")
		{
			this.Life_Now_eve = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "battle2_w")
		{
			this.Battle2_w = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life2_w")
		{
			this.Life2_w = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_gauge_w")
		{
			this.Life_Gauge_w = tran.gameObject.GetComponent<exSpriteBorderGaugeBar>();
		}
		else if (tran.name == "life_max_w")
		{
			this.Life_Max_w = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_now_w")
		{
			this.Life_Now_w = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "new_w")
		{
			this.New_w = tran.gameObject.GetComponent<exSprite>();
		}
		else if (tran.name == "star1_w_on")
		{
			this.Stars_w[0] = tran.gameObject.GetComponent<exSprite>();
			this.Stars_w[0].gameObject.SetActive(false);
		}
		else if (tran.name == "star2_w_on")
		{
			this.Stars_w[1] = tran.gameObject.GetComponent<exSprite>();
			this.Stars_w[1].gameObject.SetActive(false);
		}
		else if (tran.name == "star3_w_on")
		{
			this.Stars_w[2] = tran.gameObject.GetComponent<exSprite>();
			this.Stars_w[2].gameObject.SetActive(false);
		}
		else if (tran.name == "star_clear_w")
		{
			this.Star_Clear_w = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "materialMonsterOffSet_w")
		{
			this.materialMonsterOffSet_w = tran.gameObject;
		}
		else if (tran.name == "dungeonname_e")
		{
			this.DUNGEON_NAME_E = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_e")
		{
			this.LIFE_E = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "battle_e")
		{
			this.BATTLE_E = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_max_e")
		{
			this.Life_Max_e = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_now_e")
		{
			this.Life_Now_e = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "life_gauge_e")
		{
			this.Life_Gauge_e = tran.gameObject.GetComponent<exSpriteBorderGaugeBar>();
		}
		else if (tran.name == "timer_num")
		{
			this.emergency_timer = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "counter_num")
		{
			this.COUNT_NUM = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "counter_left")
		{
			this.COUNT_L = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "counter_right")
		{
			this.COUNT_R = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "counter_no_txt")
		{
			this.COUNT_NO = tran.gameObject.GetComponent<exSpriteFont>();
		}
		else if (tran.name == "weekData_e")
		{
			this.weekData_e = tran.gameObject;
		}
		else if (tran.name == "egg_obj_e_0")
		{
			this.EggSpr_e[0] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr_e[0].gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_e_1")
		{
			this.EggSpr_e[1] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr_e[1].gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_e_2")
		{
			this.EggSpr_e[2] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr_e[2].gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_e_3")
		{
			this.EggSpr_e[3] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr_e[3].gameObject.SetActive(false);
		}
		else if (tran.name == "egg_obj_e_4")
		{
			this.EggSpr_e[4] = tran.gameObject.GetComponent<exSprite>();
			this.EggSpr_e[4].gameObject.SetActive(false);
		}
		else if (tran.name == "monstertext_e")
		{
			this.monstertext_e = tran.gameObject;
		}
	}

	/// <summary>
	/// Rebuilds the whole panel from _stageData. It hides every layout root and then branches on
	/// summon info, guerrilla info and the stage select type. Each branch fills only its own
	/// labels, and every path ends by restarting the stamina coroutine.
	/// </summary>
	private void RefreshData()
	{
		// Every layout root is hidden first so that only the branch chosen below is visible,
		// whatever the previous refresh showed.
		this.Normal.SetActive(false);
		this.Advent.SetActive(false);
		this.Emergency.SetActive(false);
		this.Event.SetActive(false);
		this.Week.SetActive(false);
		base.gameObject.GetComponent<exSprite>().enabled = false;
		// The master record is fetched on every refresh, but only the normal and week layouts read
		// it, for ClearBorderTurn.
		WorldDungeonMasterData worldDungeonMasterData = masterDataManager.Instance.getWorldDungeonMasterData(this._stageData.DungeonId);
		// Summon info takes priority: when both summon and guerrilla info are set, the advent
		// layout is shown and the guerrilla data is ignored here.
		if (this.summonDungeonInfo == null)
		{
			if (this.GuerrillaDungeonInfo == null)
			{
				// Any value other than NORMAL or EVENT, WEEK included, falls into the week layout.
				if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL)
				{
					this.Normal.SetActive(true);
					this.LIFE.text = this._stageData.Stamina.ToString();
					this.BATTLE.text = this._stageData.BattleNum.ToString();
					// The turn border number is joined to a fixed suffix, so ClearBorderTurn 15
					// shows as 15 followed by that text.
					this.Star_Clear.text = worldDungeonMasterData.ClearBorderTurn + "ターン以内にクリア";
				}
				else if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
				{
					this.Event.SetActive(true);
					this.Life2_eve.text = this._stageData.Stamina.ToString();
					this.Battle2_eve.text = this._stageData.BattleNum.ToString();
				}
				else
				{
					this.Week.SetActive(true);
					this.Life2_w.text = this._stageData.Stamina.ToString();
					this.Battle2_w.text = this._stageData.BattleNum.ToString();
					this.Star_Clear_w.text = worldDungeonMasterData.ClearBorderTurn + "ターン以内にクリア";
				}
				// Stops any boss timer left from an earlier advent refresh, since this layout has
				// no advent countdown; stopping by string name only affects coroutines started by
				// string name.
				base.StopCoroutine("LoopUpdateAdventTime");
				if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL)
				{
					this.DUNGEON_NAME.gameObject.SetActive(true);
					this.WEEKLY_NAME.gameObject.SetActive(false);
					if (this.WEEKLY_NAME_E != null)
					{
						this.WEEKLY_NAME_E.gameObject.SetActive(false);
					}
					if (this.WEEKLY_NAME_W != null)
					{
						this.WEEKLY_NAME_W.gameObject.SetActive(false);
					}
					this.DUNGEON_NAME.text = this._stageData.DungeonName;
					this.DUNGEON_ID.text = this._stageData.DungeonLabel;
					// The name always starts at local x -140 and moves 20 to the right when the
					// label is longer than three characters, so label "1-10" puts the name at -120
					// and "1-1" leaves it at -140.
					int length = this._stageData.DungeonLabel.Length;
					Util.SetLocalX(this.DUNGEON_NAME.transform, -140f);
					if (length > 3)
					{
						this.DUNGEON_NAME.transform.localPosition += Vector3.right * 20f;
					}
				}
				else
				{
					this.DUNGEON_ID.text = string.Empty;
					this.DUNGEON_NAME.gameObject.SetActive(false);
					this.WEEKLY_NAME.gameObject.SetActive(true);
					this.WEEKLY_NAME.text = this._stageData.DungeonName;
					if (this.WEEKLY_NAME_E != null)
					{
						this.WEEKLY_NAME_E.gameObject.SetActive(true);
						this.WEEKLY_NAME_E.text = this._stageData.DungeonName;
					}
					if (this.WEEKLY_NAME_W != null)
					{
						this.WEEKLY_NAME_W.gameObject.SetActive(true);
						this.WEEKLY_NAME_W.text = this._stageData.DungeonName;
					}
				}
				// All five eggs are hidden first so that icons from an earlier refresh do not stay
				// visible when the new stage has fewer attributes.
				for (int i = 0; i < this.EggSpr.Length; i++)
				{
					this.EggSpr[i].gameObject.SetActive(false);
				}
				// The first egg's current x is the anchor from which the shown eggs are packed
				// left to right, 40 apart.
				float eggPosX = this.EggSpr[0].gameObject.transform.localPosition.x;
				exSpriteFont monsterTextFont = this.monstertext.GetComponent<exSpriteFont>();
				// With more than three attributes, no eggs are shown and a generic text appears;
				// the anchor still moves 40, so the text lands 20 right of the first egg slot.
				if (this._stageData.Attributes.Length > 3)
				{
					if (monsterTextFont != null)
					{
						monsterTextFont.text = "いろんなモンスターがでるよ！";
					}
					eggPosX += 40f;
				}
				else
				{
					if (monsterTextFont != null)
					{
						monsterTextFont.text = "のモンスターがでやすいよ！";
					}
					for (int j = 0; j < this._stageData.Attributes.Length; j++)
					{
						// Attribute ids outside 1 to 5 are skipped and do not move the anchor. For
						// Attributes {2, 4} with anchor x0, EggSpr[1] goes to x0 and EggSpr[3] to
						// x0+40, the anchor ends at x0+80 and the text at x0+60.
						if (this._stageData.Attributes[j] - 1 < this.EggSpr.Length && this._stageData.Attributes[j] - 1 >= 0)
						{
							this.EggSpr[this._stageData.Attributes[j] - 1].gameObject.SetActive(true);
							Util.SetLocalX(this.EggSpr[this._stageData.Attributes[j] - 1].gameObject.transform, eggPosX);
							eggPosX += 40f;
						}
					}
				}
				// The text sits 20 left of the next free egg position, just after the last egg
				// shown.
				if (this.monstertext != null)
				{
					Util.SetLocalX(this.monstertext.transform, eggPosX - 20f);
				}
				// The lit star count is clamped to the three star slots, so Star 5 lights 3 stars;
				// a negative Star lights none because the loop below never runs.
				int starCount = this._stageData.Star;
				if (starCount > this.Stars.Length)
				{
					starCount = this.Stars.Length;
				}
				for (int k = 0; k < this.Stars.Length; k++)
				{
					this.Stars[k].gameObject.SetActive(false);
					this.Stars_w[k].gameObject.SetActive(false);
					// Every lit star is hidden first; unlit star outlines are shown in all modes
					// except EVENT, which shows no stars at all.
					this.Stars_OFF[k].gameObject.SetActive(GUIScreenStageCommon.isNormalSS != GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT);
				}
				// Stars light up only after a recorded HighStarNum above 0, but how many come from
				// Star, not from HighStarNum.
				if (this._stageData.HighStarNum > 0)
				{
					if (GUIScreenStageCommon.isNormalSS != GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
					{
						for (int l = 0; l < starCount; l++)
						{
							this.Stars[l].gameObject.SetActive(true);
							this.Stars_w[l].gameObject.SetActive(true);
						}
					}
				}
				// newIsOn also tells Update to keep fading the two NEW badges; clearing it stops
				// the fade at whatever alpha was last set.
				if (this._stageData.IsNew)
				{
					this.NEW.gameObject.SetActive(true);
					this.New_w.gameObject.SetActive(true);
					this.newIsOn = true;
				}
				else
				{
					this.NEW.gameObject.SetActive(false);
					this.New_w.gameObject.SetActive(false);
					this.newIsOn = false;
				}
				if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
				{
					if (this.goEventHead != null)
					{
						this.goEventHead.SetActive(true);
					}
					this.SCORE.gameObject.SetActive(true);
					// The "N0" format rounds to a whole number with group separators for the
					// current culture, for example 12345 as "12,345" under an en-US culture.
					this.SCORE.text = masterDataManager.Instance.worldQuestData.eventBossSubdueNumber.ToString("N0");
					this.NOSCORE.gameObject.SetActive(false);
					this.weekData.SetActive(true);
				}
				else if (this.goEventHead != null)
				{
					this.goEventHead.SetActive(false);
				}
				// Only the event and week layouts show weekData and the material monster row; the
				// normal layout hides weekData and builds no icons.
				if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL)
				{
					this.weekData.SetActive(false);
				}
				else
				{
					// The evolution info is dereferenced below with no null check, so every
					// dungeon reaching this branch must have an entry.
					CheckEvolutionDungeonListItem evolutionInfoForDunngeon = CheckData.GetEvolutionInfoForDunngeon(this._stageData.DungeonId);
					if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
					{
						// Icons from the previous refresh are destroyed before new ones are made.
						// Unity defers Destroy until the end of the frame, so removing children
						// while looping over the transform is allowed.
						foreach (Transform child in this.materialMonsterOffSet.transform)
						{
							UnityEngine.Object.Destroy(child.gameObject);
						}
					}
					else
					{
						foreach (Transform child in this.materialMonsterOffSet_w.transform)
						{
							UnityEngine.Object.Destroy(child.gameObject);
						}
					}
					// The slot index m, not a count of created icons, sets each icon's x, so
					// entries with MonsterMasterId 0 leave gaps. Items at indexes 0 and 2 land at
					// x 0 and 170.
					for (int m = 0; m < evolutionInfoForDunngeon.MaterialItems.Length; m++)
					{
						if (evolutionInfoForDunngeon.MaterialItems[m].MonsterMasterId != 0)
						{
							MonsterData monsterData;
							if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
							{
								monsterData = MonsterManager.CreateMonsterIcon(evolutionInfoForDunngeon.MaterialItems[m].MonsterMasterId, this.materialMonsterOffSet.transform, false, true, true);
							}
							else
							{
								monsterData = MonsterManager.CreateMonsterIcon(evolutionInfoForDunngeon.MaterialItems[m].MonsterMasterId, this.materialMonsterOffSet_w.transform, false, true, true);
							}
							monsterData.MonsterPrefab.GetComponent<GUICollider>().ClearTouchEvent();
							// Icons are shrunk to 0.7 in x and y while z is kept, and the same
							// vector is stored as the collider's originalScale so that it matches
							// the reduced size.
							monsterData.MonsterPrefab.transform.localScale = new Vector3(0.7f, 0.7f, monsterData.MonsterPrefab.transform.localScale.z);
							monsterData.MonsterPrefab.GetComponent<GUICollider>().originalScale = new Vector3(monsterData.MonsterPrefab.transform.localScale.x, monsterData.MonsterPrefab.transform.localScale.y, monsterData.MonsterPrefab.transform.localScale.z);
							Debug.Log("md.MonsterPrefab.transform.localScale.x : " + monsterData.MonsterPrefab.transform.localScale.x);
							Debug.Log("md.MonsterPrefab.transform.localScale.y : " + monsterData.MonsterPrefab.transform.localScale.y);
							Debug.Log("md.MonsterPrefab.transform.localScale.z : " + monsterData.MonsterPrefab.transform.localScale.z);
							Util.SetLocalX(monsterData.MonsterPrefab.transform, m * 85);
							monsterData.MonsterPrefab.GetComponent<GUIListPartMonster>().disableInformation = true;
							// The lambdas need their own copy of m. A for-loop variable is shared
							// across iterations, so capturing m directly would make every handler
							// read MaterialItems at the final value, one past the last index.
							int counter = m;
							if (evolutionInfoForDunngeon.MaterialItems[m].Type == CheckEvolutionMaterialListItem.MATERIAL_TYPE.EVOLUTION)
							{
								// For evolution materials, a master Attribute of exactly 6 sets
								// the tribe flag instead of the plain evolution flag; both cases
								// open the same dialog when touched.
								if (masterDataManager.Instance.getMonsterMasterData(evolutionInfoForDunngeon.MaterialItems[m].MonsterMasterId).Attribute == 6)
								{
									monsterData.MonsterPrefab.GetComponent<GUIListPartMonster>().tribeEvolutionMaterialMonster = true;
								}
								else
								{
									monsterData.MonsterPrefab.GetComponent<GUIListPartMonster>().evolutionMaterialMonster = true;
								}
								// Each touch handler stores the item in CMDEvolveAvailable before
								// showing the dialog named by the string, so that dialog can read
								// the item once it opens.
								monsterData.MonsterPrefab.GetComponent<GUICollider>().onTouchEnded += delegate(Touch tag, Vector2 ADPosition, bool flag)
								{
									CMDEvolveAvailable.SetMonsterList(evolutionInfoForDunngeon.MaterialItems[counter], string.Empty);
									GUIMain.ShowCommonDialog(null, "CMDEvolveAvailable", true);
								};
							}
							else if (evolutionInfoForDunngeon.MaterialItems[m].Type == CheckEvolutionMaterialListItem.MATERIAL_TYPE.SKILL_EVOLUTION)
							{
								monsterData.MonsterPrefab.GetComponent<GUIListPartMonster>().skillMaterialMonster = true;
								monsterData.MonsterPrefab.GetComponent<GUICollider>().onTouchEnded += delegate(Touch tag, Vector2 ADPosition, bool flag)
								{
									CMDEvolveAvailable.SetMonsterList(evolutionInfoForDunngeon.MaterialItems[counter], string.Empty);
									GUIMain.ShowCommonDialog(null, "CMDSkillAvailable", true);
								};
							}
							else if (evolutionInfoForDunngeon.MaterialItems[m].Type == CheckEvolutionMaterialListItem.MATERIAL_TYPE.SALE)
							{
								monsterData.MonsterPrefab.GetComponent<GUIListPartMonster>().sellMonster = true;
								monsterData.MonsterPrefab.GetComponent<GUICollider>().onTouchEnded += delegate(Touch tag, Vector2 ADPosition, bool flag)
								{
									// Sale items pass a fixed label as the second argument where
									// every other type passes an empty string, and they share the
									// dialog name used by the fallback case.
									CMDEvolveAvailable.SetMonsterList(evolutionInfoForDunngeon.MaterialItems[counter], "売却素材モンスター");
									GUIMain.ShowCommonDialog(null, "CMDEnhanceAvailable", true);
								};
							}
							else
							{
								monsterData.MonsterPrefab.GetComponent<GUIListPartMonster>().confirmationMaterialMonster = true;
								monsterData.MonsterPrefab.GetComponent<GUICollider>().onTouchEnded += delegate(Touch tag, Vector2 ADPosition, bool flag)
								{
									CMDEvolveAvailable.SetMonsterList(evolutionInfoForDunngeon.MaterialItems[counter], string.Empty);
									GUIMain.ShowCommonDialog(null, "CMDEnhanceAvailable", true);
								};
							}
						}
					}
				}
			}
			else
			{
				// Only the Emergency root is shown for every stage select type; labels, timer and
				// eggs are filled only in NORMAL, so other types show the root with its old
				// contents.
				this.Emergency.SetActive(true);
				if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL)
				{
					this.weekData_e.SetActive(false);
					this.DUNGEON_NAME_E.gameObject.SetActive(true);
					this.DUNGEON_NAME_E.text = this._stageData.DungeonName;
					// Emergency stamina is shown with a leading minus sign, so Stamina 20 reads
					// "-20".
					this.LIFE_E.text = "-" + this._stageData.Stamina;
					this.BATTLE_E.text = this._stageData.BattleNum.ToString();
					// The clear count is cached so LoopUpdateEmergencyTime can tell whether its
					// remaining-count label still needs updating.
					this.before_clear_cnt = this.GuerrillaDungeonInfo.ClearCount;
					// Stopping before starting keeps a single emergency timer running when
					// stageData is assigned several times.
					base.StopCoroutine("LoopUpdateEmergencyTime");
					base.StartCoroutine("LoopUpdateEmergencyTime");
					for (int n = 0; n < this.EggSpr_e.Length; n++)
					{
						this.EggSpr_e[n].gameObject.SetActive(false);
					}
					float eggPosXE = this.EggSpr_e[0].gameObject.transform.localPosition.x;
					exSpriteFont monsterTextFontE = this.monstertext_e.GetComponent<exSpriteFont>();
					int attributeNum = 0;
					string adjustedDescription = string.Empty;
					string description = this._stageData.DungeonDescription;
					Debug.Log("description_str : " + description);
					// The helper returns the adjusted description text and an out number; here
					// that number is taken as an attribute id, where 0 means no egg and 1 to 5
					// pick EggSpr_e slots 0 to 4.
					adjustedDescription = Misc.AdjusDescriptionForMonsterAttribute(description, out attributeNum);
					Debug.Log("attribute_id : " + attributeNum);
					Debug.Log("monster_str : " + adjustedDescription);
					if (monsterTextFontE != null)
					{
						monsterTextFontE.text = adjustedDescription;
					}
					// One egg moves the anchor 60 and no egg moves it 40. With anchor x0 and
					// attribute 3, EggSpr_e[2] sits at x0 and the text at x0+40; with attribute 0
					// the text is at x0+20.
					if (attributeNum != 0)
					{
						this.EggSpr_e[attributeNum - 1].gameObject.SetActive(true);
						Util.SetLocalX(this.EggSpr_e[attributeNum - 1].gameObject.transform, eggPosXE);
						eggPosXE += 60f;
					}
					else
					{
						eggPosXE += 40f;
					}
					if (this.monstertext_e != null)
					{
						Util.SetLocalX(this.monstertext_e.transform, eggPosXE - 20f);
					}
				}
			}
		}
		else
		{
			// The advent layout fills stamina, battle count, level and drop text from the stage
			// data and shows the boss image for the summon monster id.
			this.Advent.SetActive(true);
			// The id is zero-padded to four digits, so SummonMonsterId 12 gives the path ending
			// "AdventMonsterInfo_0012".
			string path = string.Format("Images/AdventMonsterInfo/AdventMonsterInfo_{0:0000}", this._summonDungeonInfo.SummonMonsterId);
			Texture texture = AssetManager.LoadTexture(path, 1, 1, TextureFormat.RGBA4444, false, false);
			// When the texture fails to load, the material keeps whatever texture it already had.
			if (null != texture)
			{
				this.AdventMonsterInfo.renderer.material.mainTexture = texture;
			}
			this.life.GetComponent<exSpriteFont>().text = this._stageData.Stamina.ToString();
			this.battle.GetComponent<exSpriteFont>().text = this._stageData.BattleNum.ToString();
			this.Difficulty_s.text = this._stageData.Level;
			int dropPercent = 0;
			string adjustedDescription = string.Empty;
			string description = this._stageData.DungeonDescription;
			Debug.Log("description_str : " + description);
			// The same helper is used as in the emergency branch, but here its out number is read
			// as a drop percentage.
			adjustedDescription = Misc.AdjusDescriptionForMonsterAttribute(description, out dropPercent);
			Debug.Log("per_num : " + dropPercent);
			Debug.Log("per_str : " + adjustedDescription);
			this.Drop_s.text = adjustedDescription;
			this.DropIcon_s.SetActive(false);
			// The drop icon appears only at exactly 100; any other value, including 0, leaves it
			// hidden.
			if (dropPercent == 100)
			{
				this.DropIcon_s.SetActive(true);
			}
			this.LIFE_0.SetActive(false);
			// LIFE_0 is shown only when FirstChallenge equals 1.
			if (this.summonDungeonInfo.FirstChallenge == 1)
			{
				this.LIFE_0.SetActive(true);
			}
			// The boss countdown is restarted so it reads the newly set summon info from the first
			// tick.
			base.StopCoroutine("LoopUpdateAdventTime");
			base.StartCoroutine("LoopUpdateAdventTime");
		}
		// Every branch ends here, so stamina is redrawn right away and then every 30 seconds;
		// stopping first keeps only one loop running.
		base.StopCoroutine("LoopUpdateStaminaTime");
		base.StartCoroutine("LoopUpdateStaminaTime");
	}

	/// <summary>
	/// Counts the advent boss timer down once per second. When it reaches zero, it shows the escape
	/// dialog once and ends.
	/// </summary>
	private IEnumerator LoopUpdateAdventTime()
	{
		for (;;)
		{
			// While the timer label or panel is hidden, or no summon info is set, the tick is
			// skipped but the loop keeps waiting, so the countdown resumes later.
			if (this.timer_time.gameObject.activeSelf && this._summonDungeonInfo != null && base.gameObject.activeSelf)
			{
				// The time left is the server's remaining seconds minus the whole seconds elapsed
				// since GetTime. With CloseRemainingTime 600, GetTime 100 and Time.time 130.7,
				// that is 600 - 30 = 570.
				int remain_second = this._summonDungeonInfo.CloseRemainingTime - (int)(Time.time - this.summonDungeonInfo.GetTime);
				this.timer_time.text = CalcTimeString.GetTimeStringForBossInfo(remain_second);
				// The label is written before this check, so the final tick shows zero or a
				// negative value when the loop ends.
				if (remain_second <= 0)
				{
					break;
				}
			}
			yield return new WaitForSeconds(AdventTimeUpdateTiming);
		}
		GUIMain.ShowCommonDialog(null, "AdventBossEscapeDialog", true);
		yield break;
	}

	/// <summary>
	/// Redraws stamina at once and then every StaminaTimeUpdateTiming seconds, with no end
	/// condition; only StopCoroutine or the object's deactivation or destruction ends it.
	/// </summary>
	private IEnumerator LoopUpdateStaminaTime()
	{
		for (;;)
		{
			this.UpdateStamina();
			yield return new WaitForSeconds(StaminaTimeUpdateTiming);
		}
	}

	/// <summary>
	/// Colours the current-stamina labels and then fills the gauge and labels of the one stamina
	/// layout matching the current info and stage type. The gauge is the stamina/max ratio, so
	/// stamina 45 with max 60 gives barValue 0.75, "45" and "/60"; the casts truncate, so 45.9
	/// shows "45".
	/// </summary>
	public void UpdateStamina()
	{
		float stamina = masterDataManager.Instance.userDataInfo.Stamina;
		float staminaMax = masterDataManager.Instance.userDataInfo.StaminaMax;
		// Stamina above the maximum paints the labels green, and stamina at or below it paints
		// them white.
		if (stamina > staminaMax)
		{
			this.useFont = GUIPanelStageConfirmDungeon.USE_FONT.LIMIT;
			// Colours are written only when the mode changes from the last call. Both fields start
			// as DEFAULT, so white is first written only after stamina has gone above the maximum
			// and come back down.
			if (this.useFont != this._useFont)
			{
				List<exSpriteFont> activeLabels = new List<exSpriteFont>();
				if (this.Life_Now_s.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_s);
				}
				if (this.Life_Now_n.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_n);
				}
				if (this.Life_Now_eve.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_eve);
				}
				if (this.Life_Now_w.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_w);
				}
				if (this.Life_Now_e.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_e);
				}
				foreach (exSpriteFont font in activeLabels)
				{
					font.botColor = Color.green;
					font.topColor = Color.green;
				}
			}
		}
		else
		{
			this.useFont = GUIPanelStageConfirmDungeon.USE_FONT.DEFAULT;
			if (this.useFont != this._useFont)
			{
				List<exSpriteFont> activeLabels = new List<exSpriteFont>();
				if (this.Life_Now_s.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_s);
				}
				if (this.Life_Now_n.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_n);
				}
				if (this.Life_Now_eve.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_eve);
				}
				if (this.Life_Now_w.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_w);
				}
				if (this.Life_Now_e.gameObject.activeSelf)
				{
					activeLabels.Add(this.Life_Now_e);
				}
				foreach (exSpriteFont font in activeLabels)
				{
					font.botColor = Color.white;
					font.topColor = Color.white;
				}
			}
		}
		// The applied mode is saved only after the comparison above, so the next call detects a
		// change against this call's mode.
		this._useFont = this.useFont;
		// The layout is chosen as in RefreshData: summon info first, then no guerrilla info by
		// stage type, then emergency. Each label is written only if active, so hidden layouts are
		// left untouched.
		if (this._summonDungeonInfo != null)
		{
			if (this.Life_Gauge_s.gameObject.activeSelf)
			{
				this.Life_Gauge_s.barValue = stamina / staminaMax;
			}
			if (this.Life_Now_s.gameObject.activeSelf)
			{
				this.Life_Now_s.text = ((int)stamina).ToString();
			}
			if (this.Life_Max_s.gameObject.activeSelf)
			{
				this.Life_Max_s.text = "/" + (int)staminaMax;
			}
		}
		else if (this._guerrillaDungeonInfo == null)
		{
			if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL)
			{
				if (this.Life_Gauge_n.gameObject.activeSelf)
				{
					this.Life_Gauge_n.barValue = stamina / staminaMax;
				}
				if (this.Life_Now_n.gameObject.activeSelf)
				{
					this.Life_Now_n.text = ((int)stamina).ToString();
				}
				if (this.Life_Max_n.gameObject.activeSelf)
				{
					this.Life_Max_n.text = "/" + (int)staminaMax;
				}
			}
			else if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
			{
				if (this.Life_Gauge_eve.gameObject.activeSelf)
				{
					this.Life_Gauge_eve.barValue = stamina / staminaMax;
				}
				if (this.Life_Now_eve.gameObject.activeSelf)
				{
					this.Life_Now_eve.text = ((int)stamina).ToString();
				}
				if (this.Life_Max_eve.gameObject.activeSelf)
				{
					this.Life_Max_eve.text = "/" + (int)staminaMax;
				}
			}
			else if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK)
			{
				if (this.Life_Gauge_w.gameObject.activeSelf)
				{
					this.Life_Gauge_w.barValue = stamina / staminaMax;
				}
				if (this.Life_Now_w.gameObject.activeSelf)
				{
					this.Life_Now_w.text = ((int)stamina).ToString();
				}
				if (this.Life_Max_w.gameObject.activeSelf)
				{
					this.Life_Max_w.text = "/" + (int)staminaMax;
				}
			}
		}
		else
		{
			if (this.Life_Gauge_e.gameObject.activeSelf)
			{
				this.Life_Gauge_e.barValue = stamina / staminaMax;
			}
			if (this.Life_Now_e.gameObject.activeSelf)
			{
				this.Life_Now_e.text = ((int)stamina).ToString();
			}
			if (this.Life_Max_e.gameObject.activeSelf)
			{
				this.Life_Max_e.text = "/" + (int)staminaMax;
			}
		}
	}

	/// <summary>
	/// Ticks once per second for an emergency dungeon, showing the time to close and, after
	/// opening, the remaining clear count. When the close time passes, it shows the close dialog
	/// once and ends.
	/// </summary>
	private IEnumerator LoopUpdateEmergencyTime()
	{
		for (;;)
		{
			if (this.emergency_timer.gameObject.activeSelf && this.GuerrillaDungeonInfo != null && base.gameObject.activeSelf)
			{
				// Both countdowns subtract the same whole seconds elapsed since GetTime from the
				// server-provided values, so they stay in step.
				int openRemainSecond = this.GuerrillaDungeonInfo.OpenRemainingTime - (int)(Time.time - this.GuerrillaDungeonInfo.GetTime);
				int closeRemainSecond = this.GuerrillaDungeonInfo.CloseRemainingTime - (int)(Time.time - this.GuerrillaDungeonInfo.GetTime);
				// The label always shows the time to close, even before the dungeon opens.
				this.emergency_timer.text = CalcTimeString.GetTimeMinutesSecondStringFromSecond(closeRemainSecond);
				// Before the open time passes, the counter labels keep their previous state; the
				// loop can only end after opening.
				if (openRemainSecond <= 0)
				{
					if (closeRemainSecond <= 0)
					{
						break;
					}
					// LimitCount 0 shows the COUNT_NO label in place of the counter. Otherwise the
					// counter is redrawn only while the cached clear count is below the limit, so
					// once a cached value reaches the limit the labels stop changing.
					if (this.GuerrillaDungeonInfo.LimitCount == 0)
					{
						this.COUNT_NO.gameObject.SetActive(true);
						this.COUNT_L.gameObject.SetActive(false);
						this.COUNT_R.gameObject.SetActive(false);
						this.COUNT_NUM.gameObject.SetActive(false);
					}
					else if (this.before_clear_cnt < this.GuerrillaDungeonInfo.LimitCount)
					{
						this.COUNT_NO.gameObject.SetActive(false);
						this.COUNT_L.gameObject.SetActive(true);
						this.COUNT_R.gameObject.SetActive(true);
						this.COUNT_NUM.gameObject.SetActive(true);
						// The value shown is the limit minus the current clear count, so
						// LimitCount 3 and ClearCount 1 show "2"; the current count is then cached
						// for the next tick's check.
						int remainCount = this.GuerrillaDungeonInfo.LimitCount - this.GuerrillaDungeonInfo.ClearCount;
						this.COUNT_NUM.text = remainCount.ToString();
						this.before_clear_cnt = this.GuerrillaDungeonInfo.ClearCount;
					}
				}
			}
			// With the close time past, the loop exits before this wait and shows the close dialog
			// without waiting another second.
			yield return new WaitForSeconds(EmergencyTimeUpdateTiming);
		}
		GUIMain.ShowCommonDialog(null, "GuerrillaCloseDialog", true);
		yield break;
	}

	/// <summary>
	/// Transform.Find looks up child_id as a path below this panel. A missing child or a child
	/// without an exSpriteFont leaves the text unchanged; both checks use Unity's object
	/// truthiness.
	/// </summary>
	protected void SetChildText(string child_id, string text)
	{
		Transform child = base.transform.Find(child_id);
		if (child)
		{
			exSpriteFont font = child.gameObject.GetComponent<exSpriteFont>();
			if (font)
			{
				font.text = text;
			}
		}
	}

	/// <summary>
	/// While inTransition is set this returns at once, and otherwise it also returns with no
	/// action.
	/// </summary>
	public void OpenNinkiMonster()
	{
		if (this.inTransition)
		{
			return;
		}
	}

	/// <summary>
	/// Opens the web ranking only in the EVENT stage type and only when no transition is in
	/// progress; otherwise nothing happens.
	/// </summary>
	public void OpenFriendRanking()
	{
		if (this.inTransition)
		{
			return;
		}
		if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
		{
			this.OpenWebRank();
		}
	}

	/// <summary>
	/// elap grows only while newIsOn is true, so after a pause the blink picks up from the phase
	/// where it stopped.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		if (this.newIsOn)
		{
			float alpha = 0f;
			this.elap += Time.deltaTime;
			// Alpha is |sin(elap * newBlinkSpeed)|, which repeats every pi / newBlinkSpeed
			// seconds, about 1.57 s at the default 2; at elap 0.25 it is sin(0.5), about 0.48.
			alpha = Mathf.Abs(Mathf.Sin(this.elap * this.newBlinkSpeed));
			this.NEW.color = new Color(1f, 1f, 1f, alpha);
			this.New_w.color = new Color(1f, 1f, 1f, alpha);
		}
	}

	/// <summary>
	/// Trims the text, then walks it once, breaking lines longer than maxCharsInLine and cutting
	/// everything from the maxLine-th newline onward. "abcdef" with maxCharsInLine 3 becomes
	/// "abc\ndef" with maxLine 2 and "abc" with maxLine 1.
	/// </summary>
	private string CommentFormat(string orgText, int maxLine, int maxCharsInLine)
	{
		orgText = orgText.Trim();
		StringBuilder stringBuilder = new StringBuilder(orgText);
		int i = 0;
		int lineCount = 0;
		int charCount = 0;
		while (i < stringBuilder.Length)
		{
			// Each newline, original or inserted, counts as a finished line; reaching maxLine
			// removes it and everything after it, so at most maxLine lines remain.
			if (stringBuilder[i] == '\n')
			{
				lineCount++;
				if (lineCount >= maxLine)
				{
					stringBuilder.Remove(i, stringBuilder.Length - i);
					break;
				}
				charCount = 0;
			}
			else
			{
				// A full line gets a newline inserted before the current character. continue skips
				// i++, so the next pass sees that newline and counts it like any other.
				if (charCount >= maxCharsInLine)
				{
					stringBuilder.Insert(i, '\n');
					continue;
				}
				charCount++;
			}
			i++;
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// The URL comes from APIAgent for the event ranking, and the window title is a fixed string.
	/// </summary>
	private void OpenWebRank()
	{
		this.OpenWeb(APIAgent.Instance.GetUrlForEventRanking(), "ランキング一覧");
	}

	/// <summary>
	/// The web window is set up through static members of CMDWebWindow first, with an empty alert,
	/// a single close button and the title and URL, and only then is the dialog shown.
	/// </summary>
	private void OpenWeb(string url, string title)
	{
		CMDWebWindow.SetAlertText(string.Empty);
		CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);
		CMDWebWindow.title = title;
		CMDWebWindow.url = url;
		GUIMain.ShowCommonDialog(null, "CMDWebWindow", true);
	}

	/// <summary>
	/// Each bound object is passed to Util.ex2dGoClear only if non-null. InitChild may never have
	/// found a child, and Unity's != also treats already destroyed objects as null.
	/// </summary>
	protected void OnDestroy()
	{
		base.OnDestroy();
		if (this.DUNGEON_NAME != null)
		{
			Util.ex2dGoClear(this.DUNGEON_NAME.gameObject);
		}
		if (this.WEEKLY_NAME != null)
		{
			Util.ex2dGoClear(this.WEEKLY_NAME.gameObject);
		}
		if (this.WEEKLY_NAME_E != null)
		{
			Util.ex2dGoClear(this.WEEKLY_NAME_E.gameObject);
		}
		if (this.WEEKLY_NAME_W != null)
		{
			Util.ex2dGoClear(this.WEEKLY_NAME_W.gameObject);
		}
		if (this.DUNGEON_ID != null)
		{
			Util.ex2dGoClear(this.DUNGEON_ID.gameObject);
		}
		if (this.LIFE != null)
		{
			Util.ex2dGoClear(this.LIFE.gameObject);
		}
		if (this.BATTLE != null)
		{
			Util.ex2dGoClear(this.BATTLE.gameObject);
		}
		if (this.FRIEND_RANK != null)
		{
			Util.ex2dGoClear(this.FRIEND_RANK.gameObject);
		}
		if (this.WORLD_RANK != null)
		{
			Util.ex2dGoClear(this.WORLD_RANK.gameObject);
		}
		if (this.FRIEND_RANK2 != null)
		{
			Util.ex2dGoClear(this.FRIEND_RANK2.gameObject);
		}
		if (this.WORLD_RANK2 != null)
		{
			Util.ex2dGoClear(this.WORLD_RANK2.gameObject);
		}
		if (this.SCORE != null)
		{
			Util.ex2dGoClear(this.SCORE.gameObject);
		}
		if (this.NOSCORE != null)
		{
			Util.ex2dGoClear(this.NOSCORE.gameObject);
		}
		// The arrays are created at field initialisation with null slots, so each element is
		// checked on its own.
		foreach (exSprite starOff in this.Stars_OFF)
		{
			if (starOff != null)
			{
				Util.ex2dGoClear(starOff.gameObject);
			}
		}
		foreach (exSprite star in this.Stars)
		{
			if (star != null)
			{
				Util.ex2dGoClear(star.gameObject);
			}
		}
		foreach (exSprite egg in this.EggSpr)
		{
			if (egg != null)
			{
				Util.ex2dGoClear(egg.gameObject);
			}
		}
		if (this.Star_Clear != null)
		{
			Util.ex2dGoClear(this.Star_Clear.gameObject);
		}
		if (this.NEW != null)
		{
			Util.ex2dGoClear(this.NEW.gameObject);
		}
		if (this.weekData != null)
		{
			Util.ex2dGoClear(this.weekData.gameObject);
		}
		if (this.materialMonsterOffSet != null)
		{
			Util.ex2dGoClear(this.materialMonsterOffSet.gameObject);
		}
		if (this.ninki_monster != null)
		{
			Util.ex2dGoClear(this.ninki_monster.gameObject);
		}
		if (this.monsterIcon != null)
		{
			Util.ex2dGoClear(this.monsterIcon.gameObject);
		}
		if (this.monstertext != null)
		{
			Util.ex2dGoClear(this.monstertext.gameObject);
		}
		if (this.Normal != null)
		{
			Util.ex2dGoClear(this.Normal.gameObject);
		}
		if (this.Advent != null)
		{
			Util.ex2dGoClear(this.Advent.gameObject);
		}
		if (this.Emergency != null)
		{
			Util.ex2dGoClear(this.Emergency.gameObject);
		}
		if (this.Event != null)
		{
			Util.ex2dGoClear(this.Event.gameObject);
		}
		if (this.Week != null)
		{
			Util.ex2dGoClear(this.Week.gameObject);
		}
		if (this.AdventMonsterInfo != null)
		{
			Util.ex2dGoClear(this.AdventMonsterInfo.gameObject);
		}
		if (this.battle != null)
		{
			Util.ex2dGoClear(this.battle.gameObject);
		}
		if (this.life != null)
		{
			Util.ex2dGoClear(this.life.gameObject);
		}
		if (this.timer_time != null)
		{
			Util.ex2dGoClear(this.timer_time.gameObject);
		}
		if (this.LIFE_0 != null)
		{
			Util.ex2dGoClear(this.LIFE_0.gameObject);
		}
		if (this.Life_Now_n != null)
		{
			Util.ex2dGoClear(this.Life_Now_n.gameObject);
		}
		if (this.Life_Max_n != null)
		{
			Util.ex2dGoClear(this.Life_Max_n.gameObject);
		}
		if (this.Life_Gauge_n != null)
		{
			Util.ex2dGoClear(this.Life_Gauge_n.gameObject);
		}
		if (this.Life_Now_s != null)
		{
			Util.ex2dGoClear(this.Life_Now_s.gameObject);
		}
		if (this.Life_Max_s != null)
		{
			Util.ex2dGoClear(this.Life_Max_s.gameObject);
		}
		if (this.Life_Gauge_s != null)
		{
			Util.ex2dGoClear(this.Life_Gauge_s.gameObject);
		}
		if (this.Difficulty_s != null)
		{
			Util.ex2dGoClear(this.Difficulty_s.gameObject);
		}
		if (this.Drop_s != null)
		{
			Util.ex2dGoClear(this.Drop_s.gameObject);
		}
		if (this.DropIcon_s != null)
		{
			Util.ex2dGoClear(this.DropIcon_s.gameObject);
		}
		if (this.goEventHead != null)
		{
			Util.ex2dGoClear(this.goEventHead.gameObject);
		}
		if (this.Battle2_eve != null)
		{
			Util.ex2dGoClear(this.Battle2_eve.gameObject);
		}
		if (this.Life2_eve != null)
		{
			Util.ex2dGoClear(this.Life2_eve.gameObject);
		}
		if (this.Life_Gauge_eve != null)
		{
			Util.ex2dGoClear(this.Life_Gauge_eve.gameObject);
		}
		if (this.Life_Max_eve != null)
		{
			Util.ex2dGoClear(this.Life_Max_eve.gameObject);
		}
		if (this.Life_Now_eve != null)
		{
			Util.ex2dGoClear(this.Life_Now_eve.gameObject);
		}
		if (this.Battle2_w != null)
		{
			Util.ex2dGoClear(this.Battle2_w.gameObject);
		}
		if (this.Life2_w != null)
		{
			Util.ex2dGoClear(this.Life2_w.gameObject);
		}
		if (this.Life_Gauge_w != null)
		{
			Util.ex2dGoClear(this.Life_Gauge_w.gameObject);
		}
		if (this.Life_Max_w != null)
		{
			Util.ex2dGoClear(this.Life_Max_w.gameObject);
		}
		if (this.Life_Now_w != null)
		{
			Util.ex2dGoClear(this.Life_Now_w.gameObject);
		}
		if (this.New_w != null)
		{
			Util.ex2dGoClear(this.New_w.gameObject);
		}
		if (this.Star_Clear_w != null)
		{
			Util.ex2dGoClear(this.Star_Clear_w.gameObject);
		}
		if (this.materialMonsterOffSet_w != null)
		{
			Util.ex2dGoClear(this.materialMonsterOffSet_w.gameObject);
		}
		if (this.DUNGEON_NAME_E != null)
		{
			Util.ex2dGoClear(this.DUNGEON_NAME_E.gameObject);
		}
		if (this.Life_Now_e != null)
		{
			Util.ex2dGoClear(this.Life_Now_e.gameObject);
		}
		if (this.Life_Max_e != null)
		{
			Util.ex2dGoClear(this.Life_Max_e.gameObject);
		}
		if (this.Life_Gauge_e != null)
		{
			Util.ex2dGoClear(this.Life_Gauge_e.gameObject);
		}
		if (this.LIFE_E != null)
		{
			Util.ex2dGoClear(this.LIFE_E.gameObject);
		}
		if (this.BATTLE_E != null)
		{
			Util.ex2dGoClear(this.BATTLE_E.gameObject);
		}
		if (this.emergency_timer != null)
		{
			Util.ex2dGoClear(this.emergency_timer.gameObject);
		}
		if (this.COUNT_NUM != null)
		{
			Util.ex2dGoClear(this.COUNT_NUM.gameObject);
		}
		if (this.COUNT_L != null)
		{
			Util.ex2dGoClear(this.COUNT_L.gameObject);
		}
		if (this.COUNT_R != null)
		{
			Util.ex2dGoClear(this.COUNT_R.gameObject);
		}
		if (this.COUNT_NO != null)
		{
			Util.ex2dGoClear(this.COUNT_NO.gameObject);
		}
		if (this.weekData_e != null)
		{
			Util.ex2dGoClear(this.weekData_e.gameObject);
		}
		if (this.monstertext_e != null)
		{
			Util.ex2dGoClear(this.monstertext_e.gameObject);
		}
		foreach (exSprite eggE in this.EggSpr_e)
		{
			if (eggE != null)
			{
				Util.ex2dGoClear(eggE.gameObject);
			}
		}
	}

	/// <summary>
	/// Returns the room message field, which starts with a fixed default text.
	/// </summary>
	public string RoomMessage
	{
		get
		{
			return this.m_roomMessage;
		}
	}

	/// <summary>
	/// Opens the on-screen keyboard prefilled with the current room message and records that it was
	/// opened.
	/// </summary>
	public void PushEditCommentButton()
	{
		InputAssist.InitKeyBoard(this.m_roomMessage);
		InputAssist.OpenKeyBoard(true, string.Empty);
		this.m_bKeyboardOpened = true;
	}

	/// <summary>
	/// Angular speed for the NEW badge fade in Update; larger values blink faster.
	/// </summary>
	public float newBlinkSpeed = 2f;

	/// <summary>
	/// While true, OpenNinkiMonster and OpenFriendRanking return without acting.
	/// </summary>
	public bool inTransition;

	/// <summary>
	/// Seconds between advent countdown ticks.
	/// </summary>
	private const float AdventTimeUpdateTiming = 1f;

	/// <summary>
	/// Seconds between stamina redraws in LoopUpdateStaminaTime.
	/// </summary>
	private const float StaminaTimeUpdateTiming = 30f;

	/// <summary>
	/// Seconds between emergency countdown ticks.
	/// </summary>
	private const float EmergencyTimeUpdateTiming = 1f;

	private UserDungeonData _stageData;

	private SummonDungeonInfo _summonDungeonInfo;

	private GuerrillaDungeonInfo _guerrillaDungeonInfo;

	private exSpriteFont DUNGEON_NAME;

	private exSpriteFont WEEKLY_NAME;

	private exSpriteFont WEEKLY_NAME_E;

	private exSpriteFont WEEKLY_NAME_W;

	private exSpriteFont DUNGEON_ID;

	private exSpriteFont LIFE;

	private exSpriteFont BATTLE;

	private exSpriteFont FRIEND_RANK;

	private exSpriteFont WORLD_RANK;

	private exSpriteFont FRIEND_RANK2;

	private exSpriteFont WORLD_RANK2;

	private exSpriteFont SCORE;

	private exSpriteFont NOSCORE;

	private exSpriteFont Star_Clear;

	private exSprite NEW;

	private GameObject weekData;

	private GameObject materialMonsterOffSet;

	private GameObject ninki_monster;

	private GameObject monsterIcon;

	private GameObject monstertext;

	private GameObject Normal;

	private GameObject Advent;

	private GameObject Emergency;

	private GameObject Event;

	private GameObject Week;

	private GameObject AdventMonsterInfo;

	private GameObject battle;

	private GameObject life;

	private exSpriteFont timer_time;

	private GameObject LIFE_0;

	private exSpriteFont Life_Now_n;

	private exSpriteFont Life_Max_n;

	private exSpriteBorderGaugeBar Life_Gauge_n;

	private exSpriteFont Life_Now_s;

	private exSpriteFont Life_Max_s;

	private exSpriteBorderGaugeBar Life_Gauge_s;

	private exSpriteFont Difficulty_s;

	private exSpriteFont Drop_s;

	private GameObject DropIcon_s;

	private GameObject goEventHead;

	private exSpriteFont Battle2_eve;

	private exSpriteFont Life2_eve;

	private exSpriteBorderGaugeBar Life_Gauge_eve;

	private exSpriteFont Life_Max_eve;

	private exSpriteFont Life_Now_eve;

	private exSpriteFont Battle2_w;

	private exSpriteFont Life2_w;

	private exSpriteBorderGaugeBar Life_Gauge_w;

	private exSpriteFont Life_Max_w;

	private exSpriteFont Life_Now_w;

	private exSprite New_w;

	private exSpriteFont Star_Clear_w;

	private GameObject materialMonsterOffSet_w;

	private exSpriteFont DUNGEON_NAME_E;

	private exSpriteFont Life_Now_e;

	private exSpriteFont Life_Max_e;

	private exSpriteBorderGaugeBar Life_Gauge_e;

	private exSpriteFont LIFE_E;

	private exSpriteFont BATTLE_E;

	private exSpriteFont emergency_timer;

	private exSpriteFont COUNT_NUM;

	private exSpriteFont COUNT_L;

	private exSpriteFont COUNT_R;

	private exSpriteFont COUNT_NO;

	private GameObject weekData_e;

	private GameObject monstertext_e;

	/// <summary>
	/// Last clear count drawn by LoopUpdateEmergencyTime, seeded by RefreshData, so the counter is
	/// redrawn only while this is below LimitCount.
	/// </summary>
	private int before_clear_cnt;

	/// <summary>
	/// Colour mode chosen on the current UpdateStamina call.
	/// </summary>
	private GUIPanelStageConfirmDungeon.USE_FONT useFont;

	/// <summary>
	/// Colour mode applied on the previous call; the labels are repainted only when it differs from
	/// useFont.
	/// </summary>
	private GUIPanelStageConfirmDungeon.USE_FONT _useFont;

	/// <summary>
	/// Three slots, matching the three star objects bound in InitChild.
	/// </summary>
	private exSprite[] Stars_OFF = new exSprite[3];

	private exSprite[] Stars = new exSprite[3];

	private bool newIsOn;

	/// <summary>
	/// Five slots indexed by attribute id minus 1; RefreshData bounds-checks the index before use.
	/// </summary>
	private exSprite[] EggSpr = new exSprite[5];

	private exSprite[] Stars_w = new exSprite[3];

	private exSprite[] EggSpr_e = new exSprite[5];

	/// <summary>
	/// Seconds of NEW blinking accumulated so far; the sine in Update uses it as its phase.
	/// </summary>
	private float elap;

	private bool m_bKeyboardOpened;

	/// <summary>
	/// Default room message passed to the keyboard in PushEditCommentButton.
	/// </summary>
	private string m_roomMessage = "誰でも参加OK";

	private GameStringsFont m_str_comment;

	/// <summary>
	/// DEFAULT is white stamina text and LIMIT is green, used when stamina exceeds its maximum.
	/// </summary>
	private enum USE_FONT
	{
		DEFAULT,
		LIMIT
	}
}
