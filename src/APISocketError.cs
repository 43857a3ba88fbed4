/// <summary>
/// Carries what APISocket passes to an error callback. All fields start false, empty or zero, and
/// OnReceived_IsError sets only the flags and text for the failure it found; the binary receive
/// path passes null instead.
/// </summary>
public class APISocketError
{
	public bool isWorldTop;		// socket error notice メッセージを表示し、タイトル画面に戻します
	public bool isMultiTop;		// socket error notice マルチ切断画面に遷移します
	public bool isShowDialog;	// socket error notice メッセージを表示します。
	public bool isSocketErr;
	public bool isMaintenance;
	public bool isClose;
	public bool isTimeOut;		// 時間切れ
	public string errorCode;
	public string errorMessage;
	public int maintenanceType;
	public string maintenanceUrl;

	public APISocketError()
	{
		isWorldTop = false;
		isShowDialog = false;
		isMultiTop = false;
		isSocketErr = false;
		isMaintenance = false;
		isClose = false;
		isTimeOut = false;
		errorCode = string.Empty;
		errorMessage = string.Empty;
		maintenanceType = 0;
		maintenanceUrl = string.Empty;
	}
}
