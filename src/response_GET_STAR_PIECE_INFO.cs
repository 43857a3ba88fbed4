/// <summary>
/// スターピース内訳: {"starPieceInfo": {"paymentNum", "freeNum"}}. Anything else reads as 0.
/// </summary>
public class response_GET_STAR_PIECE_INFO : responseBase
{
	public int paymentNum;		// 有料分
	public int freeNum;			// 無料分

	public response_GET_STAR_PIECE_INFO(JSONObject json)
	{
		JSONObject info = json.GetJSONObject("starPieceInfo");
		// Only a JSON object is read. A missing key or an array leaves both counts at 0, the same
		// as a real zero.
		if (info != null && !info.IsArray) {
			this.paymentNum = info.GetInt("paymentNum");
			this.freeNum = info.GetInt("freeNum");
		}
	}

	/// <summary>
	/// Each call builds a new StarPieceInfo holding copies of the two counts, so changing the
	/// result does not change this response.
	/// </summary>
	public StarPieceInfo CreateStarPieceInfo()
	{
		StarPieceInfo info = new StarPieceInfo();
		info.PaymentNum = this.paymentNum;
		info.FreeNum = this.freeNum;
		return info;
	}
}
