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
		// Before any asset bundle has set the folder name, dataDirectory is the save folder itself,
		// whose database the next lines reopen: there is no cache folder to delete then.
		if (AssetManager.GetSaveDirectoryName() != string.Empty)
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
