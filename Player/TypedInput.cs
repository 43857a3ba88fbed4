// The touch screen's stand-in: commands read from standard input,
// one a line, each run over the frames it needs, doing the device's part and the part of a button's
// wiring in a prefab that is not here:
//   tap NAME                  a touch that begins and ends on the active object NAME (a name or a
//                             path such as GUI/UITopTitle/BTN_START), through the engine's Input
//   send NAME METHOD [ARG]    the SendMessage that a button wired in the missing prefab sends (ARG a number
//                             (as text where the receiver takes text), a word, or FIELD=VALUE,...: the button
//                             itself with the values the prefab sets on it, or its object where the method takes one)
//   drag X1 Y1 X2 Y2 [SECS]   a finger moved from one screen position to another (pixels, origin bottom left)
//   wait SECS [SCREEN]        frames run for SECS seconds, or until GUIMain's screen is SCREEN
//   list                      the current screen's name and the active objects that take a tap (in a dialog
//                             that answers by button number, the number a tap answers; a list's row, its
//                             place on the screen @x,y; in a battle, its sequence, tutorial step, the party's HP and board
//                             of egg types, a line per row y 0..5, the result's level-up info while it shows, in multi-play
//                             the floor, lives and result rows;
//                             in the colosseum's battle, its sequences and turn)
//   type TEXT                 TEXT written on the on-screen keyboard that the game opened, which closes
//   gps LAT LON               the device's location service on, with that place (it is off until then)
//   shake                     the device shaken: a few frames of strong acceleration
// A name holding spaces stands in double quotes; NAME/.. is the parent of NAME. Lines starting with # are comments. The end of input ends the Player.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

class TypedInput
{
	readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
	volatile bool inputEnded;
	IEnumerator<bool> running;

