/*
 * Parses the response to a league battle and turns it into a ColosseumLeagueBattleResult. The
 * result holds the full battle detail, the rewards, the league point movement and the before/after
 * win and lose counts for both sides. The constructor stores the raw status, points and reward
 * list, and it passes the setup, turn and finish JSON to response_BATTLE_DETAIL. Create builds
 * that detail first, then derives everything else from its Setup and Finish parts together with
 * battle_status. Status 1 is a win and 2 a loss for the own side, reversed for the opponent, and 0
 * is a draw. Status 3 gives SHIELD for the own side but DRAW for the opponent.
 */
using System;
using UnityEngine;

public class response_COLOSSEUM_LEAGUE_START : responseBase
{
    private response_BATTLE_DETAIL detail;

    public int battle_status;

    public int league_point;

    public int sum_win_league_point;

    public int next_sum_win_league_point;

    public int turn;

    public int battle_history_id;

    private response_COLOSSEUM_LEAGUE_START_ASSET[] assets;

    public response_COLOSSEUM_LEAGUE_START(JSONObject json)
    {
        // Logs the full raw response through Unity's Debug.Log on every parse.
        Debug.Log(json.ToString());
        JSONObject battleSetupJson = json.GetJSONObject("battleSetup");
        JSONObject battleTurnJson = json.GetJSONObject("battleTurn");
        JSONObject battleFinishJson = json.GetJSONObject("battleFinish");
        this.battle_history_id = json.GetInt("battleHistoryId");
        this.turn = json.GetInt("turn");
        // turn must be read before this call because it is passed to the detail parser along with
        // the three battle JSON blocks.
        this.detail = new response_BATTLE_DETAIL(battleSetupJson, battleTurnJson, battleFinishJson, this.turn);
        this.battle_status = json.GetInt("battleStatus");
        this.league_point = json.GetInt("leaguePoint");
        this.sum_win_league_point = json.GetInt("sumWinLeaguePoint");
        this.next_sum_win_league_point = json.GetInt("nextSumWinLeaguePoint");
        JSONObject rewardListJson = json.GetJSONObject("rewardList");
        // Without a rewardList that passes the assetCategoryId array check, assets is an empty
        // array and Create returns no rewards.
        if (rewardListJson != null && rewardListJson.IsProperArray("assetCategoryId"))
        {
            this.assets = new response_COLOSSEUM_LEAGUE_START_ASSET[rewardListJson.Count];
            for (int i = 0; i < this.assets.Length; i++)
            {
                this.assets[i] = new response_COLOSSEUM_LEAGUE_START_ASSET(rewardListJson[i]);
            }
        }
        else
        {
            this.assets = new response_COLOSSEUM_LEAGUE_START_ASSET[0];
        }
    }

