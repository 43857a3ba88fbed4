using UnityEngine;
using System.IO;

/// <summary>
/// キャッシュデータ削除用のダイアログ.
/// </summary>
public class DeleteCachesConfirmDialog : CommonDialog {
	
	void OnBtnYes(){
		//キャッシュ削除処理へ
		APIAgent.Instance.IsForceFirstDownload = true;
        //悪さしたら目覚めが悪いのでメモリ残ってても初期化しとく
        VersionDataMgr.ResetAll();
		NpLocalDbController.closeConnection();
		string dataDirectory = AssetManager.SavPath()+	"/" + AssetManager.GetSaveDirectoryName();
		
		// Recursive delete. It throws if the directory does not exist.
		Directory.Delete(dataDirectory, true);

        // Tables are rebuilt after the wipe so they start empty before the forced download.
        VersionDataMgr.InitTable();
        VersionDataMgr.LoadAll();
		GBResume.InitTable();
        UIMultiPlayTopDialog.DLTime = -1;
		ClosePanel();
		//マスターデータダウンロード画面へ
		GUIMain.ReqScreen("UIDownload",true);
	}

	void OnBtnNo(){
		ClosePanel();
	}
}
