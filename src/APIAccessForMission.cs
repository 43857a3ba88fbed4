/// <summary>
/// ミッション通信アクセスクラス.
/// </summary>
public class APIAccessForMission
{
	/// <summary>
	/// Holds no state; each method below is static.
	/// </summary>
	public APIAccessForMission()
	{
	}

	/// <summary>
	/// 発行可能なミッションの取得用のチェック.
	/// </summary>
	/// <param name="request">URLリクエスト.</param>
	/// <param name="param">パラメタ.</param>
	public static CheckDataErrorItem precheck_GET_PANEL_MISSION_INFO(APIRequest request, APIAccessParameter param)
	{
		// No check is made here; null is returned for every request and parameter.
		return null;
	}
	
	/// <summary>
	/// ミッションの報酬受け取り用のチェック.
	/// </summary>
	/// <param name="request">URLリクエスト.</param>
	/// <param name="param">パラメタ.</param>
	public static CheckDataErrorItem precheck_GET_PANEL_MISSION_REWARD(APIRequest request, APIAccessParameter param)
	{
		// Like the info check, this returns null whatever the input.
		return null;
	}
	
	/// <summary>
	/// 発行可能なミッションの取得用のリクエスト設定.
	/// </summary>
	/// <param name="request">URLリクエスト.</param>
	/// <param name="param">パラメタ.</param>
	public static void setRequestOnline_GET_PANEL_MISSION_INFO(APIRequest request, APIAccessParameter param)
	{
		// Only the request id is set; this request sends no parameters from param.
		request.SetRequestId(APIRequest.REQUEST_ID.MISSION_GET_PANEL_MISSION_INFO);
	}
	
	/// <summary>
	/// ミッションの報酬受け取り用のリクエスト設定.
	/// </summary>
	/// <param name="request">URLリクエスト.</param>
	/// <param name="param">パラメタ.</param>
	public static void setRequestOnline_GET_PANEL_MISSION_REWARD(APIRequest request, APIAccessParameter param)
	{
		// The panel mission id from the parameters is sent under the "sheetDetailId" key.
		request.AddRequestParam("sheetDetailId",param.m_nPanelMissionId);
		request.SetRequestId(APIRequest.REQUEST_ID.MISSION_GET_PANEL_MISSION_REWARD);
		// A second request id is set on the same request. This matches the reward handler, which
		// refreshes the my-page status from the same result.
		request.SetRequestId(APIRequest.REQUEST_ID.GET_MY_PAGE_STATUS);
	}
	
	/// <summary>
	/// 発行可能なミッションの取得.
	/// </summary>
	/// <param name="result">通信結果.</param>
	public static void updateOnline_GET_PANEL_MISSION_INFO(APIRequestResult result){
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MISSION_GET_PANEL_MISSION_INFO);
		// With no response for this id, the method logs a warning and returns, so the existing
		// panelMissionData stays unchanged.
		if(json == null)
		{
			UnityEngine.Debug.LogWarning("no json : MISSION_GET_PANEL_MISSION_INFO");
			return;
		}
		// Parses the response JSON into a response object.
		response_MISSION_GET_PANEL_MISSION_INFO resconse = new response_MISSION_GET_PANEL_MISSION_INFO(json);

		// Create builds the panel mission data from the parsed response, and that data replaces
		// the field in masterDataManager.
		masterDataManager.Instance.panelMissionData = resconse.Create();
	}

	/// <summary>
	/// ミッションの報酬受け取り.
	/// </summary>
	/// <param name="result">通信結果.</param>
	public static void updateOnline_GET_PANEL_MISSION_REWARD(APIRequestResult result){
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MISSION_GET_PANEL_MISSION_REWARD);
		// Stops after a warning when there is no reward response, so the my-page status is not
		// refreshed either.
		if(json == null)
		{
			UnityEngine.Debug.LogWarning("no json : MISSION_GET_PANEL_MISSION_REWARD");
			return;
		}
		response_MISSION_GET_PANEL_MISSION_REWARD response = new response_MISSION_GET_PANEL_MISSION_REWARD(json);

		// The my-page status is refreshed from the same result after the reward response has been
		// read.
		APIAccessForSystem.updateOnline_MY_PAGE_STATUS(result);
	}
}
