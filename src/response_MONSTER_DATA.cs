/// <summary>
/// 所持モンスターの基本パラメータ
/// </summary>
public class response_MONSTER_DATA : responseBase
{
    public int user_monster_id;
    public int monster_id;
    public int level;
    public int level_limit_plus;
    public int ex;
    public int action_skill_id;
    public int is_favorite_flag = 0;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="json"></param>
    public response_MONSTER_DATA(JSONObject json)
    {
        // The presence of userMonsterId gates all seven reads; a null or key-less object leaves
        // every field 0, including is_favorite_flag.
        if (json != null && json.HasField("userMonsterId"))
        {
            this.user_monster_id = json.GetInt("userMonsterId");
            // JSON keys are camelCase and differ from the fields: "ex" fills ex and
            // "isFavoriteFlg" fills is_favorite_flag.
            this.monster_id = json.GetInt("monsterId");
            this.level = json.GetInt("level");
            this.level_limit_plus = json.GetInt("levelLimitPlus");
            this.ex = json.GetInt("ex");
            this.action_skill_id = json.GetInt("actionSkillId");
            this.is_favorite_flag = json.GetInt("isFavoriteFlg");
        }
    }

    /// <summary>
    /// モンスター情報の生成
    /// </summary>
    /// <returns></returns>
    public userMonsterData CreateUserMonsterData()
    {
        // One-to-one copy into a new userMonsterData; ex becomes Exp, the only rename besides
        // casing.
        userMonsterData monsterData = new userMonsterData();

        monsterData.UserMonsterId    = this.user_monster_id;
        monsterData.MonsterId        = this.monster_id;
        monsterData.Level            = this.level;
        monsterData.LevelLimitPlus   = this.level_limit_plus;
        monsterData.Exp              = this.ex;
        monsterData.ActionSkillId    = this.action_skill_id;
        monsterData.IsFavoriteFlag   = this.is_favorite_flag;
        return monsterData;
    }
}
/// <summary>
/// 他プレイヤーの所持モンスターの基本パラメータ
/// </summary>
public class response_OTHER_MONSTER_DATA : responseBase
{
    public int monster_id;
    public int level;
    public int level_limit_plus;
    public int action_skill_id;

    /// <summary>
    /// Leaves every field 0, the same state the JSON constructor leaves when monsterId is absent.
    /// </summary>
    public response_OTHER_MONSTER_DATA()
    {
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="json"></param>
    public response_OTHER_MONSTER_DATA(JSONObject json)
    {
        // Only monsterId is tested; once it exists the other three keys are read without their own
        // checks.
        if (json != null && json.HasField("monsterId"))
        {
            this.monster_id = json.GetInt("monsterId");
            this.level = json.GetInt("level");
            this.level_limit_plus = json.GetInt("levelLimitPlus");
            this.action_skill_id = json.GetInt("actionSkillId");
        }
    }

    /// <summary>
    /// モンスター情報の生成
    /// </summary>
    /// <returns></returns>
    public userMonsterData CreateUserMonsterData()
    {
        // This response has no owning-instance ID, so UserMonsterId is set to 0; Exp and
        // IsFavoriteFlag are not assigned and keep userMonsterData's own initial values.
        userMonsterData monsterData     = new userMonsterData();

        monsterData.UserMonsterId       = 0;
        monsterData.MonsterId           = this.monster_id;
        monsterData.Level               = this.level;
        monsterData.LevelLimitPlus      = this.level_limit_plus;
        monsterData.ActionSkillId       = this.action_skill_id;
        return monsterData;
    }
}
