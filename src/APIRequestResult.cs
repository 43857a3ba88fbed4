using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;

public class APIRequestResult
{
	/// <summary>
	/// The value the m_nVersionUpdateFor* fields hold when the server reports no update; the
	/// IsXxxVersionUpdated checks compare against it.
	/// </summary>
	public	const	int	NO_VERSION_UPDATE	= 0;

	/// <summary>
	/// SetData casts the numeric venus_status straight to this enum, so the numbers here must match
	/// the server's codes; a number not listed still becomes a STATUS value without any check.
	/// </summary>
	public enum STATUS
	{
		//!< 結果無し
		NONE			= 0,
		//!< 成功
		SUCCESS			= 1,
		//!< エラー
		ERROR			= 2,
		//!< メンテナンス
		MAINTENANCE		= 3,
		//!< アプリケーション内エラー
		APPLICATION_ERROR = 7,
		//!< BAN
		BLOCKED_USER	= 9,

		/// <summary>
		/// UNDEF is set when the reply has no venus_status, when a SUCCESS reply has no resData, or
		/// by SetForUndef.
		/// </summary>
		UNDEF			= 99,
	}

	/// <summary>
	/// Filled from maintenance.type only for MAINTENANCE replies; IsMaintenanceNormal is the only
	/// check made on it here.
	/// </summary>
	public enum MAINTENANCE_TYPE
	{
		NONE = 0,
		NORMAL = 1,
		SEPARATE = 2,
	}

	// View画面
	public STATUS					m_eStatus				= STATUS.NONE;			//!< API受信状態

	// 通信エラー
	public	string					m_strErrorTitle			= null;					//!< エラーTitle
	public	string					m_strErrorMessage		= null;					//!< エラーMessage
	public	string					m_strErrorCode			= null;					//!< エラーCode

	public	int						m_nApplicationVersion	= 0;
	public	int						m_nMasterDataVersion	= 0;
	public	int						m_nAssetBundleVersion	= 0;

	// 警告メッセージ
	public	bool					m_bIsWarning			= false;
	public	string					m_strWarningTitle		= null;					//!< 警告Title
	public	string					m_strWarningMessage		= null;					//!< 警告Message
	public	string					m_strWarningCode		= null;					//!< 警告Code

	/// <summary>
	/// Copied from the top-level linkType field of each reply, and set back to 0 when that field is
	/// absent.
	/// </summary>
	public int						m_linkType				= 0;

	public MAINTENANCE_TYPE			m_eMaintenanceType		= MAINTENANCE_TYPE.NONE;
	public string					m_strMaintenanceUrl		= null;

	/// <summary>
	/// Filled from updateVersionManager keys "1", "2" and "3" in SetData; any value other than
	/// NO_VERSION_UPDATE counts as an update.
	/// </summary>
	public	int						m_nVersionUpdateForApplication	= 0;
	public	int						m_nVersionUpdateForMasterData	= 0;
	public	int						m_nVersionUpdateForAssetBundle	= 0;

	/// <summary>
	/// Request bodies from resData, keyed by entry name. Entries are added with Dictionary.Add, so
	/// the same key twice without Reset in between throws.
	/// </summary>
	public	Dictionary<string, JSONObject>	m_oDictResponse	= null;

	// 追加処理
	public	int						m_nAdditionalAccessId	= 0;
	/// <summary>
	/// A follow-up request to issue after this one; it counts only when m_nAdditionalAccessId is
	/// above zero.
	/// </summary>
	public	APIAccessParameter		m_oAdditionalAccessParam = null;

	public APIRequestResult()
	{
		// The dictionary must exist before Reset runs, because Reset calls Clear on it and would
		// throw on null.
		m_oDictResponse	= new Dictionary<string, JSONObject>();

		Reset();
	}

	// インスタンス初期化
	public void Reset()
	{
		m_eStatus				= STATUS.NONE;

		m_strErrorTitle			= null;
		m_strErrorMessage		= null;
		m_strErrorCode			= null;

		m_nApplicationVersion	= 0;
		m_nMasterDataVersion	= 0;
		m_nAssetBundleVersion	= 0;

		m_bIsWarning			= false;
		m_strWarningTitle		= null;
		m_strWarningMessage		= null;
		m_strWarningCode		= null;

		m_eMaintenanceType = MAINTENANCE_TYPE.NONE;
		m_strMaintenanceUrl = null;
		m_linkType = 0;

		m_nVersionUpdateForApplication = 0;
		m_nVersionUpdateForMasterData = 0;
		m_nVersionUpdateForAssetBundle = 0;

		// Clear keeps the same dictionary instance, so a Reset empties any reference to it that a
		// caller still holds.
		m_oDictResponse.Clear();

		m_nAdditionalAccessId	= 0;
		m_oAdditionalAccessParam = null;
	}

