/*
 * Holds the JSON key names and the reward parsing shared by the panel mission classes, plus the
 * sheet and mission classes that read a sheet and its missions. Both classes have three
 * constructors: an empty one, one from an int that builds fixed generated content, and one from
 * JSON. Sheet.Create converts each mission with Mission.Create before building the PanelSheet.
 */
using JsonFx.Json;


// パネルミッション情報JSONクラス
public class response_MISSION_GET_PANEL_MISSION_INFO_BASE : responseBase
{
	// シート
	protected const string JSON_SHEET				= "sheetInfo";
	// シートLV
	protected const string JSON_SHEET_LV			= "missionSheetId";
	// シート名
	protected const string JSON_SHEET_NAME			= "sheetName";
	// シートの報酬リスト
	protected const string JSON_SHEET_REWARD		= "rewardList";
	// シートの報酬ID
	protected const string JSON_SHEET_REWARD_ID		= "assetCategoryId";
	// シートの報酬アセット値
	protected const string JSON_SHEET_REWARD_VALUE	= "assetValue";
	// シートの報酬数
	protected const string JSON_SHEET_REWARD_NUM	= "assetNum";
	// シートステータス
	protected const string JSON_SHEET_STATUS			= "sheetStatus";

	// ミッション
	protected const string JSON_MISSION				= "detailList";
	// ミッションID
	protected const string JSON_MISSION_ID			= "sheetDetailId";
	// ミッション名
	protected const string JSON_MISSION_NAME		= "missionName";
	// ミッション報酬
	protected const string JSON_MISSION_REWARD		= "rewardList";
	// ミッション報酬ID
	protected const string JSON_MISSION_REWARD_ID	= "assetCategoryId";
	// ミッション報酬アセット値
	protected const string JSON_MISSION_REWARD_VALUE= "assetValue";
	// ミッション報酬数
	protected const string JSON_MISSION_REWARD_NUM	= "assetNum";
	// ミッションステータス
	protected const string JSON_MISSION_STATUS		= "panelStatus";
	// 遷移先
	protected const string JSON_MISSION_MOVE		= "transitionType";


	public response_MISSION_GET_PANEL_MISSION_INFO_BASE() { }

	// 報酬データのJSON解釈
	protected AssetData[] GetRewards(JSONObject json, string label_root, string label_id, string label_value, string label_num)
	{
		// Starts from an empty array, so a missing reward node, or one that fails IsProperArray
		// with the id key, returns zero rewards and never null. Sheet and mission reward keys hold
		// identical strings.
		AssetData[] r_datas = new AssetData[0];
		JSONObject jsonReward = json.GetJSONObject(label_root);
		if (jsonReward && jsonReward.IsProperArray(label_id))
		{
			int count = jsonReward.Count;
			r_datas = new AssetData[count];
			
			for (int i = 0; i < count; i++)
			{
				int id		= jsonReward[i].GetInt(label_id);
				int value	= jsonReward[i].GetInt(label_value);
				int num		= jsonReward[i].GetInt(label_num);
				
				// The id is cast straight to AssetData.CATEGORY; an entry with assetCategoryId,
				// assetValue and assetNum becomes AssetData(category, value, num).
				r_datas[i] = new AssetData((AssetData.CATEGORY)id, value, num);
			}
		}
		
		return r_datas;
	}

	// ダミーの報酬
	protected AssetData[] GetRewardsDummy()
	{
		// Always returns one reward: STAR_PIECE with value 0 and count 5, so the loop runs exactly
		// once.
		AssetData[] r_datas = new AssetData[1];

		for (int i = 0; i < r_datas.Length; i++)
		{
			r_datas[i] = new AssetData(AssetData.CATEGORY.STAR_PIECE, 0, 5);
		}

		return r_datas;
	}
}

public class response_MISSION_GET_PANEL_MISSION_INFO_SHEET : response_MISSION_GET_PANEL_MISSION_INFO_BASE
{
	private int lv;
	private string mission_name;
	private AssetData[] rewards;
	private int status;
	private response_MISSION_GET_PANEL_MISSION_INFO_MISSION[] missions;

	/// <summary>
	/// The empty sheet has level 0, an empty name and no rewards or missions, so Create yields a
	/// PanelSheet with an empty mission array.
	/// </summary>
	public response_MISSION_GET_PANEL_MISSION_INFO_SHEET()
	{
		lv = 0;
		mission_name = string.Empty;
		rewards = new AssetData[0];
		status = 0;
		missions = new response_MISSION_GET_PANEL_MISSION_INFO_MISSION[0];
	}

