/*
 * Callers set the static PlayMovie, BGColor and AssetBundleFileName, then show this screen.
 * ShowGUI stops BGM, opens a FakeDialog and starts a download that targets FinishDownload by name.
 * FinishDownload closes the dialog and plays the movie. The static finishMovie callback then
 * reaches the live screen through instance to delete the file and leave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ムービー再生
public class GUIScreenMovie : GUIScreen
{
	public static GUIScreenMovie instance;
	
	/// <summary>
	/// 再生するムービー名
	/// </summary>
	public static string PlayMovie;
	
	public static Color BGColor = Color.black;
	
	/// <summary>
	/// アセットバンドル名
	/// </summary>
	public static List<string> AssetBundleFileName = new List<string>();
	
	protected override void Awake()
	{
		base.Awake();
		// finishMovie is static, so it reaches this screen only through this field.
		instance = this;
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}
	
	public override void ShowGUI()
	{
		Debug.Log ( "play movie:" + PlayMovie );
		
		exSpriteBorder spri = base.gameObject.GetComponent<exSpriteBorder>();
		spri.color = BGColor;
		
		base.ShowGUI();
		
		GameSoundManager.Instance.stopBGM();
		GUIMain.ShowCommonDialog(null, "FakeDialog", true );
		// The string names FinishDownload below, so renaming that method means updating this
		// argument.
		masterDataManager.Instance.AssetBundleDownloadForVolatile( AssetBundleFileName, base.gameObject, "FinishDownload");
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	void FinishDownload()
	{
		if (FakeDialog.s_Instance != null) {
			FakeDialog.s_Instance.ClosePanel(true);
		}
		
		NpMovieController.Play( PlayMovie, true, true, finishMovie );
	}
	
	static void finishMovie(){
		
		Debug.Log ("finishMovie:" + PlayMovie );
		
		System.GC.Collect ();												// 不要なメモリを解放
		instance.StartNext();
	}
	
	public void StartNext()
	{
		// The coroutine is started by its name string, so it must match ToNext.
		StartCoroutine ( "ToNext" );
	}
	
	IEnumerator ToNext()
	{
		yield return new WaitForSeconds(0.3f);
		
		AssetManager.DeleteFile( PlayMovie );			// 再生したムービーを消去
		
		if (masterDataManager.Instance.tutorialData.IsTutorial) {
			GUIMain.NextTutorialScreen();
		}
		else {
			GUIMain.BackScreen(true);
		}
	}
}