	public STATUS	GetState()
	{
		return (m_eStatus);
	}

	// Validチェック
	public bool IsValid()
	{
		// True for every status except NONE, including ERROR and UNDEF; it only tells whether a
		// result has been recorded.
		return (m_eStatus != STATUS.NONE)? true: false;
	}

	// 成功
	public bool IsSuccess()
	{
		return (m_eStatus == STATUS.SUCCESS)? true: false;
	}

	// エラー
	public bool IsError()
	{
		return (m_eStatus == STATUS.ERROR)? true: false;
	}

	// 全てのエラー
	public bool IsAnyError()
	{
		// Everything except SUCCESS counts, so a fresh or reset result with status NONE also
		// reports an error.
		return (m_eStatus != STATUS.SUCCESS)? true: false;
	}

	// アプリケーション内エラー
	public bool IsApplicationError()
	{
		return (m_eStatus == STATUS.APPLICATION_ERROR)? true: false;
	}

	// アクセス規制
	public bool IsBlockedUser()
	{
		return (m_eStatus == STATUS.BLOCKED_USER)? true: false;
	}

	// メンテナンス
	public bool IsMaintenance()
	{
		return (m_eStatus == STATUS.MAINTENANCE)? true: false;
	}

	// 警告
	public bool IsWarning()
	{
		// The warning flag is kept apart from the status, so a SUCCESS result can carry a warning
		// at the same time.
		return (m_bIsWarning)? true: false;
	}

	public bool IsApplicationVersionUpdated()
	{
		return (m_nVersionUpdateForApplication != NO_VERSION_UPDATE)? true: false;
	}

	public bool IsMasterDataVersionUpdated()
	{
		return (m_nVersionUpdateForMasterData != NO_VERSION_UPDATE)? true: false;
	}

	public bool IsAssetBundleVersionUpdated()
	{
		return (m_nVersionUpdateForAssetBundle != NO_VERSION_UPDATE) ? true : false;
	}

	public int GetApplicationVersion()
	{
		// Returns the update number from updateVersionManager, not m_nApplicationVersion.
		return (m_nVersionUpdateForApplication);
	}

	public int GetMasterDataVersion()
	{
		return (m_nVersionUpdateForMasterData);
	}

	public int GetAssetBundleVersion()
	{
		return (m_nVersionUpdateForAssetBundle);
	}

	public int GetLinkType()
	{
		return m_linkType;
	}

	// 追加処理を設定
	public void SetAdditionalAccess(int id, APIAccessParameter param)
	{
		m_nAdditionalAccessId	= id;
		m_oAdditionalAccessParam = param;
	}

	// 追加処理を発行するかどうか判定
	public bool IsAdditionalAccessValid()
	{
		// Zero is the reset value and means no follow-up; negative ids are treated the same way.
		return (m_nAdditionalAccessId > 0)? true: false;
	}

	// 追加処理のIDを取得
	public int GetAdditionalAccessId()
	{
		return (m_nAdditionalAccessId);
	}

	// 追加処理用パラメータを取得
	public APIAccessParameter GetAdditionalAccessParam()
	{
		return (m_oAdditionalAccessParam);
	}

	// Localからの応答有りで成功を設定
	public void SetSuccessForLocal()
	{
		// Only the status changes; the response dictionary and the error fields keep their values.
		m_eStatus				= STATUS.SUCCESS;
	}

	// Reservedのみ発行で成功を設定
	public void SetSuccessForReservedOnly()
	{
		m_eStatus				= STATUS.SUCCESS;
	}

	// Preckeckエラーを設定
	public void SetErrorForPrecheck()
	{
		m_eStatus				= STATUS.ERROR;
	}

	// ステータスを直接設定
	public void SetStatus(STATUS stat)
	{
		// Error and warning fields are left untouched, so earlier texts stay readable after a
		// status change.
		m_eStatus				= stat;
	}

	// エラーを設定
	public void SetError(string title, string message, string errorCode)
	{
		m_eStatus				= STATUS.ERROR;
		m_strErrorTitle			= title;
		m_strErrorMessage		= message;
		m_strErrorCode			= errorCode;
	}

