/*
 * Sends and fetches account transfer codes through APIAgent, which calls back by method name on
 * the static s_Instance set in Awake. A successful send invalidates the asset bundle version and
 * shows a dialog whose close triggers the player change. A successful fetch stores the user data.
 */
using UnityEngine;
using System;

public class GUITransfer : MonoBehaviour {
	public static GUITransfer s_Instance;
	/// <summary>
	/// Set only by GetOK, so it stays null until a fetch succeeds.
	/// </summary>
	public static UserEtcData s_DataEtc;

	public void Awake() {
		s_Instance = this;
	}

	public static void SendTransferCode(string pID, string pCode)
	{
		APIAccessParameter param = new APIAccessParameter();
		param.m_oStrTransferUserCode = pID;
		param.m_oStrTransferCode = pCode;
		APIAgent.Instance.Access( APIAccessId.SYSTEM_SEND_TRANSFER_CODE, s_Instance, "SendOK", "SendFail", param, false, false );
	}

	public void SendFail()
	{
		Debug.Log( "SEND FAILED!!!" );
	}

	public void SendOK()
	{
		Debug.Log( "SEND TRANSFER SUCCESS!!!" );
        VersionDataMgr.InvalidateAssetBundleVersion();
        GUIMain.ShowCommonDialog( new System.Action<int>((int x) => {APIAgent.Instance.CallScreenForPlayerChange(); }), "TransferCloseDialog", true );
	}

	public static void GetTransferCode()
	{
		APIAgent.Instance.Access( APIAccessId.SYSTEM_GET_TRANSFER_CODE, s_Instance, "GetOK", "GetFail", null, false, false );
	}

	public void GetFail()
	{
		Debug.Log( "GET TRANSFER CODE FAIL!!!" );
	}
	
	public void GetOK()
	{
		Debug.Log( "GET TRANSFER CODE SUCCESS!!!" );
		s_DataEtc = masterDataManager.Instance.userEtcData;
	}
}
