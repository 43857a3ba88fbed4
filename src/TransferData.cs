/// <summary>
/// 引き継ぎコード情報
/// </summary>
public class TransferData
{
	private string transfer_code;   //引き継ぎコード
	private string expire_time;     //引き継ぎコード有効期限

	#region Method

	public TransferData ()
	{
		// Both start empty; UserEtcData.LoadTransferInfo either fills them or clears them again.
		transfer_code = string.Empty;
		expire_time = string.Empty;
	}

	public int UserId {
        get {
		    // Not stored here: each read returns the current userId of the APIAgent singleton, so
		    // it changes whenever that value does.
		    return APIAgent.Instance.userId;
		}
	}

	public string TransferCode {
		get {
			return transfer_code;
		}
		set {
			transfer_code = value;
		}
	}

	public string ExpireTime {
		get {
			return expire_time;
		}
		set {
			expire_time = value;
		}
	}


	#endregion

	#region Folk
	//釘付け
	public void DumpLog()
	{
		
	}
	#endregion
}