    public ColosseumLeagueBattleResult Create()
    {
        ColosseumLeagueBattleResult colosseumLeagueBattleResult = new ColosseumLeagueBattleResult();
        // DetailBattle must be built first, because MovePoint, both user details and every
        // before/after count below read its Setup and Finish.
        colosseumLeagueBattleResult.DetailBattle = this.CreateDetail();
        colosseumLeagueBattleResult.Result = this.CreateResultOwn();
        colosseumLeagueBattleResult.Rewards = this.CreateAssets();
        colosseumLeagueBattleResult.LeaguePoint = this.league_point;
        colosseumLeagueBattleResult.Turn = this.turn;
        // MovePoint comes from Finish according to battle status: 1 uses OwnWinLeaguePoint, 2 uses
        // OwnLoseLeaguePoint, and 0, 3 or any other value give 0.
        colosseumLeagueBattleResult.MovePoint = this.CreateMovePointOwn(colosseumLeagueBattleResult.DetailBattle.Finish);
        colosseumLeagueBattleResult.SumWinLeaguePoint = this.sum_win_league_point;
        colosseumLeagueBattleResult.NextSumWinLeaguePoint = this.next_sum_win_league_point;
        colosseumLeagueBattleResult.DetailOwn = this.CreateDetailOwn(colosseumLeagueBattleResult.DetailBattle.Setup, colosseumLeagueBattleResult.DetailBattle.Finish);
        colosseumLeagueBattleResult.DetailOpponent = this.CreateDetailOpponent(colosseumLeagueBattleResult.DetailBattle.Setup, colosseumLeagueBattleResult.DetailBattle.Finish);
        // The league point before the battle is found by undoing the move. A win with league_point
        // 1030 and OwnWinLeaguePoint 30 gives 1000. On a draw or shield MovePoint is 0, so the
        // value equals LeaguePoint.
        colosseumLeagueBattleResult.BeforeLeaguePoint = colosseumLeagueBattleResult.LeaguePoint - colosseumLeagueBattleResult.MovePoint;
        // Only a win changes the summed win points, so MovePoint is taken off only then; any other
        // result keeps SumWinLeaguePoint as the before value.
        colosseumLeagueBattleResult.BeforeSumWinLeaguePoint = ((this.CreateResultOwn() != ColosseumQuestData.MATCH_RESULT.WIN) ? colosseumLeagueBattleResult.SumWinLeaguePoint : (colosseumLeagueBattleResult.SumWinLeaguePoint - colosseumLeagueBattleResult.MovePoint));
        colosseumLeagueBattleResult.BattleHistoryId = this.battle_history_id;
        // Before counts come from the setup environment. Each after count adds one only when its
        // result applies: a win raises the win count, a loss raises the lose count, and a draw or
        // shield leaves both unchanged. For example, 4 own attack wins and a win give
        // AfterOwnWinNum 5 and leave the lose count as it was.
        colosseumLeagueBattleResult.BeforeOwnWinNum = colosseumLeagueBattleResult.DetailBattle.Setup.Environment.OwnAttackWinCount;
        colosseumLeagueBattleResult.AfterOwnWinNum = ((this.CreateResultOwn() != ColosseumQuestData.MATCH_RESULT.WIN) ? colosseumLeagueBattleResult.BeforeOwnWinNum : (colosseumLeagueBattleResult.BeforeOwnWinNum + 1));
        colosseumLeagueBattleResult.BeforeOwnLoseNum = colosseumLeagueBattleResult.DetailBattle.Setup.Environment.OwnAttackLoseCount;
        colosseumLeagueBattleResult.AfterOwnLoseNum = ((this.CreateResultOwn() != ColosseumQuestData.MATCH_RESULT.LOSE) ? colosseumLeagueBattleResult.BeforeOwnLoseNum : (colosseumLeagueBattleResult.BeforeOwnLoseNum + 1));
        colosseumLeagueBattleResult.BeforeOpponentWinNum = colosseumLeagueBattleResult.DetailBattle.Setup.Environment.OpponentWinCount;
        // The opponent counts use the reversed result, so battle status 1 adds one to the
        // opponent's lose count and status 2 adds one to its win count.
        colosseumLeagueBattleResult.AfterOpponentWinNum = ((this.CreateResultOpponent() != ColosseumQuestData.MATCH_RESULT.WIN) ? colosseumLeagueBattleResult.BeforeOpponentWinNum : (colosseumLeagueBattleResult.BeforeOpponentWinNum + 1));
        colosseumLeagueBattleResult.BeforeOpponentLoseNum = colosseumLeagueBattleResult.DetailBattle.Setup.Environment.OpponentLoseCount;
        colosseumLeagueBattleResult.AfterOpponentLoseNum = ((this.CreateResultOpponent() != ColosseumQuestData.MATCH_RESULT.LOSE) ? colosseumLeagueBattleResult.BeforeOpponentLoseNum : (colosseumLeagueBattleResult.BeforeOpponentLoseNum + 1));
        return colosseumLeagueBattleResult;
    }

    private ColosseumLeagueBattleDetail CreateDetail()
    {
        return this.detail.Create();
    }

