/// <summary>
/// パラメータ
/// </summary>
public class response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_SKILL : responseBase
{
	/// <summary>
	/// 敵AIスキルID
	/// </summary>
    public int    worldEnemyAiSkillId;
	/// <summary>
	/// 名前
	/// </summary>
    public string name;
	/// <summary>
	/// 説明
	/// </summary>
    public string description;
	/// <summary>
	/// スキル種類 1：攻撃力アップ、2：回復力アップ、3：軽減数アップ、4：左移動、5：右移動、6：上移動、7：下移動、8：盗む、9：スタンドバイ
	/// </summary>
    public int    type;
	/// <summary>
	/// 属性 0：なし、1：火、2：水、3：風、4：木、5：光、6：闇、7：炎、8：海、9：風雷、10：植物、11：暗黒、12：全属性
	/// </summary>
    public int    attribute;
    /// <summary>
    /// 種族 1：王、2：貴族、3：不死族、4：妖精、5：人間、6：まもの、7：それ以外、8：全種族
    /// </summary>
    public int    tribe;
	/// <summary>
	/// 対象 1：1体、2：全体、3：1モーション、4：2モーション
	/// </summary>
    public int    target;
	/// <summary>
	/// 対象数（最小）
	/// </summary>
    public int    targetNumMin;
	/// <summary>
	/// 対象数（最大）
	/// </summary>
    public int    targetNumMax;
	/// <summary>
	/// モーション数（最小）
	/// </summary>
    public int    motionCountMin;
	/// <summary>
	/// モーション数（最大）
	/// </summary>
    public int    motionCountMax;
	/// <summary>
	/// 効果時間（最小）
	/// </summary>
    public int    effectiveTimeMin;
	/// <summary>
	/// 効果時間（最大）
	/// </summary>
    public int    effectiveTimeMax;
	/// <summary>
	/// 数値（最小）
	/// </summary>
    public int    pointMin;
	/// <summary>
	/// 数値（最大）
	/// </summary>
    public int    pointMax;
	/// <summary>
	/// パズル移動前のピース
	/// </summary>
    public int    puzzlePieceBefore;
	/// <summary>
	/// パズル移動後のピース
	/// </summary>
    public int    puzzlePieceAfter;
	/// <summary>
	/// フィールドに表示するか
	/// </summary>
    public int    viewFlg;
	/// <summary>
	/// 詳細情報を表示するか
	/// </summary>
    public int    detailViewFlg;

    /// <summary>
    /// Reads all nineteen fields unconditionally, with no null or HasField check, so callers must
    /// pass a real skill object; each key matches its field name exactly.
    /// </summary>
    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_SKILL(JSONObject json)
    {
        // The same key carried by the pattern entries in
        // response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN.
        this.worldEnemyAiSkillId = json.GetInt("worldEnemyAiSkillId");
        this.name = json.GetString("name");
        this.description = json.GetString("description");
        // type, attribute, tribe and target stay raw ints; the codes listed on the fields are not
        // checked, so an attribute of 13 passes through unchanged.
        this.type = json.GetInt("type");
        this.attribute = json.GetInt("attribute");
        this.tribe = json.GetInt("tribe");
        this.target = json.GetInt("target");
        // Each min/max pair is read separately with no check that min is at most max; a reversed
        // pair such as 5 and 2 is kept as sent.
        this.targetNumMin = json.GetInt("targetNumMin");
        this.targetNumMax = json.GetInt("targetNumMax");
        this.motionCountMin = json.GetInt("motionCountMin");
        this.motionCountMax = json.GetInt("motionCountMax");
        this.effectiveTimeMin = json.GetInt("effectiveTimeMin");
        this.effectiveTimeMax = json.GetInt("effectiveTimeMax");
        this.pointMin = json.GetInt("pointMin");
        this.pointMax = json.GetInt("pointMax");
        this.puzzlePieceBefore = json.GetInt("puzzlePieceBefore");
        this.puzzlePieceAfter = json.GetInt("puzzlePieceAfter");
        // Both flags stay ints rather than bool, so any value the server sends, not only 0 or 1,
        // is kept.
        this.viewFlg = json.GetInt("viewFlg");
        this.detailViewFlg = json.GetInt("detailViewFlg");
    }

    /// <summary>
    /// DungeonFloorMonsterAISkillデータの作成
    /// </summary>
    /// <returns>ダンジョンフロアモンスターAISkillクラスのインスタンス</returns>
    public DungeonFloorMonsterAISkill CreateDungeonFloorMonsterAISkill()
    {
        // Field-for-field copy into DungeonFloorMonsterAISkill.
        // response_WORLD_START_EVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL builds the same output type
        // from an identical field set, so a field added to one mapping has to go into the other
        // for both sources to give the same data.
        DungeonFloorMonsterAISkill data = new DungeonFloorMonsterAISkill();
        data.WorldEnemyAiSkillId = this.worldEnemyAiSkillId;
        data.Name = this.name;
        data.Description = this.description;
        data.Type = this.type;
        data.Attribute = this.attribute;
        data.Tribe = this.tribe;
        data.Target = this.target;
        data.TargetNumMin = this.targetNumMin;
        data.TargetNumMax = this.targetNumMax;
        data.MotionCountMin = this.motionCountMin;
        data.MotionCountMax = this.motionCountMax;
        data.EffectiveTimeMin = this.effectiveTimeMin;
        data.EffectiveTimeMax = this.effectiveTimeMax;
        data.PointMin = this.pointMin;
        data.PointMax = this.pointMax;
        data.PuzzlePieceBefore = this.puzzlePieceBefore;
        data.PuzzlePieceAfter = this.puzzlePieceAfter;
        data.ViewFlg = this.viewFlg;
        data.DetailViewFlg = this.detailViewFlg;

        return data;
    }
}
