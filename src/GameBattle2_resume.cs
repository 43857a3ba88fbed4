/*
 * Saves, restores and replays the state of a suspended single-player battle, alongside BGM
 * switching, touch forwarding, the multiplayer revival sequence and front-mask fades.
 * ToResumeStruct copies the board, puzzle pieces, enemies, units and counters into a serializable
 * ResumeStruct. ResumeSave holds that snapshot in gbResumeData, and ResumeSaveFlush writes it
 * through GBResume, for example when the app goes to the background. On the next launch,
 * ResumeDataLoad reads the snapshot and FromResumeStruct applies it. ResumeAnim then redraws the
 * HUD and restarts the BGM. Multiplayer skips both saving and flushing, and tutorials skip saving.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class GameBattle2 : MonoBehaviour {
    /// <summary>
    /// Lowers the BGM volume by 0.03 every 0.05 seconds, starting from _volume, and stops early if
    /// the BGM stops. From 1.0 the volume reaches about -0.2 after roughly 40 steps, about two
    /// seconds. Only when _bgm is the battle track does it then start the stage battle BGM at full
    /// volume. For any other _bgm the coroutine just ends after the fade.
    /// </summary>
    private IEnumerator BGMFadeOutToChange(float _volume, GameSoundManager._SOUND_BGM _bgm) {
        float volume = _volume;

        for(;;) {
            GameSoundManager.Instance.changeBGMVolume(volume);
            yield return new WaitForSeconds(0.05f);
            // Checked after the wait, so a BGM stopped during the fade ends the loop without
            // starting a new track.
            if(GameSoundManager.Instance.playingBgm == GameSoundManager._SOUND_BGM._SOUND_BGM_NONE) {
                break;
            }

            volume -= 0.03f;

            if(volume <= -0.2f) {
                if(_bgm == GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE) {
                    GameSoundManager.Instance.setStageBattleBgm(masterDataManager.Instance.battleData.battleInfo.Bgm, masterDataManager.Instance.battleData.battleInfo.BgmIntroFlg);
                    GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE);
                    GameSoundManager.Instance.changeBGMVolume(1.0f);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Polls once per frame, so the callback runs on the first frame the sprite reports its
    /// animation finished.
    /// </summary>
    private IEnumerator SsSpriteFinishedCoroutine(SsSprite target, Action callback) {
        while(!target.IsAnimationFinished()) {
            yield return null;
        }
        callback();
    }

    private IEnumerator WaitCoroutine(float waitTime, Action callback) {
        yield return new WaitForSeconds(waitTime);
        callback();
    }

    /// <summary>
    /// Serializable so the two materials can be assigned in the Inspector.
    /// </summary>
    [System.Serializable]
    private class BossAwakeSpUnitMat
    {
        public Material buddyMatNonColorAddAlpha;
        public Material buddyMatNonColorMixAlpha;
    }

    /// <summary>
    /// Rebuilds the HUD after a restore. It first makes the fade overlay transparent black, then
    /// waits one frame before writing labels and bars. Afterwards it restarts the floor BGM, fades
    /// the screen in and waits one second.
    /// </summary>
    private IEnumerator ResumeAnim()
    {
        fadeinFadeOutScreen.GetComponent<UITexture>().color = Util.convertColor(0, 0, 0, 0);
        yield return null;
        // "{0:00}" pads to at least two digits, so 7 shows as "07" while 123 stays "123".
        questCoinNumLabel.GetComponent<UILabel>().text = string.Format("{0:00}", (getCoinNum));
        questEggNumLabel.GetComponent<UILabel>().text = string.Format("{0:00}", (getMonsterNum));
        updatePlayerHp(true);
        // The white HP bar is set directly to hpTargetValue, so it shows the restored HP without
        // animating toward it.
        unitHpBarWhiteUisp.fillAmount = playerData.hpTargetValue;
        SkillChargeEffectStart();

        // stageNo indexes battleFloorLists from zero, so the next number up is passed for the
        // displayed floor.
        QuestStageNowNumLabel.text = masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId, stageNo + 1).ToString();
        resumeBGM();
        FadeInScreen(1, 0);
        yield return new WaitForSeconds(1f);
        yield break;
    }

    /// <summary>
    /// In MultiRevivalSeq, INIT moves straight to REVIVAL. The revival ends in REVIVAL_END_WAIT,
    /// which resets the sequence to INIT.
    /// </summary>
    public enum MULTI_REVIVAL_SEQ
    {
        INIT,
        ANIME_LOAD,         //アニメ読み込み
        ANIME,              //復活アニメ再生
        REVIVAL,            //復活
        REVIVAL_END,        //復活終了
        REVIVAL_END_WAIT,   //復活終了待ち
    }
    

    public bool IsTutorial
    {
        get
        {
            // True for either tutorial mode; ResumeSave skips both of them.
            return (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
                || (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2);
        }
    }

    /// <summary>
    /// 遊んでるゲーム名を返す
    /// </summary>
    /// <returns>The stage name.</returns>
    public string GetStageName()
    {
        // Starts as "STAGE n". The checks below override it in order, and the first match wins.
        // The guerrilla and multiplayer flags apply only when no dungeon type matched.
        string name = "STAGE " + GameManager.instance.StageNum;
        if(GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_NORMAL)
            || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_BONUS))
        {
            name = "曜日クエスト";
        }
        else if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_SEAL)
            || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_SEAL_GOD))
        {
            name = "封印の神殿";
        }
        else if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL))
        {
            name = "あくまの洞窟";
        }
        else if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ENDLESS_NORMAL))
        {
            name = "絶海の大空洞";
        }
        else if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT))
        {
            name = "レイドクエスト";
        }
        else if (mIsGuerrillaDungeon)
        {
            name = "緊急クエスト";
        }
        else if (m_IsMultiPlay)
        {
            name = "共闘クエスト";
        }

        return name;
    }

    /// <summary>
    /// Loads the texture of each enemy placed on floor _stageNum. Monster id 12, for instance,
    /// gives the path "Images/QuestMonster/monster_0012".
    /// </summary>
    private void enemyTextureCache(int _stageNum)
    {
        for (int i = 0; i < masterDataManager.Instance.battleData.battleEnemyLists.Length; i++)
        {
            if(masterDataManager.Instance.battleData.battleEnemyLists[i].Floor == _stageNum)
            {
                int _monsterId = masterDataManager.Instance.battleData.battleEnemyLists[i].MonsterId;
                string _monsterFile = "Images/QuestMonster/monster_" + String.Format("{0:0000}", _monsterId);
                // Skips ids already cached, so a monster repeated on a floor, or a second call for
                // the same floor, loads nothing again.
                if(!enemyTextureDict.ContainsKey(_monsterId))
                {
                    Debug.Log("## enemyTextureCache monsterId = " + _monsterId);
                    enemyTextureDict.Add(_monsterId, AssetManager.LoadTexture(_monsterFile));
                }
            }
        }
    }

    public void SetMoveTime(float time)
    {
    }
    
    /// <summary>
    /// Paired with deleteDelegate through OnEnable and OnDisable, so the handlers are attached only
    /// while the component is enabled. Subscribing twice would make each touch fire twice.
    /// </summary>
    void setDelegate()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }
    
    void deleteDelegate()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
    
    void OnEnable(){
        setDelegate();
    }
    
    void OnDisable(){
        deleteDelegate();
    }
    
    /// <summary>
    /// Logs the sequence-change history only when APIAgent exists and system logging is on. It then
    /// detaches the touch handlers and, in multiplayer, exits the session.
    /// </summary>
    void OnDestroy(){
        if(APIAgent.Instance != null && APIAgent.Instance.IsSystemLog)
        {
            Debug.Log (_mSeqChangeLog);
        }
        deleteDelegate();
        if(m_IsMultiPlay)
        {
            m_MultiPlayMain.Exit();
        }
    }
    
    /// <summary>
    /// Converts the touch to a world point at depth 5 and stores x and y. It then forwards them to
    /// OnTouchStart if anything is subscribed; the two handlers below follow the same steps.
    /// </summary>
    void On_TouchStart(Gesture gesture)
    {
        Vector3 point = gesture.GetTouchToWordlPoint(5f);
        touchStart.x = point.x;
        touchStart.y = point.y;
        if(OnTouchStart != null) OnTouchStart(touchStart.x, touchStart.y);
    }
    
    void On_TouchDown(Gesture gesture)
    {
        Vector3 point = gesture.GetTouchToWordlPoint(5f);
        touchDown.x = point.x;
        touchDown.y = point.y;
        if(OnTouchDown != null) OnTouchDown(touchDown.x, touchDown.y);
    }
    
    void On_TouchUp(Gesture gesture)
    {
        Vector3 point = gesture.GetTouchToWordlPoint(5f);
        touchEnd.x = point.x;
        touchEnd.y = point.y;
        if(OnTouchUp != null) OnTouchUp(touchEnd.x, touchEnd.y);
    }

    /// <summary>
    /// Picks the BGM from the floor type at stageNo, so stageNo must be a valid index into
    /// battleFloorLists. Arousal and advent-arousal boss floors play the super boss track, and only
    /// the arousal boss lowers the volume to 0.3 first. Boss floors play the boss track, and all
    /// other floors play the stage battle track.
    /// </summary>
    void resumeBGM() {
        if (masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AROUSAL_BOSS) {
            GameSoundManager.Instance.changeBGMVolume(0.3f);
            GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.SuperBossBgm, masterDataManager.Instance.battleData.battleInfo.SuperBossBgmIntroFlg);
            GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS);
        }
        else if (masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_AROUSAL_BOSS) {
            GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.SuperBossBgm, masterDataManager.Instance.battleData.battleInfo.SuperBossBgmIntroFlg);
            GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS);
        }
        else if (masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_BOSS) {
            GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.BossBgm, masterDataManager.Instance.battleData.battleInfo.BossBgmIntroFlg);
            GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS);
        }
        else {
            GameSoundManager.Instance.setStageBattleBgm(masterDataManager.Instance.battleData.battleInfo.Bgm, masterDataManager.Instance.battleData.battleInfo.BgmIntroFlg);
            GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE);
        }
    }
    
    void OnApplicationPause(bool pause)
    {
        // Only going to the background writes the pending snapshot; returning does nothing here.
        if (pause == true)
        {
            // バッククラウンド
            ResumeSaveFlush();
        }
    }

    /// <summary>
    /// Captures a snapshot in memory unless the mode is multiplayer or a tutorial. Without flush it
    /// is written only at the next ResumeSaveFlush, and a later ResumeSave replaces an unwritten
    /// snapshot.
    /// </summary>
    void ResumeSave(bool flush = false)
    {
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_MULTI)
            return;
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
            return;
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
            return;

        gbResumeData = ToResumeStruct();
        if (flush)
        {
            ResumeSaveFlush();
        }
    }

    void ResumeSaveFlush()
    {
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_MULTI)
            return;

        // Clearing gbResumeData after saving means a second pause with no new ResumeSave writes
        // nothing.
        if (gbResumeData != null) {
            GBResume.Save(gbResumeData);
            gbResumeData = null;
        }
    }


    bool ResumeDataLoad()
    {
        // Returns false when nothing is stored. Otherwise it returns true only when the restored
        // sequence is neither NONE nor RESOURCES_LOAD.
        GBResume.ResumeData r = GBResume.Load();
        if (r == null) {
            return false;
        }
        // Even when the saved sequence turns out to be NONE or RESOURCES_LOAD and false is returned,
        // the state has already been applied to this object by this point.
        FromResumeStruct(r.gbResumeStructs);
        if (mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_NONE) {
            return false;
        }
        if (mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_RESOURCES_LOAD) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Loads the full stored data just to confirm it holds a ResumeStruct, beyond checking that the
    /// data exists.
    /// </summary>
    bool NeedResumeLoad()
    {
        if (!GBResume.ExistsResumeData()) {
            return false;
        }
        GBResume.ResumeData r = GBResume.Load();
        if (r == null) {
            return false;
        }
        if (r.gbResumeStructs == null) {
            return false;
        }

        return true;
    }


    void ResumeDataClear()
    {
        GBResume.Clear();
    }

    /// <summary>
    /// Serializable snapshot of one battle. Lists are stored as arrays, and pieces, enemies and
    /// units are stored as their own ResumeStructs. A nowContinue of 1 makes FromResumeStruct
    /// restart at the puzzle main init rather than at the saved sequence.
    /// </summary>
    [System.Serializable]
    public class ResumeStruct {
        public int stageNo;
        public _SEQ_PUZZLE mSeq;
        public _SUB_SEQ_PLAY_PUZZLE mSeqPlay;
        public _SEQ_SUB_CHANGE_PARTY mSubSeqChangeParty;
        public _SUB_SEQ_GAME_END mSubSeq;
        public int continueCount;
        public int turnCount;
        public int getExpNum;
        public int getCoinNum;
        public int[] getCoinList;
        public int getMonsterNum;
        public int[] getMonsterIdArray;
        public int skillSelectUnit;	//スキル選択する味方ユニット
        public PUZZLE_MAS[][] pzlMas;
        public gb2Puzzle.ResumeStruct[] eggs;
        public SELECT_MAS_INDEX mSelectMas;
        public SELECT_MAS_INDEX mSelectMasBef;
        public gb2Enemy.ResumeStruct[] enemys;
        public PLAYER_DATA playerData;
        public gb2PlayerUnit.ResumeStruct[] players;
        public bool bIsCanChangeParty;
        public int iPartySelectedIndex;
        public PLAYER_DATA[] playerDataByEndlessDungeon;
        public gb2PlayerUnit.ResumeStruct[][] playersList;
        public int nowContinue;
    }

    
    
    /// <summary>
    /// The steps run in this order. Pieces are reset with setData before the saved data is applied,
    /// and enemies are rebuilt for the saved floor. Endless-dungeon parties are restored next, and
    /// then the active playerData and units. Any playerData written by changeParty is replaced by
    /// the saved value that follows. A null resumeData leaves the battle untouched.
    /// </summary>
    public void FromResumeStruct(ResumeStruct resumeData) {
        if (resumeData == null) {
            return;
        }
        stageNo = resumeData.stageNo;
        mSeq = resumeData.mSeq;
        mSeqPlay = resumeData.mSeqPlay;
        mSubSeqChangeParty = resumeData.mSubSeqChangeParty;
        mSubSeq = resumeData.mSubSeq;
        continueCount = resumeData.continueCount;
        turnCount = resumeData.turnCount;
        //ゲーム中獲得したもの
        getExpNum = resumeData.getExpNum;
        getCoinNum = resumeData.getCoinNum;
        getCoinList = resumeData.getCoinList.ToList();
        getMonsterNum = resumeData.getMonsterNum;
        getMonsterIdArray = resumeData.getMonsterIdArray;
        pzlMas = resumeData.pzlMas;
        for (int i = 0; i < pzl.Length; i++) {
            pzl[i].setData();
        }
        // Each cell's pzl is the index of the piece in that cell. That piece receives the saved
        // egg data with the same index and is placed at the cell's x and y.
        for (int i = 0; i < pzlMas.Length; i++) {
            for (int j = 0; j < pzlMas[i].Length; j++) {
                pzl[pzlMas[i][j].pzl].FromResumeStruct(resumeData.eggs[pzlMas[i][j].pzl], pzlMas[i][j].x, pzlMas[i][j].y);
            }
        }
        mSelectMas = resumeData.mSelectMas;
        mSelectMasBef = resumeData.mSelectMasBef;
        // Enemies are keyed by their index in the floor's enemy list for setStageEnemy. Two saved
        // enemies with the same index would make Dictionary.Add throw.
        Dictionary<int, gb2Enemy.ResumeStruct> _tmp = new Dictionary<int, gb2Enemy.ResumeStruct>();
        for (int i = 0; i < resumeData.enemys.Length; i++) {
            _tmp.Add(resumeData.enemys[i].indexInFloorEnemyList, resumeData.enemys[i]);
        }
        setStageEnemy(stageNo, _tmp);
        if (mIsEndlessDungeon) {
            playerDataByEndlessDungeon = resumeData.playerDataByEndlessDungeon.ToList();
            for (int i = 0; i < resumeData.playersList.Length; i++) {
                for (int j = 0; j < resumeData.playersList[i].Length; j++) {
                    unitDataByEndlessDungeon[i][j].FromResumeStruct(resumeData.playersList[i][j]);
                }
                // Pushes each restored party's data into the change-party window before the active
                // party is chosen.
                ChangePartyWindow.SetPartyStatus(i, playerDataByEndlessDungeon[i], unitDataByEndlessDungeon[i]);
            }
            bIsCanChangeParty = resumeData.bIsCanChangeParty;
            // Cleared before changeParty applies the saved index, without its default effects
            // (false).
            iPartySelectedIndex = -1;
            changeParty(resumeData.iPartySelectedIndex, false);
            setPartyChangeState(bIsCanChangeParty);
            SetPartyLabelNum(ArrivePartyNum());
        }
        playerData = resumeData.playerData;
        for (int i = 0; i < resumeData.players.Length; i++) {
            unitData[i].FromResumeStruct(resumeData.players[i]);
        }
        clearGameBattleParam();
        // Runs after all state is applied, using the one-based floor number.
        SetAutoSkillsTurnStart(stageNo + 1);
        // A snapshot taken during a continue resumes at the start of the puzzle turn, not at the
        // saved sequence.
        if (resumeData.nowContinue == 1) {
            mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
            mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;
        }
    }

    /// <summary>
    /// Builds the snapshot that FromResumeStruct reads back. The piece, enemy and unit arrays keep
    /// the same order as pzl, enemyList and unitData.
    /// </summary>
    public ResumeStruct ToResumeStruct() {
        gb2Puzzle.ResumeStruct[] _pzl = new gb2Puzzle.ResumeStruct[pzl.Length];
        for (int i = 0; i < pzl.Length; i++) {
            _pzl[i] = pzl[i].ToResumeStruct();
        }
        // The board is copied as exactly 8 rows of 6 cells. PUZZLE_MAS is a struct, so Array.Copy
        // copies the values, and later board moves do not change the snapshot. getMonsterIdArray,
        // by contrast, is stored as the same array reference.
        PUZZLE_MAS[][] _pzlMas = new PUZZLE_MAS[8][];
        for (int i = 0; i < 8; i++) {
            _pzlMas[i] = new PUZZLE_MAS[6];
            System.Array.Copy(pzlMas[i], _pzlMas[i], 6);
        }
        gb2Enemy.ResumeStruct[] _enemys = new gb2Enemy.ResumeStruct[enemyList.Count];
        for (int i = 0; i < enemyList.Count; i++) {
            _enemys[i] = enemyList[i].ToResumeStruct();
        }
        gb2PlayerUnit.ResumeStruct[] _players = new gb2PlayerUnit.ResumeStruct[unitData.Length];
        for (int i = 0; i < unitData.Length; i++) {
            _players[i] = unitData[i].ToResumeStruct();
        }
        gb2PlayerUnit.ResumeStruct[][] _playersList = new gb2PlayerUnit.ResumeStruct[unitDataByEndlessDungeon.Count][];
        for (int i = 0; i < unitDataByEndlessDungeon.Count; i++) {
            gb2PlayerUnit.ResumeStruct[] _ps = new gb2PlayerUnit.ResumeStruct[unitDataByEndlessDungeon[i].Length];
            for (int j = 0; j < unitDataByEndlessDungeon[i].Length; j++) {
                _ps[j] = unitDataByEndlessDungeon[i][j].ToResumeStruct();
            }
            _playersList[i] = _ps;
        }
        ResumeStruct r = new ResumeStruct() {
            stageNo = stageNo,
            mSeq = mSeq,
            mSeqPlay = mSeqPlay,
            mSubSeqChangeParty = mSubSeqChangeParty,
            mSubSeq = mSubSeq,
            continueCount = continueCount,
            turnCount = turnCount,
            getExpNum = getExpNum,
            getCoinNum = getCoinNum,
            getCoinList = getCoinList.ToArray(),
            getMonsterNum = getMonsterNum,
            getMonsterIdArray = getMonsterIdArray,
            pzlMas = _pzlMas,
            eggs = _pzl,
            mSelectMas = mSelectMas,
            mSelectMasBef = mSelectMasBef,
            enemys = _enemys,
            playerData = playerData,
            players = _players,
            bIsCanChangeParty = bIsCanChangeParty,
            iPartySelectedIndex =iPartySelectedIndex,
            playerDataByEndlessDungeon = playerDataByEndlessDungeon.ToArray(),
            playersList = _playersList,
            nowContinue = nowContinue,
        };

        return r;
    }

    /// <summary>
    /// Alpha is scaled to 0–255 and truncated, so 0.7 gives 178 (0xff × 0.7 = 178.5). The color is
    /// set even when the mask is hidden.
    /// </summary>
    public void ActiveFrontMask( bool Active , float Alpha = 0.7f )
    {
        uiFrontMask.SetActive(Active);
        uiFrontMaskTexture.color = Util.convertColor(0, 0, 0, (int)(0xff * Alpha));
    }

    /// <summary>
    /// プレイヤーのHPを取得
    /// </summary>
    /// <returns>The player hp.</returns>
    public int GetPlayerHp()
    {
        return playerData.hp;
    }

    private struct SHOP_GAME_OBJ
    {
        public GameObject itemNumText;
        public GameObject itemPriceText;
    }

    private struct BOMB_TUTO_BUTTON
    {
        public GameObject button;
        public UILabel label;
        public UISprite backGround;
    }

    private struct EFFECT_INS_DATA
    {
        public _EFFECT_STATE effectState;
        public GameObject effectObj;
    }
    
    private struct SHUFFLE_BLOCK_INFO
    {
        public gb2Puzzle._PZL_TYPE type;
        public int life;
    }
    
    private struct DELETE_EGG_INFO
    {
        public gb2Puzzle._PZL_TYPE type;
        public gb2Puzzle._BOM_TYPE bomType;
    }


    /// <summary>
    /// A struct, so assigning it into or out of ResumeStruct copies every field. ResumeAnim puts
    /// hpTargetValue straight into the white HP bar's fill.
    /// </summary>
    [System.Serializable]
    public struct PLAYER_DATA {
        public int maxHp;
        public int hp;
        public float hpCount;
        public float hpPresentValue;
        public float hpTargetValue;
        public float damage;
        public float recover;
        public int lv;
        public int exp;
        public int actionEggDeleteNum;
        public int actionBomDeleteNum;
        public int actionSkillDamage;
        public bool bomAttack;
        public _PLAYER_HP_STATE playerHpState;
    }

    /// <summary>
    /// One board cell holds its position, its touch rectangle, the index of the piece it holds in
    /// pzl, and selectNo.
    /// </summary>
    [System.Serializable]
    public struct PUZZLE_MAS {
        public float x;
        public float y;
        public float touchX;
        public float touchY;
        public float touchWidth;
        public float touchHeight;
        public int pzl;
        public int selectNo;
    }

    [System.Serializable]
    public struct SELECT_MAS_INDEX {
        public int indexX;
        public int indexY;
    }

    /// <summary>
    /// One step of the multiplayer revival. REVIVAL moves on only when the dead-mask fadeout calls
    /// back. REVIVAL_END heals to maxHp and starts a one-second wait. REVIVAL_END_WAIT then reports
    /// the revival, sends the battle to the multiplayer turn start and resets to INIT.
    /// </summary>
    private void MultiRevivalSeq()
    {
        switch(m_MultiRivivalSeq)
        {
        case GameBattle2.MULTI_REVIVAL_SEQ.INIT:
                m_MultiRivivalSeq = MULTI_REVIVAL_SEQ.REVIVAL;
            break;
        case GameBattle2.MULTI_REVIVAL_SEQ.ANIME:
            if( BattleSkillFXManager.GetInstance().IsFXEnd( revivalAnimeObject.GetComponent<BattleSkillFXItem>() ) )
            {
                revivalAnimeObject.SetActive( false );
                revivalAnimeObject.particleSystem.emissionRate = 10f;   //後始末で粒子量を戻す
                if ( revivalAnimeObject != null )
                {
                    Destroy(revivalAnimeObject);
                    revivalAnimeObject = null;
                }
                m_MultiRivivalSeq = MULTI_REVIVAL_SEQ.REVIVAL;
            }
            break;
        case GameBattle2.MULTI_REVIVAL_SEQ.REVIVAL:
            m_MultiPlayMain.StartDeadMaskFadeout( 1f , delegate() {
                m_MultiRivivalSeq = MULTI_REVIVAL_SEQ.REVIVAL_END;
            });
            break;
        case GameBattle2.MULTI_REVIVAL_SEQ.REVIVAL_END:
            playerRecover( playerData.maxHp , true );
            resultWaitTime = 1f;
            m_MultiRivivalSeq = MULTI_REVIVAL_SEQ.REVIVAL_END_WAIT;
            break;
        case GameBattle2.MULTI_REVIVAL_SEQ.REVIVAL_END_WAIT:
            if( resultWaitTime <= 0f )
            {
                m_MultiPlayMain.PlayerRevival();
                mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_MULTI_TURN_START;
                m_MultiRivivalSeq = MULTI_REVIVAL_SEQ.INIT;
            }
            break;
        }
        
        // The timer drops by the frame time on each call and is held at 0. At 60 fps, the
        // one-second wait lasts about 60 calls.
        if( resultWaitTime > 0f )
        {
            resultWaitTime -= Time.deltaTime;
        }
        else
        {
            resultWaitTime = 0f;
        }
    }
    
    /// <summary>
    /// When the multiplayer selection time runs out, this closes the menu, retire, settings and
    /// bomb-tutorial windows, the front mask and the skill view. An open enemy-detail window also
    /// sends the sequence back to puzzle main. Single play returns at once.
    /// </summary>
    public void EndMultiPuzzleSelectTime()
    {
        if( !m_IsMultiPlay )
        {
            return;
        }

        windowFadeOutAnim(menuWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
        windowFadeOutAnim(retireWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
        windowFadeOutAnim(settingWindowPrefab, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
        windowFadeOutAnim(bombToturialUI, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
        ActiveFrontMask( false, 0f );

        skillCloseButtonEvent();

        if (enemyDetailWindowParent.activeSelf == true)
        {
            uiFrontMask.SetActive(false);
            windowFadeOutAnim(enemyDetailWindowParent, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
            mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
            subEnemyDescription = _SUBSEQ_ENEMY_DESCRIPTION.INIT;
        }
    }

    /// <summary>
    /// Shows the mask in the given color and moves alpha toward toAlpha by rate per second. From 0
    /// to 0.7 at rate 2, that takes about 0.35 seconds. Equal alphas skip both loops.
    /// </summary>
    private IEnumerator FadeFrontMaskCoroutine(float fromAlpha, float toAlpha, float rate, Action callback = null, byte r = 0, byte g = 0, byte b = 0)
    {
        if (uiFrontMask.activeSelf == false)
        {
            uiFrontMask.SetActive(true);
        }
        uiFrontMaskTexture.color = new Color32(r, g, b, 255);
        uiFrontMaskTexture.alpha = fromAlpha;
        if (fromAlpha < toAlpha)
        {
            while (uiFrontMaskTexture.alpha < toAlpha)
            {
                uiFrontMaskTexture.alpha += Time.deltaTime * rate;
                yield return null;
            }
        }
        else if (fromAlpha > toAlpha)
        {
            while (uiFrontMaskTexture.alpha > toAlpha)
            {
                uiFrontMaskTexture.alpha -= Time.deltaTime * rate;
                yield return null;
            }
        }
        
        // Snaps to the exact target, since the last frame step can overshoot. A mask ending at 0
        // or below is then hidden before the callback.
        uiFrontMaskTexture.alpha = toAlpha;
        
        if (uiFrontMaskTexture.alpha <= 0)
        {
            uiFrontMask.SetActive(false);
        }
        
        if (callback != null)
        {
            callback();
        }
    }

	/// <summary>
	/// Applies the continue first, then reports the player's revival to the multiplayer session.
	/// </summary>
	private void MultiContinue()
    {
        worldDungeonContinueSuccess();
        m_MultiPlayMain.PlayerRevival();
    }
    
}