	/// <summary>
	/// 年令(または上限金額)エラーを設定
	/// </summary>
	public void SetErrorForAgeCheck()
	{
		// Fixed title, message and code E-CL123 are used in place of texts from the server.
		m_eStatus				= STATUS.ERROR;
		m_strErrorTitle			= "上限金額";
		m_strErrorMessage		= "今月の上限金額をこえているため｜スターピースを購入することができません";
		m_strErrorCode			= "E-CL123";
	}

	// [デバッグ]メンテナンスをダミー設定
	public void SetDummyMaintenance()
	{
		// Needs APIAgent.Instance to build the maintenance URL through FixPath.
		m_eStatus				= STATUS.MAINTENANCE;
		m_strErrorTitle			= "メンテナンス";
		m_strErrorMessage		= "<color=#FF0000>3/8 15時00分 〜 3/9 16時00分頃</color>を予定";
		m_strErrorCode			= "E-CL999";
		m_eMaintenanceType		= MAINTENANCE_TYPE.NORMAL;
		m_strMaintenanceUrl		= APIAgent.Instance.FixPath("/maintenance/maintenanceView");
	}

	// [デバッグ]通信エラーをダミー設定
	public void SetDummyError()
	{
		SetError("ダミー通信エラー", "ダミーの通信エラーが｜発生しました。", "E-CL999");
	}

	// [デバッグ]バージョン更新をダミー設定
	public void SetDummyVersionUpdateForApplication(int ver)
	{
		// The status is set to ERROR together with the number, so both IsAnyError and
		// IsApplicationVersionUpdated report true.
		m_eStatus				= STATUS.ERROR;
		m_nVersionUpdateForApplication = ver;
	}

	// [デバッグ]バージョン更新をダミー設定
	public void SetDummyVersionUpdateForMasterData(int ver)
	{
		m_eStatus				= STATUS.ERROR;
		m_nVersionUpdateForMasterData = ver;
	}

	// [デバッグ]バージョン更新をダミー設定
	public void SetDummyVersionUpdateForAssetBundle(int ver)
	{
		m_eStatus				= STATUS.ERROR;
		m_nVersionUpdateForAssetBundle = ver;
	}

	/// <summary>
	/// 警告をダミー設定
	/// </summary>
	public void SetDummyWarning()
	{
		m_bIsWarning				= true;
		m_strWarningTitle			= "ダミーワーニング";
		m_strWarningMessage			= "ダミーの警告が発生しました。";
		// The code is the empty string rather than null, unlike the reset value.
		m_strWarningCode			= string.Empty;
    }

	/// <summary>
	/// 警告をダミー設定
	/// </summary>
	public void SetDummyWarning( string strTitle, string strMessage )
	{
		m_bIsWarning				= true;
		m_strWarningTitle			= strTitle;
		m_strWarningMessage			= strMessage;
		m_strWarningCode			= string.Empty;
    }

	//
	// 取得
	//
	
	// エラータイトル取得
	public string GetErrorTitle()
	{
		return (m_strErrorTitle);
	}

	// エラーメッセージ取得
	public string GetErrorMessage()
	{
		return (m_strErrorMessage);
	}

	// エラーコード取得
	public string GetErrorCode()
	{
		return (m_strErrorCode);
	}

	// 警告タイトル取得
	public string GetWarningTitle()
	{
		return (m_strWarningTitle);
	}

	// 警告メッセージ取得
	public string GetWarningMessage()
	{
		return (m_strWarningMessage);
	}

	// 警告コード取得
	public string GetWarningCode()
	{
		return (m_strWarningCode);
	}

	// メンテナンス通常
	public bool IsMaintenanceNormal()
	{
		return (m_eMaintenanceType == MAINTENANCE_TYPE.NORMAL);
	}

	// メンテナンスURL
	public string GetMaintenanceUrl()
	{
		// Never returns null; an unset URL comes back as string.Empty.
		return (m_strMaintenanceUrl != null)? m_strMaintenanceUrl: string.Empty;
	}

