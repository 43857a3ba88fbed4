/*
 * Extends the web dialog for an event list page with its own event handler. The handler adds Tags
 * that jump to a world on WorldSelectMain and close all common dialogs, and one that opens a
 * second web dialog on top. Awake installs it as the one-shot ActWebEventCallback so the next page
 * load uses it, and finds WorldSelectMain by object name; if that object is absent, the world-jump
 * tags do nothing. It keeps its own block flag and block time apart from the base fields of the
 * same role.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

//=================================================================
//
// WebViewのDialog
//
//=================================================================
public class CMDWebWindowEventList : CMDWebWindow
{
	public const string WORLD_ID_DAILY = "1";
	public const string WORLD_ID_ADVENT = "1";
	public const string WORLD_ID_EVENT = "4";
	public const string WORLD_ID_ENDLESS = "5";
	public const string WORLD_ID_COLOSSEUM = "7";

	#region メンバー変数
	
	/// <summary>
	/// True while an error alert or the nested web dialog is open; events that arrive then are
	/// dropped.
	/// </summary>
	private bool GuardEventCallback = false;
	private float blockTime = 0;
	private bool webRetry = true;

	/// <summary>
	/// The url saved before OpenWebDialog points the static url at the nested page; it is reloaded
	/// when that dialog closes.
	/// </summary>
	string m_PrevUrl = string.Empty;

	GameObject worldSelectMainObj = null;
	WorldSelectMain worldSelectMain = null;

	protected override void Awake()
	{
		base.Awake();
		
		// Assigned after base.Awake and cleared by the next OpenWebView, so OpenWebDialog assigns
		// it again before reopening.
		ActWebEventCallback = WebEventCallback;
		
		// Looked up by object name; if no such object exists, worldSelectMain stays null.
		worldSelectMainObj = GameObject.Find("WorldSelectMain");
		if(worldSelectMainObj != null)
		{
			worldSelectMain = worldSelectMainObj.GetComponent<WorldSelectMain>();
		}
	}
	
	[SerializeField]
	private bool testGuerrilla = false;

	protected override void Update()
	{
		base.Update();
		if(testGuerrilla == true)
		{
			testGuerrilla = false;
			
			int worldId = 2;
			worldSelectMain.SetDisableControl(false);
			worldSelectMain.selectWorld(worldId.ToString());
			GUIManager.AllCommonDialogClose();
		}
	}

	public void WebEventCallback(string webEvent)
	{
		// Filters and parses as the base handler does, then adds world-jump and nested-dialog
		// tags.
		Debug.Log("WebEvent:" + webEvent);
		if( (webEvent == null) || (0 >= webEvent.Length))
		{
			Debug.Log("WebView Low String:" + webEvent);
			return;
		}
		
		//遅延ブロック
		if(GuardEventCallback == true)
		{
			Debug.Log("WebView Blocked");
			return;
		}
		
		//遅延ブロック
		if(blockTime > Time.time)
		{
			Debug.Log("WebView BlockTime:" + blockTime + "/" + Time.time);
			return;
		}

		// 共通イベント
		switch(webEvent)
		{
		case "success":
			Debug.Log("WebView Success");
			webRetry = false;
			return;
		}
		
		// JSON
		Dictionary<string,string> json = JsonReader.Deserialize<Dictionary<string,string>>(webEvent);
		
		//遅延タイマー
		float blockTimer = 0.0f;

		//遅延ブロック
		if(json == null)
		{
			Debug.Log("WebView JsonData Error");
			return;
		}

		//SE
		if(json.ContainsKey("Se"))
		{
			GameSoundManager.Instance.playSE((GameSoundManager._SOUND_SE)(int.Parse(json["Se"])));
		}
		
		if(!json.ContainsKey("Tag"))
		{
			Debug.Log("WebView Not Tag");
			return;
		}

		switch(json["Tag"])
		{
		//失敗Web
		case "Error":
			if (!json.ContainsKey("Code"))
			{
				Debug.Log("Error Param None");
				break;
			}
			string _code = json["Code"];
			Debug.Log("Code:" + _code);
			StartCoroutine("WebRetry");
			break;
		//エラー表示
		case "ErrorDialog":
			if(!json.ContainsKey("Msg"))
			{
				Debug.Log("Error Param None");
				break;
			}
			GuardEventCallback = true;
			NpWebViewController.IsHiddenWebView(true);
			CMDConnectAlert.SetAlertText(string.Empty, json["Msg"], string.Empty, CMDConnectAlert.BUTTON_TYPE.CLOSE, "リトライする");
			GUIMain.ShowCommonDialog((int x) => { 
										 GuardEventCallback = false;
										 NpWebViewController.IsHiddenWebView(false);
									 }, "CMDConnectAlert", true);
			break;
		//Webへ移動
		case "WebBrowser":
			Debug.Log("WebBrowser");
			if (!json.ContainsKey("Url"))
			{
				Debug.Log("Error Param None");
				break;
			}
			
			//ブロック時間
			blockTimer = 3;
			if(json.ContainsKey("Time"))
			{
				blockTimer = float.Parse(json["Time"]);
			}
			blockTime = Time.time + blockTimer;
			
			NpURLController.OpenUrl(json["Url"]);
			break;
		//リンク先に指定されたWebViewを表示
		case "Link":
			if (!json.ContainsKey("Url"))
			{
				Debug.Log("Error Param None");
				break;
			}
			
			webRetry = true;
			Debug.Log("Link");
			
			//ブロック時間
			blockTimer = 3;
			if(json.ContainsKey("Time"))
			{
				blockTimer = float.Parse(json["Time"]);
			}
			blockTime = Time.time + blockTimer;
			
			GachaUrl = APIAgent.Instance.GetUrlBasePath() + json["Url"];
			
			string header = NpOAuthController.genereateOAuthRequestHeaderString("GET", GachaUrl );
			NpWebViewController.OpenWebView(GachaUrl,header, null, null);
			break;
			
		case "Daily":
			Debug.Log("Daily");
			
			// Each world jump re-enables WorldSelectMain's controls, selects the world by id
			// string, and closes every common dialog, this one included.
			if(worldSelectMain != null)
			{
				worldSelectMain.SetDisableControl(false);
				worldSelectMain.selectWorld("1");
				GUIManager.AllCommonDialogClose();
			}

			break;
		case "Colosseum":
			Debug.Log("Colosseum");
			
			// Jumps only when the battle is released and the league header's OpenStatus is
			// nonzero; otherwise the tag does nothing.
			if(worldSelectMain != null && masterDataManager.Instance.IsBattleColosseumReleased == true && masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus != 0)
			{
				worldSelectMain.SetDisableControl(false);
				worldSelectMain.selectWorld("7");
				GUIManager.AllCommonDialogClose();
			}
			
			break;
		case "Event":
			Debug.Log("Akuma");
			
			if(worldSelectMain != null)
			{
				worldSelectMain.SetDisableControl(false);
				worldSelectMain.selectWorld("4");
				GUIManager.AllCommonDialogClose();
			}
			
			break;
		case "Advent":
			Debug.Log("Advent");
			
			// Advent selects world "1", the same as Daily.
			if(worldSelectMain != null)
			{
				worldSelectMain.SetDisableControl(false);
				worldSelectMain.selectWorld("1");
				GUIManager.AllCommonDialogClose();
			}
			
			break;
		case "Guerrilla":
			Debug.Log("Guerrilla");
			
			// WorldId is parsed to int and back, so e.g. "05" selects "5"; a non-numeric value
			// throws from int.Parse.
			if(worldSelectMain != null && json.ContainsKey("WorldId"))
			{
				int worldId = int.Parse(json["WorldId"]);
				worldSelectMain.SetDisableControl(false);
				worldSelectMain.selectWorld(worldId.ToString());
				GUIManager.AllCommonDialogClose();
			}
			
			break;
		case "SpecialLoginBonus":
			// Opens the special login bonus page in a nested dialog titled with the given text.
			OpenWebDialog(APIAgent.Instance.GetUrlForSpecialLoginBonus(), "特別ログインボーナス");
			break;
		}
	}

	public void OpenWebDialog(string _url, string _title)
	{
		// Blocks events, saves the current url and destroys this view, then sets up a new
		// CMDWebWindow whose close callback restores this handler and reopens the saved url before
		// unblocking.
		GuardEventCallback = true;
		m_PrevUrl = url;
		CloseWeb();
		// Called first because it resets the button labels that SetButtonFonts then sets.
		CMDWebWindow.SetAlertText(string.Empty);
		CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);
		CMDWebWindow.title = _title;
		CMDWebWindow.url = _url;
		GUIMain.ShowCommonDialog((int x) => {
			ActWebEventCallback = WebEventCallback;
			// OpenWeb re-creates the view destroyed by CloseWeb, and passing m_PrevUrl also
			// restores the static url that was changed for the nested dialog.
			OpenWeb(m_PrevUrl);
			
			GuardEventCallback = false;
		}, "CMDWebWindow", true);
	}


	#endregion
}
