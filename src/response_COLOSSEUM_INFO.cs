/// <summary>
/// Parses the colosseum info response into disabled action and auto skill ids, league point
/// thresholds, and an optional notification block holding win/lose counts and a defense history
/// list. CreateColosseumInfo then copies all of this into a ColosseumInfo. The defense history is
/// parsed as non-attack entries, and it is built only when the list passes the battleStatus array
/// check.
/// </summary>
public class response_COLOSSEUM_INFO : responseBase
{
    public int[] invalidActionSkillIds;

    public int[] invalidAutoSkillIds;

    public int[] nextNeedLeaguePoints;

    public response_COLOSSEUM_LEAGUE_HISTORY unknownLeagueHistoryDefence;

    public int winCount;

    public int loseCount;

    public response_COLOSSEUM_INFO(JSONObject json)
    {
        this.invalidActionSkillIds = json.GetIntArray("invalidActionSkillIds");
        this.invalidAutoSkillIds = json.GetIntArray("invalidAutoSkillIds");
        this.nextNeedLeaguePoints = json.GetIntArray("nextNeedLeaguePoints");
        JSONObject notificationInfoJson = json.GetJSONObject("notificationInfo");
        // Without notificationInfo, winCount and loseCount keep their default of 0 and no defense
        // history is built.
        if (notificationInfoJson != null)
        {
            this.winCount = notificationInfoJson.GetInt("winCount");
            this.loseCount = notificationInfoJson.GetInt("loseCount");
            JSONObject defenseHistoryJson = notificationInfoJson.GetJSONObject("defenseHistoryList");
            if (defenseHistoryJson.IsProperArray("battleStatus"))
            {
                this.unknownLeagueHistoryDefence = new response_COLOSSEUM_LEAGUE_HISTORY(defenseHistoryJson, false);
            }
        }
    }

    public ColosseumInfo CreateColosseumInfo()
    {
        ColosseumInfo colosseumInfo = new ColosseumInfo();
        colosseumInfo.InvalidActionSkillIds = this.invalidActionSkillIds;
        colosseumInfo.InvalidAutoSkillIds = this.invalidAutoSkillIds;
        // When no defense history was parsed, History is left as ColosseumInfo set it, while the
        // win and lose counts below are still written.
        if (this.unknownLeagueHistoryDefence != null)
        {
            colosseumInfo.UnknownLeagueHistoryDefense.History = this.unknownLeagueHistoryDefence.CreateColosseumLeagueHistory();
        }
        colosseumInfo.UnknownLeagueHistoryDefense.WinCount = this.winCount;
        colosseumInfo.UnknownLeagueHistoryDefense.LoseCount = this.loseCount;
        colosseumInfo.NextNeedLeaguePoints = this.nextNeedLeaguePoints;
        return colosseumInfo;
    }
}
