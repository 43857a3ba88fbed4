/*
 * Parses the league header response: open status and schedule text, rank and league points, battle
 * point (BP) values, the latest rank info and the count of new defense history entries.
 * CreateColosseumLeagueHeader returns a ColosseumLeagueHeader, but it also writes the BP values
 * and the new defense count into the shared colosseumQuestData held by masterDataManager.Instance.
 * Calling it therefore changes shared state as well as building a result. Missing openInfo,
 * battlePointInfo or nextRewardInfo blocks leave their fields at default values, which are then
 * passed on unchanged.
 */
using UnityEngine;

public class response_COLOSSEUM_LEAGUE_HEADER : responseBase
{
    public int openStatus;

    public string message;

    public string openTime;

    public int rank;

    public int sumWinLeaguePoint;

    public int leaguePoint;

    public int needWinLeaguePoint;

    public int remainingTime;

    public float remainingTimeGetTime;

    public int BpMax;

    public int Bp;

    public int recoveryTime;

    public int remainingRecoveryTime;

    public int attackWinCount;

    public int attackLoseCount;

    public response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO rankInfo;

    public int newDefenseHistoryCount;

    public response_COLOSSEUM_LEAGUE_HEADER(JSONObject json)
    {
        JSONObject openInfoJson = json.GetJSONObject("openInfo");
        // An absent or empty openInfo leaves openStatus at 0, message and openTime null, and
        // remainingTime 0.
        if (openInfoJson != null && openInfoJson.Count > 0)
        {
            this.openStatus = openInfoJson.GetInt("status");
            this.message = openInfoJson.GetString("message");
            this.remainingTime = openInfoJson.GetInt("remainSecond");
            // openTime depends on the status and the remaining seconds. Status 2 with time left
            // joins startTime and endTime with the separator, so S and E give S〜E. Status 1 with
            // time left gives startTime followed by the separator alone. Every other case,
            // including remainSecond of 0 or less, gets the fixed placeholder text.
            if (this.openStatus == 2)
            {
                if (this.remainingTime > 0)
                {
                    string startTime = openInfoJson.GetString("startTime");
                    string endTime = openInfoJson.GetString("endTime");
                    this.openTime = startTime + "〜" + endTime;
                }
                else
                {
                    this.openTime = "準備中";
                }
            }
            else if (this.openStatus == 1)
            {
                if (this.remainingTime > 0)
                {
                    string startTime = openInfoJson.GetString("startTime");
                    this.openTime = startTime + "〜";
                }
                else
                {
                    this.openTime = "準備中";
                }
            }
            else
            {
                this.openTime = "準備中";
            }
        }
        this.rank = json.GetInt("rank");
        this.leaguePoint = json.GetInt("leaguePoint");
        this.sumWinLeaguePoint = json.GetInt("sumWinLeaguePoint");
        // Stores Unity's Time.time at the moment of parsing; it is kept next to remainingTime and
        // passed on as RemainingTimeGetTime.
        this.remainingTimeGetTime = Time.time;
        this.attackWinCount = json.GetInt("attackWinCount");
        this.attackLoseCount = json.GetInt("attackLoseCount");
        JSONObject battlePointInfoJson = json.GetJSONObject("battlePointInfo");
        if (battlePointInfoJson != null && battlePointInfoJson.Count > 0)
        {
            this.BpMax = battlePointInfoJson.GetInt("max");
            this.Bp = battlePointInfoJson.GetInt("current");
            this.recoveryTime = battlePointInfoJson.GetInt("recoveryTime");
            this.remainingRecoveryTime = battlePointInfoJson.GetInt("remainingRecoveryTime");
        }
        JSONObject nextRewardInfoJson = json.GetJSONObject("nextRewardInfo");
        if (nextRewardInfoJson != null && nextRewardInfoJson.Count > 0)
        {
            this.needWinLeaguePoint = nextRewardInfoJson.GetInt("needWinLeaguePoint");
        }
        JSONObject rankInfoJson = json.GetJSONObject("rankInfo");
        // rankInfo is never null: without a latest field, a default instance is used, and its
        // IsReleased is false.
        if (rankInfoJson != null && rankInfoJson.HasField("latest"))
        {
            this.rankInfo = new response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO(rankInfoJson);
        }
        else
        {
            this.rankInfo = new response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO();
        }
        this.newDefenseHistoryCount = json.GetInt("newDefenseHistoryCount");
    }

    public ColosseumLeagueHeader CreateColosseumLeagueHeader()
    {
        ColosseumLeagueHeader colosseumLeagueHeader = new ColosseumLeagueHeader();
        colosseumLeagueHeader.Rank = this.rank;
        colosseumLeagueHeader.SumWinLeaguePoint = this.sumWinLeaguePoint;
        colosseumLeagueHeader.LeaguePoint = this.leaguePoint;
        colosseumLeagueHeader.NeedWinLeaguePoint = this.needWinLeaguePoint;
        colosseumLeagueHeader.RemainingTime = this.remainingTime;
        colosseumLeagueHeader.RemainingTimeGetTime = this.remainingTimeGetTime;
        // openStatus is cast to OPEN_STATUS as is, so the server's numbers must match that enum's
        // values.
        colosseumLeagueHeader.OpenStatus = (ColosseumLeagueHeader.OPEN_STATUS)this.openStatus;
        colosseumLeagueHeader.Message = this.message;
        colosseumLeagueHeader.OpenTime = this.openTime;
        colosseumLeagueHeader.RankInfo = this.rankInfo.Create();
        colosseumLeagueHeader.AttackWinCount = this.attackWinCount;
        colosseumLeagueHeader.AttackLoseCount = this.attackLoseCount;
        // From here on the method writes into shared quest data. Each call overwrites leagueBp and
        // the new defense count with this response's values, writing zeros when battlePointInfo
        // was absent.
        ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
        colosseumQuestData.leagueBp.BpMax = this.BpMax;
        colosseumQuestData.leagueBp.Bp = this.Bp;
        colosseumQuestData.leagueBp.RecoveryTime = this.recoveryTime;
        colosseumQuestData.leagueBp.RecoveryBpSec = this.remainingRecoveryTime;
        // This call runs after all four BP fields are assigned, so anything it computes from them
        // sees this response's values.
        colosseumQuestData.leagueBp.FixTimeForBpRecovery();
        colosseumQuestData.SetNewDefenseNum(this.newDefenseHistoryCount);
        return colosseumLeagueHeader;
    }
}
