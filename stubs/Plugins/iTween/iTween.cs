// Stand-in of the iTween tween library: the static calls the game makes, moving values over the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
	}

	public enum LoopType { none, loop, pingPong }

	// what a tween changes (one kind per component)
	enum Kind { Move, Scale, Rotate, Value, Fade, Color }

	// arguments, keys in lower case (the game passes both "onComplete" and "oncomplete")
	Hashtable args;
	Kind kind;
	string method;
	float elapsed;
	bool started;
	bool reverse;

	// interpolated values
	Vector3 fromV, toV;
	Vector3[] path;
	Color fromC, toC;
	Rect fromR, toR;
	Vector2 fromV2, toV2;
	float fromF, toF;
	int valueShape;                 // ValueTo: 0 float, 1 Vector2, 2 Vector3, 3 Color, 4 Rect
	bool isLocal;
	List<Material> materials;

	float time = 1f;
	float delay;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	bool isRunning;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) {
			Debug.LogError("iTween.Hash: the arguments must come in name, value pairs");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void Init(GameObject target)
	{
		MoveBy(target, Hash("amount", Vector3.zero, "time", 0f));
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "to"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "from"); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "add"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "by"); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "to"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "from"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "by"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, "to"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, "by"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, "to"); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, "to"); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, "to"); }

	// stops and removes the tweens of this object
	public static void Stop(GameObject target)
	{
		if (target == null) {
			return;
		}
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.Dispose();
		}
	}

	// path drawing is an editor gizmo: nothing to draw here
	public static void DrawPath(Vector3[] path, Color color) { }

	// the camera fade texture is not made by this stand-in: nothing to destroy
	public static void CameraFadeDestroy() { }

	static void Launch(GameObject target, Hashtable args, Kind kind, string method)
	{
		if (target == null || args == null) {
			return;
		}
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args) {
			clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.args = clean;
		tween.kind = kind;
		tween.method = method;
		tween.isRunning = true;
		tween.time = clean.Contains("time") ? ToFloat(clean["time"]) : 1f;
		tween.delay = clean.Contains("delay") ? ToFloat(clean["delay"]) : 0f;
		if (clean.Contains("easetype")) {
			object e = clean["easetype"];
			tween.easeType = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
		}
		if (clean.Contains("looptype")) {
			object l = clean["looptype"];
			tween.loopType = l is LoopType ? (LoopType)l : (LoopType)Enum.Parse(typeof(LoopType), l.ToString(), true);
		}
		tween.isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
	}

	void Update()
	{
		if (!isRunning || args == null) {
			return;
		}
		if (!started) {
			// the part of this frame past the delay already counts as tween time
			delay -= Time.deltaTime;
			if (delay > 0f) {
				return;
			}
			Begin();
			started = true;
			Callback("onstart");
			elapsed = -delay;
		} else {
			// An ignoretimescale argument is never read, so tweens always advance by the scaled
			// Time.deltaTime. iTween can step by real time when that argument is true.
			elapsed += Time.deltaTime;
		}
		float percent = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		Apply(Ease(easeType, reverse ? 1f - percent : percent));
		Callback("onupdate");
		if (percent >= 1f) {
			if (loopType == LoopType.none) {
				Dispose();
				Callback("oncomplete");
			} else {
				Callback("oncomplete");
				// A loop or ping-pong pass restarts in the same frame. iTween waits out the delay
				// again before each new pass.
				elapsed = time > 0f ? elapsed - time : 0f;
				if (loopType == LoopType.pingPong) {
					reverse = !reverse;
				}
			}
		}
	}

	// reads the start and end values when the delay is over; a tween of the same kind that is
	// still moving this object stops here (a delayed tween chained after another starts when it ends)
	void Begin()
	{
		foreach (iTween other in GetComponents<iTween>()) {
			if (other != this && other.kind == kind && other.isRunning && other.started) {
				other.Dispose();
			}
		}
		Transform t = transform;
		switch (kind) {
		case Kind.Move:
			fromV = isLocal ? t.localPosition : t.position;
			toV = fromV;
			if (args.Contains("path")) {
				BeginPath();
				return;
			}
			if (method == "add" || method == "by") {
				toV = fromV + Amount();
			} else {
				if (args.Contains("position")) {
					toV = args["position"] is Transform ? (isLocal ? ((Transform)args["position"]).localPosition : ((Transform)args["position"]).position) : (Vector3)args["position"];
				}
				toV = Axes(toV);
			}
			if (args.Contains("speed")) {
				time = Vector3.Distance(fromV, toV) / ToFloat(args["speed"]);
			}
			// In this stub a delayed MoveFrom or ScaleFrom leaves the object where it is until the
			// delay ends. iTween instead moves it to the given value at the call and tweens it
			// back from there.
			if (method == "from") {
				Vector3 swap = fromV; fromV = toV; toV = swap;
			}
			break;
		case Kind.Scale:
			fromV = t.localScale;
			toV = fromV;
			if (method == "by") {
				Vector3 amount = args.Contains("amount") ? (Vector3)args["amount"] : Axes(Vector3.one);
				toV = Vector3.Scale(fromV, amount);
			} else {
				if (args.Contains("scale")) {
					toV = args["scale"] is Transform ? ((Transform)args["scale"]).localScale : (Vector3)args["scale"];
				}
				toV = Axes(toV);
			}
			if (method == "from") {
				Vector3 swap = fromV; fromV = toV; toV = swap;
			}
			break;
		case Kind.Rotate:
			fromV = isLocal ? t.localEulerAngles : t.eulerAngles;
			// RotateBy adds its amount to the angles as plain degrees. iTween multiplies a
			// RotateBy amount by 360, so an amount of 1 there turns a full circle.
			if (method == "by") {
				// amounts are in degrees here as the callers give them (z 180 over the time)
				toV = fromV + Amount();
			} else {
				toV = args.Contains("rotation") ? (Vector3)args["rotation"] : fromV;
				toV = Axes(toV);
				// the shorter way round
				toV = new Vector3(Closest(fromV.x, toV.x), Closest(fromV.y, toV.y), Closest(fromV.z, toV.z));
			}
			break;
		case Kind.Value:
			BeginValue();
			break;
		case Kind.Fade:
		case Kind.Color:
			// Fade and Color here change only renderers, and only each renderer's main material.
			// Every material gets one colour, interpolated from the first material's starting
			// colour. iTween also fades every material of a renderer, plus lights, GUITexture and
			// GUIText, and tweens each material from its own colour.
			materials = new List<Material>();
			bool children = !args.Contains("includechildren") || (bool)args["includechildren"];
			foreach (Renderer r in children ? GetComponentsInChildren<Renderer>() : GetComponents<Renderer>()) {
				if (r.material != null) {
					materials.Add(r.material);
				}
			}
			fromC = materials.Count > 0 ? materials[0].color : Color.white;
			toC = fromC;
			if (kind == Kind.Fade) {
				toC.a = args.Contains("alpha") ? ToFloat(args["alpha"]) : args.Contains("amount") ? ToFloat(args["amount"]) : 0f;
			} else {
				if (args.Contains("color")) {
					toC = (Color)args["color"];
				}
				if (args.Contains("r")) toC.r = ToFloat(args["r"]);
				if (args.Contains("g")) toC.g = ToFloat(args["g"]);
				if (args.Contains("b")) toC.b = ToFloat(args["b"]);
				if (args.Contains("a")) toC.a = ToFloat(args["a"]);
				if (args.Contains("alpha")) toC.a = ToFloat(args["alpha"]);
			}
			break;
		}
	}

	/// <summary>
	/// The stub moves along straight legs between the nodes and never reads orienttopath,
	/// looktarget or lookahead. iTween moves along a Catmull-Rom curve through the nodes and can
	/// turn the object along the path.
	/// </summary>
	void BeginPath()
	{
		List<Vector3> nodes = new List<Vector3>();
		object p = args["path"];
		if (p is Transform[]) {
			foreach (Transform node in (Transform[])p) {
				nodes.Add(isLocal ? node.localPosition : node.position);
			}
		} else {
			nodes.AddRange((Vector3[])p);
		}
		bool moveToPath = !args.Contains("movetopath") || (bool)args["movetopath"];
		if (nodes.Count > 0 && !moveToPath) {
			nodes[0] = fromV;
		} else {
			nodes.Insert(0, fromV);
		}
		path = nodes.ToArray();
		toV = path[path.Length - 1];
		if (args.Contains("speed")) {
			time = PathLength() / ToFloat(args["speed"]);
		}
	}

	void BeginValue()
	{
		object from = args["from"];
		object to = args["to"];
		if (from is Vector2) {
			valueShape = 1; fromV2 = (Vector2)from; toV2 = (Vector2)to;
		} else if (from is Vector3) {
			valueShape = 2; fromV = (Vector3)from; toV = (Vector3)to;
		} else if (from is Color) {
			valueShape = 3; fromC = (Color)from; toC = (Color)to;
		} else if (from is Rect) {
			valueShape = 4; fromR = (Rect)from; toR = (Rect)to;
		} else {
			valueShape = 0; fromF = ToFloat(from); toF = ToFloat(to);
		}
	}

	object current;

	void Apply(float k)
	{
		Transform t = transform;
		switch (kind) {
		case Kind.Move:
			Vector3 pos = path != null ? PathPoint(k) : Lerp(fromV, toV, k);
			if (isLocal) t.localPosition = pos; else t.position = pos;
			break;
		case Kind.Scale:
			t.localScale = Lerp(fromV, toV, k);
			break;
		case Kind.Rotate:
			Vector3 angles = Lerp(fromV, toV, k);
			if (isLocal) t.localEulerAngles = angles; else t.eulerAngles = angles;
			break;
		case Kind.Value:
			switch (valueShape) {
			case 1: current = Lerp(fromV2, toV2, k); break;
			case 2: current = Lerp(fromV, toV, k); break;
			case 3: current = Lerp(fromC, toC, k); break;
			case 4: current = new Rect(Lerp(fromR.x, toR.x, k), Lerp(fromR.y, toR.y, k), Lerp(fromR.width, toR.width, k), Lerp(fromR.height, toR.height, k)); break;
			default: current = Lerp(fromF, toF, k); break;
			}
			break;
		case Kind.Fade:
		case Kind.Color:
			Color c = Lerp(fromC, toC, k);
			foreach (Material m in materials) {
				m.color = c;
			}
			break;
		}
	}

	// the callback named by args[name] is sent to args[name + "target"] (default: this object);
	// a delegate given there (Action<object>, as the game passes) is called with the same value
	void Callback(string name)
	{
		if (!args.Contains(name)) {
			return;
		}
		object param = name == "onupdate" && kind == Kind.Value ? current : args[name + "params"];
		// the game also passes delegates (Action<object>) where a method name would stand
		Action<object> action = args[name] as Action<object>;
		if (action != null) {
			action(param);
			return;
		}
		string function = args[name] as string;
		GameObject target = args.Contains(name + "target") ? args[name + "target"] as GameObject : gameObject;
		if (string.IsNullOrEmpty(function) || target == null) {
			return;
		}
		target.SendMessage(function, param, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		isRunning = false;
		Destroy(this);
	}

	Vector3 Amount()
	{
		return args.Contains("amount") ? (Vector3)args["amount"] : Axes(Vector3.zero);
	}

	// x, y, z given alone replace that axis only
	Vector3 Axes(Vector3 v)
	{
		if (args.Contains("x")) v.x = ToFloat(args["x"]);
		if (args.Contains("y")) v.y = ToFloat(args["y"]);
		if (args.Contains("z")) v.z = ToFloat(args["z"]);
		return v;
	}

	float PathLength()
	{
		float length = 0f;
		for (int i = 1; i < path.Length; i++) {
			length += Vector3.Distance(path[i - 1], path[i]);
		}
		return length;
	}

	// the point at fraction k of the path's length, along its straight legs
	Vector3 PathPoint(float k)
	{
		float length = PathLength();
		if (path.Length == 1 || length <= 0f) {
			return path[path.Length - 1];
		}
		float at = Mathf.Clamp01(k) * length;
		for (int i = 1; i < path.Length; i++) {
			float leg = Vector3.Distance(path[i - 1], path[i]);
			if (at <= leg || i == path.Length - 1) {
				return Vector3.Lerp(path[i - 1], path[i], leg <= 0f ? 1f : at / leg);
			}
			at -= leg;
		}
		return path[path.Length - 1];
	}

	static float Closest(float from, float to)
	{
		float d = (to - from + 180f) % 360f;
		d = (d < 0f ? d + 360f : d) - 180f;
		return from + d;
	}

	// unclamped: an easing past 1 carries the value past its end
	static float Lerp(float a, float b, float k) { return a + (b - a) * k; }
	static Vector2 Lerp(Vector2 a, Vector2 b, float k) { return new Vector2(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k)); }
	static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return new Vector3(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k), Lerp(a.z, b.z, k)); }
	static Color Lerp(Color a, Color b, float k) { return new Color(Lerp(a.r, b.r, k), Lerp(a.g, b.g, k), Lerp(a.b, b.b, k), Lerp(a.a, b.a, k)); }

	static float ToFloat(object o)
	{
		return Convert.ToSingle(o);
	}

	// the easing curves, from 0 at k = 0 to 1 at k = 1
	static float Ease(EaseType e, float k)
	{
		const float s = 1.70158f;
		switch (e) {
		case EaseType.linear: return k;
		case EaseType.easeInQuad: return k * k;
		case EaseType.easeOutQuad: return -k * (k - 2f);
		case EaseType.easeInOutQuad: return k < 0.5f ? 2f * k * k : -2f * k * k + 4f * k - 1f;
		case EaseType.easeInCubic: return k * k * k;
		case EaseType.easeOutCubic: k -= 1f; return k * k * k + 1f;
		case EaseType.easeInOutCubic: return k < 0.5f ? 4f * k * k * k : 1f + 4f * (k - 1f) * (k - 1f) * (k - 1f);
		case EaseType.easeInQuart: return k * k * k * k;
		case EaseType.easeOutQuart: k -= 1f; return 1f - k * k * k * k;
		case EaseType.easeInOutQuart: return k < 0.5f ? 8f * k * k * k * k : 1f - 8f * (k - 1f) * (k - 1f) * (k - 1f) * (k - 1f);
		case EaseType.easeInQuint: return k * k * k * k * k;
		case EaseType.easeOutQuint: k -= 1f; return k * k * k * k * k + 1f;
		case EaseType.easeInOutQuint: return k < 0.5f ? 16f * k * k * k * k * k : 1f + 16f * (k - 1f) * (k - 1f) * (k - 1f) * (k - 1f) * (k - 1f);
		case EaseType.easeInSine: return 1f - Mathf.Cos(k * Mathf.PI / 2f);
		case EaseType.easeOutSine: return Mathf.Sin(k * Mathf.PI / 2f);
		case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * k) - 1f);
		case EaseType.easeInExpo: return k <= 0f ? 0f : Mathf.Pow(2f, 10f * (k - 1f));
		case EaseType.easeOutExpo: return k >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * k);
		case EaseType.easeInOutExpo:
			if (k <= 0f || k >= 1f) return k;
			return k < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * k - 10f) : 1f - 0.5f * Mathf.Pow(2f, -20f * k + 10f);
		case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - k * k);
		case EaseType.easeOutCirc: k -= 1f; return Mathf.Sqrt(1f - k * k);
		case EaseType.easeInOutCirc: return k < 0.5f ? 0.5f * (1f - Mathf.Sqrt(1f - 4f * k * k)) : 0.5f * (Mathf.Sqrt(1f - (2f * k - 2f) * (2f * k - 2f)) + 1f);
		case EaseType.spring:
			// overshoots a little and settles on 1
			return k >= 1f ? 1f : (Mathf.Sin(k * Mathf.PI * (0.2f + 2.5f * k * k * k)) * Mathf.Pow(1f - k, 2.2f) + k) * (1f + 1.2f * (1f - k));
		case EaseType.easeInBounce: return 1f - Bounce(1f - k);
		case EaseType.easeOutBounce: return Bounce(k);
		case EaseType.easeInOutBounce: return k < 0.5f ? 0.5f * (1f - Bounce(1f - 2f * k)) : 0.5f * Bounce(2f * k - 1f) + 0.5f;
		case EaseType.easeInBack: return k * k * ((s + 1f) * k - s);
		case EaseType.easeOutBack: k -= 1f; return k * k * ((s + 1f) * k + s) + 1f;
		case EaseType.easeInOutBack:
			{
				float s2 = s * 1.525f;
				k *= 2f;
				if (k < 1f) return 0.5f * (k * k * ((s2 + 1f) * k - s2));
				k -= 2f;
				return 0.5f * (k * k * ((s2 + 1f) * k + s2) + 2f);
			}
		case EaseType.easeInElastic: return k <= 0f || k >= 1f ? k : -Mathf.Pow(2f, 10f * (k - 1f)) * Mathf.Sin((k - 1.075f) * 2f * Mathf.PI / 0.3f);
		case EaseType.easeOutElastic: return k <= 0f || k >= 1f ? k : Mathf.Pow(2f, -10f * k) * Mathf.Sin((k - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
		case EaseType.easeInOutElastic: return k < 0.5f ? 0.5f * Ease(EaseType.easeInElastic, 2f * k) : 0.5f * Ease(EaseType.easeOutElastic, 2f * k - 1f) + 0.5f;
		}
		return k;
	}

	static float Bounce(float k)
	{
		if (k < 1f / 2.75f) return 7.5625f * k * k;
		if (k < 2f / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
		if (k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
		k -= 2.625f / 2.75f;
		return 7.5625f * k * k + 0.984375f;
	}
}
