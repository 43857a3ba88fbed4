/*
 * Runs the phases shown after a world is cleared: a gacha prefab, a world-release flag, and a
 * count-stop object loaded from a downloaded asset bundle. Each phase has its own flag, which
 * callers poll through the Is methods. worldIndex, taken at Start from the selected world, picks
 * the Lists entry that supplies movie names and the count-stop bundle name. Count stop runs in
 * order: StartCountStop shows a dialog and requests the download, FinishDownload closes the dialog
 * and instantiates the loaded object, and EndCountStop deletes the file.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * リスト用
 */
[System.Serializable]
public class WorldTopClearList
{
	public string	movieName;
	public List<string> movieFileName;
	public string	countStopFileName;
}

[System.Serializable]
public class WorldTopClear : MonoBehaviour {

	[SerializeField]
	private	WorldTopClearList[]	Lists;

	// ガチャのプレハブ(専用のTextureを積んだガチャを生成)
	[SerializeField]
	private GameObject WorldGachaObjectPrefab;
	private GameObject worldGachaObject;

	//カウント停止のプレハブ
	private GameObject countStopObject;
	
	// どのワールドからこの動画が呼ばれているのか
	[SerializeField]
	private int worldIndex;

	// ガチャフェイズ開始が押された
	private bool bIsWorldGachaPhase;
	// ワールド解放フェイズ開始が押された
	private bool bIsWorldReleasePhase;
	//カウント停止フェイズが呼ばれた
	private bool bIsCountStopPhase;

	public string countStopFolderName;

	// Use this for initialization
	void Start () {
		// Converts the selected world's index to zero-based. Index 1 reads Lists[0], so Lists
		// needs one entry for each world that reaches this screen.
		worldIndex = masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) - 1;
	}

	/**
	 * ガチャをスタートさせます
	 */
	public void StartWorldGacha()
	{
		bIsWorldGachaPhase = true;

        worldGachaObject = (GameObject)Instantiate(WorldGachaObjectPrefab);

		// Spineのアニメーション用にこのオブジェクトへ依存させる
		worldGachaObject.transform.parent = this.transform;
		// z座標だけは思いっきり引いておかないとSetSortingLayerが動作しない
		worldGachaObject.transform.localPosition = new Vector3(0, 0, -10);

		// ガチャ終了時に呼ばれる関数
		WorldGachaController.funcName = "EndWorldGacha";
	}

	/**
	 * ガチャを終了途中にする
	 */
	public void EndWorldGacha()
	{
		bIsWorldGachaPhase = false;

		// 使用したガチャを非アクティブにしておく
		worldGachaObject.SetActive(false);
	}

	/**
	 * ガチャ真ん中ごろにいるかどうかを知る
	 */
	public bool IsWorldGachaPhase()
	{
		return bIsWorldGachaPhase;
	}

	/**
	 * ワールドの解放フラグが立ったらTRUEにすることにする
	 */
	public void StartWorldRelease()
	{
		bIsWorldReleasePhase = true;
	}

	/**
	 * ワールドの解放が終わった際にFALSEにしておくこと
	 */
	public void EndWorldRelease()
	{
		bIsWorldReleasePhase = false;
	}

	/**
	 * ワールドの解放フラグが立っているかどうか
	 */ 
	public bool IsWorldReleasePhase()
	{
		return bIsWorldReleasePhase;
	}
	
	/**
	 * カウント停止に入ったらtrueにする
	 */
	public void StartCountStop()
	{	
		bIsCountStopPhase = true;

		GUIMain.ShowCommonDialog( null, "FakeDialog", true );

		//ダウンロードするファイル名を、ファイル名を管理するListに追加
		List<string> filelist = new List<string>();
		filelist.Add( "CountStop/" + Lists[worldIndex].countStopFileName + ".unity3d" );

		// FinishDownload is passed as a string, so renaming that method requires changing this
		// string too.
		masterDataManager.Instance.AssetBundleDownloadForVolatile(filelist, this.gameObject, "FinishDownload" );
	}

	/*
	 * ダウンロードが終了したときに呼ばれる関数
	 */
	void FinishDownload()
	{
		//ダイアログを閉じましょう
		if( null != FakeDialog.s_Instance )
		{
			FakeDialog.s_Instance.ClosePanel( true );
		}

		//ダウンロードしたファイルの解凍処理を行いたいと思います
		StartCoroutine(AssetManager.St_LoadGameObjectAsync( countStopFolderName + "/" + Lists[worldIndex].countStopFileName ,
		                                                   Lists[worldIndex].countStopFileName ,
		                                                   (obj) => {
			Debug.Log("set from bundle");
			countStopObject = (GameObject)Instantiate(obj);
			// Spineのアニメーション用にこのオブジェクトへ依存させる
			countStopObject.transform.parent = this.transform;
			countStopObject.transform.localPosition = new Vector3(0, 0, -1950);
		}, true ) );

		WorldCountStopController.funcName = "EndCountStop";
	}

	/**
	 * カウント停止が終了したら
	 */
	public void EndCountStop()
	{
		AssetManager.DeleteFile(countStopFolderName + "/" + Lists[worldIndex].countStopFileName );

		bIsCountStopPhase = false;
	}

	/**
	 * カウント停止中かどうか
	 */
	public bool IsWorldCountStopPhase()
	{
		return bIsCountStopPhase;
	}
	
	/**
	 * カウント停止ですか・・・？
	 */
	public bool IsCountStopCheck()
	{
		// True on the last configured world or beyond. With 3 entries, worldIndex 2 gives 3 >= 3.
		return (worldIndex + 1) >= Lists.Length;
	}

	/**
	 * その動画に紐づいた動画名を返す
	 */
	public string GetMovieName()
	{
		return Lists[worldIndex].movieName;
	}

	public List<string> GetMovieFileName()
	{
		return Lists[worldIndex].movieFileName;
	}

	public int GetNextWorldID()
	{
		// Adds 2 because worldIndex is zero-based. worldIndex 0, which is world index 1, asks for
		// world index 2.
		return (int)masterDataManager.Instance.getWorldIdFromWorldIndex (worldIndex + 2);
	}
}
