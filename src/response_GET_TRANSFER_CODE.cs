/// <summary>
/// 引き継ぎコード発行: {"transferCode", "limitTime"}.
/// </summary>
public class response_GET_TRANSFER_CODE : responseBase
{
	public string transferCode;
	public string limitTime;

	public response_GET_TRANSFER_CODE(JSONObject json)
	{
		this.transferCode = json.GetString("transferCode");
		this.limitTime = json.GetString("limitTime");
	}

	/// <summary>
	/// limitTime is handed over unparsed as ExpireTime; each call builds a new TransferData from
	/// the stored fields.
	/// </summary>
	public TransferData CreateTransferData()
	{
		TransferData data = new TransferData();
		data.TransferCode = this.transferCode;
		data.ExpireTime = this.limitTime;
		return data;
	}
}
