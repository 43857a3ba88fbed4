/*
 * Runs the world-select part of the tutorial script. Start hides the world top UI, hands
 * WorldSelectMain to tutorial control, raises the Earth, loads the Prologue script and resumes
 * from the saved static counter. ProcScript dispatches each script tag to handlers that drive the
 * arrows, window, dialogs, screens and gesture steps on tb. Tags that return false, such as name,
 * branch, dialog and the world *_end tags, leave advancing to a callback or to WorldEventEnd,
 * which calls NextScript later. The static instance lets HideTouchAndArrow clear the helpers from
 * outside.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUITutorialWorldSelect : GUITutorialScriptBase
{
	
	/// <summary>
	/// Set in Awake so that the static HideTouchAndArrow can reach the live tutorial object.
	/// </summary>
	public static GUITutorialWorldSelect instance;
	/// <summary>
	/// Static, so the script position survives this object. NextScript stores the counter after
	/// every step, and Start resumes from it.
	/// </summary>
	public static int scriptCounterWorld=0;
	bool notDestory = false;
	WorldSelectMain wsm;
	bool worldEventEnd;
	Transform tfEarth;
	
	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		InitWorldObject();
		
		tb.BarrierActive = true;
		
		TextAsset ta = Resources.Load("Tutorial/Prologue") as TextAsset;
		InitScript(ta.text);

		// Resumes the script from the position saved by an earlier instance instead of from the
		// start.
		scriptCounter = scriptCounterWorld;
		tb.StarcyAnimEnable = true;
		NextScript();
	}
	
	void InitWorldObject ()
	{
		GUIScreen currGUI = GUIManager.GetCurrentGUI() as GUIScreen;
		SetWorldObject(currGUI.gameObject.transform);
	}
	
	/// <summary>
	/// Walks the whole hierarchy depth first, visiting children before their parent, and acts on
	/// each object whose name matches. The Earth is raised to local y 0.2, and HideTouchAndArrow
	/// later moves it back to 0.
	/// </summary>
	void SetWorldObject(Transform tf)
	{
		foreach (Transform tfChild in tf) {
			SetWorldObject(tfChild);
		}
		
		if ("UIWorldTop" == tf.name) {
			tf.gameObject.SetActive(false);
		} else if ("UIWorldTopNavi" == tf.name) {
			tf.gameObject.SetActive(false);
		} else if ("WorldSelectMain" == tf.name) {
			wsm = tf.gameObject.GetComponent<WorldSelectMain>();
			wsm.EnableTutorial2Ctrl(true);
		} else if ("Earth" == tf.name) {
			tfEarth = tf;
			Util.SetLocalY(tfEarth, 0.2f);
		}
	}
	
	/// <summary>
	/// Re-enables only the two top UI objects that SetWorldObject hid. WorldSelectMain and the
	/// Earth are left untouched.
	/// </summary>
	void ResetWorldObject(Transform tf)
	{
		foreach (Transform tfChild in tf) {
			ResetWorldObject(tfChild);
		}
		
		if ("UIWorldTop" == tf.name) {
			tf.gameObject.SetActive(true);
		} else if ("UIWorldTopNavi" == tf.name) {
			tf.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Does nothing unless both the instance and its tb exist. All helper graphics are parked at x
	/// 10000, and the Earth moves back to y 0 over 1 second.
	/// </summary>
	public static void HideTouchAndArrow()
	{
		Debug.Log("HideTouchAndArrow()");
		if(null != instance && null != instance.tb)
		{
			Util.DeleteITween(instance.gameObject);
			instance.tb.PickupRectHide(true,0.5f);
			
			// The onupdate body is empty, so this tween only acts as a 0.5 second timer whose
			// oncomplete sends MaskDelete to this object.
			iTween.ValueTo(instance.gameObject,iTween.Hash("time",0.5f,"from",0f,"to",1f,"islocal",true,"easeType",iTween.EaseType.linear,
				"onupdate",
				(Action<float>)((x)=>{
				
			}),
			"oncomplete","MaskDelete"
			));
			iTween.MoveTo(instance.tfEarth.gameObject,iTween.Hash("y",0f,"islocal",true,"easeType",iTween.EaseType.linear,"time",1f));
			
			instance.tb.ArrowMoveD_TweenDelete();
			instance.tb.ArrowPosD = new Vector2(10000,0);
			instance.tb.TouchPos = new Vector2(10000,0);
			instance.tb.StarcyPos = new Vector2(10000,0);
			instance.tb.FukidashiPos = new Vector2(10000,0);
		}
	}
	
	protected override bool ProcScript(GUITutorialScriptBase.SingleScript ss)
	{
		Debug.Log("proc:"+ss.tag);
		switch (ss.tag)
		{
		case "windw":
			return ActWindow(ss);
		case "world":
			return SetEarthCollider (ss);
		case "anime":
			switch(ss.script)
			{
			case "enemy":
				ShowEnemyAnimation(ss);
				break;
			}
			return true;
		case "Arrow1":
			ShowAnimation(ss,tb.goArrow1);
			return true;
		case "Arrow2":
			ShowAnimation(ss,tb.goArrow2);
			return true;
		case "ArrowCurve1":
			ShowAnimation(ss,tb.goArrowCurve1);
			return true;
		case "ArrowCurve2":
			ShowAnimation(ss,tb.goArrowCurve2);
			return true;
		case "ArrowLong1":
			ShowAnimation(ss,tb.goArrowLong1);
			return true;
		case "ArrowLong2":
			ShowAnimation(ss,tb.goArrowLong2);
			return true;
		case "fingerL":
			ShowAnimation(ss,tb.goFingerL);
			return true;
		case "fingerR":
			ShowAnimation(ss,tb.goFingerR);
			return true;
		case "name":
			ShowInputName(ss);
			return false;
			
		case "save":
			return true;
		
		case "info":
			SetMonsterInformation(ss);
			return false;
		case "gacha":
			SetGacha(ss);
			return false;
		
		case "branch":
			ActBranch(ss);
			return false;
		
		case "BtnYes":
			ShowAnimation(ss,tb.goButtonYes);
			return true;
		case "BtnHai":
			ShowAnimation(ss,tb.goButtonHai);
			return true;
		
		case "ImgTouch":
			PositionTouch(ss);
			return true;
				
		// Prefixes the player's name to the line before it goes through AnalysisText.
		case "text_n":
			Debug.Log("text_n");
			ss.script = masterDataManager.Instance.userDataInfo.Name+ss.script;
			return AnalysisText(ss);
		
		case "dialog":
			return MonsterInfo (ss);
			
		case "worldmask":
			return WorldMask(ss);
		default:
			return base.ProcScript(ss);
		}
	}
	
	protected override void NextScript()
	{
		base.NextScript();
		// Copies the counter after every step so a later instance can resume from here.
		scriptCounterWorld = scriptCounter;
	}
	
	bool WorldMask(GUITutorialScriptBase.SingleScript ss)
	{
		tb.PickupHLSetSpecialBorder(tb.worldPickup);
		// The pingPong loop keeps the highlight alpha pulsing between 0 and 1 until the object's
		// tweens are deleted, for example by HideTouchAndArrow.
		iTween.ValueTo(gameObject,iTween.Hash("time",0.5f,"from",0f,"to",1f,"islocal",true,"easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,
			"onupdate",
			(Action<float>)((x)=>{
			
				tb.PickupHlSetAlpha(x);
			
		})
		));
		
		tb.PickupSetSpecialBorder(tb.worldMask);
		tb.PickupRect(0f,82f,371f,227f,0f,0.5f,true);	
		
		return true;
	}

	void MaskDelete()
	{
		instance.tb.PickupHLRemoveSpecialBorder();
		instance.tb.PickupRemoveSpecialBorder();
	}
	
	/// <summary>
	/// With the script text "end", this installs a callback that restores the barrier and advances.
	/// Any other text is read as an index into the first party's monsterData, and the monster
	/// information dialog is opened; closing that dialog advances the script.
	/// </summary>
	bool MonsterInfo(GUITutorialScriptBase.SingleScript ss)
	{
		if("end" == ss.script)
		{
			tb.ActionEndCallBack = new System.Action<int>( (y) => {
				tb.BarrierActive = true;
				NextScript();
			});
			return true;
		}
		
		tb.ActionEndCallBack = null;
		tb.BarrierActive = false;
		
		GUIScreenMonsterInfoDLG.monsterView = MonsterManager.GetMonsterParty()[0].monsterData[GetScriptInt(ss.script)];
		GUIMain.ShowCommonDialog(
			(x)=>
			{
				NextScript();
			}
			,"UIMonsterInformationDLG",true);
		
		return false;
	}
	
	/// <summary>
	/// Only the "init" command is handled; any other command leaves the touch image where it is.
	/// </summary>
	void PositionTouch(GUITutorialScriptBase.SingleScript ss)
	{
		switch(ss.script)
		{
		case "init":
			tb.TouchPos = GetScriptPosition(ss.option["Pos"]);
			break;
		}
	}
	
	/// <summary>
	/// Advancing happens in two stages: when the special action ends, the ordinary end callback is
	/// installed first and then the script advances.
	/// </summary>
	void ActBranch(GUITutorialScriptBase.SingleScript ss)
	{
		tb.ActionEndCallBack = null;
				
		tb.actionSpEndCallBack = new System.Action<int>(
			(x) =>
			{
				tb.ActionEndCallBack =  new System.Action<int>((y) => {NextScript();});
				NextScript();
			}

		);
	}
	
	/// <summary>
	/// The barrier stays off while the name is entered. After the special action ends, the barrier
	/// comes back and the ordinary advance callback is restored before the script moves on.
	/// </summary>
	void ShowInputName(GUITutorialScriptBase.SingleScript ss)
	{
		tb.BarrierActive = false;
		tb.ActionEndCallBack = null;
		
		tb.actionSpEndCallBack = new System.Action<int>(
			(x) =>
			{
				tb.BarrierActive = true;
				tb.ActionEndCallBack = new System.Action<int>((y) => {NextScript();}); 
				NextScript();
			}
		);
		InputAssist.InitKeyBoard(string.Empty);
		tb.OpenNameWindow();
	}
	
	
	/// <summary>
	/// A *_start tag clears worldEventEnd and the end callback, then starts the matching gesture
	/// lesson. A *_end tag returns false and waits for WorldEventEnd. An unknown command is logged
	/// and returns true, so the script goes on.
	/// </summary>
	bool SetEarthCollider(GUITutorialScriptBase.SingleScript ss)
	{
		switch (ss.script)
		{
		case "select":
			wsm.SetDisableControl(false);
			wsm.StartEarthRotation(1,WorldSelectMain.AfterEarthRotExec._NONE);
			wsm.IsDisableEarthRotation = true;
			wsm.EnableTutorial2Ctrl(false);
			tb.BarrierActive = false;
			return true;
		
		case "swipe_start":
			//指1本動かす
			worldEventEnd = false;
			tb.ActionEndCallBack = null;
			wsm.StartTutorialCtrl_SlideHorizon();
			return true;
		case "pinchout_start":
			//指2本動かす　拡大
			worldEventEnd = false;
			tb.ActionEndCallBack = null;
			wsm.StartTutorialCtrl_PinchOut();
			return true;
		case "twist_start":
			//指2本回転ツイスト
			worldEventEnd = false;
			tb.ActionEndCallBack = null;
			wsm.StartTutorialCtrl_Twist();
			return true;
		case "angle_start":
			//指2本で任意方向に画面移動
			worldEventEnd = false;
			tb.ActionEndCallBack = null;
			wsm.StartTutorialCtrl_Swipe2();
			return true;
		case "swipe_end":
		case "pinchout_end":
		case "twist_end":
		case "angle_end":
			return false;
		default:
			Debug.LogError("not script tag:"+ss.script);
			return true;
		}
	}
	
	public void WorldEventEnd()
	{
		// Repeated completion reports do nothing until the next *_start clears the flag, so each
		// gesture step advances only once.
		if(worldEventEnd) return;
		tb.ClearTalkData();
		worldEventEnd = true;
		
		tb.ActionEndCallBack = new System.Action<int>(
			(x) =>
			{
				NextScript();
			}
		);
		
		NextScript();
	}
	
	/// <summary>
	/// "fade", "move" and "twist" tween the alpha from -1 toward 1 over FTime, which defaults to
	/// 0.2 seconds. "hide" tweens it toward 0.
	/// </summary>
	void ShowAnimation(GUITutorialScriptBase.SingleScript ss,GameObject go)
	{
		switch(ss.script)
		{
		case "init":
			OptionAnimation(go,ss.option);
			break;
		case "fade":
			ToFade(go,-1f,1f,ss.option.ContainsKey("FTime")?GetScriptFloat(ss.option["FTime"]):0.2f,ss.option.ContainsKey("Delay")?GetScriptFloat(ss.option["Delay"]):0f);
			break;
		case "move":
			ToFade(go,-1f,1f,ss.option.ContainsKey("FTime")?GetScriptFloat(ss.option["FTime"]):0.2f);
			Vector2 spos = GetScriptPosition(ss.option["SPos"]);
			go.transform.localPosition = new Vector3(spos.x,spos.y,go.transform.localPosition.z);
			Vector2 epos = GetScriptPosition(ss.option["EPos"]);
			Hashtable ht = new Hashtable();
			ht.Add("islocal",true);
			ht.Add("x",epos.x);
			ht.Add("y",epos.y);
			// The loop type makes the move restart from SPos each time it reaches EPos. Time
			// defaults to 1 second.
			ht.Add("looptype",iTween.LoopType.loop);
			ht.Add("time",ss.option.ContainsKey("Time")?GetScriptFloat(ss.option["Time"]):1f);
			ht.Add("easeType","linear");
			iTween.MoveTo(go,ht);
			break;
		case "twist":
			ToFade(go,-1f,1f,ss.option.ContainsKey("FTime")?GetScriptFloat(ss.option["FTime"]):0.2f);
			Vector2 startPos = GetScriptPosition(ss.option["Pos"]);
			go.transform.localPosition = new Vector3(startPos.x,startPos.y,go.transform.localPosition.z);
			float radius = GetScriptFloat(ss.option["Radius"]);
			Hashtable rht = new Hashtable();
			rht.Add("islocal",true);
			rht.Add("from",GetScriptFloat(ss.option["SAngle"]));
			rht.Add("to",GetScriptFloat(ss.option["EAngle"]));
			rht.Add("looptype",iTween.LoopType.loop);
			rht.Add("time",ss.option.ContainsKey("Time")?GetScriptFloat(ss.option["Time"]):10f);
			rht.Add("easeType","linear");
			// Moves the object along a circle around Pos. Angles are in degrees, and Time defaults
			// to 10 seconds. For example, Pos (0,0), Radius 100 and angle 90 give (0,100).
			rht.Add("onupdate",(Action<float>)((angle) => {
				float rangle = angle * Mathf.Deg2Rad;
				float x = startPos.x + radius * Mathf.Cos(rangle);
				float y = startPos.y + radius * Mathf.Sin(rangle);
				go.transform.localPosition = new Vector3(x,y,go.transform.localPosition.z);
			
			}));
			iTween.ValueTo(go,rht);
			
			break;
		case "hide":
			ToFade(go,-1f,0f,ss.option.ContainsKey("FTime")?GetScriptFloat(ss.option["FTime"]):0.2f);
			break;
		}
	}
	
	/// <summary>
	/// Keys are applied in the dictionary's enumeration order, and unknown keys are ignored. A null
	/// option does nothing.
	/// </summary>
	void OptionAnimation(GameObject go,Dictionary<string,string> option)
	{
		if(null != option)
		{
			foreach( string str in option.Keys)
			{
				switch(str)
				{
				case "Pos":
					Vector2 pos = GetScriptPosition(option[str]);
					go.transform.localPosition = new Vector3(pos.x,pos.y,go.transform.localPosition.z);
					break;
				case "Alpha":
					exSprite spr = go.GetComponent<exSprite>();
					if(null != spr)
					{
						spr.color = new Color(spr.color.r,spr.color.g,spr.color.b,GetScriptFloat(option[str]));
					}
					break;
				case "RotationZ":
					Quaternion rot = Quaternion.Euler(go.transform.localRotation.x,go.transform.localRotation.y,GetScriptFloat(option[str]));
					go.transform.localRotation = rot;
					break;
				case "Active":
					go.SetActive(GetScriptBool(option["Active"]));
					break;
				}
					
			}
		}
	}
	
	void SetMonsterInformation( GUITutorialScriptBase.SingleScript ss )
	{
		tb.BarrierActive = false;
		notDestory = true;
		
		List<MonsterData> monsterIDs = new List<MonsterData>();
		foreach(var v in MonsterManager.GetMonsterParty()[0].monsterData)
		{
			if(null != v)
			{
				monsterIDs.Add(v);
			}
		}
		
		GUITutorialMonsterInfoPage.infoCounter = 0;
		GUITutorialMonsterInfoPage.MonsterIdList = monsterIDs;
		
		GUIScreenMonsterInfoPage.monsterView = monsterIDs[0];
		GUIMain.ReqScreen("UIMonsterInformation",true);
	}
	
	void SetGacha( GUITutorialScriptBase.SingleScript ss )
	{
		tb.BarrierActive = false;
		notDestory = true;
		
		// The ids and rarities are filled in the same order, so the two lists stay index-aligned
		// for the gacha animation screen.
		List<int> monsterIDs = new List<int>();
		List<int> monsterRares = new List<int>();
		List<MonsterData> mds = new List<MonsterData>();
		
		foreach(var v in MonsterManager.GetMonsterParty()[0].monsterData)
		{
			if(null != v)
			{
				monsterIDs.Add(v.monsterId);
				MonsterParameter param = MonsterManager.GetMonsterParamByMID(v.monsterId);
				monsterRares.Add(param.rarity);
			}
		}
		
		GUIScreenAnimation.monsterIDs = monsterIDs;
		GUIScreenAnimation.monsterRares = monsterRares;
		GUIMain.ReqScreen("UIGatchaAnimation",true);
	}
	
	bool ActWindow(GUITutorialScriptBase.SingleScript ss)
	{
		switch(ss.script)
		{
		case "scale":
			GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_TUTORIAL_WINDOW, false, false, 3);
			tb.WindowScaleTo(GetScriptPosition(ss.option["ScaleV2"]),ss.option.ContainsKey("Time")?GetScriptFloat(ss.option["Time"]):1f);
			return true;
		case "init":
			OptionWindow(ss.option);
			return true;
		case "team":
			StartTeamAnimation(ss);
			return true;
		// An unknown window command is logged and returns false.
		default:
			Debug.LogError("not script:"+ss.script);
			return false;
		}
	}
	
	void OptionWindow(Dictionary<string,string> option)
	{
		if(null != option)
		{
			foreach( string str in option.Keys)
			{
				switch(str)
				{
				case "Pos":
					tb.WindowPos = GetScriptPosition(option[str]);
					break;
				case "ScaleV2":
					tb.WindowScale = GetScriptPosition(option[str]);
					break;
				case "Img":
					tb.WindowSprite(option[str]);
					break;
				}
			}
		}
	}
	
	void ShowEnemyAnimation(GUITutorialScriptBase.SingleScript ss)
	{
		// The Show option must parse as a bool. Parsing throws on any other text or a missing key.
		if(bool.Parse(ss.option["Show"]))
		{
			tb.goEnemy.transform.localPosition = new Vector3(0,0,tb.goEnemy.transform.localPosition.z);
			float time = 0.4f;
			float delay = 0f;
			foreach(GameObject go in tb.goEnemyList)
			{
				go.transform.localScale = new Vector3(0,0,go.transform.localScale.z);
				// Each enemy pops in from scale 0 with a delay 0.35 seconds after the one before:
				// 0, 0.35, 0.7 and so on.
				iTween.ScaleTo(go,iTween.Hash("x",1,"y",1,"time",time,"delay",delay,"easeType","spring","islocal",true));
				delay += 0.35f;
			}
		}
		else
		{
			// Hiding moves the enemy group to x 3000 instead of deactivating it.
			tb.goEnemy.transform.localPosition = new Vector3(3000,0,tb.goEnemy.transform.localPosition.z);
		}
	}
	
	void StartTeamAnimation(GUITutorialScriptBase.SingleScript ss)
	{
		tb.WindowSpriteHide();
		tb.goTeam.SetActive(true);
		
		float time = 0.4f;
		float delay = 0f;
		// The start heights alternate below, above and below. There are only three entries, so
		// goTeamList can hold at most three members. The delays run 0, 0.45 and 0.9.
		float[] teampos = new float[]{-380f,380f,-380f};
		for(int i=0;i<tb.goTeamList.Count;i++)
		{
			tb.goTeamList[i].transform.localPosition = new Vector3(tb.goTeamList[i].transform.localPosition.x,teampos[i],tb.goTeamList[i].transform.localPosition.z);
			iTween.MoveTo(tb.goTeamList[i],iTween.Hash("y",0,"time",time,"delay",delay,"easeType","linear","islocal",true));
			delay += 0.45f;
		}
		
	}
	
	void ToFade(GameObject go,float f,float to,float time,float delay=0f)
	{
		// Clearing the object's tweens first lets a new fade replace a running move or twist.
		// Setting the start alpha right away means it already shows during any delay.
		Util.DeleteITween(go);
		Util.ChangeAlpha(go,f,true);
		iTween.ValueTo(go,iTween.Hash("from",f,"to",to,"islocal",true,"time",time,"easeType","linear","delay",delay,"onupdate",(Action<float>)((a)=>{
			Util.ChangeAlpha(go,a,true);
			
		})));
	}
}
