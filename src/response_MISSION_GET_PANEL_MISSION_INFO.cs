/*
 * Wraps one panel mission sheet and turns it into PanelMissionData through the sheet's Create.
 */
using JsonFx.Json;


// パネルミッション情報JSONクラス
public class response_MISSION_GET_PANEL_MISSION_INFO : response_MISSION_GET_PANEL_MISSION_INFO_BASE
{
	private response_MISSION_GET_PANEL_MISSION_INFO_SHEET sheet;

	/// <summary>
	/// Fills the sheet from the sheet's int constructor with 0, giving level 1 and nine missions.
	/// </summary>
	public response_MISSION_GET_PANEL_MISSION_INFO()
	{
		sheet = new response_MISSION_GET_PANEL_MISSION_INFO_SHEET(0);
	}

	public response_MISSION_GET_PANEL_MISSION_INFO( JSONObject json ) {

		// A sheet is parsed only when sheetInfo exists and has a sheetName field; otherwise an
		// empty sheet with no missions is used.
		JSONObject jsonSheetInfo = json.GetJSONObject(JSON_SHEET);

		// シートあり
		if (jsonSheetInfo && jsonSheetInfo.HasField(JSON_SHEET_NAME)) {

			sheet = new response_MISSION_GET_PANEL_MISSION_INFO_SHEET(jsonSheetInfo);
		}
		// シートなし
		else {
			sheet = new response_MISSION_GET_PANEL_MISSION_INFO_SHEET();
		}
	}

	// パネルシートデータのインスタンスを生成する
	public PanelMissionData Create()
	{
		PanelMissionData p = new PanelMissionData(
			this.sheet.Create()
		);
		
		return p;
	}

	// ダンプ
	public void DumpLog()
	{
	}
}
