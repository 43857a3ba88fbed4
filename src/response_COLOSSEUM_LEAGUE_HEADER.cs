using UnityEngine;

/// <summary>
/// League header. Create also writes the battle-point state and the unseen-defence count into the
/// shared colosseumQuestData.
/// </summary>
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
        JSONObject jSONObject = json.GetJSONObject("openInfo");
        // Without openInfo, openTime stays null and status and remaining time stay 0.
        if (jSONObject != null && jSONObject.Count > 0)
        {
            this.openStatus = jSONObject.GetInt("status");
            this.message = jSONObject.GetString("message");
            this.remainingTime = jSONObject.GetInt("remainSecond");
            // Status 2 with time left shows "start〜end". Status 1 with time left shows only
            // "start〜". Any other case shows the placeholder text.
            if (this.openStatus == 2)
            {
                if (this.remainingTime > 0)
                {
                    string startTime = jSONObject.GetString("startTime");
                    string endTime = jSONObject.GetString("endTime");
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
                    string startTime2 = jSONObject.GetString("startTime");
                    this.openTime = startTime2 + "〜";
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
        // Stamps when remainingTime was read, so the elapsed time can later be measured against
        // Time.time.
        this.remainingTimeGetTime = Time.time;
        this.attackWinCount = json.GetInt("attackWinCount");
        this.attackLoseCount = json.GetInt("attackLoseCount");
        JSONObject jSONObject2 = json.GetJSONObject("battlePointInfo");
        // With no battlePointInfo, every BP field stays 0, and those zeros are still written to
        // the shared state.
        if (jSONObject2 != null && jSONObject2.Count > 0)
        {
            this.BpMax = jSONObject2.GetInt("max");
            this.Bp = jSONObject2.GetInt("current");
            this.recoveryTime = jSONObject2.GetInt("recoveryTime");
            this.remainingRecoveryTime = jSONObject2.GetInt("remainingRecoveryTime");
        }
        JSONObject jSONObject3 = json.GetJSONObject("nextRewardInfo");
        if (jSONObject3 != null && jSONObject3.Count > 0)
        {
            this.needWinLeaguePoint = jSONObject3.GetInt("needWinLeaguePoint");
        }
        JSONObject jSONObject4 = json.GetJSONObject("rankInfo");
        // Rank info counts as released only when a "latest" field is present.
        if (jSONObject4 != null && jSONObject4.HasField("latest"))
        {
            this.rankInfo = new response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO(jSONObject4);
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
        colosseumLeagueHeader.OpenStatus = (ColosseumLeagueHeader.OPEN_STATUS)this.openStatus;
        colosseumLeagueHeader.Message = this.message;
        colosseumLeagueHeader.OpenTime = this.openTime;
        colosseumLeagueHeader.RankInfo = this.rankInfo.Create();
        colosseumLeagueHeader.AttackWinCount = this.attackWinCount;
        colosseumLeagueHeader.AttackLoseCount = this.attackLoseCount;
        // This changes global state, so building a header more than once rewrites the BP values
        // each time.
        ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
        colosseumQuestData.leagueBp.BpMax = this.BpMax;
        colosseumQuestData.leagueBp.Bp = this.Bp;
        colosseumQuestData.leagueBp.RecoveryTime = this.recoveryTime;
        colosseumQuestData.leagueBp.RecoveryBpSec = this.remainingRecoveryTime;
        // Called after all four BP fields are set, so the recovery fix-up sees the new values.
        colosseumQuestData.leagueBp.FixTimeForBpRecovery();
        colosseumQuestData.SetNewDefenseNum(this.newDefenseHistoryCount);
        return colosseumLeagueHeader;
    }
}
