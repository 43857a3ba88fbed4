/// <summary>
/// Reads one user-side turn-end entry (HP before and after, skill charge time, position, user id)
/// from JSON, or sets every field to zero, and Create copies the entry into a
/// ColosseumLeagueBattleDetailTurnEndMonster.
/// </summary>
public class response_BATTLE_DETAIL_TURN_END_USER : responseBase
{
    private int action_skill_charge_time;

    private int after_hp;

    private int before_hp;

    private int position;

    private int user_id;

    public response_BATTLE_DETAIL_TURN_END_USER(JSONObject json)
    {
        this.action_skill_charge_time = json.GetInt("actionSkillChargeTime");
        this.after_hp = json.GetInt("afterHp");
        this.before_hp = json.GetInt("beforeHp");
        this.position = json.GetInt("position");
        this.user_id = json.GetInt("userId");
    }

    /// <summary>
    /// With every field at zero, Create yields an entry with zero HP before and after and user id
    /// 0.
    /// </summary>
    public response_BATTLE_DETAIL_TURN_END_USER()
    {
        this.action_skill_charge_time = 0;
        this.after_hp = 0;
        this.before_hp = 0;
        this.position = 0;
        this.user_id = 0;
    }

    /// <summary>
    /// The charge time is passed on as RestTurn and the position as MonsterIndex; the HP and user
    /// id fields keep their meaning under the new names.
    /// </summary>
    public ColosseumLeagueBattleDetailTurnEndMonster Create()
    {
        return new ColosseumLeagueBattleDetailTurnEndMonster
        {
            AfterHp = this.after_hp,
            BeforeHp = this.before_hp,
            RestTurn = this.action_skill_charge_time,
            UserId = this.user_id,
            MonsterIndex = this.position
        };
    }
}
