/*
 * Caps the frame rate at 60 and creates the application support directory on the first start. On
 * its first frame it opens the logo screen at first launch, or UIStart when loaded again.
 */
using UnityEngine;

/// <summary>
/// 起動時に読み込まれるシーン
/// スプラッシュ画面を表示した後、タイトルへ移行する
/// </summary>
public class MEMain : Singleton<MEMain>
{

	bool	firstGUI;

	void Awake()
	{
		Application.targetFrameRate = 60;
	}

	static bool first = false;
	public static bool IsStarted()
	{
		return first;
	}
	
	void Start()
	{
		if( !first ){
			NpDirectoryController.CreateAndGetApplicationSupport();			//ドキュメントディレクトリの作成　iCloud対応
		}
	}

	void Update()
	{
		if( !firstGUI )
		{
			StartUpScreen();
			firstGUI = true;
		}
	}



	void StartUpScreen()
	{
		if( first ){
			GUIMain.StartupScreen( "UIStart" );
		}else{
			GUIMain.StartupScreen( "UIFennedorLogo" );
		}
		first = true;
	}
	
	void OnDestroy(){
		GUIScreenMonsterAlbum4.ResetGUIReady();
	}
}
