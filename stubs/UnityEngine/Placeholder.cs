// Stand-in of Unity's authored prefabs (see shared/PLAN.md, "Placeholders"): a prefab that is not
// here is a blank object marked as a placeholder. On it, GetComponent / GetComponentInChildren of a
// concrete component class finds a blank one, Transform.Find of a name or path finds a blank child,
// and Instantiate gives a placeholder. The children that the class's InitChild and Awake look for by name
// (the names it compares, read from its code) stand under it as blank children; under a prefab of parts only, those that the method loading it compares. The game's part fields (public or [SerializeField] GameObject,
// Transform or component fields left empty, and the empty slots of GameObject or Transform arrays
// made with their length, as long as the code's constant indexes need) get blank children, filled the same way a few levels deep, before Awake, as
// a prefab's values are set before its Awake (a serialized array as an empty one; an array of records that
// the code looks up by a name it passes as one record per such name). A message sent to a
// placeholder that none of its parts takes finds the blank part that takes it (Receiver), and a sound
// that is not here is a blank clip (IsSound, Sound). Every other object keeps the engine's answers.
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
			if (type == null) foreach (var child in LoaderNames()) if (!go.transform.children.Any(c => c.name == child)) BlankChild(go.transform, child);
			go.SetActive(true);
			return go;
		}

		// a prefab of parts only stands with the children that the game's method loading it compares names
		// with (child.name == "DungeonParts"): the strings that method compares for equality
		static IEnumerable<string> LoaderNames()
		{
			foreach (var frame in new System.Diagnostics.StackTrace().GetFrames() ?? new System.Diagnostics.StackFrame[0])
			{
				var m = frame.GetMethod();
				if (m == null || m.Module.Assembly.GetName().Name != "Assembly-CSharp" || m.DeclaringType == null
					|| m.DeclaringType.Name == "GUIManager" || m.DeclaringType.Name == "BlankPrefab") continue;
				var ins = Instructions(m).ToList();
				var names = new List<string>();
				for (int i = 0; i + 1 < ins.Count; i++)
				{
					if (ins[i].Key != OpCodes.Ldstr || ins[i + 1].Key != OpCodes.Call) continue;
					MethodBase next;
					try { next = m.Module.ResolveMethod(ins[i + 1].Value); } catch (ArgumentException) { continue; }
					string s = m.Module.ResolveString(ins[i].Value);
					if (next.Name == "op_Equality" && next.DeclaringType == typeof(string) && s.Length > 0 && s.All(ch => char.IsLetterOrDigit(ch) || ch == '_') && !names.Contains(s)) names.Add(s);
				}
				return names;
			}
			return new string[0];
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
			return type != null && Blank(go, type) != null;
		}
		static bool Takes(ParameterInfo[] ps, object value)
		{
			return ps.Length == 0 || (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value));
		}

		// the blank component that a placeholder answers a look-up with (null where none may stand)
		internal static Component Blank(GameObject go, Type type)
		{
			if (!IsPart(type)) return null;
			var c = EngineHost.CreateComponent(go, type);
			Fill(c, false);
			NamedChildren(go.transform, type);
			if (c is Behaviour b && go.activeInHierarchy) EngineHost.ActivateTree(go.transform, true);
			return c;
		}

		// each blank child stands at a place of its own (right of the screen), so that a tap on it hits it alone
		static int blankChildren;
		internal static Transform BlankChild(Transform parent, string name)
		{
			var child = new GameObject(name) { placeholder = true };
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
					// (and a prefab's array of objects or values that the code reads holds one element at least)
					var et0 = f.FieldType.IsArray ? f.FieldType.GetElementType() : null;
					bool slots = et0 == typeof(GameObject) || et0 == typeof(Transform) || (et0 != null && et0.IsValueType);
					if (arr != null && slots && ArrayLength(f, Math.Max(1, arr.Length)) > arr.Length)
					{
						var longer = Array.CreateInstance(et0, ArrayLength(f, Math.Max(1, arr.Length)));
						Array.Copy(arr, longer, arr.Length);
						f.SetValue(c, arr = longer);
					}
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
						var list = (System.Collections.IList)Activator.CreateInstance(ft);
						var element = BlankChild(c.transform, f.Name);
						list.Add(et == typeof(GameObject) ? (object)element.gameObject : element.gameObject.AddComponent(et));
						f.SetValue(c, list);
						continue;
					}
					// records that the code looks up by a name it passes: one per such name (Records)
					if (ft.IsArray && ft.GetArrayRank() == 1 && (arr == null || arr.Length == 0) && Records(c.transform, f) is Array records) { f.SetValue(c, records); continue; }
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

		// blank children named as the strings that the class's InitChild and Awake methods hold (names, without spaces)
		static void NamedChildren(Transform parent, Type type)
		{
			if (Depth(parent) >= DEPTH) return;
			foreach (var name in ChildNames(type))
				if (!parent.children.Any(c => c.name == name)) BlankChild(parent, name);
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
					if (m.Name == "InitChild" || m.Name == "Awake")
						foreach (var s in Strings(m))
							if (s.Length > 0 && s.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '-') && !names.Contains(s)) names.Add(s);
			return childNames[type] = names;
		}

		// the string literals (ldstr) of a method's IL
		static IEnumerable<string> Strings(MethodInfo m)
		{
			foreach (var ins in Instructions(m))
				if (ins.Key == OpCodes.Ldstr) yield return m.Module.ResolveString(ins.Value);
		}

		// a prefab that the game's code loads from Resources to instantiate it at once
		// (Instantiate(Resources.Load("path"))) and that is not here: in the game's method that loads it, the
		// path's literal is loaded and the next call instantiates it
		internal static bool LoadedToInstantiate(string path)
		{
			foreach (var frame in new System.Diagnostics.StackTrace().GetFrames() ?? new System.Diagnostics.StackFrame[0])
			{
				var m = frame.GetMethod();
				if (m == null || m.Module.Assembly.GetName().Name != "Assembly-CSharp") continue;
				var ins = Instructions(m).ToList();
				Func<int, MethodBase> call = i => { try { return ins[i].Key == OpCodes.Call || ins[i].Key == OpCodes.Callvirt ? m.Module.ResolveMethod(ins[i].Value) : null; } catch (ArgumentException) { return null; } };
				for (int i = 0; i + 2 < ins.Count; i++)
					if (ins[i].Key == OpCodes.Ldstr && m.Module.ResolveString(ins[i].Value) == path && call(i + 1)?.Name == "Load"
						&& call(i + 1).DeclaringType.Name == "Resources" && call(i + 2)?.Name == "Instantiate")
						return true;
				return false;
			}
			return false;
		}

		// a method's IL: each instruction with its 4-byte operand (or its 1-byte one, or 0)
		static IEnumerable<KeyValuePair<OpCode, int>> Instructions(MethodBase m)
		{
			if (opCodes == null)
				opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
			var il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
			for (int i = 0; i < il.Length;)
			{
				short v = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[++i]) : il[i];
				i++;
				OpCode op;
				if (!opCodes.TryGetValue(v, out op)) yield break;
				int operand = op.OperandType == OperandType.ShortInlineI || op.OperandType == OperandType.ShortInlineVar ? (sbyte)il[i]
					: op.OperandType == OperandType.InlineNone || i + 4 > il.Length ? 0 : BitConverter.ToInt32(il, i);
				yield return new KeyValuePair<OpCode, int>(op, operand);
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

		// the length a prefab gives a serialized array: at least one past the highest constant index
		// that the class's code reads it at (field[8] -> 9)
		static int ArrayLength(FieldInfo field, int length)
		{
			var ldc = new[] { OpCodes.Ldc_I4_0, OpCodes.Ldc_I4_1, OpCodes.Ldc_I4_2, OpCodes.Ldc_I4_3, OpCodes.Ldc_I4_4, OpCodes.Ldc_I4_5, OpCodes.Ldc_I4_6, OpCodes.Ldc_I4_7, OpCodes.Ldc_I4_8 };
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var type = field.DeclaringType;
			foreach (var m in type.GetMethods(all).Concat(type.GetNestedTypes(BindingFlags.NonPublic).SelectMany(n => n.GetMethods(all))))
			{
				var ins = Instructions(m).ToList();
				for (int i = 0; i + 2 < ins.Count; i++)
				{
					if (ins[i].Key != OpCodes.Ldfld) continue;
					FieldInfo read;
					try { read = m.Module.ResolveField(ins[i].Value); } catch (ArgumentException) { continue; }
					if (read != field) continue;
					var k = ins[i + 1];
					int index = Array.IndexOf(ldc, k.Key);
					if (index < 0 && (k.Key == OpCodes.Ldc_I4_S || k.Key == OpCodes.Ldc_I4)) index = k.Value;
					if (index >= 0 && (ins[i + 2].Key == OpCodes.Ldelem_Ref || ins[i + 2].Key == OpCodes.Stelem_Ref)) length = Math.Max(length, index + 1);
				}
			}
			return length;
		}

		// a prefab's array of records (a serializable class of the game with a name and an object) that the
		// class looks up by name: one record per name literal that its code passes to the look-up (or to a
		// method that calls it), its objects blank children and its numbers -1 (unset)
		static Array Records(Transform parent, FieldInfo field)
		{
			var rt = field.FieldType.GetElementType();
			const BindingFlags inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (!rt.IsClass || !rt.IsSerializable || rt.Assembly.GetName().Name != "Assembly-CSharp" || typeof(Object).IsAssignableFrom(rt)) return null;
			var strings = rt.GetFields(inst).Where(x => x.FieldType == typeof(string)).ToList();
			if (strings.Count == 0 || !rt.GetFields(inst).Any(x => x.FieldType == typeof(GameObject))) return null;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var methods = field.DeclaringType.GetMethods(all).ToList();
			Func<MethodInfo, int, MethodBase> target = (m, token) => { try { return m.Module.ResolveMethod(token); } catch (ArgumentException) { return null; } };
			// the look-ups: methods reading a record's name, then the methods that call them
			var lookups = new HashSet<MethodBase>(methods.Where(m => Instructions(m).Any(i => i.Key == OpCodes.Ldfld && strings.Any(s => { try { return m.Module.ResolveField(i.Value) == s; } catch (ArgumentException) { return false; } }))));
			for (bool more = true; more;)
			{
				more = false;
				foreach (var m in methods)
					if (!lookups.Contains(m) && Instructions(m).Any(i => (i.Key == OpCodes.Call || i.Key == OpCodes.Callvirt) && lookups.Contains(target(m, i.Value)))) { lookups.Add(m); more = true; }
			}
			var names = new List<string>();
			foreach (var m in methods)
			{
				var ins = Instructions(m).ToList();
				for (int i = 0; i < ins.Count; i++)
				{
					if (ins[i].Key != OpCodes.Ldstr) continue;
					var call = ins.Skip(i + 1).FirstOrDefault(x => x.Key == OpCodes.Call || x.Key == OpCodes.Callvirt);
					string name = m.Module.ResolveString(ins[i].Value);
					if (call.Key != null && lookups.Contains(target(m, call.Value)) && !names.Contains(name)) names.Add(name);
				}
			}
			if (names.Count == 0) return null;
			var records = Array.CreateInstance(rt, names.Count);
			for (int n = 0; n < names.Count; n++)
			{
				var r = Activator.CreateInstance(rt);
				foreach (var x in rt.GetFields(inst))
					if (x.FieldType == typeof(string)) x.SetValue(r, names[n]);
					else if (x.FieldType == typeof(int)) x.SetValue(r, -1);
					else if (x.FieldType == typeof(GameObject)) x.SetValue(r, BlankChild(parent, field.Name + n).gameObject);
				records.SetValue(r, n);
			}
			return records;
		}

		// a concrete component class that is not a one-of-a-kind manager (one holding its own instance statically, that instance there)
		static bool IsPart(Type t)
		{
			if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform))
				return false;
			if (t == typeof(Camera)) return true;	// Camera.main names one camera among many: a prefab holds its own
			// (a view that keeps its own instance statically, GUIViewStageDungeon2.instance, is a part while none is there)
			foreach (var s in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
				if (s.FieldType == t && (!typeof(MonoBehaviour).IsAssignableFrom(t) || s.GetValue(null) as Object != null)) return false;
			foreach (var p in t.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
				if (p.PropertyType == t) return false;
			return true;
		}
	}
}
