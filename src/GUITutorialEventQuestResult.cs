/*
 * Runs the same scripted tutorial flow as the event tutorial, loading
 * TutorialEventQuestResultScript from the Event/BerialScript bundle path. ProcScript handles the
 * anime, wait and destroy tags and passes any other tag to the base class. Show and wait entries
 * return false and resume through NextScript calls made by their own coroutines. Only one effect
 * object, ss_sprite, is tracked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUITutorialEventQuestResult : GUITutorialScriptBase {
	public static string ScriptName = "TutorialEventQuestResultScript";

	public System.Action OnFinished = null;
	/// <summary>
	/// Assigned in Awake and set back to null in OnDestroy.
	/// </summary>
	public static GUITutorialEventQuestResult instance;
	
	// クエスト解禁演出から操作し続けられるようにするフラグ
	private	bool	notDestory	= false;

	private GameObject	ss_sprite = null;

	// 確認用スクリプト
	private static Dictionary<string, int> testScript = new Dictionary<string, int>();
	
	protected override void Awake()
	{
		instance = this;
		
		base.Awake();
	}
	private void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		GUIMain.CreateTutorialObject();
		tb.BarrierActive = true;
				
		// The bundle path is fixed here, not read from a static field.
		StartCoroutine(AssetManager.St_LoadGameObjectAsync("Event/BerialScript", ScriptName, (obj) => {
			TextAsset ta = (TextAsset)obj;
			InitScript(ta.text);
			tb.StarcyAnimEnable = true;
			NextScript();
		}, true));
	}
	
	protected override bool ProcScript(SingleScript ss)
	{
		Debug.Log("proc:" + ss.tag);
		
		if (ss.tag == "anime") {
			return ProcAnime(ss);
		} else if (ss.tag == "wait") {
			StartCoroutine(PauseTutorial(ss.script));
			return false;
		} else if (ss.tag == "destroy"){
			// OnFinished fires before Destroy(this), and OnDestroy then clears instance.
			GUIMain.DeleteTutorialObject();
			if(OnFinished != null){
				OnFinished();
			}
			Destroy(this);
			return true;
		}
		
		return base.ProcScript(ss);
	}	
	
	// 演出を実施する
	private bool ProcAnime(SingleScript ss)
	{
		if (ss.script == "end") {
			// Destroying and nulling the tracked object lets a later show start fresh.
			if (ss_sprite != null) {
				GameObject.Destroy(ss_sprite);
				ss_sprite = null;
			}
			return true;	// 次の演出へ。
		} else if (ss.script == "show") {
			// アニメ演出を読み込む
			Vector3 pos = Vector3.zero;
			// Text that is not a number makes float.Parse throw, and any axis left out stays at
			// zero.
			if (ss.option.ContainsKey("x")) { pos.x = float.Parse(ss.option["x"]); }
			if (ss.option.ContainsKey("y")) { pos.y = float.Parse(ss.option["y"]); }
			if (ss.option.ContainsKey("z")) { pos.z = float.Parse(ss.option["z"]); }
			bool header		= (ss.option.ContainsKey("head") && ss.option["head"] == "yes");
			bool footer		= (ss.option.ContainsKey("foot") && ss.option["foot"] == "yes");
			bool loop 	    = (ss.option.ContainsKey("loop") && ss.option["loop"] == "yes");
			bool scaleUp	= (ss.option.ContainsKey("scale") && ss.option["scale"] == "yes");
			// path and name are indexed directly, so a show entry without them fails.
			StartCoroutine(LoadAndPlaySprite(ss.option["path"], ss.option["name"], pos, header, footer, loop, scaleUp));
			return false;
		}
		
		return true;
	}

	// 演出を読み込んで表示する
	private IEnumerator LoadAndPlaySprite(string path, string name, Vector3 pos, bool header, bool footer, bool loop, bool scaleUp)
	{
		yield return StartCoroutine(AssetManager.St_LoadGameObjectAsync(path, name, (obj) => {
            ss_sprite = (GameObject)Instantiate(obj);
			
			// head takes priority over foot; a y of 2 with VerticalSpaceSize 1 gives 3 for head
			// and 1 for foot.
			if (header == true) {
				pos.y += GUIMain.VerticalSpaceSize;
			} else if (footer == true) {
				pos.y -= GUIMain.VerticalSpaceSize;
			}
            ss_sprite.transform.position = new Vector3(pos.x, pos.y, pos.z);
			
			if (loop == false) {
				SsSprite a = ss_sprite.GetComponent<SsSprite>();
				if (a != null) {
					a.PlayCount = 1;
				}
			}
			
			// The saved scale is restored by a 0.3 second tween that starts from zero.
			if (scaleUp == true) {
				float x = ss_sprite.transform.localScale.x;
				float y = ss_sprite.transform.localScale.y;
				float z = ss_sprite.transform.localScale.z;
				ss_sprite.transform.localScale = Vector3.zero;
		        iTween.ScaleTo(ss_sprite, iTween.Hash("x", x, "y", y, "z", z, "time", 0.3f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
			}
			
            // NextScript is called only once the instance is placed, so the script waits for the
            // load to finish.
            NextScript(); 
        }, true));
        yield break;
	}

	// Webビューを表示する
	private void OpenWeb()
	{
		// ゲーム内ブラウザを開く
		string title = "メンテナンス詳細";
		// Opens the web dialog with a fixed title and no callback; url is not set here, so the
		// dialog uses whatever value CMDWebWindow.url already holds.
		CMDWebWindow.SetAlertText(string.Empty);
		CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);
		CMDWebWindow.title = title;
		Debug.Log("title:" + CMDWebWindow.title);
		GUIMain.ShowCommonDialog(null, "CMDWebWindow", true);
	}

	private IEnumerator PauseTutorial(string seconds)
	{
		float t = 0f;
		// Seconds that do not parse skip the wait, and NextScript runs at once.
		if (float.TryParse(seconds, out t)) {
			yield return new WaitForSeconds(t);
		}
		NextScript();
		yield return null;
	}
	
	protected override 	void NextScript()
	{
		base.NextScript();
	}
}