    /// <summary>
    /// Maps battle_status to the own side's result; unknown values fall back to DRAW.
    /// </summary>
    private ColosseumQuestData.MATCH_RESULT CreateResultOwn()
    {
        switch (this.battle_status)
        {
            case 0:
                return ColosseumQuestData.MATCH_RESULT.DRAW;
            case 1:
                return ColosseumQuestData.MATCH_RESULT.WIN;
            case 2:
                return ColosseumQuestData.MATCH_RESULT.LOSE;
            case 3:
                return ColosseumQuestData.MATCH_RESULT.SHIELD;
            default:
                return ColosseumQuestData.MATCH_RESULT.DRAW;
        }
    }

    /// <summary>
    /// Works like CreateResultOwn with WIN and LOSE swapped. Status 3 has no case here, so it
    /// becomes DRAW, as do unknown values.
    /// </summary>
    private ColosseumQuestData.MATCH_RESULT CreateResultOpponent()
    {
        switch (this.battle_status)
        {
            case 0:
                return ColosseumQuestData.MATCH_RESULT.DRAW;
            case 1:
                return ColosseumQuestData.MATCH_RESULT.LOSE;
            case 2:
                return ColosseumQuestData.MATCH_RESULT.WIN;
            default:
                return ColosseumQuestData.MATCH_RESULT.DRAW;
        }
    }

    private int CreateMovePointOwn(ColosseumLeagueBattleDetailFinish finish)
    {
        switch (this.battle_status)
        {
            case 0:
                return 0;
            case 1:
                return finish.OwnWinLeaguePoint;
            case 2:
                return finish.OwnLoseLeaguePoint;
            default:
                return 0;
        }
    }

    /// <summary>
    /// The opponent's point change: status 1 reads OpponentLoseLeaguePoint, status 2 reads
    /// OpponentWinLeaguePoint, and any other status gives 0.
    /// </summary>
    private int CreateMovePointOpponent(ColosseumLeagueBattleDetailFinish finish)
    {
        switch (this.battle_status)
        {
            case 0:
                return 0;
            case 1:
                return finish.OpponentLoseLeaguePoint;
            case 2:
                return finish.OpponentWinLeaguePoint;
            default:
                return 0;
        }
    }

    /// <summary>
    /// The output array holds one AssetData per parsed reward, in the same order.
    /// </summary>
    private AssetData[] CreateAssets()
    {
        AssetData[] rewards = new AssetData[this.assets.Length];
        for (int i = 0; i < rewards.Length; i++)
        {
            rewards[i] = this.assets[i].Create();
        }
        return rewards;
    }

    /// <summary>
    /// Builds the own side's result card. The before rate comes from the setup environment and the
    /// after rate from finish, the name and leader come from the setup environment, and the deck
    /// comes from setup.MonstersOwn with a death flag from the matching finish entry.
    /// </summary>
    private ColosseumLeagueResultUserDetail CreateDetailOwn(ColosseumLeagueBattleDetailSetup setup, ColosseumLeagueBattleDetailFinish finish)
    {
        ColosseumLeagueResultUserDetail colosseumLeagueResultUserDetail = new ColosseumLeagueResultUserDetail();
        ColosseumLeagueUserDetail colosseumLeagueUserDetail = new ColosseumLeagueUserDetail();
        colosseumLeagueUserDetail.BeforeRate = setup.Environment.OwnRank;
        colosseumLeagueUserDetail.AfterRate = finish.OwnRank;
        colosseumLeagueUserDetail.UserName = setup.Environment.OwnNickName;
        colosseumLeagueUserDetail.LeaderMonsterId = setup.Environment.OwnLeaderMonsterId;
        ColosseumLeagueDisplayMonsterDeck colosseumLeagueDisplayMonsterDeck = new ColosseumLeagueDisplayMonsterDeck();
        ColosseumLeagueDeckMonster[] deckMonsters = new ColosseumLeagueDeckMonster[setup.MonstersOwn.Length];
        // The same index reads setup.MonstersOwn and finish.Own.Monsters, so the finish list must
        // hold at least as many monsters as the setup deck, in the same order.
        for (int i = 0; i < deckMonsters.Length; i++)
        {
            deckMonsters[i] = new ColosseumLeagueDeckMonster();
            deckMonsters[i].MonsterId = setup.MonstersOwn[i].MonsterId;
            ColosseumLeagueDeckMonster colosseumLeagueDeckMonster = deckMonsters[i];
            ColosseumLeagueDeckMonster.FLAG flag;
            // HP of 0 or less marks the monster as DEATH, so a monster left at exactly 0 HP counts
            // as dead.
            if (finish.Own.Monsters[i].Hp <= 0)
            {
                flag = ColosseumLeagueDeckMonster.FLAG.DEATH;
            }
            else
            {
                flag = ColosseumLeagueDeckMonster.FLAG.NONE;
            }
            colosseumLeagueDeckMonster.Flg = flag;
        }
        colosseumLeagueDisplayMonsterDeck.Monsters = deckMonsters;
        colosseumLeagueUserDetail.MonsterDeck = colosseumLeagueDisplayMonsterDeck;
        colosseumLeagueResultUserDetail.Detail = colosseumLeagueUserDetail;
        // Result and MovePoint are computed again from battle_status, giving the same values that
        // Create stored on the battle result.
        colosseumLeagueResultUserDetail.Result = this.CreateResultOwn();
        colosseumLeagueResultUserDetail.MovePoint = this.CreateMovePointOwn(finish);
        return colosseumLeagueResultUserDetail;
    }

