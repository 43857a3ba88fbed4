/*
 * Loads asset bundles from a URL, the download cache or a local file, and raw files such as text,
 * images or audio. The loading runs on coroutines of one controller object that is created on
 * first use and kept across scenes. Each static entry point builds an AsyncData handle, starts a
 * coroutine and returns the handle at once; the caller polls GetState until COMPLETE or ERROR and
 * then reads the results. The coroutines fill the handle through its underscore setters, placing
 * loaded objects in the order of the requested names. Except in NoUnload variants, the bundle is
 * unloaded with Unload(false) after loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// AssetBundle用ローダー1.05
/// 使い方
/// NpAssetBundleLoadController.ASyncLoad( new string[]{"_MainCanvas"}, "");
/// </summary>
public class NpAssetBundleLoadController : MonoBehaviour
{	
	/// <summary>
	/// 非同期でロードしに来るデータ。
	/// </summary>
	public class AsyncData
	{	
		/// <summary>
		/// The coroutines set LOADING first, then COMPLETE or ERROR. ERROR comes only from a failed
		/// download or a file that did not open; a requested name missing from the bundle is logged
		/// but still ends in COMPLETE.
		/// </summary>
		public enum eState
		{
			NONE,
			LOADING,
			COMPLETE,
			ERROR
		};
		
		private eState					m_State;
		
		private string 					m_URL;
		private int						m_Version;
		private ThreadPriority			m_Prio;
		
		/// <summary>
		/// One slot per requested name, in request order. Raw-data loads never set it, and bundle
		/// loads publish it before any object is loaded, so its slots fill while the state is
		/// LOADING.
		/// </summary>
		private Object[]				m_AllData		= null;
		private string[]				m_ObjectName;
		
		/// <summary>
		/// Set only for URL loads. File loads leave it null, so for them progress reads 0 and the
		/// raw getters and GetDataName return null.
		/// </summary>
		private WWW 					m_WWW			= null;
		/// <summary>
		/// Held only for CreateFromFileNoUnload, so that AssetUnload can release the file bundle
		/// later.
		/// </summary>
		private AssetBundle				m_AssetBundle	= null;
		/// <summary>
		/// One request per requested name when objects load asynchronously. Requests are issued one
		/// after another, so an entry stays null until its turn comes.
		/// </summary>
		private AssetBundleRequest[] 	m_AsyncObjRequest = null;
		
		private bool					m_IsCache;
		/// <summary>
		/// Makes DataLoadCoroutine use LoadAsync with per-frame waits instead of a synchronous Load
		/// for each object.
		/// </summary>
		private bool					m_IsAsyncDataLoad;
		

		public AsyncData( string url, ThreadPriority prio, bool isCache, int cacheVersion, string[] objName, bool isAsyncDataLoad )
		{
			m_URL		= url;
			m_Prio		= prio;
			
			m_IsCache	= isCache;
			m_Version	= cacheVersion;

			m_ObjectName = objName;
			
			m_IsAsyncDataLoad = isAsyncDataLoad;
			
			m_State		= eState.NONE;
			
			m_AllData	= null;
			m_AsyncObjRequest = null;
			
			m_WWW		= null;
		}
		
		public string GetURL()
		{
			return m_URL;
		}
		
		public int GetVersion()
		{
			return m_Version;
		}

		public eState GetState()
		{
			return m_State;
		}
        
		public Object[] GetAllData()
		{
			if( m_AllData == null ){
				Debug.LogError( "AssetBundeLoader::GetAllData() : Download failure? or Use AsyncLoadRawData?");
			}
			return m_AllData;
		}
		
		/// <summary>
		/// ロード進捗状況を返す。
		/// </summary>
		public float GetProgress()
		{
			// Covers only the download, from 0 to 1, and not the object loading that follows it;
			// GetAsyncDataProgress reports that part.
			if( m_WWW != null ){
				return m_WWW.progress;
			}
			return 0;
		}
		
		/// <summary>
		/// Dataのロード進捗状況を返す。
		/// </summary>
		public float	GetAsyncDataProgress( int index )
		{
			// An index whose request has not been issued yet reads as 0, and so does any index
			// past the end.
			if( m_AsyncObjRequest != null && index < m_AsyncObjRequest.Length && m_AsyncObjRequest[index] != null ){
				return m_AsyncObjRequest[index].progress;
			}
			return 0;
		}
		
		public int	GetAsyncDataNum()
		{
			if( m_AsyncObjRequest != null ){
				return m_AsyncObjRequest.Length;
			}
			return 0;
		}
		
		/// <summary>
		/// 指定したデータ名のデータを返す。
		/// </summary>
		public Object GetDataName( string dataName )
		{
			// Loads the named object from the downloaded bundle on each call, separately from the
			// preloaded list in GetAllData.
			if( m_WWW != null && m_WWW.assetBundle != null ){
				if( m_WWW.assetBundle.Contains( dataName ) ) {
					return m_WWW.assetBundle.Load( dataName );
				} else {
					NpDebugLogController.Log("NpAssetBundleLoadController::GetDataName() : not found Data = " + dataName );
				}
			}
			return null;
		}
		
		/// <summary>
		/// Assetをアンロードする。(自動でアンロードしない時だけ使用)
		/// </summary>
		public void AssetUnload()
		{
			// Handles both sources: the bundle held by the download and the bundle kept from a
			// file. Unload(false) frees the bundle data but leaves objects already loaded from it
			// alive.
			if( m_WWW != null && m_WWW.assetBundle != null ){
				m_WWW.assetBundle.Unload( false );
			}
			if( m_AssetBundle != null ){
				m_AssetBundle.Unload( false );
				m_AssetBundle = null;
			}
		}
		
		/// <summary>
		/// 画像ファイルを取得する。
		/// </summary>
		public Texture GetRawDataTexture()
		{
			// The raw getters read straight from the download, so they return null for file loads
			// and are meant to be read once the state is COMPLETE.
			if( m_WWW != null ){
				return m_WWW.texture;
			}
			return null;
		}
		
		/// <summary>
		/// テキストファイル等を取得する。
		/// </summary>
		public string GetRawDataText()
		{
			if( m_WWW != null ){
				return m_WWW.text;
			}
			return null;
		}
		
		/// <summary>
		/// 音声ファイルを取得する。
		/// </summary>
		public AudioClip GetRawDataAudio()
		{
			if( m_WWW != null ){
				return m_WWW.audioClip;
			}
			return null;
		}
		
		/// <summary>
		/// バイナリデータを取得する。
		/// </summary>
		public byte[] GetRawDataBytes()
		{
			if( m_WWW != null ){
				return m_WWW.bytes;
			}
			return null;
		}
		
		public ThreadPriority GetPrio()
		{
			return m_Prio;
		}

		public bool IsCache()
		{
			return m_IsCache;
		}
		
		public bool IsAsyncDataLoad()
		{
			return m_IsAsyncDataLoad;
		}
		
		// for Controller. warning no need call.
		public WWW		_GetWWW()										{ return m_WWW;				}
		/// <summary>
		/// Written by this controller's coroutines to publish their state and results into the
		/// handle.
		/// </summary>
		public void		_SetWWW( WWW www )								{ m_WWW = www;				} 
		public void		_SetAssetBundle( AssetBundle asset )			{ m_AssetBundle = asset;	} 
		public void		_SetState( eState state )						{ m_State = state;			} 
		public void		_SetAllData( Object[] allData )					{ m_AllData = allData;		}
		public string[]	_GetObjectName()								{ return m_ObjectName;		}
		public void		_SetAsyncObjRequest( AssetBundleRequest[] request)	{ m_AsyncObjRequest = request;			}
	}

	/// <summary>
	/// The single live controller. Awake destroys any extra instance, so all coroutines run on this
	/// one object.
	/// </summary>
	static private NpAssetBundleLoadController  s_This		= null;
	/// <summary>
	/// Set in OnApplicationQuit. After that, GetInstance stops creating controllers and returns
	/// null.
	/// </summary>
	static private bool s_IsShuttingDown;
	
	static private NpAssetBundleLoadController GetInstance()
	{
		if( s_This == null && !s_IsShuttingDown ) {
			s_This = Instantiate();
		}
		return s_This;
	}

	static private NpAssetBundleLoadController Instantiate()
	{
		// AddComponent runs Awake immediately, and Awake already registers the new component in
		// s_This; GetInstance then stores the same reference again.
		var loader = new GameObject("NpAssetBundleLoadController");
		DontDestroyOnLoad(loader);
		var ctrl = loader.AddComponent<NpAssetBundleLoadController>();
		return ctrl;
	}

	/// <summary>
	/// 非同期でローディングを行う。
	/// </summary>
	static public AsyncData	ASyncLoad( string[] objName, string url )
	{
		// All public loaders wrap Loading. Plain variants use Normal priority, no cache and
		// automatic unload. NoUnload variants keep the bundle, Cache variants pass a cache
		// version, and the bool turns on asynchronous object loading.
		return Loading( objName, url, false, ThreadPriority.Normal, false, 0, true );
	}
	
	/// <summary>
	/// 非同期でローディングを行う。
	/// </summary>
	static public AsyncData	ASyncLoad( string[] objName, string url, bool isAsyncDataLoad )
	{
		return Loading( objName, url, isAsyncDataLoad, ThreadPriority.Normal, false, 0, true );
	}
	
	/// <summary>
	/// 非同期でローディングを行う。
	/// </summary>
	static public AsyncData	ASyncLoad( string[] objName, string url, ThreadPriority prio)
	{
		return Loading( objName, url, false, prio, false, 0, true );
	}
	
	/// <summary>
	/// 非同期でローディングを行う。
	/// </summary>
	static public AsyncData	ASyncLoad( string[] objName, string url, bool isAsyncDataLoad, ThreadPriority prio)
	{
		return Loading( objName, url, isAsyncDataLoad, prio, false, 0, true );
	}
	
	
	/// <summary>
	/// 非同期でローディングを行う。自動でUnloadしない
	/// </summary>
	static public AsyncData	ASyncLoadNoUnload( string[] objName, string url )
	{
		return Loading( objName, url, false, ThreadPriority.Normal, false, 0, false );
	}
	
	/// <summary>
	/// 非同期でローディングを行う。自動でUnloadしない
	/// </summary>
	static public AsyncData	ASyncLoadNoUnload( string[] objName, string url, bool isAsyncDataLoad )
	{
		return Loading( objName, url, isAsyncDataLoad, ThreadPriority.Normal, false, 0, false );
	}
	
	/// <summary>
	/// 非同期でローディングを行う。自動でUnloadしない
	/// </summary>
	static public AsyncData	ASyncLoadNoUnload( string[] objName, string url, ThreadPriority prio)
	{
		return Loading( objName, url, false, prio, false, 0, false );
	}
	
	/// <summary>
	/// 非同期でローディングを行う。自動でUnloadしない
	/// </summary>
	static public AsyncData	ASyncLoadNoUnload( string[] objName, string url, bool isAsyncDataLoad, ThreadPriority prio)
	{
		return Loading( objName, url, isAsyncDataLoad, prio, false, 0, false );
	}
	

	/// <summary>
	/// キャッシュ用の非同期ローディング。
	/// </summary>
	static public AsyncData	ASyncLoadCache( string[] objName, string url, int cacheVersion )
	{
		return Loading( objName, url, false, ThreadPriority.Normal, true, cacheVersion, true );
	}

	/// <summary>
	/// キャッシュ用の非同期ローディング。
	/// </summary>
	static public AsyncData	ASyncLoadCache( string[] objName, string url, int cacheVersion, bool isAsyncDataLoad )
	{
		return Loading( objName, url, isAsyncDataLoad, ThreadPriority.Normal, true, cacheVersion, true );
	}
		/// <summary>
	/// キャッシュ用の非同期ローディング。
	/// </summary>
	static public AsyncData	ASyncLoadCache( string[] objName, string url, int cacheVersion, ThreadPriority prio )
	{
		return Loading( objName, url, false, prio, true, cacheVersion, true );
	}

	/// <summary>
	/// キャッシュ用の非同期ローディング。
	/// </summary>
	static public AsyncData	ASyncLoadCache( string[] objName, string url, int cacheVersion, bool isAsyncDataLoad, ThreadPriority prio )
	{
		return Loading( objName, url, isAsyncDataLoad, prio, true, cacheVersion, true );
	}




	/// <summary>
	/// キャッシュ用の非同期ローディング。自動でUnloadしない。
	/// </summary>
	static public AsyncData	ASyncLoadCacheNoUnload( string[] objName, string url, int cacheVersion )
	{
		return Loading( objName, url, false, ThreadPriority.Normal, true, cacheVersion, false );
	}

	/// <summary>
	/// キャッシュ用の非同期ローディング。自動でUnloadしない。
	/// </summary>
	static public AsyncData	ASyncLoadCacheNoUnload( string[] objName, string url, int cacheVersion, bool isAsyncDataLoad )
	{
		return Loading( objName, url, isAsyncDataLoad, ThreadPriority.Normal, true, cacheVersion, false );
	}
		/// <summary>
	/// キャッシュ用の非同期ローディング。自動でUnloadしない。
	/// </summary>
	static public AsyncData	ASyncLoadCacheNoUnload( string[] objName, string url, int cacheVersion, ThreadPriority prio )
	{
		return Loading( objName, url, false, prio, true, cacheVersion, false );
	}

	/// <summary>
	/// キャッシュ用の非同期ローディング。自動でUnloadしない。
	/// </summary>
	static public AsyncData	ASyncLoadCacheNoUnload( string[] objName, string url, int cacheVersion, bool isAsyncDataLoad, ThreadPriority prio )
	{
		return Loading( objName, url, isAsyncDataLoad, prio, true, cacheVersion, false );
	}




	/// <summary>
	/// URLからデータを非同期ローディングする。
	/// </summary>
	static private AsyncData	Loading( string[] objName, string url, bool isAsyncDataLoad, ThreadPriority prio, bool isCache, int cacheVersion, bool isUnload )
	{
		AsyncData ad = new AsyncData( url, prio, isCache, cacheVersion, objName, isAsyncDataLoad );
		// ロード開始
		NpAssetBundleLoadController ctrl = GetInstance();
		// StartCoroutine runs LoadCoroutine up to its first yield, so the returned handle is
		// already LOADING even though nothing has finished yet.
		ctrl.StartCoroutine( ctrl.LoadCoroutine( ad, isUnload) ); 
		return ad;
	}
	
	
    /// <summary>
	/// ファイルから直接石案をしたい場合。
	/// </summary>
	static public AsyncData	CreateFromFile( string[] objName, string path)
	{
		return CreateFromFile( objName, path, false );
	}
		/// <summary>
	/// ファイルから直接石案をしたい場合。
	/// </summary>
	static public AsyncData	CreateFromFile( string[] objName, string path, bool isAsyncDataLoad )
	{
		// The path is stored in the URL field. CreateCoroutine reads only the path, the names and
		// the async flag from the handle.
		AsyncData ad = new AsyncData( path, ThreadPriority.Normal, false, 0, objName, isAsyncDataLoad);
		NpAssetBundleLoadController ctrl = GetInstance();
		ctrl.StartCoroutine( ctrl.CreateCoroutine( ad, true) ); 
		return ad;
	}
	


	/// <summary>
	/// ファイルから直接石案をしたい場合。
	/// </summary>
	static public AsyncData	CreateFromFileNoUnload( string[] objName, string path)
	{
		return CreateFromFileNoUnload( objName, path, false );
	}
		/// <summary>
	/// ファイルから直接石案をしたい場合。
	/// </summary>
	static public AsyncData	CreateFromFileNoUnload( string[] objName, string path, bool isAsyncDataLoad)
	{
		// Same as CreateFromFile, but the opened bundle is kept in the handle until AssetUnload
		// releases it.
		AsyncData ad = new AsyncData( path, ThreadPriority.Normal, false, 0, objName, isAsyncDataLoad);
		NpAssetBundleLoadController ctrl = GetInstance();
		ctrl.StartCoroutine( ctrl.CreateCoroutine( ad, false) ); 
		return ad;
	}
	
	/// <summary>
	/// 画像やテキストファイルをロードしたい場合。
	/// </summary>
  	static public AsyncData	ASyncLoadRawData( string url )
	{
		return ASyncLoadRawData( url, ThreadPriority.Normal );
	}
	
	/// <summary>
	/// 画像やテキストファイルをロードしたい場合。
	/// </summary>
	static public AsyncData	ASyncLoadRawData( string url, ThreadPriority prio )
	{
		// No object names are passed, so GetAllData stays null; results come only from the raw
		// getters.
		AsyncData ad = new AsyncData( url, prio ,false, 0, null, false);
		NpAssetBundleLoadController ctrl = GetInstance();
		ctrl.StartCoroutine( ctrl.LoadRawDataCoroutine( ad ) ); 
		return ad;
	}
	
	
	void Awake()
	{
		// Keeps the first controller and destroys any later one, including one placed in a scene,
		// so s_This always names the surviving object.
		if( s_This == null ) {
			s_This = this;
			DontDestroyOnLoad( this.gameObject );
		}else{
			Destroy( this.gameObject );
		}
	}
	
	
	/// <summary>
	/// AssetBundleのローディングを行うコルーチン
	/// </summary>
	private IEnumerator LoadCoroutine( AsyncData data, bool isUnload )
	{	
		data._SetState( AsyncData.eState.LOADING );
		WWW www = null;
		if( data.IsCache() ) {
			while( Caching.ready == false ) { // キャッシュ初期化待ち
				yield return new WaitForEndOfFrame();
			}
			// With the cache, the same URL and version reuse the stored copy, while a different
			// version number downloads the file again.
			www = WWW.LoadFromCacheOrDownload( data.GetURL(), data.GetVersion() );
		}else{
			www = new WWW( data.GetURL() );
		}
		www.threadPriority = data.GetPrio();
		
		data._SetWWW( www );

		// Yielding the WWW suspends this coroutine until the download finishes or fails.
		yield return www;

		if( www.error == null ) {
			if( www.assetBundle != null ) {
				// nameList has one entry per requested name, so loaded objects line up with the
				// names given to the handle by index.
				List<string>	nameList = FindObjectList( www.assetBundle, data._GetObjectName() );
				yield return StartCoroutine( DataLoadCoroutine( data, www.assetBundle, nameList ) );
				// Runs before COMPLETE is set, so a caller polling the state finds the materials
				// already relinked.
				RefreshMaterial( www.assetBundle );
			}else{
				Debug.LogWarning ("NpAssetBundleLoadController::AsyncCoroutine() : not AssetBundle! url = " + data.GetURL() );
			}
			
			// A download that is not a bundle also ends here in COMPLETE, with GetAllData still
			// null.
			data._SetState( AsyncData.eState.COMPLETE );
			
			// Only the auto-unload variants release the bundle here. NoUnload variants leave it on
			// the download for AssetUnload.
			if( isUnload && www.assetBundle != null ) {
				www.assetBundle.Unload( false );
			}
			
		}else{
			Debug.LogError( data.GetURL() + "\n" + www.error );
			data._SetState( AsyncData.eState.ERROR );
		}
	}

	/// <summary>
	/// 画像やテキストファイルなどを読み込む
	/// </summary>
	private IEnumerator LoadRawDataCoroutine( AsyncData data )
	{	
		// Same download path as LoadCoroutine, but with no cache and no bundle handling; the
		// payload stays in the WWW for the raw getters.
		data._SetState( AsyncData.eState.LOADING );
		WWW www = null;
		www = new WWW( data.GetURL() );
		www.threadPriority = data.GetPrio();
		
		data._SetWWW( www );

		yield return www;

		if( www.error == null ) {
			data._SetState( AsyncData.eState.COMPLETE );
		}else{
			Debug.LogError( data.GetURL() + "\n" + www.error );
			data._SetState( AsyncData.eState.ERROR );
		}
	}
	
	/// <summary>
	/// Create用コルーチン
	/// </summary>
	private IEnumerator CreateCoroutine( AsyncData data, bool isUnload )
	{
		NpDebugLogController.Log( data.GetURL() );
		// The file opens synchronously before the state turns LOADING, and a null result ends in
		// ERROR with no objects.
		AssetBundle asset = AssetBundle.CreateFromFile( data.GetURL() );
		data._SetState( AsyncData.eState.LOADING );

		if( asset != null ) {
			List<string>	nameList = FindObjectList( asset, data._GetObjectName() );
			yield return StartCoroutine( DataLoadCoroutine( data, asset, nameList ) );
			RefreshMaterial( asset );
			data._SetState( AsyncData.eState.COMPLETE );
			
			// With auto unload the bundle is released here. Otherwise it is stored in the handle,
			// because no WWW holds it.
			if( isUnload ) {
				asset.Unload( false );
			} else {
				data._SetAssetBundle( asset );
			}
		} else {
			Debug.LogError( "NpAssetBundleLoadController::CreateCroutine() : asset == null");
			data._SetState( AsyncData.eState.ERROR );
		}
	}
	
	
	/// <summary>
	/// 自分に必要な情報とAssetをロードしてくるCoroutine
	/// </summary>
	private IEnumerator DataLoadCoroutine( AsyncData data, AssetBundle asset, List<string> nameList )
	{	
		// The result array is published before loading begins, so GetAllData shows slots being
		// filled, and slot i receives the object for nameList[i].
		Object[] objs = new Object[nameList.Count];
		data._SetAllData( objs );
		if( data.IsAsyncDataLoad() ) {
			AssetBundleRequest[]	reqs = new AssetBundleRequest[nameList.Count];
			data._SetAsyncObjRequest( reqs );
			for( int i = 0; i < nameList.Count; i++ ){
				// Each request is awaited frame by frame before the next one starts. For three
				// names, the third request exists only after the first two are done.
				reqs[i] = asset.LoadAsync( nameList[i] , typeof(Object) );
				while( reqs[i].isDone == false ) {
					yield return new WaitForEndOfFrame();
				}
				objs[i] = reqs[i].asset;
			}
			
		} else {
			for( int i = 0; i < nameList.Count; i++ ) {
				// The synchronous path loads every object within the current frame.
				objs[i] = asset.Load( nameList[i] );
			}
		}
	}
	
	private List<string> FindObjectList( AssetBundle asset, string[] dataStr)
	{
		// Keeps positions: a name the bundle lacks becomes an empty string and is logged. With
		// names A, B, C and B missing, the list holds A, an empty string and C, so index 2 still
		// maps to C.
		List<string>	list = new List<string>();
		for( int i = 0; i < dataStr.Length; i++ ) {
			if( asset.Contains( dataStr[i] ) ) {
				list.Add( dataStr[i]);
			}else{
				list.Add( string.Empty );
				Debug.LogError( "NpAssetBundleLoadController::AsyncCoroutineAndData() : not found ObjectName = " + dataStr[i] );
			}
		}
		return list;
	}
	
	/// <summary>
	/// Material用回避メソッド。
	/// </summary>
	private void RefreshMaterial(AssetBundle asset)
	{
		// Gives each material in the bundle the shader that Shader.Find returns for the same name,
		// so it uses a shader from the running player. When that name is not found, the material
		// is logged and left as loaded.
		Object[]	objs = asset.LoadAll( typeof(Material) );
		for( int i = 0; i < objs.Length; i++ ) {
			// LoadAll was filtered by typeof(Material), so every element casts.
			Material mat = (Material)objs[i];
			Shader sd = Shader.Find( mat.shader.name);
			if( sd != null ) {
				mat.shader = sd;
			}else{
				Debug.LogError( "not found shader!!!   " + mat.shader.name );
			}
		}
	}
	
	/// <summary>
	/// デバッグ用
	/// </summary>
	private void DebugShowAllName(AssetBundle asset )
	{
		// LoadAll loads every object in the bundle just to print it.
		Object[]	objs = asset.LoadAll();
		
		NpDebugLogController.Log( "---- Begin DebugShowAllName ----" );
		for( int i = 0; i < objs.Length; i++ ) {
			NpDebugLogController.Log( objs[i] );
		}
		
		NpDebugLogController.Log( "---- End DebugShowAllName ----" );
	}

	private void OnApplicationQuit()
	{
		s_IsShuttingDown = true;
	}
}
