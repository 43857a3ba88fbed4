/*
 * Builds, pre-validates and unpacks the server calls for world dungeons: normal, daily, event,
 * endless, advent, guerrilla and multiplayer runs, along with rankings, fellow lists and star
 * rewards. Each operation comes as up to three static methods. precheck_ returns the first local
 * validation error, or null. setRequestOnline_ adds parameters and activity ids to an APIRequest.
 * updateOnline_ reads each activity's JSON back by the same id and stores the parsed results on
 * masterDataManager.Instance.worldQuestData and related singletons. Several builders write values
 * into masterDataManager.Instance.userTemporary (deck number, world id, floor reached, star tier)
 * that the matching updateOnline_ handler later reads, so the request side must run before its
 * response is handled. Start handlers set APIAgent.Instance.StartId from the response, and most
 * result handlers set it back to 0.
 */
using JsonFx.Json;
using System;
using UnityEngine;
/// <summary>
/// Every member is static, and the empty instance constructor holds no state. Members are grouped
/// by the operation suffix that follows precheck_, setRequestOnline_ or updateOnline_. The activity
/// ids a builder passes to SetRequestId are the same ids its handler later passes to
/// GetActivityResponse, so a change to one side must be mirrored on the other.
/// </summary>
public class APIAccessForWorld
{
    /// <summary>
    /// World ids that setRequestOnline_GET_DUNGEON_INFO switches on to add a world-specific info
    /// activity; the daily, event and endless info wrappers each pass one of them.
    /// EVENT_DUNGEON_WORLD_ID is also compared with the stored world id in
    /// setRequestOnline_EVENT_DUNGEON_RESULT and is returned by getEventDungeonWorldId.
    /// </summary>
    private const int DAILY_DUNGEON_WORLD_ID = 1;
    private const int EVENT_DUNGEON_WORLD_ID = 4;
    private const int ENDLESS_DUNGEON_WORLD_ID = 5;
    public APIAccessForWorld()
    {
    }
    /// <summary>
    /// Runs the checks in a fixed order and returns the first failure, so a request with both a bad
    /// dungeon and a bad party reports only the dungeon error; null means every check passed. A
    /// null param yields INVALID_PARAM with 0 as its second argument before anything else is read.
    /// </summary>
    public static CheckDataErrorItem precheck_DUNGEON_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        CheckDataErrorItem result = null;
        result = CheckData.CheckValidDungeon(param.m_nWorldDungeonIdForStart);
        if (result != null)
        {
            return result;
        }
        // Party validity and the cost limit are both checked against the deck number as the caller
        // holds it; setRequestOnline_DUNGEON_START subtracts 1 from that same field before sending
        // it.
        result = CheckData.CheckValidParty(param.m_nWorldDeckNoForStart);
        if (result != null)
        {
            return result;
        }
        result = CheckData.CheckPartyCostOver(param.m_nWorldDeckNoForStart);
        if (result != null)
        {
            return result;
        }
        // The master-data lookup runs only after CheckValidDungeon has accepted the id. The
        // stamina cost comes from the client's master data for that dungeon, not from the server.
        WorldDungeonMasterData worldDungeonMasterData = masterDataManager.Instance.getWorldDungeonMasterData(param.m_nWorldDungeonIdForStart);
        result = CheckData.HasStamina(worldDungeonMasterData.NeedStamina);
        if (result != null)
        {
            return result;
        }
        return null;
    }
    /// <summary>
    /// Only rejects a null param. Score, chain, damage and floor values are not validated locally;
    /// the builder clamps the score instead.
    /// </summary>
    public static CheckDataErrorItem precheck_DUNGEON_RESULT(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        return null;
    }
    /// <summary>
    /// Returns null for any input; setRequestOnline_GET_FELLOW_LIST never reads param, so a null
    /// param is accepted.
    /// </summary>
    public static CheckDataErrorItem precheck_GET_FELLOW_LIST(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// Validates m_nWorldDungeonIdForRanking, a field separate from the start dungeon id, because
    /// that is the id the ranking builder sends.
    /// </summary>
    public static CheckDataErrorItem precheck_GET_RANKING_LIST(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        CheckDataErrorItem result = null;
        result = CheckData.CheckValidDungeon(param.m_nWorldDungeonIdForRanking);
        if (result != null)
        {
            return result;
        }
        return null;
    }
    /// <summary>
    /// Same check as precheck_GET_RANKING_LIST, since the monster ranking request sends the same
    /// ranking dungeon id.
    /// </summary>
    public static CheckDataErrorItem precheck_GET_MONSTER_RANKING_LIST(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        CheckDataErrorItem result = null;
        result = CheckData.CheckValidDungeon(param.m_nWorldDungeonIdForRanking);
        if (result != null)
        {
            return result;
        }
        return null;
    }
    /// <summary>
    /// Only rejects a null param. The world id is not range-checked;
    /// setRequestOnline_GET_DUNGEON_INFO accepts any id and adds a world-specific activity only for
    /// the three known ones.
    /// </summary>
    public static CheckDataErrorItem precheck_GET_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        return null;
    }
    /// <summary>
    /// Returns null; the daily info builder replaces the caller's param with its own, so whatever
    /// is passed here is never read.
    /// </summary>
    public static CheckDataErrorItem precheck_GET_DAILY_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// Reads no param field and does no null check. setRequestOnline_DUNGEON_CONTINUE does read
    /// param.m_nContinueCount, so callers must still pass a non-null param. The star-piece check is
    /// made for a count of 1.
    /// </summary>
    public static CheckDataErrorItem precheck_DUNGEON_CONTINUE(APIRequest request, APIAccessParameter param)
    {
        CheckDataErrorItem result = null;
        result = CheckData.HasStarPiece(1);
        if (result != null)
        {
            return result;
        }
        return null;
    }
    /// <summary>
    /// Only rejects a null param; the star tier in m_nWorldRewardStarNum is not checked against the
    /// reward list here.
    /// </summary>
    public static CheckDataErrorItem precheck_RECIEVE_STAR_REWARD(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        return null;
    }
    /// <summary>
    /// Returns null; the event info builder substitutes a param holding EVENT_DUNGEON_WORLD_ID.
    /// </summary>
    public static CheckDataErrorItem precheck_GET_EVENT_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// The same sequence as precheck_DUNGEON_START (dungeon, party, party cost, then stamina from
    /// the dungeon's master data), stopping at the first error.
    /// </summary>
    public static CheckDataErrorItem precheck_EVENT_DUNGEON_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        CheckDataErrorItem result = null;
        result = CheckData.CheckValidDungeon(param.m_nWorldDungeonIdForStart);
        if (result != null)
        {
            return result;
        }
        result = CheckData.CheckValidParty(param.m_nWorldDeckNoForStart);
        if (result != null)
        {
            return result;
        }
        result = CheckData.CheckPartyCostOver(param.m_nWorldDeckNoForStart);
        if (result != null)
        {
            return result;
        }
        WorldDungeonMasterData worldDungeonMasterData = masterDataManager.Instance.getWorldDungeonMasterData(param.m_nWorldDungeonIdForStart);
        result = CheckData.HasStamina(worldDungeonMasterData.NeedStamina);
        if (result != null)
        {
            return result;
        }
        return null;
    }
    /// <summary>
    /// Only rejects a null param; the event result builder reads the battle fields without further
    /// checks.
    /// </summary>
    public static CheckDataErrorItem precheck_EVENT_DUNGEON_RESULT(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        return null;
    }
    /// <summary>
    /// Returns null; the endless info builder substitutes a param holding ENDLESS_DUNGEON_WORLD_ID.
    /// </summary>
    public static CheckDataErrorItem precheck_GET_ENDLESS_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// Checks only the dungeon id, with no party, cost or stamina checks. This matches
    /// setRequestOnline_ENDLESS_DUNGEON_START, which sends only dungeonId.
    /// </summary>
    public static CheckDataErrorItem precheck_ENDLESS_DUNGEON_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        CheckDataErrorItem result = null;
        result = CheckData.CheckValidDungeon(param.m_nWorldDungeonIdForStart);
        if (result != null)
        {
            return result;
        }
        return null;
    }
    /// <summary>
    /// Only rejects a null param before setRequestOnline_ENDLESS_DUNGEON_RESULT reads the floor,
    /// chain, damage and log fields.
    /// </summary>
    public static CheckDataErrorItem precheck_ENDLSS_DUNGEON_RESULT(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        return null;
    }
    /// <summary>
    /// Returns null; the endless ranking and history builders only add an activity id and read
    /// nothing from param.
    /// </summary>
    public static CheckDataErrorItem precheck_GET_ENDLESS_RANKING_LIST(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    public static CheckDataErrorItem precheck_GET_ENDLESS_HISTORY_LIST(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// Same dungeon, party and cost checks as a normal start; the stamina check afterwards depends
    /// on the advent data loaded from daily dungeon info.
    /// </summary>
    public static CheckDataErrorItem precheck_DUNGEON_ADVENT_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        CheckDataErrorItem result = null;
        result = CheckData.CheckValidDungeon(param.m_nWorldDungeonIdForStart);
        if (result != null)
        {
            return result;
        }
        result = CheckData.CheckValidParty(param.m_nWorldDeckNoForStart);
        if (result != null)
        {
            return result;
        }
        result = CheckData.CheckPartyCostOver(param.m_nWorldDeckNoForStart);
        if (result != null)
        {
            return result;
        }
        // summonDungeonInfos must be non-null because its Length is read;
        // updateOnline_COMMON_WORLD_GET_DAILY_DUNGEON_INFO is where this file fills it.
        // firstChallenge stays 0 when no entry matches the start dungeon, and the break means only
        // the first matching entry counts.
        int firstChallenge = 0;
        SummonDungeonInfo[] summonDungeonInfos = masterDataManager.Instance.worldQuestData.summonDungeonInfos;
        for (int i = 0; i < summonDungeonInfos.Length; i++)
        {
            SummonDungeonInfo summonDungeonInfo = summonDungeonInfos[i];
            if (summonDungeonInfo.WorldDungeonId == param.m_nWorldDungeonIdForStart)
            {
                firstChallenge = summonDungeonInfo.FirstChallenge;
                break;
            }
        }
        // Stamina is checked only when firstChallenge is 0. For example, a matching entry with
        // FirstChallenge 1 skips the check, while a matching entry with 0, or no entry at all,
        // runs it.
        if (firstChallenge == 0)
        {
            WorldDungeonMasterData worldDungeonMasterData = masterDataManager.Instance.getWorldDungeonMasterData(param.m_nWorldDungeonIdForStart);
            result = CheckData.HasStamina(worldDungeonMasterData.NeedStamina);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }
    public static CheckDataErrorItem precheck_DUNGEON_ADVENT_RESULT(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        return null;
    }
    public static CheckDataErrorItem precheck_GET_GUERRILLA_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// Returns null without a null check, but setRequestOnline_GUERRILLA_DUNGEON_START reads
    /// several param fields, so callers must supply a param.
    /// </summary>
    public static CheckDataErrorItem precheck_GUERRILLA_DUNGEON_START(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    public static CheckDataErrorItem precheck_GUERRILLA_DUNGEON_RESULT(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// Only the start id is validated, through CheckValidStartId; the resume builder sends this
    /// value as startId.
    /// </summary>
    public static CheckDataErrorItem precheck_DUNGEON_RESUME(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
            return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
        }
        CheckDataErrorItem result = null;
        result = CheckData.CheckValidStartId(param.m_nStartId);
        if (result != null)
        {
            return result;
        }
        return null;
    }
    public static CheckDataErrorItem precheck_GET_MULTI_INFO(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// Returns null; setRequestOnline_START_MULTI_DUNGEON reads nothing from param and takes the
    /// room id and user id from static state instead.
    /// </summary>
    public static CheckDataErrorItem precheck_START_MULTI_DUNGEON(APIRequest request, APIAccessParameter param)
    {
        return null;
    }
    /// <summary>
    /// Fills the start request and records the deck number so that updateOnline_DUNGEON_START can
    /// make it the active party once the server answers.
    /// </summary>
    public static void setRequestOnline_DUNGEON_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        // The server receives the deck number minus one. For example, deck 3 is sent as deckNum 2,
        // while the unconverted 3 is what goes into userTemporary below.
        int deckNum = param.m_nWorldDeckNoForStart - 1;
        request.AddRequestParam("dungeonId", param.m_nWorldDungeonIdForStart);
        request.AddRequestParam("deckNum", deckNum);
        request.AddRequestParam("fellowUserId", param.m_nWorldFellowUserIdForStart);
        // In the tutorial, the tutorial start activity replaces the normal one.
        // updateOnline_DUNGEON_START makes the same tutorial test to pick which response to read,
        // so IsTutorial must give the same answer when the response is handled.
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            request.SetRequestId(APIRequest.REQUEST_ID.TUTORIAL_WORLD_START_DUNGEON);
        }
        else
        {
            request.SetRequestId(APIRequest.REQUEST_ID.WORLD_START_DUNGEON);
        }
        
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        // Stored as the caller's deck number; updateOnline_DUNGEON_START copies it into
        // userMonster.monsterPartyDefaultNo and MonsterManager.CurrentMonsterPartyIDX.
        userTemporary.m_nMonsterPartyDefaultNo = param.m_nWorldDeckNoForStart;
    }
    /// <summary>
    /// Sends the battle outcome and queues follow-up activities that refresh user, monster, world
    /// status, dungeon info and star rewards, which the COMMON_ handlers at the end of this class
    /// read.
    /// </summary>
    public static void setRequestOnline_DUNGEON_RESULT(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        int score = param.m_nWorldDungeonBattleScore;
        int chain = param.m_nWorldDungeonBattleMaxChain;
        int damage = param.m_nWorldDungeonBattleMaxDamage;
        // A cleared battle (result 1) never sends a score at or below zero. Clear 1 with score 0
        // or -5 sends 1, clear 1 with score 40 sends 40, and clear 0 with score 0 sends 0.
        if (param.m_nWorldDungeonBattleResult == 1 && score <= 0)
        {
            score = 1;
        }

        request.AddRequestParam("statusId", 7 );
        request.AddRequestParam("clear", param.m_nWorldDungeonBattleResult);
        request.AddRequestParam("score", score);
        request.AddRequestParam("chain", chain);
        request.AddRequestParam("damage", damage);

        // The two log arrays are sent only as a pair: if either one is null, neither is added.
        if (param.m_naWorldDungeonLogCounts != null && param.m_naWorldDungeonLogScores != null)
        {
            request.AddRequestParam("scoreCount", param.m_naWorldDungeonLogCounts);
            request.AddRequestParam("scoreDetail", param.m_naWorldDungeonLogScores);
        }
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        // On a clear, every guerrilla dungeon whose prerequisite equals
        // GameManager.instance.SelectDungeonId gets HasArrive = 1 in the client copy. The loop has
        // no break, so several entries can be marked. guerrillaDungeonInfo must be non-null here,
        // as its Length is read.
        if (param.m_nWorldDungeonBattleResult == 1)
        {
            for (int j = 0; j < worldQuestData.guerrillaDungeonInfo.Length; j++)
            {
                if (worldQuestData.guerrillaDungeonInfo[j].PrerequisiteWorldDungeonId == GameManager.instance.SelectDungeonId)
                {
                    worldQuestData.guerrillaDungeonInfo[j].HasArrive = 1;
                }
            }
        }
        // Discovered monster ids are taken from the start data for the floors actually reached, so
        // worldQuestData.dungeonStartData from the start response must still be present.
        int[] discoveryMonsterIds = masterDataManager.Instance.worldQuestData.dungeonStartData.GetDiscoveryMonsterIds(param.m_nWorldDungeonBattleFloorReached);
        request.AddRequestParam("collectionMonsterList", discoveryMonsterIds);

        // In the tutorial, both the tutorial end-dungeon and tutorial end activities are queued.
        // updateOnline_DUNGEON_RESULT reads the first and passes the whole result to
        // APIAccessForTutorial.updateOnline_END for the second.
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            request.SetRequestId(APIRequest.REQUEST_ID.TUTORIAL_WORLD_END_DUNGEON);
            request.SetRequestId(APIRequest.REQUEST_ID.TUTORIAL_END);
        }
        else
        {
            request.SetRequestId(APIRequest.REQUEST_ID.WORLD_END_DUNGEON);
        }
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STATUS);
        // worldId comes from userTemporary.m_nWorldId, which setRequestOnline_GET_DUNGEON_INFO
        // stores, and not from param.
        request.AddRequestParam("worldId", userTemporary.m_nWorldId);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DUNGEON_INFO);
        int worldId = userTemporary.m_nWorldId;
        // Daily dungeon info is added only when the stored world id is 1, the value of
        // DAILY_DUNGEON_WORLD_ID; any other world gets just the generic dungeon info.
        if (worldId != 1)
        {
        }
        else
        {
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DAILY_DUNGEON_INFO);
        }
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STAR_REWARD_LIST);
        // The tutorial additionally refreshes the user's party and album. GET_ALBUM is called with
        // a null param, so it must not need one.
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY);
            APIAccessForMonster.setRequestOnline_GET_ALBUM(request, null);
        }
        // Saved for the result handler, which passes it to fixAlbumDataOnLocalForBattleResult
        // after the response arrives.
        userTemporary.m_nWorldDungeonBattleFloorReached = param.m_nWorldDungeonBattleFloorReached;
    }
    /// <summary>
    /// Chooses the tutorial or normal fellow-list activity; updateOnline_GET_FELLOW_LIST repeats
    /// the same test to read the matching response.
    /// </summary>
    public static void setRequestOnline_GET_FELLOW_LIST(APIRequest request, APIAccessParameter param)
    {
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            request.SetRequestId(APIRequest.REQUEST_ID.TUTORIAL_WORLD_GET_FELLOW_LIST);
        }
        else
        {
            request.SetRequestId(APIRequest.REQUEST_ID.WORLD_GET_FELLOW_LIST);
        }
    }
    /// <summary>
    /// Sends the ranking dungeon id; updateOnline_GET_RANKING_LIST reads the answer under the keys
    /// all and friend.
    /// </summary>
    public static void setRequestOnline_GET_RANKING_LIST(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.AddRequestParam("dungeonId", param.m_nWorldDungeonIdForRanking);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_GET_RANKING_LIST);
    }
    public static void setRequestOnline_GET_MONSTER_RANKING_LIST(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.AddRequestParam("dungeonId", param.m_nWorldDungeonIdForRanking);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_GET_MONSTER_RANKING_LIST);
    }
    /// <summary>
    /// Always queues generic dungeon info and the star reward list, plus at most one world-specific
    /// activity. For example, world 4 queues dungeon info, event dungeon info and the star reward
    /// list, while an id outside the three constants gets only the generic pair.
    /// </summary>
    public static void setRequestOnline_GET_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.AddRequestParam("worldId", param.m_nWorldId );
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DUNGEON_INFO);
        switch (param.m_nWorldId)
        {
        case DAILY_DUNGEON_WORLD_ID:
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DAILY_DUNGEON_INFO);
            break;
        case EVENT_DUNGEON_WORLD_ID:
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_EVENT_DUNGEON_INFO);
            break;
        case ENDLESS_DUNGEON_WORLD_ID:
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO);
            break;
        }
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        // The world id is remembered here. Later result builders send it as worldId, and
        // updateOnline_COMMON_WORLD_GET_DUNGEON_INFO uses it to build that world's data, so it
        // must be set before those run.
        userTemporary.m_nWorldId = param.m_nWorldId;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STAR_REWARD_LIST);
    }
    /// <summary>
    /// Ignores the caller's param and builds a fresh one holding only DAILY_DUNGEON_WORLD_ID, so
    /// this is the generic dungeon info request for the daily world; it also overwrites
    /// userTemporary.m_nWorldId.
    /// </summary>
    public static void setRequestOnline_GET_DAILY_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        param = new APIAccessParameter();
        param.m_nWorldId = DAILY_DUNGEON_WORLD_ID;
        setRequestOnline_GET_DUNGEON_INFO(request, param);
    }
    /// <summary>
    /// param must be non-null because m_nContinueCount is read without a check; refreshed user info
    /// is requested in the same call.
    /// </summary>
    public static void setRequestOnline_DUNGEON_CONTINUE(APIRequest request, APIAccessParameter param)
    {
        request.AddRequestParam("continueCount", param.m_nContinueCount);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_CONTINUE_DUNGEON);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
    }
    /// <summary>
    /// The reward assets for the chosen star tier are looked up locally and attached with
    /// SetRequestForAssets. The tier is kept in userTemporary so updateOnline_RECIEVE_STAR_REWARD
    /// can update the same list entry.
    /// </summary>
    public static void setRequestOnline_RECIEVE_STAR_REWARD(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.AddRequestParam("needStarNum", param.m_nWorldRewardStarNum);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_RECIEVE_STAR_REWARD);
        AssetData[] rewardListItemAssets = masterDataManager.Instance.worldQuestData.GetRewardListItemAssets(param.m_nWorldRewardStarNum);
        request.SetRequestForAssets(rewardListItemAssets);
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        userTemporary.m_nWorldRewardStarNum = param.m_nWorldRewardStarNum;
    }
    /// <summary>
    /// Same as the daily wrapper but with EVENT_DUNGEON_WORLD_ID, which makes
    /// setRequestOnline_GET_DUNGEON_INFO add the event dungeon info activity.
    /// </summary>
    public static void setRequestOnline_GET_EVENT_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        param = new APIAccessParameter();
        param.m_nWorldId = EVENT_DUNGEON_WORLD_ID;
        setRequestOnline_GET_DUNGEON_INFO(request, param);
    }
    /// <summary>
    /// Same parameters as a normal start. In the tutorial it queues TUTORIAL_WORLD_START_DUNGEON,
    /// which updateOnline_EVENT_DUNGEON_START also reads under the same condition.
    /// </summary>
    public static void setRequestOnline_EVENT_DUNGEON_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        int deckNum = param.m_nWorldDeckNoForStart - 1;
        request.AddRequestParam("dungeonId", param.m_nWorldDungeonIdForStart);
        request.AddRequestParam("deckNum", deckNum);
        request.AddRequestParam("fellowUserId", param.m_nWorldFellowUserIdForStart);
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            request.SetRequestId(APIRequest.REQUEST_ID.TUTORIAL_WORLD_START_DUNGEON);
        }
        else
        {
            request.SetRequestId(APIRequest.REQUEST_ID.WORLD_START_EVENT_DUNGEON);
        }
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        userTemporary.m_nMonsterPartyDefaultNo = param.m_nWorldDeckNoForStart;
    }
    /// <summary>
    /// Mirrors setRequestOnline_DUNGEON_RESULT, with the event end activity, no guerrilla marking,
    /// and event dungeon info in place of daily info.
    /// </summary>
    public static void setRequestOnline_EVENT_DUNGEON_RESULT(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        int score = param.m_nWorldDungeonBattleScore;
        int chain = param.m_nWorldDungeonBattleMaxChain;
        int damage = param.m_nWorldDungeonBattleMaxDamage;
        // Same score rule as a normal result: a clear with a score of 0 or below sends 1.
        if (param.m_nWorldDungeonBattleResult == 1 && score <= 0)
        {
            score = 1;
        }
        request.AddRequestParam("statusId", 7);
        request.AddRequestParam("clear", param.m_nWorldDungeonBattleResult);
        request.AddRequestParam("score", score);
        request.AddRequestParam("chain", chain);
        request.AddRequestParam("damage", damage);
        if (param.m_naWorldDungeonLogCounts != null && param.m_naWorldDungeonLogScores != null)
        {
            request.AddRequestParam("scoreCount", param.m_naWorldDungeonLogCounts);
            request.AddRequestParam("scoreDetail", param.m_naWorldDungeonLogScores);
        }
        // Depends on the dungeonStartData stored by the event start handler, exactly as in the
        // normal result.
        int[] discoveryMonsterIds = masterDataManager.Instance.worldQuestData.dungeonStartData.GetDiscoveryMonsterIds(param.m_nWorldDungeonBattleFloorReached);
        request.AddRequestParam("collectionMonsterList", discoveryMonsterIds);

        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            request.SetRequestId(APIRequest.REQUEST_ID.TUTORIAL_WORLD_END_DUNGEON);
            request.SetRequestId(APIRequest.REQUEST_ID.TUTORIAL_END);
        }
        else
        {
            request.SetRequestId(APIRequest.REQUEST_ID.WORLD_END_EVENT_DUNGEON);
        }
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STATUS);
        request.AddRequestParam("worldId", userTemporary.m_nWorldId);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DUNGEON_INFO);
        int worldId = userTemporary.m_nWorldId;
        // Event dungeon info is queued only when the stored world id equals
        // EVENT_DUNGEON_WORLD_ID; the generic dungeon info is queued in every case.
        if (worldId != EVENT_DUNGEON_WORLD_ID)
        {
        }
        else
        {
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_EVENT_DUNGEON_INFO);
        }
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STAR_REWARD_LIST);
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY);
            APIAccessForMonster.setRequestOnline_GET_ALBUM(request, null);
        }
        userTemporary.m_nWorldDungeonBattleFloorReached = param.m_nWorldDungeonBattleFloorReached;
    }
    /// <summary>
    /// Same as the daily wrapper but with ENDLESS_DUNGEON_WORLD_ID, which adds the endless dungeon
    /// info activity.
    /// </summary>
    public static void setRequestOnline_GET_ENDLESS_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        param = new APIAccessParameter();
        param.m_nWorldId = ENDLESS_DUNGEON_WORLD_ID;
        setRequestOnline_GET_DUNGEON_INFO(request, param);
    }
    /// <summary>
    /// Sends only the dungeon id: no deck number or fellow user is sent for an endless run, and
    /// there is no tutorial branch.
    /// </summary>
    public static void setRequestOnline_ENDLESS_DUNGEON_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.AddRequestParam("dungeonId", param.m_nWorldDungeonIdForStart);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_START_ENDLESS_DUNGEON);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        userTemporary.m_nMonsterPartyDefaultNo = param.m_nWorldDeckNoForStart;
    }
    /// <summary>
    /// The score sent is the floor reached, not m_nWorldDungeonBattleScore. No clear flag is sent,
    /// and the log counts go without a detail array, requiring only m_naWorldDungeonLogCounts to be
    /// non-null.
    /// </summary>
    public static void setRequestOnline_ENDLESS_DUNGEON_RESULT(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }

        request.AddRequestParam("dungeonId", param.m_nWorldDungeonIdForStart);
        request.AddRequestParam("score", param.m_nWorldDungeonBattleFloorReached);
        int chain = param.m_nWorldDungeonBattleMaxChain;
        int damage = param.m_nWorldDungeonBattleMaxDamage;
        request.AddRequestParam("chain", chain);
        request.AddRequestParam("damage", damage);
        if (param.m_naWorldDungeonLogCounts != null)
        {
            request.AddRequestParam("scoreCount", param.m_naWorldDungeonLogCounts);
        }
        int[] discoveryMonsterIds = masterDataManager.Instance.worldQuestData.dungeonStartData.GetDiscoveryMonsterIds(param.m_nWorldDungeonBattleFloorReached);
        request.AddRequestParam("collectionMonsterList", discoveryMonsterIds);
                      
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_END_ENDLESS_DUNGEON);
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        // Uses the world id stored by the last dungeon info request and queues endless dungeon
        // info so the stored best floor and rank are refreshed after the run.
        request.AddRequestParam("worldId", userTemporary.m_nWorldId);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DUNGEON_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STATUS);
        userTemporary.m_nWorldDungeonBattleFloorReached = param.m_nWorldDungeonBattleFloorReached;
    }
    /// <summary>
    /// Adds only the endless ranking activity; the response is read under the keys all and friend.
    /// </summary>
    public static void setRequestOnline_GET_ENDLESS_RANKING_LIST(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_GET_ENDLESS_RANKING_LIST);
    }
    public static void setRequestOnline_GET_ENDLESS_HISTORY_LIST(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_GET_ENDLESS_HISTORY_LIST);
    }
    /// <summary>
    /// Same fields as a normal start with the advent activity and no tutorial branch; the deck
    /// number is saved for updateOnline_DUNGEON_ADVENT_START.
    /// </summary>
    public static void setRequestOnline_DUNGEON_ADVENT_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        int deckNum = param.m_nWorldDeckNoForStart - 1;
        request.AddRequestParam("dungeonId", param.m_nWorldDungeonIdForStart);
        request.AddRequestParam("deckNum", deckNum);
        request.AddRequestParam("fellowUserId", param.m_nWorldFellowUserIdForStart);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_START_ADVENT_DUNGEON);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        userTemporary.m_nMonsterPartyDefaultNo = param.m_nWorldDeckNoForStart;
    }
    /// <summary>
    /// Sends the clear flag, chain, damage, logs and discovered monsters, and queues daily dungeon
    /// info whatever the stored world id is.
    /// </summary>
    public static void setRequestOnline_DUNGEON_ADVENT_RESULT(APIRequest request, APIAccessParameter param)
    {
        Debug.Log("@@@  setRequestOnline_DUNGEON_ADVENT_RESULT, start");

        if (param == null)
        {
        }
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        int score = param.m_nWorldDungeonBattleScore;
        int chain = param.m_nWorldDungeonBattleMaxChain;
        int damage = param.m_nWorldDungeonBattleMaxDamage;
        if (param.m_nWorldDungeonBattleResult == 1 && score <= 0)
        {
            score = 1;
        }
        request.AddRequestParam("clear", param.m_nWorldDungeonBattleResult);
        request.AddRequestParam("chain", chain);
        request.AddRequestParam("damage", damage);
        if (param.m_naWorldDungeonLogCounts != null && param.m_naWorldDungeonLogScores != null)
        {
            request.AddRequestParam("scoreCount", param.m_naWorldDungeonLogCounts);
            request.AddRequestParam("scoreDetail", param.m_naWorldDungeonLogScores);
        }
        int[] discoveryMonsterIds = masterDataManager.Instance.worldQuestData.dungeonStartData.GetDiscoveryMonsterIds(param.m_nWorldDungeonBattleFloorReached);
        request.AddRequestParam("collectionMonsterList", discoveryMonsterIds);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_END_ADVENT_DUNGEON);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STATUS);
        request.AddRequestParam("worldId", userTemporary.m_nWorldId);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DUNGEON_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DAILY_DUNGEON_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STAR_REWARD_LIST);
        userTemporary.m_nWorldDungeonBattleFloorReached = param.m_nWorldDungeonBattleFloorReached;
        Debug.Log("@@@  setRequestOnline_DUNGEON_ADVENT_RESULT, end");
    }
    /// <summary>
    /// Adds only the guerrilla info activity; param is not read.
    /// </summary>
    public static void setRequestOnline_GET_GUERRILLA_DUNGEON_INFO(APIRequest request, APIAccessParameter param)
    {
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO);
    }
    /// <summary>
    /// Sends guerrillaId along with the usual start fields. Both the guerrilla id and the world
    /// dungeon id come from param.
    /// </summary>
    public static void setRequestOnline_GUERRILLA_DUNGEON_START(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        int deckNum = param.m_nWorldDeckNoForStart - 1;
        request.AddRequestParam("guerrillaId", param.m_nGuerrilaDungeonId);
        request.AddRequestParam("dungeonId", param.m_nWorldDungeonIdForStart);
        request.AddRequestParam("deckNum", deckNum);
        request.AddRequestParam("fellowUserId", param.m_nWorldFellowUserIdForStart);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_START_GUERRILLA_DUNGEON);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        userTemporary.m_nMonsterPartyDefaultNo = param.m_nWorldDeckNoForStart;
    }
    /// <summary>
    /// Like the advent result, with guerrillaId added and guerrilla dungeon info re-requested so
    /// updateOnline_COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO can refresh the list.
    /// </summary>
    public static void setRequestOnline_GUERRILLA_DUNGEON_RESULT(APIRequest request, APIAccessParameter param)
    {
        Debug.Log("@@@  setRequestOnline_GUERRILLA_DUNGEON_RESULT, start");
        if (param == null)
        {
        }
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        int score = param.m_nWorldDungeonBattleScore;
        int chain = param.m_nWorldDungeonBattleMaxChain;
        int damage = param.m_nWorldDungeonBattleMaxDamage;
        if (param.m_nWorldDungeonBattleResult == 1 && score <= 0)
        {
            score = 1;
        }
        request.AddRequestParam("guerrillaId", param.m_nGuerrilaDungeonId);
        request.AddRequestParam("clear", param.m_nWorldDungeonBattleResult);
        request.AddRequestParam("chain", chain);
        request.AddRequestParam("damage", damage);
        if (param.m_naWorldDungeonLogCounts != null && param.m_naWorldDungeonLogScores != null)
        {
            request.AddRequestParam("scoreCount", param.m_naWorldDungeonLogCounts);
            request.AddRequestParam("scoreDetail", param.m_naWorldDungeonLogScores);
        }
        int[] discoveryMonsterIds = masterDataManager.Instance.worldQuestData.dungeonStartData.GetDiscoveryMonsterIds(param.m_nWorldDungeonBattleFloorReached);
        request.AddRequestParam("collectionMonsterList", discoveryMonsterIds);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_END_GUERRILLA_DUNGEON);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STATUS);
        request.AddRequestParam("worldId", userTemporary.m_nWorldId);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DUNGEON_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DAILY_DUNGEON_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STAR_REWARD_LIST);
        userTemporary.m_nWorldDungeonBattleFloorReached = param.m_nWorldDungeonBattleFloorReached;
        Debug.Log("@@@  setRequestOnline_GUERRILLA_DUNGEON_RESULT, end");
    }
    /// <summary>
    /// Asks the server to resume the run identified by startId and also requests endless info.
    /// updateOnline_DUNGEON_RESUME uses the game mode to pick which start handler parses the
    /// WORLD_RESUME_DUNGEON response.
    /// </summary>
    public static void setRequestOnline_DUNGEON_RESUME(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.AddRequestParam("startId", param.m_nStartId);
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_RESUME_DUNGEON);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO);
    }
    /// <summary>
    /// param must be non-null, as m_bUpdateUserInfo is read. When it is true, user info and
    /// monsters are refreshed in the same call.
    /// </summary>
    public static void setRequestOnline_GET_MULTI_INFO(APIRequest request, APIAccessParameter param)
    {
        if (param == null)
        {
        }
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_GET_MULTI_INFO);
        if (param.m_bUpdateUserInfo)
        {
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
        }
    }
    /// <summary>
    /// Room id and user id come from APISocketMultiCommon.roomId and NpOAuthController.getUserId(),
    /// so the socket room must already be known when this runs.
    /// </summary>
    public static void setRequestOnline_START_MULTI_DUNGEON(APIRequest request, APIAccessParameter param)
    {
        request.AddRequestParam("roomId", APISocketMultiCommon.roomId);
        request.AddRequestParam("userId", NpOAuthController.getUserId());
        request.SetRequestId(APIRequest.REQUEST_ID.WORLD_START_MULTI_DUNGEON);
    }
    /// <summary>
    /// Also serves resume through updateOnline_DUNGEON_RESUME. The tutorial check comes first, so
    /// with both the tutorial flag and resume true, the TUTORIAL_WORLD_START_DUNGEON response is
    /// read.
    /// </summary>
    public static void updateOnline_DUNGEON_START(APIRequestResult result, bool resume = false)
    {
        JSONObject jsonobject;
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.TUTORIAL_WORLD_START_DUNGEON);
        }
        else if(resume){
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_RESUME_DUNGEON);
        }
        else
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_START_DUNGEON);
        }
        response_WORLD_START_DUNGEON jot = new response_WORLD_START_DUNGEON(jsonobject);
        // StartId is taken from the start response; the normal, event, endless and advent result
        // handlers set it back to 0.
        APIAgent.Instance.StartId = jot.startId;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonStartData = jot.CreateDungeonStartData();
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        UserMonster userMonster = masterDataManager.Instance.userMonster;
        // The deck number saved by the request builder becomes both the default and the current
        // party, so the builder for this same start must have run first.
        userMonster.monsterPartyDefaultNo = userTemporary.m_nMonsterPartyDefaultNo;
        MonsterManager.CurrentMonsterPartyIDX = userTemporary.m_nMonsterPartyDefaultNo;
        // AddFriendDeckCost from the start data is passed to CalcUser.SetCostMaxBonus to raise the
        // party cost limit for this run.
        CalcUser.SetCostMaxBonus(worldQuestData.dungeonStartData.AddFriendDeckCost);
    }
    private static void dump_battle_rewards(DungeonStartData data)
    {
    }
    /// <summary>
    /// Stores the result, the rankings shown with it and the area-clear state, then fixes the album
    /// and battle backup.
    /// </summary>
    public static void updateOnline_DUNGEON_RESULT(APIRequestResult result)
    {
        JSONObject jsonobject;
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.TUTORIAL_WORLD_END_DUNGEON);
        }
        else
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_END_DUNGEON);
        }
        response_WORLD_END_DUNGEON jot = new response_WORLD_END_DUNGEON(jsonobject);
        // The end-dungeon JSON also carries rankings under worldRankingList and friendRankingList,
        // so a second parser reads the same object. Standalone ranking requests use the keys all
        // and friend instead.
        response_WORLD_GET_RANKING_LIST response_WORLD_GET_RANKING_LIST = new response_WORLD_GET_RANKING_LIST(jsonobject, "worldRankingList", "friendRankingList");
        APIAgent.Instance.StartId = 0;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonResultData = jot.CreateDungeonResultData();
        worldQuestData.rankingListItemsForAllForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForAll();
        worldQuestData.rankingListItemsForFriendForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForFriend();
        worldQuestData.playerRankForAllForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForAll();
        worldQuestData.playerRrankForFriendForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForFriend();

        // The present count grows by the number of star-collection rewards, and only when
        // StarCollection.IsValid; for example, 3 rewards add 3.
        if (worldQuestData.dungeonResultData.StarCollection.IsValid)
        {
            masterDataManager.Instance.userEtcData.AddPresentNum(worldQuestData.dungeonResultData.StarCollection.Rewards.Length);
        }
        // ClearType is compared as an int. This only ever sets IsAreaCleared to true; nothing in
        // this handler sets it back.
        if ((int)worldQuestData.dungeonResultData.ClearType >= 3)
        {
            masterDataManager.Instance.IsAreaCleared = true;
        }

        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        // Uses the floor stored by the result builder rather than a value from the response.
        masterDataManager.Instance.userMonster.fixAlbumDataOnLocalForBattleResult(userTemporary.m_nWorldDungeonBattleFloorReached);
        masterDataManager.Instance.worldQuestData.FixForAreaClearScreen();

        masterDataManager.Instance.EndBattleBackUp();
        // Matches the TUTORIAL_END activity queued by setRequestOnline_DUNGEON_RESULT in the
        // tutorial.
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            APIAccessForTutorial.updateOnline_END(result);
        }
    }
    /// <summary>
    /// Reads the tutorial or normal fellow-list response under the same condition as the builder.
    /// The friend maximum comes from local userDataInfo, not from the response.
    /// </summary>
    public static void updateOnline_GET_FELLOW_LIST(APIRequestResult result)
    {
        JSONObject jsonobject;
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.TUTORIAL_WORLD_GET_FELLOW_LIST);
        }
        else
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_GET_FELLOW_LIST);
        }
        response_WORLD_GET_FELLOW_LIST jot = new response_WORLD_GET_FELLOW_LIST(jsonobject);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.fellowListItems = jot.CreateDungeonFellowListItems();
        worldQuestData.friendNumForFellowList = jot.GetFriendNum();
        worldQuestData.friendMaxForFellowList = masterDataManager.Instance.userDataInfo.FriendLimitMax;
    }
    /// <summary>
    /// Ranking items and the player's own entries are stored for both the all and friend lists,
    /// replacing the previous ones.
    /// </summary>
    public static void updateOnline_GET_RANKING_LIST(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_GET_RANKING_LIST);
        response_WORLD_GET_RANKING_LIST response_WORLD_GET_RANKING_LIST = new response_WORLD_GET_RANKING_LIST(jsonobject, "all", "friend");
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.rankingListItemsForAll = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForAll();
        worldQuestData.rankingListItemsForFriend = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForFriend();
        worldQuestData.playerRankForAll = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForAll();
        worldQuestData.playerRrankForFriend = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForFriend();
    }
    /// <summary>
    /// Replaces worldQuestData.monsterRanking with the parsed ranking for the dungeon sent by the
    /// builder.
    /// </summary>
    public static void updateOnline_GET_MONSTER_RANKING_LIST(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_GET_MONSTER_RANKING_LIST);
        response_WORLD_GET_MONSTER_RANKING_LIST response_WORLD_GET_MONSTER_RANKING_LIST = new response_WORLD_GET_MONSTER_RANKING_LIST(jsonobject);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.monsterRanking = response_WORLD_GET_MONSTER_RANKING_LIST.CreateDungeonMonsterRankingListItemArray2();
    }
    /// <summary>
    /// No data is read here. The activities that setRequestOnline_GET_DUNGEON_INFO queues are read
    /// by the updateOnline_COMMON_WORLD_ methods at the end of this class.
    /// </summary>
    public static void updateOnline_GET_DUNGEON_INFO(APIRequestResult result)
    {
    }
    public static void updateOnline_GET_DAILY_DUNGEON_INFO(APIRequestResult result)
    {
    }
    public static void updateOnline_DUNGEON_CONTINUE(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_CONTINUE_DUNGEON);
        response_WORLD_CONTINUE_DUNGEON response_WORLD_CONTINUE_DUNGEON = new response_WORLD_CONTINUE_DUNGEON(jsonobject);
    }
    /// <summary>
    /// Uses the star tier that setRequestOnline_RECIEVE_STAR_REWARD saved in userTemporary, so the
    /// builder for this same claim must have run first.
    /// </summary>
    public static void updateOnline_RECIEVE_STAR_REWARD(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_RECIEVE_STAR_REWARD);
        response_WORLD_RECIEVE_STAR_REWARD response_WORLD_RECIEVE_STAR_REWARD = new response_WORLD_RECIEVE_STAR_REWARD(jsonobject);
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.UpdateStarRewardListAfterRecieve(userTemporary.m_nWorldRewardStarNum);
    }
    public static void updateOnline_GET_EVENT_DUNGEON_INFO(APIRequestResult result)
    {
    }
    /// <summary>
    /// Mirrors updateOnline_DUNGEON_START for event dungeons, with the same tutorial rule for which
    /// response is read, and no resume case.
    /// </summary>
    public static void updateOnline_EVENT_DUNGEON_START(APIRequestResult result)
    {
        JSONObject jsonobject;
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.TUTORIAL_WORLD_START_DUNGEON);
        }
        else
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_START_EVENT_DUNGEON);
        }
        response_WORLD_START_EVENT_DUNGEON jot = new response_WORLD_START_EVENT_DUNGEON(jsonobject);
        APIAgent.Instance.StartId = jot.startId;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonStartData = jot.CreateDungeonStartData();
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        UserMonster userMonster = masterDataManager.Instance.userMonster;
        userMonster.monsterPartyDefaultNo = userTemporary.m_nMonsterPartyDefaultNo;
        MonsterManager.CurrentMonsterPartyIDX = userTemporary.m_nMonsterPartyDefaultNo;
        CalcUser.SetCostMaxBonus(worldQuestData.dungeonStartData.AddFriendDeckCost);
    }
    /// <summary>
    /// Stores the event result, an open effect for any newly unlocked dungeon, rankings, knockdown
    /// totals and rewards, and the event scores, then fixes the album and backup.
    /// </summary>
    public static void updateOnline_EVENT_DUNGEON_RESULT(APIRequestResult result)
    {
        JSONObject jsonobject;
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.TUTORIAL_WORLD_END_DUNGEON);
        }
        else
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_END_EVENT_DUNGEON);
        }
        response_WORLD_END_EVENT_DUNGEON response_WORLD_END_EVENT_DUNGEON = new response_WORLD_END_EVENT_DUNGEON(jsonobject);
        response_WORLD_GET_RANKING_LIST response_WORLD_GET_RANKING_LIST = new response_WORLD_GET_RANKING_LIST(jsonobject, "worldRankingList", "friendRankingList");
        APIAgent.Instance.StartId = 0;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonResultData = response_WORLD_END_EVENT_DUNGEON.CreateDungeonResultData();
        // Only for the _QUEST_CLEAR_TYPE_DUNGEON clear type, each master dungeon whose
        // prerequisite is the selected dungeon is written to eventDungeonIdForOpenEffect. With no
        // break, the last match in list order wins, and with no match the field keeps its old
        // value.
        if (worldQuestData.dungeonResultData.ClearType == DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_DUNGEON)
        {
            int selectDungeonId = GameManager.instance.SelectDungeonId;
            foreach (WorldDungeonMasterData current in masterDataManager.Instance.worldDungeonMasterDataList)
            {
                if (current.PrerequisiteDungeonID == selectDungeonId)
                {
                    worldQuestData.eventDungeonIdForOpenEffect = current.WorldDungeonID;
                }
            }
        }
        // The special boss flag is set on every result, true only when intrusionFlag is ON, so it
        // never carries over from an earlier battle.
        if (response_WORLD_END_EVENT_DUNGEON.intrusionFlag == response_WORLD_END_EVENT_DUNGEON.INTRUSION_FLAG.ON)
        {
            worldQuestData.IsClearSpecialBoss = true;
        }
        else
        {
            worldQuestData.IsClearSpecialBoss = false;
        }
        worldQuestData.rankingListItemsForAllForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForAll();
        worldQuestData.rankingListItemsForFriendForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForFriend();
        worldQuestData.playerRankForAllForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForAll();
        worldQuestData.playerRrankForFriendForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForFriend();
        // The knockdown block is used only when it exists and has eventKnockdownTotalCount;
        // otherwise the fields are reset in the else branch below.
        JSONObject knockdownStatus = jsonobject.GetJSONObject("eventKnockdownStatus");
        if (knockdownStatus != null && knockdownStatus.HasField("eventKnockdownTotalCount"))
        {
            worldQuestData.eventBossSubdueNumber = knockdownStatus.GetInt("eventKnockdownTotalCount");
            worldQuestData.eventBossSubdueNumberForGetNextReward = knockdownStatus.GetInt("nextNeedKnockdownNum");

            JSONObject rewardJson = knockdownStatus.GetJSONObject("reward");
            // A reward object that is null or prints as an empty string gives an empty array
            // rather than null, so readers of eventBossSubdueRewards can always take its Length.
            if (rewardJson != null && !string.IsNullOrEmpty(rewardJson.ToString()))
            {
                // Each reward entry becomes an AssetData from assetCategoryId, assetValue and
                // assetNum; the array length comes from the JSON element count.
                AssetData[] rewards = new AssetData[rewardJson.Count];
                for (int i = 0; i < rewards.Length; i++)
                {
                    int nAssetCategoryId = rewardJson[i].GetInt("assetCategoryId");
                    int nAssetValue = rewardJson[i].GetInt("assetValue");
                    int nAssetNum = rewardJson[i].GetInt("assetNum");
                    rewards[i] = new AssetData((AssetData.CATEGORY)nAssetCategoryId, nAssetValue, nAssetNum);
                }
                worldQuestData.eventBossSubdueRewards = rewards;
            }
            else
            {
                worldQuestData.eventBossSubdueRewards = new AssetData[0];
            }

            JSONObject nextRewardJson = knockdownStatus.GetJSONObject("nextReward");
            // nextReward is only null-checked, unlike reward above, and yields an empty array when
            // it is missing.
            if (nextRewardJson != null)
            {
                AssetData[] nextRewards = new AssetData[nextRewardJson.Count];
                for (int j = 0; j < nextRewards.Length; j++)
                {
                    int nAssetCategoryId = nextRewardJson[j].GetInt("assetCategoryId");
                    int nAssetValue = nextRewardJson[j].GetInt("assetValue");
                    int nAssetNum = nextRewardJson[j].GetInt("assetNum");
                    nextRewards[j] = new AssetData((AssetData.CATEGORY)nAssetCategoryId, nAssetValue, nAssetNum);
                }
                worldQuestData.eventBossSubdueNextRewards = nextRewards;
            }
            else
            {
                worldQuestData.eventBossSubdueNextRewards = new AssetData[0];
            }

            // The knockdown rankings use the same ranking parser on the knockdown object with its
            // own two keys.
            response_WORLD_GET_RANKING_LIST knockdownRankingList = new response_WORLD_GET_RANKING_LIST(knockdownStatus, "eventKnockdownRankingList", "eventKnockdownFriendRankingList");
            worldQuestData.rankingSubdueListItemsForAllForResult = knockdownRankingList.CreateDungeonRankingListItemsForAll();
            worldQuestData.rankingSubdueListItemsForFriendForResult = knockdownRankingList.CreateDungeonRankingListItemsForFriend();
            worldQuestData.playerSubdueRankForAllForResult = knockdownRankingList.CreateDungeonRankingListItemForMineForAll();
            worldQuestData.playerSubdueRrankForFriendForResult = knockdownRankingList.CreateDungeonRankingListItemForMineForFriend();
        }
        else
        {
            // Without knockdown data, the reward arrays become empty and the knockdown rankings
            // become null. eventBossSubdueNumber is not touched and keeps what it held.
            worldQuestData.eventBossSubdueNumberForGetNextReward = 0;
            worldQuestData.eventBossSubdueRewards = new AssetData[0];
            worldQuestData.eventBossSubdueNextRewards = new AssetData[0];
            worldQuestData.rankingSubdueListItemsForAllForResult = null;
            worldQuestData.rankingSubdueListItemsForFriendForResult = null;
            worldQuestData.playerSubdueRankForAllForResult = null;
            worldQuestData.playerSubdueRrankForFriendForResult = null;
        }
        worldQuestData.eventRank = response_WORLD_END_EVENT_DUNGEON.eventRank;
        worldQuestData.eventTotalScore = response_WORLD_END_EVENT_DUNGEON.eventTotalScore;
        // eventHighScoreList must be non-null here because its Count is read;
        // updateOnline_COMMON_WORLD_GET_DUNGEON_INFO builds it.
        Debug.Log("eventHighScoreList num = " + worldQuestData.eventHighScoreList.Count);
        for (int k = 0; k < worldQuestData.eventHighScoreList.Count; k++)
        {
            Debug.Log(string.Concat(new object[]
			{
				"i=", 
				k, 
				", score=", 
				worldQuestData.eventHighScoreList[k]
			}));
        }
        Debug.Log("responseResult.eventScoreList num = " + response_WORLD_END_EVENT_DUNGEON.eventScoreList.Count);
        // Copies scores only up to the shorter of the two lists. For example, 3 stored and 5
        // returned overwrites the first 3 and ignores the rest, and the stored list never changes
        // length.
        for (int l = 0; l < worldQuestData.eventHighScoreList.Count && l < response_WORLD_END_EVENT_DUNGEON.eventScoreList.Count; l++)
        {
            Debug.Log(string.Concat(new object[]
			{
				"i = ", 
				l, 
				", before = ", 
				worldQuestData.eventHighScoreList[l], 
				", after = ", 
				response_WORLD_END_EVENT_DUNGEON.eventScoreList[l]
			}));
            worldQuestData.eventHighScoreList[l] = response_WORLD_END_EVENT_DUNGEON.eventScoreList[l];
        }
        // The same closing steps as a normal result, including the tutorial end handling.
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        masterDataManager.Instance.userMonster.fixAlbumDataOnLocalForBattleResult(userTemporary.m_nWorldDungeonBattleFloorReached);
        masterDataManager.Instance.worldQuestData.FixForAreaClearScreen();
        masterDataManager.Instance.EndBattleBackUp();
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            APIAccessForTutorial.updateOnline_END(result);
        }
    }
    public static void updateOnline_GET_ENDLESS_DUNGEON_INFO(APIRequestResult result)
    {

    }
    /// <summary>
    /// Resume reads the WORLD_RESUME_DUNGEON response. Unlike the normal start, there is no
    /// tutorial case and no party or cost update.
    /// </summary>
    public static void updateOnline_ENDLESS_DUNGEON_START(APIRequestResult result, bool resume = false)
    {
        JSONObject jsonobject;
        if (resume)
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_RESUME_DUNGEON);
        }
        else
        {
            jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_START_ENDLESS_DUNGEON);
        }
        response_WORLD_START_ENDLESS_DUNGEON jot = new response_WORLD_START_ENDLESS_DUNGEON(jsonobject);
        APIAgent.Instance.StartId = jot.startId;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonStartData = jot.CreateDungeonStartData();

        int selectDungeonId = GameManager.instance.SelectDungeonId;
        int endlessDungeonMaxFloor = worldQuestData.endlessDungeonMaxFloor;
        // Reward rows come from master data for the selected dungeon, given 1 and the
        // endlessDungeonInfo that updateOnline_COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO stores, which
        // must be non-null for the loop below.
        System.Collections.Generic.List<WorldEndlessDungeonRewardMasterData> worldEndlessDungeonRewardMasterDataForEnableGet = masterDataManager.Instance.getWorldEndlessDungeonRewardMasterDataForEnableGet(selectDungeonId, 1, worldQuestData.endlessDungeonInfo);
        EndlessDungeonReward[] rewards = new EndlessDungeonReward[worldEndlessDungeonRewardMasterDataForEnableGet.Count];
        int floorNum = 0;
        // Each reward's floor is made relative to the start floor of the matching dungeon:
        // FloorNum 25 with StartFloor 21 gives 25 - 21 + 1 = 5. With no matching dungeon, the
        // absolute floor is kept. floorNum is reloaded for every reward, so one row's value never
        // leaks into the next.
        for (int i = 0; i < worldEndlessDungeonRewardMasterDataForEnableGet.Count; i++)
        {
            floorNum = worldEndlessDungeonRewardMasterDataForEnableGet[i].FloorNum;
            EndlessDungeonInfo[] endlessDungeonInfo = worldQuestData.endlessDungeonInfo;
            for (int j = 0; j < endlessDungeonInfo.Length; j++)
            {
                EndlessDungeonInfo dungeonInfo = endlessDungeonInfo[j];
                if (dungeonInfo.WorldDungeonId == selectDungeonId)
                {
                    floorNum = floorNum - dungeonInfo.StartFloor + 1;
                    break;
                }
            }
            rewards[i] = new EndlessDungeonReward(worldEndlessDungeonRewardMasterDataForEnableGet[i].WorldEndlessDungeonRewardId, floorNum, new AssetData((AssetData.CATEGORY)worldEndlessDungeonRewardMasterDataForEnableGet[i].AssetCategoryId, worldEndlessDungeonRewardMasterDataForEnableGet[i].AssetValue, worldEndlessDungeonRewardMasterDataForEnableGet[i].AssetNum));
        }
        worldQuestData.endlessDungeonRewards = rewards;
    }
    /// <summary>
    /// Stores the endless result and its rankings, clears StartId, fixes the album with the floor
    /// saved by the builder, and runs EndBattleBackUp; there is no area-clear handling.
    /// </summary>
    public static void updateOnline_ENDLESS_DUNGEON_RESULT(APIRequestResult result)
    {
        JSONObject jsonobject= result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_END_ENDLESS_DUNGEON);
        response_WORLD_END_ENDLESS_DUNGEON reslut = new response_WORLD_END_ENDLESS_DUNGEON(jsonobject);
        response_WORLD_GET_RANKING_LIST response_WORLD_GET_RANKING_LIST = new response_WORLD_GET_RANKING_LIST(jsonobject, "worldRankingList", "friendRankingList");
        APIAgent.Instance.StartId = 0;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonResultData = reslut.CreateDungeonResultData();
        worldQuestData.rankingListItemsForAllForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForAll();
        worldQuestData.rankingListItemsForFriendForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForFriend();
        worldQuestData.playerRankForAllForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForAll();
        worldQuestData.playerRrankForFriendForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForFriend();

        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        masterDataManager.Instance.userMonster.fixAlbumDataOnLocalForBattleResult(userTemporary.m_nWorldDungeonBattleFloorReached);
        masterDataManager.Instance.EndBattleBackUp();
    }
    public static void updateOnline_GET_ENDLESS_RANKING_LIST(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_GET_ENDLESS_RANKING_LIST);
        response_WORLD_GET_ENDLESS_RANKING_LIST response_WORLD_GET_ENDLESS_RANKING_LIST = new response_WORLD_GET_ENDLESS_RANKING_LIST(jsonobject, "all", "friend");
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.rankingEndlessListItemsForAll = response_WORLD_GET_ENDLESS_RANKING_LIST.CreateEndlessDungeonRankingListItemsForAll();
        worldQuestData.rankingEndlessListItemsForFriend = response_WORLD_GET_ENDLESS_RANKING_LIST.CreateEndlessDungeonRankingListItemsForFriend();
        worldQuestData.playerEndlessRankForAll = response_WORLD_GET_ENDLESS_RANKING_LIST.CreateEndlessDungeonRankingListItemForMineForAll();
        worldQuestData.playerEndlessRrankForFriend = response_WORLD_GET_ENDLESS_RANKING_LIST.CreateEndlessDungeonRankingListItemForMineForFriend();
    }
    /// <summary>
    /// Replaces the history list and the personal best.
    /// </summary>
    public static void updateOnline_GET_ENDLESS_HISTORY_LIST(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_GET_ENDLESS_HISTORY_LIST);
        response_WORLD_GET_ENDLESS_HISTORY_LIST response_WORLD_GET_ENDLESS_HISTORY_LIST = new response_WORLD_GET_ENDLESS_HISTORY_LIST(jsonobject);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.historyListItems = response_WORLD_GET_ENDLESS_HISTORY_LIST.CreateEndlessDungeonHistoryListItems();
        worldQuestData.historyMyBest = response_WORLD_GET_ENDLESS_HISTORY_LIST.CreateEndlessDungeonBestHistory();
        // With no stored best floor (endlessDungeonMaxFloor below 0), the best's ArrivalFloor is
        // forced to -1, whatever the history response said.
        if (worldQuestData.endlessDungeonMaxFloor < 0)
        {
            worldQuestData.historyMyBest.ArrivalFloor = -1;
        }
    }
    /// <summary>
    /// Mirrors the normal start for advent runs, with no tutorial or resume case.
    /// </summary>
    public static void updateOnline_DUNGEON_ADVENT_START(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_START_ADVENT_DUNGEON);
        response_WORLD_START_ADVENT_DUNGEON jot = new response_WORLD_START_ADVENT_DUNGEON(jsonobject);
        APIAgent.Instance.StartId = jot.startId;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonStartData = jot.CreateDungeonStartData();
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        UserMonster userMonster = masterDataManager.Instance.userMonster;
        userMonster.monsterPartyDefaultNo = userTemporary.m_nMonsterPartyDefaultNo;
        MonsterManager.CurrentMonsterPartyIDX = userTemporary.m_nMonsterPartyDefaultNo;
        CalcUser.SetCostMaxBonus(worldQuestData.dungeonStartData.AddFriendDeckCost);
    }
    /// <summary>
    /// Only clearType is read from the response. The handler clears StartId, fixes the album from
    /// the saved floor and runs EndBattleBackUp, without storing result data or rankings.
    /// </summary>
    public static void updateOnline_DUNGEON_ADVENT_RESULT(APIRequestResult result)
    {
        JSONObject response = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_END_ADVENT_DUNGEON);

        int clearType = response.GetInt("clearType");

        APIAgent.Instance.StartId = 0;
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        masterDataManager.Instance.userMonster.fixAlbumDataOnLocalForBattleResult(userTemporary.m_nWorldDungeonBattleFloorReached);

        masterDataManager.Instance.EndBattleBackUp();

        Debug.Log("@@@  updateOnline_DUNGEON_ADVENT_RESULT, end");
    }

    /// <summary>
    /// The guerrilla start response is parsed with the normal start parser, and the party and cost
    /// handling is the same as a normal start.
    /// </summary>
    public static void updateOnline_GUERRILLA_DUNGEON_START(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_START_GUERRILLA_DUNGEON);
        response_WORLD_START_DUNGEON jot = new response_WORLD_START_DUNGEON(jsonobject);
        APIAgent.Instance.StartId = jot.startId;
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonStartData = jot.CreateDungeonStartData();
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        UserMonster userMonster = masterDataManager.Instance.userMonster;
        userMonster.monsterPartyDefaultNo = userTemporary.m_nMonsterPartyDefaultNo;
        MonsterManager.CurrentMonsterPartyIDX = userTemporary.m_nMonsterPartyDefaultNo;
        CalcUser.SetCostMaxBonus(worldQuestData.dungeonStartData.AddFriendDeckCost);
    }
    /// <summary>
    /// Reuses the normal end-dungeon parser and the same star, area-clear, album, backup and
    /// tutorial steps as updateOnline_DUNGEON_RESULT.
    /// </summary>
    public static void updateOnline_GUERRILLA_DUNGEON_RESULT(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_END_GUERRILLA_DUNGEON);
        response_WORLD_END_DUNGEON response_WORLD_END_DUNGEON = new response_WORLD_END_DUNGEON(jsonobject);
        response_WORLD_GET_RANKING_LIST response_WORLD_GET_RANKING_LIST = new response_WORLD_GET_RANKING_LIST(jsonobject, "worldRankingList", "friendRankingList");
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dungeonResultData = response_WORLD_END_DUNGEON.CreateDungeonResultData();
        worldQuestData.rankingListItemsForAllForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForAll();
        worldQuestData.rankingListItemsForFriendForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemsForFriend();
        worldQuestData.playerRankForAllForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForAll();
        worldQuestData.playerRrankForFriendForResult = response_WORLD_GET_RANKING_LIST.CreateDungeonRankingListItemForMineForFriend();
        if (worldQuestData.dungeonResultData.StarCollection.IsValid)
        {
            masterDataManager.Instance.userEtcData.AddPresentNum(worldQuestData.dungeonResultData.StarCollection.Rewards.Length);
        }
        if ((int)worldQuestData.dungeonResultData.ClearType >= 3)
        {
            masterDataManager.Instance.IsAreaCleared = true;
        }

        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        masterDataManager.Instance.userMonster.fixAlbumDataOnLocalForBattleResult(userTemporary.m_nWorldDungeonBattleFloorReached);
        masterDataManager.Instance.worldQuestData.FixForAreaClearScreen();

        masterDataManager.Instance.EndBattleBackUp();
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            APIAccessForTutorial.updateOnline_END(result);
        }
    }
    /// <summary>
    /// Dispatches on the current game mode. Endless mode goes to the endless start handler, and
    /// every other mode goes to the normal one; both read WORLD_RESUME_DUNGEON because resume is
    /// true.
    /// </summary>
    public static void updateOnline_DUNGEON_RESUME(APIRequestResult result)
    {
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_ENDLESS)
        {
            updateOnline_ENDLESS_DUNGEON_START(result, true);
        }
        else
        {
            updateOnline_DUNGEON_START(result, true);
        }
    }
    /// <summary>
    /// A missing response logs a warning and leaves multiInfo unchanged.
    /// </summary>
    public static void updateOnline_GET_MULTI_INFO(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_GET_MULTI_INFO);
        if (jsonobject == null)
        {
            Debug.LogWarning("json is null");
            return;
        }
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        response_WORLD_GET_MULTI_INFO response_WORLD_GET_MULTI_INFO = new response_WORLD_GET_MULTI_INFO(jsonobject);
        worldQuestData.multiInfo = response_WORLD_GET_MULTI_INFO.Create();
    }
    /// <summary>
    /// Reads the start data nested under worldStartInfo and rebuilds the multiplayer user list.
    /// </summary>
    public static void updateOnline_START_MULTI_DUNGEON(APIRequestResult result)
    {
        JSONObject jsonobject = result.GetActivityResponse(APIRequest.REQUEST_ID.WORLD_START_MULTI_DUNGEON);
        if (jsonobject == null)
        {
            Debug.LogWarning("json is null");
            return;
        }
        response_WORLD_START_DUNGEON response_WORLD_START_DUNGEON = new response_WORLD_START_DUNGEON(jsonobject.GetJSONObject("worldStartInfo"));
        masterDataManager.Instance.worldQuestData.dungeonStartData = response_WORLD_START_DUNGEON.CreateDungeonStartData();
        System.Collections.Generic.List<APISocketMultiUser> multiUsers = new System.Collections.Generic.List<APISocketMultiUser>();
        // The user list is filled only when multiPlayInfo has a userList that is an array; in
        // every other case multiUserList becomes an empty list, never null.
        if (jsonobject.HasField("multiPlayInfo"))
        {
            JSONObject multiPlayInfo = jsonobject.GetJSONObject("multiPlayInfo");
            if (multiPlayInfo.HasField("userList"))
            {
                JSONObject userList = multiPlayInfo.GetJSONObject("userList");
                if (userList.IsArray)
                {
                    for (int i = 0; i < userList.Count; i++)
                    {
                        multiUsers.Add(new APISocketMultiUser(userList[i]));
                    }
                }
            }
        }
        masterDataManager.Instance.worldQuestData.multiUserList = multiUsers;
    }
    /// <summary>
    /// Stores the daily dungeon type, the user world list, the event id and the summon timing from
    /// the world status response.
    /// </summary>
    public static void updateOnline_COMMON_WORLD_GET_STATUS(APIRequestResult result)
    {
        JSONObject activityResponse = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STATUS);
        if (activityResponse == null)
        {
            return;
        }

        response_WORLD_GET_STATUS response_WORLD_GET_STATUS = new response_WORLD_GET_STATUS(activityResponse);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dailyDungeonType = (WorldQuestData.DAILY_DUNGEON_TYPE)response_WORLD_GET_STATUS.worldWeekDungeon;
        worldQuestData.userWorldDataList = response_WORLD_GET_STATUS.CreateUserWorldDataList();
        // The status list is also kept as beforeUserWorldDataList;
        // updateOnline_COMMON_WORLD_GET_DUNGEON_INFO resets userWorldDataList from it before
        // merging one world's data.
        worldQuestData.beforeUserWorldDataList = worldQuestData.userWorldDataList;
        worldQuestData.eventId = response_WORLD_GET_STATUS.worldEventId;
        worldQuestData.summonMonsterId = response_WORLD_GET_STATUS.summon.summonMonsterId;
        worldQuestData.summonOpenRemainingTime = response_WORLD_GET_STATUS.summon.openRemainingTime;
        worldQuestData.summonCloseRemainingTime = response_WORLD_GET_STATUS.summon.closeRemainingTime;
        // Time.time is recorded when the summon remaining times arrive, so their age can be
        // measured against it.
        worldQuestData.summonRemainingTimeGetTime = Time.time;
    }
    /// <summary>
    /// Stores star collection data, merges the current world's data into the user world list, and
    /// rebuilds the event high score list.
    /// </summary>
    public static void updateOnline_COMMON_WORLD_GET_DUNGEON_INFO(APIRequestResult result)
    {
        JSONObject activityResponse = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DUNGEON_INFO);
        if (activityResponse == null)
        {
            return;
        }
        UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
        response_WORLD_GET_DUNGEON_INFO response_WORLD_GET_DUNGEON_INFO = new response_WORLD_GET_DUNGEON_INFO(activityResponse);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.starCollectionData = response_WORLD_GET_DUNGEON_INFO.CreateStarCollectionData();

        // userWorldDataList is reset from the list saved by the status handler before the merge.
        // The world merged is userTemporary.m_nWorldId, set by setRequestOnline_GET_DUNGEON_INFO.
        worldQuestData.userWorldDataList = worldQuestData.beforeUserWorldDataList;
        worldQuestData.UpdateUserWorldData(response_WORLD_GET_DUNGEON_INFO.CreateUserWorldData(userTemporary.m_nWorldId));

        worldQuestData.showWorld03TowerFlag = response_WORLD_GET_DUNGEON_INFO.specialDungionOpenFlag;

        // The high score list is rebuilt from scratch with one starNum per dungeon, in response
        // order; updateOnline_EVENT_DUNGEON_RESULT later overwrites its entries by index.
        worldQuestData.eventHighScoreList = new System.Collections.Generic.List<int>();
        foreach (response_WORLD_GET_DUNGEON_INFO_ITEM current in response_WORLD_GET_DUNGEON_INFO.dungeons)
        {
            worldQuestData.eventHighScoreList.Add(current.starNum);
        }
    }
    /// <summary>
    /// Stores daily type, remaining time, evolution materials, summon dungeon data and advent
    /// stages.
    /// </summary>
    public static void updateOnline_COMMON_WORLD_GET_DAILY_DUNGEON_INFO(APIRequestResult result)
    {
        JSONObject activityResponse = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_WORLD_GET_DAILY_DUNGEON_INFO);
        if (activityResponse == null)
        {
            return;
        }
        response_WORLD_GET_DAILY_DUNGEON_INFO response_WORLD_GET_DAILY_DUNGEON_INFO = new response_WORLD_GET_DAILY_DUNGEON_INFO(activityResponse);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.dailyDungeonType = (WorldQuestData.DAILY_DUNGEON_TYPE)response_WORLD_GET_DAILY_DUNGEON_INFO.worldWeekDungeon;
        worldQuestData.remainingTime = response_WORLD_GET_DAILY_DUNGEON_INFO.remainingTime;
        // Time.time is recorded with remainingTime, in the same way as the summon times in the
        // status handler.
        worldQuestData.remainingTimeGetTime = Time.time;
        // The current userWorldDataList is passed to the response for the daily dungeons to be
        // applied to it.
        response_WORLD_GET_DAILY_DUNGEON_INFO.UpdateUserWorldDataListForDailyDungeon(worldQuestData.userWorldDataList);
        worldQuestData.dungeonEvolutionMaterials = response_WORLD_GET_DAILY_DUNGEON_INFO.CreateDungeonEvolutionMaterials();
        // summonDungeonInfos is what precheck_DUNGEON_ADVENT_START searches for FirstChallenge.
        worldQuestData.summonDungeonInfos = response_WORLD_GET_DAILY_DUNGEON_INFO.CreateSummonDungeonInfos();
        worldQuestData.worldWeekDungeonReal = response_WORLD_GET_DAILY_DUNGEON_INFO.worldWeekDungeonReal;
        worldQuestData.adventDungeonDatas = response_WORLD_GET_DAILY_DUNGEON_INFO.CreateStageDataForAdvent();
    }
    /// <summary>
    /// Applies event dungeon data to the world list and stores the event's rank, score, knockdown
    /// count and dungeon list.
    /// </summary>
    public static void updateOnline_COMMON_WORLD_GET_EVENT_DUNGEON_INFO(APIRequestResult result)
    {
        JSONObject activityResponse = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_WORLD_GET_EVENT_DUNGEON_INFO);
        if (activityResponse == null)
        {
            return;
        }

        response_WORLD_GET_EVENT_DUNGEON_INFO response_WORLD_GET_EVENT_DUNGEON_INFO = new response_WORLD_GET_EVENT_DUNGEON_INFO(activityResponse);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        // An eventId of 0 returns before anything is stored, so maintenance state and event fields
        // keep their previous values.
        if (response_WORLD_GET_EVENT_DUNGEON_INFO.eventId == 0)
        {
            return;
        }
        response_WORLD_GET_EVENT_DUNGEON_INFO.UpdateUserWorldDataListForEventDungeon(worldQuestData.userWorldDataList);
        worldQuestData.dungeonEvolutionMaterials = response_WORLD_GET_EVENT_DUNGEON_INFO.CreateDungeonEvolutionMaterials();

        // Maintenance needs a positive event id and isMaintenanceFlg equal to 1; the message is
        // stored either way.
        worldQuestData.IsEventMaintenance = (response_WORLD_GET_EVENT_DUNGEON_INFO.eventId > 0 && response_WORLD_GET_EVENT_DUNGEON_INFO.isMaintenanceFlg == 1) ? true : false;
        worldQuestData.MaintenanceString = response_WORLD_GET_EVENT_DUNGEON_INFO.maintenanceMsg;

        response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON dungeon = response_WORLD_GET_EVENT_DUNGEON_INFO.GetDungeon();
        // With no dungeon in the response, the handler stops after the maintenance fields, leaving
        // stage, rank, score and the dungeon list unchanged.
        if (dungeon == null)
        {
            return;
        }
        worldQuestData.eventStageId = dungeon.GetStageId();
        worldQuestData.eventRank = dungeon.GetRank();
        worldQuestData.eventKnockdownRank = dungeon.GetKnockdownRank();
        worldQuestData.eventTotalScore = dungeon.GetScore();
        worldQuestData.IsClearSpecialBoss = (dungeon.intrusionFlg == 1) ? true : false;
        worldQuestData.eventBossSubdueNumber = dungeon.GetKnockdownTotalCount();
        int[] dungeonList = dungeon.GetDungeonList();
        // eventDungeonList is replaced with a new list holding the ids in response order.
        worldQuestData.eventDungeonList = new System.Collections.Generic.List<int>();
        for (int i = 0; i < dungeonList.Length; i++)
        {
            int dungeonId = dungeonList[i];
            worldQuestData.eventDungeonList.Add(dungeonId);
        }
    }
    /// <summary>
    /// Stores the endless best floor, rank, friend history, dungeon info and top layer count.
    /// </summary>
    public static void updateOnline_COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO(APIRequestResult result)
    {
        JSONObject activityResponse = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO);
        if (activityResponse == null)
        {
            return;
        }
        response_WORLD_GET_ENDLESS_DUNGEON_INFO response_WORLD_GET_ENDLESS_DUNGEON_INFO = new response_WORLD_GET_ENDLESS_DUNGEON_INFO(activityResponse);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        // endlessDungeonMaxFloor comes from the response's score field;
        // updateOnline_GET_ENDLESS_HISTORY_LIST treats a value below 0 as having no best floor.
        worldQuestData.endlessDungeonMaxFloor = response_WORLD_GET_ENDLESS_DUNGEON_INFO.score;
        worldQuestData.endlessDungeonRank = response_WORLD_GET_ENDLESS_DUNGEON_INFO.rank;
        worldQuestData.endlessDungeonFriendHistory = response_WORLD_GET_ENDLESS_DUNGEON_INFO.GetFriendHistory();
        worldQuestData.endlessDungeonInfo = response_WORLD_GET_ENDLESS_DUNGEON_INFO.GetDungeonInfo();
        worldQuestData.endlessDungeonWorldTopLayerNum = response_WORLD_GET_ENDLESS_DUNGEON_INFO.worldTopLayerNum;
    }
    /// <summary>
    /// Replaces the star reward list; this is the list updateOnline_RECIEVE_STAR_REWARD later
    /// updates by tier.
    /// </summary>
    public static void updateOnline_COMMON_WORLD_GET_STAR_REWARD_LIST(APIRequestResult result)
    {
        JSONObject activityResponse = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STAR_REWARD_LIST);
        if (activityResponse == null)
        {
            return;
        }
        response_WORLD_GET_STAR_REWARD_LIST response_WORLD_GET_STAR_REWARD_LIST = new response_WORLD_GET_STAR_REWARD_LIST(activityResponse);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.starRewardListItems = response_WORLD_GET_STAR_REWARD_LIST.CreateStarRewardListItems();
    }
    /// <summary>
    /// Exposes EVENT_DUNGEON_WORLD_ID (4) for callers outside this class.
    /// </summary>
    public static int getEventDungeonWorldId()
    {
        return EVENT_DUNGEON_WORLD_ID;
    }
    /// <summary>
    /// Replaces guerrillaDungeonInfo, the array whose HasArrive flags
    /// setRequestOnline_DUNGEON_RESULT sets after a clear.
    /// </summary>
    public static void updateOnline_COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO(APIRequestResult result)
    {
        JSONObject activityResponse = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO);
        if (activityResponse == null)
        {
            return;
        }
        response_WORLD_GET_GUERRILLA_DUNGEON_INFO response_WORLD_GET_GUERRILLA_DUNGEON_INFO = new response_WORLD_GET_GUERRILLA_DUNGEON_INFO(activityResponse);
        WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
        worldQuestData.guerrillaDungeonInfo = response_WORLD_GET_GUERRILLA_DUNGEON_INFO.CreateGuerrillaDungeonInfo();
    }
}
