/*
 * Routes every server request of the app through one persistent agent object. Awake builds a fixed
 * pool of request slots plus one slot each for sign-in and purchase. Update drives all slots every
 * frame and reports purchases that were queued by the static retry callbacks. Access takes a free
 * slot, records the request in a stash so it can be replayed, advances the API sequence number,
 * and blocks touch input or shows a connecting dialog as the slot's options ask. Web page
 * addresses are built from ServerPath, and screen-change helpers reset shared data before
 * requesting the next screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class APIAgent : MonoBehaviour
{
	public const int	APP_VERSION = 10902;									// API_VERSION == APP_VERSION(コード上から参照される想定のAPIバージョンです)
	public const string	APP_ID_FOR_IOS = "YOUR_IOS_APP_ID";						// iOS
	public const string	APP_ID_FOR_ANDROID = "YOUR_ANDROID_PACKAGE_NAME";		// Andorid

	/// <summary>
	/// Sets the size of the slot pool made in Awake, so at most four ordinary requests run at once;
	/// when all four are busy, Access returns false and the request is not sent.
	/// </summary>
	private const int	MAX_REQUEST_BUFFER = 4;									// JSONリクエストの最大同時数

	public const int	ENDLESS_DECK_MAX = 3;									// エンドレス用デッキ数

//	種類指定必須
	private const WorldQuestData.EVENT_DUNGEON_TYPE	eventDungeonType = WorldQuestData.EVENT_DUNGEON_TYPE.NONE;		// クエストイベントダンジョン

//	テストプレイ用の時間設定
	private const float DEBUG_TIME_SCALE_FAST = 10.0f;
	private const float DEBUG_TIME_SCALE_NORMAL = 1.0f;
	private const float DEBUG_TIME_SCALE_SLOW = 0.2f;

	[SerializeField] private bool		isSystemLog									= false;				// システムログ表示
	[SerializeField] private bool		isAccessLog									= false;				// アクセスログ表示
	[SerializeField] private bool		isDataLog									= false;				// データログ表示
	[SerializeField] private bool		isLocalLog									= false;				// ローカルログ表示
	[SerializeField] private bool		isMasterLog									= false;				// グローバルMASTERログ表示
	[SerializeField] private bool		isJsonLog									= false;				// JSONスクリーンログ表示
	[SerializeField] private bool		isDummyAccessError							= false;				// WiFiアクセスエラーを発生させる
	[SerializeField] private bool		isDummyAccessErrorForResponse				= false;				// ResponseのアクセスエラーをWiFiアクセスエラーをを発生させる
	[SerializeField] private bool		isDummyAccessWarning						= false;				// Warningを発生させる
	[SerializeField] private bool		isDummyApplicationError						= false;				// Applicationエラーを発生させる
	[SerializeField] private bool		isDummyBlockedUser							= false;				// Applicationエラーの警告ブロックユーザエラーを発生させる
	[SerializeField] private bool		isDummyMaintenance							= false;				// メンテナンスを発生させる
	[SerializeField] private bool		isDummyApplicationUpdate					= false;				// アプリケーションアップデートを発生させる
	[SerializeField] private bool		isDummyMasterDataUpdate						= false;				// MasterDataアップデートを発生させる
	[SerializeField] private bool		isDummyAssetBundleUpdate					= false;				// AssetBundleアップデートを発生させる
	[SerializeField] private bool		isDummyOAuthError							= false;				// NPのOAuthエラーを発生させる
	[SerializeField] private bool		isDummyAgeError								= false;				// 年齢制限エラーを発生させる
	[SerializeField] private bool		isDummyEventMaintenance						= false;				// イベントメンテナンスを発生させる
	[SerializeField] private bool		isSaveLocalData								= false;				// LocalData保存
	[SerializeField] private bool		isUnlockWorldAll							= false;				// ワールドの全ダンジョンの解放
	[SerializeField] private bool		isUnlockMenuAll								= false;				// メニューボタンをすべて表示
	[SerializeField] private bool		isLocalNoticeOff							= false;				// ローカル通知を不許可にする
	[SerializeField] private bool		isBattleForceWin							= false;				// 勝利確定
	[SerializeField] private bool		isBattleForceBeat							= false;				// 敗北確定
	[SerializeField] private bool		isJsonGcOff									= false;				// JSONによるGCを抑止する
	[SerializeField] private bool		isAccessPrecheckOff							= false;				// PrecheckAPIを送らない
	[SerializeField] public bool		isVersionCheckOff							= false;				// VersionCheckAPIをガード
	[SerializeField] private bool		isTutorialForLocal							= false;				// LocalDataチュートリアル
	[SerializeField] private bool		isGatchaMovieOff							= false;				// プレゼント演出の抑止
	[SerializeField] private bool		isLockedEventDungeonRandom					= false;				// イベントが開いた時にダンジョンをランダムにオープンする
	[SerializeField] private bool		isSpecialBossClearForNextClearDungeon		= false;				// ContinueBossBattleRetireのダンジョンクリア仕様を強制的にスペシャルボスにする
	[SerializeField] private bool		isSpecialBossForceClear						= false;				// スペシャルボスの強制クリア
	[SerializeField] private WorldQuestData.DAILY_DUNGEON_TYPE		dailyDungeonType	= WorldQuestData.DAILY_DUNGEON_TYPE.NONE;	// デイリークエストのダンジョンタイプ 
	[SerializeField] private int		localSealDungeonType						= 0;					// ローカルフレンドが封印するダンジョン種類
	[SerializeField] private int		gachaMonsterForLocal						= 0;					// ローカルガチャドロップ指定
	[SerializeField] private int		dummyMaintenanceErrorType					= 0;					// メンテナンスのエラータイプ
	[SerializeField] private int		tutorialStepForLocal						= 0;					// LocalDataチュートリアル
	[SerializeField] private float		accessDummyDelay							= 0;					// API遅延挿入の秒指定
	[SerializeField] private int		eventId										= 0;					// イベントID指定
	[SerializeField] private int		battleHistoryId								= 0;					// 戦歴ID指定
	[SerializeField] private bool		isTimeScaleOnGUI							= false;				// TimeScaleを表示する
	[SerializeField] private bool		isFastOnPlay								= false;				// 10倍速で時間を動かす
		private bool		isMinimizedTimeScaleGUI						= false;				// TimeScaleを表示を小さくする
	[SerializeField] private bool		isSkillCheck								= false;				// スキルチェック
	[SerializeField] private bool		isDummyModeForColosseum						= false;				// コロシアム用ダミー
	[SerializeField] private bool		isDisableLocation							= false;				// ロケーションを無効にする
	[SerializeField] private bool		isShortForEndless							= false;				// エンドレスクエストのタイムアウトを短縮する

//	変数定義
	private static APIAgent				instance									= null;				// Single Instance
	/// <summary>
	/// Written only through SetUserId and read through the userId property.
	/// </summary>
	private int							_userId										= 0;

	/// <summary>
	/// Update adds Time.deltaTime each frame, so this follows the scaled game clock rather than
	/// wall time; ClearTimePast puts it back to zero.
	/// </summary>
	private float						m_fTimePastInSec							= 0.0f;				// アプリケーションが立ち上がっている時間(秒)
	private APIAccessOAuth				m_oAccessOAuth								= null;				// オーサー用API
	private APIAccessPurchase			m_oAccessPurchase							= null;				// 購入処理API
	/// <summary>
	/// Pool of request slots. A slot is free while IsValid() is false, and GetFreeAccess hands out
	/// the first free one in index order.
	/// </summary>
	private APIAccess[]					m_oaAccess									= null;				// 通常処理用API
	/// <summary>
	/// Keeps the last request sent through Access with stashing on, so AccessByStash can send it
	/// again after an interposed request such as the asset bundle check.
	/// </summary>
	private APIAccessStash				m_oAccessStash								= null;				// スタッシュ
	/// <summary>
	/// Queue of reserved requests with at most one entry per API id, filled by PushAccessReserve
	/// and emptied front first by PopAccessReserve.
	/// </summary>
	private List<APIAccessReserve>		m_oListAccessReserve						= null;				// 予約用オブジェクト
	private bool						_masterDataConnect							= false;			// MasterData読み込み完了
	private bool						is_force_first_download						= false;			// 初期起動ダウンロード強制
	/// <summary>
	/// Product ids of successful purchase retries, added by the static purchaseRetrySuccess and
	/// reported then cleared on the next Update.
	/// </summary>
	private List<string>				m_oListProductId							= null;				// デベロッパー配信用購入プロダクトIDリスト

	public enum ASSET_BUNDLE_VERSION_ERROR
	{
		NOT_YET,			// まだ
		ERROR,				// エラー（AssetBundleUpdateを再リクエスト）
		NONE,				// エラーなし
	};
	/// <summary>
	/// Set to ERROR by cbAssetBundleFirstSuccess when a bundle needs updating;
	/// IsAssetBundleVersionError reads the value once and puts it back to NOT_YET.
	/// </summary>
	private ASSET_BUNDLE_VERSION_ERROR	m_nAssetBundleVersionError					= ASSET_BUNDLE_VERSION_ERROR.NOT_YET;

	/// <summary>
	/// While true, IsActive reports busy even with no request in flight, and
	/// ShowConnectingIndicator starts no new dialog coroutine.
	/// </summary>
	private bool						m_bAccessFixed								= false;			// アクセス数の固定

	private bool						m_bIndicatorOff								= false;			// インジケータ出力OFF

	private int							m_nStartId									= 0;				// 開始時のアクセスID

	private string						api_root_url								= "http://api-server.example/";	// 接続先API
	private string						api_root_branch								= string.Empty;		// 接続先ブランチ
	[SerializeField] public bool		isOnline									= true;
	[SerializeField] public bool		isUseAssetBundle							= true;
	[SerializeField] public bool		isUseStorePurchae							= true;

	/// <summary>
	/// Starts at 1, so the first stashing Access call sends 2, because m_nAccessId starts at -1 and
	/// no real id matches it.
	/// </summary>
	private int							m_nApiSequenceId							= 1;				// APIシーケンス番号
	/// <summary>
	/// API id of the last request that advanced the sequence number; a repeat of the same id
	/// advances it only when the slot reports a success callback.
	/// </summary>
	private int							m_nAccessId									= -1;				// アクセスしたAPIID

// Singleton インスタンスを返す
	public static APIAgent Instance {
		// Looks the agent up in the scene on first use and caches it; returns null if no APIAgent
		// exists yet.
		get {
			if( instance == null ) {
				instance = (APIAgent)FindObjectOfType( typeof(APIAgent) );
			}
			return instance;
		}
	}

	public bool masterDataConnect {
		get {
			return _masterDataConnect;
		}
	}

	public void SetMasterDataConnect( bool flg ) {
		_masterDataConnect = flg;
	}

	/// <summary>
	/// Runs on this object, so the polling loop ends if the agent is destroyed.
	/// </summary>
	public void MasterDataCoroutineLoadStart() {
		StartCoroutine( MasterDataCoroutineLoad() );
	}

	/// <summary>
	/// Tries to read the master data every 0.1 seconds and sets masterDataConnect only once a read
	/// succeeds; if the read never succeeds, the loop never ends.
	/// </summary>
	public IEnumerator MasterDataCoroutineLoad() {
		while (true) {
			if( VersionDataMgr.ReadMasterDataSingle() ) {
				SetMasterDataConnect( true );
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
// 接続先決定
	public void ChangeBranchForApiRootUrl( string branch_name )
	{
	}

	// 接続先API格納パスを返す
	public string ServerPath {
		get {
			return api_root_url;
		}
	}

	// 可動画面格納パスを返す
	public string ActivityPath {
		// An empty branch name or "develop" gives the fixed address below; any other branch is
		// served under api_root_url.
		get {
			if (string.IsNullOrEmpty(api_root_branch) == true || "develop" == api_root_branch)
			{
				// 会社の共有サーバーは直接APIへ
				return "http://api-server.example/app/" + "ActiveController";
			}
			
			return api_root_url + "app/ActiveController";
		}
	}

	// タイムコール画面にデバッグ情報を表示する文字列
	public string GetDebugDispString() {
		return string.Empty;
	}

//	以下で指定された定数を公開する

	public bool IsOnline {
		get {
			return true;
		}
	}

	public bool IsSystemLog {
		get {
			return false;
		}
	}

	public bool IsAccessLog {
		get {
			return false;
		}
	}

	public bool IsDataLog {
		get {
			return false;
		}
	}

	public bool IsLocalLog {
		get {
			return false;
		}
	}

	public bool IsMasterLog {
		get {
			return false;
		}
	}

	public bool IsJsonLog {
		get {
			return false;
		}
	}

	public bool IsDummyAccessError {
		get {
			return false;
		}
	}

	public bool IsDummyAccessErrorForResponse {
		get {
			return false;
		}
	}

	public bool IsDummyAccessWarning {
		get {
			return false;
		}
	}

	public bool IsDummyApplicationError {
		get {
			return false;
		}
	}

	public bool IsDummyBlockedUser {
		get {
			return false;
		}
	}

	public bool IsDummyMaintenance {
		get {
			return false;
		}
	}

	public bool IsDummyApplicationUpdate {
		get {
			return false;
		}
		set {
			isDummyApplicationUpdate = value;
		}
	}

	public bool IsDummyMasterDataUpdate {
		get {
			return false;
		}
		set {
			isDummyMasterDataUpdate = value;
		}
	}

	public bool IsDummyAssetBundleUpdate {
		get {
			return false;
		}
		set {
			isDummyAssetBundleUpdate = value;
		}
	}

	public bool IsDummyOAuthError {
		get {
			return false;
		}
	}

	public bool IsDummyAgeError {
		get {
			return false;
		}
	}

	public bool IsDummyEventMaintenance {
		get {
			return false;
		}
	}
	public bool IsSaveLocalData {
		get {
			return false;
		}
	}

	public bool IsUnlockWorldAll {
		get {
			return false;
		}
	}

	public bool IsUnlockMenuAll {
		get {
			return false;
		}
	}

	public bool IsLocalNoticeOff {
		get {
			return false;
		}
	}

	public bool IsBattleForceWin {
		get {
			return false;
		}
	}

	public bool IsBattleForceBeat {
		get {
			return false;
		}
	}

	public bool IsJsonGcOff {
		get {
			return false;
		}
	}

	public bool IsAccessPrecheckOff {
		get {
			return false;
		}
	}

	public bool IsVersionCheckOff {
		get {
			return false;
		}
	}

	public bool IsUseAssetBundle {
		get {
			return true;
		}
	}

	public bool IsUseStorePurchase {
		get {
			return true;
		}
	}

	public bool IsTutorialForLocal {
		get {
			return false;
		}
		set {
			isTutorialForLocal = value;
		}
	}

	public bool IsGatchaMovieOff {
		get {
			return false;
		}
	}

	public bool IsLockedEventDungeonRandom {
		get {
			return false;
		}
	}

	public bool IsSpecialBossClearForNextClearDungeon {
		get {
			return false;
		}
	}

	public bool IsSpecialBossForceClear {
		get {
			return false;
		}
	}
	public WorldQuestData.DAILY_DUNGEON_TYPE DailyDungeonType {
		get {
			return WorldQuestData.DAILY_DUNGEON_TYPE.NONE;
		}
	}

	public WorldQuestData.EVENT_DUNGEON_TYPE EventDungeonType {
		get {
#pragma warning disable 162
			return eventDungeonType;
#pragma warning restore 162
		}
	}

	public int LocalSealDungeonType {
		get {
			return 0;
		}
	}

	public int GachaMonsterForLocal {
		get {
			return 0;
		}
	}

	public int DummyMaintenanceErrorType {
		get {
			return 0;
		}
	}

	public int TutorialStepForLocal {
		get {
			return 0;
		}
		set {
			tutorialStepForLocal = value;
		}
	}

	public float AccessDummyDelay {
		get {
			return 0f;
		}
	}

	public int EventId {
		get {
			return 0;
		}
	}

	public int BattleHistoryId {
		get {
			return 0;
		}
	}

	public bool IsSkillCheck {
		get {
			return false;
		}
	}

	public bool IsDummyModeForColosseum {
		get {
			return false;
		}
	}

	public bool IsDisableLocation {
		get {
			return false;
		}
	}

	public bool IsShortForEndless {
		get {
			return false;
		}
	}

	// ユーザーIDを返す
	public int userId {
		get {
			return _userId;
		}
	}

	// ユーザーID設定
	public void SetUserId( int id ) {
#pragma warning disable 162
		_userId = id;
#pragma warning restore 162
	}

	public enum OS_TYPE
	{
		NONE,
		IOS,
		ANDROID,
	};
	/// <summary>
	/// Fixed to ANDROID, so IsANDROID is always true, IsIOS is always false, and OpenAppStore
	/// always uses the Android package id.
	/// </summary>
	public OS_TYPE OsType {
		get {
			return OS_TYPE.ANDROID;
		}
	}

	public bool IsIOS {
		get {
#pragma warning disable 162
			if( OsType != OS_TYPE.IOS ) {
				return false;
			}
			return true;
#pragma warning restore 162
		}
	}

	public bool IsANDROID {
		get {
#pragma warning disable 162
			if( OsType != OS_TYPE.ANDROID ) {
				return false;
			}
			return true;
#pragma warning restore 162
		}
	}

	public bool IsForceFirstDownload {
		get
		{
			return is_force_first_download;
		}
		set
		{
			is_force_first_download = value;
		}
	}

	public float GetTimePast()			{ return m_fTimePastInSec; }
	public void ClearTimePast()			{ m_fTimePastInSec = 0.0f; }
	/// <summary>
	/// The indicator is requested before the flag is stored because ShowConnectingIndicator does
	/// nothing while m_bAccessFixed is true; swapping the two lines would keep the dialog from ever
	/// appearing.
	/// </summary>
	public void SetAccessFixed( bool flag ) {
		if( flag ) {
			ShowConnectingIndicator();
		}
		m_bAccessFixed = flag; 
	}
	public void SetIndicatorOff( bool flag ) { m_bIndicatorOff = flag; }
	/// <summary>
	/// Passed to the server only with API id 1407; every other request sends 0 as its start id.
	/// </summary>
	public int StartId {
		get {
			return m_nStartId;
		}
		set {
			m_nStartId = value;
		}
	}

	public APILocalData GetLocalData() {
		return null;
	}

	public LocalPlayerMgr GetLocalPlayerMgr() {
		return null;
	}

	public LocalMonsterMgr GetLocalMonsterMgr() {
		return null;
	}

	public LocalWorldMgr GetLocalWorldMgr() {
		return null;
	}

	public LocalUserMgr GetLocalUserMgr() {
		return null;
	}

	public LocalGachaMgr GetLocalGachaMgr() {
		return null;
	}

	public LocalFriendMgr GetLocalFriendMgr() {
		return null;
	}

	public LocalShopMgr GetLocalShopMgr() {
		return null;
	}

	public LocalPresentMgr GetLocalPresentMgr() {
		return null;
	}

	public LocalPvpMgr GetLocalPvpMgr() {
		return null;
	}

	public LocalCoopMgr GetLocalCoopMgr() {
		return null;
	}

	public LocalUserData GetLocalPlayer() {
		return null;
	}
	
	public LocalUserData GetLocalUser( int id ) {
		return null;
	}
	
	public List<LocalUserData> GetLocalUserList() {
		return null;
	}

// 起動
	void Awake() {
		// Needs the agent's object to carry the "APIAgent" tag. When a scene load brings a second
		// tagged object, the newcomer finds two objects in its Awake and destroys itself, so the
		// first agent, kept with DontDestroyOnLoad, stays.
		GameObject[] apiAgent = GameObject.FindGameObjectsWithTag("APIAgent");
		if( apiAgent.Length > 1 ) {
			Destroy(gameObject);
			return ;
		}
		DontDestroyOnLoad(gameObject);

		//ユーザーIDの読み込み
		if( PlayerPrefs.HasKey( "uuid" ) ) {
			string uuid = PlayerPrefs.GetString( "uuid" );
		}

		m_oAccessOAuth = new APIAccessOAuth();
		m_oAccessPurchase = new APIAccessPurchase();
		// Every slot is created up front, so the pool never grows and GetFreeAccess never sees a
		// null entry.
		m_oaAccess = new APIAccess[ MAX_REQUEST_BUFFER ];
		for( int ii = 0; ii < m_oaAccess.Length; ii++ ) {
			m_oaAccess[ ii ] = new APIAccess();
		}
		m_oAccessStash = new APIAccessStash();
		m_nAssetBundleVersionError = ASSET_BUNDLE_VERSION_ERROR.NOT_YET;

		m_oListAccessReserve = new List<APIAccessReserve>();
		m_oListProductId = new List<string>();
	}

	public void ConstructMasterDataForCommon() {
	}

	public void ConstructMasterDataForLocal() {
	}

	public void ConstructUserDataForLocal() {
	}

	void Start() {
	}

// ループ
	void Update() {
		// Purchases are reported here, on the agent's own object, rather than inside the static
		// callback. The list is cleared after the loop because changing a List during foreach
		// throws.
		foreach ( string productId in m_oListProductId )
		{
			SendProductIdForPartyTrack(productId);
		}
		m_oListProductId.Clear();

		// The launch coroutine starts only while online, but LaunchProcessStarted is called either
		// way, so the OAuth slot leaves its waiting state in both cases.
		if( m_oAccessOAuth.IsValid() ) {
			if( m_oAccessOAuth.IsWaitLaunchStart() ) {
				if( IsOnline ) {
					NpLaunchProcess npLaunch = NpComponentManager.GetComponent<NpLaunchProcess>();
					StartCoroutine( npLaunch.launchProcess() );
				}
				m_oAccessOAuth.LaunchProcessStarted();
			}
		}

		m_oAccessOAuth.Update();
		m_oAccessPurchase.Update();
		// Each slot's Update() is an IEnumerator, and a new coroutine is started for every slot on
		// every frame.
		for( int ii = 0; ii < m_oaAccess.Length; ii++ ) {
			StartCoroutine( m_oaAccess[ ii ].Update() );
		}
		m_fTimePastInSec += Time.deltaTime;
	}

	//NPのOAuthようにAPIを発行する
	public bool AccessOAuth(Component client,string strSuccessCB, string strErrorCB) {
		if( !m_oAccessOAuth.IsValid() ) {
			m_oAccessOAuth.SetAccess( client, strSuccessCB, strErrorCB );
			ReadyForAccess( client,true,true );
			return true;
		}

		return false;
	}

	//課金に必要なAPIを発行する
	public bool AccessPurchase(string productId,Component client, string strSuccessCB, string strErrorCB) {
		if( !m_oAccessPurchase.IsValid() ) {
			m_oAccessPurchase.SetAccess( productId,client, strSuccessCB, strErrorCB );
			ReadyForAccess( client,true,true );
			return true;
		}
		return false;
	}

	/// <summary>
	/// Read-once check. ERROR returns true and resets to NOT_YET, so a second call returns false.
	/// NONE returns false and also resets. NOT_YET returns false and leaves the state as it is.
	/// </summary>
	public bool IsAssetBundleVersionError() {
		switch( m_nAssetBundleVersionError ) {
		case ASSET_BUNDLE_VERSION_ERROR.ERROR:
			m_nAssetBundleVersionError = ASSET_BUNDLE_VERSION_ERROR.NOT_YET;
			return true;
		case ASSET_BUNDLE_VERSION_ERROR.NONE:
			m_nAssetBundleVersionError = ASSET_BUNDLE_VERSION_ERROR.NOT_YET;
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// Sends API 516 without stashing, so the stash still holds the earlier request that
	/// cbAssetBundleFirstSuccess replays afterwards.
	/// </summary>
	public void AccessForAssetBundle() {
		AccessNoStash( 516, this, "cbAssetBundleFirstSuccess", "cbAssetBundleFirstFail", null );
	}

	/// <summary>
	/// Stops at the first bundle entry whose version info reports an update. The new bundle version
	/// is stored and the user's error cleared unless an update was found while asset bundles are in
	/// use. Either way, the stashed request is then resent.
	/// </summary>
	private void cbAssetBundleFirstSuccess() {
		Debug.Log( "@@ cbAssetBundleFirstSuccess" );
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		foreach(KeyValuePair<string, AssetBundleVersionInfo> kvp in userTemporary.m_oDictAssetBundleInfo) {
			if( VersionDataMgr.CheckAssetBundleVersionInfoUpdated( kvp.Value ) ) {
				m_nAssetBundleVersionError = ASSET_BUNDLE_VERSION_ERROR.ERROR;
				break;
			}
		}
		Debug.Log( "@@ m_nAssetBundleVersionError = " + m_nAssetBundleVersionError );
		if( !( m_nAssetBundleVersionError == ASSET_BUNDLE_VERSION_ERROR.ERROR && Instance.IsUseAssetBundle ) ) {
			// エラーなしで抜けたら本当の最終を格納する
			int ver = masterDataManager.Instance.userTemporary.m_nAssetBundleVersion;
			VersionDataMgr.UpdateAssetBundleVersion( ver );
			// エラー解消
			masterDataManager.Instance.userTemporary.ClearAssetBundleVersionError();
		}

		// ふつうの処理に戻す
		AccessByStash();
	}

	/// <summary>
	/// Resends the same check at once with no delay or retry limit, so failures repeat until a
	/// success callback arrives.
	/// </summary>
	private void cbAssetBundleFirstFail() {
		AccessNoStash( 516, this, "cbAssetBundleFirstSuccess", "cbAssetBundleFirstFail", null );
	}

// API発行
	public void AccessNoStash( int id, Component client, string strSuccessCB, string strErrorCB, APIAccessParameter param ) {
		Access( id, client, strSuccessCB, strErrorCB, param, false, true );
	}

	/// <summary>
	/// Replays the stashed request with isNoStash true, so it goes out under the current sequence
	/// number and leaves the stash as it is. Returns false when no slot is free.
	/// </summary>
	public bool AccessByStash() {
		int id = m_oAccessStash.m_id;
		Component client = m_oAccessStash.m_client;
		string strSuccessCB = m_oAccessStash.m_strSuccessCB;
		string strErrorCB = m_oAccessStash.m_strErrorCB;
		APIAccessParameter param = m_oAccessStash.m_param;
		return Access( id, client, strSuccessCB, strErrorCB, param, false, true );
	}

	/// <summary>
	/// The stash is written before the free-slot check, so a request that finds no slot is still
	/// recorded for AccessByStash, although the sequence number is not advanced. Example with
	/// sequence 1 and last id -1: Access(100) sends 2; another Access(100) sends 3 if the slot
	/// reports a success callback and 2 otherwise; Access(200) then sends the next number.
	/// </summary>
	public bool Access( int id, Component client, string strSuccessCB = null, string strErrorCB = null, APIAccessParameter param = null, bool isRetry = false, bool isNoStash = false ) {
		APIAccess oAccess = GetFreeAccess();
		if( !isNoStash ) {
			m_oAccessStash.Stash( oAccess, id, client, strSuccessCB, strErrorCB, param );
		}
		if( oAccess != null ) {
			int nApiSequenceId = m_nApiSequenceId;
			if( !isNoStash ) {
				if( id == m_nAccessId ) {
					if( oAccess.IsSuccessCallBack() ) {
						// 前回が正しく返ってこなかったアクセスなら増やさない
						nApiSequenceId ++;
					}
				} else {
					nApiSequenceId ++;
				}
				m_nAccessId = id;
				m_nApiSequenceId = nApiSequenceId;
			}
			int nStartId = 0;
			if( id == 1407 ) {
				// allparameterの取得のための処理であるため、読み込んだタイミングを取得
				// PLAYER_ALLPARAMETER
				nStartId = StartId;
			}
			oAccess.SetAccess( id, client, strSuccessCB, strErrorCB, param, isRetry, nApiSequenceId, nStartId );
			// Option 2 of the slot decides whether UI touch state is reset, and option 4 decides
			// whether the connecting dialog is shown.
			ReadyForAccess( client, oAccess.CheckOption( 2 ), oAccess.CheckOption( 4 ) );
			return true;
		}
		return false;
	}

	/// <summary>
	/// With isBlockUI true, client must be non-null, because its own transform tree is reset after
	/// the FaceUI and FaceIndicator trees.
	/// </summary>
	private void ReadyForAccess( Component client, bool isBlockUI, bool isShowIndicator ) {
		if( isBlockUI ) {
			ResetAllUIStatus();
			ResetUIStatusForTransform( client.gameObject.transform );
		}
		if( isShowIndicator ) {
			ShowConnectingIndicator();
		}
	}

	/// <summary>
	/// Returns null when all MAX_REQUEST_BUFFER slots are busy, which makes Access return false.
	/// </summary>
	private APIAccess GetFreeAccess() {
		for( int ii = 0; ii < m_oaAccess.Length; ii++ ) {
			if( !m_oaAccess[ ii ].IsValid() ) {
				return m_oaAccess[ ii ];
			}
		}
		return null;
	}

	public int GetActiveAccessNum() {
		int nNum = 0;
		for( int ii = 0; ii < m_oaAccess.Length; ii++ ) {
			if( m_oaAccess[ ii ].IsValid() ) {
				nNum ++;
			}
		}
		return nNum;
	}

	/// <summary>
	/// Uses a new APIAccess outside the pool, so it neither needs nor takes a free slot. The
	/// request is queued only when AccessImmediately returns true.
	/// </summary>
	public bool ReserveAccess( int id, APIAccessParameter param ) {
		APIAccess oAccess = new APIAccess();
		bool bRet = oAccess.AccessImmediately( id, param );
		if( bRet ) {
			PushAccessReserve( id, param );
		}
		return bRet;
	}

	/// <summary>
	/// An id already queued keeps its place in the queue and only gets the new parameters; a new id
	/// goes to the back.
	/// </summary>
	public void PushAccessReserve( int id, APIAccessParameter param ) {
		foreach( APIAccessReserve oAccessReserve in m_oListAccessReserve ) {
			if( oAccessReserve.AccessId == id ) {
				oAccessReserve.AccessParam = param;
				return ;
			}
		}
		APIAccessReserve oNewReserve = new APIAccessReserve( id, param );
		m_oListAccessReserve.Add( oNewReserve );
	}

	/// <summary>
	/// Takes requests first in, first out; returns null when the queue is empty.
	/// </summary>
	public APIAccessReserve PopAccessReserve() {
		if( m_oListAccessReserve.Count > 0 ) {
			APIAccessReserve oAccessReserve = m_oListAccessReserve[ 0 ];
			m_oListAccessReserve.Remove( oAccessReserve );
			return oAccessReserve;
		}
		return null;
	}

	/// <summary>
	/// Busy if the OAuth slot, the purchase slot or any pooled slot is valid; otherwise the result
	/// is the fixed-access flag.
	/// </summary>
	public bool IsActive() {
		if( m_oAccessOAuth.IsValid() ) {
			return true;
		}
		if( m_oAccessPurchase.IsValid() ) {
			return true;
		}
		for( int ii = 0; ii < m_oaAccess.Length; ii++ ) {
			if( m_oaAccess[ ii ].IsValid() ) {
				return true;
			}
		}
		return m_bAccessFixed;
	}

	/// <summary>
	/// Unlike IsActive, this ignores m_bAccessFixed and depends only on the slots' own UI-block
	/// state.
	/// </summary>
	public bool IsBlockUI() {
		if( m_oAccessOAuth.IsBlockUI() ) {
			return true;
		}
		if( m_oAccessPurchase.IsBlockUI() ) {
			return true;
		}
		for( int ii = 0; ii < m_oaAccess.Length; ii++ ) {
			if( m_oaAccess[ ii ].IsBlockUI() ) {
				return true;
			}
		}
		return false;
	}

	public void ResetAllUIStatus() {
		GameObject obj = GameObject.Find( "GUI/Face/FaceUI" );
		if( obj != null ) {
			ResetUIStatusForTransform( obj.transform );
		}
		obj = GameObject.Find( "GUI/Face/FaceIndicator" );
		if( obj != null ) {
			ResetUIStatusForTransform( obj.transform );
		}
	}

	/// <summary>
	/// Walks the tree depth first, resetting children before their parent, and clears touch state
	/// on every GUICollider it finds.
	/// </summary>
	public void ResetUIStatusForTransform( Transform trnP ) {
		foreach( Transform trn in trnP ) {
			ResetUIStatusForTransform( trn );
		}
		GUICollider col = (GUICollider)trnP.gameObject.GetComponent( typeof( GUICollider ) );
		if( col != null ) {
			col.ResetTouchStatus();
		}
	}

	/// <summary>
	/// Nothing happens when indicators are switched off, when access is fixed, or when the scene
	/// has no "GUI" object. Each call that gets through starts its own delayed coroutine, started
	/// by name.
	/// </summary>
	public void ShowConnectingIndicator() {
		if( m_bIndicatorOff ) {
			return ;
		}
	if( !m_bAccessFixed  && null != GameObject.Find( "GUI" ) ) {
			StartCoroutine( "ConnectingCoroutine" );
	}
}

/// <summary>
/// WaitForSeconds follows Time.timeScale, so the 0.5 second delay stretches or shrinks with the
/// time scale. The dialog opens after it without checking whether the request has finished.
/// </summary>
private IEnumerator ConnectingCoroutine() {
	yield return new WaitForSeconds( 0.5f );
	GUIManager.ShowCommonDialog( null, true, "ConnectingDialog", null, null, 0.2f );
}

//--ログイン画面生成-------------------------------------------------------
public void CallScreenForLogin() {
	// The OAuth state is cleared and all common dialogs closed before the logo screen is
	// requested, so sign-in starts again from the beginning.
	NpOAuthController.clearInitialized();
    GUIManager.CloseAllCommonDialog();
    GUIMain.ResetTutorialData();
	GUIMain.ReqScreen("UIFennedorLogo/" + Time.deltaTime, true);
}

//--ログイン画面生成-------------------------------------------------------
public void CallScreenForPlayerChange() {
	// Like CallScreenForLogin, but it also clears master, client, album and new-item data, so
	// nothing from the previous player carries over to the next one.
	NpOAuthController.clearInitialized();
	masterDataManager.Instance.ClearForTransferedUser();
	ClientDataMgr.ClearAll();
	AlbumDataMgr.ClearAll();
	NewDataMgr.ClearAll();
    GUIManager.CloseAllCommonDialog();
    GUIMain.ResetTutorialData();
	GUIMain.ReqScreen("UIFennedorLogo/" + Time.deltaTime, true);
}

public void CallScreenForDataUpdate() {
    GUIManager.CloseAllCommonDialog();
    GUIMain.ResetTutorialData();
	GUIMain.ReqScreen("UIDownload/" + Time.deltaTime, true);
}

public void CallScreenForEventExpired() {
	GUIManager.CloseAllCommonDialog();
	GUIMain.ConnectReqScreenWorldSelect();
}

//--ユーティリティ---------------------------------------------------------
public string FixPath( string afterPath ) {
	// Null or empty input returns "" rather than ServerPath. Otherwise every leading slash is
	// removed before joining, so "//a/b" becomes ServerPath + "a/b", with no doubled slash.
	if( afterPath == null || afterPath.Length <= 0 ) {
		return "";
	}

	while( afterPath.IndexOf( "/" ) == 0 ) {
		afterPath = afterPath.Substring( 1 );
	}

	string beforePath = null;
	beforePath = ServerPath + afterPath;
	return beforePath;
}

public string GetUrlBasePath() {
#pragma warning disable 162
	return ServerPath;
#pragma warning restore 162
}

//--ウエブ画面埋め込み-----------------------------------------------------
//エベントヘルプ画面URL
public string GetUrlForEventHelp() {
	// イベント詳細
	string strUrl = ServerPath + "world/event/WorldEventInfo";
	return strUrl;
}

public string GetUrlForEventRanking() {
	// イベントランキング
	string strUrl = ServerPath + "world/event/WorldEventRanking?page=1";
	return strUrl;
}

public string GetUrlForEventReward() {
	// イベントリワード
	string strUrl = ServerPath + "world/event/WorldEventRankingReward";
	return strUrl;
}
// コロシアムリーグ
public string GetUrlForColosseumLeague_Logo() {
	string strUrl = ServerPath + "colosseum/ColosseumTitle";
	return strUrl;
}
public string GetUrlForColosseumLeague_Prize() {
	string strUrl = ServerPath + "colosseum/ColosseumReward";
	return strUrl;
}
public string GetUrlForColosseumLeague_Ranking() {
	string strUrl = ServerPath + "colosseum/ColosseumRanking";
	return strUrl;
}
public string GetUrlForColosseumLeague_Help() {
	string strUrl = ServerPath + "colosseum/ColosseumInfo";
	return strUrl;
}
public string GetUrlForColosseumLeague_Tutorial() {
	string strUrl = ServerPath + "colosseum/ColosseumTutorial";
	return strUrl;
}

public string GetUrlForSupportAgreement() {
	// 利用規約
	string strUrl = ServerPath + "agreement/AgreementView";
	return strUrl;
}

public string GetUrlForSupportPayment() {
	// 資金決済に関する表記
	string strUrl = ServerPath + "agreement/PaymentAgreementView";
	return strUrl;
}	

public string GetUrlForSupportSpecificTrade() {
	// 特定商取引に関する表記
	string strUrl = ServerPath + "agreement/SpecificTradeView";
	return strUrl;
}	

public string GetUrlForGachaHistory() {
	string strUrl = ServerPath + "gacha/UserGachaHistory";
	return strUrl;
}	

public string GetUrlForGachaBannerDetail(int bannerId) {
	// The id is joined into the query string as its decimal text with no further encoding.
	string strUrl = ServerPath + "gacha/GachaBannerDetail?gachaBannerId=" + bannerId;
	return strUrl;
}	

public string GetUrlForHelpDetail(int helpId) {
	string strUrl = ServerPath + "help/HelpView?helpId=" + helpId;
	return strUrl;
}
public string GetUrlForHelpHatena(string hatena) {
	// The string is appended to the query as given, with no escaping, so callers must pass text
	// that is already valid in a URL.
	string strUrl = ServerPath + "help/SupportView?view="+ hatena;
	return strUrl;
}
public string GetUrlForInformation(int infoId) {
	string strUrl = ServerPath + "information/InformationView?userInfoIds="+ infoId;
	return strUrl;
}
// GachaTop
public string GetUrlForGachaTopView() {
	// 詳細ボタン
	string strUrl = ServerPath + "gacha/GachaTopView?gachaTopId=1";
	return strUrl;
}
public string GetUrlForGachaTopNormal() {
	// 召喚ガチャボタン
	string strUrl = ServerPath + "gacha/GachaTopView?gachaTopId=2";
	return strUrl;
}
public string GetUrlForGachaTopRare() {
	// 未大砲ガチャボタン
	string strUrl = ServerPath + "gacha/GachaTopView?gachaTopId=1";
	return strUrl;
}
public string GetUrlForGachaResultView(int infoId) {
	// ガチャ結果
	string strUrl = ServerPath + "gacha/GachaResultView?gachaPlayId="+ infoId;
	return strUrl;
}	
public string GetUrlForBannerNikotama() {
	string strUrl = ServerPath + "gacha/GachaBannerDetail?gachaBannerId=1"+"&tplType=nikotama&returnUrl=GachaTopView";
	return strUrl;
}
public string GetUrlForBannerGachaPt() {
	string strUrl = ServerPath + "gacha/GachaBannerDetail?gachaBannerId=1"+"&tplType=gachapoint&returnUrl=GachaTopView";
	return strUrl;
}
public string GetUrlForBannerMaterialMonster() {
	string strUrl = ServerPath + "gacha/GachaBannerDetail?gachaBannerId=1"+"&tplType=fusionmaterial&returnUrl=GachaTopView";
	return strUrl;
}
public string GetUrlForBannerStarPiece() {
	string strUrl = ServerPath + "gacha/GachaBannerDetail?gachaBannerId=1"+"&tplType=starpiece&returnUrl=GachaTopView";
	return strUrl;
}
public string GetUrlForSRWinner() {
	string strUrl = ServerPath + "gacha/GachaHighrareView/";
	return strUrl;
}
public string GetUrlForCodeInput() {
	string strUrl = ServerPath + "option/GameCodeTop";
	return strUrl;
}
public string GetUrlForCodeInputFriend() {
	string strUrl = ServerPath + "option/GameCodeTop/?viewSelectFlg=1";
	return strUrl;
}
public string GetUrlForFriendInvite() {
	string strUrl = ServerPath + "friend/FriendInviteTop";
	return strUrl;
}
public string GetUrlForEndlessDungeonHowToPlay() {
	// 無限エンドレスダンジョンのトップ
	string strUrl = ServerPath + "world/endless/WorldEndlessDungeonInfo";
	return strUrl;
}

public string GetUrlForOpenEventList() {
	// 開催イベント一覧
	string strUrl = ServerPath + "information/InformationEventView";
	return strUrl;
}	

public string GetUrlForSpecialLoginBonus() {
	// スペシャルログインボーナス
	string strUrl = ServerPath + "login/SpecialLoginBonus";
	return strUrl;
}	

public string GetUrlForComeBack() {
	// カムバック
	string strUrl = ServerPath + "comeback/ComebackLoginBonus";
	return strUrl;
}	

public string GetUrlForPanelMission(int Id) {
	// パネルミッション詳細
	string strUrl = ServerPath + "mission/PanelMissionDetail?sheetDetailId=" + Id;
	return strUrl;
}

public string GetUrlForPanelMissionDetailes() {
	// パネルミッション
	string strUrl = ServerPath + "mission/PanelMissionInfo";
	return strUrl;
}

public string GetUrlForMultiQuestHowToPlay() {
	// マルチクエストガイド
	string strUrl = ServerPath + "multi/MultiPlayInfo";
	Debug.Log(strUrl);
	return strUrl;
}	

public string GetUrlForMultiQuestReward() {
	// マルチクエストリウォード
	string strUrl = ServerPath + "multi/MultiPlayReward";
	return strUrl;
}	

//--各種処理系-------------------------------------------------------------
public void LocalPushForStaminaRecovery( int waitSec ) {
	// Every pending local notification is cancelled first, so a call with waitSec 0 or with the
	// life-push flag off only clears the schedule.
	if( Instance.IsOnline ) {
		NpPushController.CancelAllLocalNotifications();
	}

	if( ClientDataMgr.CheckClientFlag( ClientDataMgr.DATA_ID.PUSH_LIFE ) ) {
		if( waitSec > 0 ) {
			if( Instance.IsOnline ) {
				NpPushController.LocalPushSend( "ライフが全回復しました！", 0, waitSec );
			}
		}
	}
}

//----------------------------------

public void OpenAppStore() {
	if( IsANDROID ) {
		NpURLController.OpenAppPageInAppStore( APP_ID_FOR_ANDROID );
	} else if( IsIOS ) {
		NpURLController.OpenAppPageInAppStore( APP_ID_FOR_IOS );
	}
}

//Ｉｎａｐｐ決済へのCOMMAND
public void RetryTransactionStartUp(){
	// Both retry entry points pass the same static success and error handlers.
	NpPurchaseController.retryTransactionStartUp( new NpPurchaseController.retryTransSuccess( purchaseRetrySuccess ),
	                                              new NpPurchaseController.retryTransError( purchaseRetryError ) );
}

public void RetryTransaction(){
	NpPurchaseController.RetryTransaction( new NpPurchaseController.retryTransSuccess( purchaseRetrySuccess ),
	                                       new NpPurchaseController.retryTransError( purchaseRetryError ) );
}

/// <summary>
/// Static, so it reaches the agent through Instance. The product id is queued only when the status
/// string is "1", and it is reported later from Update rather than here.
/// </summary>
public static void purchaseRetrySuccess( string res ){
	JSONObject jsonRes = new JSONObject( res );
	JSONObject jsonReq = jsonRes.GetJSONObject( "reqData" );
	JSONObject jsonResData = jsonRes.GetJSONObject( "resData" );

	JSONObject jsonReqIAP = jsonReq.GetJSONObject( "060103" );
	string productId = jsonReqIAP.GetString( "productId" );

	JSONObject jsonResIAP = jsonResData.GetJSONObject( "060103" );
	string result = jsonResIAP.GetString( "status" );

	// 課金成功だったらプロダクトIDをAPIAgentのインスタンスへ登録する
	if ( result == "1" && productId != null ) {
		Instance.m_oListProductId.Add( productId );
	}

}

// デベロッパーポータル配信用プロダクトIDの発行
private void SendProductIdForPartyTrack( string productId )
{
	CacheProductInfo Info = CacheProductMgr.SearchInfo( productId );
	string product_name = Info.Title;
	int quantity = 1;
	string currency_code = Info.CurrencyCode;
	double price = 0.0;
	double.TryParse( Info.PriceNumber, out price );
	string price_string = Info.Price;
	if( double.TryParse( price_string.Replace( "￥", string.Empty ).Replace( ",", string.Empty ), out price ) == false ) {
		double.TryParse( price_string.Replace( "￥", string.Empty ), out price );
	}
	currency_code = "JPY";

	Partytrack.sendPayment( productId, quantity, currency_code, price );

	// The purchased in-game amount is added to the local StarPiece count only while user data is
	// loaded.
	if( masterDataManager.Instance.IsUserDataValid ) {
		int now_starpies = masterDataManager.Instance.userDataInfo.StarPiece;
		now_starpies += Info.NumInGame;
		masterDataManager.Instance.userDataInfo.StarPiece = now_starpies;
	}
}

/// <summary>
/// Left empty, so a failed retry changes no state and queues nothing.
/// </summary>
public static void purchaseRetryError( int state, string res ){
	//Nothing to do in case of retry failed.
}


/// <summary>
/// Only writes a log line.
/// </summary>
public void CoolbackNetworkOK(){

	Debug.Log( "====ok" );

}

public void CoolbackNetworkNG(){
	Debug.Log( "====ng" );
}

}