    /// <summary>
    /// The opponent version of CreateDetailOwn: it reads the opponent fields of setup and finish
    /// and uses the reversed result and the opponent's point change.
    /// </summary>
    private ColosseumLeagueResultUserDetail CreateDetailOpponent(ColosseumLeagueBattleDetailSetup setup, ColosseumLeagueBattleDetailFinish finish)
    {
        ColosseumLeagueResultUserDetail colosseumLeagueResultUserDetail = new ColosseumLeagueResultUserDetail();
        ColosseumLeagueUserDetail colosseumLeagueUserDetail = new ColosseumLeagueUserDetail();
        colosseumLeagueUserDetail.BeforeRate = setup.Environment.OpponentRank;
        colosseumLeagueUserDetail.AfterRate = finish.OpponentRank;
        colosseumLeagueUserDetail.UserName = setup.Environment.OpponentNickName;
        colosseumLeagueUserDetail.LeaderMonsterId = setup.Environment.OpponentLeaderMonsterId;
        ColosseumLeagueDisplayMonsterDeck colosseumLeagueDisplayMonsterDeck = new ColosseumLeagueDisplayMonsterDeck();
        ColosseumLeagueDeckMonster[] deckMonsters = new ColosseumLeagueDeckMonster[setup.MonstersOpponent.Length];
        // As in CreateDetailOwn, setup.MonstersOpponent and finish.Opponent.Monsters are read by
        // the same index and must line up.
        for (int i = 0; i < deckMonsters.Length; i++)
        {
            deckMonsters[i] = new ColosseumLeagueDeckMonster();
            deckMonsters[i].MonsterId = setup.MonstersOpponent[i].MonsterId;
            ColosseumLeagueDeckMonster colosseumLeagueDeckMonster = deckMonsters[i];
            ColosseumLeagueDeckMonster.FLAG flag;
            if (finish.Opponent.Monsters[i].Hp <= 0)
            {
                flag = ColosseumLeagueDeckMonster.FLAG.DEATH;
            }
            else
            {
                flag = ColosseumLeagueDeckMonster.FLAG.NONE;
            }
            colosseumLeagueDeckMonster.Flg = flag;
        }
        colosseumLeagueDisplayMonsterDeck.Monsters = deckMonsters;
        colosseumLeagueUserDetail.MonsterDeck = colosseumLeagueDisplayMonsterDeck;
        colosseumLeagueResultUserDetail.Detail = colosseumLeagueUserDetail;
        colosseumLeagueResultUserDetail.Result = this.CreateResultOpponent();
        colosseumLeagueResultUserDetail.MovePoint = this.CreateMovePointOpponent(finish);
        return colosseumLeagueResultUserDetail;
    }
}
