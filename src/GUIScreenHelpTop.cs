/*
 * A help menu screen: each of six button handlers writes a fixed topic string into the static
 * MessageDialog.dialogStr and then opens the shared "MessageDialog01" dialog through
 * GUIMain.ShowCommonDialog. The string is always written before the dialog opens, so the dialog
 * can pick it up. ShowGUI and HideGUI only defer to the base screen.
 */
using UnityEngine;

public class GUIScreenHelpTop : GUIScreen
{
	public static GUIScreenHelpTop instance;
	
	protected override void Awake()
	{
		// The static instance is assigned before base.Awake runs, so it is already set when base
		// setup starts.
		instance = this;
		base.Awake();
	}
	
	//--------------------------------------------------------------------------------

	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	//--------------------------------------------------------------------------------
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	//--------------------------------------------------------------------------------	
	// ボタンのイベント.
	//--------------------------------------------------------------------------------	
	public void btnEventPushHelp1()
	{
		// dialogStr is static and shared, so whichever button was pressed last decides the text
		// the next "MessageDialog01" shows.
		MessageDialog.dialogStr = "基本プレイ説明";
		GUIMain.ShowCommonDialog( null, "MessageDialog01", true );
	}
	
	public void btnEventPushHelp2()
	{
		MessageDialog.dialogStr = "モンスター説明";
		GUIMain.ShowCommonDialog( null, "MessageDialog01", true );
	}

	public void btnEventPushHelp3()
	{
		MessageDialog.dialogStr = "ゲームテクニック説明";
		GUIMain.ShowCommonDialog( null, "MessageDialog01", true );
	}
	
	public void btnEventPushHelp4()
	{
		MessageDialog.dialogStr = "コロシアム説明";
		GUIMain.ShowCommonDialog( null, "MessageDialog01", true );
	}
	
	public void btnEventPushHelp5()
	{
		MessageDialog.dialogStr = "強化・配合説明";
		GUIMain.ShowCommonDialog( null, "MessageDialog01", true );
	}
	
	public void btnEventPushHelp6()
	{
		MessageDialog.dialogStr = "その他説明";
		GUIMain.ShowCommonDialog( null, "MessageDialog01", true );
	}
}
