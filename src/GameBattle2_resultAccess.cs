/*
 * Sends the battle result to the server, applies the server's reply, and holds the setup and
 * per-frame helpers for the battle screen's units, combo label, damage counter and puzzle pieces.
 * resultAccess fills an APIAccessParameter from counters gathered during the battle and picks the
 * result API by dungeon kind. It names resultConnectSuccess and resultConnectError as its
 * callbacks, and on success setResultScore copies the server's score breakdown back into the same
 * score fields. setPlayerUnit builds unitData from the battle data's monster list and places each
 * unit from a layout prefab; the tutorial helpers later move units and tween them in, finishing in
 * unitMoveEnd. The manager methods are per-frame steps that forward to the units, the puzzle
 * pieces and the map controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameBattle2 : MonoBehaviour
{

    /// <summary>
    /// Builds one request and sends it to exactly one result API. The endless dungeon returns early
    /// with its own request, and every other dungeon kind shares the win/non-win filling below. The
    /// request is then routed by dungeon type.
    /// </summary>
    private void resultAccess()
    {
        //リザルト状態に対応したリザルト用のパラメータを作成する
        APIAccessParameter accessParameter = new APIAccessParameter();

        //エンドレスダンジョンはリザルト情報が異なるため先に処理を行う
        if (mIsEndlessDungeon)
        {
            // These two calls run before any field below is read, so whatever they update is
            // included in the request.
            getTotalBomScore();
            checkResultSkillLog();
            accessParameter.m_nWorldDungeonBattleMaxChain = this.maxChainCount;
            accessParameter.m_nWorldDungeonBattleMaxDamage = this.maxDamageVal;

            // The array is sized by _DUNGEON_ORDER.MAX and each slot is indexed by that enum. Any
            // slot not written here keeps the default 0 of a new int array.
            accessParameter.m_naWorldDungeonLogCounts = new int[(int)DungeonMasterData._DUNGEON_ORDER.MAX];
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.EGG_DELETE] = eggDeleteMaxNum;				        //「一度で消せた最大数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.DIA_EGG_DELETE] = deleteBombTotalNum;							//「爆弾玉を同時に消した合計」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.MAX_CHAIN] = maxChainCount;							                //「最大到達連鎖」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.TURN] = turnCount;							                //「攻撃ターン数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.CONTINUE] = continueCount;							                //「何回コンテニューで同じダンジョンに挑んでいるか」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ATTACK_DAMAGE] = attackDamageCount;							    //「モンスタが受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.VICTIM_DAMAGE] = playerDamageCount;							    //「攻撃を受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.DIA_EGG_DELETE_BIT] = bombBombCount;						        //「爆弾を爆弾へ投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.RAINBOW_EGG_DELETE_BIT] = rainbowBombCount;							    //「虹玉を爆弾々に投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.RAINBOW_EGG_DELETE_RAINBOW] = rainbowRainbowCount;					//「虹玉を虹玉に投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.TEN_SHOOT] = turnKillCount;				                    //「出現している敵をワンターンで全滅させた」なら1、そうじゃないなら0
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ALIVE] = unitNumCount;					                //「0ターンでステージを終了した」なら1、そうじゃないなら0
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.SKILL_ID] = resultLogSkillId;									//「TOP5で使用したスキルの固有ID」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.SKILL_COUNT] = resultLogSkillUseNum;							//「TOP5で使用したスキルの使用回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ENEMY_DAMAGE] = resultLogEnemyDamage;							//「敵に与えたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.PLAYER_DAMAGE] = resultLogPlayerDamage;							//「味方に受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.PLAYER_RECOVER] = resultLogPlayerRecover;							//「味方に与えた回復」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ENEMY_DAMAGE_RECOVER] = resultLogEnemyDamageRecover;			//「敵に与えた回復阻害ダメージ」

            // iMaxScoreTemp is only assigned on this endless path. Its value comes from the master
            // data's endlessDungeonMaxFloor.
            iMaxScoreTemp = masterDataManager.Instance.worldQuestData.endlessDungeonMaxFloor;

            // The endless request always reports result 1, whatever resultState holds. It sets no
            // score and no log-score array.
            accessParameter.m_nWorldDungeonBattleResult = 1;
            // The floor sent here is converted from the selected dungeon id and stageNo. The other
            // dungeon kinds send stageNo unchanged.
            accessParameter.m_nWorldDungeonBattleFloorReached = masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId,stageNo);
            accessParameter.m_nWorldDungeonIdForStart = GameManager.instance.SelectDungeonId;

            // The callbacks are passed by method name as strings, so renaming either method must
            // be mirrored here and in the other Access calls. This path does not turn the
            // indicator off first.
            APIAgent.Instance.Access(
                APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT,
                this,
                "resultConnectSuccess",
                "resultConnectError",
                accessParameter
            );
            // Returning here keeps the shared code below from overwriting the converted floor with
            // the raw stageNo.
            return;
        }

        // Only a win sends real counters and scores. Every other state, including retire, sends
        // result 0 with all values zeroed.
        if (this.resultState == _RESULT_STATE._RESULT_STATE_WIN)
        {
			// scoreResult and checkResultSkillLog run before anything is copied, so totalScore,
			// the score fields and the resultLog fields are read after they have had their chance
			// to change.
			scoreResult(); //★チャレンジクエスト勝利後の処理にて、デバッグ出力を入れるため、非同期処理より前に。
            checkResultSkillLog();
            accessParameter.m_nWorldDungeonBattleResult = 1;
            accessParameter.m_nWorldDungeonBattleScore = this.totalScore;
            accessParameter.m_nWorldDungeonBattleMaxChain = this.maxChainCount;
            accessParameter.m_nWorldDungeonBattleMaxDamage = this.maxDamageVal;

            accessParameter.m_naWorldDungeonLogCounts = new int[(int)DungeonMasterData._DUNGEON_ORDER.MAX];
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.EGG_DELETE] = eggDeleteMaxNum;				        //「一度で消せた最大数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.DIA_EGG_DELETE] = deleteBombTotalNum;							//「爆弾玉を同時に消した合計」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.MAX_CHAIN] = maxChainCount;							                //「最大到達連鎖」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.TURN] = turnCount;							                //「攻撃ターン数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.CONTINUE] = continueCount;							                //「何回コンテニューで同じダンジョンに挑んでいるか」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ATTACK_DAMAGE] = attackDamageCount;							    //「モンスタが受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.VICTIM_DAMAGE] = playerDamageCount;							    //「攻撃を受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.DIA_EGG_DELETE_BIT] = bombBombCount;						        //「爆弾を爆弾へ投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.RAINBOW_EGG_DELETE_BIT] = rainbowBombCount;							    //「虹玉を爆弾々に投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.RAINBOW_EGG_DELETE_RAINBOW] = rainbowRainbowCount;					//「虹玉を虹玉に投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.TEN_SHOOT] = turnKillCount;				                    //「出現している敵をワンターンで全滅させた」なら1、そうじゃないなら0
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ALIVE] = unitNumCount;					                //「0ターンでステージを終了した」なら1、そうじゃないなら0
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.SKILL_ID] = resultLogSkillId;									//「TOP5で使用したスキルの固有ID」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.SKILL_COUNT] = resultLogSkillUseNum;							//「TOP5で使用したスキルの使用回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ENEMY_DAMAGE] = resultLogEnemyDamage;							//「敵に与えたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.PLAYER_DAMAGE] = resultLogPlayerDamage;							//「味方に受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.PLAYER_RECOVER] = resultLogPlayerRecover;							//「味方に与えた回復」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ENEMY_DAMAGE_RECOVER] = resultLogEnemyDamageRecover;			//「敵に与えた回復阻害ダメージ」

            // Scores are indexed by _DUNGEON_ASSESSMENT, a separate enum from _DUNGEON_ORDER. Each
            // array therefore takes its length from its own MAX.
            accessParameter.m_naWorldDungeonLogScores = new int[(int)DungeonMasterData._DUNGEON_ASSESSMENT.MAX];
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.EGG_DELETE] = maxEggDeleteScore;                    //最大スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.DIA_EGG_DELETE] = bombScore;                        //爆弾スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.MAX_CHAIN] = maxChainScore;                        //最高連鎖数スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.TURN] = turnScore;                                //ターン数スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.CONTINUE] = continueScore;                        //コンティニュー数スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.ATTACK_DAMAGE] = attackDamageScore;                //攻撃ダメージデータスコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.VICTIM_DAMAGE] = playerDamageScore;                //受けたダメージスコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.DIA_EGG_DELETE_BIT] = bombBombScore;            //爆弾で爆弾の数
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.RAINBOW_EGG_DELETE_BIT] = rainbowBombScore;        //虹玉で爆弾に投げた数
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.RAINBOW_EGG_DELETE_RAINBOW] = rainbowRainbowScore;//虹玉で虹玉に投げた数
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.TEN_SHOOT] = turnKillScore;						//0ターンで倒せた敵の数
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.ALIVE] = unitNumScore;						//残っていたモンスターの数

            // GameResult is set to WIN only here. The non-win branch leaves GameResult as it was.
            GameManager.instance.GameResult = GameManager.GAME_BATTLE_RESULT.GAME_BATTLE_RESULT_WIN;
        }
        else
        {
            // For a loss or retire, the result flag, the score and both maxima are sent as 0, and
            // both log arrays are filled with zeros.
            accessParameter.m_nWorldDungeonBattleResult = 0;
            accessParameter.m_nWorldDungeonBattleScore = 0;
            accessParameter.m_nWorldDungeonBattleMaxChain = 0;
            accessParameter.m_nWorldDungeonBattleMaxDamage = 0;

            accessParameter.m_naWorldDungeonLogCounts = new int[(int)DungeonMasterData._DUNGEON_ORDER.MAX];
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.EGG_DELETE] = 0;				//「一度で消せた最大数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.DIA_EGG_DELETE] = 0;			//「爆弾玉を同時に消した合計」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.MAX_CHAIN] = 0;				//「最大到達連鎖」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.TURN] = 0;					//「攻撃ターン数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.CONTINUE] = 0;					//「何回コンテニューで同じダンジョンに挑んでいるか」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ATTACK_DAMAGE] = 0;			//「モンスタが受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.VICTIM_DAMAGE] = 0;			//「攻撃を受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.DIA_EGG_DELETE_BIT] = 0;		//「爆弾を爆弾へ投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.RAINBOW_EGG_DELETE_BIT] = 0;	//「虹玉を爆弾々に投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.RAINBOW_EGG_DELETE_RAINBOW] = 0;//「虹玉を虹玉に投げた回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.TEN_SHOOT] = 0;				//「出現している敵をワンターンで全滅させた」なら1、そうじゃないなら0
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ALIVE] = 0;					//「0ターンでステージを終了した」なら1、そうじゃないなら0
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.SKILL_ID] = 0;              //「TOP5で使用したスキルの固有ID」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.SKILL_COUNT] = 0;           //「TOP5で使用したスキルの使用回数」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ENEMY_DAMAGE] = 0;          //「敵に与えたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.PLAYER_DAMAGE] = 0;         //「味方に受けたダメージ」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.PLAYER_RECOVER] = 0;        //「味方に与えた回復」
            accessParameter.m_naWorldDungeonLogCounts[(int)DungeonMasterData._DUNGEON_ORDER.ENEMY_DAMAGE_RECOVER] = 0;  //「敵に与えた回復阻害ダメージ」

            accessParameter.m_naWorldDungeonLogScores = new int[(int)DungeonMasterData._DUNGEON_ASSESSMENT.MAX];
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.EGG_DELETE] = 0;					    //最大スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.DIA_EGG_DELETE] = 0;					//爆弾スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.MAX_CHAIN] = 0;						//最高連鎖数スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.TURN] = 0;							//ターン数スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.CONTINUE] = 0;						//コンティニュー数スコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.ATTACK_DAMAGE] = 0;					//攻撃ダメージデータスコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.VICTIM_DAMAGE] = 0;					//受けたダメージスコア
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.DIA_EGG_DELETE_BIT] = 0;				//爆弾で爆弾の数
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.RAINBOW_EGG_DELETE_BIT] = 0;			//虹玉で爆弾に投げた数
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.RAINBOW_EGG_DELETE_RAINBOW] = 0;	    //虹玉で虹玉に投げた数
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.TEN_SHOOT] = 0;						//0ターンで倒せた敵の数
            accessParameter.m_naWorldDungeonLogScores[(int)DungeonMasterData._DUNGEON_ASSESSMENT.ALIVE] = 0;							//残っていたモンスターの数
        }
        // The win and non-win paths both report the raw stageNo as the floor reached.
        accessParameter.m_nWorldDungeonBattleFloorReached = this.stageNo;


        //API処理 インジケーター非表示
            APIAgent.Instance.SetIndicatorOff(true);


        //ダンジョンに応じてAPIを切り替える
        if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL))
        {
            //イベントダンジョン
            APIAgent.Instance.Access(
                    APIAccessId.WORLD_EVENT_DUNGEON_RESULT,
                    this,
                    "resultConnectSuccess",
                    "resultConnectError",
                    accessParameter
                );

            return;
        }
        else if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT))
        {
            //降臨ダンジョン
            APIAgent.Instance.Access(
                    APIAccessId.WORLD_DUNGEON_ADVENT_RESULT,
                    this,
                    "resultConnectSuccess",
                    "resultConnectError",
                    accessParameter
                );

            return;
        }
        else if (!mIsGuerrillaDungeon)
        {
            //通常ダンジョン
            APIAgent.Instance.Access(
                    APIAccessId.WORLD_DUNGEON_RESULT,
                    this,
                    "resultConnectSuccess",
                    "resultConnectError",
                    accessParameter
                );

            return;
        }
        else
        {
            //ゲリラダンジョン
            accessParameter.m_nGuerrilaDungeonId = GameManager.instance.SelectGuerrillaDungeonId;
            // Only the guerrilla request carries the guerrilla dungeon id, which is set just
            // above.
            APIAgent.Instance.Access(
                APIAccessId.WORLD_GUERRILLA_DUNGEON_RESULT,
                this,
                "resultConnectSuccess",
                "resultConnectError",
                accessParameter
            );

            return;
        }
    }


    /// <summary>
    /// リザルトAPI成功
    /// </summary>
    private void resultConnectSuccess()
    {
        // Success handling: the indicator is turned back on first in both branches.
        // ResumeDataClear runs at the end whatever the result state.
        APIAgent.Instance.SetIndicatorOff(false); //ローディング表示

        // A retire goes straight to the game-end sub-sequence. It does not set
        // isFinishResultAccess and does not read scores from the server. Any other state sends the
        // tutorial event when in tutorial 2 mode and marks the access finished. It then takes the
        // server scores, except for the endless and advent dungeons.
        if (this.resultState == _RESULT_STATE._RESULT_STATE_RETIRE)
        {
            // ResumeDataClear still runs after this, so the resume data is dropped on a retire as
            // well.
            mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
        }
        else
        {
			//ドラゴンダンジョンのチュートリアル -------------
			if( GameManager.instance.GameMode==GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 ){
				//Partytrack
				Partytrack.sendEvent( (int)Partytrack.EVENTID.TutorialStep_Dungeon_Result );
			}
			//ドラゴンダンジョンのチュートリアル -------------

            this.isFinishResultAccess = true;

            //スコア処理
            if (!mIsEndlessDungeon
                && !GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT))
            {
                //降臨ダンジョンはリザルト情報が他ダンジョンと異なるのでここでは設定しない
                setResultScore();
            }
        }

        //リザルトデータ削除
        ResumeDataClear();
    }

    /// <summary>
    /// リザルトAPIエラー
    /// </summary>
    private void resultConnectError()
    {
        // An error moves the sub-sequence into the result retry state, where the request can be
        // sent again. The indicator is shown again.
        mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT_RETRY;
        APIAgent.Instance.SetIndicatorOff(false); //ローディング表示
    }

    private void retireConnetError()
    {
        // The retire counterpart of resultConnectError sets its own retry state and leaves the
        // indicator unchanged.
        mSubSeq = _SUB_SEQ_GAME_END._GAME_RETIRE_CONNECT_RETRY;
    }

    /// <summary>
    /// サーバーのリザルト情報からスコアを設定
    /// </summary>
    private void setResultScore(){

        //サーバーでの獲得スコアページに表示させる値
        DungeonResultData dungeonResultData = masterDataManager.Instance.worldQuestData.dungeonResultData;
        // Each score field is overwritten with the server's ScoreDetail value, indexed by
        // DungeonStampData.SCORE_DETAIL. Whatever dungeonResultData holds when the success
        // callback runs replaces the values computed locally.
        attackDamageScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.ALL_ENEMY_DAMAGE];
        playerDamageScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.ALL_PLAYER_DAMAGE];
        maxChainScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.MAX_CHAIN];
        turnScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.TURN_COUNT];
        continueScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.CONTINUE];

        // Each log line prints the local count in brackets next to the score received for it, so
        // the two can be compared.
        Debug.Log("[setResultScore][" + this.attackDamageCount + "]attackDamageScore = " + this.attackDamageScore);
        Debug.Log("[setResultScore][" + this.playerDamageCount + "]playerDamageScore = " + this.playerDamageScore);
        Debug.Log("[setResultScore][" + this.maxChainCount + "]maxChainScore = " + this.maxChainScore);
        Debug.Log("[setResultScore][" + this.turnCount + "]turnScore = " + this.turnScore);
        Debug.Log("[setResultScore][" + this.continueCount + "]continueScore = " + this.continueScore);

        rainbowRainbowScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.RR_BOMB];
        bombBombScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.BB_BOMB];
        rainbowBombScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.RB_BOMB];
        turnKillScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.ALL_KILL];
        unitNumScore = dungeonResultData.ScoreDetail[(int)DungeonStampData.SCORE_DETAIL.ALL_ALIVE];

        Debug.Log("[setResultScore][" + this.rainbowRainbowCount + "]rainbowRainbowScore = " + this.rainbowRainbowScore);
        Debug.Log("[setResultScore][" + this.bombBombCount + "]bombBombScore = " + this.bombBombScore);
        Debug.Log("[setResultScore][" + this.rainbowBombCount + "]rainbowBombScore = " + this.rainbowBombScore);
        Debug.Log("[setResultScore][" + this.turnKillCount + "]turnKillScore = " + this.turnKillScore);
        Debug.Log("[setResultScore][" + this.unitNumCount + "]unitNumScore = " + this.unitNumScore);

        // The bonus is the sum of the five bonus-type slots only. The damage, chain, turn and
        // continue scores are not part of it.
        bonusScore = rainbowRainbowScore + bombBombScore + rainbowBombScore + turnKillScore + unitNumScore;

        // Negative details can pull the sum below zero, and the bonus is then clamped. For example
        // 100 + 0 + 50 + (-200) + 0 = -50 becomes 0.
        if(bonusScore < 0){
            bonusScore = 0;
        }

        // totalScore is the server's overall Score. It is not rebuilt from the details above.
        totalScore = dungeonResultData.Score;
    }

    /// <summary>
    /// Cycles the combo number and combo sprite through five colours while comboLabel is active.
    /// comboColorCou counts down from 30 and resets, and each band lasts six calls. The counter
    /// freezes while the label is hidden.
    /// </summary>
    private void comboColorchage()
    {
        if(comboLabel.activeSelf)
        {
            // The bands are 25–30, 19–24, 13–18, 7–12 and 1–6. A counter of 0 or below matches
            // none of them, so that call keeps the previous colour.
            if(comboColorCou>24)
            {
                // The current widget alpha is scaled back to 0–255 and passed in, so a fade
                // running on the label keeps its transparency while the RGB changes.
                comboNumLabel.color = Util.convertColor(204,102,102,comboNumLabel.GetComponent<UIWidget>().alpha * 255f);
                comboLabelSprite.color = Util.convertColor(204,102,102,comboLabelSprite.GetComponent<UIWidget>().alpha * 255f);
            }
            else
            if(comboColorCou>18)
            {
                comboNumLabel.color = Util.convertColor(0,255,255,comboNumLabel.GetComponent<UIWidget>().alpha * 255f);
                comboLabelSprite.color = Util.convertColor(0,255,255,comboLabelSprite.GetComponent<UIWidget>().alpha * 255f);
            }
            else
            if(comboColorCou>12)
            {
                comboNumLabel.color = Util.convertColor(102,255,102,comboNumLabel.GetComponent<UIWidget>().alpha * 255f);
                comboLabelSprite.color = Util.convertColor(102,255,102,comboLabelSprite.GetComponent<UIWidget>().alpha * 255f);
            }
            else
            if(comboColorCou>6)
            {
                comboNumLabel.color = Util.convertColor(255,255,255,comboNumLabel.GetComponent<UIWidget>().alpha * 255f);
                comboLabelSprite.color = Util.convertColor(255,255,255,comboLabelSprite.GetComponent<UIWidget>().alpha * 255f);
            }
            else
            if(comboColorCou>0)
            {
                comboNumLabel.color = Util.convertColor(204,255,51,comboNumLabel.GetComponent<UIWidget>().alpha * 255f);
                comboLabelSprite.color = Util.convertColor(204,255,51,comboLabelSprite.GetComponent<UIWidget>().alpha * 255f);
            }
            // The decrement happens after the colour is chosen. At 1 the last band is applied, the
            // counter drops to 0, and it resets to 30 so the next call shows the first band.
            comboColorCou--;
            if(comboColorCou <= 0)
            {
                comboColorCou = 30;
            }
        }
    }

    /// <summary>
    /// Plays the life alert sound while the red HP animation is shown, timed to a point in the
    /// heart animation.
    /// </summary>
    void lifeAlertSound(){

        if(hpSSAnimRedParent.activeSelf){
            // The window from 14.5 to 15.5 catches frame 15 even when AnimFrame advances in
            // fractional steps.
            if(14.5f <= heartRedAnim.AnimFrame && heartRedAnim.AnimFrame <= 15.5f){
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_PLAYER_LIFE_ALERT, false, false, 3);
            }
        }
    }

    void mapManager()
    {
        // The map step is skipped until a map controller exists.
        if (mapController != null)
        {
            mapController.manager();
        }
    }

    void playerManager(){

        //ダメージ表示
        if (playerDamageLabel != null && playerDamageCntUp <= playerDamageTotal) {
            // Each frame adds twice deltaTime of the total, so the count-up takes about half a
            // second; e.g. total 1000 at 60 fps adds 33.3, rounded up to 34, per frame.
            playerDamageCntUp += Mathf.CeilToInt(playerDamageTotal * (Time.deltaTime * 2));
            // Once the count reaches the total it is clamped, so the label never shows more than
            // the real damage. The reset coroutine is then started.
            if (playerDamageCntUp >= playerDamageTotal) {
                playerDamageCntUp = playerDamageTotal;
                StartCoroutine(initPlayerDamage());
            }
            // The label shows the running count with a leading minus, for example "-340" partway
            // through a total of 1000.
            playerDamageLabel.text = "-" + playerDamageCntUp.ToString();
        }
    }

    /// <summary>
    /// After half a second the count-up is reset and the label is hidden.
    /// </summary>
    IEnumerator initPlayerDamage()
    {
        yield return new WaitForSeconds(0.5f);
        playerDamageCntUp = 0;
        // Setting the total to -1 makes the check in playerManager (0 <= -1) false, which stops
        // the count-up until a new total is assigned.
        playerDamageTotal = -1;
        playerDamageLabel.gameObject.SetActive(false);
    }

    void playerUnitManager(){
        // Runs each player unit's per-frame manager in array order.
        for(int i = 0;i < unitData.Length;i++){
            unitData[i].manager();
        }
    }

    /// <summary>
    /// Sums what getHp returns for each unit. Units whose active skill has actionSkillSacrifice set
    /// are left out, so an empty party or an all-sacrifice party gives 0.
    /// </summary>
    int getPlayerMaxHp(){
        int maxHp = 0;

        for(int i = 0;i < unitData.Length;i++){
            if(unitData[i].skillData.actionSkillSacrifice) continue;
            maxHp += unitData[i].getHp();
        }
        
        return maxHp;
    }

    void setPlayerUnit(){

        // unitData gets one entry per monster in the battle data. unitObjArray,
        // unitAttackLabelArray and unitRecoverLabelArray are indexed by the same i, so each needs
        // at least that many entries.
        unitData = new gb2PlayerUnit[masterDataManager.Instance.battleData.battlePlayerMonsterLists.Length];
        
        for(int i = 0;i < masterDataManager.Instance.battleData.battlePlayerMonsterLists.Length;i++){
            unitObjArray[i].SetActive(true);
            // Each unit is given its scene object, attack label and this GameBattle2 component.
            unitData[i] = new gb2PlayerUnit(masterDataManager.Instance.battleData.battlePlayerMonsterLists[i],unitObjArray[i], unitAttackLabelArray[i], base.gameObject.GetComponent<GameBattle2>());
            unitData[i].setUnitRecoverLabelObj(unitRecoverLabelArray[i]);

            //敵に攻撃確定した時に白くするためのエフェクト
            unitData[i].setUnitDamageEffect( (GameObject) Instantiate(enemyHitEffectWhite) );

            //ユニットによって攻撃変更の効果が変わるため色を作成
            Color unitEffectColor = new Color();

            //属性に応じてエフェクトを生成しパーティ研Objの子に設置する
            switch(unitData[i].attribute){
                // Each known attribute picks one effect prefab and one tint. Any other attribute
                // sets no unit effect and leaves unitEffectColor as new Color(), which is all
                // zeros. That zero tint is then passed to the three charge effects below.
                case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
                    unitData[i].setUnitEffect( (GameObject) Instantiate(unitEffectArray[0]) );
                    unitEffectColor = Util.convertColor(66f, 183f, 231f, 255f);
                    break;
                case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
                    unitData[i].setUnitEffect( (GameObject) Instantiate(unitEffectArray[1]) );
                    unitEffectColor = Util.convertColor(255f, 103f, 103f, 255f);
                    break;
                case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
                    unitData[i].setUnitEffect( (GameObject) Instantiate(unitEffectArray[2]) );
                    unitEffectColor = Util.convertColor(66f, 231f, 67f, 255f);
                    break;
                case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
                    unitData[i].setUnitEffect( (GameObject) Instantiate(unitEffectArray[3]) );
                    unitEffectColor = Util.convertColor(231f, 226f, 66f, 255f);
                    break;
                case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
                    unitData[i].setUnitEffect( (GameObject) Instantiate(unitEffectArray[4]) );
                    unitEffectColor = Util.convertColor(209f, 103f, 255f, 255f);
                    break;
            }

            //発動スキルのエフェクト
            unitData[i].setUnitSkillChargeEffect( (GameObject) Instantiate(mySkillActiveDefault), unitEffectColor );

            //生存者ゲージ上昇時のキャラエフェクト
            unitData[i].setUnitChargeEffect( (GameObject) Instantiate(unitChargeEffect), unitEffectColor );

            //攻撃ゲージ上昇時のキャラエフェクト
            unitData[i].setAttackPlusChargeEffect( (GameObject) Instantiate(attackPlusChargeEffect), unitEffectColor );

            // The sound is reset to none first. Only units with an active skill id above 0 get a
            // skill sound.
            unitData[i].unitSkillEffectSe = GameSoundManager._SOUND_SE._SOUND_SE_NONE;
                   
            //アクティブスキルの演出ＳＥ
            if(unitData[i].skillData.actionSkillId > 0){
                // The sound is chosen from the skill id and the sound effect value in the skill's
                // data.
                unitData[i].unitSkillEffectSe = SkillManager.setUnitSkillSe(unitData[i].skillData.actionSkillId, unitData[i].skillData.actionSkillData.SoundEffect);
            }
        }
        
        //パーティ研Objの生成
        if(masterDataManager.Instance.battleData.battlePlayerMonsterLists.Length < 6){
            //マルチプレイ参戦フラグ
            if (m_IsMultiPlay)
            {
                // The layout prefab is picked by unit count, for example 4 units loads
                // "Quest/UnitPosition/UnitPosition_4Unit", or "MultiPlayUnit_4Unit" in multiplay.
                // With 6 or more units no layout is loaded and the units keep their scene
                // positions.
                unitPositionParent = (GameObject)Instantiate(Resources.Load("Quest/UnitPosition/MultiPlayUnit_" + masterDataManager.Instance.battleData.battlePlayerMonsterLists.Length + "Unit"));
            }else{
                unitPositionParent = (GameObject)Instantiate(Resources.Load("Quest/UnitPosition/UnitPosition_" + masterDataManager.Instance.battleData.battlePlayerMonsterLists.Length + "Unit"));
            }
            
            // The layout is parented under GamePanel with its position set to zero and its scale
            // set to one, so its children's local positions can be copied to the units.
            unitPositionParent.transform.parent = GamePanel.transform;
            unitPositionParent.transform.position = Vector3.zero;
            unitPositionParent.transform.localScale = Vector3.one;

            // Children are looked up as Unit1, Unit2 and so on, and child i + 1 is matched to
            // unitData[i]. The loop runs over the layout's child count, so the prefab must not
            // have more children than there are units.
            for(int i = 0;i< unitPositionParent.transform.childCount;i++){
                Vector3 unitPos = unitPositionParent.transform.FindChild("Unit" + (i + 1)).localPosition;
                unitData[i].obj.transform.localPosition = unitPos;
                unitData[i].dPosition = unitPos;
                unitData[i].nPosition = unitPos;
                unitData[i].basePosition = unitPos;

                //キャラクター攻撃力の配置
                unitData[i].attackLabel.UnitAttackLabel.transform.localPosition = unitPos;
                // The attack label starts at the unit's position, and then only its local Y is
                // forced to 300. The resulting position is stored as the label's default.
                Util.SetLocalY(unitData[i].attackLabel.UnitAttackLabel.transform, 300f);
                unitData[i].attackLabel.UnitAttackLabelDefPos = unitData[i].attackLabel.UnitAttackLabel.transform.localPosition;
            }

        }

        //チュートリアルの場合
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
        {
            // Tutorial 1 starts with three units in place; units 4 and 5 are brought in later by
            // calls with 4 and 5.
            setTutorial1UnitData(3);
        }

        // setAutoSkillFirst runs only after every unit has been created and placed.
        setAutoSkillFirst();
    }

    //チュートリアル設定
    public void setTutorial1UnitData(int _unitNum)
    {
        // Every call instantiates a new five-unit layout under GamePanel and uses its slots as
        // target positions.
        Vector3 unitPos;

        //パーティ研Objの生成
        GameObject tutorialPositionParent = (GameObject)Instantiate(Resources.Load("Quest/UnitPosition/UnitPosition_" + 5 + "Unit"));
        tutorialPositionParent.transform.parent = GamePanel.transform;
        tutorialPositionParent.transform.position = Vector3.zero;
        tutorialPositionParent.transform.localScale = Vector3.one;

        // With 3, units 0–2 take slots Unit2–Unit4, and units 3 and 4 are flagged for the tutorial
        // and parked off screen at x = ±999, y = 999.
        if (_unitNum == 3)
        {
            //ユニット１～３をユニット２～４の位置に移動
            unitPos = tutorialPositionParent.transform.FindChild("Unit" + 2).localPosition;
            setUnitPosition(0, unitPos);
            unitPos = tutorialPositionParent.transform.FindChild("Unit" + 3).localPosition;
            setUnitPosition(1, unitPos);
            unitPos = tutorialPositionParent.transform.FindChild("Unit" + 4).localPosition;
            setUnitPosition(2, unitPos);

            //ユニット４、５を画面外に
            unitData[3].tutorialFlg = true;
            setUnitPosition(3, new Vector3(999, 999f, 1f));

            unitData[4].tutorialFlg = true;
            setUnitPosition(4, new Vector3(-999, 999f, 1f));

        }
        else if(_unitNum == 4)
        {
            unitData[3].tutorialFlg = false;
            unitPos = tutorialPositionParent.transform.FindChild("Unit" + 5).localPosition;
            // Unit 3 is placed 500 below slot Unit5 at x = 0 and then moved to the slot. With a
            // time of 0 the move completes at once and unitMoveEnd finishes it.
            setUnitPosition(3, new Vector3(0f, unitPos.y-500, 1f));
            moveUnitPosition(3, unitPos, 0f);
        }
        else if (_unitNum == 5)
        {
            unitData[4].tutorialFlg = false;
            // Unit 5 enters the same way, rising from 500 below slot Unit1.
            unitPos = tutorialPositionParent.transform.FindChild("Unit" + 1).localPosition;
            setUnitPosition(4, new Vector3(0f, unitPos.y - 500, 1f));
            moveUnitPosition(4, unitPos, 0f);
        }
    }

    //ユニット位置設定
    void setUnitPosition(int _unit,Vector3 _pos)
    {
        // Units 0–2 are drawn at fixed positions whatever _pos is, while their stored positions
        // still take _pos. Units 3 and above are drawn at _pos itself.
        if (_unit == 0)
        {
            unitData[_unit].obj.transform.localPosition = new Vector3(-560f,-330f, 0f);
        }
        else if(_unit == 1)
        {
            unitData[_unit].obj.transform.localPosition = new Vector3(0f, -630f, 0f);
        }
        else if(_unit == 2)
        {
            unitData[_unit].obj.transform.localPosition = new Vector3(560f, -330f, 0f);
        }
        else
        {
            unitData[_unit].obj.transform.localPosition = _pos;
        }
        // The target, current and base positions all start at the same point.
        unitData[_unit].dPosition = _pos;
        unitData[_unit].nPosition = _pos;
        unitData[_unit].basePosition = _pos;

        // The attack label follows _pos with its Y forced to 300, and that position becomes its
        // default.
        unitData[_unit].attackLabel.UnitAttackLabel.transform.localPosition = _pos;
        Util.SetLocalY(unitData[_unit].attackLabel.UnitAttackLabel.transform, 300f);
        unitData[_unit].attackLabel.UnitAttackLabelDefPos = unitData[_unit].attackLabel.UnitAttackLabel.transform.localPosition;
    }

    //ユニット位置移動
    private void moveUnitPosition(int _unit,Vector3 _pos,float _time)
    {
        // The unit is marked as moving until unitMoveEnd sets it back to normal.
        unitData[_unit].state = gb2PlayerUnit._UNIT_STATE._UNIT_STATE_MOVE;

        unitData[_unit].dPosition = _pos;
        unitData[_unit].nPosition = _pos;
        unitData[_unit].basePosition = _pos;

        //キャラクター画像の階層移動
        unitData[_unit].unitThumTex.GetComponent<UITexture>().depth = 20;
        // The label default stored here is the label's position before the move. unitMoveEnd
        // replaces it once the move is over.
        unitData[_unit].attackLabel.UnitAttackLabelDefPos = unitData[_unit].attackLabel.UnitAttackLabel.transform.localPosition;
        // The tween moves the unit in local space to dPosition. On completion it calls unitMoveEnd
        // on this object by name, with the unit index as a string.
        iTween.MoveTo(unitData[_unit].obj, iTween.Hash("x", unitData[_unit].dPosition.x, "y", unitData[_unit].dPosition.y, "time", _time, "delay", 0.0F, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "unitMoveEnd", "oncompleteparams", _unit.ToString(), "onCompleteTarget", gameObject));
    }

    //ユニット移動End
    private void unitMoveEnd(string _unit)
    {
        // The index arrives as text from the tween's oncompleteparams, so it is parsed back to an
        // int.
        int unit = int.Parse(_unit);

        // skillCharge is called with 99 on arrival. The world position is then recorded from the
        // final transform.
        unitData[unit].skillCharge(99);
        unitData[unit].defaultWorldPosition = unitData[unit].obj.transform.position;
        unitData[unit].attackLabel.UnitAttackLabel.transform.localPosition = unitData[unit].dPosition;
        Util.SetLocalY(unitData[unit].attackLabel.UnitAttackLabel.transform, 300f);
        unitData[unit].attackLabel.UnitAttackLabelDefPos = unitData[unit].attackLabel.UnitAttackLabel.transform.localPosition;
        // The thumbnail depth goes back from 20, used during the move, to 10, and the unit returns
        // to the normal state.
        unitData[unit].unitThumTex.GetComponent<UITexture>().depth = 10;
        unitData[unit].state = gb2PlayerUnit._UNIT_STATE._UNIT_STATE_NORMAL;
    }

    //ユニットスキル処理
    void unitSkillNone(int _unit)
    {
        // With the id at 0, checks that require actionSkillId > 0, such as the skill sound choice
        // in setPlayerUnit, no longer apply to the unit.
        unitData[_unit].skillData.actionSkillId = 0;
    }
    

    void setTouchPosition()
    {
        // Walks a fixed 8 × 6 grid. Cells whose pzl is -1 hold no piece and keep their old touch
        // values.
        for(int i = 0;i < 8;i++){
            for(int j = 0;j < 6;j++){
                if(pzlMas[i][j].pzl != -1){
                    gb2Puzzle p = pzl[pzlMas[i][j].pzl];
                    float width = _PUZZLE_SCALE_WIDTH * p.pieceObj.transform.lossyScale.x;
                    float height = _PUZZLE_SCALE_HEIGHT * p.pieceObj.transform.lossyScale.y;
                    // The touch box is 1.25 times the piece's world size. For example, a width of
                    // 100 gives a box width of 125.
                    pzlMas[i][j].touchWidth = width + width / 4f;
                    pzlMas[i][j].touchHeight = height + height / 4f;
                    // The box is centred on the piece object's world position. With x = 300 and a
                    // box width of 125, touchX is 237.5.
                    pzlMas[i][j].touchX = p.obj.transform.position.x - (pzlMas[i][j].touchWidth / 2f);
                    pzlMas[i][j].touchY = p.obj.transform.position.y - (pzlMas[i][j].touchHeight / 2f);
                }
            }
        }
    }
    /// <summary>
	/// 各パズルの初期化
    /// </summary>
    void initPuzzle(int _index){
        // Sets up the piece at this index with a new piece object and a new background object
        // under eggPanel. Both start inactive.
        gb2Puzzle p = pzl[_index];
        p.obj = (GameObject)Instantiate(puzzlePrefab);
        p.obj.transform.parent = eggPanel.transform;
        p.obj.transform.localScale = Vector3.one;
        // The sprite and its animation are cached from the child named PieceSprite, which the
        // prefab must contain.
        p.pieceObj = p.obj.transform.FindChild("PieceSprite").gameObject;
        p.sprite = p.pieceObj.GetComponent<UISprite>();
        p.spriteAnimation = p.pieceObj.GetComponent<UISpriteAnimation>();
        p.obj.SetActive(false);

        p.bgObj = (GameObject)Instantiate(puzzleBgPrefab);
        p.bgObj.transform.parent = eggPanel.transform;
        p.bgObj.transform.localScale = Vector3.one;
        p.bgObj.SetActive(false);
    }
    /// <summary>
    /// 各パズルのマネージャー
    /// </summary>
    void puzzleManager(){
        // Runs the manager of each of the first _PUZZLE_MAX pieces.
        for(int i = 0;i < _PUZZLE_MAX;i++){
            pzl[i].manager();
        }
    }
    /// <summary>
    /// 敵のサイズを設定
    /// </summary>
    /// <returns>The enemy size.</returns>
    /// <param name="_scale">_scale.</param>
    float getEnemySize(int _scale){
        // Scales 1, 2 and 3 map to the small, middle and large sizes. Any other value returns 0.
        float size = 0.0f;

        if(_scale == 1){
            size = _ENEMY_SMALL_SIZE;
        }else if(_scale == 2){
            size = _ENEMY_MIDDLE_SIZE;
        }else if(_scale == 3){
            size = _ENEMY_LARGE_SIZE;
        }

        return size;
    }
}