	public response_MISSION_GET_PANEL_MISSION_INFO_SHEET(int dummy_id) {

		// Example: dummy_id 0 gives lv 1 and status (0+1)%2 = 1, while dummy_id 1 gives lv 2 and
		// status 0.
		this.lv = dummy_id + 1;
		this.mission_name = "SR hoge mk-" + this.lv + "を獲得しよう!";
		this.rewards = this.GetRewardsDummy();
		this.status = (dummy_id + 1) % 2;

		// Always builds nine missions, passing 0 to 8 to the mission int constructor.
		this.missions = new response_MISSION_GET_PANEL_MISSION_INFO_MISSION[9];
		for (int i = 0; i < this.missions.Length; i++) {
			this.missions [i] = new response_MISSION_GET_PANEL_MISSION_INFO_MISSION (i);
		}
	}

	public response_MISSION_GET_PANEL_MISSION_INFO_SHEET(JSONObject json) {

		// ミッションシートマスタのLV
		this.lv = json.GetInt(JSON_SHEET_LV);
		// ミッションシートマスタのシート名
		this.mission_name = json.GetString(JSON_SHEET_NAME);
		// ミッションシートマスタの報酬リスト
		this.rewards = this.GetRewards(json, JSON_SHEET_REWARD, JSON_SHEET_REWARD_ID, JSON_SHEET_REWARD_VALUE, JSON_SHEET_REWARD_NUM);
		// ミッションシートステータス
		this.status = json.GetInt(JSON_SHEET_STATUS);

		// ミッション
		JSONObject json_missions = json.GetJSONObject(JSON_MISSION);
		// Missions are read only when detailList exists and passes IsProperArray with
		// "missionName"; otherwise the sheet has no missions.
		if (json_missions &&
			json_missions.IsProperArray(JSON_MISSION_NAME)) {

			int count = json_missions.Count;
			this.missions = new response_MISSION_GET_PANEL_MISSION_INFO_MISSION[count];
			for( int i = 0; i < count; ++i ) {

				this.missions[i] = new response_MISSION_GET_PANEL_MISSION_INFO_MISSION( json_missions[i] );
			}
		}
		else {
			this.missions = new response_MISSION_GET_PANEL_MISSION_INFO_MISSION[0];
		}
	}

	// パネルシートデータのインスタンスを生成する
	public PanelSheet Create() {

		// Missions keep their response order in the PanelSheet.
		PanelMission[] ms = new PanelMission[this.missions.Length];
		for (int i = 0; i < ms.Length; ++i) {

			ms [i] = this.missions [i].Create ();
		}

		// Argument order matters: status comes last here, after the mission array.
		PanelSheet p = new PanelSheet(this.lv, this.mission_name, this.rewards, ms, this.status);

		return p;
	}

	// ダンプ
	public void DumpLog( int id )
	{
	}
}

public class response_MISSION_GET_PANEL_MISSION_INFO_MISSION : response_MISSION_GET_PANEL_MISSION_INFO_BASE
{
	private int id;
	private string mission_name;
	private AssetData[] rewards;
	private int status;
	private int move;

	public response_MISSION_GET_PANEL_MISSION_INFO_MISSION ()
	{
		this.id = 0;
		this.mission_name = string.Empty;
		this.rewards = new AssetData[0];
		this.status = 0;
		this.move = 0;
	}

	public response_MISSION_GET_PANEL_MISSION_INFO_MISSION( int dummy_id ) {
		// Example: dummy_id 4 gives id 5, status 4%3 = 1 and move 4%12 = 4. Across 0 to 8, status
		// cycles 0, 1, 2 and move equals dummy_id.
		this.id = dummy_id + 1;
		this.mission_name = "ほげほげmk-" + this.id + "を受け取る";
		this.rewards = this.GetRewardsDummy ();
		this.status = dummy_id % 3;
		this.move = dummy_id % 12;
	}
	
	public response_MISSION_GET_PANEL_MISSION_INFO_MISSION( JSONObject json ) {

		// シートマスタのID
		this.id = json.GetInt( JSON_MISSION_ID );
		// シートマスタのミッション名
		this.mission_name = json.GetString (JSON_MISSION_NAME);
		// シートマスタの報酬リスト
		this.rewards = this.GetRewards (json, JSON_MISSION_REWARD, JSON_MISSION_REWARD_ID, JSON_MISSION_REWARD_VALUE, JSON_MISSION_REWARD_NUM);
		// ユーザーミッションのステータス
		this.status = json.GetInt(JSON_MISSION_STATUS);
		// ユーザーミッションの遷移先
		this.move = json.GetInt(JSON_MISSION_MOVE);
	}

	// パネルシートデータのインスタンスを生成する
	public PanelMission Create() {

		// PanelMission receives move before status; both are int, so swapping them would still
		// compile.
		PanelMission p = new PanelMission(this.id, this.mission_name, this.rewards, this.move, this.status);

		return p;
	}

	// ダンプ
	public void DumpLog( int id )
	{
	}
}
