/*
 * Downloads and installs the game's asset data on Android before the main scene loads. It does
 * this with a state machine advanced by Update: it authenticates, sends a version request,
 * downloads what is needed and then loads "MEMain". While a request or the download coroutine is
 * running, IsConnect makes Update return early. The cbSuccess and cbError callbacks are handed to
 * APIAgent by name: success moves to the next state, and error sets IsError, which halts Update
 * for good. The download step collects the changed or missing entries from the shared
 * userTemporary bundle dictionary. ConnectDownload then fetches them one at a time, saves each one
 * by its SaveType, and records the versions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

// Android用ダウンローダ
public class AndroidDownloader : MonoBehaviour {

	/// <summary>
	/// NextAction advances by incrementing this enum, so the order of these members is the order
	/// the steps run in.
	/// </summary>
	private enum SEQ_DOWNLOADER {
		OAUTH,
		VERSION,
		DOWNLOAD,
		END,
	}
	
	/// <summary>
	/// Awake sets this to OAUTH, and only NextAction moves it forward.
	/// </summary>
	private SEQ_DOWNLOADER	seq;

	/// <summary>
	/// True while an API request or the download coroutine is running, so Update does not start the
	/// same step again on the next frame.
	/// </summary>
	bool						IsConnect;
	/// <summary>
	/// Only cbError sets this, and nothing here clears it, so after a failed request Update does
	/// nothing more.
	/// </summary>
	bool						IsError;

	/// <summary>
	/// Counts entries that were saved successfully and is used only in the progress log, next to
	/// downloadMax, which is fixed when the list is built.
	/// </summary>
	private int					downloadCount;
	private int					downloadMax;

	/// <summary>
	/// Index of the next entry for ConnectDownload. It advances only after an entry has been saved,
	/// so if an entry fails the index stays on that entry.
	/// </summary>
	int							indexAssetBundleLoad;

	List<AssetBundleVersionInfo> downloadList;

	/// <summary>
	/// Raises the awake event.
	/// </summary>
	void Awake() {
		seq = SEQ_DOWNLOADER.OAUTH;
	}

	/// <summary>
	/// Raises the start event.
	/// </summary>
	void Start () {
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	void Update () {
		if(IsConnect) {
			return;
		}

		if(IsError) {
			return;
		}

		Debug.Log("seq:" + seq);

		switch(seq) {
			case SEQ_DOWNLOADER.OAUTH:
				// Passes this component and the names of its two callbacks. A successful call
				// moves seq from OAUTH to VERSION.
				APIAgent.Instance.AccessOAuth(
					this,
					"cbSuccess",
					"cbError"
				);
				// Set only after the request is issued, so the following frames wait for a
				// callback.
				IsConnect = true;
				break;

			case SEQ_DOWNLOADER.VERSION:
				// Success here moves seq on to DOWNLOAD.
				APIAgent.Instance.Access(
					516,
					this,
					"cbSuccess",
					"cbError",
					null,
					false,
					false
				);
				IsConnect = true;
				break;

			case SEQ_DOWNLOADER.DOWNLOAD:
				Debug.Log ("VersionDataMgr.LoadAssetBundle___1");
				VersionDataMgr.LoadAssetBundle();
				Debug.Log ("VersionDataMgr.LoadAssetBundle___2");
				Debug.Log ("CheckAssetBundleVersionError:"+masterDataManager.Instance.userTemporary.CheckAssetBundleVersionError());
				Debug.Log ("IsAssetBundleVersionInfoValid:"+VersionDataMgr.IsAssetBundleVersionInfoValid());

			// A download is needed if any of three things holds: the version-error flag is set,
			// the version info is not valid, or the main OBB file is missing. Otherwise the step
			// skips straight to END.
			if(masterDataManager.Instance.userTemporary.CheckAssetBundleVersionError()
			   || !VersionDataMgr.IsAssetBundleVersionInfoValid()
			   || !IsObbFile()) {

					Debug.Log ("Downloading!!!");

					Debug.Log("GetMainOBBPath:" + NpGooglePlayDownloader.GetMainOBBPath(NpGooglePlayDownloader.GetExpansionFilePath()));

					Debug.Log ("Downloading_2");

					downloadList = new List<AssetBundleVersionInfo>();
					// ObbSplit entries are queued only when the OBB file is missing, and their
					// AccessPath is rewritten in the shared dictionary itself. Every other entry
					// is queued only if VersionDataMgr reports it as updated.
					foreach(string key in masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo.Keys) {
						if(masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo[key].SaveType == "ObbSplit") {
							if(!IsObbFile()) {
								string path = masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo[key].AccessPath;
								// After this rewrite the stored path no longer contains OBB_NAME,
								// so running the Replace again on the same entry changes nothing.
								path = path.Replace("OBB_NAME", NpGooglePlayDownloader.GetExpansionFilePath());
								masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo[key].AccessPath = path;
								Debug.Log("userTemporary:" + path);
								downloadList.Add(masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo[key]);
							}
						} else if(VersionDataMgr.CheckAssetBundleVersionInfoUpdated(masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo[key])) {
							downloadList.Add(masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo[key]);
						}
					}

					Debug.Log ("Downloading_3");

					// If the list is empty, the coroutine waits one frame, skips the loop, updates
					// the parent version and moves on to END.
					downloadMax = downloadList.Count;
					indexAssetBundleLoad = 0;
					// IsConnect stays true until the coroutine reaches its end. The coroutine
					// clears it there and calls NextAction itself.
					StartCoroutine(ConnectDownload());
					IsConnect = true;

					Debug.Log ("Downloading_4");

				} else {
					Debug.Log ("Downloaded!!!");
					// Moves to END, and the scene load happens on the next Update.
					NextAction();
				}
				break;

			case SEQ_DOWNLOADER.END:
				Application.LoadLevel("MEMain");
				break;
		}
	}

	/// <summary>
	/// 接続成功.
	/// </summary>
	void cbSuccess() {
		Debug.Log("Connect Success");
		// Cleared before NextAction so that the next Update issues the request for the new state.
		IsConnect = false;

		NextAction();
	}
	
	/// <summary>
	/// 接続失敗.
	/// </summary>
	void cbError() {
		Debug.Log("Connect Error");
		IsConnect = false;

		IsError = true;
	}
	
	/// <summary>
	/// 次のアクション.
	/// </summary>
	private void NextAction() {
		// Relies on the declaration order of SEQ_DOWNLOADER, for example OAUTH (0) becomes VERSION
		// (1).
		seq++;
	}

	IEnumerator ConnectDownload() {

		// The first request starts one frame after StartCoroutine.
		yield return null;

		while(indexAssetBundleLoad < downloadList.Count) {
			AssetBundleVersionInfo abvi = downloadList[indexAssetBundleLoad];

			string url = abvi.AccessPath;

			// elapsedTime measures a stall, not the total time. It resets whenever progress
			// changes. For example, progress stuck at 0.4 for 30 seconds of deltaTime ends the
			// download as a timeout.
			float elapsedTime = 0f;
			float progress = 0f;
			bool timeOver = false;

			Debug.Log (downloadCount + "/" + downloadMax + ":url:" + url);

			WWW www = new WWW(url);

			while(!www.isDone) {
				if (progress != www.progress) {
					elapsedTime = 0f;
					progress = www.progress;
				} else {
					elapsedTime += Time.deltaTime;
				}

				if (elapsedTime >= 30f) {
					timeOver = true;
					Debug.LogError("time out");
					break;
				}

				yield return null;
			}

			// On any failure the coroutine ends without calling NextAction. This skips the
			// remaining entries and the parent version update.
			if(timeOver || !www.isDone || www.error != null || APIAgent.Instance.IsDummyAccessError) {
				Debug.LogError("asset bundle error:" + www.error);
				yield break;
			}

			// The save directory comes from the directory part of FileName and is set before any
			// branch saves.
			AssetManager.SetSavDirectory(Path.GetDirectoryName(abvi.FileName) + "/");

			// Dispatches on SaveType. "Asset" saves under the file name without its extension, and
			// "AssetExtension" keeps the extension. "ZipAsset" unzips the whole payload. "Split"
			// and "ObbSplit" append a chunk, and any other value is read as an asset bundle.
			if(abvi.SaveType == "Asset") {
				AssetManager.ErrorType error = AssetManager.SaveAsset(www.bytes, Path.GetFileNameWithoutExtension(abvi.FileName));
				if(error != AssetManager.ErrorType.NONE) {
					ErrorDialog(error);
					yield break;
				}
			} else if(abvi.SaveType == "AssetExtension") {
				AssetManager.ErrorType error = AssetManager.SaveAsset(www.bytes, Path.GetFileName(abvi.FileName));
				if(error != AssetManager.ErrorType.NONE) {
					ErrorDialog(error);
					yield break;
				}
			} else if(abvi.SaveType == "ZipAsset") {
				AssetManager.ErrorType error = AssetManager.UnZipFromBytes(www.bytes);
				if(error != AssetManager.ErrorType.NONE) {
					ErrorDialog(error);
					yield break;
				}
			} else if(abvi.SaveType == "Split") {
				bool first = false;
				// Marks the first chunk. "data_0.split" gives index 4, so first is true, while
				// "data_1.split" gives -1, so it stays false.
				if(abvi.FileName.IndexOf("_0.split") > 0) {
					first = true;
				}
				AssetManager.ErrorType error = AssetManager.SaveSplitData(www.bytes, Path.GetFileNameWithoutExtension(abvi.FileName), first);
				if(error != AssetManager.ErrorType.NONE) {
					ErrorDialog(error);
					yield break;
				}
			} else if(abvi.SaveType == "ObbSplit") {
				bool first = false;
				if(abvi.FileName.IndexOf("_0.split") > 0) {
					first = true;
				}
				// Unlike "Split", the chunk is written to the main OBB path and not to a name
				// taken from FileName.
				AssetManager.ErrorType error = AssetManager.SaveSplitData(www.bytes, NpGooglePlayDownloader.GetMainOBBPath(NpGooglePlayDownloader.GetExpansionFilePath()), first);
				if(error != AssetManager.ErrorType.NONE) {
					ErrorDialog(error);
					yield break;
				}
			} else {
				// The bundle's main TextAsset holds a comma-separated list of names, and each name
				// is loaded from the bundle and saved.
				TextAsset textasset = www.assetBundle.mainAsset as TextAsset;

				string[] loadFiles = textasset.text.Split(',');
				for (int i = 0; i < loadFiles.Length; i++)
				{
					UnityEngine.Object loadFile = www.assetBundle.Load(Path.GetFileName(loadFiles[i]));

					AssetManager.ErrorType error = AssetManager.Save(loadFile);
					if(error != AssetManager.ErrorType.NONE) {
						Debug.LogError("SaveError");
						// Unloads the bundle before leaving so that it is not left loaded after
						// the coroutine ends.
						www.assetBundle.Unload (true);

						loadFile = null;
						ErrorDialog(error);
						yield break;
					}

					loadFile = null;
				}
				www.assetBundle.Unload (true);
			}

			// アセットバンドルのバージョンをアップデートする
			VersionDataMgr.UpdateAssetBundleInfoVersion(abvi);

			// The version is recorded one entry at a time, so after a failure the entries saved
			// earlier stay marked as current.
			downloadCount++;
			indexAssetBundleLoad++;

			Debug.Log(downloadCount + "/" + downloadMax);

			// Releases the response, forces a collection and waits one second before the next
			// entry.
			www.Dispose();
			www = null;
			System.GC.Collect();

			yield return new WaitForSeconds(1f);
		}
		
		Debug.Log("all download");
		// 親のバージョン情報を更新
		int parentVersion = masterDataManager.Instance.userTemporary.m_nAssetBundleVersion;
		// The parent version is written only after every entry in the list has succeeded.
		VersionDataMgr.UpdateAssetBundleVersion(parentVersion);

		// Clearing the flag keeps the version-error check from forcing a download on the next run.
		masterDataManager.Instance.userTemporary.ClearAssetBundleVersionError();

		// With IsConnect cleared and seq moved to END, the next Update loads "MEMain".
		IsConnect = false;

		NextAction();
	}

	private void ErrorDialog(AssetManager.ErrorType type) {
		// Logs the error type.
		Debug.LogError("ErrorDialog:" + type);

		switch(type) {
		case AssetManager.ErrorType.NONE:
			break;
		case AssetManager.ErrorType.FILE_SIZE:
			break;
		case AssetManager.ErrorType.OTHER:
			break;
		}
	}

	private bool IsObbFile() {
		// True when the main OBB file exists at the path built from the expansion file directory.
		return System.IO.File.Exists(NpGooglePlayDownloader.GetMainOBBPath(NpGooglePlayDownloader.GetExpansionFilePath()));
	}
}
