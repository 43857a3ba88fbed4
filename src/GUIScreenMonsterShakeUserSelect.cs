/*
 * Lists nearby users for a monster shake and sends the request to the one the player picks. Update
 * first requests location data and waits until the location state reports finished. It then starts
 * the accelerometer and waits for the shared ShakeFlg, and when that is set it sends the shake
 * request; the success callback refreshes the user list. Selecting a list entry goes through the
 * static ListPartsSelected, which relies on instance being set in Awake. A successful selection
 * requests the wait screen. OnDestroy stops location and acceleration.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScreenMonsterShakeUserSelect : GUIScreenMultiView
{
//----------------------------definition------------------------------

	public enum _SEQ_MONSTER_SHAKE{
		_SEQ_MONSTER_SHAKE_INIT = 0,
		_SEQ_MONSTER_SHAKE_GPS_UPDATE_INIT,
		_SEQ_MONSTER_SHAKE_GPS_UPDATE,
		_SEQ_MONSTER_SHAKE_READY,
		_SEQ_MONSTER_SHAKE_CONNECT,
		_SEQ_MONSTER_SHAKE_SELECT_CONNECT_INIT,
		_SEQ_MONSTER_SHAKE_SELECT_CONNECT,
		
	};

	/// <summary>
	/// Set in Awake so that the static ListPartsSelected can reach the live screen; it is null
	/// until then.
	/// </summary>
	public static GUIScreenMonsterShakeUserSelect instance;

	private _SEQ_MONSTER_SHAKE m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_INIT;

	[SerializeField] GUISelectPanelMonsterShakeUserSelect userSelectPanel;
	const float _GPS_UPDATE_INTERVAL_TIME = 2000f;
	
	static List<MonsterShakeUserData> shakeUserData;

	/// <summary>
	/// -1 means no user is selected; SELECT_CONNECT_INIT falls back to READY on that value.
	/// </summary>
	int selectUserId = -1;

	/// <summary>
	/// Accumulates Time.deltaTime on every Update and is reset to 0 in INIT and when the location
	/// state reaches FINISH; sendGpsSuccess compares it with _GPS_UPDATE_INTERVAL_TIME.
	/// </summary>
	float gpsUpdateInterval;
	
	//----------------------------systemmethod------------------------------
	protected override void	Awake()
	{
		instance = this;
		base.Awake();
		m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_INIT;
	}
	
	public void OnDestroy () 
	{
		LocationManager.Instance.stopLocation();
		AccelerationManager.Instance.accelerationEnd();
	}
	
	//----------------------------update------------------------------
	private void SetCommonUI() 
	{
		// リストビュー
		if (GUIManager.IsLoadedGUI ("UIMonsterShakeUserSelect")) {

			// バーは束ねて一度に設定する
			GameObject headerParts = GUIManager.LoadCommonGUI("MonsterShakeUserSelect/MonsterShakeUserSelectParts", this.gameObject);

			// リストパネル
			GameObject listPanel = GUIManager.LoadCommonGUI ("MonsterShakeUserSelect/MonsterShakeUserSelectListPanel", this.gameObject);
			// リストパネルスクリプト
			GUISelectPanelMonsterShakeUserSelect panelscript = listPanel.GetComponent<GUISelectPanelMonsterShakeUserSelect>();

			// 親のリストビューを設定
			listPanel.GetComponent<GUISelectPanelMonsterShakeUserSelect> ().SetParentListView (this.gameObject);

			// ヘッダーから与えられた選択エリアを個人に割り当てる
			foreach (Transform t in headerParts.transform) {
				if (t.gameObject.name == "MonsterShakeUserSelectWindow") {
					listPanel.GetComponent<GUISelectPanelMonsterShakeUserSelect>().selectParts = t.gameObject;
				}
			}
			
			//サムネイルビュー
			multilistViewObject[0] = listPanel;
			// 初期化しておく
            multilistViewObject[0].SetActive(false);
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		SetCommonUI ();
		
		// Caches the list panel, matched by a name ending in "Panel", so that listUpdate can
		// rebuild it later; initLocation is set on it each time the GUI is shown.
		if (multilistViewObject != null)
		{
			foreach (GameObject gameObjWork in multilistViewObject)
			{
				if (gameObjWork.name.EndsWith("Panel"))
				{
					userSelectPanel = gameObjWork.GetComponent<GUISelectPanelMonsterShakeUserSelect>();

					if (userSelectPanel != null)
					{
						userSelectPanel.initLocation = true;
					}
				}
			}
		}
	}

	public override void HideGUI(){
		base.HideGUI();
	}

//----------------------------update------------------------------
	protected override void Update ()
	{
		base.Update ();
		switch (m_seq) {
		case _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_INIT:
			gpsUpdateInterval = 0;
			selectUserId = -1;
			m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_GPS_UPDATE_INIT;
			break;
		case _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_GPS_UPDATE_INIT:
			LocationManager.Instance.getLocationData();
			m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_GPS_UPDATE;
			break;
		case _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_GPS_UPDATE:
			print("_SEQ_MONSTER_SHAKE_GPS_UPDATE");
			switch (masterDataManager.Instance.systemData.LocationState)
			{
				// CONNECTED and GPS_OFF leave the state unchanged, so the location state is polled
				// again on the next frame.
				case SystemData._LOCATION_STATE._CONNECTED:
					print("SystemData._LOCATION_STATE._CONNECTED");
					break;
					
				case SystemData._LOCATION_STATE._FINISH:
					print("SystemData._LOCATION_STATE._FINISH");
					gpsUpdateInterval = 0;
					m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_READY;
					break;
					
				case SystemData._LOCATION_STATE._GPS_OFF:
					print("SystemData._LOCATION_STATE._GPS_OFF");
					break;
					
				case SystemData._LOCATION_STATE._TIME_OUT_ERR:
					print("SystemData._LOCATION_STATE._TIME_OUT_ERR");
					// A timeout goes back to GPS_UPDATE_INIT, which issues a new location request
					// rather than waiting forever.
					m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_GPS_UPDATE_INIT;
					break;
			}
			break;
		case _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_READY:
			print("_SEQ_MONSTER_SHAKE_READY");
			// Called on every frame spent in READY, not just once.
			AccelerationManager.Instance.accelerationStart();

			if (masterDataManager.Instance.systemData.ShakeFlg == true) {
				// The flag is cleared before the request is sent, so one shake produces one
				// request, and the accelerometer is stopped until READY is entered again.
				masterDataManager.Instance.systemData.ShakeFlg = false;
				AccelerationManager.Instance.accelerationEnd();
				
				print("CONNECT======");
				// The callbacks are named by string; renaming sendGpsSuccess or sendGpsError would
				// break them. CONNECT does nothing and waits for one of them to change the state.
				APIAgent.Instance.Access(APIAccessId.SHAKE_MONSTER_SEND_REQUEST, this, "sendGpsSuccess", "sendGpsError");
				m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_CONNECT;
			}
			break;
		case _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_CONNECT:
			break;
			
		case _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_SELECT_CONNECT_INIT:
			if (selectUserId != -1) {
				APIAccessParameter apiAccessParameter = new APIAccessParameter();
				apiAccessParameter.m_nShakeMonsterTargetUserId = selectUserId;
				APIAgent.Instance.Access(APIAccessId.SHAKE_MONSTER_SELECT_USER, this, "userSelectSuccess", "userSelectError", apiAccessParameter);
				m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_SELECT_CONNECT;
			} else {
				m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_READY;
			}
			break;
		case _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_SELECT_CONNECT:
			break;
		default:
			break;
		}
		
		gpsUpdateInterval += Time.deltaTime;
	}

//----------------------------connection------------------------------
	// gpsアップロード成功
	private void sendGpsSuccess ()
	{
		Singleton<MonsterManager>.Instance.updateShakeUserData();
		listUpdate();
		
		// Once the accumulated interval reaches the constant, the location is fetched again before
		// the next shake; otherwise the screen returns straight to READY.
		if (gpsUpdateInterval >= _GPS_UPDATE_INTERVAL_TIME) {
			m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_GPS_UPDATE_INIT;
		} else {
			m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_READY;
		}
	}
	
	// gpsアップロード失敗
	private void sendGpsError ()
	{
		m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_READY;
	}

	// ユーザ選択成功
	private void userSelectSuccess ()
	{

		selectUserId = -1;
		//シェイクのウエイト画面に入る。
		GUIMain.ReqScreen("UIMonsterShakeWait");
	}
	
	// ユーザ選択失敗
	private void userSelectError ()
	{
		selectUserId = -1;
		m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_READY;
	}
	
	/// <summary>
	/// Overrides whatever state the screen is in; the selection request is sent on the next Update.
	/// </summary>
	public static void ListPartsSelected (MonsterShakeUserData selectShakeUserData)
	{
		instance.selectUserId = selectShakeUserData.uniqueID;
		instance.m_seq = _SEQ_MONSTER_SHAKE._SEQ_MONSTER_SHAKE_SELECT_CONNECT_INIT;
	}

	private void listUpdate()
	{
		shakeUserData = MonsterManager.GetShakeUser();
		
		// An empty result hides the panel and clears its list; a non-empty one stores the users in
		// MonsterManager and rebuilds the panel from them.
		if (shakeUserData.Count > 0 ) {
			MonsterManager.SetAllMonsterShakeUserDatas (shakeUserData);
			multilistViewObject[0].SetActive(true);
			if (userSelectPanel != null) {
				userSelectPanel.initLocation=true;
				userSelectPanel.AllBuild (shakeUserData);
			}
		}
		else{
			multilistViewObject[0].SetActive(false);
			if (userSelectPanel != null) userSelectPanel.clearList();
		}
	}
}
