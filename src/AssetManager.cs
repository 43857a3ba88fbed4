/*
 * Stores downloaded assets under a per-device save path and loads them back, either from Unity
 * Resources or from those files, depending on APIAgent.Instance.IsUseAssetBundle. The Save methods
 * write raw bytes, PNG-encoded textures, WAV audio, combined packs and split chunks under
 * SavPath() plus SaveDirectoryName. The Load methods read textures, audio clips and asset-bundle
 * objects back, either synchronously or as coroutines. SavPath() caches the base directory in
 * _savPath the first time it runs. SetSavDirectory should run before any save so that files land
 * under the project prefix that later loads refer to.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// ダウンロードしたアセットの管理を行うクラス
/// </summary>
public class AssetManager {

	//loadの時に proj/asset/IMAGE/Font/main/file.ext
	//と載せたときに IMAGE/Font/main/file.ext で参照したいので
	//プロジェクト名をつけて保存する必要がある
	private static string SaveDirectoryName = string.Empty;

	public static string saveLog = string.Empty;

    //savePath
    private static string _savPath;


	/// <summary>
	/// アセットの読み込みを行います
	/// </summary>
	/// <returns>
	/// 指定したアセットのTextureデータ
	/// </returns>
	/// <param name='fname'>
	/// アセットのファイル名
	/// </param>
	public static Texture LoadTexture(string fname, int w = 1, int h = 1, TextureFormat tf = TextureFormat.RGBA4444, bool useMipmap = false, bool readable = false) {
		Debug.Log("LoadTexture "+fname);
		Texture2D tex = null ;

		//Resouces梼式で読み出しを行います

		if (APIAgent.Instance.IsUseAssetBundle == false) {
			try {
				//拡張子は消しておく！
				if(fname.LastIndexOf(".")>0){
					fname = fname.Substring(0, fname.LastIndexOf("."));
				}
				
				// Resources.Load takes paths without an extension, which is why the extension is
				// stripped above. If it returns null, Instantiate throws, the catch logs the
				// error, and control falls through to file loading with the already-stripped name.
				tex = UnityEngine.Object.Instantiate(Resources.Load(fname)) as Texture2D;
				return tex;
			}
			catch (Exception e) {
				Debug.Log("LoadTexture exeption is thrown:" + e.ToString());
			}
		}

		// A missing file gives back this blank w by h texture rather than null, so callers always
		// receive a texture object.
		tex = new Texture2D(w, h, tf, useMipmap);
              
		if (File.Exists(AssetManager.SavPath() + "/" + fname) == false) {
			Debug.LogWarning("not Load Texture:" + AssetManager.SavPath() + "/" + fname);
			return tex;
		}

		FileStream fs = new FileStream(AssetManager.SavPath() +
                                       "/" + fname, FileMode.Open);
		if (fs == null) {
			return null;
		}

		byte[] bytes = LoadAllBytes(fs);
		if (bytes != null) {
			tex.LoadImage(bytes);
		}
		// The second argument makes the texture unreadable from script unless readable was
		// requested, which frees its CPU-side copy.
		tex.Apply(useMipmap, !readable);
		return tex;
	}

	/// <summary>
	/// アセットの読み込みを行います
	/// </summary>
	/// <returns>
	/// 指定したアセットのAudioClipデータ
	/// </returns>
	/// <param name='fname'>
	/// アセットのファイル名
	/// </param>
	public static AudioClip LoadAudioClip(string fname)
	{
		if (APIAgent.Instance.IsUseAssetBundle == false) {
			return Resources.Load(fname) as AudioClip;
		}

		FileStream fs = new FileStream(AssetManager.SavPath() +
		                               "/" + fname, FileMode.Open);
		if (fs == null) {
			return null;
		}
		
		byte[] bytes = LoadAllBytes(fs);
		float[] data = SavWav.GetSamples(bytes);
		// The bytes are parsed by SavWav. The clip is named after the file without its extension,
		// uses the GetHeaderInfo value as its channel count, a fixed 44100 Hz rate, and is neither
		// 3D nor streamed.
		AudioClip clip = AudioClip.Create(Path.GetFileNameWithoutExtension( fname ),
		                                  data.Length, SavWav.GetHeaderInfo ( bytes, 0 ),
		                                  44100,false,false);
		//音声データのセット
		clip.SetData(data,0);
		return clip;
	}


	/// <summary>
	/// アセットの読み込みを行います
	/// </summary>
	/// <returns>
	/// 指定したアセットのUnityEditorObject
	/// </returns>
	/// <param name='fname'>
	/// アセットのファイル名
	/// </param>
	public static UnityEngine.Object LoadGameObject (string fname, string oname) {
		// In Resources mode only fname is used, as a resource path. In bundle mode fname names a
		// bundle file under SavPath() and oname names the object inside it.
		if (APIAgent.Instance.IsUseAssetBundle == false) {
			return Resources.Load(fname);
		}

		string noExtensionName = fname;
		
		//読み込むファイルの決定
		string fpath = AssetManager.SavPath() + "/" + noExtensionName ;

		AssetBundle assetBundle = AssetBundle.CreateFromFile ( fpath );
		if(null==assetBundle){
			Debug.LogError("err asset file:" + fpath);
			return null;
		}

		UnityEngine.Object baseObject = assetBundle.Load( oname );
		
		// Unload(false) frees the bundle but keeps baseObject alive, so the returned object stays
		// usable after the bundle is gone.
		assetBundle.Unload( false );
		
		return baseObject;

	}

	/// <summary>
	/// アセットの読み込みを行います
	/// </summary>
	/// <returns>
	/// 指定したアセットのUnityEditorObject
	/// </returns>
	/// <param name='fname'>
	/// アセットのファイル名
	/// </param>
	public IEnumerator LoadGameObjectAsync( string fname, string oname, Action<UnityEngine.Object> act) {
		string fnameExt = fname;
		
		// In Resources mode this instance coroutine waits one frame, then hands the loaded
		// resource to act.
		if( false == APIAgent.Instance.IsUseAssetBundle ){
			yield return null;
			
			UnityEngine.Object target = Resources.Load(fname);
			
			act( target );
			yield break;
		}
		// Bundle loading waits until Unity's caching system reports ready.
		while( false == Caching.ready ){
			yield return null;
		}
		

		string url = "file://" + AssetManager.SavPath() + "/" + fnameExt ;
		url = url.Replace( " ", "%20" );
		using (WWW www = new WWW( url )){
			yield return www;
			// Unlike St_LoadGameObjectAsync, every failure path here returns without calling act,
			// so a caller waiting on the callback never hears back.
			if (www.error != null){
				Debug.LogError("fileloadSyncErr:" + www.error);
				www.Dispose();
				yield break;
			}
			if(null == www.assetBundle){
				Debug.LogError("fileloadSyncEnd1_none1");
				www.Dispose();
				yield break;
			}
			UnityEngine.Object objAsync = www.assetBundle.Load(oname);
			if(null == objAsync){
				Debug.LogError("onjAsync:none");
				www.Dispose();
				yield break;
			}
			
			www.assetBundle.Unload(false);
			
			act( objAsync );
			www.assetBundle.Unload(true);
			www.Dispose();
		}
	}
	
	/// <summary>
	/// アセットの読み込みを行います
	/// </summary>
	/// <returns>
	/// 指定したアセットのUnityEditorObject
	/// </returns>
	/// <param name='fname'>
	/// アセットのファイル名
	/// </param>
    public static IEnumerator St_LoadGameObjectAsync( string fname, string oname, Action<UnityEngine.Object> act, bool resetShaders = true ){
		string fnameExt = fname; 
		
		if( false == APIAgent.Instance.IsUseAssetBundle ){
			yield return null;
			
			// In Resources mode the path is the folder part of fname plus oname. For example,
			// "Chara/pack.unity3d" with oname "Hero" loads "Chara/Hero". With no slash in fname,
			// LastIndexOf gives -1, so oname alone is used.
			UnityEngine.Object target = Resources.Load(fname.Substring( 0,fname.LastIndexOf("/")+1 )+oname );
			
			act( target );
			yield break;
		}
		//キャッシュの確認 
		while( false == Caching.ready ){
			yield return null;
		}
		

		string url = "file://" + AssetManager.SavPath() + "/" + fnameExt ;
		url = url.Replace( " ", "%20" );
		using (WWW www = new WWW( url )){
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("fileloadSyncErr:"+fname+" / "+oname+" / "+www.error);
                // Load errors report null through act, so callers waiting on the callback always
                // continue.
                act( null );
                yield break;
            }
            if (null == www.assetBundle)
            {
                Debug.LogError("fileloadSyncEnd1_none1:" + fname + " / " + oname);
                act( null );
                yield break;
            }
            UnityEngine.Object objAsync = www.assetBundle.Load(oname);
            // A missing object is only logged: shader fixing still runs and act later receives
            // null.
            if (null == objAsync)
            {
                Debug.LogError("onjAsync none:" + fname + " / " + oname);
            }

            //fix shaders
            if(resetShaders)
            {
                // Each material in the bundle has its shader looked up again by name with
                // Shader.Find. Materials whose shader is not found keep their original one and are
                // logged.
                UnityEngine.Object[] materials = www.assetBundle.LoadAll(typeof(Material));
                foreach (UnityEngine.Object m in materials )
                {
                    string shaderName = ((Material)m).shader.name;
                    Shader newShader = Shader.Find(shaderName);
                    if (newShader != null)
                    {
                        ((Material)m).shader = newShader;
                    }
                    else
                    {
                        Debug.Log("unable to refresh shader: " + shaderName + " in material " + m.name);
                    }
                }
            }
			
			www.assetBundle.Unload(false);
			
			act( objAsync );
			www.assetBundle.Unload(true);
			www.Dispose();
		}
	}




	/// <summary>
	/// アセットの書き込みを行います
	/// </summary>
	/// <returns>
	/// 書き込みエラー
	/// </returns>
	/// <param name='obj'>
	/// 書き込みを行う対象のアセットデータ
	/// </param>
	public static ErrorType Save(UnityEngine.Object obj) {
		// Textures and audio go to their own encoders. Any other object is treated as a TextAsset
		// and its bytes are written unchanged.
		if (obj is Texture2D) {
			return SaveTexture(obj as Texture2D);
		}
		
		if (obj is AudioClip) {
			return SaveAudio(obj as AudioClip);
		}
		
		try {

			Directory.CreateDirectory(AssetManager.SavPath()+"/"+SaveDirectoryName);

			//文字コードが変わったりするので、にちしてやると JSON読み込みに失敗する
			TextAsset ass = obj as TextAsset;

            // No separator is inserted between SaveDirectoryName and the name, so any separator
            // must already be part of SaveDirectoryName. The other save methods follow the same
            // rule.
            SaveWrite(AssetManager.SavPath() + "/" + SaveDirectoryName + obj.name, ass.bytes);
			return ErrorType.NONE;
		}
		catch (IOException e) {
			Debug.Log("SaveTextureError:"+e.Message);
			// Every IOException is reported as FILE_SIZE, whatever its real cause.
			return ErrorType.FILE_SIZE;
		}

	}
	
	/// <summary>
	/// Textureをアセットとして保存します
	/// </summary>
	/// <returns>
	/// The texture.
	/// </returns>
	/// <param name='tex'>
	/// Tex.
	/// </param>
	private static ErrorType SaveTexture(Texture2D tex) {
		try {
			
			Directory.CreateDirectory(AssetManager.SavPath()+"/"+SaveDirectoryName);
			
			// The texture is always written as PNG, whatever its source format. Afterwards it is
			// unloaded, so callers must not use tex after this returns.
			byte[] bytes = tex.EncodeToPNG();

			SaveWrite(AssetManager.SavPath() + "/" + SaveDirectoryName + tex.name, bytes);
			//ロードしていたリソースを解放する
			AssetManager.UnLoad(tex);
			return ErrorType.NONE;
		}
		catch (IOException e) {
			Debug.Log("SaveTextureError:"+e.Message);
			return ErrorType.FILE_SIZE;
		}
	}
	
	/// <summary>
	/// AudioClipをアセットとして保存します
	/// </summary>
	/// <returns>
	/// The audio.
	/// </returns>
	/// <param name='clip'>
	/// Clip.
	/// </param>
	private static ErrorType SaveAudio(AudioClip clip) {
		try {
			// The clip is written as WAV through SavWav and then unloaded, the same way
			// SaveTexture unloads textures.
			Directory.CreateDirectory(AssetManager.SavPath() + "/"+SaveDirectoryName);

			//ファイルのセーブ
			SavWav.Save (AssetManager.SavPath() + "/" + SaveDirectoryName + clip.name, clip);
			
			//ロードしていたリソースを解放する
			AssetManager.UnLoad(clip);
			return ErrorType.NONE;
		}
		catch (IOException e) {
			Debug.LogError("SaveAudioError:"+e.Message);
			return ErrorType.FILE_SIZE;
		}
	}

	/// <summary>
	/// Writes the bytes unchanged to SavPath(), then SaveDirectoryName, then fname, replacing any
	/// existing file.
	/// </summary>
	public static ErrorType SaveAsset(byte[] bytes,string fname){
		try {
			Debug.Log(bytes.Length + ":saveAsset:" + AssetManager.SavPath() + "/" + SaveDirectoryName + fname );

			string saveBasePath = AssetManager.SavPath();
	
			Directory.CreateDirectory(saveBasePath+"/"+SaveDirectoryName);
			SaveWrite(saveBasePath + "/" + SaveDirectoryName + fname, bytes);
			
			return ErrorType.NONE;
		}
		catch (IOException e) {
			Debug.LogError("SaveAsset:"+e.Message);
			return ErrorType.FILE_SIZE;
		}
	}

	
	/// <summary>
	/// Unpacks a pack whose head is UTF-16 text ending in a newline and listing tab-separated
	/// "name,length" entries, with the file bodies following in the same order. For example, a head
	/// of "a.png,10\tb.txt,5\t" puts body bytes 0 to 9 into a.png and 10 to 14 into b.txt.
	/// </summary>
	public static ErrorType SaveCombinedAsset(byte[] bytes, string fname)
	{
		Debug.Log("SaveCombinedAsset name = " + fname);


		try
		{
			int shift = 0;
			// 一度読み込んでセパレータを取得
			byte[] sep = System.Text.Encoding.Unicode.GetBytes ("\n");
			// Only the first byte of the two-byte UTF-16 newline is matched. Adding 2 steps over
			// the whole newline, so shift lands on the first body byte, and the header is decoded
			// from the bytes before shift minus 2. The pack must contain this newline: otherwise
			// shift stays 0 and GetString is given a negative count.
			byte sepByte = sep [0];
			for( int idx = 0; idx < bytes.Length ; idx++ ){
				if(bytes[idx]==sepByte){
					shift = idx+2;
					break;
				}
			}

			string infoAll = Encoding.Unicode.GetString(bytes, 0, shift-2);
			Debug.Log ("SaveCombinedAsset infoAll = " + infoAll);
			string [] allInfo = infoAll.Split (new char[]{'\t'});
			foreach(string a in allInfo){
				// An empty entry, such as the one after a trailing tab, ends the list.
				if(null==a || 0 == a.Length){
					break;
				}
				Debug.Log ("SaveCombinedAsset info = " + a);
				string [] itemInfo = a.Split (new char[]{ ',' });
				string itemNameAll = itemInfo[0];
				int itemLen = System.Convert.ToInt32 (itemInfo [1]);
				
				string saveBasePath = AssetManager.SavPath();
				Directory.CreateDirectory(saveBasePath + "/" + SaveDirectoryName);
				string itemPath = saveBasePath + "/" + SaveDirectoryName + itemNameAll;
				// Names that resolve outside the save base path are skipped. Shift still moves
				// past their body, so the entries after them stay aligned.
				if (!IsUnderDirectory(itemPath, saveBasePath + "/")) {
					Debug.LogError("SaveCombinedAsset invalid name = " + itemNameAll);
					shift += itemLen;
					continue;
				}
				using (FileStream stream = new FileStream(itemPath, FileMode.Create, FileAccess.ReadWrite)){
					stream.Write (bytes, shift, itemLen);
				}
				shift += itemLen;
			}
		
			return ErrorType.NONE;
		}
		catch (IOException e) {
			Debug.LogError("SaveAsset:"+e.Message);
			return ErrorType.FILE_SIZE;
		}
	}
	
	private static bool IsUnderDirectory(string path, string baseDir) {
		string full = Path.GetFullPath(path);
		// Both paths are made absolute, so ".." segments are resolved before the comparison. The
		// root always ends in exactly one separator, so a sibling such as "/data2" does not match
		// the base "/data".
		string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return full.StartsWith(root, StringComparison.Ordinal);
	}
	
	/// <summary>
	/// Rebuilds a file from chunks named like "x.bin_0" and "x.bin_1", writing to the name before
	/// the last underscore, here "x.bin". fname must therefore contain an underscore.
	/// </summary>
	public static ErrorType SaveSplitData(byte[] bytes,string fname,bool first){
		try {
			Debug.Log(bytes.Length + ":SaveSplit:" + AssetManager.SavPath() + "/" + SaveDirectoryName + fname );
			
			string saveBasePath = AssetManager.SavPath();
			Directory.CreateDirectory(saveBasePath+"/"+SaveDirectoryName);
			int shift = 0;

			int underBarIdx = fname.LastIndexOf("_");
			string arrangeFname;
			// The first chunk deletes any earlier file and drops its own first byte. Every chunk
			// is then appended in call order, so chunks must arrive in sequence and the first must
			// come first.
			if(first)
			{
				shift = 1;
				arrangeFname = fname.Substring( 0, underBarIdx );
				File.Delete(AssetManager.SavPath() + "/" + SaveDirectoryName + arrangeFname);
			}else{
				arrangeFname = fname.Substring(0, underBarIdx);
			}
			float statVal=0;
			using (FileStream stream = new FileStream(AssetManager.SavPath() + "/" + SaveDirectoryName  + arrangeFname, FileMode.Append, FileAccess.Write)){
				stream.Write(bytes, shift, (int)bytes.Length-shift);
				stream.Close();
			};
			
			return ErrorType.NONE;
		}
		catch (IOException e) {
			Debug.LogError("SaveAsset:"+e.Message);
			return ErrorType.FILE_SIZE;
		}
	}

	/// <summary>
	/// 保存先ディレクトリ名の取得
	/// </summary>
	/// <returns>The save directory name.</returns>
	public static string GetSaveDirectoryName() {
		return SaveDirectoryName;
	}
	
	/// <summary>
	/// 保存先ディレクトリ名の設定
	/// </summary>
	/// <param name='dir'>
	/// 保存先ディレクトリ名
	/// </param>
	public static void SetSavDirectory(string dir) {
		SaveDirectoryName = dir;
	}

    /// <summary>
    /// ディレクトリ名を作成后セットしておく 
    /// </summary>
    public static void InitialPath(){
        _savPath = NpDirectoryController.CreateAndGetApplicationSupport();
    }

    /// <summary>
    /// 保存先のpathの取得
    /// </summary>
    /// <returns>
    /// 保存先のpath
    /// </returns>
    public static string SavPath() {
        string ret = string.Empty;

        // The first call creates the directory through NpDirectoryController and caches it.
        if (_savPath != null){
            ret = _savPath;
        }
        else {
            ret = NpDirectoryController.CreateAndGetApplicationSupport();
            _savPath = ret;

        }
        
        // This check runs on every call, so a directory removed while the app is running is
        // created again.
        if (Directory.Exists(ret) == false) {
            Directory.CreateDirectory(ret);
        }
        
        return ret;
    }


	
	/// <summary>
	/// ファイルのデータをすべてbyte型で取得します
	/// </summary>
	/// <returns>
	/// ファイルのデータ
	/// </returns>
	/// <param name='fs'>
	/// ファイルストリーム
	/// </param>
	public static byte[] LoadAllBytes(FileStream fs) {
		if (fs == null) {
			return null;
		}
		
		byte[] bytes = null;
		try {
			// Reading loops until Read returns 0, because a single Read may return fewer bytes
			// than requested. On an IOException the partly filled buffer is still returned. The
			// stream is always closed here, so callers must not reuse fs.
			bytes = new byte[fs.Length];
			int offset = 0;
			int numRead;
			int size = (int)fs.Length;
			while( ( numRead = fs.Read(bytes, offset, size ) ) > 0){
				size -= numRead;
				offset += numRead;
			};
		}
		catch (IOException e) {
			Debug.Log("AssetManager->IOException : " + e.Message);
		}
		finally {
			fs.Close();
		}
		return bytes;
	}

	/// <summary>
	/// データを圧縮します
	/// </summary>
	/// <returns>
	/// 圧縮されたデータ
	/// </returns>
	/// <param name='data'>
	/// 圧縮対象のデータ
	/// </param>
	public static byte[] ZipFromBytes(byte[] data, string asName = "DEFAULT_NAME") {

        //使ってないので消しています
        
		return null;

	}
	
	/// <summary>
	/// 圧縮されたデータを解凍します
	/// </summary>
	/// <returns>
	/// 解凍したデータ
	/// </returns>
	/// <param name='data'>
	/// 解凍するデータ
	/// </param>
	public static ErrorType UnZipFromBytes(byte[] data) {
		try {

			Debug.Log("zip SavePath:"+data.Length+ " / "+AssetManager.SavPath() + "/" + SaveDirectoryName );


			//ファイルの解凍
			NpDecompressController.DecompressFilesByCSharpZipWithByte( data, AssetManager.SavPath()+"/"+SaveDirectoryName );

			return ErrorType.NONE;
		}
		catch (IOException e) {
			Debug.Log("zip SavePath Error:"+e.Message);
			return ErrorType.FILE_SIZE;
		}
	}
	
	/// <summary>
	/// ロードしているリソースの解放
	/// </summary>
	/// <param name='obj'>
	/// ロードしているリソースの解放を行うリソース
	/// </param>
	public static void UnLoad(UnityEngine.Object obj) {
		// Resources-loaded objects are released with UnloadAsset. In bundle mode, DestroyImmediate
		// with true also destroys asset objects.
		if (APIAgent.Instance.IsUseAssetBundle == false) {
			Resources.UnloadAsset(obj);
		}
		else {
			UnityEngine.Object.DestroyImmediate(obj, true);
		}
		obj = null;
	}

	/// <summary>
	/// 指定したパスにバイナリでセーブします
	/// </summary>
	/// <remarks>
	/// Saves the binary.
	/// </remarks>
	/// <param name='path'>
	/// セーブ先のパス
	/// </param>
	public static void SaveWrite(string path, byte[] bytes) {
		float statVal=0;
		File.WriteAllBytes(path, bytes);
	}

	/// <summary>
	/// ファイルの削除
	/// </summary>
	/// <param name='path'>
	/// 削除するファイルのパス
	/// </param>
	public static void DeleteFile(string path) {
		// The path is relative to SavPath() alone; SaveDirectoryName is not added. A missing file
		// is ignored.
		if (File.Exists(AssetManager.SavPath() + "/" + path) == true) {
			File.Delete(AssetManager.SavPath() + "/" + path);
		}
	}

    public enum ErrorType {
		NONE,
        FILE_SIZE,
        OTHER,
	}
}
