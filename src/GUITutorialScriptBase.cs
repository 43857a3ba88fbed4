/*
 * Runs a tutorial written as tab-separated text lines, driving the shared tutorial manager's
 * balloon, character, arrows, touch marker and barrier. InitScript parses the text into
 * tag/script/option entries, and NextScript hands them one at a time to ProcScript, which
 * dispatches on the tag. Steps that finish at once let the next line run straight away. Steps that
 * animate or wait stop the run until the manager's ActionEndCallBack or a barrier touch calls
 * NextScript again. Awake resets the manager and hooks that callback, and InitScript must fill the
 * list before NextScript has anything to run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUITutorialScriptBase : GameBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened instance.
	/// </summary>
	public static GUITutorialScriptBase instance;

	protected	GUITutorialBase			tb;
	protected	List<SingleScript>		scriptList	= new List<SingleScript>();
	/// <summary>
	/// Copied into every text line's TalkData; a Balloon option changes it, and the new type stays
	/// for later lines until changed again.
	/// </summary>
	protected	FUKIDASHI_TYPE			BalloonId	= FUKIDASHI_TYPE.MIDDLE;
	/// <summary>
	/// Index of the next line to run; InitScript resets it to 0.
	/// </summary>
	protected	int						scriptCounter;

	/// <summary>
	/// One parsed line: tag picks the handler, script is the second column (null if absent), and
	/// option holds the remaining "key:value" columns.
	/// </summary>
	protected class SingleScript{
		public string						tag;
		public string 						script;
		public Dictionary <string,string> 	option;
	}


	protected virtual void Awake() {
		instance = this;
		tb = GUITutorialManager.Instance;
		// InitTutorialBase sets ActionEndCallBack to null, so the hook below must be assigned
		// after it or it would be wiped.
		InitTutorialBase();

		// The id is ignored; any finished action advances the script.
		tb.ActionEndCallBack = (int id) => {
			NextScript();
		};

	}


	protected virtual void OnDestroy() {
		 instance = null;
	}


	protected virtual void Start() {}

	

	/// <summary>
	/// Example: "s_act\tmove\tPos:10,20\tTime:0.5" gives tag "s_act", script "move" and options
	/// {Pos:"10,20", Time:"0.5"}.
	/// </summary>
	protected void InitScript(string script) {
		scriptList.Clear();
		string[] scriptArrays = script.Split('\n');
		for( int i=0; i<scriptArrays.Length; i++ ) {
			if(scriptArrays[i].StartsWith("//") || scriptArrays[i].Length == 0) {continue;}
			string[] line = scriptArrays[i].Split('\t');
			SingleScript ss = new SingleScript();
			ss.tag = line[0];
			if(1 < line.Length) {ss.script = line[1];}

			Dictionary <string,string> opTemp = new Dictionary<string,string>();
			if(2 < line.Length) {
				for(int j=2; j<line.Length; j++) {
					Debug.Log(" works[i] ("+line[j]+")");
					string[] wk = line[j].Split(':');
					// Only the text between the first and second colon becomes the value, and a
					// repeated key in one line throws from Dictionary.Add.
					opTemp.Add(wk[0], wk[1]);
				}
			}
			ss.option = opTemp;
			scriptList.Add(ss);
		}
		scriptCounter = 0;
	}

	protected virtual void NextScript() {
		// Once every line has run, further callbacks do nothing.
		if(scriptCounter >= scriptList.Count) {return;}
		// ProcScript returns true when the step is done at once, so the next line runs now by
		// recursion. It returns false when a tween, tap or screen will call ActionEndCallBack or
		// WaitTouch later to resume. Each run of immediate lines deepens the stack by one call per
		// line.
		// The counter moves past the line before the next step can start, so a callback fired
		// during ProcScript resumes at the following line, not the same one.
		scriptCounter++;
		bool finished = ProcScript( scriptList[scriptCounter - 1] );
		if(finished) { //スクリプトが返ってきたら続ける
			NextScript();
		}
	}
	
	
	/// <summary>
	/// Moves the barrier to the origin and fades it to clear black over 0.1 seconds. It then hides
	/// and clears the shared parts and talk data, and drops both callbacks.
	/// </summary>
	private void InitTutorialBase() {
		tb.BarrierActive = true;
		tb.GoBarrier.transform.localPosition = Vector3.zero;
		tb.BarrierFadeTo( new Color(0, 0, 0, 0), 0.1f );
		tb.HideAllCommonParts();
		tb.ClearParts();
		tb.ClearTalkData();
		tb.BarrierTouchAction = null;
		tb.ActionEndCallBack = null;
	}


	/// <summary>
	/// "touch" and "lreq" always wait for an outside call. "text_start" snaps the balloon scale to
	/// 0 and grows it to 1 over the number of seconds in the script column. "b_fade" continues at
	/// once even while its fade runs. An unknown tag is logged and skipped.
	/// </summary>
	protected virtual bool ProcScript(SingleScript ss) { // bool 終わったかどうかを返す（後から追加された）

		switch (ss.tag) {
		case "text"			:
			return AnalysisText(ss);
		case "touch"		:
			tb.BarrierTouchAction += WaitTouch;
			return false;
		case "lreq"			:
			GUIMain.ReqScreen(ss.script, true);
			return false;
		case "s_act"		:
			return MoveStarcy(ss);
		case "f_act"		:
			return MoveFukidashi(ss);
		case "text_start"	:
			tb.FukidashiScale = 0f;
			tb.FukidashiScaleTo(1f, GetScriptFloat(ss.script));
			return false;
		case "text_end"		:
			tb.FukidashiScaleTo(0f, GetScriptFloat(ss.script));
			return false;
		case "b_fade"		:
			SetBarrierFade(ss);
			return true;
		case "a_act"		:
			return ActArrow(ss);
		case "t_act"		:
			return ActTouch(ss);
		default				:
			Debug.LogError("non tag:"+ss.tag);
			return true;
		}
	}


	/// <summary>
	/// Unsubscribing first makes one touch advance exactly one step; otherwise every later touch
	/// would also call NextScript.
	/// </summary>
	private void WaitTouch(int i) {
		tb.BarrierTouchAction -= WaitTouch;
		NextScript();
	}


	/// <summary>
	/// A script other than "init" is logged and returns false, so the run waits for a callback.
	/// </summary>
	private bool ActTouch(SingleScript ss) {
		switch (ss.script) {
		case "init"			:
			OptionTouch(ss.option);
			return true;
		default 			:
			Debug.LogError("not script:"+ss.script);
			return false;
		}
	}
	
	
	private bool ActArrow(SingleScript ss) {
		switch (ss.script) {
		case "init"			:
			OptionArrow(ss.option, ss.script);
			return true;
		case "shakeD"		:
			Debug.Log("shakeD:"+tb.ArrowPosD.y);
			Hashtable ht = new Hashtable();
			// Loops the down arrow linearly toward 20 units above its current y; for example, from
			// y 100 it moves to 120 and repeats. The script continues while it moves.
			ht.Add("y", tb.ArrowPosD.y+20);
			ht.Add("looptype", iTween.LoopType.loop);
			ht.Add("time", ss.option.ContainsKey("Time")? GetScriptFloat(ss.option["Time"]) : 0.5);
			ht.Add("easeType", "linear");
			tb.ArrowMoveD_Hash(ht);
			return true;
		default 			:
			Debug.LogError("not script:"+ss.script);
			return false;
		}
	}
	
	
	private bool MoveFukidashi(SingleScript ss) {
		switch (ss.script) {
		case "init"		:
			OptionFukidashi(ss.option);
			return true;
		case "move"		:
			// "Pos" is required (a missing key throws), Time defaults to 1 second, and returning
			// false waits for the tween's end callback.
			tb.FukidashiMoveTo( GetScriptPosition(ss.option["Pos"]), ss.option.ContainsKey("Time")? GetScriptFloat(ss.option["Time"]) : 1f);
			return false;
		case "scale"	:
			tb.FukidashiScaleTo( GetScriptFloat(ss.option["Scale"]), ss.option.ContainsKey("Time")? GetScriptFloat(ss.option["Time"]) : 1f);
			return false;
		default			:
			Debug.LogError("not script:"+ss.script);
			return false;
		}
	}
	
	
	private bool MoveStarcy(SingleScript ss) {
		switch (ss.script) {
		case "init"		:
			OptionStarcy(ss.option);
			return true;
		case "move"		:
			tb.StarcyMoveTo( GetScriptPosition(ss.option["Pos"]), ss.option.ContainsKey("Time")? GetScriptFloat(ss.option["Time"]) : 1f, ss.option.ContainsKey("Ease")? ss.option["Ease"] : "easeOutSine");
			return false;
		case "cuve"		:
			// Bend and Dist are parsed as whole numbers and default to 1 and 50; Ease defaults to
			// "easeOutSine" as in "move".
			tb.StarcyMoveToOnCurve( GetScriptPosition(ss.option["Pos"]), ss.option.ContainsKey("Time")? GetScriptFloat(ss.option["Time"]) : 1f, ss.option.ContainsKey("Ease")? ss.option["Ease"] : "easeOutSine", ss.option.ContainsKey("Bend")? int.Parse(ss.option["Bend"]) : 1, ss.option.ContainsKey("Dist")? int.Parse(ss.option["Dist"]) : 50);
			return false;
		default			:
			Debug.LogError("not script:"+ss.script);
			return false;
		}
	}
	

	/// <summary>
	/// Applies the balloon options first, so a Balloon option on this line updates BalloonId before
	/// it is copied. The step waits for a callback unless the line has a "non_cb" key, whose value
	/// is never read.
	/// </summary>
	protected bool AnalysisText (SingleScript ss) {
		TalkData td = new TalkData();
		OptionFukidashi(ss.option);
		td.fukidashi_type = BalloonId;
		td.text = GetReplaceLine(ss.script);
		tb.AddTalkData(td);
		
		if(ss.option.ContainsKey("non_cb")) {	return true;   }
		return false;
	}


	//-- なんかセットいろいろ
	
	
	private void SetBarrierFade(SingleScript ss) {
		// Defaults are clear black and 1 second; keys other than Time and Color are logged.
		Color col = new Color(0, 0, 0, 0);
		float tim = 1f;
		if(ss.option != null) {
			foreach(string key in ss.option.Keys) {
				switch (key) {
				case "Time"	: tim = GetScriptFloat(ss.option[key]); break;
				case "Color": col = GetScriptColor(ss.option[key]); break;
				default		: Debug.LogError("not text option:"+ss.option[key]); break;
				}
			}
		}
		// "init" sets the colour at once, and Time is parsed but not used in this branch.
		if("init" == ss.script) {
			tb.SetBarrierColor(col.r, col.g, col.b, col.a);
		}else {
			tb.BarrierFadeTo(col, tim);
		}
	}


	/// <summary>
	/// Unknown keys are ignored silently here, as in the other Option methods below.
	/// </summary>
	private void OptionTouch(Dictionary <string,string> option) {
		if(option != null) {
			foreach(string key in option.Keys) {
				switch (key) {
				case "Pos"	: tb.TouchPos = GetScriptPosition(option[key]); break;
				}
			}
		}
	}
	
	
	private void OptionArrow(Dictionary <string,string> option, string dir) {
		if(option != null) {
			foreach(string key in option.Keys) {
				switch (key) {
				case "PosU"		: tb.ArrowPosU = GetScriptPosition(option[key]); break;
				case "PosL"		: tb.ArrowPosL = GetScriptPosition(option[key]); break;
				case "PosR"		: tb.ArrowPosR = GetScriptPosition(option[key]); break;
				case "PosD"		: tb.ArrowPosD = GetScriptPosition(option[key]); break;
				}
			}
		}
	}


	private void OptionStarcy(Dictionary <string,string> option) {
		if(option != null) {
			foreach(string key in option.Keys) {
				switch (key) {
				case "Pos"		: tb.StarcyPos = GetScriptPosition(option[key]); break;
				// An unknown emotion code is logged and falls back to NORMAL_STAND.
				case "Emo"		: tb.StarcyChangeEmotion = GetScriptStarcyEmotion(option[key]); break;
				case "Flip"	: tb.StarcyFlip( bool.Parse(option[key]) ); break;
				}
			}
		}
	}

	private STARCY_EMOTION_TYPE GetScriptStarcyEmotion(string str) {
		switch(str) {
		case "sta"	: return STARCY_EMOTION_TYPE.NORMAL_STAND;
		case "sad"	: return STARCY_EMOTION_TYPE.NORMAL_SAD;
		case "hap"	: return STARCY_EMOTION_TYPE.NORMAL_HAPPY;
		case "ang"	: return STARCY_EMOTION_TYPE.NORMAL_ANGRY;
		case "sho"	: return STARCY_EMOTION_TYPE.NORMAL_SHOUT;
		case "f_sta": return STARCY_EMOTION_TYPE.FLY_STAND;
		case "f_ang": return STARCY_EMOTION_TYPE.FLY_ANGRY;
		case "f_hap": return STARCY_EMOTION_TYPE.FLY_HAPPY;
		default		: Debug.LogError("not starcy emotion"); return STARCY_EMOTION_TYPE.NORMAL_STAND;
		}
	}
	
	
	public virtual void OptionFukidashi(Dictionary <string,string> option) {
		if(option != null) {
			foreach(string key in option.Keys) {
				switch (key) {
				// The type goes to the manager with the SIRIUS name id and is also kept in
				// BalloonId for the text lines that follow.
				case "Balloon"	: tb.FukidashiType(GetFukidashiType(option[key]), FUKIDASHI_NAME_ID.SIRIUS); BalloonId = GetFukidashiType(option[key]); break;
				case "Pos"		: tb.FukidashiPos = GetScriptPosition(option[key]); break;
				case "Scale"	: tb.FukidashiScale = GetScriptFloat(option[key]); break;
				// The same text is written to all three balloon text objects.
				case "Text"		: tb.gsfFukidashiText.text = 
											tb.gsfFukidashiText_XL.text = 
											tb.gsfFukidashiText_XLC.text = option[key]; break;
				case "TextClear": tb.ClearTextSprFont(); break;
				case "Flip"		: tb.FukidashiFlip( GetFukidashiFlip(option[key]) ); break;
				}
			}
		}
	}

	protected FUKIDASHI_TYPE GetFukidashiType(string str) {
		switch(str) {
		case "s"	: return FUKIDASHI_TYPE.SMALL;
		case "m"	: return FUKIDASHI_TYPE.MIDDLE;
		case "l"	: return FUKIDASHI_TYPE.LARGE;
		case "xl"	: return FUKIDASHI_TYPE.XLARGE;
		case "dm"	: return FUKIDASHI_TYPE.XDYNAMIC;
		// An unknown size code is logged and falls back to SMALL.
		default		: Debug.LogError("non fukidashi type"); return FUKIDASHI_TYPE.SMALL;
		}
	}

	protected string GetReplaceLine(string str) {
		// Turns a literal backslash-n into a line break, since each script step must fit on one
		// line of the file.
		return str.Replace("\\n", "\n");
	}
	
	protected bool GetFukidashiFlip(string str) {
		// Any value starting with "l" flips; for example, "left" gives true and "right" gives
		// false.
		if(str.StartsWith("l")) return true;
		return false;
	}
	
	protected Vector2 GetScriptPosition(string str) {
		string[] wk = str.Split(',');
		// "10,-20" gives (10, -20); extra components are ignored, and fewer than two throws.
		return new Vector2( GetScriptFloat(wk[0]), GetScriptFloat(wk[1]) );
	}
	
	protected Vector3 GetScriptVector3(string str) {
		string[] wk = str.Split(',');
		return new Vector3( GetScriptFloat(wk[0]), GetScriptFloat(wk[1]), GetScriptFloat(wk[2]) );
	}
	
	protected Color GetScriptColor(string str) {
		string[] wk = str.Split(',');
		// Expects r,g,b,a in the 0 to 1 range; for example, "0,0,0,0.5" is half-transparent black.
		return new Color( GetScriptFloat(wk[0]), GetScriptFloat(wk[1]), GetScriptFloat(wk[2]), GetScriptFloat(wk[3]) );
	}
	
	protected float GetScriptFloat(string str) {
		// float.Parse reads the string with the current culture's number format.
		return float.Parse(str);
	}
	
	protected int GetScriptInt(string str) {
		return int.Parse(str);
	}
	
	protected bool GetScriptBool(string str) {
		return bool.Parse(str);
	}
	
}
