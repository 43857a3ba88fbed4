/// <summary>
/// Holds the user id, position and two auto-skill ids of one turn-end auto-skill entry, read from
/// JSON or set to zero, and Create copies them field for field into a
/// ColosseumLeagueBattleDetailTurnEndAutoSkill.
/// </summary>
public class response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL : responseBase
{
    private int user_id;

    private int auto_skill_id;

    private int auto_skill_id2;

    private int position;

    public response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL(JSONObject json)
    {
        this.user_id = json.GetInt("userId");
        this.auto_skill_id = json.GetInt("autoSkillId");
        this.auto_skill_id2 = json.GetInt("autoSkillId2");
        this.position = json.GetInt("position");
    }

    /// <summary>
    /// In this fallback, Create returns an entry whose user id, both skill ids and position are all
    /// 0.
    /// </summary>
    public response_BATTLE_DETAIL_TURN_END_USER_AUTO_SKILL()
    {
        this.user_id = 0;
        this.auto_skill_id = 0;
        this.auto_skill_id2 = 0;
        this.position = 0;
    }

    public ColosseumLeagueBattleDetailTurnEndAutoSkill Create()
    {
        return new ColosseumLeagueBattleDetailTurnEndAutoSkill
        {
            UserId = this.user_id,
            AutoSkillId = this.auto_skill_id,
            AutoSkillId2 = this.auto_skill_id2,
            Position = this.position
        };
    }
}