	public TypedInput()
	{
		new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
			inputEnded = true;
		}) { IsBackground = true }.Start();
	}

	// every command has run and no more input comes
	public bool Done { get { return inputEnded && lines.IsEmpty && running == null; } }

	// before each frame: the running command sets the frame's touches, or the next line starts
	public void BeforeFrame()
	{
		string line;
		while (running == null && lines.TryDequeue(out line))
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("[input] " + line);
			// words split at spaces; a name holding spaces stands in double quotes ("GUI/List/ (0)")
			running = Run(System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<System.Text.RegularExpressions.Match>()
				.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray());
		}
		if (running != null && !running.MoveNext()) running = null;
	}

	IEnumerator<bool> Run(string[] w)
	{
		switch (w[0])
		{
			case "tap": return w.Length > 1 ? Tap(w[1]) : Usage("tap NAME");
			case "send": return w.Length > 2 ? Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null) : Usage("send NAME METHOD [ARG]");
			case "drag":
				float[] v = w.Skip(1).Select(x => { float f; return float.TryParse(x, out f) ? f : float.NaN; }).ToArray();
				return v.Length >= 4 && !v.Any(float.IsNaN) ? Drag(new Vector2(v[0], v[1]), new Vector2(v[2], v[3]), v.Length > 4 ? v[4] : 0.3f) : Usage("drag X1 Y1 X2 Y2 [SECS]");
			case "wait":
				float secs;
				return w.Length > 1 && float.TryParse(w[1], out secs) ? Wait(secs, w.Length > 2 ? w[2] : null) : Usage("wait SECS [SCREEN]");
			case "list": List(); return null;
			case "type": return w.Length > 1 ? TypeText(string.Join(" ", w.Skip(1))) : Usage("type TEXT");
			case "gps":
				float lat, lon;
				if (w.Length < 3 || !float.TryParse(w[1], out lat) || !float.TryParse(w[2], out lon)) return Usage("gps LAT LON");
				Input.location.isEnabledByUser = true;
				Input.location.lastData = new LocationInfo { latitude = lat, longitude = lon };
				return null;
			case "shake": return Shake();
			default: return Usage("tap, send, drag, wait, list, type, gps or shake");
		}
	}

	// the device shaken: a few frames of strong acceleration (3 g), then at rest
	static IEnumerator<bool> Shake()
	{
		for (int i = 0; i < 5; i++) { Input.acceleration = new Vector3(0f, 3f, 0f); yield return true; }
		Input.acceleration = Vector3.zero;
	}

	static IEnumerator<bool> Usage(string usage)
	{
		Console.WriteLine("[input] usage: " + usage);
		return null;
	}

	static GameObject Target(string name)
	{
		// NAME/.. is NAME's parent: one of two same-named objects told apart by a child of its own (View/FriendCountTxt/..)
		if (name.EndsWith("/..")) { GameObject child = Target(name.Substring(0, name.Length - 3)); return child != null ? child.transform.parent.gameObject : null; }
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("[input] no active object " + name);
		return go;
	}

	IEnumerator<bool> Tap(string name)
	{
		GameObject go = Target(name);
		if (go == null) yield break;
		Vector2 at = ScreenPosition(go);
		Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
		yield return true;
		// the finger stays on the object (a part that sinks when pressed moves under it) and is
		// lifted there; a list's part takes a tap only after the touch has moved (GUIListPart); a list's row
		// is not followed: its list may still be scrolling, and a row ends a tap only within 20 units of where it began
		bool row = go != null && go.GetComponent(Type.GetType("GUIListPart, Assembly-CSharp")) != null;
		if (go != null && !row) at = ScreenPosition(go);
		Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Moved, deltaTime = Time.deltaTime });
		yield return true;
		if (go != null && !row) at = ScreenPosition(go);
		Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended, deltaTime = Time.deltaTime });
		yield return true;
		Input.SetTouches();
	}

	IEnumerator<bool> Drag(Vector2 from, Vector2 to, float seconds)
	{
		Input.SetTouches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
		yield return true;
		Vector2 last = from;
		float start = Time.realtimeSinceStartup;
		for (float k = 0f; k < 1f; )
		{
			k = seconds <= 0f ? 1f : Mathf.Clamp01((Time.realtimeSinceStartup - start) / seconds);
			Vector2 at = Vector2.Lerp(from, to, k);
			Input.SetTouches(new Touch { fingerId = 0, position = at, deltaPosition = at - last, deltaTime = Time.deltaTime, phase = TouchPhase.Moved });
			last = at;
			yield return true;
		}
		Input.SetTouches(new Touch { fingerId = 0, position = to, phase = TouchPhase.Ended, deltaTime = Time.deltaTime });
		yield return true;
		Input.SetTouches();
	}

	static IEnumerator<bool> Send(string name, string method, string arg)
	{
		GameObject go = Target(name);
		if (go == null) yield break;
		int number;
		if (arg == null) go.SendMessage(method);
		// a number goes as a number, unless the receiver takes a text ("selectWorld 2", ObjSendMessage's sendParam "0")
		else if (int.TryParse(arg, out number) && !Takes(go, method, typeof(string))) go.SendMessage(method, number);
		else if (arg.Contains("=")) { Component button = Button(arg); go.SendMessage(method, Takes(go, method, typeof(GameObject)) ? (object)button.gameObject : button); yield return true; UnityEngine.Object.Destroy(button.gameObject); }
		else go.SendMessage(method, arg);
		yield return true;
	}

	// a receiver whose method of that name takes the given type (a text: "selectWorld 2"; the button's object:
	// GUIScreenFriend.ActionTab(GameObject))
	static bool Takes(GameObject go, string method, Type type)
	{
		return go.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Any(m => m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == type));
	}

	// the prefab's button that sends itself (GUICollider's CallBackClass.SendMessage(MethodToInvoke, this)),
	// with the values the prefab sets on it: "pullDownVal=2" or "name=Btn,pullDownVal=2"
	static Component Button(string values)
	{
		var go = new GameObject("Button");
		Component button = go.AddComponent("GUICollider");
		foreach (string kv in values.Split(','))
		{
			string[] v = kv.Split('=');
			if (v[0] == "name") { go.name = v[1]; continue; }
			FieldInfo f = button.GetType().GetField(v[0]);
			if (f != null) f.SetValue(button, Convert.ChangeType(v[1], f.FieldType));
			else Console.WriteLine("[input] a button has no " + v[0]);
		}
		return button;
	}

	// the on-screen keyboard that the game opened: TEXT typed, shown for a frame, then the keyboard done and closed
	static IEnumerator<bool> TypeText(string text)
	{
		TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
		if (keyboard == null || !keyboard.active) { Console.WriteLine("[input] no keyboard open"); yield break; }
		keyboard.Type(text);
		yield return true;
		yield return true;
	}

	static IEnumerator<bool> Wait(float seconds, string screen)
	{
		float until = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < until)
		{
			if (screen != null && CurrentScreen() == screen) yield break;
			yield return true;
		}
		if (screen != null) Console.WriteLine("[input] still on " + CurrentScreen() + ", not " + screen);
	}

	// where the object is seen: through the camera of its root (the GUI's), else the main camera
	static Vector2 ScreenPosition(GameObject go)
	{
		Camera cam = go.transform.root.GetComponent<Camera>() ?? Camera.main;
		BoxCollider box = go.GetComponent(typeof(BoxCollider)) as BoxCollider;
		Vector3 world = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
		return cam != null ? (Vector2)cam.WorldToScreenPoint(world) : (Vector2)world;
	}

	static string CurrentScreen()
	{
		Type guiMain = Type.GetType("GUIMain, Assembly-CSharp");
		return guiMain == null ? "" : guiMain.GetMethod("GetGUIScreenName").Invoke(null, null) as string;
	}

	// the objects that take a tap: the game's GUICollider parts and the colliders that ray casts hit, with a text they show
	static void List()
	{
		Console.WriteLine("[screen] " + CurrentScreen());
		Type guiCollider = Type.GetType("GUICollider, Assembly-CSharp");
		var targets = UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Component>()
			.Concat(guiCollider == null ? new Component[0] : UnityEngine.Object.FindObjectsOfType(guiCollider).Cast<Component>().Where(c => (bool)guiCollider.GetField("activeCollider").GetValue(c)))
			.Select(c => c.gameObject).Distinct();
		foreach (GameObject go in targets)
			Console.WriteLine("[tap] " + Path(go.transform) + Text(go) + Button(go) + Place(go));
		// in the colosseum's battle, its sequences (the battle's, a turn's step, the opening's and its skill panels'), the
		// turn and the result window's state
		Type colosseum = Type.GetType("BattleColosseumMain, Assembly-CSharp");
		UnityEngine.Object league = colosseum == null ? null : UnityEngine.Object.FindObjectOfType(colosseum);
		Func<object, string, object> member = (o, f) => o == null ? null : o.GetType().GetField(f, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
		if (league != null)
			Console.WriteLine("[colosseum] " + string.Join(" ", new[] { member(league, "seqBattleColosseum"), member(league, "seqBattleColosseumBattle"),
				member(member(league, "battleColosseumOpening"), "seqBattleColosseumOp"), member(member(league, "battleColosseumOpening"), "mSeqAutoSkillEffect"),
				"turn", member(league, "turnIndex"), "result", member(Type.GetType("NGUIBattleColosseumResult_Win, Assembly-CSharp").GetField("instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null), "currentState") }));
		// in a battle, the board's eggs by their type number, a row of cells (x 0..7) per line (y 0..5)
		Type battle = Type.GetType("GameBattle2, Assembly-CSharp");
		UnityEngine.Object game = battle == null ? null : UnityEngine.Object.FindObjectOfType(battle);
		if (game == null) return;
		var mas = (Array)battle.GetField("pzlMas", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
		var eggs = (Array)battle.GetField("pzl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
		Func<object, string, object> field = (o, f) => o.GetType().GetField(f).GetValue(o);
		object score = battle.GetField("questScoreUI", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);	// the result's score screen
		object tutorial = battle.GetField("guiTutorialQuestResult", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
		Console.WriteLine("[battle] " + battle.GetProperty("mSeq").GetValue(game, null) + " " + battle.GetField("mSubSeq").GetValue(game) + (score == null ? "" : " score " + score.GetType().GetProperty("SeqQuestScore").GetValue(score, null) + " " + score.GetType().GetProperty("SeqGetStarAnimation").GetValue(score, null)) + (tutorial == null ? "" : " " + field(tutorial, "pzlTutorial1Step")));
		// the result's level-up info while it shows (its level set): the new level, the cost, stamina and friend caps before and after
		Func<string, object> shown = f => { Component l = ((GameObject)battle.GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game)).GetComponent("UILabel"); return l.GetType().GetProperty("text").GetValue(l, null); };
		var levelUp = battle.GetField("resultLevelUpInfoObj", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game) as GameObject;
		if (levelUp != null && levelUp.activeInHierarchy && !string.IsNullOrEmpty(shown("resultLevelUpLevelObj") as string))
			Console.WriteLine("[levelup] level " + shown("resultLevelUpLevelObj") + " cost " + shown("resultLevelUpCostBeforeObj") + "->" + shown("resultLevelUpCostAfterObj") + " life " + shown("resultLevelUpLifeBeforeObj") + "->" + shown("resultLevelUpLifeAfterObj") + " friends " + shown("resultLevelUpFriendBeforeObj") + "->" + shown("resultLevelUpFriendAfterObj"));
		object party = battle.GetField("playerData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);	// the party's HP
		Func<object, System.Collections.IEnumerable> items = o => ((System.Collections.IEnumerable)o ?? new object[0]);
		// and the floor (from 0) and the enemies' lives on it
		Console.WriteLine("[party] hp " + field(party, "hp") + "/" + field(party, "maxHp") + " floor " + member(game, "stageNo") + " enemies"
			+ string.Concat(items(battle.GetProperty("EnemyList").GetValue(game, null)).Cast<object>().Select(e => " " + member(e, "hp"))));
		// in multi-play, the floor, the player's life, the enemies' lives (enemyIndex:hp:state), the room's battle life, the other
		// players' lives and the result window's rows (user:name:damage)
		object multi = (bool)battle.GetProperty("IsMultiPlay").GetValue(game, null) ? member(game, "m_MultiPlayMain") : null;
		if (multi != null)
			Console.WriteLine("[multi] floor " + member(game, "stageNo") + " hp " + battle.GetMethod("GetPlayerHp").Invoke(game, null) + " enemies"
				+ string.Concat(items(battle.GetProperty("EnemyList").GetValue(game, null)).Cast<object>().Select(e => " " + member(e, "indexInFloorEnemyList") + ":" + member(e, "hp") + ":" + member(e, "state"))) + " life " + member(multi, "m_BattleLife")
				+ " members" + string.Concat(items(member(multi, "m_MultiPlayMemberList")).Cast<object>().Select(m => " " + m.GetType().GetProperty("UserId").GetValue(m, null) + ":" + m.GetType().GetMethod("GetHp").Invoke(m, null)))
				+ string.Concat(items(member(member(multi, "m_ResultScript"), "m_UserFriendList")).Cast<object>().Select(u => member(member(u, "PlayerParts"), "partsData"))
					.Select(d => " result " + member(d, "UserId") + ":" + member(d, "UserName") + ":" + member(d, "TotalDamage"))));
		for (int y = 0; y < 6; y++)
			Console.WriteLine("[board] y" + y + ":" + string.Concat(Enumerable.Range(0, 8).Select(x => (int)field(((Array)mas.GetValue(x)).GetValue(y), "pzl")).Select(i => " " + (i < 0 ? "-" : ((int)field(eggs.GetValue(i), "type")).ToString()))));
	}

	// in a dialog whose buttons answer by their place (GUICommonSelectPartsDialog), the number the tap answers
	static string Button(GameObject go)
	{
		Type dialog = Type.GetType("GUICommonSelectPartsDialog, Assembly-CSharp");
		Component owner = null;
		for (Transform t = go.transform.parent; dialog != null && t != null && owner == null; t = t.parent) owner = t.GetComponent(dialog);
		var panels = owner == null ? null : dialog.GetField("touchPanels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner) as System.Collections.IList;
		int index = panels == null ? -1 : panels.IndexOf(go.GetComponent(Type.GetType("GUICollider, Assembly-CSharp")));
		return index < 0 ? "" : "  (button " + index + ")";
	}

	// a list's row shows where it stands on the screen (a list sorted anew moves its rows)
	static string Place(GameObject go)
	{
		Type row = Type.GetType("GUIListPart, Assembly-CSharp");
		if (row == null || go.GetComponent(row) == null) return "";
		Vector2 at = ScreenPosition(go);
		return "  @" + Mathf.RoundToInt(at.x) + "," + Mathf.RoundToInt(at.y);
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	static string Text(GameObject go)
	{
		foreach (Component c in go.GetComponentsInChildren<Component>())
		{
			PropertyInfo p = c.GetType().GetProperty("text", typeof(string));
			string s = p == null || c is Transform ? null : p.GetValue(c, null) as string;
			if (!string.IsNullOrEmpty(s)) return "  \"" + s.Replace("\n", " ") + "\"";
		}
		return "";
	}
}
