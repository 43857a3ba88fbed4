/*
 * Sets up a puzzle battle scene in one pass when the component starts. It records the scene and a
 * default result in GameManager and derives mode flags from the selected game mode. It then caches
 * UI children by name, builds extra prefabs for the tutorial and boss-awakening modes, and
 * prepares battle data through masterDataManager. Next it allocates the 8x6 board arrays, fills
 * pooled effect objects, sets up the player, and generates a starting board until checkShuffle
 * returns false. Finally it either resumes a saved battle through a coroutine, or starts the music
 * and hands control to the per-frame sequence by setting mSeq.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using UnityEngine.Internal;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// Runs once before the first frame. Nearly everything here is synchronous, and later steps
	/// depend on earlier ones: mode flags come before the UI lookups that branch on them, battle
	/// data is prepared before the floor scans and rate reads, and the board arrays exist before
	/// initPuzzle and setInitPuzzle run. The method either returns early after starting ResumeAnim,
	/// or ends by setting mSeq and mSubSeq.
	/// </summary>
	private void Start()
	{
		GameManager.instance.GameScene = GameManager.GAME_SCENE.GAME_SCENE_GAME_BATTLE2;
		GameManager.instance.GameResult = GameManager.GAME_BATTLE_RESULT.GAME_BATTLE_RESULT_NONE;
		// The result defaults to a loss. In this method only the forced-win branch further down
		// changes it.
		this.resultState = GameBattle2._RESULT_STATE._RESULT_STATE_LOSE;
		// These three flags are cached once from GameManager and branched on for the rest of
		// Start. Endless and multiplay compare the same GameMode value, so at most one of them is
		// true. A guerrilla dungeon is any selection other than the -1 sentinel.
		this.mIsEndlessDungeon = (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_ENDLESS);
		this.mIsGuerrillaDungeon = (GameManager.instance.SelectGuerrillaDungeonId != -1);
		this.m_IsMultiPlay = (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_MULTI);
		// The band UI stays visible only in debug mode.
		if (!this.isDebugMode)
		{
			GUIBand.instance.Hide();
		}
		// Every lookup from here on depends on exact child names in the scene or prefab hierarchy.
		// A renamed or missing child makes FindChild return null, so the chained .gameObject or
		// GetComponent call throws and the rest of Start is skipped.
		this.uiFrontMaskTexture = this.uiFrontMask.GetComponent<UITexture>();
		this._DebugMask.SetActive(false);
		this.headerStageMaxNumText = this.battleCountParent.transform.FindChild("HeaderStageMaxNumText").gameObject;
		this.headerStageNumText = this.battleCountParent.transform.FindChild("HeaderStageNumText").gameObject;
		this.unitHpBarUisp = this.HpBarParent.transform.FindChild("HpBar").GetComponent<UISprite>();
		this.unitHpBarRedUisp = this.HpBarParent.transform.FindChild("HpBarRed").GetComponent<UISprite>();
		this.unitHpBarWhiteUisp = this.HpBarParent.transform.FindChild("HpBarWhite").GetComponent<UISprite>();
		this.gaugeCureEffect = this.HpBarParent.transform.FindChild("GaugeCureEffect").gameObject;
		this.hpSSAnimRedParent = this.UIObjParent.transform.FindChild("HpSSAnimRedParent").gameObject;
		this.heartRedAnim = this.hpSSAnimRedParent.transform.FindChild("HeartRedAnim").GetComponent<SsSprite>();
		this.hpSSAnimYellowParent = this.UIObjParent.transform.FindChild("HpSSAnimYellowParent").gameObject;
		// Multiplay uses its own item panel, which also holds a trade item counter. Whichever
		// panel is not used is deactivated so that only one item bar shows.
		if (this.m_IsMultiPlay)
		{
			this.questCoin = this.multiPlayQuestGetItemObj.transform.FindChild("QuestCoin").gameObject;
			this.questEgg = this.multiPlayQuestGetItemObj.transform.FindChild("QuestEgg").gameObject;
			this.questTradeItem = this.multiPlayQuestGetItemObj.transform.FindChild("QuestTradeItem").gameObject;
			this.normalQuestGetItemObj.SetActive(false);
		}
		else
		{
			this.questCoin = this.normalQuestGetItemObj.transform.FindChild("QuestCoin").gameObject;
			this.questEgg = this.normalQuestGetItemObj.transform.FindChild("QuestEgg").gameObject;
			this.multiPlayQuestGetItemObj.SetActive(false);
		}
		// Both counters start visible with the text "00". Later updates write into the label
		// objects cached here.
		this.questCoin.SetActive(true);
		this.questCoinNumLabel = this.questCoin.transform.FindChild("QuestCoinNumLabel").gameObject;
		this.questCoinNumLabel.GetComponent<UILabel>().text = "00";
		this.questEgg.SetActive(true);
		this.questEggNumLabel = this.questEgg.transform.FindChild("QuestEggNumLabel").gameObject;
		this.questEggNumLabel.GetComponent<UILabel>().text = "00";
		// questTradeItem and its label are only looked up in multiplay. Code that touches them has
		// to be guarded by m_IsMultiPlay in the same way.
		if (this.m_IsMultiPlay)
		{
			this.questTradeItem.SetActive(true);
			this.questTradeItemNumLabel = this.questTradeItem.transform.FindChild("QuestTradeItemNumLabel").gameObject;
			this.questTradeItemNumLabel.GetComponent<UILabel>().text = "00";
		}
		this.comboLabelSprite = this.comboLabel.transform.FindChild("ComboLabel").gameObject.GetComponent<UISprite>();
		this.comboNumLabel = this.comboLabel.transform.FindChild("ComboNumLabel").gameObject.GetComponent<UILabel>();
		this.dungeonStartSpriteStudio = this.dungeonStart.transform.FindChild("DungeonStartSpriteStudio").gameObject;
		this.stageNameText = this.dungeonStart.transform.FindChild("StageNameText").gameObject;
		this.dungeonNameText = this.dungeonStart.transform.FindChild("DungeonNameText").gameObject;
		this.enemySkillNameText = this.enemySkillName.transform.FindChild("EnemySkillNameText").gameObject;
		this.enemySkillNameBG = this.enemySkillName.transform.FindChild("EnemySkillNameBG").gameObject;
		// The enemy detail window is resolved in two levels. EDW_SkillParent is found first, and
		// all the EDW_Skill_* and gauge children are searched under it rather than under the
		// window root.
		this.EDW_SkillParent = this.enemyDetailWindow.transform.FindChild("EDW_SkillParent").gameObject;
		this.EDW_AttackHint = this.enemyDetailWindow.transform.FindChild("EDW_AttackHint").gameObject;
		this.EDW_Skill_EnemyName = this.EDW_SkillParent.transform.FindChild("EDW_Skill_EnemyName").gameObject;
		this.EDW_Skill_LvNumLabel = this.EDW_SkillParent.transform.FindChild("EDW_Skill_LvNumLabel").gameObject;
		this.EDW_Skill_EnemySkillName = this.EDW_SkillParent.transform.FindChild("EDW_Skill_EnemySkillName").gameObject;
		this.EDW_Skill_EnemySkillDescription = this.EDW_SkillParent.transform.FindChild("EDW_Skill_EnemySkillDescription").gameObject;
		this.EDW_EnemyTexture = this.EDW_SkillParent.transform.FindChild("EDW_EnemyTexture").gameObject;
		this.EDW_HpGauge = this.EDW_SkillParent.transform.FindChild("EDW_HpGauge").gameObject;
		this.EDW_AtkTurnLabel = this.EDW_SkillParent.transform.FindChild("EDW_AtkTurnLabel").gameObject;
		this.menuWindowUI = this.menuWindowGO.GetComponent<GUIGB2QuestMenuWindow>();
		this.retireWindowUI = this.retireWindowGO.GetComponent<GUIGB2QuestRetireWindow>();
		this.isInContinue = false;
		// These are the sound and puzzle-speed controls inside the settings window. The BGM and SE
		// on/off pairs are passed to OptButtonChange near the end of Start, after the saved
		// options have been read.
		GameObject soundObjParent = this.settingWindowPrefab.transform.FindChild("SoundObjParent").gameObject;
		this.BgmOnButton = soundObjParent.transform.FindChild("BgmOnButton").gameObject;
		this.BgmOffButton = soundObjParent.transform.FindChild("BgmOffButton").gameObject;
		this.SeOnButton = soundObjParent.transform.FindChild("SeOnButton").gameObject;
		this.SeOffButton = soundObjParent.transform.FindChild("SeOffButton").gameObject;
		GameObject puzzleSpeedObjParent = this.settingWindowPrefab.transform.FindChild("PuzzleSpeedObjParent").gameObject;
		this.PuzzleSpeedSwitch = puzzleSpeedObjParent.transform.FindChild("PuzzleSpeedSwitch").gameObject;
		this.PuzzleSpeedGuardCollider = puzzleSpeedObjParent.transform.FindChild("GuardCollider").gameObject;
		this.BTU_MainTexture = this.bombToturialUI.transform.FindChild("BTU_MainTexture").GetComponent<UITexture>();
		// Four fixed slots are filled, in order: line, area, rainbow and bomb-bomb buttons. Each
		// slot holds the button plus its child Label and Background, so bombTotuButtonArray must
		// have at least four elements.
		this.bombTotuButtonArray[0].button = this.bombToturialUI.transform.FindChild("BTU_LineButton").gameObject;
		this.bombTotuButtonArray[0].label = this.bombTotuButtonArray[0].button.transform.FindChild("Label").GetComponent<UILabel>();
		this.bombTotuButtonArray[0].backGround = this.bombTotuButtonArray[0].button.transform.FindChild("Background").GetComponent<UISprite>();
		this.bombTotuButtonArray[1].button = this.bombToturialUI.transform.FindChild("BTU_AriaButton").gameObject;
		this.bombTotuButtonArray[1].label = this.bombTotuButtonArray[1].button.transform.FindChild("Label").GetComponent<UILabel>();
		this.bombTotuButtonArray[1].backGround = this.bombTotuButtonArray[1].button.transform.FindChild("Background").GetComponent<UISprite>();
		this.bombTotuButtonArray[2].button = this.bombToturialUI.transform.FindChild("BTU_RainBowButton").gameObject;
		this.bombTotuButtonArray[2].label = this.bombTotuButtonArray[2].button.transform.FindChild("Label").GetComponent<UILabel>();
		this.bombTotuButtonArray[2].backGround = this.bombTotuButtonArray[2].button.transform.FindChild("Background").GetComponent<UISprite>();
		this.bombTotuButtonArray[3].button = this.bombToturialUI.transform.FindChild("BTU_BombBombButton").gameObject;
		this.bombTotuButtonArray[3].label = this.bombTotuButtonArray[3].button.transform.FindChild("Label").GetComponent<UILabel>();
		this.bombTotuButtonArray[3].backGround = this.bombTotuButtonArray[3].button.transform.FindChild("Background").GetComponent<UISprite>();
		this.continueWindowUI = this.continueWindowGO.GetComponent<GUIGB2QuestContinueWindow>();
		this.questScoreUI = this.questScoreGO.GetComponent<GUIGB2QuestScore>();
		this.PRU_OkButtonParent = this.puzzleRankUpUI.transform.FindChild("PRU_OkButtonParent").gameObject;
		this.gpUnitTexture = this.gachaPtResultUI.transform.FindChild("GPUnitTexture").gameObject;
		this.gpUserNameText = this.gachaPtResultUI.transform.FindChild("GPUserNameText").GetComponent<GameStringsFont>();
		this.gpFinalLoginValText = this.gachaPtResultUI.transform.FindChild("GPFinalLoginValText").gameObject;
		this.gpLvNumText = this.gachaPtResultUI.transform.FindChild("GPLvNumText").gameObject;
		this.gpGetPtNumText = this.gachaPtResultUI.transform.FindChild("GPGetPtNumText").gameObject;
		this.gpGachaPtNumText = this.gachaPtResultUI.transform.FindChild("GPGachaPtNumText").gameObject;
		this.gpNextButton = this.gachaPtResultUI.transform.FindChild("GPNextButton").gameObject;
		// The next button on the gacha point result starts hidden.
		this.gpNextButton.SetActive(false);
		// The sealed-dungeon result panel caches its animation, its text parents and its two
		// effect objects here. The text objects are found under their own parents, not under the
		// panel root.
		this.getEvoItemSSAnim = this.sealedDungenResultUI.transform.FindChild("GetEvoItemSSAnim").GetComponent<SsSprite>();
		this.getTextParent = this.sealedDungenResultUI.transform.FindChild("Get_TextParent").gameObject;
		this.getText = this.getTextParent.transform.FindChild("Get_Text").gameObject;
		this.materialEvolutionTextParent = this.sealedDungenResultUI.transform.FindChild("MaterialEvolution_TextParent").gameObject;
		this.materialEvolutionText = this.materialEvolutionTextParent.transform.FindChild("MaterialEvolution_Text").gameObject;
		this.materialEvolutionEffect = this.sealedDungenResultUI.transform.FindChild("MaterialEvolutionEffect").gameObject;
		this.materialEvolutionEffect2 = this.sealedDungenResultUI.transform.FindChild("MaterialEvolutionEffect2").gameObject;
		this.SDRU_OkButtonParent = this.sealedDungenResultUI.transform.FindChild("SDRU_OkButtonParent").gameObject;
		this.bossMessageText = this.bossMessageObject.transform.FindChild("BossMessageText").GetComponent<GameStringsFont>();
		this.pickUpBossTex = this.pickUpBoss.transform.FindChild("PickUpBossTex").gameObject;
		this.pickUpBossTexFrame = this.pickUpBoss.transform.FindChild("PickUpBossTexFrame").gameObject;
		// Shop children are named Item1 to Item6 but stored at indices 0 to 5. For example, i = 2
		// reads "Item3". shopGameObjArray needs at least six entries.
		for (int i = 0; i < 6; i++)
		{
			GameObject shopItem = this.shopUI.transform.FindChild("Item" + (i + 1)).gameObject;
			this.shopGameObjArray[i].itemPriceText = shopItem.transform.FindChild("ItemPriceText").gameObject;
		}
		// The skill window is split into Status, action skill, auto skill and puzzle skill groups.
		// Each field is searched under its group object, so moving a child to another group breaks
		// its lookup.
		GameObject statusParent = this.skillWindowPrefab.transform.FindChild("Status").gameObject;
		this.SW_tribeIcon = statusParent.transform.FindChild("SW_tribeIcon").gameObject;
		this.SW_tribeName = statusParent.transform.FindChild("SW_tribeName").gameObject;
		this.SW_hpNum = statusParent.transform.FindChild("SW_hpNum").gameObject;
		this.SW_atkNum = statusParent.transform.FindChild("SW_atkNum").gameObject;
		this.SW_magicNum = statusParent.transform.FindChild("SW_magicNum").gameObject;
		this.SW_monsterName = statusParent.transform.FindChild("SW_monsterName").gameObject;
		this.SW_Attribute = statusParent.transform.FindChild("SW_Attribute").gameObject;
		this.SW_RareNumLabel = statusParent.transform.FindChild("SW_RareNumLabel").gameObject;
		this.SW_RareSprite = statusParent.transform.FindChild("SW_RareSprite").gameObject;
		this.SW_skillUnitTex = statusParent.transform.FindChild("SW_SkillUnitTex").gameObject;
		GameObject actionSkillParent = this.skillWindowPrefab.transform.FindChild("SW_ActionSkillParent").gameObject;
		this.SW_ActionSkillName = actionSkillParent.transform.FindChild("SW_ActionSkillName").gameObject;
		this.SW_ActionSkillDescription = actionSkillParent.transform.FindChild("SW_ActionSkillDescription").GetComponent<GameStringsFont>();
		GameObject autoSkillParent = this.skillWindowPrefab.transform.FindChild("SW_AutoSkillParent").gameObject;
		this.SW_AutoSkillName = autoSkillParent.transform.FindChild("SW_AutoSkillName").gameObject;
		this.SW_AutoSkillDescription = autoSkillParent.transform.FindChild("SW_AutoSkillDescription").GetComponent<GameStringsFont>();
		this.SW_AutoSkillButton = autoSkillParent.transform.FindChild("SW_AutoSkillButton").gameObject;
		this.SW_AutoSkillButtonBackground = this.SW_AutoSkillButton.transform.FindChild("SW_AutoSkillButtonBackground").gameObject.GetComponent<UISprite>();
		GameObject puzzleSkillParent = this.skillWindowPrefab.transform.FindChild("SW_PuzzleSkillParent").gameObject;
		this.SW_PuzzleSkillName = puzzleSkillParent.transform.FindChild("SW_PuzzleSkillName").gameObject.GetComponent<UILabel>();
		this.SW_PuzzleSkillDescription = puzzleSkillParent.transform.FindChild("SW_PuzzleSkillDescription").gameObject.GetComponent<GameStringsFont>();
		this.SW_buttonClose = this.skillWindowPrefab.transform.FindChild("buttonClose").gameObject;
		this.SW_buttonUse = this.skillWindowPrefab.transform.FindChild("SW_ButtonUse").gameObject;
		this.SW_buttonUseBackground = this.SW_buttonUse.transform.FindChild("SW_ButtonUseBackground").gameObject;
		this.SW_ButtonUseBackgroundLight = this.SW_buttonUse.transform.FindChild("SW_ButtonUseBackgroundLight").gameObject;
		this.SW_buttonUseTitle = this.SW_buttonUse.transform.FindChild("SW_ButtonUseTitle").gameObject;
		this.SW_turnParent = this.skillWindowPrefab.transform.FindChild("SW_TurnParent").gameObject;
		this.SW_actionSkillTurnNumText = this.SW_turnParent.transform.FindChild("SW_ActionSkillTurnNumText").gameObject;
		// The object is deactivated before its component is fetched. GetComponent still finds
		// components on inactive objects.
		this.beggingAutoSKillGO.SetActive(false);
		this.beggingAutoSKillUI = this.beggingAutoSKillGO.GetComponent<GUIGB2QuestBeginningAutoSkill>();
		// The skill start effect has two animation layers, a general one and a monster one, plus a
		// name label. Each is found under its own parent inside skillStartParent.
		this.skillStartSSAnimParent = this.skillStartParent.transform.FindChild("SkillStartSSAnimParent").gameObject;
		this.skillStartSSAnim = this.skillStartSSAnimParent.transform.FindChild("SkillStartSSAnim").GetComponent<SsSprite>();
		this.skillStartMonsterSSAnimParent = this.skillStartParent.transform.FindChild("SkillStartMonsterSSAnimParent").gameObject;
		this.skillStartMonsterSSAnim = this.skillStartMonsterSSAnimParent.transform.FindChild("SkillStartMonsterSSAnim").GetComponent<SsSprite>();
		this.skillNameLabelParent = this.skillStartParent.transform.FindChild("SkillNameLabelParent").gameObject;
		this.skillNameLabel = this.skillNameLabelParent.transform.FindChild("SkillNameLabel").GetComponent<UILabel>();
		// The first tutorial hides the header menu and moves the header, UI and egg panels to
		// fixed local Y positions. It then instantiates three tutorial prefabs from Resources,
		// parents them under the game or footer panel, and leaves them inactive until the tutorial
		// flow shows them.
		if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
		{
			this.headerMenuButton.SetActive(false);
			Util.SetLocalY(this.UIHeaderObjParent.transform, 480f);
			Util.SetLocalY(this.UIObjParent.transform, -960f);
			Util.SetLocalY(this.eggPanel.transform, -960f);
			// Resources.Load followed by the GameObject cast requires the prefab to exist at this
			// path; otherwise Instantiate receives null and fails.
			this.guiTutorialQuestResult.tutorialLineBombWinParent = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/Tutorial/TutorialLineBombWinParent"));
			this.guiTutorialQuestResult.tutorialLineBombWinParent.transform.parent = this.gamePanel2.transform;
			this.guiTutorialQuestResult.tutorialLineBombWinParent.transform.localPosition = new Vector3(80f, GameBattle2._ENEMY_LARGE_SIZE, 0f);
			this.guiTutorialQuestResult.tutorialLineBombWinParent.SetActive(false);
			this.guiTutorialQuestResult.longTapIcon = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/Tutorial/LongTapIconParent"));
			this.guiTutorialQuestResult.longTapIcon.transform.parent = this.gamePanel2.transform;
			this.guiTutorialQuestResult.longTapIcon.transform.localPosition = new Vector3(0f, 400f, 0f);
			this.guiTutorialQuestResult.longTapIcon.transform.localScale = Vector3.one;
			this.guiTutorialQuestResult.longTapIcon.SetActive(false);
			this.guiTutorialQuestResult.tutoSkillUnitTextureParent = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/Tutorial/TutoSkillUnitTextureParent"));
			this.guiTutorialQuestResult.tutoSkillUnitTextureParent.transform.parent = this.footerPanel2.transform;
			this.guiTutorialQuestResult.tutoSkillUnitTextureParent.transform.localPosition = new Vector3(0f, 450f, 0f);
			this.guiTutorialQuestResult.tutoSkillUnitTextureParent.transform.localScale = Vector3.one;
			this.guiTutorialQuestResult.tutoSkillUnitTextureParent.SetActive(false);
			this.guiTutorialQuestResult.tutoSkillUnitTexture = this.guiTutorialQuestResult.tutoSkillUnitTextureParent.transform.FindChild("TutoSkillUnitTexture").gameObject;
			// The screen fade is started here and a delayed coroutine receives
			// fadeinFadeOutScreen. Both run alongside the rest of Start.
			this.FadeInScreen(1f, 0f, Util.convertColor(255f, 255f, 255f, 0f), Util.convertColor(255f, 255f, 255f, 255f), null);
			base.StartCoroutine(this.setActiveDelay(1f, this.fadeinFadeOutScreen, false));
		}
		else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
		{
			// The second tutorial builds the bomb tutorial window. Each of its three buttons has
			// its UIButtonMessage target set to this GameObject, so their messages reach handlers
			// on this component rather than the prefab's default target.
			this.guiTutorialQuestResult.bombTutoWindow = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/Tutorial/BombTutoWindow"));
			this.guiTutorialQuestResult.bombTutoWindow.transform.parent = this.gamePanel2.transform;
			this.guiTutorialQuestResult.bombTutoWindow.transform.localPosition = Vector3.zero;
			this.guiTutorialQuestResult.bombTutoWindow.transform.localScale = Vector3.one;
			this.guiTutorialQuestResult.bombTutoWindow.SetActive(false);
			this.guiTutorialQuestResult.bombTutoViewButton = this.guiTutorialQuestResult.bombTutoWindow.transform.FindChild("BombTutoViewButton").gameObject;
			this.guiTutorialQuestResult.bombTutoViewButton.transform.FindChild("BombTutoViewButton_").GetComponent<UIButtonMessage>().target = base.gameObject;
			this.guiTutorialQuestResult.bombTutoNextButton = this.guiTutorialQuestResult.bombTutoWindow.transform.FindChild("BombTutoNextButton").gameObject;
			this.guiTutorialQuestResult.bombTutoNextButton.transform.FindChild("BombTutoNextButton_").GetComponent<UIButtonMessage>().target = base.gameObject;
			this.guiTutorialQuestResult.bombTutoCloseButton = this.guiTutorialQuestResult.bombTutoWindow.transform.FindChild("BombTutoCloseButton").gameObject;
			this.guiTutorialQuestResult.bombTutoCloseButton.transform.FindChild("BombTutoCloseButton_").GetComponent<UIButtonMessage>().target = base.gameObject;
			this.guiTutorialQuestResult.mainTexture = this.guiTutorialQuestResult.bombTutoWindow.transform.FindChild("MainTexture").GetComponent<UITexture>();
			// Resources.Load returns null for a missing asset, and the Texture cast keeps that
			// null, so a wrong file name shows an empty texture instead of throwing.
			string path = "Quest/Tutorial/BombTutoTexture/";
			this.guiTutorialQuestResult.mainTexture.mainTexture = (Texture)Resources.Load(path + "tutorial_bomb_06_Dither");
			this.guiTutorialQuestResult.windowTitleParent = this.guiTutorialQuestResult.bombTutoWindow.transform.FindChild("WindowTitleParent").gameObject;
		}
		// If the dungeon id has no master record, the name falls back to the literal
		// "dungeonName". The record is looked up twice: once to test it and once to read Name.
		if (masterDataManager.Instance.getWorldDungeonMasterData(GameManager.instance.SelectDungeonId) != null)
		{
			this.dungeonNameSt = masterDataManager.Instance.getWorldDungeonMasterData(GameManager.instance.SelectDungeonId).Name;
		}
		else
		{
			this.dungeonNameSt = "dungeonName";
		}
		// Summon and multiplay modes use fixed stage labels and never consult stage master data.
		// Other modes use the stage record's Name, or the literal "stageName" when there is no
		// record.
		if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_SUMMON)
		{
			this.stageNameSt = "レイドクエスト";
		}
		else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_MULTI)
		{
			this.stageNameSt = "共闘クエスト";
		}
		else if (masterDataManager.Instance.getWorldStageMasterData(GameManager.instance.SelectStageId) != null)
		{
			this.stageNameSt = masterDataManager.Instance.getWorldStageMasterData(GameManager.instance.SelectStageId).Name;
		}
		else
		{
			this.stageNameSt = "stageName";
		}
		// Battle data is prepared before anything reads battleInfo, battleFloorLists or
		// battleEnemyLists. The first tutorial loads its own fixed data, and the endless and
		// normal paths differ only in the flag passed to UpdateForQuest.
		if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
		{
			masterDataManager.Instance.battleData.setTutorial1Data();
		}
		else if (this.mIsEndlessDungeon)
		{
			masterDataManager.Instance.battleData.UpdateForQuest(true);
		}
		else
		{
			masterDataManager.Instance.battleData.UpdateForQuest(false);
		}
		// The appearance and effect rates of the recovery and attack-up pieces are copied from
		// battleInfo here. This happens before the debug data load further down, so in debug mode
		// they come from the non-debug data.
		this.RecoverOptionEggAppearRate = masterDataManager.Instance.battleData.battleInfo.RecoveryPieceAppearRate;
		this.AttackPlusOptionEggAppearRate = masterDataManager.Instance.battleData.battleInfo.AttackUpPieceAppearRate;
		this.RecoverOptionEggEffectRate = masterDataManager.Instance.battleData.battleInfo.RecoveryPieceParameterRate;
		this.AttackPlusOptionEggEffectRate = masterDataManager.Instance.battleData.battleInfo.AttackUpPieceParameterRate;
		// In normal event dungeons, any floor of type 9 sets isTrespassingBoss. The second loop
		// takes the boss id from floors of type 9 or 10. Enemy Floor values are compared with k +
		// 1, so array index 2 matches enemies on Floor 3. When several enemies match, the last one
		// in battleEnemyLists sets eventBossMonsterId.
		if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL))
		{
			for (int j = 0; j < masterDataManager.Instance.battleData.battleFloorLists.Length; j++)
			{
				if (masterDataManager.Instance.battleData.battleFloorLists[j].FloorType == 9)
				{
					this.isTrespassingBoss = true;
				}
			}
			for (int k = 0; k < masterDataManager.Instance.battleData.battleFloorLists.Length; k++)
			{
				if (masterDataManager.Instance.battleData.battleFloorLists[k].FloorType == 9 || masterDataManager.Instance.battleData.battleFloorLists[k].FloorType == 10)
				{
					for (int l = 0; l < masterDataManager.Instance.battleData.battleEnemyLists.Length; l++)
					{
						if (masterDataManager.Instance.battleData.battleEnemyLists[l].Floor == k + 1)
						{
							this.eventBossMonsterId = masterDataManager.Instance.battleData.battleEnemyLists[l].MonsterId;
							UnityEngine.Debug.Log("eventBossMonsterId = " + this.eventBossMonsterId);
						}
					}
				}
			}
		}
		// The debug data is applied after the event boss scan and the rate copies, but before the
		// awakening scan below, so only that later scan sees debug floors.
		if (this.isDebugMode)
		{
			masterDataManager.Instance.battleData.battleDebugData(this.debugStageId);
		}
		// Floors of type 5 or 8 mark an awakening boss. The monster before awakening is taken from
		// enemies whose Floor equals m, and the one after from Floor m + 1. For example, m = 3
		// gives before = Floor 3 and after = Floor 4. In each case the last matching enemy wins.
		for (int m = 0; m < masterDataManager.Instance.battleData.battleFloorLists.Length; m++)
		{
			if (masterDataManager.Instance.battleData.battleFloorLists[m].FloorType == 5 || masterDataManager.Instance.battleData.battleFloorLists[m].FloorType == 8)
			{
				this.isArousalBoss = true;
				for (int n = 0; n < masterDataManager.Instance.battleData.battleEnemyLists.Length; n++)
				{
					if (masterDataManager.Instance.battleData.battleEnemyLists[n].Floor == m)
					{
						this.beforeArousalMonsterId = masterDataManager.Instance.battleData.battleEnemyLists[n].MonsterId;
					}
					if (masterDataManager.Instance.battleData.battleEnemyLists[n].Floor == m + 1)
					{
						this.afterArousalMonsterId = masterDataManager.Instance.battleData.battleEnemyLists[n].MonsterId;
					}
				}
				// Type 8 also builds the sealed variant prefabs. The set animation is chosen by
				// party size: with a party of 4, it loads "BossAwakeSPSet4SSAnimParent" and looks
				// for the child "BossAwakeSPSet4SSAnim". A party size with no matching prefab
				// fails to load.
				if (masterDataManager.Instance.battleData.battleFloorLists[m].FloorType == 8)
				{
					this.bossAwakeSpBgSSAnimParent = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/ArousalBoss/Sealed/BossAwakeSpBgSSAnimParent"));
					this.bossAwakeSpBgSSAnimParent.transform.parent = this.gamePanel2.transform;
					this.bossAwakeSpBgSSAnimParent.transform.localScale = Vector3.one;
					this.bossAwakeSpBgSSAnimParent.transform.localPosition = Vector3.zero;
					this.bossAwakeSpBgSSAnimParent.SetActive(false);
					this.bossAwakeSpBgSSAnim = this.bossAwakeSpBgSSAnimParent.transform.FindChild("BossAwakeSpBgSSAnim").gameObject;
					this.bossAwakeSpMainSSAnimParent = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/ArousalBoss/Sealed/BossAwakeSpMainSSAnimParent"));
					this.bossAwakeSpMainSSAnimParent.transform.parent = this.gamePanel2.transform;
					this.bossAwakeSpMainSSAnimParent.transform.localScale = Vector3.one;
					this.bossAwakeSpMainSSAnimParent.transform.localPosition = Vector3.zero;
					this.bossAwakeSpMainSSAnimParent.SetActive(false);
					this.bossAwakeSpMainSSAnim = this.bossAwakeSpMainSSAnimParent.transform.FindChild("BossAwakeSpMainSSAnim").gameObject;
					// bossAwakeSP is instantiated without a parent, unlike the other awakening
					// objects, and is left inactive.
					this.bossAwakeSP = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/ArousalBoss/Sealed/_bossAwakeSP"));
					this.bossAwakeSP.SetActive(false);
					this.bossAwakeSPSetSSAnimParent = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/ArousalBoss/Sealed/BossAwakeSPSet" + masterDataManager.Instance.battleData.battlePlayerMonsterLists.Length + "SSAnimParent"));
					this.bossAwakeSPSetSSAnimParent.transform.parent = this.footerPanel2.transform;
					this.bossAwakeSPSetSSAnimParent.transform.localScale = Vector3.one;
					this.bossAwakeSPSetSSAnimParent.transform.localPosition = Vector3.zero;
					this.bossAwakeSPSetSSAnimParent.SetActive(false);
					this.bossAwakeSPSetSSAnim = this.bossAwakeSPSetSSAnimParent.transform.FindChild("BossAwakeSPSet" + masterDataManager.Instance.battleData.battlePlayerMonsterLists.Length + "SSAnim").gameObject;
				}
				// The common awakening animation is created for both type 5 and type 8. Its bg, fx
				// and monster children are cached while the parent stays inactive.
				this.bossAwakeAnimationParent = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/ArousalBoss/Common/_bossAwake"));
				this.bossAwakeAnimationParent.transform.parent = this.gamePanel2.transform;
				this.bossAwakeAnimationParent.transform.localScale = Vector3.one;
				this.bossAwakeAnimationParent.transform.localPosition = Vector3.zero;
				this.bossAwakeAnimationParent.SetActive(false);
				this.bossAwakeBgSSAnim = this.bossAwakeAnimationParent.transform.FindChild("bossAwake_bg").gameObject;
				this.bossAwakeFxSSAnim = this.bossAwakeAnimationParent.transform.FindChild("bossAwake_fx").gameObject;
				this.bossAwakeMonsterSSAnim = this.bossAwakeAnimationParent.transform.FindChild("bossAwake_monster").gameObject;
			}
		}
		// Endless mode shows the party change button and the endless header background. The floor
		// counter starts from ConvertTotalFloorNumForEndlessDungeon with offset 0. The button
		// starts with only its gray background active and the label "3". Other modes hide the
		// button and show the normal header.
		if (this.mIsEndlessDungeon)
		{
			this.ChangePartyButton.SetActive(true);
			this.HeaderEndlessDungeonBGParent.SetActive(true);
			this.HeaderBGParent.SetActive(false);
			this.FloorLabel1 = this.EndlessDungeonFloorNumAnimationParent.transform.FindChild("FloorLabel1").gameObject;
			this.FloorLabel2 = this.EndlessDungeonFloorNumAnimationParent.transform.FindChild("FloorLabel2").gameObject;
			this.FloorLabelBack = this.EndlessDungeonFloorNumAnimationParent.transform.FindChild("FloorLabelBack").gameObject;
			this.FloorNumLabel = this.EndlessDungeonFloorNumAnimationParent.transform.FindChild("FloorNumLabel").gameObject;
			this.FloorNumLabelSub = this.EndlessDungeonFloorNumAnimationParent.transform.FindChild("FloorNumLabelSub").gameObject;
			this.QuestStageNowNumLabel.text = masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId, 0).ToString();
			this.BackgroundBlink = this.ChangePartyButton.transform.FindChild("BackgroundBlink").gameObject;
			this.BackgroundGray = this.ChangePartyButton.transform.FindChild("BackgroundGray").gameObject;
			this.BackgroundNormal = this.ChangePartyButton.transform.FindChild("BackgroundNormal").gameObject;
			this.BindIconParticle = this.ChangePartyButton.transform.FindChild("BindIconParticle").gameObject;
			this.ChangePartyLabelNum = this.ChangePartyButton.transform.FindChild("ChangePartyLabelNum").gameObject;
			this.BackgroundBlink.SetActive(false);
			this.BackgroundGray.SetActive(true);
			this.BackgroundNormal.SetActive(false);
			this.BindIconParticle.SetActive(false);
			this.ChangePartyLabelNum.GetComponent<UILabel>().text = "3";
		}
		else
		{
			this.ChangePartyButton.SetActive(false);
			this.HeaderEndlessDungeonBGParent.SetActive(false);
			this.HeaderBGParent.SetActive(true);
		}
		// mapCreate runs before the board arrays are allocated, so it cannot rely on pzlMas or the
		// check arrays.
		this.mapCreate();
		// Every board array is jagged, indexed [x][y], with 8 columns and 6 rows. The loops below
		// hard-code these bounds, so changing the board size means changing every 8 and 6
		// together.
		this.pzlMas = new GameBattle2.PUZZLE_MAS[8][];
		this.checkPzlHor = new bool[8][];
		this.checkPzlVar = new bool[8][];
		this.checkPzlBom = new bool[8][];
		this.checkMovePzl = new bool[8][];
		this.checkPzlDeleteHor = new bool[8][];
		this.checkPzlDeleteVar = new bool[8][];
		this.checkPzlDeleteBom = new bool[8][];
		this.checkBomUse = new bool[8][];
		this.checkCreateBom = new bool[8][];
		this.checkCreateBlock = new bool[8][];
		this.setEggEffectColor = new gb2Puzzle._PZL_TYPE[8][];
		this.keepBomSubColor = new gb2Puzzle._PZL_TYPE[8][];
		this.tutorialEggType = new gb2Puzzle._PZL_TYPE[8][];
		this.setBomMas = new gb2Puzzle._BOM_TYPE[8][];
		this.shuffleCheck = new int[8][];
		for (int x = 0; x < 8; x++)
		{
			this.pzlMas[x] = new GameBattle2.PUZZLE_MAS[6];
			this.checkPzlHor[x] = new bool[6];
			this.checkPzlVar[x] = new bool[6];
			this.checkPzlBom[x] = new bool[6];
			this.checkMovePzl[x] = new bool[6];
			this.checkPzlDeleteHor[x] = new bool[6];
			this.checkPzlDeleteVar[x] = new bool[6];
			this.checkPzlDeleteBom[x] = new bool[6];
			this.checkBomUse[x] = new bool[6];
			this.checkCreateBom[x] = new bool[6];
			this.checkCreateBlock[x] = new bool[6];
			this.setEggEffectColor[x] = new gb2Puzzle._PZL_TYPE[6];
			this.keepBomSubColor[x] = new gb2Puzzle._PZL_TYPE[6];
			this.tutorialEggType[x] = new gb2Puzzle._PZL_TYPE[6];
			this.setBomMas[x] = new gb2Puzzle._BOM_TYPE[6];
			this.shuffleCheck[x] = new int[6];
		}
		// An index of -1 means no cell is selected, both for the current selection and for the
		// previous one.
		this.mSelectMas.indexX = -1;
		this.mSelectMas.indexY = -1;
		this.mSelectMasBef.indexX = -1;
		this.mSelectMasBef.indexY = -1;
		GameManager.instance.SelectDungeonScoreStarAft = 0;
		this.enemyFirstAttack = false;
		this.tutorialDropEggCount = 0;
		this.crossBomDeleteSe = false;
		this.eggAppearRefresh = false;
		this.eggAppearRefreshAttribute = 0;
		this.eggAppearRefreshAttributeNum = -1;
		this.eggAppearRainbow = false;
		this.eggAppearRainbowRainbow = false;
		this.dropRandColor = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
		this.dropColorNum = 0;
		// Both arrays are walked with the length of eggAppearUp, so eggAppearRefreshLot must be at
		// least that long. Each entry starts with a boost of 0 and a lot value of 100.
		for (int i = 0; i < this.eggAppearUp.Length; i++)
		{
			this.eggAppearUp[i] = 0;
			this.eggAppearRefreshLot[i] = 100;
		}
		// Cell positions grow linearly from the start position. For example, column 3 and row 2
		// sit at _MAS_START_XPOS + 3 * _PZL_SIZE_W and _MAS_START_YPOS + 2 * _PZL_SIZE_H. A pzl
		// value of -1 marks the cell as empty. checkPzlBom, checkCreateBom, checkCreateBlock and
		// shuffleCheck are not reset here and keep the false or 0 defaults of the fresh arrays.
		for (int x = 0; x < 8; x++)
		{
			for (int y = 0; y < 6; y++)
			{
				this.pzlMas[x][y].x = GameBattle2._MAS_START_XPOS + GameBattle2._PZL_SIZE_W * x;
				this.pzlMas[x][y].y = GameBattle2._MAS_START_YPOS + GameBattle2._PZL_SIZE_H * y;
				this.pzlMas[x][y].pzl = -1;
				this.pzlMas[x][y].selectNo = 0;
				this.checkPzlHor[x][y] = false;
				this.checkPzlVar[x][y] = false;
				this.checkMovePzl[x][y] = false;
				this.checkPzlDeleteHor[x][y] = false;
				this.checkPzlDeleteVar[x][y] = false;
				this.checkPzlDeleteBom[x][y] = false;
				this.checkBomUse[x][y] = false;
				this.setEggEffectColor[x][y] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
				this.keepBomSubColor[x][y] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
				this.tutorialEggType[x][y] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
				this.setBomMas[x][y] = gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE;
			}
		}
		// The reward tallies are zeroed before the forced-win branch further down adds to them
		// through getExp, getMonster and getCoin.
		this.getExpNum = 0;
		this.getCoinNum = 0;
		this.getMonsterNum = 0;
		this.getTradeItemNum = 0;
		for (int i = 0; i < this.getMonsterIdArray.Length; i++)
		{
			this.getMonsterIdArray[i] = 0;
		}
		// Effect pools are prefilled. Each slot gets its own inactive instance under
		// puzzleDeleteEffectRoot, and the slot state starts as NONE. Each pool's size is the
		// length of its array, which is set outside this method.
		for (int i = 0; i < this.effectData.Length; i++)
		{
			this.effectData[i].effectObj = (GameObject)UnityEngine.Object.Instantiate(this.puzzleDeleteEffect);
			this.effectData[i].effectObj.SetActive(false);
			this.effectData[i].effectObj.transform.parent = this.puzzleDeleteEffectRoot.transform;
			this.effectData[i].effectState = GameBattle2._EFFECT_STATE._EFFECT_STATE_NONE;
		}
		// The three egg-break particle pools follow the same pattern, each built from its own
		// prefab and parented under the same effect root.
		for (int i = 0; i < this.eggBreakParticleObj.Length; i++)
		{
			this.eggBreakParticleObj[i] = (GameObject)UnityEngine.Object.Instantiate(this.eggBreakParticlePrefab);
			this.eggBreakParticleObj[i].SetActive(false);
			this.eggBreakParticleObj[i].transform.parent = this.puzzleDeleteEffectRoot.transform;
		}
		for (int i = 0; i < this.eggBreakRecoverParticleObj.Length; i++)
		{
			this.eggBreakRecoverParticleObj[i] = (GameObject)UnityEngine.Object.Instantiate(this.eggBreakRecoverParticlePrefab);
			this.eggBreakRecoverParticleObj[i].SetActive(false);
			this.eggBreakRecoverParticleObj[i].transform.parent = this.puzzleDeleteEffectRoot.transform;
		}
		for (int i = 0; i < this.eggBreakAttackPlusParticleObj.Length; i++)
		{
			this.eggBreakAttackPlusParticleObj[i] = (GameObject)UnityEngine.Object.Instantiate(this.eggBreakAttackPlusParticlePrefab);
			this.eggBreakAttackPlusParticleObj[i].SetActive(false);
			this.eggBreakAttackPlusParticleObj[i].transform.parent = this.puzzleDeleteEffectRoot.transform;
		}
		// Endless mode builds the party and player data in one call and then applies party 0. The
		// normal path computes max HP and starts the player at full health: hp, hpCount and
		// beforeHp equal maxHp, the present and target values are 1, and damage, recovery and
		// per-action counters are 0.
		if (this.mIsEndlessDungeon)
		{
			this.setEndlessDungeonPlayerUnitAndPlayerData();
			this.changeParty(0, true);
		}
		else
		{
			this.setPlayerUnit();
			this.playerData.maxHp = this.getPlayerMaxHp();
			this.beforeHp = this.playerData.maxHp;
			this.playerData.hp = this.playerData.maxHp;
			this.playerData.hpCount = this.playerData.maxHp;
			this.playerData.hpPresentValue = 1f;
			this.playerData.hpTargetValue = 1f;
			this.playerData.damage = 0f;
			this.playerData.recover = 0f;
			// Level and experience are copied from the user's saved data. The HP labels show maxHp
			// for both the current and the maximum value.
			this.playerData.lv = masterDataManager.Instance.userDataInfo.Lv;
			this.playerData.exp = masterDataManager.Instance.userDataInfo.Exp;
			this.playerMaxHpNum.text = this.playerData.maxHp.ToString();
			this.playerCurrentHpNum.text = this.playerData.maxHp.ToString();
			this.playerData.actionEggDeleteNum = 0;
			this.playerData.actionBomDeleteNum = 0;
			this.playerData.actionSkillDamage = 0;
			this.playerData.bomAttack = false;
			// The egg colour lot is set up only on the normal path, not after the endless party
			// change.
			this.setCreateEggColorLot();
		}
		// _PUZZLE_MAX piece objects are created, each holding a reference back to this battle.
		// initPuzzle(i) runs right after construction, so each piece is initialised before the
		// board is filled.
		for (int i = 0; i < GameBattle2._PUZZLE_MAX; i++)
		{
			this.pzl[i] = new gb2Puzzle(this);
			this.initPuzzle(i);
		}
		// The first tutorial uses scripted eggs. The type for step 0 is set before the initial
		// board and the type for step 1 after it, so tutorialDropEggCount leaves Start at 2.
		if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
		{
			this.setTutorial1EggType(this.tutorialDropEggCount);
			this.tutorialDropEggCount++;
			this.setInitTutorialPuzzle();
			this.setTutorial1EggType(this.tutorialDropEggCount);
			this.tutorialDropEggCount++;
		}
		else
		{
			// Outside the first tutorial, the board is regenerated until checkShuffle returns
			// false. The loop has no attempt limit.
			for (;;)
			{
				this.setInitPuzzle();
				if (!this.checkShuffle())
				{
					break;
				}
			}
		}
		// The multiplay component must sit on this same GameObject. It receives its back reference
		// before Initialize is called. Other modes deactivate the multiplay object instead.
		if (this.m_IsMultiPlay)
		{
			this.m_MultiPlayMain = base.gameObject.GetComponent<gb2MultiPlayMain>();
			this.m_MultiPlayMain.ScriptGameBattle2 = this;
			this.m_MultiPlayMain.Initialize();
		}
		else
		{
			this.m_MultiPlayObj.SetActive(false);
		}
		// -1 means no floor has started yet. The forced-win branch overrides it with the last
		// floor index.
		this.stageNo = -1;
		// Battle sound effects are loaded here. The stored BGM and SE options are then read and
		// applied to the on/off button pairs cached from the settings window.
		GameSoundManager.Instance.loadBattleSe();
		int bgmOption = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_BGM);
		this.OptButtonChange(this.BgmOnButton, this.BgmOffButton, ClientDataMgr.DATA_ID.OPTION_BGM, bgmOption);
		int seOption = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_SE);
		this.OptButtonChange(this.SeOnButton, this.SeOffButton, ClientDataMgr.DATA_ID.OPTION_SE, seOption);
		// Multiplay fixes the puzzle speed at 2. Single play goes through the button handler with
		// "0".
		if (this.m_IsMultiPlay)
		{
			this.SetPuzzleSpeed(2, true);
		}
		else
		{
			this.PuzzleSpeedButtonEvent("0");
		}
		// A forced win marks the result as a win and moves stageNo to the last floor; with
		// FloorMax 5, stageNo becomes 4. It then grants every floor's experience and every enemy's
		// drop monster and gold, skipping drops that are 0 or below. Start still continues
		// normally afterwards.
		if (APIAgent.Instance.IsBattleForceWin)
		{
			this.resultState = GameBattle2._RESULT_STATE._RESULT_STATE_WIN;
			this.stageNo = masterDataManager.Instance.battleData.battleInfo.FloorMax - 1;
			for (int i = 0; i < masterDataManager.Instance.battleData.battleFloorLists.Length; i++)
			{
				this.getExp(masterDataManager.Instance.battleData.battleFloorLists[i].FloorExp);
			}
			for (int i = 0; i < masterDataManager.Instance.battleData.battleEnemyLists.Length; i++)
			{
				if (masterDataManager.Instance.battleData.battleEnemyLists[i].DropMonsterId > 0)
				{
					this.getMonster(masterDataManager.Instance.battleData.battleEnemyLists[i].DropMonsterId);
				}
				if (masterDataManager.Instance.battleData.battleEnemyLists[i].DropGold > 0)
				{
					this.getCoin(masterDataManager.Instance.battleData.battleEnemyLists[i].DropGold);
				}
			}
		}
		// Turn, combo, skill, damage and log counters are reset. Unlike the reward tallies, these
		// are cleared after the forced-win branch.
		this.turnCount = 0;
		this.bombCount = 0;
		this.maxChainCount = 0;
		this.continueCount = 0;
		this.skillCount = 0;
		this.weakDeadCount = 0;
		this.turnScore = 0;
		this.attackDamageCount = 0;
		this.playerDamageCount = 0;
		this.bombBombCount = 0;
		this.rainbowBombCount = 0;
		this.rainbowRainbowCount = 0;
		this.turnKillCount = 0;
		this.unitNumCount = 0;
		this.resultLogSkillId = 0;
		this.resultLogSkillUseNum = 0;
		this.resultLogEnemyDamage = 0;
		this.resultLogPlayerDamage = 0;
		this.resultLogPlayerRecover = 0;
		this.resultLogEnemyDamageRecover = 0;
		// Both loops run over each array's own length, so every bomb score slot and per-turn egg
		// count starts at 0.
		for (int i = 0; i < this.scoreBomNum.Length; i++)
		{
			this.scoreBomNum[i] = 0;
		}
		this.eggDeleteMaxNum = 0;
		for (int i = 0; i < this.turnDeleteEggNum.Length; i++)
		{
			this.turnDeleteEggNum[i] = 0;
		}
		this.maxEggDeleteScore = 0;
		this.attackDamageScore = 0;
		this.playerDamageScore = 0;
		this.bombBombScore = 0;
		this.rainbowBombScore = 0;
		this.rainbowRainbowScore = 0;
		this.turnKillScore = 0;
		this.unitNumScore = 0;
		this.floorFirstTurn = false;
		// When a resume is needed and ResumeDataLoad succeeds, ResumeAnim takes over and Start
		// returns, which skips the BGM, fade and sequence setup below. When a resume is needed but
		// loading fails, the fresh start continues without calling ResumeSave. When no resume is
		// needed, ResumeSave(true) runs first.
		if (this.NeedResumeLoad())
		{
			if (this.ResumeDataLoad())
			{
				base.StartCoroutine(this.ResumeAnim());
				return;
			}
		}
		else
		{
			this.ResumeSave(true);
		}
		// The first tutorial lowers the BGM volume to 0.3 before the battle track starts.
		if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
		{
			GameSoundManager.Instance.changeBGMVolume(0.3f);
		}
		// The stage track and its intro flag come from battleInfo and must be set before the
		// battle BGM is played.
		GameSoundManager.Instance.setStageBattleBgm(masterDataManager.Instance.battleData.battleInfo.Bgm, masterDataManager.Instance.battleData.battleInfo.BgmIntroFlg);
		GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE);
		this.playSeField();
		// The fade screen starts opaque black and active. convertColor takes 0 to 255 channel
		// values, so 255 alpha means fully covered.
		this.fadeinFadeOutScreen.GetComponent<UITexture>().color = Util.convertColor(0f, 0f, 0f, 255f);
		this.fadeinFadeOutScreen.SetActive(true);
		// Enemy textures are preloaded relative to the current floor. With stageNo still -1 this
		// passes 1; after a forced win with FloorMax 5 it passes 6.
		this.enemyTextureCache(this.stageNo + 2);
		// Setting the sequence is the last step, so the per-frame logic begins at resource loading
		// only after all the state above is ready.
		this.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_RESOURCES_LOAD;
		this.mSubSeq = GameBattle2._SUB_SEQ_GAME_END._NONE;
	}
}