	//==============================================================
	// reply
	//==============================================================
	// HTTP応答データを受信
	public void SetData(string strData)
	{
		Debug.Log("@ *API response = " + strData);
		JSONObject jsonData	= new JSONObject(strData);

		// システムステータスを取得
		if (jsonData.HasField("venus_status"))
		{
			// The server number is cast without range checking; see the STATUS enum.
			m_eStatus = (STATUS)(jsonData.GetInt("venus_status"));
		}
		else
		{
			// A missing status makes the reply UNDEF, which later routes it through
			// SetErrorWithJson.
			m_eStatus	= STATUS.UNDEF;
		}

		// バージョン情報受信
		if (jsonData.HasField("updateVersionManager") == true)
		{
			JSONObject jsonVer = jsonData.GetJSONObject("updateVersionManager");

			// The keys "1", "2" and "3" map to application, master data and asset bundle in that
			// order.
			m_nVersionUpdateForApplication = jsonVer.GetInt("1");
			m_nVersionUpdateForMasterData = jsonVer.GetInt("2");
			m_nVersionUpdateForAssetBundle = jsonVer.GetInt("3");
		}

		// メンテナンス情報受信
		if (m_eStatus == STATUS.MAINTENANCE && jsonData.HasField("maintenance") == true)
		{
			// Maintenance details are read only when the status is already MAINTENANCE and the
			// field is present.
			JSONObject	jsonMaintenance	= jsonData.GetJSONObject("maintenance");
			m_eMaintenanceType = (MAINTENANCE_TYPE)(jsonMaintenance.GetInt("type"));
			m_strMaintenanceUrl	= jsonMaintenance.GetString("detailUrl");
			// The detailUrl from the server goes through APIAgent.FixPath before being stored.
			m_strMaintenanceUrl	= APIAgent.Instance.FixPath(m_strMaintenanceUrl);
		}

		if (jsonData.HasField("linkType")) {
			m_linkType = jsonData.GetInt("linkType");
		} else {
			m_linkType = 0;
		}

		//--- データ解析 ---
		if (m_eStatus == STATUS.SUCCESS) 
		{
			//---------------------------------------------------
			// DEBUG - 意図的なブロック
			//---------------------------------------------------
			if ( APIAgent.Instance.IsDummyBlockedUser == true )
			{
				// ブロック状態
				m_eStatus	= STATUS.BLOCKED_USER;
			}
			else
			if ( APIAgent.Instance.IsDummyMaintenance == true )
			{
				// メンテナンス状態
				m_eStatus	= STATUS.MAINTENANCE;
			}
			else
			// フィールドが有るかどうか
			if ( jsonData.HasField("resData") == true )
			{
				// Each key under resData is handled in turn; the first failure below stops the
				// whole loop.
				JSONObject jsonField	= jsonData.GetField("resData");

				for (int i = 0; i < jsonField.keys.Count; i ++)
				{
					string strName	= jsonField.keys[i].ToString();
					JSONObject jsonObject	= jsonField.GetField(strName);

					// マスタか？
					if ( APIRequest.IsManagedMasterRequest(strName) == true )
					{
						// マスタ系リクエストであれば認識します
						string strJson	= jsonObject.ToString();
						Debug.Log ("ApiRequestResult jsonStr=" + strJson);
						// For a managed master, the rows sit in a list under the key given by
						// MasterJsonKey, and each row is turned into a plain dictionary for the
						// table write.
						JSONObject masterObject	= jsonObject.GetJSONObject( APIRequest.MasterJsonKey( strName ) );
						List<JSONObject>	masterList	= masterObject.list;

						List<Dictionary<string, object>> oMasterList = new List<Dictionary<string, object>>();

						foreach( JSONObject wkJson in masterList )
						{
							oMasterList.Add( wkJson.ToObjDictionary() );
						}

						// If RefreshTable fails, the status becomes APPLICATION_ERROR and the
						// method returns at once. Later keys and warningData are left unread, and
						// the final SetErrorWithJson step does not run.
						string strTableName = APIRequest.MasterTableName( strName );

						// ローカルデータベースに差し込みます
						if( !SqlMgr.RefreshTable(strTableName,oMasterList) )
						{
							m_eStatus	= STATUS.APPLICATION_ERROR;
							return ;
						}
						// The version info is written after every managed table. A null info skips
						// the write, while a failed write ends parsing with APPLICATION_ERROR.
						MasterDataVersionInfo masterDataInfo = masterDataManager.Instance.userTemporary.GetCurMasterDataVersionInfo();
						if (masterDataInfo != null && !VersionDataMgr.UpdateMasterDataInfoVersion(masterDataInfo)) 
						{
							m_eStatus	= STATUS.APPLICATION_ERROR;
							return ;
						}
						Debug.Log ("ApiRequestResult SetData OK");
					}
					else
					if ( APIRequest.IsUnmanagedMasterRequest(strName) == true )
					{
						// 非管理マスタ
						MasterDataVersionInfo masterDataInfo = masterDataManager.Instance.userTemporary.GetCurMasterDataVersionInfo();

						// json情報をマスタデータバージョン情報に格納
						if(masterDataInfo != null) {
							// The raw JSON text of an unmanaged master is saved into the version
							// info before the entry is also kept in m_oDictResponse.
							masterDataInfo.StrJSON = jsonObject.ToString();
							if (!VersionDataMgr.UpdateMasterDataInfoVersion(masterDataInfo)) 
							{
								m_eStatus	= STATUS.APPLICATION_ERROR;
								return ;
							}
						}
						m_oDictResponse.Add(strName, jsonObject);
					}
					else
					{
						// Ordinary request bodies are kept for lookup through GetActivityResponse
						// under their resData key.
						m_oDictResponse.Add(strName, jsonObject);
					}
				}
				
				// ワーニングフィールドが有るかどうか
				if ( jsonData.HasField("warningData") == true )
				{
					// The title is fixed and the message is built below. The warning flag is set
					// even when no array entries follow, which leaves an empty message.
					m_bIsWarning				= true;
					m_strWarningTitle			= "ワーニング";
					m_strWarningMessage			= string.Empty;
					m_strWarningCode			= string.Empty;

					JSONObject	warningObject	= jsonData.GetField("warningData");
					
					// Only array values add text. Each element is printed, Unicode-decoded and
					// followed by "｜"; for example, elements "A" and "B" give "A｜B｜".
					for (int i = 0; i < warningObject.keys.Count; i ++)
					{
						string strName	= warningObject.keys[i].ToString();
						JSONObject jsonObject	= warningObject.GetField(strName);
						
						if (jsonObject.IsArray == true)
						{
							for (int iWarnCount = 0; iWarnCount < jsonObject.Count; iWarnCount++ )
							{
								// ワーニングメッセージ
								string	strWarning = jsonObject[iWarnCount].responsePrint();

								// Json文字列をデコード
								strWarning = Misc.DecodeUnicode( strWarning );

								m_strWarningMessage	= m_strWarningMessage + strWarning + "｜";
							}
						}
					}
				}
			}
			else
			{
				// 何のリクエストにそぐうものがない
				m_eStatus = STATUS.UNDEF;
			}
		}

		// 成功以外
		if (m_eStatus != STATUS.SUCCESS)
		{
			// Every path that ends without SUCCESS gets its error text here, including UNDEF and
			// the debug overrides.
			SetErrorWithJson(jsonData);
		}
	}

