/*
 * Runs a scripted stage-select tutorial: Start loads a text script from an asset bundle and passes
 * it to the base class, and each parsed step comes back through ProcScript, which routes it by tag
 * to camera moves and zooms on the "bg" child, sprite animations, a web dialog, timed pauses or
 * teardown. A handler that returns false leaves a pending call to NextScript from a tween
 * callback, a load callback or a coroutine; a handler that returns true leaves no such call.
 * _WaitMove decides whether camera tweens hold the script. The background position and scale
 * captured in Start are the reference for return moves and zoom positioning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using JsonFx.Json;

public class GUITutorialStageSelectEvent : GUITutorialScriptBase 
{
	/// <summary>
	/// When true, camera tweens hold the script until they finish and call back; when false, the
	/// next steps run while the tween plays. Only a "wait" command under m_bg or a_object changes
	/// it.
	/// </summary>
	protected bool _WaitMove = true;
    /// <summary>
    /// Bundle path and asset name of the tutorial script; Start reads both, so they must be set
    /// before Start runs.
    /// </summary>
    string _AssetBundlePath = string.Empty;
    string _ScriptName = string.Empty;
    /// <summary>
    /// Invoked by the "destroy" step after the tutorial object is deleted and before this component
    /// is destroyed.
    /// </summary>
    public System.Action OnFinished;

    /// <summary>
    /// Write-only; a value set after Start has no effect.
    /// </summary>
    public string AssetBundlePath
    {
        set { _AssetBundlePath = value; }
    }
    public string ScriptName
    {
        set { _ScriptName = value; }
    }

	protected Transform _BgObject;
	
	/// <summary>
	/// World position and x scale of bg, recorded in Start before any tween. "return" moves back to
	/// this position, and zooms use this scale by default. Without a bg child they stay at zero and
	/// 1.
	/// </summary>
	protected Vector3 _OrigineBGPos = Vector3.zero;
	protected float _OrigineScale = 1.0f;
	/// <summary>
	/// Local position of bg, captured when a zoom step passes updatework=1; UpdateScalePosition
	/// rescales it every frame. Until it is captured it is zero, which pins bg to its parent's
	/// origin during a zoom.
	/// </summary>
	protected Vector3 _ScaleWorkPos = Vector3.zero;

	protected override void Start()
    {
		//Move Init
		_BgObject = transform.FindChild("bg");
		if (_BgObject != null)
        {
			_OrigineBGPos = _BgObject.transform.position;
		}
		if (_BgObject != null)
        {
			_OrigineScale = _BgObject.transform.localScale.x;
		}
		base.Start();
        GUIMain.CreateTutorialObject();
        tb.BarrierActive = true;
		// The script text is parsed and the first step started only in this load callback, so no
		// step runs before the asset arrives.
		StartCoroutine(AssetManager.St_LoadGameObjectAsync(_AssetBundlePath , _ScriptName, ( UnityEngine.Object obj) =>
		{
			TextAsset ta = obj as TextAsset;
			InitScript(ta.text);
			tb.StarcyAnimEnable = true;
			NextScript();
		}));
	}

    /// <summary>
    /// Tags not matched here fall through to the base class.
    /// </summary>
    protected override bool ProcScript(GUITutorialScriptBase.SingleScript ss)
    {
		Debug.Log("proc:" + ss.tag);
		switch (ss.tag)
        {
            case "anime":
                return ProcAnime(ss);

            case "frame":
                return ProcFrame(ss);

			case "wait":
				// Returns false because PauseTutorial calls NextScript itself after the delay.
				StartCoroutine(PauseTutorial(ss.script));
			return false;
			
			case "destroy":
				GUIMain.DeleteTutorialObject();
                if (OnFinished != null)
                {
                    OnFinished();
                }
				// Destroy(this) removes only this component; the game object stays.
				Destroy(this);
			return true;

            case "web":
                OpenWeb(ss);
                return true;

            //Animator
            case "m_bg":
			case "a_object":
				return AddMethod(ss);
		}
		
		return base.ProcScript(ss);
	}

	/// <summary>
	/// Runs one camera or visibility command named by ss.script. Without a bg child every command
	/// is skipped and the script moves on. Otherwise it returns the handler's result: true to
	/// continue at once, or false when a blocking tween will call NextScript on completion.
	/// </summary>
	protected bool AddMethod(SingleScript ss)
    {
		Debug.Log("Tag : " + ss.tag + " script : " + ss.script);
		if (_BgObject == null)
        {
			return true;
		}
		bool _isCompWait = false;

		if (ss.script == "wait")
        {
			_isCompWait = CamMethod_Wait(ss.option);
		}
        else if (ss.script == "move")
        {
			_isCompWait = CamMethod_Move(ss.option);
		}
        else if (ss.script == "return")
        {
			_isCompWait = CamMethod_Return(ss.option);
		}
        else if (ss.script == "zoom")
        {
			_isCompWait = CamMethod_Zoom(ss.option);
		}
        else if (ss.script == "movezoom")
        {
			_isCompWait = CamMethod_MoveZoom(ss.option);
		}
        else if (ss.script == "disable")
        {
			_isCompWait = ObjectMethod(ss);
		}
		else if (ss.script == "enable")
        {
			_isCompWait = ObjectMethod(ss);
		}
		return _isCompWait;
	}

	/// <summary>
	/// Looks up the target by name anywhere under this transform. It shows the target for "enable"
	/// and hides it for "disable", and ignores a missing key or a name that matches nothing.
	/// Returns true because nothing waits.
	/// </summary>
	protected bool ObjectMethod(SingleScript ss)
    {
		Transform target = null;
		if (ss.option.ContainsKey("target"))
		{
			string objTitle = ss.option["target"];
			target = FindChildAll(objTitle , this.transform);
		}
		
		bool _isActive = false;
		if (ss.script == "enable")
		{
			_isActive = true;
		}
		
		if (target != null)
		{
			target.gameObject.SetActive(_isActive);
		}
		
		return true;
	}


	/// <summary>
	/// waitmove=1 makes later camera tweens blocking. Any other integer makes them non-blocking,
	/// and leaving out the key keeps the current mode. int.Parse throws on non-numeric text.
	/// </summary>
	protected bool CamMethod_Wait(Dictionary<string, string> options)
	{
		if (options.ContainsKey("waitmove")) 
		{
			int o_int = int.Parse(options["waitmove"]);
			_WaitMove = (o_int == 1);
		}
		return true;
	}

	/// <summary>
	/// Moves bg to its current world position minus the target's, keeping the original bg depth.
	/// For example, bg at (0,0,10) and target at (3,2,5) gives (-3,-2,10) over "time" seconds, 1 by
	/// default. When no target is found, the step is skipped.
	/// </summary>
	protected bool CamMethod_Move(Dictionary<string, string> options)
	{
		Transform _Target = GetTarget(ref options, "target");
		if (_Target == null)
		{
			return true;
		}
		
		float _Time = GetFloat(ref options , "time" , 1.0f);
		
		float z = _OrigineBGPos.z;
		
		Vector3 pos = _BgObject.position - _Target.transform.position;
		pos.z = z;
		
		return MoveMethod(pos , _Time);
	}

	/// <summary>
	/// Tweens bg back to the world position recorded in Start over "time" seconds, 1 by default.
	/// </summary>
	protected bool CamMethod_Return(Dictionary<string, string> options)
	{
		float _Time = GetFloat(ref options , "time" , 1.0f);
		return MoveMethod(_OrigineBGPos , _Time);
	}
	
	/// <summary>
	/// Scales bg uniformly to "size", the original scale by default, over "time" seconds. With
	/// updatework=1 it first stores bg's current local position, and the per-frame correction
	/// scales from that point.
	/// </summary>
	protected bool CamMethod_Zoom(Dictionary<string, string> options)
	{
		float _Time   = GetFloat(ref options , "time" , 1.0f);
		float _Scale  = GetFloat(ref options , "size" , _OrigineScale);
		
		int _UpdateWork = GetInt(ref options , "updatework");
		if (_UpdateWork == 1)
		{
			_ScaleWorkPos = _BgObject.localPosition;
		}
		
		return ScaleMethod(_Scale , _Time);
	}

	/// <summary>
	/// Combines the CamMethod_Move target offset with a scale to "size" in one step, and both use
	/// the same time. When the target isn't found, the whole step is skipped.
	/// </summary>
	protected bool CamMethod_MoveZoom(Dictionary<string, string> options)
	{
		Transform _Target = GetTarget(ref options, "target");
		if (_Target == null)
		{
			return true;
		}
		
		float _Time   = GetFloat(ref options , "time" , 1.0f);
		
		float z = _OrigineBGPos.z;
		
		Vector3 pos = _BgObject.position - _Target.transform.position;
		pos.z = z;
		
		float _Scale  = GetFloat(ref options , "size" , _OrigineScale);
		
		int _UpdateWork = GetInt(ref options , "updatework");
		if (_UpdateWork == 1)
		{
			_ScaleWorkPos = _BgObject.localPosition;
		}
		
		return MoveZoomMethod(pos , _Scale , _Time);
	}

	/// <summary>
	/// Returns null when the key is absent or no transform with that name exists under this one.
	/// </summary>
	protected Transform GetTarget(ref Dictionary<string, string> dic , string key)
	{
		Transform result = null;
		if (dic.ContainsKey(key) == false)
		{
			return null;
		}
		result = FindChildAll(dic[key] , this.transform);
		if (result == null)
		{
			return null;
		}
		return result;
	}

	/// <summary>
	/// Returns none_val when the key is absent; otherwise float.Parse, which throws on text it
	/// cannot read.
	/// </summary>
	protected float GetFloat(ref Dictionary<string, string> dic , string key , float none_val = 1.0f)
	{
		float result = none_val;
		if (dic.ContainsKey(key) == false)
		{
			return result;
		}
		result = float.Parse(dic[key]);
		return result;
	}

	/// <summary>
	/// Returns 0 when the key is absent, so callers treat a missing flag as off.
	/// </summary>
	protected int GetInt(ref Dictionary<string, string> dic , string key)
	{
		int result = 0;
		if (dic.ContainsKey(key) == false)
		{
			return result;
		}
		result = int.Parse(dic[key]);
		return result;
	}

	#region Move	

	/// <summary>
	/// iTween calls this by method name through oncomplete, so renaming it breaks blocking moves.
	/// </summary>
	protected void CompleteCallBack()
	{
		NextScript();
	}
	
	/// <summary>
	/// When blocking, iTween calls CompleteCallBack at the end and the method returns false, so the
	/// script waits. Otherwise it returns true and the script continues while bg is still moving.
	/// </summary>
	protected bool MoveMethod(Vector3 pos , float time)
	{
		Hashtable args = new Hashtable();
		args.Clear();
		args.Add("position" , pos);
		args.Add ("time" , time);
		
		if (_WaitMove)
		{
			args.Add("oncompletetarget", this.gameObject);
			args.Add("oncomplete", "CompleteCallBack");
		}
		
		iTween.MoveTo(_BgObject.gameObject , args);
		return !_WaitMove;
	}
	
	/// <summary>
	/// Searches depth-first. It first looks for a direct child with the name, then searches each
	/// child's subtree in index order. It returns the first match, or null. The parent itself is
	/// never compared.
	/// </summary>
	protected Transform FindChildAll(string t_name , Transform parent)
	{
		Transform t = parent.FindChild(t_name);
		if (t == null)
		{
			Debug.Log ("Search : " + parent.name);
			for (int i = 0; i < parent.childCount; i++)
			{
				t = FindChildAll(t_name , parent.GetChild(i));
				if (t != null)
				{
					return t;
				}
			}
		}
		else
		{
			Debug.Log("Search : " + parent.name + " Find!! " + t_name);
			return t;
		}

		return null;
	}
	#endregion

	#region Zoom

	/// <summary>
	/// onupdate calls UpdateScalePosition every tween frame so that the position follows the scale.
	/// When blocking, the completion callback applies the correction once more at the final scale
	/// before the script advances.
	/// </summary>
	protected bool ScaleMethod(float sc , float time)
	{
		Vector3 scale = new Vector3(sc , sc , sc);
		Hashtable args = new Hashtable();
		args.Clear();
		args.Add("scale" , scale);
		args.Add ("time" , time);
		args.Add("onupdate" , "UpdateScalePosition");
		args.Add("onupdatetarget", this.gameObject);
		if (_WaitMove)
		{
			args.Add("oncompletetarget", this.gameObject);
			args.Add("oncomplete", "CompleteScaleCallBack");
		}
		
		iTween.ScaleTo(_BgObject.gameObject , args);
		return !_WaitMove;
	}

	protected void UpdateScalePosition()
	{
		Vector3 scale = _BgObject.localScale;
		// The stored offset grows with the scale ratio. For example, a stored (100,50,0), original
		// scale 1 and current scale 2 give (200,100,0).
		Vector3 ln_pos = _ScaleWorkPos / _OrigineScale * scale.x;
		_BgObject.localPosition = ln_pos;
	}

	/// <summary>
	/// The correction runs before NextScript, so the next step sees bg at its final corrected
	/// position.
	/// </summary>
	protected void CompleteScaleCallBack()
	{
		UpdateScalePosition();
		CompleteCallBack();
	}
	#endregion
	
	#region MoveAndZoom
	/// <summary>
	/// Moves the background and scales it to the given size over the same time.
	/// </summary>
	protected bool MoveZoomMethod(Vector3 pos , float sc , float time)
	{
		Hashtable args = new Hashtable();
		args.Clear();
		args.Add("position" , pos);
		args.Add ("time" , time);
		
		if (_WaitMove)
		{
			args.Add("oncompletetarget", this.gameObject);
			args.Add("oncomplete", "CompleteCallBack");
		}
		
		// Only the move tween carries the completion callback. The scale tween gets the same time,
		// so both end together.
		iTween.MoveTo(_BgObject.gameObject , args);
		Hashtable scaleArgs = new Hashtable();
		scaleArgs.Add("scale" , new Vector3(sc , sc , sc));
		scaleArgs.Add("time" , time);
		iTween.ScaleTo(_BgObject.gameObject , scaleArgs);
		return !_WaitMove;
	}
	#endregion

    /**
     *   アニメ再生
     */
    private GameObject ss_sprite = null;
    
    /// <summary>
    /// "show" loads a prefab animation from the required path and name options; the dictionary
    /// indexer throws if either is missing. It returns false because the load callback calls
    /// NextScript. "end" destroys the instance currently held. Other values do nothing and
    /// continue.
    /// </summary>
    private bool ProcAnime(SingleScript ss)
    {
        if (ss.script == "end")
        {
            if (ss_sprite != null)
            {
                Destroy(ss_sprite);
                ss_sprite = null;
            }
            return true;
        }
        else if(ss.script == "show")
        {
			// 座標を取得
			Vector3 pos = Vector3.zero;
			if(ss.option.ContainsKey("x")) pos.x = float.Parse(ss.option["x"]);
			if(ss.option.ContainsKey("y")) pos.y = float.Parse(ss.option["y"]);
			if (ss.option.ContainsKey ("z"))
				pos.z = float.Parse (ss.option ["z"]);
			
			// 上下何れかに配置
			bool header = ss.option.ContainsKey("head") && ss.option["head"] == "yes";
			// When both head and foot are yes, the header shift wins in LoadAndPlaySprite.
			bool footer = ss.option.ContainsKey("foot") && ss.option["foot"] == "yes";
			
			// ループの有無
            bool loop = ss.option.ContainsKey("loop") && ss.option["loop"] == "yes";
			
			// 徐々に表示する
			bool scale = ss.option.ContainsKey("scale") && ss.option["scale"] == "yes";

			// プレハブ化されたアニメを引っ張る
			StartCoroutine(LoadAndPlaySprite(ss.option["path"], ss.option["name"] , pos, header, footer, loop, scale));
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Instantiates the loaded prefab and shifts it by GUIMain.VerticalSpaceSize, up for header or
	/// down for footer. It then sets the world position and, if not looping, limits it to one play.
	/// It can also grow it from zero to its prefab scale over 0.3 s. It then advances the script
	/// without waiting for the animation.
	/// </summary>
	private IEnumerator LoadAndPlaySprite(string path, string name , Vector3 pos, 
                                          bool header, bool footer, bool loop, bool scaleUp)
	{
		yield return StartCoroutine(AssetManager.St_LoadGameObjectAsync(path , name, ( UnityEngine.Object obj) =>
		{
			// プレハブ化されたアニメを作る
			ss_sprite = Instantiate(obj) as GameObject;
			
			// 画面に対して上か下に掛けて追撃する場合は
			// プレハブ化されたアニメを補正する
			if(header) {
				pos.y += GUIMain.VerticalSpaceSize;
			} else if(footer) {
				pos.y -= GUIMain.VerticalSpaceSize;
			}
			
			// プレハブの初期位置を調整する
            ss_sprite.transform.position = new Vector3(pos.x, pos.y, pos.z);
			
			// ループしない設定
			if(!loop) {
                // The single play applies only when the prefab carries an SsSprite.
                SsSprite ssSprite = ss_sprite.GetComponent<SsSprite>();
				if(ssSprite != null) ssSprite.PlayCount = 1;
			}
            if (scaleUp)
            {
                
                float x = ss_sprite.transform.localScale.x;
                float y = ss_sprite.transform.localScale.y;
                float z = ss_sprite.transform.localScale.z;
                // The prefab scale is read before zeroing, so the tween grows back to it.
                ss_sprite.transform.localScale = Vector3.zero;
                iTween.ScaleTo(ss_sprite , iTween.Hash("x", x, "y", y, "z", z,
                                                "time", 0.3f, "delay", 0,
                                                "islocal", true, "easetype", iTween.EaseType.easeInSine));
            }
			
			// 次のスクリプトへ
			NextScript();
		}));
    }

    /**
     *   フレーム
     */
    private GameObject ss_sprite_frame = null;

    /// <summary>
    /// Works like ProcAnime but uses a separate slot, so a frame and an animation can be shown at
    /// once and ended on their own.
    /// </summary>
    private bool ProcFrame(SingleScript ss)
    {
        if (ss.script == "end")
        {
            if (ss_sprite_frame != null)
            {
                Destroy(ss_sprite_frame);
                ss_sprite_frame = null;
            }
            return true;
        }
        else if (ss.script == "show")
        {
            // 座標を取得
            Vector3 pos = Vector3.zero;
            if (ss.option.ContainsKey("x")) pos.x = float.Parse(ss.option["x"]);
            if (ss.option.ContainsKey("y")) pos.y = float.Parse(ss.option["y"]);
            if (ss.option.ContainsKey("z")) pos.z = float.Parse(ss.option["z"]);

            // 上下何れかに配置
            bool header = ss.option.ContainsKey("head") && ss.option["head"] == "yes";
            bool footer = ss.option.ContainsKey("foot") && ss.option["foot"] == "yes";

            // ループの有無
            bool loop = ss.option.ContainsKey("loop") && ss.option["loop"] == "yes";

            // 徐々に表示する
            bool scale = ss.option.ContainsKey("scale") && ss.option["scale"] == "yes";

            // プレハブ化されたアニメを引っ張る
            StartCoroutine(LoadAndPlaySpriteFrame(ss.option["path"], ss.option["name"], 
                                                  pos, header, footer, loop, scale));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses the same loading and placement as LoadAndPlaySprite and stores the result in
    /// ss_sprite_frame.
    /// </summary>
    private IEnumerator LoadAndPlaySpriteFrame(string path, string name, Vector3 pos,
                                          bool header, bool footer, bool loop, bool scaleUp)
    {
        yield return StartCoroutine(AssetManager.St_LoadGameObjectAsync(path, name, (UnityEngine.Object obj) =>
        {
            // プレハブ化されたアニメを作る
            ss_sprite_frame = Instantiate(obj) as GameObject;

            // 画面に対して上か下に掛けて追撃する場合は
            // プレハブ化されたアニメを補正する
            if (header)
            {
                pos.y += GUIMain.VerticalSpaceSize;
            }
            else if (footer)
            {
                pos.y -= GUIMain.VerticalSpaceSize;
            }

            // プレハブの初期位置を調整する
            ss_sprite_frame.transform.position = new Vector3(pos.x, pos.y, pos.z);

            // ループしない設定
            if (!loop)
            {
                SsSprite ssSprite = ss_sprite_frame.GetComponent<SsSprite>();
                if (ssSprite != null) ssSprite.PlayCount = 1;
            }
            if (scaleUp)
            {

                float x = ss_sprite_frame.transform.localScale.x;
                float y = ss_sprite_frame.transform.localScale.y;
                float z = ss_sprite_frame.transform.localScale.z;
                ss_sprite_frame.transform.localScale = Vector3.zero;
                iTween.ScaleTo(ss_sprite_frame, iTween.Hash("x", x, "y", y, "z", z,
                                                "time", 0.3f, "delay", 0,
                                                "islocal", true, "easetype", iTween.EaseType.easeInSine));
            }

            // 次のスクリプトへ
            NextScript();
        }));
    }

    /**
     *   ウェブ 
     */
    private void OpenWeb(SingleScript ss) {
        // Only "open" with a url option acts. The url is appended to the API base path and shown
        // in a web dialog titled by "title" or a fixed default, and the dialog's result is
        // ignored. ProcScript returns true for this tag.
        if(ss.script == "open") {
            if(ss.option.ContainsKey("url")) {
                string _title = "モンスターエッグ情報";
                if(ss.option.ContainsKey("title")) _title = ss.option["title"];
                
                // ダイアログデータを設定
                CMDWebWindow.SetAlertText(string.Empty);
                CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);
				CMDWebWindow.title = _title;
                
                Debug.Log("title:" + _title);
                Debug.Log("url:" + ss.option["url"]);
				CMDWebWindow.url = APIAgent.Instance.GetUrlBasePath() + ss.option["url"];

                // ウインドウを表示する
                GUIMain.ShowCommonDialog((int x) => { }, "CMDWebWindow" );
            }
        }
        else if(ss.script == "close") {
        }
    }
    /// <summary>
    /// Waits the given seconds, then calls NextScript; for example, "1.5" waits 1.5 s. Text that
    /// doesn't parse skips the wait, so NextScript runs during the StartCoroutine call itself.
    /// </summary>
    IEnumerator PauseTutorial(string seconds)
    {
		float _time = 0;
        if (float.TryParse(seconds, out _time))
        {
			yield return new WaitForSeconds(_time);
		}
        NextScript();
		yield return null;
	}

    /// <summary>
    /// Applies balloon options in dictionary key order. Unknown keys are ignored, and a null
    /// dictionary does nothing. "Text" writes the same string to all three text fields, and
    /// "Balloon" also records the type in BalloonId.
    /// </summary>
    public override void OptionFukidashi(Dictionary<string, string> option)
    {
        if(option != null) {
            foreach(string key in option.Keys) {
                switch(key) {
                case "Balloon":
                    tb.FukidashiType(GetFukidashiType(option[key]), FUKIDASHI_NAME_ID.NONE);
                    BalloonId = GetFukidashiType(option[key]);
                    break;
                case "Pos":
                    tb.FukidashiPos = GetScriptPosition(option[key]);
                    break;
                case "Scale":
                    tb.FukidashiScale = GetScriptFloat(option[key]);
                    break;
                case "Text":
                    tb.gsfFukidashiText.text = option[key];
                    tb.gsfFukidashiText_XL.text = option[key];
                    tb.gsfFukidashiText_XLC.text = option[key];
                    break;
                case "TextClear":
                    tb.ClearTextSprFont();
                    break;
                case "Flip":
                    tb.FukidashiFlip(GetFukidashiFlip(option[key]));
                    break;
                }
            }
        }
    }
}
