/// <summary>
/// プロフィールのプレイ情報: {"playData": {level, exp, monsterMasterIds, monsterLevels,
/// puzzleTechnique, clearDungeonCount, questStarNum, questTotalStarNum, questMaxChainNum,
/// questMaxDamage, questLatestWorldId, shakeNum, shakeUserNum, totalPlayTime, endlessMaxFloor,
/// adventDefeatNum}}. Absent keys read as 0.
/// </summary>
public class response_PROFILE_GET_PLAY_DATA : responseBase
{
	/// <summary>
	/// Kept as raw JSON; fields are read only when CreateProfilePlayData runs, so each call builds
	/// a fresh ProfilePlayData from the same object.
	/// </summary>
	public JSONObject playData;

	public response_PROFILE_GET_PLAY_DATA(JSONObject json)
	{
		// A missing playData is replaced by an empty object, so the Get calls in
		// CreateProfilePlayData never run on null.
		this.playData = json.GetJSONObject("playData") ?? new JSONObject("{}");
	}

	public ProfilePlayData CreateProfilePlayData()
	{
		JSONObject p = this.playData;
		ProfilePlayData data = new ProfilePlayData();
		data.Level = p.GetInt("level");
		data.Exp = p.GetInt("exp");
		data.MonsterMasterIds = p.GetIntArray("monsterMasterIds");
		data.MonsterLevels = p.GetIntArray("monsterLevels");
		data.PuzzleTechnique = p.GetInt("puzzleTechnique");
		// Several keys are renamed on the way: clearDungeonCount becomes QuestClearNum, and the
		// shake and play time keys take an Other prefix.
		data.QuestClearNum = p.GetInt("clearDungeonCount");
		data.QuestStarNum = p.GetInt("questStarNum");
		data.QuestTotalStarNum = p.GetInt("questTotalStarNum");
		data.QuestMaxChainNum = p.GetInt("questMaxChainNum");
		data.QuestMaxDamage = p.GetInt("questMaxDamage");
		data.QuestLatestWorldId = p.GetInt("questLatestWorldId");
		data.OtherShakeNum = p.GetInt("shakeNum");
		data.OtherShakeUserNum = p.GetInt("shakeUserNum");
		data.OtherTotalPlayTime = p.GetInt("totalPlayTime");
		data.EndlessMaxFloor = p.GetInt("endlessMaxFloor");
		data.AdventDefeatNum = p.GetInt("adventDefeatNum");
		return data;
	}
}
