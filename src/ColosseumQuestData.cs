/*
 * Holds the client-side colosseum state: general info, league data and rankings, PvP results and
 * history, a friend search list and the shake-friend status. The constructor gives most members a
 * fresh instance and every array it builds a length, so callers can read those members without
 * null checks until they are replaced. The ranking array and its names array each have one slot
 * per RANKING_TYPE value below MAX. A separate counter tracks new defense history entries through
 * set, get and clear calls.
 */
using System.Collections.Generic;

/// <summary>
/// Most members are public fields that other code writes directly; only the defense count and the
/// shake-friend state sit behind methods or properties.
/// </summary>
public class ColosseumQuestData
{
    public enum SHAKE_FRIEND_STATUS
    {
        INVALID = 0,
        WAIT,
        SUCCESS,
    }


    public enum RANKING_TYPE
    {
        CURRENT = 0,
        LATEST,
        MAX
    }

    /// <summary>
    /// Equals 2, one per ranking kind (CURRENT and LATEST); it sizes both leagueRankings and
    /// leagueRankingNames.
    /// </summary>
    const int RANKING_TYPE_MAX = (int)RANKING_TYPE.MAX;

    public enum LEAGUE_RANK
    {
        RANK_1 = 0,
        RANK_2,
        RANK_3,
        RANK_4,
        RANK_5,
        RANK_6,
        RANK_7,
        RANK_8,
        RANK_9,
        RANK_10,
        RANK_11,
        RANK_12,
        RANK_13,
        RANK_14,
        RANK_15,
        RANK_16,
        RANK_17,
        RANK_18,
        RANK_19,
    }




    //! 戦闘結果
    public enum MATCH_RESULT
    {
        LOSE = 0,   //!負け
        WIN = 1,   //!勝利
        DRAW = 2,   //!引き分け
        /// <summary>
        /// Values are fixed explicitly, so stored or compared integers keep their meaning.
        /// </summary>
        SHIELD = 3, //!防御された	
    }
    //コロシアム情報
    public ColosseumInfo info;

    public ColosseumLeagueInfo leagueInfo;                                  //リーグ情報
    public ColosseumLeagueSearchResult leagueSearchResult;                  //リーグ対戦マッチング検索結果
    public ColosseumLeagueOpponent leagueOpponent;                          //対戦相手から取得
    public ColosseumLeagueSummaryHistory leagueSummaryHistory;              //リーグ結果サマリー
    public ColosseumLeagueHistoryItem leagueHistory;                        //リーグ戦の履歴から取得
    public ColosseumLeagueBattleDetail leagueBattleReplay;                  //リーグ個別対戦履歴から取得
    public ColosseumLeagueBattleResult leagueBattleResult;                  //リーグ対戦結果から取得
    public ColosseumLeagueRanking[] leagueRankings;  //!ランキング
    public ColosseumLeagueRankingDeck leagueRankingDeck;                      //リーグリランク詳細
    public string[] leagueRankingNames;                                 //リーグランキングリランク名=称
    public ColosseumBp leagueBp;                                            //ランク更新時に取得
    public ColosseumLeaguePromotionLimit leaguePromitionLimit;                //昇格可能期限

    public ColosseumLeagueRankingListItem[] leagueRankingListItems;
    public ColosseumLeagueRankingListItem leaguePlayerRanking;		// プレイヤランキング

    public ColosseumPvpInfo pvpInfo;
    public ColosseumPvpBattleResult pvpBattleResult;
    public ColosseumPvpHistoryRecent pvpHistoryRecent;
    public ColosseumPvpHistoryPlayer pvpHistoryPlayer;

    //対戦履歴
    public ColosseumLeagueHeader leagueHeader = new ColosseumLeagueHeader();

	public int		matchingId;

    public int userId;
    private int newDefenseHistoryCount;
	
    public ColosseumQuestData()
    {
        matchingId = 0;

        info = new ColosseumInfo();

        leagueInfo = new ColosseumLeagueInfo();
        leagueSearchResult = new ColosseumLeagueSearchResult();
        leagueOpponent = new ColosseumLeagueOpponent();
        leagueSummaryHistory = new ColosseumLeagueSummaryHistory();
        leagueHistory = new ColosseumLeagueHistoryItem();
        leagueBattleReplay = new ColosseumLeagueBattleDetail();
        leagueBattleResult = new ColosseumLeagueBattleResult();
        leagueBp = new ColosseumBp();
        leaguePromitionLimit = new ColosseumLeaguePromotionLimit();

        // Starts as an empty array; the player's own entry is held separately in
        // leaguePlayerRanking.
        leagueRankingListItems = new ColosseumLeagueRankingListItem[0];
        leaguePlayerRanking = new ColosseumLeagueRankingListItem();

        pvpInfo = new ColosseumPvpInfo();
        pvpBattleResult = new ColosseumPvpBattleResult();
        pvpHistoryRecent = new ColosseumPvpHistoryRecent();
        pvpHistoryPlayer = new ColosseumPvpHistoryPlayer();

        searchResultList = new List<userFriendData>();

        // ランキング
        leagueRankings = new ColosseumLeagueRanking[RANKING_TYPE_MAX];
        // Each slot gets its own instance, so the CURRENT and LATEST rankings never share one
        // object.
        for (int i = 0; i < leagueRankings.Length; i++)
        {
            leagueRankings[i] = new ColosseumLeagueRanking();
        }

	    // ランキングリランク名称
	    leagueRankingNames = new string[RANKING_TYPE_MAX];
		// One empty name per ranking slot, matched to leagueRankings by index.
		for (int i=0; i<leagueRankingNames.Length; i++)
		{
			leagueRankingNames[i] = string.Empty;
		}
    }

    public void SetNewDefenseNum(int _newDefenseHistoryCount)
    {
        newDefenseHistoryCount = _newDefenseHistoryCount;
    }

    public int GetNewDefenseNum()
    {
        return newDefenseHistoryCount;
    }

    public void ClearNewDefenseNum()
    {
        // Resets to zero, the value GetNewDefenseNum then reports until SetNewDefenseNum is
        // called.
        newDefenseHistoryCount = 0;
    }

    public List<userFriendData> searchResultList;

    public void clearSearchResultList()
    {
        searchResultList.Clear();
    }

    public void addSearchResult(userFriendData _data)
    {
        searchResultList.Add(_data);
    }

    public int getSearchResultNum()
    {
        return searchResultList.Count;
    }

    /// <summary>
    /// Linear search by UserId. With duplicate ids the first match is returned; with no match the
    /// result is null.
    /// </summary>
    public userFriendData getSearchResult(int _id)
    {
        for (int i = 0; i < searchResultList.Count; i++)
        {
            if (searchResultList[i].UserId == _id)
            {
                return searchResultList[i];
            }
        }
        return null;
    }

    //!シェイクフレンドステータス
    bool isInvitationFlag;
    SHAKE_FRIEND_STATUS shakeFriendStatus;
    /// <summary>
    /// Neither backing field is set in the constructor, so they start at the language defaults,
    /// false and INVALID (0).
    /// </summary>
    public bool IsInvitationFlag
    {
        get { return this.isInvitationFlag; }
        set { this.isInvitationFlag = value; }
    }
    public SHAKE_FRIEND_STATUS ShakeFriendStatus
    {
        get { return this.shakeFriendStatus; }
        set { this.shakeFriendStatus = value; }
    }


    public void debugSearchResultListLog()
        {
        }
}
