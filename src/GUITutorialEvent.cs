/*
 * Runs a scripted tutorial sequence. Start loads a text script from an asset bundle, hands it to
 * InitScript and advances with NextScript. ProcScript receives each script entry and handles the
 * anime, frame, wait, destroy and web tags here, passing any other tag to the base class. Entries
 * that return false start a coroutine that calls NextScript itself once loading or waiting ends,
 * so the sequence resumes only then. Animation and frame objects are kept in separate fields so
 * each can be ended on its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUITutorialEvent : GUITutorialScriptBase {
	/// <summary>
	/// Static, so they can be reassigned before Start runs to load a different script asset.
	/// </summary>
	public static string AssetBundlePath = "Event/TutorialScript";
	public static string ScriptName = "TutorialScript";

	public System.Action OnFinished = null;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it holds the most recently awakened component or
	/// null.
	/// </summary>
	public static GUITutorialEvent instance;
	
	// クエスト解禁演出から操作し続けられるようにするフラグ
	private	bool	notDestory	= false;

	private GameObject	ss_sprite = null;
	private GameObject	ss_sprite_frame = null;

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
				
		// The callback casts the loaded object to TextAsset, so the named asset must be text; the
		// sequence starts only after it has loaded.
		StartCoroutine(AssetManager.St_LoadGameObjectAsync(AssetBundlePath, ScriptName, (obj) => {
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
		} else if (ss.tag == "frame") {
			return ProcFrame(ss);
		} else if (ss.tag == "wait") {
			// Returns false because PauseTutorial calls NextScript itself after the delay.
			StartCoroutine(PauseTutorial(ss.script));
			return false;
		} else if (ss.tag == "destroy"){
			// OnFinished runs before the component is destroyed, and OnDestroy then clears
			// instance.
			GUIMain.DeleteTutorialObject();
			if(OnFinished != null){
				OnFinished();
			}
			Destroy(this);
			return true;
		} else if(ss.tag == "web") {
			OpenWeb(ss);
			return true;
		}
		
		return base.ProcScript(ss);
	}	
	
	// 演出を実施する
	private bool ProcAnime(SingleScript ss)
	{
		if (ss.script == "end") {
			if (ss_sprite != null) {
				GameObject.Destroy(ss_sprite);
				ss_sprite = null;
			}
			return true;	// 次の演出へ。
		} else if (ss.script == "show") {
			// アニメ演出を読み込む
			Vector3 pos = Vector3.zero;
			// float.Parse throws on text that is not a number, and any axis that is left out stays
			// at zero.
			if (ss.option.ContainsKey("x")) { pos.x = float.Parse(ss.option["x"]); }
			if (ss.option.ContainsKey("y")) { pos.y = float.Parse(ss.option["y"]); }
			if (ss.option.ContainsKey("z")) { pos.z = float.Parse(ss.option["z"]); }
			// Each flag is true only for the exact value "yes"; any other value, or a missing key,
			// gives false.
			bool header		= (ss.option.ContainsKey("head") && ss.option["head"] == "yes");
			bool footer		= (ss.option.ContainsKey("foot") && ss.option["foot"] == "yes");
			bool loop 	    = (ss.option.ContainsKey("loop") && ss.option["loop"] == "yes");
			bool scaleUp	= (ss.option.ContainsKey("scale") && ss.option["scale"] == "yes");
			// path and name are indexed without a key check, so every show entry must supply both.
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

			// head wins when both head and foot are yes; for example, a y of 1 with
			// VerticalSpaceSize 0.5 becomes 1.5 for head and 0.5 for foot.
			if (header == true) {
				pos.y += GUIMain.VerticalSpaceSize;
			} else if (footer == true) {
				pos.y -= GUIMain.VerticalSpaceSize;
			}
            ss_sprite.transform.position = new Vector3(pos.x, pos.y, pos.z);

			// Without loop, an SsSprite on the object gets a PlayCount of 1; an object without one
			// is left as it is.
			if (loop == false) {
				SsSprite a = ss_sprite.GetComponent<SsSprite>();
				if (a != null) {
					a.PlayCount = 1;
				}
			}
			
			// The prefab's own scale is saved, set to zero and tweened back over 0.3 seconds, so
			// the effect grows in from nothing.
			if (scaleUp == true) {
				float x = ss_sprite.transform.localScale.x;
				float y = ss_sprite.transform.localScale.y;
				float z = ss_sprite.transform.localScale.z;
				ss_sprite.transform.localScale = Vector3.zero;
		        iTween.ScaleTo(ss_sprite, iTween.Hash("x", x, "y", y, "z", z, "time", 0.3f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
			}

            // Advancing only after instantiation keeps the next entry from running before the
            // effect exists.
            NextScript(); 
        }, true));
        yield break;
	}

	
	// 演出を実施する
	private bool ProcFrame(SingleScript ss)
	{
		if (ss.script == "end") {
			if (ss_sprite_frame != null) {
				GameObject.Destroy(ss_sprite_frame);
				ss_sprite_frame = null;
			}
			return true;	// 次の演出へ。
		} else if (ss.script == "show") {
			// アニメ演出を読み込む
			Vector3 pos = Vector3.zero;
			if (ss.option.ContainsKey("x")) { pos.x = float.Parse(ss.option["x"]); }
			if (ss.option.ContainsKey("y")) { pos.y = float.Parse(ss.option["y"]); }
			if (ss.option.ContainsKey("z")) { pos.z = float.Parse(ss.option["z"]); }
			bool header		= (ss.option.ContainsKey("head") && ss.option["head"] == "yes");
			bool footer		= (ss.option.ContainsKey("foot") && ss.option["foot"] == "yes");
			bool loop 	    = (ss.option.ContainsKey("loop") && ss.option["loop"] == "yes");
			bool scaleUp	= (ss.option.ContainsKey("scale") && ss.option["scale"] == "yes");
			// Works like the anime path, but the instance goes into ss_sprite_frame, so a frame
			// and an animation can be on screen at the same time.
			StartCoroutine(LoadAndPlaySpriteFrame(ss.option["path"], ss.option["name"], pos, header, footer, loop, scaleUp));
			return false;
		}
		
		return true;
	}

	// 演出を読み込んで表示する
	private IEnumerator LoadAndPlaySpriteFrame(string path, string name, Vector3 pos, bool header, bool footer, bool loop, bool scaleUp)
	{
		yield return StartCoroutine(AssetManager.St_LoadGameObjectAsync(path, name, (obj) => {
            ss_sprite_frame = (GameObject)Instantiate(obj);

			if (header == true) {
				pos.y += GUIMain.VerticalSpaceSize;
			} else if (footer == true) {
				pos.y -= GUIMain.VerticalSpaceSize;
			}
            ss_sprite_frame.transform.position = new Vector3(pos.x, pos.y, pos.z);

			if (loop == false) {
				SsSprite a = ss_sprite_frame.GetComponent<SsSprite>();
				if (a != null) {
					a.PlayCount = 1;
				}
			}
			
			if (scaleUp == true) {
				float x = ss_sprite_frame.transform.localScale.x;
				float y = ss_sprite_frame.transform.localScale.y;
				float z = ss_sprite_frame.transform.localScale.z;
				ss_sprite_frame.transform.localScale = Vector3.zero;
		        iTween.ScaleTo(ss_sprite_frame, iTween.Hash("x", x, "y", y, "z", z, "time", 0.3f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
			}

            NextScript(); 
        }, true));
        yield break;
	}

	// Webビューを表示する
	private void OpenWeb(SingleScript ss)
	{
		// Without a url option nothing opens; without a title option the title falls back to a
		// fixed default.
		if (ss.script == "open") {
			// ゲーム内ブラウザを開く
			if (ss.option.ContainsKey("url") == true) {
				string title = "モンスターエッグ情報";
				if (ss.option.ContainsKey("title") == true) {
					title = ss.option["title"];
				}
				CMDWebWindow.SetAlertText(string.Empty);
				CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);
				CMDWebWindow.title = title;
				Debug.Log("title:" + title);
				Debug.Log("url:" + ss.option["url"]);
				// The url option holds a path relative to the API base path, which is added in
				// front of it here.
				CMDWebWindow.url = APIAgent.Instance.GetUrlBasePath() + ss.option["url"];
				// The dialog result is ignored, and ProcScript returns true right after the window
				// opens instead of waiting for it to close.
				GUIMain.ShowCommonDialog((i) => { }, "CMDWebWindow", true);
			}

		} else if (ss.script == "close") {
	
		}
	}

	private IEnumerator PauseTutorial(string seconds)
	{
		float t = 0f;
		// A value that does not parse skips the wait, and NextScript runs at once.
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
