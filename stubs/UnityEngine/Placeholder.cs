// Stand-in of Unity's authored prefabs (see shared/PLAN.md, "Placeholders"): a prefab that is not
// here is a blank object marked as a placeholder. On it, GetComponent / GetComponentInChildren of a
// concrete component class finds a blank one, Transform.Find of a name or path finds a blank child,
// and Instantiate gives a placeholder. The children that the class's InitChild and Awake look for by name
// (the names it compares, read from its code) stand under it as blank children. The game's part fields (public or [SerializeField] GameObject,
// Transform or component fields left empty, and the empty slots of GameObject or Transform arrays
// made with their length) get blank children, filled the same way a few levels deep, before Awake, as
// a prefab's values are set before its Awake (a serialized array as an empty one, one of plain data with one blank element). A message sent to a
// placeholder that none of its parts takes finds the blank part that takes it (Receiver), and a sound
// that is not here is a blank clip (IsSound, Sound). The objects a class finds by name (GameObject.Find) stand
// under it too, a part list read at an index the game stores holds that many, and a part looked up on a blank
// object of a prefab holds its references. Every other object keeps the engine's answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	public static class Placeholder
	{
		const int DEPTH = 5;

		public static void Mark(GameObject go) { go.placeholder = true; }

		// the game keeps its sounds in folders named Sound (Resources' LocalRes/Sound, the downloaded
		// bundles' Sound/): a sound that is not here is a blank clip of its name
		internal static bool IsSound(string path)
		{
			string dir = System.IO.Path.GetDirectoryName(path.Replace('\\', '/')) ?? "";
			return System.IO.Path.GetFileName(dir) == "Sound";
		}
		internal static AudioClip Sound(string path) { return new AudioClip { name = System.IO.Path.GetFileNameWithoutExtension(path) }; }

		// a blank object of the class (none: a part with no class of its own), its parts filled, then awoken
		// (children: more blank children it stands with)
		public static GameObject Create(string name, Type type, params string[] children)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			go.placeholder = true;
			if (type != null)	// null: a prefab of parts only, no class of its own
			{
				Fill(go.AddComponent(type));
				NamedChildren(go.transform, type);
			}
			foreach (var child in children) BlankChild(go.transform, child);
			go.SetActive(true);
			return go;
		}

		// a message that must have a receiver, sent to a placeholder that none of its parts takes: the prefab's part that took it is
		// the one game class whose method of that name is private (reached only by name) and takes no value
		// or the one sent; it is added blank
		static readonly Dictionary<string, Type> receivers = new Dictionary<string, Type>();
		internal static bool Receiver(GameObject go, string method, object value)
		{
			Type type;
			string key = method + "(" + (value == null ? "" : value.GetType().Name);
			if (!receivers.TryGetValue(key, out type))
			{
				var found = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp")
					.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
					.Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && IsPart(t)
						&& t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == method && m.IsPrivate && Takes(m.GetParameters(), value)))
					.ToList();
				receivers[key] = type = found.Count == 1 ? found[0] : null;
			}
			return type != null && Blank(go, type, false) != null;
		}
		static bool Takes(ParameterInfo[] ps, object value)
		{
			return ps.Length == 0 || (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value));
		}

		// the blank component that a placeholder answers a look-up with (null where none may stand)
		internal static Component Blank(GameObject go, Type type, bool objects = true)
		{
			if (!IsPart(type)) return null;
			var c = EngineHost.CreateComponent(go, type);
			// a part on a blank object of the prefab (WorldSelectMain's worldTopNavi: UIWorldTopNavi) holds its
			// references as the prefab set them; one on an object made for such references, or reached by a
			// message, none (no chain of blank buttons in dialogs)
			lookups++;
			Fill(c, objects && !references.Contains(go));
			NamedChildren(go.transform, type);
			lookups--;
			// a part seen first as its base class (GUIListPartsFriendBase, its row data set) and now as its own
			// (GUIListPartsFriendApproval) is one part of the prefab: it holds the values set on the base one
			var bases = go.components.Where(o => o != c && o.GetType() != type && o.GetType().IsAssignableFrom(type) && o.GetType().Assembly == type.Assembly).ToList();
			var seen = bases.FirstOrDefault(o => !bases.Any(p => p != o && o.GetType().IsAssignableFrom(p.GetType())));
			if (seen != null)
				for (var t = seen.GetType(); t != null && t.Assembly == type.Assembly; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(seen) != null && !f.IsInitOnly) f.SetValue(c, f.GetValue(seen));
			if (c is Behaviour b && go.activeInHierarchy) EngineHost.ActivateTree(go.transform, true);
			return c;
		}

		// each blank child stands at a place of its own (right of the screen), so that a tap on it hits it alone
		static int blankChildren;
		static int lookups;	// blank children made while a look-up's part is filled are its references
		static readonly HashSet<GameObject> references = new HashSet<GameObject>();
		internal static Transform BlankChild(Transform parent, string name)
		{
			var child = new GameObject(name) { placeholder = true };
			if (lookups > 0) references.Add(child);
			child.transform.parent = parent;
			child.transform.position = new Vector3(1000f + 4f * blankChildren++, 0f, parent.position.z);
			return child.transform;
		}

		// how many placeholders stand above this one; parts are filled and children named only a few levels deep
		static int Depth(Transform t)
		{
			int d = 0;
			for (var p = t.parentTransform; p != null && p.owner.placeholder; p = p.parentTransform) d++;
			return d;
		}

		// objects: GameObject and Transform fields too (not for a part made to answer a look-up: there they
		// are references to other objects, which a prefab may leave empty)
		static void Fill(Component c, bool objects = true)
		{
			if (Depth(c.transform) >= DEPTH) return;
			for (var t = c.GetType(); t != null && t.Assembly.GetName().Name == "Assembly-CSharp"; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.IsInitOnly) continue;
					// an array of parts the class makes with its length (new GameObject[8]): each empty slot a blank child
					var arr = f.GetValue(c) as Array;
					if (arr != null && (f.FieldType == typeof(GameObject[]) || f.FieldType == typeof(Transform[])))
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null)
							{
								var slot = BlankChild(c.transform, f.Name + i);
								arr.SetValue(f.FieldType == typeof(GameObject[]) ? (object)slot.gameObject : slot, i);
							}
					var ft = f.FieldType;
					// a serialized list of parts holds the one blank element its code reads at [0] (GUICommonMultiView.multilistViewObject)
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && (f.GetValue(c) == null || ((System.Collections.IList)f.GetValue(c)).Count == 0))
					{
						var et = ft.GetGenericArguments()[0];
						if (et != typeof(GameObject) && !IsPart(et)) continue;
						// (a list that the class's code makes itself stays as the engine made it: its code fills it, GUISelectPanel.partObjs)
						if (Assigns(c.GetType(), f)) continue;
						var list = (System.Collections.IList)Activator.CreateInstance(ft);
						// (as many as the highest index the game stores in the field its class reads it at: GUITripleTab.goTabList[startTabId])
						for (int n = ListLength(t, f), i = 0; i < n; i++)
						{
							var element = BlankChild(c.transform, n > 1 ? f.Name + i : f.Name);
							list.Add(et == typeof(GameObject) ? (object)element.gameObject : element.gameObject.AddComponent(et));
						}
						f.SetValue(c, list);
						continue;
					}
					// a serialized sequence of plain data, which the code steps through from [0] (GUIScreenLoginBonus.FuncList): one blank element
					var data = ft.IsArray && ft.GetArrayRank() == 1 && (arr == null || arr.Length == 0) ? PlainData(ft.GetElementType()) : null;
					if (data != null)
					{
						var a = Array.CreateInstance(ft.GetElementType(), 1);
						a.SetValue(data, 0);
						f.SetValue(c, a);
						continue;
					}
					if (f.GetValue(c) != null) continue;
					// a serialized array is never null after a prefab is read: an empty one
					if (ft.IsArray && ft.GetArrayRank() == 1) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					if (ft == typeof(GameObject) || ft == typeof(Transform) ? !objects : !IsPart(ft)) continue;
					var child = BlankChild(c.transform, f.Name);
					child.gameObject.SetActive(false);
					if (ft == typeof(GameObject)) f.SetValue(c, child.gameObject);
					else if (ft == typeof(Transform)) f.SetValue(c, child);
					else
					{
						var part = child.gameObject.AddComponent(ft);
						Fill(part, objects);
						f.SetValue(c, part);
					}
					child.gameObject.SetActive(true);
				}
		}

		// a blank element of a serializable class whose fields are plain values only (strings, numbers, colors),
		// its strings empty as Unity reads them; null for any other class
		static object PlainData(Type t)
		{
			if (!t.IsClass || t == typeof(string) || !t.IsSerializable || t.Assembly.GetName().Name != "Assembly-CSharp") return null;
			var fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (fields.Any(f => !(f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Color) || f.FieldType == typeof(Vector2) || f.FieldType == typeof(Vector3))))
				return null;
			var o = Activator.CreateInstance(t);
			foreach (var f in fields) if (f.FieldType == typeof(string) && f.GetValue(o) == null) f.SetValue(o, "");
			return o;
		}

		// blank children named as the strings that the class's InitChild and Awake methods hold (names, without spaces)
		static void NamedChildren(Transform parent, Type type)
		{
			if (Depth(parent) >= DEPTH) return;
			foreach (var name in ChildNames(type))
				if (!parent.children.Any(c => c.name == name.TrimStart('?'))
					&& !(name.StartsWith("?") && GameObject.Find(name.Substring(1)) != null))	// ?: found by name, where no such object is live
					BlankChild(parent, name.TrimStart('?'));
		}

		static readonly Dictionary<Type, List<string>> childNames = new Dictionary<Type, List<string>>();
		static Dictionary<short, OpCode> opCodes;

		static List<string> ChildNames(Type type)
		{
			List<string> names;
			if (childNames.TryGetValue(type, out names)) return names;
			names = new List<string>();
			for (var t = type; t != null && t.Assembly.GetName().Name == "Assembly-CSharp"; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					foreach (var s in m.Name == "InitChild" || m.Name == "Awake" ? Strings(m) : Strings(m, true).Select(n => "?" + n))
						if (s.Length > 0 && s.IndexOfAny(new[] { ' ', '/', '\n', ':', '(' }) < 0 && !names.Contains(s)) names.Add(s);
			return childNames[type] = names;
		}

		// the string literals (ldstr) of a method's IL (found: only those it passes to GameObject.Find, the
		// objects of its prefab that it finds by name: GUIScreenFriend's LogWindow)
		static IEnumerable<string> Strings(MethodInfo m, bool found = false)
		{
			string last = null;
			if (opCodes == null)
				opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
			var il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
			for (int i = 0; i < il.Length;)
			{
				short v = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[++i]) : il[i];
				i++;
				OpCode op;
				if (!opCodes.TryGetValue(v, out op)) yield break;
				if (op == OpCodes.Ldstr && !found) yield return m.Module.ResolveString(BitConverter.ToInt32(il, i));
				if (found && last != null && op == OpCodes.Call && FindsByName(m, BitConverter.ToInt32(il, i))) yield return last;
				last = op == OpCodes.Ldstr ? m.Module.ResolveString(BitConverter.ToInt32(il, i)) : null;
				switch (op.OperandType)
				{
					case OperandType.InlineNone: break;
					case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
					case OperandType.InlineVar: i += 2; break;
					case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
					case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
					default: i += 4; break;
				}
			}
		}

		// a list field f of class t read at the index of an int field of t (ldfld f; ldarg.0; ldfld g; callvirt get_Item):
		// one more than the highest constant that the game's code stores in g (ldc.i4 N; stfld g), else 1
		static readonly Dictionary<FieldInfo, int> listLengths = new Dictionary<FieldInfo, int>();
		static int ListLength(Type t, FieldInfo f)
		{
			int n;
			if (listLengths.TryGetValue(f, out n)) return n;
			n = 1;
			var index = new List<int>();
			foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				var ops = Code(m);
				for (int k = 0; k + 3 < ops.Count; k++)
					if (ops[k].Item1 == OpCodes.Ldfld && ops[k].Item2 == f.MetadataToken && ops[k + 2].Item1 == OpCodes.Ldfld
						&& ops[k + 3].Item1 == OpCodes.Callvirt && m.Module.ResolveMethod(ops[k + 3].Item2).Name == "get_Item")
						index.Add(ops[k + 2].Item2);
			}
			if (index.Count > 0)
				foreach (var other in t.Assembly.GetTypes())
					foreach (var m in other.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Module != f.Module) continue;
						var ops = Code(m);
						for (int k = 0; k + 1 < ops.Count; k++)
						{
							var ld = ops[k].Item1;
							if (ops[k + 1].Item1 != OpCodes.Stfld || !index.Contains(ops[k + 1].Item2)) continue;
							if (ld.Value >= OpCodes.Ldc_I4_0.Value && ld.Value <= OpCodes.Ldc_I4_8.Value) n = Math.Max(n, ld.Value - OpCodes.Ldc_I4_0.Value + 1);
							else if (ld == OpCodes.Ldc_I4_S || ld == OpCodes.Ldc_I4) n = Math.Max(n, ops[k].Item2 + 1);
						}
					}
			return listLengths[f] = n;
		}

		// whether the code of the class (or of a class it derives from) stores into the field f
		static bool Assigns(Type type, FieldInfo f)
		{
			for (var t = type; t != null && t.Assembly.GetName().Name == "Assembly-CSharp"; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Module == f.Module && Code(m).Any(o => o.Item1 == OpCodes.Stfld && o.Item2 == f.MetadataToken)) return true;
			return false;
		}

		// a method's IL as its opcodes with their operand (a token, or a short constant)
		static List<Tuple<OpCode, int>> Code(MethodInfo m)
		{
			var ops = new List<Tuple<OpCode, int>>();
			byte[] il;
			try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { il = null; }
			if (il == null) return ops;
			if (opCodes == null)
				opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(x => (OpCode)x.GetValue(null)).ToDictionary(o => o.Value);
			for (int i = 0; i < il.Length;)
			{
				short v = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[++i]) : il[i];
				i++;
				OpCode op;
				if (!opCodes.TryGetValue(v, out op)) break;
				int operand = op.OperandType == OperandType.ShortInlineI ? (sbyte)il[i] : op.OperandType == OperandType.InlineI || op.OperandType == OperandType.InlineField || op.OperandType == OperandType.InlineMethod ? BitConverter.ToInt32(il, i) : 0;
				ops.Add(Tuple.Create(op, operand));
				switch (op.OperandType)
				{
					case OperandType.InlineNone: break;
					case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
					case OperandType.InlineVar: i += 2; break;
					case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
					case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
					default: i += 4; break;
				}
			}
			return ops;
		}

		static bool FindsByName(MethodInfo m, int token)
		{
			try { var callee = m.Module.ResolveMethod(token); return callee.DeclaringType == typeof(GameObject) && callee.Name == "Find"; }
			catch (ArgumentException) { return false; }
		}

		// a concrete component class that is not a one-of-a-kind manager (one holding its own instance statically)
		static bool IsPart(Type t)
		{
			if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform))
				return false;
			if (t == typeof(Camera)) return true;	// Camera.main names one camera among many: a prefab holds its own
			foreach (var s in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
				if (s.FieldType == t) return false;
			foreach (var p in t.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
				if (p.PropertyType == t) return false;
			return true;
		}
	}
}
