using UnityEngine;

/// <summary>
/// MarqueeMasterData
/// </summary>
public class MarqueeMasterData
{
	//
	// フィールド
	//

	/// <summary>
	/// マーキーID
	/// </summary>
	private int marquee_id;

	/// <summary>
	/// メッセージ
	/// </summary>
	private string message;

	/// <summary>
	/// 条件フラグ
	/// </summary>
	private int conditions_flg;

	/// <summary>
	/// 表示位置
	/// </summary>
	private int position_category;

	//
	// コンストラクタ
	//

	/// <summary>
	/// コンストラクタ
	/// </summary>
	private MarqueeMasterData()
	{
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="_id">マーキーID</param>
	/// <param name="_mess">メッセージ</param>
	/// <param name="_flg">条件フラグ</param>
	/// <param name="_position">表示位置</param>
	public MarqueeMasterData(int _id, string _mess, int _flg, int _position)
	{
		marquee_id = _id;
		message = _mess;
		conditions_flg = _flg;
		position_category = _position;
	}

	//
	// プロパティ
	//

	/// <summary>
	/// マーキーIDを取得する
	/// </summary>
	/// <return>マーキーID<return>
	public int MarqueeId
	{
		get
		{
			return marquee_id;
		}
	}

	/// <summary>
	/// メッセージを取得する
	/// </summary>
	/// <return>メッセージ<return>
	public string Message
	{
		get
		{
			return message;
		}
	}

	/// <summary>
	/// 条件フラグを取得する
	/// </summary>
	/// <return>条件フラグ<return>
	public int ConditionsFlg
	{
		get
		{
			return conditions_flg; 
		}
	}

	/// <summary>
	/// 表示位置を取得する
	/// </summary>
	/// <return>表示位置<return>
	public int PositionCategory
	{
		get
		{
			return position_category;
		}
	}

	//
	// メソッド
	//

	/// <summary>
	/// インスタンスを生成する
	/// </summary>
	/// <param name="json">マーキーマスターJSON</param>
	/// <param name="isFromServer">サーバから取得したデータか</param>
	/// <param name="i">呼出位置</param>
	/// <return>マーキーマスターデータ<return>
	public static MarqueeMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		// The parameterless constructor is private, so instances come only from this factory or
		// the four-argument constructor. The parameter i is not read here.
		MarqueeMasterData marqueeMasterData = new MarqueeMasterData ();

		// Server JSON uses camelCase keys and local JSON uses snake_case keys, except
		// positionCategory, which is read with the same camelCase key in both branches.
		if (isFromServer == true) {
			marqueeMasterData.marquee_id = json.GetInt("marqueeId");
			marqueeMasterData.message = json.GetString("message");
			marqueeMasterData.conditions_flg = json.GetInt("conditionsFlg");
			marqueeMasterData.position_category = json.GetInt ("positionCategory");
		} else {
			marqueeMasterData.marquee_id = json.GetInt("marquee_id");
			marqueeMasterData.message = json.GetString("message");
			marqueeMasterData.conditions_flg = json.GetInt("conditions_flg");
			marqueeMasterData.position_category = json.GetInt ("positionCategory");
		}

		return marqueeMasterData;
	}

	/// <summary>
	/// デバッグログ
	/// </summary>
	public void DumpLog(int i)
	{
	}
	
	/// <summary>
	/// NONE, HEADER and FOOTER take the implicit values 0, 1 and 2, so reordering them changes what
	/// a stored position_category means.
	/// </summary>
	public enum POSITION_TYPE
	{
		NONE,
		HEADER,
		FOOTER,
	}
}