	// リクエストの応答結果を取得
	public JSONObject GetActivityResponse(APIRequest.REQUEST_ID requestId)
	{
		// The request id is turned into the same label used as the resData key; null comes back
		// when that request had no body.
		string stLabel = APIRequest.GetRequestLabel(requestId);

		if (m_oDictResponse.ContainsKey(stLabel))
		{
			return (m_oDictResponse[stLabel]);
		}
		return null;
	}

	// ローカル動作結果を格納
	public void SetResponseForLocal(APIRequest.REQUEST_ID requestId, string strResponse)
	{
		// Managed master requests are ignored here. Any other label is parsed and added, and a
		// label already present makes Add throw.
		string stLabel = APIRequest.GetRequestLabel(requestId);

		// マスタ系
		if ( APIRequest.IsManagedMasterRequest(requestId) == true)
		{
			// マスタ系ローカル動作は認識しません
		}
		else
		{
			// jsonData.ToString() + 文字列処理が有りえないので抑止

			JSONObject jsonData = new JSONObject(strResponse);
			m_oDictResponse.Add(stLabel, jsonData);
		}
	}

	public void SetForUndef()
	{
		// Reset runs first, so every other field is cleared before UNDEF is set.
		Reset();

		m_eStatus		= STATUS.UNDEF;
	}

	// エラーを設定(json版)
	private void SetErrorWithJson(JSONObject jsonData) {
		// The error code and message come from subject and message. If subject is missing or
		// empty, a fixed code E-CL200 and a generic message replace both.
		m_strErrorTitle = "エラー";
		m_strErrorCode = jsonData.GetString("subject");
		m_strErrorMessage = jsonData.GetString("message");
		if((m_strErrorCode == null) || (m_strErrorCode.Length <= 0)) {
			m_strErrorCode = "E-CL200";
			m_strErrorMessage = "通信エラーが発生しました。｜通信環境の良いところで｜再度アクセスしなおしてください。";
		}
	}
}
